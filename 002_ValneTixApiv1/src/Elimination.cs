namespace ValneTix.Api.v1
{
    /// <summary>
    /// DE Bracket
    /// </summary>
    public class Elimination
    {
        /// <summary>
        /// The type of DE bracket
        /// </summary>
        public string ElimType { get; set; }
        /// <summary>
        /// The subsection of the DE bracket
        /// </summary>
        public Tableau[] Tableaus { get; set; }
    }
}
