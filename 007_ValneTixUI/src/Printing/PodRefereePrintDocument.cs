/*
 * Prints one page of empty pod referee assignment forms. OnBeginPrint records whether output goes
 * to preview, and OnPrintPage passes that flag to PrintUtil.GetPageRectangle. OnPrintPage then
 * draws the report header, splits the height left below it evenly among the pods, and has DrawPod
 * draw each pod as three titled boxes over a table. The table has a title row and one empty row
 * per referee.
 */
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// The pod referee assignment form: four pods of eight referees, or two pods of sixteen, on a
    /// page, each with its number, strips and captain and a line per referee.
    /// </summary>
    internal class PodRefereePrintDocument : PrintDocument
    {
        private readonly FencingEvent m_event;
        /// <summary>
        /// True gives four pods of eight referee rows; false gives two pods of sixteen.
        /// </summary>
        private readonly bool m_b4x8;
        private bool m_bPreview;

        public PodRefereePrintDocument(FencingEvent ev, bool b4x8)
        {
            m_event = ev;
            m_b4x8 = b4x8;
            DocumentName = Strings.PodRefereePrintDocument_Pod_Referee_Assignments;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Set before any page is printed, so every page of this run uses the same preview
            // setting.
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // The event may be null; the header then carries only the title.
            ReportHeader hdr = m_event != null
                ? Report.GetEventReportHeader(Strings.PodRefereePrintDocument_Pod_Referee_Assignments, null, m_event)
                : new ReportHeader(Strings.PodRefereePrintDocument_Pod_Referee_Assignments, null, null);
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, page.Left, page.Top, page.Right, true);

            int numPods = m_b4x8 ? 4 : 2;
            int numRefs = m_b4x8 ? 8 : 16;
            // Example: the header ends at y = 150 and the page bottom is 1050, with four pods, so
            // each pod gets 225. The rectangle passed is 10 shorter, which leaves a gap between
            // pods.
            float podHeight = (page.Bottom - y) / numPods;
            for (int p = 0; p < numPods; p++)
                DrawPod(gfx, new RectangleF(page.Left, y + p * podHeight, page.Width, podHeight - 10), numRefs);
            // The whole form always fits on one page.
            e.HasMorePages = false;
        }

        private static void DrawPod(Graphics gfx, RectangleF rect, int numRefs)
        {
            float boxHeight = 30;
            float third = rect.Width / 3;
            PrintUtil.DrawTitledBox(gfx, false, rect.Left, rect.Top, third, boxHeight, 12, Strings.PodRefereePrintDocument_Pod__, "");
            PrintUtil.DrawTitledBox(gfx, false, rect.Left + third, rect.Top, third, boxHeight, 12, Strings.PodRefereePrintDocument_Strips, "");
            PrintUtil.DrawTitledBox(gfx, false, rect.Left + 2 * third, rect.Top, third, boxHeight, 12, Strings.PodRefereePrintDocument_Pod_Captain, "");

            float y = rect.Top + boxHeight + 2;
            // There is one row more than numRefs, for the title row. Example: a pod 215 high
            // starts its table 32 below its top, so eight referees give (215 - 32) / 9 ≈ 20.3 per
            // row.
            float rowHeight = (rect.Bottom - y) / (numRefs + 1);
            Font font = FTFonts.GetSansSerifFont(8, true);
            // Fractions of the pod width that sum to 1, so the three columns exactly fill it.
            float[] widths = { 0.5f, 0.35f, 0.15f };
            string[] titles = { Strings.PodRefereePrintDocument_Pod_Referees, Strings.PodRefereePrintDocument_Club_Div, Strings.PodRefereePrintDocument_Rating };
            for (int r = 0; r <= numRefs; r++)
            {
                float x = rect.Left;
                for (int c = 0; c < widths.Length; c++)
                {
                    RectangleF cell = new RectangleF(x, y, rect.Width * widths[c], rowHeight);
                    // Row 0 holds the column titles; every later row is an empty bordered cell to
                    // be written in by hand.
                    if (r == 0)
                        PrintUtil.DrawStringInBox(gfx, titles[c], font, cell, FTStringAlign.CenterY, FTPens.ThinBlackPen);
                    else
                        gfx.DrawRectangle(FTPens.ThinBlackPen, cell.X, cell.Y, cell.Width, cell.Height);
                    x += cell.Width;
                }
                y += rowHeight;
            }
        }
    }
}
