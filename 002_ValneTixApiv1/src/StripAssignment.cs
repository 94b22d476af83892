using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Used to identify if a fencer is ready to go (i.e. pool bout strip assignments)
    /// </summary>
    public class StripAssignment
    {
        /// <summary>
        /// Fencer ID
        /// </summary>
        public long? FencerID { get; set; }
        /// <summary>
        /// For team events, the Team ID.
        /// </summary>
        public long? TeamID { get; set; }
        /// <summary>
        /// Name of the fencer
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Pool number the fencer is supposed to go to
        /// </summary>
        public string PoolNum { get; set; }
        /// <summary>
        /// Strip the fencer is assigned
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// Time of the pool
        /// </summary>
        public DateTime? StartTime { get; set; }
    }
}
