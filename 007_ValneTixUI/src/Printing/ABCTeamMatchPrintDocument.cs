/*
 * Draws a blank one-page portrait score sheet for a CBA team match. From the top it holds a header
 * with blanks for tournament and date, a dashed box for the bout label, two team-name boxes, then
 * rows C, B and A. Each row has a letter and a name box at each outer edge and two score boxes in
 * the middle. Below those come a penalties box and three signature boxes. Sizes are in the
 * printer's hundredths of an inch, laid out against the page rectangle from PrintUtil.
 */
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// A blank score sheet for a CBA team match: a place for the bout label, the two teams, the
    /// C, B and A bouts with fencer names and scores, penalties and the signatures.
    /// </summary>
    internal class ABCTeamMatchPrintDocument : PrintDocument
    {
        private bool m_bPreview;

        public ABCTeamMatchPrintDocument()
        {
            DocumentName = Strings.ABCTeamMatchPrintDocument_CBA_Team_Match_Scoresheet;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Passed to PrintUtil.GetPageRectangle, which gets a different origin for preview and
            // print.
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // Forced to portrait before the base call, whatever the user's page setup says.
            e.PageSettings.Landscape = false;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);

            ReportHeader hdr = new ReportHeader(Strings.ABCTeamMatchPrintDocument_CBA_Team_Match_Scoresheet, null, null);
            hdr.AddLine(Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
            hdr.AddLine(Strings.TeamMatchPrintDocument_Date, "______________");
            // The header is 260 narrower than the page, so it stops 10 short of the 250-wide label
            // box on the right.
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, page.Left, page.Top, page.Right - 260, false);

            // Place for the printed bout label at the top right
            RectangleF label = new RectangleF(page.Right - 250, page.Top, 250, 90);
            gfx.DrawRectangle(FTPens.ThinDashedPen, label.X, label.Y, label.Width, label.Height);
            gfx.DrawString(Strings.ABCTeamMatchPrintDocument_Affix_bout_label_here, FTFonts.GetSansSerifFont(10), Brushes.Gray, label, FTStringAlign.CenterXY);
            // Continues below whichever is lower, the header or the 90-high label box, plus a 16
            // gap.
            y = System.Math.Max(y, label.Bottom) + 16;

            // The 140 is the two 70-wide score columns in the middle; a 750-wide page gives name
            // blocks of 305 and scores at 305–375 and 375–445.
            float nameWidth = (page.Width - 140) / 2;
            float scoreWidth = 70;
            float rowHeight = 50;
            Font bigFont = FTFonts.GetSansSerifFont(14, true);
            PrintUtil.DrawTitledBox(gfx, false, page.Left, y, nameWidth, rowHeight, 14, Strings.General_Team, "");
            PrintUtil.DrawTitledBox(gfx, false, page.Right - nameWidth, y, nameWidth, rowHeight, 14, Strings.General_Team, "");
            y += rowHeight + 12;

            // Rows go C, B, A top to bottom, each 50 high with a 6 gap; a letter box 30 wide sits
            // at each outer edge and the name box fills the rest of its block.
            foreach (string pos in new[] { "C", "B", "A" })
            {
                PrintUtil.DrawStringInBox(gfx, pos, bigFont, new RectangleF(page.Left, y, 30, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                gfx.DrawRectangle(FTPens.ThinBlackPen, page.Left + 30, y, nameWidth - 30, rowHeight);
                // The score boxes use the thick pen, which sets them apart from the name boxes.
                gfx.DrawRectangle(FTPens.FatBlackPen, page.Left + nameWidth, y, scoreWidth, rowHeight);
                gfx.DrawRectangle(FTPens.FatBlackPen, page.Right - nameWidth - scoreWidth, y, scoreWidth, rowHeight);
                gfx.DrawRectangle(FTPens.ThinBlackPen, page.Right - nameWidth, y, nameWidth - 30, rowHeight);
                PrintUtil.DrawStringInBox(gfx, pos, bigFont, new RectangleF(page.Right - 30, y, 30, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                y += rowHeight + 6;
            }
            y += 10;

            PrintUtil.DrawTitledBox(gfx, false, page.Left, y, page.Width, 80, 12, Strings.ABCTeamMatchPrintDocument_Penalties, "");
            // 80 for the box plus a 20 gap before the signatures.
            y += 100;

            float third = page.Width / 3;
            PrintUtil.DrawTitledBox(gfx, false, page.Left, y, third, 50, 12, Strings.ABCTeamMatchPrintDocument_A_Captain_Signature, "");
            PrintUtil.DrawTitledBox(gfx, false, page.Left + third, y, third, 50, 12, Strings.ABCTeamMatchPrintDocument_Referee_Signature, "");
            PrintUtil.DrawTitledBox(gfx, false, page.Left + 2 * third, y, third, 50, 12, Strings.ABCTeamMatchPrintDocument_Team_B_Captain_Signature, "");
            // The sheet is one page, so printing stops after it.
            e.HasMorePages = false;
        }
    }
}
