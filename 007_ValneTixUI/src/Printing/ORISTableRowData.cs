namespace ValneTix.UI.Printing
{
    /// <summary>
    /// One row of an ORIS table: the text of each column and how it is drawn.
    /// </summary>
    internal class ORISTableRowData
    {
        public string[] ColumnData { get; set; }

        /// <summary>
        /// Draw the whole row in bold (ignored for cells with their own format).
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// Leave a gap above the row, to set groups of rows apart.
        /// </summary>
        public bool LeadingGap { get; set; }

        /// <summary>
        /// Optional per-cell formats, by column.
        /// </summary>
        public ORISTableCellFormat[] CellFormats { get; set; }
    }
}
