/*
 * Sends print documents to the printer or the print preview, draws text into boxes and rectangles,
 * and turns an ORIS document into a PDF for upload. PrintDocument chooses between the preview and
 * the print dialog, and each path logs a failure and shows it to the user. PrintReportGrid wraps a
 * DataGridView in the nested GridPrintDocument. That document takes a snapshot of the visible
 * columns and rows in OnBeginPrint, and OnPrintPage advances m_nextRow through them across pages,
 * so every print or preview run starts again from the first row. CreateAndUploadPDF renders the
 * pages as the preview does, writes each page into a PDF as one JPEG image, uploads the file and
 * then prints the document if asked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using CoolPrintPreview;
using log4net;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ValneTix.Model.Core;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Printing helpers: sending documents to the printer or the print preview, drawing text in
    /// boxes and rectangles, report headers, printing a grid, and making the PDF of an ORIS
    /// document for upload.
    /// </summary>
    internal static class PrintUtil
    {
        /// <summary>
        /// One logger is shared by the print, preview and PDF paths; each message carries the
        /// document name.
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(PrintUtil));

        #region Printing and preview

        /// <summary>
        /// Shows the document in the print preview, or prints it after the print dialog.
        /// </summary>
        public static void PrintDocument(PrintDocument doc, bool bPreview)
        {
            // The preview path catches and reports its own errors, so returning here skips the
            // print dialog.
            if (bPreview)
            {
                PrintDocumentWithPreview(doc);
                return;
            }

            try
            {
                using (PrintDialog dlg = new PrintDialog())
                {
                    // Giving the dialog the document lets the printer and options the user picks
                    // reach the document's PrinterSettings before Print runs.
                    dlg.Document = doc;
                    dlg.UseEXDialog = true;
                    // A cancelled dialog prints nothing and shows no error.
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;
                }
                // Print raises the document's BeginPrint and PrintPage handlers, so an exception
                // from a subclass's page layout is caught below.
                doc.Print();
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace, while the user sees only the message
                // text.
                s_log.Error("Unable to print " + doc.DocumentName, ex);
                UIUtil.ShowError(Strings.PrintUtil_UnableToPrint + "\n" + ex.Message, "Printing");
            }
        }

        public static void PrintDocumentWithPreview(PrintDocument doc)
        {
            try
            {
                using (CoolPrintPreviewDialog dlg = new CoolPrintPreviewDialog())
                {
                    dlg.Document = doc;
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to preview " + doc.DocumentName, ex);
                UIUtil.ShowError(Strings.PrintUtil_UnableToPrint + "\n" + ex.Message, "Printing");
            }
        }

        /// <summary>
        /// The area to draw a page in. The printer's graphics start at the printable area, the
        /// preview's at the page corner, so for printing the hard margins are taken off.
        /// </summary>
        public static RectangleF GetPageRectangle(PrintPageEventArgs e, bool bPreview)
        {
            // MarginBounds is in hundredths of an inch, measured from the page corner. For
            // example, with a left margin of 100 and HardMarginX 25, the printer draws at x 75 in
            // its own coordinates, which is still 100 from the edge of the paper.
            RectangleF rect = e.MarginBounds;
            if (!bPreview)
                rect.Offset(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
            return rect;
        }

        /// <summary>
        /// Prints the visible rows and columns of a grid under a report header. With more than one
        /// major column, each page holds that many side-by-side blocks of rows. Unless bDirect, the
        /// print preview is shown.
        /// </summary>
        public static void PrintReportGrid(ReportHeader header, DataGridView grid, int numMajorColumns, PageSettings pageSettings,
            bool bLandscape, bool bDirect, Font font)
        {
            // A block count below 1 becomes 1, so the block width division never divides by zero.
            // A null font falls back to the 9-point sans serif.
            GridPrintDocument doc = new GridPrintDocument(header, grid, Math.Max(1, numMajorColumns), font ?? FTFonts.GetSansSerifFont(9));
            // Page settings that are passed in replace the defaults as a whole; the landscape flag
            // is applied afterwards, so it wins over them.
            if (pageSettings != null)
                doc.DefaultPageSettings = pageSettings;
            if (bLandscape)
                doc.DefaultPageSettings.Landscape = true;
            // bDirect is inverted into the preview flag: direct means the print dialog, otherwise
            // the preview is shown.
            PrintDocument(doc, !bDirect);
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws a header: the title (and second title) centred, then the label/value lines.
        /// Returns the y below it.
        /// </summary>
        public static float PrintDocumentHeader(Graphics g, ReportHeader header, float left, float top, float right, bool bSmall, bool bPrintTime = false)
        {
            float width = right - left;
            // bSmall picks 12/8-point fonts instead of 16/10, which shrinks the whole header.
            Font titleFont = FTFonts.GetSansSerifFont(bSmall ? 12 : 16, true);
            Font labelFont = FTFonts.GetSansSerifFont(bSmall ? 8 : 10, true);
            Font valueFont = FTFonts.GetSansSerifFont(bSmall ? 8 : 10);
            float y = top;

            float h = titleFont.GetHeight(g);
            g.DrawString(header.Title ?? "", titleFont, Brushes.Black, new RectangleF(left, y, width, h + 2), FTStringAlign.CenterX);
            // The document code shares the title's line, drawn at the right within the title's
            // height.
            if (!String.IsNullOrEmpty(header.DocCode))
                g.DrawString(header.DocCode, labelFont, Brushes.Black, new RectangleF(left, y, width, h), FTStringAlign.Right);
            y += h + 2;

            // The second title takes up height only when it has text.
            if (!String.IsNullOrEmpty(header.Title2))
            {
                h = FTFonts.GetSansSerifFont(bSmall ? 10 : 12, true).GetHeight(g);
                g.DrawString(header.Title2, FTFonts.GetSansSerifFont(bSmall ? 10 : 12, true), Brushes.Black, new RectangleF(left, y, width, h + 2), FTStringAlign.CenterX);
                y += h + 2;
            }

            // A first pass finds the widest label so that every value starts at the same x. For
            // example, labels 40 and 55 wide put all values at left + 63.
            float labelWidth = 0;
            for (int i = 0; i < header.NumLines; i++)
                labelWidth = Math.Max(labelWidth, g.MeasureString(header.GetLabel(i), labelFont).Width);

            float lineHeight = valueFont.GetHeight(g) + 2;
            y += 4;
            for (int i = 0; i < header.NumLines; i++)
            {
                g.DrawString(header.GetLabel(i), labelFont, Brushes.Black, left, y);
                g.DrawString(header.GetValue(i) ?? "", valueFont, Brushes.Black, new RectangleF(left + labelWidth + 8, y, width - labelWidth - 8, lineHeight));
                y += lineHeight;
            }

            if (bPrintTime)
            {
                // The "g" format gives the short date and time of the current culture, taken when
                // the page is drawn.
                g.DrawString(DateTime.Now.ToString("g"), valueFont, Brushes.Black, new RectangleF(left, y, width, lineHeight), FTStringAlign.Right);
                y += lineHeight;
            }

            // The rule lies 2 below the last line, and the returned y leaves 6 more below the
            // rule.
            g.DrawLine(FTPens.ThinBlackPen, left, y + 2, right, y + 2);
            return y + 8;
        }

        /// <summary>
        /// Text in a rectangle framed with the pen.
        /// </summary>
        public static void DrawStringInBox(Graphics g, string text, Font font, RectangleF rect, StringFormat sf, Pen pen)
        {
            // The frame sits on the rectangle's edges, and the text is inset 2 horizontally and 1
            // vertically so it does not touch the frame.
            g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            RectangleF inner = new RectangleF(rect.X + 2, rect.Y + 1, rect.Width - 4, rect.Height - 2);
            g.DrawString(text ?? "", font, Brushes.Black, inner, sf);
        }

        public static void DrawStringInBox(Graphics g, float x, float y, float w, float h, Font font, string text)
        {
            DrawStringInBox(g, text, font, new RectangleF(x, y, w, h), FTStringAlign.CenterY, FTPens.ThinBlackPen);
        }

        /// <summary>
        /// Text in a rectangle at up to maxFontSize points; with bShrink the size goes down until the
        /// text fits the width.
        /// </summary>
        public static void DrawStringInRect(Graphics g, bool bSerif, string text, RectangleF rect, int maxFontSize, bool bBold, bool bItalic,
            StringFormat sf, bool bShrink = true)
        {
            FontStyle style = (bBold ? FontStyle.Bold : FontStyle.Regular) | (bItalic ? FontStyle.Italic : FontStyle.Regular);
            FontFamily family = bSerif ? FontFamily.GenericSerif : FontFamily.GenericSansSerif;
            float size = maxFontSize;
            Font font = new Font(family, size, style);
            // The size drops one point at a time until the text fits or the size reaches 4; at 4
            // the text is drawn even if it still overflows. Each font it gives up is disposed, and
            // the last one is disposed by the using block.
            while (bShrink && size > 4 && !Fits(g, text, font, rect))
            {
                font.Dispose();
                size -= 1;
                font = new Font(family, size, style);
            }
            using (font)
            {
                g.DrawString(text ?? "", font, Brushes.Black, rect, sf);
            }
        }

        public static void DrawStringInRect(Graphics g, float x, float y, float w, float h, Font font, string text, StringFormat sf = null)
        {
            g.DrawString(text ?? "", font, Brushes.Black, new RectangleF(x, y, w, h), sf ?? FTStringAlign.CenterX);
        }

        /// <summary>
        /// Text in the rectangle, with the font made smaller as needed to fit it.
        /// </summary>
        public static void FitStringInRect(Graphics g, string text, Font font, RectangleF rect, StringFormat sf)
        {
            // Only fonts created here are disposed, never the caller's font. Smaller fonts keep
            // its family, style and unit.
            float size = font.Size;
            Font f = font;
            while (size > 4 && !Fits(g, text, f, rect))
            {
                if (f != font)
                    f.Dispose();
                size -= 1;
                f = new Font(font.FontFamily, size, font.Style, font.Unit);
            }
            g.DrawString(text ?? "", f, Brushes.Black, rect, sf);
            if (f != font)
                f.Dispose();
        }

        /// <summary>
        /// A framed box, its corners rounded with the given radius, with a small title at its top
        /// and the text centred below it in the largest bold font that fits.
        /// </summary>
        public static void DrawTitledBox(Graphics g, bool bSerif, float x, float y, float w, float h, int rounded, string title, string text)
        {
            // d is the corner diameter, twice the radius, capped by the shorter side so opposite
            // arcs cannot overlap. For example, rounded 5 with w 40 and h 8 gives d 8.
            float d = Math.Min(2 * rounded, Math.Min(w, h));
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                if (d > 0)
                {
                    // Four quarter arcs are added clockwise from the top-left corner; CloseFigure
                    // joins them with the straight edges.
                    path.AddArc(x, y, d, d, 180, 90);
                    path.AddArc(x + w - d, y, d, d, 270, 90);
                    path.AddArc(x + w - d, y + h - d, d, d, 0, 90);
                    path.AddArc(x, y + h - d, d, d, 90, 90);
                    path.CloseFigure();
                }
                else
                {
                    // A radius of 0 or less gives a plain rectangle.
                    path.AddRectangle(new RectangleF(x, y, w, h));
                }
                g.DrawPath(FTPens.ThinBlackPen, path);
            }

            Font titleFont = FTFonts.GetSansSerifFont(8);
            float th = titleFont.GetHeight(g);
            // The inset grows with the corner so the title and text clear the curve; d 8 gives an
            // inset of 4.
            float inset = d / 4 + 2;
            g.DrawString(title ?? "", titleFont, Brushes.Black, new RectangleF(x + inset, y + 1, w - 2 * inset, th));
            if (!String.IsNullOrEmpty(text))
                DrawStringInRect(g, bSerif, text, new RectangleF(x + inset, y + th, w - 2 * inset, h - th - 1), (int)Math.Max(6, h - th - 4), true, false, FTStringAlign.CenterXY);
        }

        private static bool Fits(Graphics g, string text, Font font, RectangleF rect)
        {
            // The text is measured on one unconstrained line; the extra 1 in height allows for
            // rounding.
            SizeF size = g.MeasureString(text ?? "", font);
            return size.Width <= rect.Width && size.Height <= rect.Height + 1;
        }

        #endregion

        #region ORIS PDF

        /// <summary>
        /// Renders an ORIS document to a PDF file and sends it to the ODF data feed of the
        /// tournament (as a DT_PDF message). With bAlsoPrint the document is printed as well.
        /// </summary>
        public static void CreateAndUploadPDF(PrintDocument doc, long tournID, bool bAlsoPrint)
        {
            // The ORIS code plus the tick count keeps repeated uploads of the same document from
            // reusing a file name.
            string fileName = Path.Combine(Path.GetTempPath(), ((IORISPrintDocument)doc).ORISDocNum + "_" + DateTime.Now.Ticks + ".pdf");
            try
            {
                // The wait cursor covers both rendering and upload; the finally block restores it
                // on success or failure.
                Cursor.Current = Cursors.WaitCursor;
                WritePdf(doc, fileName);
                ODFActionManager.UploadPDF(tournID, fileName, (IORISPrintDocument)doc);
                // The upload deletes the file once sent; after a failed upload it is left over.
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to create the PDF of " + doc.DocumentName, ex);
                UIUtil.ShowError(Strings.PrintUtil_UnableToPrint + "\n" + ex.Message, "Printing");
                // After a failure the document is not printed, even with bAlsoPrint.
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Printing comes only after a successful upload and goes through the print dialog.
            if (bAlsoPrint)
                PrintDocument(doc, false);
        }

        /// <summary>
        /// Writes the pages of a document, rendered as in the preview, into a PDF file with one
        /// image per page.
        /// </summary>
        private static void WritePdf(PrintDocument doc, string fileName)
        {
            // The pages are rendered the same way the preview shows them, so the PDF matches what
            // the user saw.
            PreviewPageInfo[] pages = CoolPrintPreviewDialog.RenderPages(doc);
            using (PdfDocument pdf = new PdfDocument())
            {
                foreach (PreviewPageInfo p in pages)
                {
                    PdfPage page = pdf.AddPage();
                    // The physical size is in hundredths of an inch.
                    page.Width = XUnit.FromPoint(p.PhysicalSize.Width * 0.72);
                    // For example, a height of 1100 hundredths of an inch becomes 792 points.
                    page.Height = XUnit.FromPoint(p.PhysicalSize.Height * 0.72);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Copying the page onto a bitmap cleared to white gives it an opaque
                        // background, because JPEG has no transparency.
                        using (Bitmap bmp = new Bitmap(p.Image.Width, p.Image.Height))
                        {
                            using (Graphics g = Graphics.FromImage(bmp))
                            {
                                g.Clear(Color.White);
                                g.DrawImage(p.Image, 0, 0, p.Image.Width, p.Image.Height);
                            }
                            bmp.Save(ms, ImageFormat.Jpeg);
                        }
                        // The stream is rewound so that the image is read from its first byte.
                        ms.Position = 0;
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        using (XImage img = XImage.FromStream(ms))
                            gfx.DrawImage(img, 0, 0, page.Width.Point, page.Height.Point);
                    }
                    // Each page image is drawn once, so it is released as soon as its page is
                    // written.
                    p.Image.Dispose();
                }
                pdf.Save(fileName);
            }
        }

        #endregion

        /// <summary>
        /// Prints the visible columns and rows of a grid, in display order, with the column
        /// headings repeated on each page.
        /// </summary>
        private class GridPrintDocument : PrintDocument
        {
            private readonly ReportHeader m_header;
            private readonly DataGridView m_grid;
            private readonly int m_numMajorCols;
            private readonly Font m_font;
            /// <summary>
            /// The column and row lists are filled in OnBeginPrint and read by every page.
            /// </summary>
            private List<DataGridViewColumn> m_cols;
            private List<DataGridViewRow> m_rows;
            /// <summary>
            /// m_nextRow carries over between blocks and pages; it is the next row not yet printed.
            /// </summary>
            private int m_nextRow;
            private bool m_bPreview;

            public GridPrintDocument(ReportHeader header, DataGridView grid, int numMajorCols, Font font)
            {
                m_header = header;
                m_grid = grid;
                m_numMajorCols = numMajorCols;
                m_font = font;
                DocumentName = header?.Title ?? "";
            }

            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
                // Button columns are left out, and columns follow DisplayIndex so the printout
                // matches the order shown on screen.
                m_cols = m_grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && !(c is DataGridViewButtonColumn))
                                       .OrderBy(c => c.DisplayIndex).ToList();
                // The grid's placeholder row for new entries is excluded.
                m_rows = m_grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && !r.IsNewRow).ToList();
                m_nextRow = 0;
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                Graphics g = e.Graphics;
                RectangleF page = GetPageRectangle(e, m_bPreview);
                // The report header is repeated at the top of every page.
                float y = m_header != null ? PrintDocumentHeader(g, m_header, page.Left, page.Top, page.Right, false) : page.Top;

                Font boldFont = new Font(m_font, FontStyle.Bold);
                float rowHeight = m_font.GetHeight(g) + 4;
                float blockGap = 12;
                // For example, a page 700 wide with 2 blocks gives (700 - 12) / 2 = 344 per block.
                float blockWidth = (page.Width - blockGap * (m_numMajorCols - 1)) / m_numMajorCols;

                // Column widths from the printed texts: cells keep their width before headings do
                float[] cellW = m_cols.Select(c => m_rows.Select(r => g.MeasureString(r.Cells[c.Index].FormattedValue?.ToString() ?? "", m_font).Width)
                                                         .DefaultIfEmpty(0).Max() + 4).ToArray();
                // fullW is the width each column needs to fit both its cells and its bold heading.
                float[] fullW = m_cols.Select((c, i) => Math.Max(cellW[i], g.MeasureString(c.HeaderText, boldFont).Width + 4)).ToArray();
                float cellSum = cellW.Sum(), fullSum = Math.Max(1, fullW.Sum());
                // If everything fits, all columns are scaled up to the block. If only the cells
                // fit, each column gets its cell width plus a share of the spare room in
                // proportion to what its heading still needs; with a block of 344, cellSum 300 and
                // fullSum 400, a column with cell width 100 and full width 150 gets 100 + 50 * 44
                // / 100 = 122. Otherwise the cell widths are scaled down and headings may be cut.
                float[] widths = fullSum <= blockWidth ? fullW.Select(w => w * blockWidth / fullSum).ToArray()
                    : cellSum <= blockWidth ? cellW.Select((w, i) => w + (fullW[i] - w) * (blockWidth - cellSum) / (fullSum - cellSum)).ToArray()
                    : cellW.Select(w => w * blockWidth / Math.Max(1, cellSum)).ToArray();

                // Block 0 is always drawn, so a grid with no rows still prints its headings; later
                // blocks are drawn only while rows remain.
                for (int block = 0; block < m_numMajorCols && (m_nextRow < m_rows.Count || block == 0); block++)
                {
                    float x0 = page.Left + block * (blockWidth + blockGap);
                    float yy = y;

                    float x = x0;
                    for (int c = 0; c < m_cols.Count; c++)
                    {
                        g.DrawString(m_cols[c].HeaderText, boldFont, Brushes.Black, new RectangleF(x, yy, widths[c] - 2, rowHeight), FTStringAlign.CenterY);
                        x += widths[c];
                    }
                    yy += rowHeight;
                    // The rule under the headings spans the full block width.
                    g.DrawLine(FTPens.ThinBlackPen, x0, yy, x0 + blockWidth, yy);

                    // A row is printed only if its bottom stays within the page.
                    while (m_nextRow < m_rows.Count && yy + rowHeight <= page.Bottom)
                    {
                        // The post-increment marks the row as printed before its cells are drawn.
                        DataGridViewRow row = m_rows[m_nextRow++];
                        x = x0;
                        for (int c = 0; c < m_cols.Count; c++)
                        {
                            DataGridViewCell cell = row.Cells[m_cols[c].Index];
                            string text = cell.FormattedValue?.ToString() ?? "";
                            // Any right alignment in the cell's inherited style prints
                            // right-aligned; every other alignment prints at the left.
                            StringFormat sf = IsRightAligned(cell.InheritedStyle.Alignment) ? FTStringAlign.RightCenterY : FTStringAlign.CenterY;
                            g.DrawString(text, m_font, Brushes.Black, new RectangleF(x, yy, widths[c] - 2, rowHeight), sf);
                            x += widths[c];
                        }
                        yy += rowHeight;
                    }
                }

                boldFont.Dispose();
                // Another page is requested while rows remain after all blocks on this page are
                // full.
                e.HasMorePages = m_nextRow < m_rows.Count;
            }

            private static bool IsRightAligned(DataGridViewContentAlignment a)
            {
                // Right alignment counts at the top, middle or bottom of the cell.
                return a == DataGridViewContentAlignment.MiddleRight || a == DataGridViewContentAlignment.TopRight || a == DataGridViewContentAlignment.BottomRight;
            }
        }
    }
}
