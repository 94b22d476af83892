namespace ValneTix.Api.v1
{
    /// <summary>
    /// A seeding returned during registration
    /// </summary>
    public class Seeding
    {
        /// <summary>
        /// Fencer ID
        /// </summary>
        public long FencerID { get; set; }
        /// <summary>
        /// Team ID
        /// </summary>
        public long TeamID { get; set; }
        /// <summary>
        /// The seed number in the bracket
        /// </summary>
        public string Seed { get; set; }
        /// <summary>
        /// Name of the competitor
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Rank of the competitor
        /// </summary>
        public string Rank { get; set; }
        /// <summary>
        /// Club Abbreviation
        /// </summary>
        public string PrimaryClubAbbr { get; set; }
        /// <summary>
        /// Primary club ID
        /// </summary>
        public long PrimaryClubID { get; set; }
        /// <summary>
        /// Secondary club abbreviation
        /// </summary>
        public string SecondaryClubAbbr { get; set; }
        /// <summary>
        /// Secondary club ID
        /// </summary>
        public long SecondaryClubID { get; set; }
        /// <summary>
        /// Division Abbreviation
        /// </summary>
        public string DivisionAbbr { get; set; }
        /// <summary>
        /// Division id
        /// </summary>
        public long DivisionID { get; set; }
        /// <summary>
        /// Country Abbreviation
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// Country id
        /// </summary>
        public long CountryID { get; set; }
        /// <summary>
        /// Whether or not the fencer was excluded
        /// </summary>
        public bool IsExcluded { get; set; }
        /// <summary>
        /// Whether or not the fencer was no shows
        /// </summary>
        public bool IsNoShow { get; set; }
        /// <summary>
        /// Returns whether the fencer in the seeding is checked in or is a scratch
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Returns whether or not athlete has pool results
        /// </summary>
        public bool HasPoolResults { get; set; }
        /// <summary>
        /// Number of pool victories if athlete has fenced pool rounds.  0 if not
        /// </summary>
        public int PoolVictories { get; set; }
        /// <summary>
        /// Win percentage in pools if athlete has fenced pool rounds.  0 if not
        /// </summary>
        public float PoolWinPercentage { get; set; }
        /// <summary>
        /// Touches scored in pools if athlete has fenced pool rounds.  0 if not
        /// </summary>
        public int PoolTouchesScored { get; set; }
        /// <summary>
        /// Touches received in pools if athlete has fenced pool rounds.  0 if not
        /// </summary>
        public int PoolTouchesReceived { get; set; }
        /// <summary>
        /// Indicator in pools if athlete has fenced pool rounds.  arbitrarily high number if not
        /// </summary>
        public int PoolIndicator { get; set; }
    }
}
