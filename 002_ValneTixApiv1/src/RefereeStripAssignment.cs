using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// An referee is assigned to a strip 
    /// </summary>
    public class RefereeStripAssignment
    {
        /// <summary>
        /// Name of Referee
        /// </summary>
        public string RefName { get; set; }
        /// <summary>
        /// The event the referee is officiating
        /// </summary>
        public Event Event { get; set; }
        /// <summary>
        /// The strip the referee is to be using
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// The time of the bout
        /// </summary>
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// If the pool, will have the pool number
        /// </summary>
        public int PoolNum { get; set; }
        /// <summary>
        /// If the DE bout, will have the table name
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// First competitors name
        /// </summary>
        public string Comp1Name { get; set; }
        /// <summary>
        /// Second competitors name
        /// </summary>
        public string Comp2Name { get; set; }
        /// <summary>
        /// If true, video refereeing will occur
        /// </summary>
        public bool Video { get; set; }
        /// <summary>
        /// If true, assist referee will occur
        /// </summary>
        public bool Assist { get; set; }
    }
}
