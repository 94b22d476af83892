using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
	/// <summary>
	/// Derived from UowPresenter, this class performs the presentation logic for
	/// the Club Database dialog.
	/// </summary>
	public class ClubDatabasePresenter : UowPresenter
	{
		#region Variables

		private List<FencingClub> m_clubs;
		private IClubDatabaseView m_view;
		private EditClubHelper m_helper;
		private long m_tournID;
		private Tournament m_tournament;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
		/// <param name="tournID">The ID of the tournament that club database dialog was opened from.</param>
		/// <param name="view">The view interface to use for user interactions.</param>
		public ClubDatabasePresenter(long tournID, IClubDatabaseView view)
		{
			// Remember the view.
			m_view = view;
			m_tournID = tournID;

			IClubRepository clubRepo = GetRepository<IClubRepository>();
			m_helper = new EditClubHelper(clubRepo, UnitOfWork);

			// Create our list of clubs.
			m_clubs = new List<FencingClub>(clubRepo.GetAllAlphabetical(UnitOfWork));
			ITournamentRepository tournRepo = GetRepository<ITournamentRepository>();
			m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets the enumeration of clubs in the database.
		/// </summary>
		public IEnumerable<FencingClub> Clubs
		{
			get { return m_clubs; }
		}

		/// <summary>
		/// Gets the ID of the tournament that opened the dialog, or -1.
		/// </summary>
		public long TournamentID
		{
			get { return m_tournID; }
		}

        /// <summary>
        /// Gets the tournament being edited.
        /// </summary>
        public Tournament Tournament
        {
            get { return m_tournament; }
        }

		#endregion


		#region Public Methods

		/// <summary>
		/// Called by the view to update the clubs list with whatever is in the database.
		/// </summary>
		public void RefreshClubList()
		{
			IClubRepository repo = GetRepository<IClubRepository>();

			// Create our list of clubs.
			m_clubs = new List<FencingClub>(repo.GetAllAlphabetical(UnitOfWork));
		}

		/// <summary>
		/// Invoked by the view when the user chooses to add a new club to the database.
		/// </summary>
		public void OnNewClub()
		{
			long id = 0;
			// An ID of 0 asks the dialog for a new club. On success, id holds the saved club's ID,
			// which is reloaded here.
			if (m_view.EditClubDetails(ref id))
			{
				IClubRepository repo = GetRepository<IClubRepository>();
				FencingClub club = repo.GetByID(UnitOfWork, id);

				m_clubs.Add(club);

				// Add this club to the end of the list, and update the view to ensure the list is sorted.
				m_view.AddClub(club);
			}
		}

		/// <summary>
		/// Invoked by the view when the user chooses to edit a club in the database.
		/// </summary>
		public void OnEditClub(FencingClub club)
		{
			long id = club.ID;
			if (m_view.EditClubDetails(ref id))
			{
				IClubRepository repo = GetRepository<IClubRepository>();
				repo.Refresh(UnitOfWork, club);
				m_view.UpdateClub(club);
			}
		}

		/// <summary>
		/// Invoked by the view when the user chooses to delete a club from the database.
		/// </summary>
		public void OnDeleteClub(FencingClub club)
		{
			IClubRepository repo = GetRepository<IClubRepository>();
			UnitOfWork.BeginTransaction();
			repo.Delete(UnitOfWork, club);
			UnitOfWork.EndTransaction();
			// The club leaves the local list only after the delete transaction has ended.
			m_clubs.Remove(club);
		}

		/// <summary>
		/// Invoked by the view when the user chooses the Merge Clubs command to
		/// merge two clubs together.
		/// </summary>
		public void OnMergeClubs()
		{
			// Null means the user cancelled. Element 0 is the club merged away; element 1 is the
			// target and may be null.
			FencingClub[] clubList = m_view.SelectMergeClubs(m_clubs);
			if (clubList == null)
				return;

			FencingClub clubA = clubList[0];
			FencingClub clubB = clubList[1];

			// Confirm merge with user.
			if (!m_view.ConfirmMerge(clubA, clubB))
				return;

			// With no target club, clubA's duplicate link is cleared, and the member loop below
			// replaces clubA with null.
			if (clubB == null)
			{
				// Remove club A; just set its duplicate of to no club.
				clubA.DuplicateOfID = 0;
			}
			else
			{
				// Let the user edit the details of the club to be used.
				if (clubA.DiffersFrom(clubB))
				{
					// The merge-details dialog appears only when the two clubs differ; cancelling
					// it abandons the merge before anything is saved.
					if (!m_view.ShowMergeClubs(clubA, clubB))
						return;
				}

				clubA.DuplicateOfID = clubB.ID;
			}
			// clubA is saved with its new DuplicateOfID before its members are reassigned.
			OnAcceptClubChange(clubA);

			// Update any current members that belong to this club.
			IPersonRepository pRepo = GetRepository<IPersonRepository>();
			// Each person is saved in a separate transaction, so people handled before a failure
			// stay reassigned.
			foreach (Person person in pRepo.GetByClub(UnitOfWork, clubA))
			{
				FencingClub club1 = person.Club1;
				if (club1 == clubA)
					club1 = clubB;
				FencingClub club2 = person.Club2;
				if (club2 == clubA)
					club2 = clubB;
				person.SetClubs(club1, club2);

				UnitOfWork.BeginTransaction();
				pRepo.Persist(UnitOfWork, person);
				UnitOfWork.EndTransaction();
			}

			IClubRepository clRepo = GetRepository<IClubRepository>();
			UnitOfWork.BeginTransaction();
			// The repository merge runs last, after every member has been moved off clubA.
			clRepo.MergeClubs(UnitOfWork, clubA, clubB);
			UnitOfWork.EndTransaction();
		}

		/// <summary>
		/// Invoked by the details dialog to get the list of divisions to populate a combo box.
		/// </summary>
		/// <param name="authAbbr">The abbreviation of the authority the division belongs to.</param>
		/// <returns></returns>
		public IEnumerable<Division> OnGetDivisionList(string authAbbr)
		{
			Authority auth = GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, authAbbr);
            var divs = new List<Division>();
            if (AuthDataFactory.GetAuthData(auth).HasDivisions)
            {
                var authDivs = GetRepository<IDivisionRepository>().GetAll(UnitOfWork, auth);
                if (authDivs.Any())
                {
                    // The leading null entry gives an empty choice. An authority without
                    // divisions, or with none stored, returns an empty list with no null entry.
                    divs.Add(null);
                    divs.AddRange(authDivs);
                    Division nat = divs.FirstOrDefault(d => d != null && d.AuthDivAbbr == "USFA|National");
                    if (nat != null)
                        divs.Remove(nat);
                }
            }
            return divs;
        }

		/// <summary>
		/// Gets the list of countries upon request from the view.
		/// </summary>
		/// <param name="bSortByAbbr">True to sort by abbreviation, or false to sort by name.</param>
		/// <returns></returns>
		public IEnumerable<Country> OnGetCountryList(bool bSortByAbbr)
		{
			ICountryRepository repo = GetRepository<ICountryRepository>();
			// The null first entry lets the view offer "no country".
			var countries = new List<Country>() { null };
			countries.AddRange(repo.GetAllAlphabetical(UnitOfWork, bSortByAbbr));
			return countries;
		}

        public void OnAcceptClubChange(FencingClub club)
        {
			IClubRepository repo = GetRepository<IClubRepository>();
			UnitOfWork.BeginTransaction();
			repo.Persist(UnitOfWork, club);
			UnitOfWork.EndTransaction();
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
		public void ValidateMemberNum(string memNum, long clubID)
		{
			m_helper.ValidateMemberNum(memNum, clubID);
		}

		/// <summary>
		/// Invoked by the view to get the list of similar clubs, according to the club name.
		/// </summary>
		public IEnumerable<FencingClub> OnGetSimilarClubsByName(string name, long clubID)
		{
			return m_helper.GetSimilarNamedClubs(name, clubID);
		}

		/// <summary>
		/// Invoked by the view to get the list of similar clubs, according to the club abbreviation.
		/// </summary>
		public IEnumerable<FencingClub> OnGetSimilarClubsByAbbr(string abbr, long clubID)
		{
			return m_helper.GetSimilarAbbrClubs(abbr, clubID);
		}

		#endregion
	}
}
