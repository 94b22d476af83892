namespace ValneTix.Api.v1
{
    /// <summary>
    /// Represents a competitor in the pools
    /// </summary>
    public class PoolCompetitor
    {
        /// <summary>
        /// FT ID of the competitor
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// Name of the competitor (comma delimited)
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Position number in the pool roster
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// Club abbreviation of the pool
        /// </summary>
        public string ClubAbbr { get; set; }
        /// <summary>
        /// Division
        /// </summary>
        public string DivAbbr { get; set; }
        /// <summary>
        /// Country
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// Rating level
        /// </summary>
        public string Rating { get; set; }
        /// <summary>
        /// Scores
        /// </summary>
        public string [] Scores { get; set; }
        /// <summary>
        /// Number of victories
        /// </summary>
        public string Victories { get; set; }
        /// <summary>
        /// Win percentage
        /// </summary>
        public string WinPercent { get; set; }
        /// <summary>
        /// Number of touches scored by the competitor
        /// </summary>
        public string TouchesScored { get; set; }
        /// <summary>
        /// Number of touches received by the competitor
        /// </summary>
        public string TouchesReceived { get; set; }
        /// <summary>
        /// V/B ratio of the competitor
        /// </summary>
        public string Indicator { get; set; }
        /// <summary>
        /// The place in the pool
        /// </summary>
        public string Place { get; set; }
    }
}
