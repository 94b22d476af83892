namespace ValneTix.Api.v1
{
    /// <summary>
    /// Pool data
    /// </summary>
    public class Pool
    {
        /// <summary>
        /// ID of the pool
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// Pool Number
        /// </summary>
        public int PoolNum { get; set; }
        /// <summary>
        /// Size of the Pool
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// Strip number assigned to the pool
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// The first start time of the pool 12:00 PM
        /// </summary>
        public string PoolTime { get; set; }
        /// <summary>
        /// True/false field, if Pool is completed. Once complete, a pool can no longer be modified within FT.
        /// </summary>
        public bool IsCompleted { get; set; }
        /// <summary>
        /// An array of pool competitors
        /// </summary>
        public PoolCompetitor[] Competitors { get; set; }
        /// <summary>
        /// An area of referres who are to ref the pool
        /// </summary>
        public Referee[] Referees { get; set; }
    }
}
