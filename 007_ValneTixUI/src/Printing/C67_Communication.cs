/*
 * Lays out an official communication as a two-column table of captions and text.
 * GenerateReportData builds the rows through AddLine, and PrintPageContent draws them under the
 * title inside a 600-wide band. Text with several lines becomes several rows, with the caption on
 * the first only.
 */
namespace ValneTix.UI.Printing {
    using ValneTix.Model.Core;
    using ValneTix.UI.Properties;
    using Graphics = System.Drawing.Graphics;
    using System;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Prints one official communication: its item number, who issued it, what it affects, then
    /// its summary and details.
    /// </summary>
    internal class C67_Communication : ORISTabularPrintDocument {
        private readonly OfficialCommunication m_comm;

        public C67_Communication(OfficialCommunication comm, DateTime? revised)
            : base(Strings.C67_OFFICIAL_COMMUNICATION, "C67", RSCBuilder.Build(), "1.0", comm.Tournament, null, revised, kColWidths) {
            m_comm = comm;
        }

        protected override void GenerateReportData() {
            ClearRows();
            AddLine(Strings.C67_Communication_Item, m_comm.ItemNum.ToString() + "   " + m_comm.Time.ToString("g"), true);
            AddLine(Strings.C67_Communication_Issued_by, m_comm.Source, false);
            // Null or empty parts are dropped before joining. With only Affects and Phase set, the
            // result is "Affects - Phase" with no stray separator.
            AddLine(Strings.C67_Communication_This_decision_affects, string.Join(" - ",
                new[] { m_comm.Affects, m_comm.EventName, m_comm.Phase }.Where(s => !string.IsNullOrEmpty(s))), false);
            // The title row has no caption and is bold, so it stands out between the header items
            // and the body.
            AddLine("", m_comm.Title, true);
            AddLine(Strings.C67_Communication_Summary_, m_comm.Summary, false);
            AddLine(Strings.C67_Communication_Details, m_comm.Details, false);
        }

        /// <summary>
        /// One row per line of text, the caption on the first.
        /// </summary>
        private void AddLine(string caption, string text, bool bBold) {
            // Splits on both CRLF and LF, and StringSplitOptions.None keeps blank lines as empty
            // rows. Null text becomes a single empty row, so the caption still prints.
            string[] lines = (text ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            for (int i = 0; i < lines.Length; i++) {
                ORISTableRowData row = new ORISTableRowData();
                row.ColumnData = new[] { i == 0 ? caption : "", lines[i] };
                row.Bold = bBold;
                // Only the first row of each item gets the leading gap, which keeps the lines of
                // one item together and separates items.
                row.LeadingGap = i == 0;
                AddRow(row);
            }
        }

        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum) {
            // 600 is the sum of the column widths, 150 + 450.
            bounds = AdjustWidth(bounds, 600);
            float y = RenderTitle(gfx, bounds);
            return DrawTableRows(gfx, bounds.Left + 2, y + 4, bounds.Bottom);
        }

        private static float[] kColWidths = { 150, 450 };
    }
}
