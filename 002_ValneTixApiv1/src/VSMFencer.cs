using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Simple stripped down fencer
    /// </summary>
    public class VSMFencer
    {
        /// <summary>
        /// This is the FT ID number, created once from a USFA ID # for Pool Results
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// The USFA Membership number of the competitor
        /// </summary>
        public string MemberNum { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Middle Name or Initial
        /// </summary>
        public string MiddleName { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Clubs Membership ID #
        /// </summary>
        public string ClubMemberNum { get; set; }

        /// <summary>
        /// Club Name
        /// </summary>
        public string ClubName { get; set; }

        /// <summary>
        /// Club Abbreviation
        /// </summary>
        public string ClubAbbr { get; set; }

        /// <summary>
        /// Country Abbreviation
        /// </summary>
        public string CountryAbbr { get; set; }

        /// <summary>
        /// Membership Status
        /// </summary>
        public string WDXStatus { get; set; }

        /// <summary>
        /// True if fencer is left handed
        /// </summary>
        public bool IsLeftHanded { get; set; }
    }
}
