/*
 * Prints a single page that carries two copies of a blank fencer biography form, one above and one
 * below a dashed cut line. DrawForm fills its rectangle from the top with a header, boxes for the
 * details, and a results table. The table has rows added until the rectangle's height runs out.
 */
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// A blank fencer biography form, two to a page, for fencers without a seeding: lines for the
    /// fencer's details and a table of recent results that help place them in the seeding.
    /// </summary>
    internal class FencerBioPrintDocument : PrintDocument
    {
        private bool m_bPreview;

        public FencerBioPrintDocument()
        {
            DocumentName = Strings.FencerBioPrintDocument_FencerBioForm;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // Each form gets the half-page minus 20 on its side of the cut line. For example, with
            // a page height of 1000, the top form covers 0 to 480, the line is at 500, and the
            // bottom form covers 520 to 1000.
            float half = page.Height / 2;
            DrawForm(e.Graphics, new RectangleF(page.Left, page.Top, page.Width, half - 20));
            e.Graphics.DrawLine(FTPens.ThinGrayDashedPen, page.Left, page.Top + half, page.Right, page.Top + half);
            DrawForm(e.Graphics, new RectangleF(page.Left, page.Top + half + 20, page.Width, half - 20));
            // One page is printed regardless of how many forms are wanted.
            e.HasMorePages = false;
        }

        private static void DrawForm(Graphics gfx, RectangleF rect)
        {
            ReportHeader hdr = new ReportHeader(Strings.FencerBioPrintDocument_FencerBioForm, null, null);
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, rect.Left, rect.Top, rect.Right, true);

            float boxHeight = 36;
            // The second and third rows of boxes split the width into two equal halves.
            float half = rect.Width / 2;
            PrintUtil.DrawTitledBox(gfx, false, rect.Left, y, rect.Width, boxHeight, 12, Strings.General_Name, "");
            y += boxHeight;
            PrintUtil.DrawTitledBox(gfx, false, rect.Left, y, half, boxHeight, 12, Strings.General_Club, "");
            PrintUtil.DrawTitledBox(gfx, false, rect.Left + half, y, half, boxHeight, 12, Strings.General_Country, "");
            y += boxHeight;
            PrintUtil.DrawTitledBox(gfx, false, rect.Left, y, half, boxHeight, 12, Strings.General_Birthdate, "");
            PrintUtil.DrawTitledBox(gfx, false, rect.Left + half, y, half, boxHeight, 12, Strings.General_Rank, "");
            y += boxHeight + 10;

            // Recent results: event, date, place and size of the field
            string[] titles = { Strings.General_Event, Strings.General_Date, Strings.General_Place, Strings.General_Size };
            // The fractions add up to 1, so the columns exactly span the form's width.
            float[] widths = { 0.55f, 0.2f, 0.125f, 0.125f };
            Font font = FTFonts.GetSansSerifFont(9, true);
            float rowHeight = 24;
            float x = rect.Left;
            for (int c = 0; c < titles.Length; c++)
            {
                PrintUtil.DrawStringInBox(gfx, titles[c], font, new RectangleF(x, y, rect.Width * widths[c], rowHeight), FTStringAlign.CenterXY, FTPens.FatBlackPen);
                x += rect.Width * widths[c];
            }
            y += rowHeight;
            // Empty rows are added while a whole row still fits. For example, with 180 units left
            // and a rowHeight of 24, this gives 7 rows.
            while (y + rowHeight <= rect.Bottom)
            {
                x = rect.Left;
                for (int c = 0; c < titles.Length; c++)
                {
                    gfx.DrawRectangle(FTPens.ThinBlackPen, x, y, rect.Width * widths[c], rowHeight);
                    x += rect.Width * widths[c];
                }
                y += rowHeight;
            }
        }
    }
}
