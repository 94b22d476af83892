namespace ValneTix.Api.v1
{
    /// <summary>
    /// A Person who fences
    /// </summary>
    public class Fencer
    {
        /// <summary>
        /// Name of the fencer
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Primary club of the fencer
        /// </summary>
        public string PrimaryClubName { get; set; }
        /// <summary>
        /// Primary club abbreviation
        /// </summary>
        public string PrimaryClubAbbr { get; set; }
        /// <summary>
        /// Secondary club name
        /// </summary>
        public string SecondaryClubName { get; set; }
        /// <summary>
        /// Secondary club abbreviation
        /// </summary>
        public string SecondaryClubAbbr { get; set; }
        /// <summary>
        /// The division the fencer resides in
        /// </summary>
        public string DivisionAbbr { get; set; }
        /// <summary>
        /// Country the fencer resides in
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// Entered rating
        /// </summary>
        public string Rating { get; set; }
        /// <summary>
        /// First ZRank Ranking
        /// </summary>
        public string Rank1 { get; set; }
        /// <summary>
        /// Second ZRank Ranking
        /// </summary>
        public string Rank2 { get; set; }
    }
}
