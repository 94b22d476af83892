namespace ValneTix.UI.Printing
{
    /// <summary>
    /// What a blank pool sheet is printed for: the pool size, the page orientation and whether the
    /// totals columns are included.
    /// </summary>
    internal class BlankPoolSheetOptions
    {
        public int PoolSize { get; set; }
        public bool Landscape { get; set; }
        public bool TotalCols { get; set; }
    }
}
