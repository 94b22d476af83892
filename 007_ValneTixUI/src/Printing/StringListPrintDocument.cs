using System.Drawing;
using System.Drawing.Printing;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Prints a list of text lines under a report header, as many lines a page as fit, going on
    /// to further pages as needed.
    /// </summary>
    class StringListPrintDocument : PrintDocument
    {
        private readonly ReportHeader m_header;
        private readonly string[] m_lines;
        private readonly bool m_bSmallHeader;
        private int m_nextLine;

        public StringListPrintDocument(ReportHeader header, string[] lines, bool bSmallHeader)
        {
            m_header = header;
            m_lines = lines ?? new string[0];
            m_bSmallHeader = bSmallHeader;
            DocumentName = header.Title;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            m_nextLine = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs ppea)
        {
            Graphics g = ppea.Graphics;
            RectangleF rc = ppea.MarginBounds;
            float y = PrintUtil.PrintDocumentHeader(g, m_header, rc.Left, rc.Top, rc.Right, m_bSmallHeader) + 10;
            Font f = FTFonts.GetSansSerifFont(10);

            while (m_nextLine < m_lines.Length)
            {
                string line = m_lines[m_nextLine];
                float h = g.MeasureString(line.Length == 0 ? " " : line, f, (int)rc.Width).Height;
                // A line taller than a whole page is printed anyway, so printing always moves on.
                if (y + h > rc.Bottom && y > rc.Top + 20)
                    break;
                g.DrawString(line, f, Brushes.Black, new RectangleF(rc.Left, y, rc.Width, h));
                y += h;
                m_nextLine++;
            }
            ppea.HasMorePages = m_nextLine < m_lines.Length;
        }
    }
}
