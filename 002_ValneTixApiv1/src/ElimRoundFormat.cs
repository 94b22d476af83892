namespace ValneTix.Api.v1
{
    /// <summary>
    /// Provides information related to formatting of the DE round.
    /// </summary>
    public class ElimRoundFormat
    {
        /// <summary>
        /// Complete tableau
        /// </summary>
        public bool CompleteTableau { get; set; }
        /// <summary>
        /// The size of the table
        /// </summary>
        public int TableSize { get; set; }
        /// <summary>
        /// Number of places in the event
        /// </summary>
        public int DETo { get; set; }
        /// <summary>
        /// Fence off the entire round
        /// </summary>
        public bool FenceOff { get; set; }
        /// <summary>
        /// Representation size
        /// </summary>
        public int RepSize { get; set; }
        /// <summary>
        /// APF Size
        /// </summary>
        public int APFSize { get; set; }
        /// <summary>
        /// Partial APF 
        /// </summary>
        public bool PartialAPF { get; set; }
    }
}
