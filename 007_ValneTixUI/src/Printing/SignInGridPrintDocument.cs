/*
 * Prints a SignInPrintGrid as a paged table under a report header. OnBeginPrint resets the row
 * cursor and applies the landscape setting. Each OnPrintPage then redraws the header and column
 * headings, adds rows while a whole row still fits, and asks for another page while rows remain.
 * The grid's column widths are scaled in proportion to fit the page, and DrawRow draws one row of
 * cells plus the optional signature cell.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Prints the competitor list as a sign-in sheet, page after page under the report header,
    /// with the column headings repeated. A signature column can be added at the right.
    /// </summary>
    internal class SignInGridPrintDocument : PrintDocument
    {
        private ReportHeader m_header;
        private SignInPrintGrid m_grid;
        private int m_fontSize;
        private bool m_bSignatureCol;
        private bool m_bPreview;
        /// <summary>
        /// This is the index of the first row not yet printed; it carries over from page to page
        /// and is reset at the start of each print run.
        /// </summary>
        private int m_nextRow;

        public SignInGridPrintDocument(ReportHeader header, SignInPrintGrid grid, int fontSize, bool bSignatureCol)
        {
            m_header = header;
            m_grid = grid;
            m_fontSize = fontSize;
            m_bSignatureCol = bSignatureCol;
            DocumentName = header.Title;
        }

        public bool PrintLandscape { get; set; }

        public bool PrintGridlines { get; set; }

        public bool ShadeAltLines { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // The flag is kept so that each page can pass it to PrintUtil.GetPageRectangle.
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // Landscape is applied here, before the first page, so a PrintLandscape set after
            // construction still takes effect.
            DefaultPageSettings.Landscape = PrintLandscape;
            // The row cursor is reset so a later print or preview of the same document starts
            // again from the first row.
            m_nextRow = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics g = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            float y = PrintUtil.PrintDocumentHeader(g, m_header, page.Left, page.Top, page.Right, false);

            using (Font font = FTFonts.GetSansSerifFont(m_fontSize))
            using (Font boldFont = FTFonts.GetSansSerifFont(m_fontSize, true))
            {
                // Each row is 1.6 times the font's line height.
                float rowHeight = font.GetHeight(g) * 1.6f;
                // The signature column takes a quarter of the width; the rest is shared in
                // proportion to the grid's columns.
                float dataWidth = m_bSignatureCol ? page.Width * 0.75f : page.Width;
                // Taking the maximum with 1 keeps the division defined when there are no columns
                // or all widths are zero.
                float total = Math.Max(1f, m_grid.Widths.Sum());
                // For example, grid widths 100 and 300 on a page 800 wide with a signature column
                // give a data width of 600, printed as 150 and 450.
                float[] widths = m_grid.Widths.Select(w => w * dataWidth / total).ToArray();

                // The heading row is drawn in bold. A null signature argument leaves the signature
                // column out, while an empty string draws the column with nothing in it.
                DrawRow(g, boldFont, page.Left, y, rowHeight, widths, m_grid.Headers, m_bSignatureCol ? "Signature" : null, page.Right);
                y += rowHeight;
                g.DrawLine(FTPens.FatBlackPen, page.Left, y, page.Right, y);

                // The loop stops when the rows run out or when the next row would cross the bottom
                // of the page.
                while (m_nextRow < m_grid.Rows.Count && y + rowHeight <= page.Bottom)
                {
                    // Shading uses the overall row index, so every second row is shaded across
                    // pages, not counted afresh on each page.
                    if (ShadeAltLines && m_nextRow % 2 == 1)
                        g.FillRectangle(Brushes.Gainsboro, page.Left, y, page.Width, rowHeight);
                    DrawRow(g, font, page.Left, y, rowHeight, widths, m_grid.Rows[m_nextRow], m_bSignatureCol ? "" : null, page.Right);
                    y += rowHeight;
                    if (PrintGridlines)
                        g.DrawLine(FTPens.ThinBlackPen, page.Left, y, page.Right, y);
                    ++m_nextRow;
                }
            }
            e.HasMorePages = m_nextRow < m_grid.Rows.Count;
        }

        /// <summary>
        /// Each cell is inset 2 units on both sides and centred vertically; widths needs at least
        /// as many entries as cells.
        /// </summary>
        private void DrawRow(Graphics g, Font font, float x, float y, float height, float[] widths, string[] cells, string signature, float right)
        {
            for (int c = 0; c < cells.Length; ++c)
            {
                g.DrawString(cells[c], font, Brushes.Black, new RectangleF(x + 2, y, widths[c] - 4, height), FTStringAlign.CenterY);
                if (PrintGridlines)
                    g.DrawLine(FTPens.ThinBlackPen, x, y, x, y + height);
                x += widths[c];
            }
            if (signature != null)
            {
                g.DrawString(signature, font, Brushes.Black, new RectangleF(x + 2, y, right - x - 4, height), FTStringAlign.CenterY);
                // The rule before the signature cell is drawn even when gridlines are turned off.
                g.DrawLine(FTPens.ThinBlackPen, x, y, x, y + height);
            }
        }
    }
}
