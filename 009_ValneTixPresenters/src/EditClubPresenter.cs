using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
	/// <summary>
	/// Derived from UowPresenter, this class performs the presentation logic for
	/// the Edit Club dialog.
	/// </summary>
	public class EditClubPresenter : UowPresenter
	{
		#region Variables

        private FencingClub m_club;
        private EditClubHelper m_helper;
        private IEnumerable<Country> m_countryList;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="existingUOW">The parent UOW to use for database transactions.</param>
		/// <param name="clubID">The database ID of the club to edit.</param>
		/// <param name="defCountryAbbr">The abbreviation of the country to choose for a new club.</param>
		/// <param name="defDivAbbr">The divison of the club to choose for a new club.</param>
		public EditClubPresenter(IUnitOfWork existingUOW, long clubID, string defCountryAbbr, string defDivAbbr)
			: base(existingUOW)
		{
			// Fetch club information from repository.
			IClubRepository clubRepo = GetRepository<IClubRepository>();
			// The helper shares this presenter's UnitOfWork, taken from the parent UOW passed to
			// the base constructor.
			m_helper = new EditClubHelper(clubRepo, UnitOfWork);

			ICountryRepository cntryRepo = GetRepository<ICountryRepository>();
			IDivisionRepository divRepo = GetRepository<IDivisionRepository>();

			// Populate a club object.
			FencingClub club = clubRepo.GetByID(UnitOfWork, clubID);
			clubRepo.Refresh(UnitOfWork, club);

			// Create a new club if the ID wasn't found.
			if (club == null)
			{
				// Create a new club object with default values.
				club = new FencingClub();
				// A new club starts with the default country and division, looked up from the
				// abbreviations passed in; either lookup may find nothing.
				club.Country = cntryRepo.GetByAbbr(UnitOfWork, defCountryAbbr);
                club.Division = divRepo.GetByAuthDivStr(UnitOfWork, defDivAbbr);				
			}

			// Populate the locals.
			m_club = club;
            // false sorts countries by name rather than by abbreviation.
            m_countryList = cntryRepo.GetAllAlphabetical(UnitOfWork, false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the club being edited.
		/// </summary>
        public FencingClub Club
		{
            get { return m_club; }
        }

        /// <summary>
        /// Gets the list of countries.
        /// </summary>
        public IEnumerable<Country> CountryList
        {
            get { return m_countryList; }
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Invoked by the view when the view wants the model to commit the changes
		/// to the database.
		/// </summary>
		public void OnAcceptChanges()
		{
			IClubRepository repo = GetRepository<IClubRepository>();
			UnitOfWork.BeginTransaction();
			// Persist covers both new and existing clubs; edits live only on the in-memory object
			// until this runs.
			repo.Persist(UnitOfWork, m_club);
			UnitOfWork.EndTransaction();
		}

		/// <summary>
		/// Gets a list of members that are part of this club, to see if we can safely
		/// change various attributes of the club.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Person> GetClubMembers()
		{
			IPersonRepository pRepo = GetRepository<IPersonRepository>();
			return pRepo.GetByClub(UnitOfWork, m_club);
		}

		/// <summary>
		/// Returns the list of divisions for the specified authority.
		/// </summary>
		/// <param name="authAbbr">The authority abbreviation.</param>
		/// <returns></returns>
		public IEnumerable<Division> GetDivisionList(string authAbbr)
		{
			IDivisionRepository divRepo = GetRepository<IDivisionRepository>();
			Authority authority = GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, authAbbr);
			var divs = divRepo.GetAll(UnitOfWork, authority).ToList();
			// SingleOrDefault throws if more than one division matches. Unlike the club database
			// list, this list has no leading null entry.
			Division nat = divs.SingleOrDefault(d => d != null && d.AuthDivAbbr == "USFA|National");
			if (nat != null)
				divs.Remove(nat);
			return divs;
		}

		/// <summary>
		/// Invoked by the view when the user stepped off a club name text box.
		/// </summary>
		public void ValidateClubName(string name)
		{
			m_helper.ValidateName(name);
		}

		/// <summary>
		/// Verifies the given club abbreviation string complies the the rules.
		/// </summary>
		/// <param name="abbr">The abbreviation string to validate.</param>
		public void ValidateClubAbbr(string abbr)
		{
			m_helper.ValidateAbbr(abbr);
		}

		/// <summary>
		/// Invoked by the view when the user stepped off a membership number text box.
		/// </summary>
		public void ValidateMemberNum(string memNum)
		{
			m_helper.ValidateMemberNum(memNum, m_club.ID);
		}

		/// <summary>
		/// Invoked by the view to get the list of similar clubs, according to the club name.
		/// </summary>
		public IEnumerable<FencingClub> GetSimilarClubsByName(string name)
		{
			return m_helper.GetSimilarNamedClubs(name, m_club.ID);
		}

		/// <summary>
		/// Invoked by the view to get the list of similar clubs, according to the club abbreviation.
		/// </summary>
		public IEnumerable<FencingClub> GetSimilarClubsByAbbr(string abbr)
		{
			return m_helper.GetSimilarAbbrClubs(abbr, m_club.ID);
		}

		#endregion
	}
}
