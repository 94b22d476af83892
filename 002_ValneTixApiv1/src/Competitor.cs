namespace ValneTix.Api.v1
{
    /// <summary>
    /// Someone who fences
    /// </summary>
    public class Competitor
    {
        /// <summary>
        /// ID of the fencer
        /// </summary>
        public long FencerID { get; set; }
        /// <summary>
        /// For team events, the team number
        /// </summary>
        public long TeamID { get; set; }
        /// <summary>
        /// Whether or not the competitor was checked in.
        /// </summary>
        public string CheckInStatus { get; set; }
        /// <summary>
        /// Name of the competitor
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Rank of the competitor
        /// </summary>
        public string Rank { get; set; }
        /// <summary>
        /// Team members
        /// </summary>
        public string TeamMembers { get; set; }
        /// <summary>
        /// Primary club abbreviation of competitor
        /// </summary>
        public string PrimaryClubAbbr { get; set; }
        /// <summary>
        /// Primary club ID of competitor
        /// </summary>
        public long PrimaryClubID { get; set; }
        /// <summary>
        /// Secondary club abbreviation of competitor
        /// </summary>
        public string SecondaryClubAbbr { get; set; }
        /// <summary>
        /// Secondary club ID of competitor
        /// </summary>
        public long SecondaryClubID { get; set; }
        /// <summary>
        /// Division abbreviation of competitor
        /// </summary>
        public string DivisionAbbr { get; set; }
        /// <summary>
        /// Division ID of competitor
        /// </summary>
        public long DivisionID { get; set; }
        /// <summary>
        /// Country abbreviation of competitor
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// Country ID of competitor
        /// </summary>
        public long CountryID { get; set; }
        /// <summary>
        /// Will return Team Data
        /// </summary>
        public Team TeamData { get; set; }
    }
}
