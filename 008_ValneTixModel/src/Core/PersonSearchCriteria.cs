using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Holds search criteria for searching for people in the database.
    /// </summary>
    public class PersonSearchCriteria
    {
        /// <summary>
        /// Gets or sets full or partial first name.
        /// </summary>
        public string FirstName
        {
            get { return m_firstName; }
            set { m_firstName = value; }
        }

        /// <summary>
        /// Gets or sets full or partial last name.
        /// </summary>
        public string LastName
        {
            get { return m_lastName; }
            set { m_lastName = value; }
        }

        /// <summary>
        /// Gets or sets full or partial nickname.
        /// </summary>
        public string NickName
        {
            get { return m_nickName; }
            set { m_nickName = value; }
        }

        /// <summary>
        /// Gets or sets full or partial member number.
        /// </summary>
        public string MemberNum
        {
            get { return m_memberNum; }
            set { m_memberNum = value; }
        }

        /// <summary>
        /// Gets or sets target member's club.
        /// </summary>
        public FencingClub Club
        {
            get { return m_club; }
            set { m_club = value; }
        }

        /// <summary>
        /// Gets or sets target member's division.
        /// </summary>
        public Division Division
        {
            get { return m_division; }
            set { m_division = value; }
        }

        /// <summary>
        /// Gets or sets target member's country.
        /// </summary>
        public Country Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        /// <summary>
        /// Gets or sets whether target member is male (vs. female).
        /// </summary>
        public bool? IsMale
        {
            get { return m_bIsMale; }
            set { m_bIsMale = value; }
        }

        /// <summary>
        /// Gets or sets whether target member's birth year is on or after.
        /// </summary>
        public int? BirthYearFrom
        {
            get { return m_birthYearFrom; }
            // The setter passes the value through DateTimeUtil.ClampYear, so the stored year can
            // differ from the one assigned; null is handed to it as well.
            set { m_birthYearFrom = DateTimeUtil.ClampYear(value); }
        }

        /// <summary>
        /// Gets or sets whether target member's birth year is on or before.
        /// </summary>
        public int? BirthYearTo
        {
            get { return m_birthYearTo; }
            // Clamped the same way as BirthYearFrom, so a From/To pair is stored after clamping
            // and is not checked for order here.
            set { m_birthYearTo = DateTimeUtil.ClampYear(value); }
        }

        /// <summary>
        /// Gets or sets target member's weapon rating.
        /// </summary>
        public RatingSearchCriteria WeaponRating
        {
            get { return m_weaponRating; }
            set { m_weaponRating = value; }
        }

        /// <summary>
        /// Gets or sets target member's referee rating.
        /// </summary>
        public RatingSearchCriteria RefRating
        {
            get { return m_refRating; }
            set { m_refRating = value; }
        }

        /// <summary>
        /// Each criterion is null by default and is kept as given here; the null-able bool IsMale
        /// lets the search leave gender open.
        /// </summary>
        private string m_firstName;
        private string m_lastName;
        private string m_nickName;
        private bool? m_bIsMale;
        private int? m_birthYearFrom;
        private int? m_birthYearTo;
        private string m_memberNum;
        private FencingClub m_club;
        private Division m_division;
        private Country m_country;
        private RatingSearchCriteria m_refRating;
        private RatingSearchCriteria m_weaponRating;
    }
}
