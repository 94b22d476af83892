namespace ValneTix.Api.v1
{
    /// <summary>
    /// Contains the Event Format object, which will display the formats that are for the round.
    /// </summary>
    public class EventFormat
    {
        /// <summary>
        /// Number of competitors
        /// </summary>
        public int NumCompetitors { get; set; }
        /// <summary>
        /// Round Formats
        /// </summary>
        public RoundFormat[] RoundFormats { get; set; }
    }
}
