namespace ValneTix.Api.v1
{
    /// <summary>
    /// Part of a DE Bracket
    /// </summary>
    public class Tableau
    {
        /// <summary>
        /// The start number of the bracket
        /// </summary>
        public int StartSize { get; set; }
        /// <summary>
        /// The end number of the bracket
        /// </summary>
        public int EndSize { get; set; }
        /// <summary>
        /// Tables that tell what DE Rounds are to be fenced in the bracket
        /// </summary>
        public Table[] Tables { get; set; }
    }
}
