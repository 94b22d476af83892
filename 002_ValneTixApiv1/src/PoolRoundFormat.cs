namespace ValneTix.Api.v1
{
    /// <summary>
    /// Information related to a Pool Round Format
    /// </summary>
    public class PoolRoundFormat
    {
        /// <summary>
        /// Number to be promoted
        /// </summary>
        public int NumToPromote { get; set; }
        /// <summary>
        /// Number to combine
        /// </summary>
        public int NumToCombine { get; set; }
        /// <summary>
        /// Number of pools of poolsize 1
        /// </summary>
        public int NumPoolSize1 { get; set; }
        /// <summary>
        /// Number of pools of poolsize 2
        /// </summary>
        public int NumPoolSize2 { get; set; }
        /// <summary>
        /// Size of Pool 1
        /// </summary>
        public int PoolSize1 { get; set; }
        /// <summary>
        /// Size of Pool 2
        /// </summary>
        public int PoolSize2 { get; set; }
    }
}
