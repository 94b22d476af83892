namespace ValneTix.Api.v1
{
    /// <summary>
    /// Returns when DE bouts are returned
    /// </summary>
    public class ElimCompetitor
    {
        /// <summary>
        /// ID of the fencer
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// FIE ID of the fencer
        /// </summary>
        public long FIEID { get; set; }
        /// <summary>
        /// Name of the Competitor
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Club Abbreviation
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
        /// Rating
        /// </summary>
        public string Rating { get; set; }
        /// <summary>
        /// Number of lefties
        /// </summary>
        public int NumLeftys { get; set; }
    }
}
