namespace ValneTix.Api.v1
{
    /// <summary>
    /// Part of the DE Bracket
    /// </summary>
    public class Table
    {
        /// <summary>
        /// The size of the table
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// The number of bouts in the table
        /// </summary>
        public int NumParts { get; set; }
        /// <summary>
        /// The name of the table (Round of 64, Round of 32, etc)
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// A set of bouts in the DE Table
        /// </summary>
        public ElimBout[] Bouts { get; set; }
    }
}
