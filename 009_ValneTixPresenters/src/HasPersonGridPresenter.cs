/*
 * Serves grids of people tied to one tournament, which is loaded by ID at construction and may be
 * null. It supplies lookup lists, most with a leading null entry for "none", and handles per-row
 * edits through a shared unit of work. Weapon-rating setters log the change to the tournament and
 * then notify ReseedManager. Ranking edits set a flag, so the next OnAcceptPersonChange also
 * persists the tournament and then clears the flag.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public abstract class HasPersonGridPresenter : UowPresenter, IWeaponRatingPresenter
    {
        protected IHasPersonGridView m_view;
        protected Tournament m_tournament;
        /// <summary>
        /// Set when a ranking change succeeds. It stays set until OnAcceptPersonChange persists the
        /// tournament.
        /// </summary>
        private bool m_bChangedRank;
        
        protected HasPersonGridPresenter(long tournID, IHasPersonGridView view, IUnitOfWork existingUOW) : base(existingUOW)
        {
            m_view = view;
            ITournamentRepository tournRepo = GetRepository<ITournamentRepository>();
            m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
        }

        public Tournament Tournament
        {
            get { return m_tournament; }
        }

        /// <summary>
        /// The view edits the Person by ID through a ref parameter. On a true result the in-memory
        /// object is refreshed from the repository before the grid row is updated with it, and the
        /// result is passed back to the caller.
        /// </summary>
        public bool OnEditPerson(Person per, object arg)
        {
            long id = per.ID;
            bool retVal = m_view.EditPersonDetails(ref id);
            if (retVal)
            {
                IPersonRepository personRepo = GetRepository<IPersonRepository>();
                personRepo.Refresh(UnitOfWork, per);
                m_view.UpdatePersonAfterEdit(per, arg);
            }
            return retVal;
        }
        public IEnumerable<FencingClub> OnGetClubs()
        {
            IClubRepository clubRepo = GetRepository<IClubRepository>();
            // The list starts with a single null entry, so a grid can offer "no club" ahead of the
            // alphabetical clubs.
            List<FencingClub> retObj = new List<FencingClub>(new FencingClub[] { null });
            retObj.AddRange(clubRepo.GetAllAlphabetical(UnitOfWork));
            return retObj;
        }
        public IEnumerable<Division> OnGetDivisions(string authAbbr)
        {
            Authority auth = OnGetAuthority(authAbbr);
            return OnGetDivisions(auth);
        }
        /// <summary>
        /// Returns an empty list when the authority has no divisions or none are stored. Otherwise
        /// the list is a null entry followed by the repository's divisions.
        /// </summary>
        public IEnumerable<Division> OnGetDivisions(Authority auth)
        {
            List<Division> divList = new List<Division>();
            if (AuthDataFactory.GetAuthData(auth).HasDivisions)
            {
                IDivisionRepository divRepo = GetRepository<IDivisionRepository>();
                IEnumerable<Division> baseList = divRepo.GetAll(UnitOfWork, auth);
                if (baseList.Any())
                {
                    divList.Add(null);
                    divList.AddRange(baseList);
                }
            }
            return divList;
        }
        public IEnumerable<Country> OnGetCountries(bool bSortByAbbr)
        {
            ICountryRepository countryRepo = GetRepository<ICountryRepository>();
            List<Country> retObj = new List<Country>(new Country[] { null });
            retObj.AddRange(countryRepo.GetAllAlphabetical(UnitOfWork, bSortByAbbr));
            return retObj;
        }
        public IEnumerable<string> OnGetAuthAbbrs()
        {
            // Collects abbreviations of all authorities, sorted by abbreviation, into a list.
            return GetRepository<IAuthorityRepository>().GetAllUnsorted(UnitOfWork).OrderBy((a) => { return a.Abbreviation; }).Select((a) => { return a.Abbreviation; }).ToList();
        }
        /// <summary>
        /// The Person and the tournament are saved in separate transactions. The tournament is
        /// saved only after a successful ranking change since the last accept.
        /// </summary>
        public void OnAcceptPersonChange(Person per)
        {
            IPersonRepository personRepo = GetRepository<IPersonRepository>();
            UnitOfWork.BeginTransaction();
            personRepo.Persist(UnitOfWork, per);
            UnitOfWork.EndTransaction();
            
            if (m_bChangedRank)
            {
                ITournamentRepository tournRepo = GetRepository<ITournamentRepository>();
                UnitOfWork.BeginTransaction();
                tournRepo.Persist(UnitOfWork, m_tournament);
                UnitOfWork.EndTransaction();
                m_bChangedRank = false;
            }
        }
        /// <summary>
        /// Looks up each member number under the "USFA" authority and marks found people as having
        /// a verified birth date. Each is saved in its own transaction, and unknown numbers are
        /// skipped. The count is of people found, so three numbers with one unmatched return 2.
        /// </summary>
        public int UpdateBYVerified(string[] memNums)
        {
            Authority auth = GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, "USFA");
            int updatedCount = 0;
            IPersonRepository perRepo = GetRepository<IPersonRepository>();
            foreach (string memNum in memNums)
            {
                Person p = perRepo.GetByMemberNum(UnitOfWork, auth, memNum);
                if (p != null)
                {
                    p.BirthdateVerified = true;
                    ++updatedCount;
                    UnitOfWork.BeginTransaction();
                    perRepo.Persist(UnitOfWork, p);
                    UnitOfWork.EndTransaction();
                }
            }
            return updatedCount;
        }

        public void ValidateName(string first, string last)
        {
            // A new helper is created on each call, so none is kept as presenter state.
            EditPersonHelper helper = new EditPersonHelper(UnitOfWork);
            helper.ValidateName(first, last);
        }
        public void ValidateClubs(string clubName1, string clubName2)
        {
            EditPersonHelper helper = new EditPersonHelper(UnitOfWork);
            helper.ValidateClubs(clubName1, clubName2);
        }
        public IEnumerable<Person> GetSimilarPeople(string newFirst, string newLast, string newNickname, bool bNewIsMale, long id)
        {
            EditPersonHelper helper = new EditPersonHelper(UnitOfWork);
            return helper.GetSimilarPeople(newFirst, newLast, newNickname, bNewIsMale, id);
        }

        public Authority OnGetAuthority(string authAbbr)
        {
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            return authRepo.GetByAbbr(UnitOfWork, authAbbr);
        }
        public WeaponRating OnGetWeaponRating(Person per, Weapon w, Authority auth)
        {
            return per.GetWeaponRating(w, auth);
        }
        public WeaponRating OnCreateWeaponRating(IWeaponRatingFactory fact, Weapon w, string rstr)
        {
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            return fact.Create(w, rstr, UnitOfWork, authRepo);
        }
        /// <summary>
        /// The change is logged before the rating is set, so the log's old value is the Person's
        /// previous rating.
        /// </summary>
        public void OnSetWeaponRating(Person per, IWeaponRatingFactory fact, Weapon w, string rstr)
        {
            WeaponRating newRating = OnCreateWeaponRating(fact, w, rstr);
            RecordWeaponRatingChange(per, w, newRating);
            per.SetWeaponRating(newRating);

            // track rating changes
            ReseedManager.Instance.AddFencerChangedRating(per, w);
        }
        public void OnClearWeaponRating(Person per, Weapon w, string authAbbr)
        {
            // Track rating changes (even without tournament) so the reseeder works based on these voided ratings.
            RecordWeaponRatingChange(per, w, null);
            Authority auth = GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, authAbbr);
            per.ClearWeaponRating(w, auth);

            // track rating changes
            ReseedManager.Instance.AddFencerChangedRating(per, w);
        }
        /// <summary>
        /// Only tournaments whose authority abbreviation is "USFA" get a log entry. The comparison
        /// uses the rating for the tournament's authority, and a missing rating on either side is
        /// written as "U".
        /// </summary>
        private void RecordWeaponRatingChange(Person per, Weapon w, WeaponRating newRating)
        {
            if (m_tournament == null || m_tournament.Authority.Abbreviation != "USFA")
            {
                return;
            }
            WeaponRating existing = per.GetWeaponRating(w, m_tournament.Authority);
            if (newRating != existing)
            {
                PersonChangeField fld;
                if (w == Weapon.Foil)
                {
                    fld = PersonChangeField.FoilWeaponRating;
                }
                else if (w == Weapon.Epee)
                {
                    fld = PersonChangeField.EpeeWeaponRating;
                }
                else
                {
                    fld = PersonChangeField.SaberWeaponRating;
                }
                string oldStr = existing == null ? "U" : existing.StrVal;  // in database, "U" is used to indicate no rating
                string newStr = newRating == null ? "U" : newRating.StrVal;
                m_tournament.RecordPersonChange(per, fld, oldStr, newStr);
            }
        }

        /// <summary>
        /// ReseedManager is told, and the flag is set, only when the tournament reports that the
        /// ranking actually changed.
        /// </summary>
        public void OnSetWeaponRanking(Tournament t, Person per, Weapon w, PointList pl, float newVal)
        {
            if (t.SetWeaponRanking(per, w, pl, newVal))
            {
                // track rating changes
                ReseedManager.Instance.AddFencerChangedRanking(per, w, pl);
                m_bChangedRank = true;
            }
        }
    }
}
