/*
 * Prints a single page holding four identical blank score forms for a mixed para team match, one
 * in each quarter of the printable area. OnPrintPage splits the page bounds into quadrants and
 * calls RenderForm for each. RenderForm draws a dashed border around its quadrant and, centred
 * inside it, a title, blanks for weapon, table and the two team names, a four-row bout-order table
 * and a two-by-two grid of signature boxes. Nothing is read from the tournament; all content comes
 * from fixed strings.
 */
using System.Drawing;
using System.Drawing.Printing;

using ValneTix;
using ValneTix.Model.Core;
using ValneTix.UI;

namespace ValneTix.UI.Printing
{
    class ParaMixedTeamBoutOrderPrintDocument : PrintDocument
    {
        /// <summary>
        /// Set for each job in OnBeginPrint and passed to PrintUtil.GetPageRectangle when the page
        /// bounds are computed.
        /// </summary>
        private bool m_bPreview;

        public ParaMixedTeamBoutOrderPrintDocument()
        {
            DocumentName = Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_DocName;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            if (e.PrintAction == PrintAction.PrintToPreview) { m_bPreview = true; }
            else { m_bPreview = false; }
            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            // Portrait is requested for every page, whatever the printer default is.
            ev.PageSettings.Landscape = false;
            base.OnQueryPageSettings(ev);
        }

        protected override void OnPrintPage(PrintPageEventArgs ppea)
        {
            RectangleF bounds = PrintUtil.GetPageRectangle(ppea, m_bPreview);

            // Quadrants are drawn top-left, top-right, bottom-left, then bottom-right, each half
            // the page width and half its height.
            RectangleF rectTR = new RectangleF(bounds.Left, bounds.Top, bounds.Width / 2f, bounds.Height / 2f);
            RenderForm(ppea, rectTR);
            RectangleF rectTL = new RectangleF(bounds.Left + (bounds.Width / 2f), bounds.Top, bounds.Width / 2f, bounds.Height / 2f);
            RenderForm(ppea, rectTL);
            RectangleF rectBR = new RectangleF(bounds.Left, bounds.Top + (bounds.Height / 2f), bounds.Width / 2f, bounds.Height / 2f);
            RenderForm(ppea, rectBR);
            RectangleF rectBL = new RectangleF(bounds.Left + (bounds.Width / 2f), bounds.Top + (bounds.Height / 2f), bounds.Width / 2f, bounds.Height / 2f);
            RenderForm(ppea, rectBL);

            // The four forms fit on one page, so the job ends after it.
            ppea.HasMorePages = false;
        }

        /// <summary>
        /// Lays out one form inside the given quadrant, treating the form as a block about 300 wide
        /// and 400 tall and centring that block in the quadrant.
        /// </summary>
        private static void RenderForm(PrintPageEventArgs ppea, RectangleF bounds)
        {
            // The table is 115 + 20 + 115 = 250 wide, so centring a 300-wide block and adding 25
            // puts the table's centre at the quadrant's centre. For a quadrant at X with width
            // 350: left = X + 50, the table spans X + 50 to X + 300, and centerX = X + 175.
            float left = bounds.X + 25f + (bounds.Width - 300f) / 2f;
            // The content uses about 367 of the 400 reserved: steps of 50, 40 and 40, a 20 header,
            // four 25 rows, a 25 gap, a 20 signature header and two 36 box rows.
            float top = bounds.Y + (bounds.Height - 400f) / 2f;
            ppea.Graphics.DrawRectangle(FTPens.ThinDashedPen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            // Half the 250-wide table, so the headings are centred over it.
            float centerX = left + 125f;

            Font bigFont = FTFonts.GetSansSerifFont(20, true);
            Font mediumFont = FTFonts.GetSansSerifFont(14, true);
            Font smallFont = FTFonts.GetSansSerifFont(12, true);

            int TABLE_FONT_SIZE = 12;
            float TABLE_HEADER_HEIGHT = 20f;
            float TABLE_INNER_HEIGHT = 25f;
            float TABLE_COLUMN_WIDTH = 115f;
            float TABLE_MIDDLE_COLUMN_WIDTH = 20f;

            ppea.Graphics.DrawString(Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Mixed_Para_Match, bigFont, Brushes.Black, centerX, top, FTStringAlign.CenterX);
            top += 50;
            ppea.Graphics.DrawString(Properties.Strings.General_Weapon + ": ________    " + Properties.Strings.General_Table + ": ________", mediumFont, Brushes.Black, centerX, top, FTStringAlign.CenterX);
            top += 40;
            ppea.Graphics.DrawString("_____________  " + Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_vs + "  _____________", mediumFont, Brushes.Black, centerX, top, FTStringAlign.CenterX);
            top += 40;

            // In the header row the middle cell stays blank, while the left and right cells carry
            // the match and bout-order headings.
            RectangleF left_box = new RectangleF(left, top, TABLE_COLUMN_WIDTH, TABLE_HEADER_HEIGHT);
            RectangleF middle_box = new RectangleF(left + TABLE_COLUMN_WIDTH, top, TABLE_MIDDLE_COLUMN_WIDTH, TABLE_HEADER_HEIGHT);
            RectangleF right_box = new RectangleF(left + TABLE_COLUMN_WIDTH + TABLE_MIDDLE_COLUMN_WIDTH, top, TABLE_COLUMN_WIDTH, TABLE_HEADER_HEIGHT);

            ppea.Graphics.FillRectangle(Brushes.LightGray, left_box);
            ppea.Graphics.FillRectangle(Brushes.LightGray, middle_box);
            ppea.Graphics.FillRectangle(Brushes.LightGray, right_box);

            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, left_box.X, left_box.Y, left_box.Width, left_box.Height);
            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, middle_box.X, middle_box.Y, middle_box.Width, middle_box.Height);
            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, right_box.X, right_box.Y, right_box.Width, right_box.Height);

            PrintUtil.DrawStringInRect(ppea.Graphics, false, Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Match, left_box, TABLE_FONT_SIZE, true, false, FTStringAlign.CenterXY, false);
            PrintUtil.DrawStringInRect(ppea.Graphics, false, Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_BoutOrder, right_box, TABLE_FONT_SIZE, true, false, FTStringAlign.CenterXY, false);

            top += TABLE_HEADER_HEIGHT;

            // Team slots are listed top to bottom in this order, and each row's right cell shows
            // the bout numbers 1 to 4.
            string[] handers = { Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Women_B,
                                 Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Men_B,
                                 Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Women_A,
                                 Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Men_A };
            for (int i = 0; i < handers.Length; i++)
            {
                RectangleF row_left_box = new RectangleF(left, top, TABLE_COLUMN_WIDTH, TABLE_INNER_HEIGHT);
                RectangleF row_middle_box = new RectangleF(left + TABLE_COLUMN_WIDTH, top, TABLE_MIDDLE_COLUMN_WIDTH, TABLE_INNER_HEIGHT);
                RectangleF row_right_box = new RectangleF(left + TABLE_COLUMN_WIDTH + TABLE_MIDDLE_COLUMN_WIDTH, top, TABLE_COLUMN_WIDTH, TABLE_INNER_HEIGHT);

                // Text sits one unit below the cell top, and the borders are drawn after the grey
                // middle fill so the fill does not cover the outline.
                PrintUtil.DrawStringInRect(ppea.Graphics, row_left_box.X, row_left_box.Y + 1f, row_left_box.Width, row_left_box.Height, smallFont, handers[i], FTStringAlign.CenterXY);
                ppea.Graphics.FillRectangle(Brushes.LightGray, row_middle_box);
                PrintUtil.DrawStringInRect(ppea.Graphics, row_right_box.X, row_right_box.Y + 1f, row_right_box.Width, row_right_box.Height, smallFont, "1   2   3   4", FTStringAlign.CenterXY);

                ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, row_left_box.X, row_left_box.Y, row_left_box.Width, row_left_box.Height);
                ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, row_middle_box.X, row_middle_box.Y, row_middle_box.Width, row_middle_box.Height);
                ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, row_right_box.X, row_right_box.Y, row_right_box.Width, row_right_box.Height);

                top += TABLE_INNER_HEIGHT;
            }

            top += 25f;

            #region Signature
            // The signature header spans the full 250-wide table.
            RectangleF hang_box = new RectangleF(left, top, TABLE_COLUMN_WIDTH + TABLE_COLUMN_WIDTH + TABLE_MIDDLE_COLUMN_WIDTH, TABLE_HEADER_HEIGHT);
            ppea.Graphics.FillRectangle(Brushes.LightGray, hang_box);
            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, hang_box.X, hang_box.Y, hang_box.Width, hang_box.Height);
            PrintUtil.DrawStringInRect(ppea.Graphics, false, Properties.Strings.ParaMixedTeamBoutOrderPrintDocument_Signatures, hang_box, TABLE_FONT_SIZE, true, false, FTStringAlign.CenterY, false);
            top += hang_box.Height;
            // Each signature box takes half the table width, 125 here, so two boxes side by side
            // line up with the table's edges.
            float middle_col_wd = (TABLE_COLUMN_WIDTH + TABLE_MIDDLE_COLUMN_WIDTH + TABLE_COLUMN_WIDTH) / 2f;
            float middle_col_ht = 36f;

            // The outer loop picks the row and the inner loop the column, giving four empty 125 by
            // 36 boxes in a two-by-two grid below the header.
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    float colX = left + (float)i * middle_col_wd;
                    float colY = top + (float)j * middle_col_ht;

                    RectangleF sign_box = new RectangleF(colX, colY, middle_col_wd, middle_col_ht);
                    ppea.Graphics.DrawRectangle(Pens.Black, sign_box.X, sign_box.Y, sign_box.Width, sign_box.Height);
                }
            }
            #endregion
        }
    }
}
