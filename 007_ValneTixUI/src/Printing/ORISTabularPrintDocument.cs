using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Base of the FIE ORIS documents laid out as one table: a title block, a table that runs over
    /// as many pages as needed, a legend and a footer with the document code, RSC, version and
    /// page number. Subclasses fill the rows in GenerateReportData, which runs when printing
    /// begins, and lay out each page in PrintPageContent. Column widths are relative: they are
    /// scaled to the width of the table.
    /// </summary>
    internal abstract class ORISTabularPrintDocument : PrintDocument, IORISPrintDocument
    {
        protected readonly Tournament m_tournament;
        protected readonly FencingEvent m_event;

        private readonly string m_title;
        private readonly string m_docType;
        private readonly string m_rsc;
        private readonly string m_version;
        private readonly DateTime? m_revised;
        private readonly float[] m_colWidths;

        private readonly List<ORISTableRowData> m_rows = new List<ORISTableRowData>();
        private readonly List<KeyValuePair<string, string>> m_legend = new List<KeyValuePair<string, string>>();
        private float[] m_colLefts;
        private float m_tableWidth;
        private int m_nextRow;
        private int m_pageNum;

        protected ORISTabularPrintDocument(string title, string docType, string rsc, string version, Tournament t, FencingEvent ev,
            DateTime? revised, float[] colWidths, bool bLandscape = false)
        {
            m_title = title;
            m_docType = docType;
            m_rsc = rsc;
            m_version = version;
            m_tournament = t;
            m_event = ev;
            m_revised = revised;
            m_colWidths = colWidths;
            DocumentName = title;
            DefaultPageSettings.Landscape = bLandscape;
        }

        #region IORISPrintDocument

        public string Title { get { return m_title; } }
        public string ORISDocNum { get { return m_docType; } }
        public string RSC { get { return m_rsc; } }

        #endregion

        /// <summary>
        /// Fills the rows (and legend) of the table.
        /// </summary>
        protected abstract void GenerateReportData();

        /// <summary>
        /// Draws one page inside bounds; returns true while rows remain for another page.
        /// </summary>
        protected abstract bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum);

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_legend.Clear();
            GenerateReportData();
            m_nextRow = 0;
            m_pageNum = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            Graphics gfx = e.Graphics;
            RectangleF page = e.MarginBounds;
            Font footFont = FTFonts.GetSansSerifFont(8);
            float footHeight = footFont.GetHeight(gfx) + 6;

            RectangleF content = new RectangleF(page.Left, page.Top, page.Width, page.Height - footHeight);
            bool bMore = PrintPageContent(gfx, content, ++m_pageNum);

            DrawLegend(gfx, content);

            // Footer: document code and version, the date of the data, the page
            float yFoot = page.Bottom - footHeight + 4;
            gfx.DrawLine(FTPens.ThinBlackPen, page.Left, yFoot - 2, page.Right, yFoot - 2);
            RectangleF footRect = new RectangleF(page.Left, yFoot, page.Width, footHeight - 4);
            gfx.DrawString(string.Format("{0} {1}  {2}  {3}", Strings.ORISPrintDocument_Document, m_docType, m_rsc, m_version), footFont, Brushes.Black, footRect);
            DateTime asOf = m_revised ?? DateTime.Now;
            gfx.DrawString(Strings.ORISPrintDocument_As_of + " " + asOf.ToString("ddd dd MMM yyyy HH:mm").ToUpper(), footFont, Brushes.Black, footRect, FTStringAlign.CenterX);
            gfx.DrawString(m_pageNum.ToString(), footFont, Brushes.Black, footRect, FTStringAlign.Right);

            e.HasMorePages = bMore;
        }

        #region Helpers for subclasses

        protected void AddRow(ORISTableRowData row)
        {
            m_rows.Add(row);
        }

        protected void ClearRows()
        {
            m_rows.Clear();
            m_nextRow = 0;
        }

        /// <summary>
        /// Adds a line to the legend; a symbol is listed once.
        /// </summary>
        protected void AddLegendItem(string symbol, string text)
        {
            if (!m_legend.Any(kv => kv.Key == symbol))
                m_legend.Add(new KeyValuePair<string, string>(symbol, text));
        }

        /// <summary>
        /// Height the legend takes at the bottom of the content area (0 with no legend).
        /// </summary>
        protected float GetLegendHeight()
        {
            if (m_legend.Count == 0)
                return 0;
            return (m_legend.Count + 1) * (FTFonts.GetSansSerifFont(8).Height + 2) + 6;
        }

        protected string GetCountryOrCountryRegion()
        {
            return (m_tournament.UseCountryRegion ? Strings.General_CountryRegion : Strings.General_Country).ToUpper();
        }

        /// <summary>
        /// A rectangle of the given width centred in bounds.
        /// </summary>
        protected static RectangleF AdjustWidth(RectangleF bounds, float width)
        {
            if (width >= bounds.Width)
                return bounds;
            return new RectangleF(bounds.Left + (bounds.Width - width) / 2, bounds.Top, width, bounds.Height);
        }

        /// <summary>
        /// Tournament, event and document title, centred; returns the y below them.
        /// </summary>
        protected float RenderTitle(Graphics gfx, RectangleF bounds)
        {
            float y = bounds.Top;
            y = DrawCentred(gfx, m_tournament.Name, FTFonts.GetSansSerifFont(14, true), bounds, y);
            if (m_event != null)
                y = DrawCentred(gfx, EventNameBuilder.Build(m_event), FTFonts.GetSansSerifFont(12, true), bounds, y);
            y += 6;
            y = DrawCentred(gfx, m_title, FTFonts.GetSansSerifFont(12, true), bounds, y);
            return y + 10;
        }

        /// <summary>
        /// Draws the column titles of a table of the given width, framed by lines of the given
        /// thickness, and sets the column positions that DrawTableRows uses. Returns the y below.
        /// </summary>
        protected float DrawTableHeader(Graphics gfx, float x, float y, float width, int lineWidth, string[] headers)
        {
            float total = m_colWidths.Sum();
            m_tableWidth = width;
            m_colLefts = new float[m_colWidths.Length + 1];
            m_colLefts[0] = x;
            for (int i = 0; i < m_colWidths.Length; i++)
                m_colLefts[i + 1] = m_colLefts[i] + m_colWidths[i] * width / total;

            Font font = FTFonts.GetSansSerifFont(9, true);
            float h = font.GetHeight(gfx) * 2 + 4;
            using (Pen pen = new Pen(Color.Black, lineWidth))
            {
                gfx.DrawLine(pen, x, y, x + width, y);
                for (int i = 0; i < headers.Length && i < m_colWidths.Length; i++)
                {
                    RectangleF rect = new RectangleF(m_colLefts[i] + 2, y + 2, m_colLefts[i + 1] - m_colLefts[i] - 4, h - 4);
                    gfx.DrawString(headers[i], font, Brushes.Black, rect, FTStringAlign.CenterY);
                }
                gfx.DrawLine(pen, x, y + h, x + width, y + h);
            }
            return y + h;
        }

        /// <summary>
        /// Draws rows from where the last page stopped until bottom; returns true if rows remain.
        /// </summary>
        protected bool DrawTableRows(Graphics gfx, float x, float y, float bottom)
        {
            Font font = FTFonts.GetSansSerifFont(9);
            Font boldFont = FTFonts.GetSansSerifFont(9, true);
            float rowHeight = font.GetHeight(gfx) + 4;
            float dx = x - m_colLefts[0];

            while (m_nextRow < m_rows.Count)
            {
                ORISTableRowData row = m_rows[m_nextRow];
                float gap = row.LeadingGap ? rowHeight / 2 : 0;
                if (y + gap + rowHeight > bottom)
                    return true;
                y += gap;

                string[] cols = row.ColumnData ?? new string[0];
                for (int i = 0; i < cols.Length && i < m_colWidths.Length; i++)
                {
                    ORISTableCellFormat fmt = (row.CellFormats != null && i < row.CellFormats.Length) ? row.CellFormats[i] : null;
                    Font f = (fmt != null ? fmt.Bold : row.Bold) ? boldFont : font;
                    StringFormat align = fmt != null ? fmt.Align : FTStringAlign.CenterY;
                    RectangleF rect = new RectangleF(m_colLefts[i] + dx, y, m_colLefts[i + 1] - m_colLefts[i] - 4, rowHeight);
                    gfx.DrawString(cols[i] ?? "", f, Brushes.Black, rect, align);
                }

                y += rowHeight;
                m_nextRow++;
            }
            return false;
        }

        #endregion

        private void DrawLegend(Graphics gfx, RectangleF content)
        {
            if (m_legend.Count == 0)
                return;

            Font font = FTFonts.GetSansSerifFont(8);
            float lineHeight = font.Height + 2;
            float y = content.Bottom - GetLegendHeight() + 6;
            gfx.DrawString(Strings.ORISPrintDocument_Legend, FTFonts.GetSansSerifFont(8, true), Brushes.Black, content.Left, y);
            foreach (KeyValuePair<string, string> kv in m_legend)
            {
                y += lineHeight;
                gfx.DrawString(kv.Key, font, Brushes.Black, content.Left, y);
                gfx.DrawString(kv.Value, font, Brushes.Black, content.Left + 40, y);
            }
        }

        private static float DrawCentred(Graphics gfx, string text, Font font, RectangleF bounds, float y)
        {
            float h = font.GetHeight(gfx);
            gfx.DrawString(text ?? "", font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, h + 2), FTStringAlign.CenterX);
            return y + h + 2;
        }
    }
}
