using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// A round in an event
    /// </summary>
    public class Round
    {
        /// <summary>
        /// ID of the round
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// ID of the event assigned
        /// </summary>
        public long EventID { get; set; }
        /// <summary>
        /// Tournment ID of the event
        /// </summary>
        public long TournamentID { get; set; }
        /// <summary>
        /// Type of round (Pool/DE)
        /// </summary>
        public string RoundType { get; set; }
        /// <summary>
        /// Round start time
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Round end time
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// The round number #
        /// </summary>
        public int RoundNum { get; set; }
        /// <summary>
        /// Number of Byes in a round
        /// </summary>
        public int NumByes { get; set; }
    }
}
