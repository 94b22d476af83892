namespace ValneTix.Api.v1
{
    /// <summary>
    /// Identifies the strip thats in use
    /// </summary>
    public class StripUse
    {
        /// <summary>
        /// The strip number in use
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// The event in use
        /// </summary>
        public long EventID { get; set; }
        /// <summary>
        /// The pool that's in use
        /// </summary>
        public long PoolID { get; set; }
        /// <summary>
        /// The pool number in use
        /// </summary>
        public int PoolNum { get; set; }
        /// <summary>
        /// Flag to mark whether there are no unscored DE bouts waiting to use the strip
        /// </summary>
        public bool AllDEBoutsOnStrip { get; set; }
    }
}
