using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Results from an event
    /// </summary>
    public class Result
    {
        /// <summary>
        /// The fencer ID
        /// </summary>
        public long FencerID { get; set; }
        /// <summary>
        /// The team ID
        /// </summary>
        public long TeamID { get; set; }
        /// <summary>
        /// The final ranking
        /// </summary>
        public string FinalPlace { get; set; }
        /// <summary>
        /// Name of the competitor
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// True if the person was excluded
        /// </summary>
        public bool IsExcluded { get; set; }
        /// <summary>
        /// True if the fencer was no shows
        /// </summary>
        public bool IsNoShow { get; set; }
        /// <summary>
        /// Starting rating
        /// </summary>
        public string Rating { get; set; }
        /// <summary>
        /// Earned rating
        /// </summary>
        public string EarnedRating { get; set; }
        /// <summary>
        /// What the competitor qualified for
        /// </summary>
        public string QualifiedFor { get; set; }
        /// <summary>
        /// club abbreviation
        /// </summary>
        public string PrimaryClubAbbr { get; set; }
        /// <summary>
        /// id of primary club
        /// </summary>
        public long PrimaryClubID { get; set; }
        /// <summary>
        /// secondary club abbreviation
        /// </summary>
        public string SecondaryClubAbbr { get; set; }
        /// <summary>
        /// id of secondary club
        /// </summary>
        public long SecondaryClubID { get; set; }
        /// <summary>
        /// divisionabbreviation
        /// </summary>
        public string DivisionAbbr { get; set; }
        /// <summary>
        /// id of division
        /// </summary>
        public long DivisionID { get; set; }
        /// <summary>
        /// country abbreviation
        /// </summary>
        public string CountryAbbr { get; set; }
        /// <summary>
        /// id of country
        /// </summary>
        public long CountryID { get; set; }
    }
}
