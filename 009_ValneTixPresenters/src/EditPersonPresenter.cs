/*
 * Backs a single-person edit dialog by loading or creating one Person in a shared unit of work,
 * feeding the view its lookup lists, and applying its edits to that Person. Membership,
 * weapon-rating and referee-rating edits change the held Person at once. When a tournament is
 * supplied, RecordChanges and RecordWeaponRatingChange log old and new values to it, and they must
 * run before the edits, since they compare against the Person's current values. OnAcceptChanges is
 * the step that writes the Person back through the repository, optionally after reapplying
 * tournament affiliations. Validation and similar-person lookups go to a helper built on the same
 * unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class EditPersonPresenter : UowPresenter, IWeaponRatingPresenter
    {
        /// <summary>
        /// View used to open the new-club editor and to refresh its club choices afterwards.
        /// </summary>
        private IEditPersonView m_view;
        /// <summary>
        /// The Person being edited. It is either loaded by ID or built fresh with defaults, and
        /// every setter below mutates this same object.
        /// </summary>
        private Person m_person;
        /// <summary>
        /// Tournament used for change logging and affiliation updates. It may be null, and every
        /// use is guarded.
        /// </summary>
        private Tournament m_tourn;
        private EditPersonHelper m_helper;
        /// <summary>
        /// Authority abbreviation behind DefaultAuthority and DefaultAuthData; it is looked up anew
        /// on each access.
        /// </summary>
        private string m_defAuthAbbr;

        public EditPersonPresenter(IEditPersonView view, IUnitOfWork existingUOW, long id, Tournament t,
            string defAuthAbbr, string defCountryAbbr, string defDivAbbr, long defClubID) : base(existingUOW)
        {
            m_view = view;
            m_defAuthAbbr = defAuthAbbr;
            m_tourn = t;
            m_helper = new EditPersonHelper(UnitOfWork);

            IPersonRepository personRepo = GetRepository<IPersonRepository>();
            ICountryRepository countryRepo = GetRepository<ICountryRepository>();
            IDivisionRepository divRepo = GetRepository<IDivisionRepository>();
            IClubRepository clubRepo = GetRepository<IClubRepository>();
            Person p = personRepo.GetByID(UnitOfWork, id);
            personRepo.Refresh(UnitOfWork, p);
            // When the ID lookup yields nothing, the dialog edits a new Person seeded with the
            // caller's default country, division and first club.
            if (p == null)
            {
                p = new Person();
                p.Country = countryRepo.GetByAbbr(UnitOfWork, defCountryAbbr);
                p.Division = divRepo.GetByAuthDivStr(UnitOfWork, defDivAbbr);
                p.Club1 = clubRepo.GetByID(UnitOfWork, defClubID);
            }

            m_person = p;
        }

        public Person Person
        {
            get { return m_person; }
        }
        public IEnumerable<Authority> Authorities
        {
            get
            {
                return GetRepository<IAuthorityRepository>().GetAllAlphabetical(UnitOfWork);
            }
        }
        public Authority DefaultAuthority
        {
            get
            {
                return GetRepository<IAuthorityRepository>().GetByAbbr(UnitOfWork, m_defAuthAbbr);
            }
        }
        /// <summary>
        /// Resolved through AuthDataFactory on each get, so no authority entity or repository call
        /// is involved.
        /// </summary>
        public IAuthorityData DefaultAuthData
        {
            get
            {
                return AuthDataFactory.GetAuthData(m_defAuthAbbr);
            }
        }
        public Authority OnGetAuthority(string authAbbr)
        {
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            return authRepo.GetByAbbr(UnitOfWork, authAbbr);
        }
        /// <summary>
        /// Returns the division repository's result for the authority found by abbreviation; unlike
        /// the grid presenter, it adds no leading empty entry.
        /// </summary>
        public IEnumerable<Division> GetDivisionList(string authAbbr)
        {
            IDivisionRepository divRepo = GetRepository<IDivisionRepository>();
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            Authority auth = authRepo.GetByAbbr(UnitOfWork, authAbbr);
            return divRepo.GetAll(UnitOfWork, auth);
        }
        public IEnumerable<Country> OnGetCountryList(bool bSortByAbbr)
        {
            ICountryRepository countryRepo = GetRepository<ICountryRepository>();
            return countryRepo.GetAllAlphabetical(UnitOfWork, bSortByAbbr);
        }
        public IEnumerable<FencingClub> OnGetClubList()
        {
            return GetRepository<IClubRepository>().GetAllAlphabetical(UnitOfWork);
        }
        /// <summary>
        /// A returned ID of zero means the club editor created nothing, so the list is left as is.
        /// Otherwise the new club is loaded and sent to the view for slot 1.
        /// </summary>
        public void OnNewClub1()
        {
            long id = m_view.EditNewClub();
            if (id != 0)
            {
                IClubRepository clubRepo = GetRepository<IClubRepository>();
                FencingClub c = clubRepo.GetByID(UnitOfWork, id);
                m_view.UpdateClubList(c, 1);
            }
        }
        /// <summary>
        /// Same as OnNewClub1 but fills the second club slot (slot number 2).
        /// </summary>
        public void OnNewClub2()
        {
            long id = m_view.EditNewClub();
            if (id != 0)
            {
                IClubRepository clubRepo = GetRepository<IClubRepository>();
                FencingClub c = clubRepo.GetByID(UnitOfWork, id);
                m_view.UpdateClubList(c, 2);
            }
        }
        /// <summary>
        /// Reconciles the Person's memberships with the view's list, matching entries by Authority.
        /// For example, originals {A, B} and new {B, C}: A is removed, B keeps its object but takes
        /// the new number, expiry and local/regional flags, and C is added. SingleOrDefault throws
        /// if either list holds two memberships for one authority.
        /// </summary>
        public void OnUpdateMemberships(IEnumerable<Membership> newMems)
        {
            IEnumerable<Membership> originalMems = m_person.Memberships;
            List<Membership> mustRemove = new List<Membership>();
            foreach (Membership om in originalMems)
            {
                Membership nm = newMems.SingleOrDefault((mm) => { return mm.Authority == om.Authority; });
                if (nm == null)
                {
                    mustRemove.Add(om);
                }
                else
                {
                    // need to update the mem num and expiration date on originals because we can't replace whole membership via ref from view
                    om.MemberNum = nm.MemberNum;
                    om.ExpirationDate = nm.ExpirationDate;
                    om.CanFenceLocal = nm.CanFenceLocal;
                    om.CanFenceRegional = nm.CanFenceRegional;
                }
            }
            List<Membership> mustAdd = new List<Membership>();
            foreach (Membership nm in newMems)
            {
                // A new membership is added only when no original has its authority; matched ones
                // were already updated in place above.
                if (originalMems.SingleOrDefault((mm) => { return mm.Authority == nm.Authority; }) == null)
                {
                    mustAdd.Add(nm);
                }
            }
            // Remove after completing the enumeration over memberships
            foreach (Membership m in mustRemove)
            {
                m_person.RemoveMembership(m.Authority);
            }
            // Additions run after removals, so they are applied once originals no longer listed
            // have been dropped.
            foreach (Membership m in mustAdd)
            {
                m_person.AddMembership(m);
            }
        }

        /// <summary>
        /// Logs each differing field to the tournament as an old/new pair. It must be called before
        /// these values are written to the Person, because it reads the current values as the old
        /// side. The return value is true only when club, division or country changed; name, gender
        /// and birth-date changes are logged but leave it false.
        /// </summary>
        public bool RecordChanges(string newFirstName, string newLastName, string newMiddle, string newSuffix, string newNick,
            bool newIsMale, DateTime? newBirthDate, FencingClub newClub1, FencingClub newClub2, Division newDiv,
            Country newCountry)
        {
            if (m_tourn == null)
            {
                // not much to do, no tournament to track changes
                return false;
            }
            // Names are compared ignoring case in the current culture, so "anna" to "Anna" is not
            // logged.
            if (string.Compare(newFirstName, m_person.FirstName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.FirstName, m_person.FirstName, newFirstName);
            }
            if (string.Compare(newLastName, m_person.LastName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.LastName, m_person.LastName, newLastName);
            }
            if (string.Compare(newMiddle, m_person.MiddleName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.MiddleName, m_person.MiddleName, newMiddle);
            }
            if (string.Compare(newSuffix, m_person.Suffix, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Suffix, m_person.Suffix, newSuffix);
            }
            if (string.Compare(newNick, m_person.NickName, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.NickName, m_person.NickName, newNick);
            }
            // Gender is logged as the localized Male/Female strings, not as a boolean.
            if (newIsMale != m_person.IsMale)
            {
                string male = Common.StringRepository.GetString(Common.StringCode.Male);
                string female = Common.StringRepository.GetString(Common.StringCode.Female);
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Gender, m_person.IsMale ? male : female,
                    newIsMale ? male : female);
            }
            // A missing birth date on either side is logged as the localized Unknown string, and
            // others use the short date format.
            if (newBirthDate != m_person.BirthDate)
            {
                string unk = Common.StringRepository.GetString(Common.StringCode.Unknown);
                m_tourn.RecordPersonChange(m_person, PersonChangeField.BirthDate,
                    m_person.BirthDate == null ? unk : m_person.BirthDate.Value.ToShortDateString(),
                    newBirthDate.HasValue ? newBirthDate.Value.ToShortDateString() : unk);
            }

            // Clubs, division and country are compared by reference. A null on either side is
            // logged as the localized None string.
            bool result = false;
            string none = Common.StringRepository.GetString(Common.StringCode.None);
            if (newClub1 != m_person.Club1)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Club1, 
                    m_person.Club1 == null ? none : m_person.Club1.Name,
                    newClub1 == null ? none : newClub1.Name);
                result = true;
            }
            if (newClub2 != m_person.Club2)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Club2,
                    m_person.Club2 == null ? none : m_person.Club2.Name,
                    newClub2 == null ? none : newClub2.Name);
                result = true;
            }
            if (newDiv != m_person.Division)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Division,
                    m_person.Division == null ? none : m_person.Division.Name,
                    newDiv == null ? none : newDiv.Name);
                result = true;
            }
            if (newCountry != m_person.Country)
            {
                m_tourn.RecordPersonChange(m_person, PersonChangeField.Country,
                    m_person.Country == null ? none : m_person.Country.Name,
                    newCountry == null ? none : newCountry.Name);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Logs a weapon-rating change only for a tournament whose authority abbreviation is
        /// "USFA". It compares against the Person's current rating for that authority, so it must
        /// run before the rating is set or cleared. Passing null for newRating means the rating is
        /// being cleared.
        /// </summary>
        public void RecordWeaponRatingChange(Weapon w, WeaponRating newRating)
        {
            if (m_tourn == null || m_tourn.Authority.Abbreviation != "USFA")
            {
                return;
            }
            WeaponRating existing = m_person.GetWeaponRating(w, m_tourn.Authority);
            if (newRating != existing)
            {
                // Any weapon other than Foil or Epee is logged under the saber field.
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
                // For example, clearing a rating (newRating null) whose existing StrVal is set
                // logs that StrVal as old and "U" as new.
                string oldStr = existing == null ? "U" : existing.StrVal;  // in database, "U" is used to indicate no rating
                string newStr = newRating == null ? "U" : newRating.StrVal;
                m_tourn.RecordPersonChange(m_person, fld, oldStr, newStr);
            }
        }

        /// <summary>
        /// The affiliation changes are applied to the tournament before the Person is persisted,
        /// and only when re-snapshotting is requested and a tournament exists. The Person is then
        /// saved inside its own begin/end transaction pair.
        /// </summary>
        public void OnAcceptChanges(bool bReSnapshot)
        {
            // recalculate person's affiliation stuff
            if (bReSnapshot && m_tourn != null)
            {
                m_tourn.ApplyPersonAffiliationChanges(m_person);
            }

            // update person
            IPersonRepository personRepo = GetRepository<IPersonRepository>();
            UnitOfWork.BeginTransaction();
            personRepo.Persist(UnitOfWork, m_person);
            UnitOfWork.EndTransaction();
        }

        public void ValidateName(string first, string last)
        {
            m_helper.ValidateName(first, last);
        }
        public void ValidateMemberNum(Authority auth, string memNum)
        {
            // Passes the edited Person's ID so the helper can tell this Person apart from others
            // holding the member number.
            m_helper.ValidateMemberNum(auth, memNum, m_person.ID);
        }
        public void ValidateClubs(FencingClub club1, FencingClub club2)
        {
            m_helper.ValidateClubs(club1, club2);
        }
        public IEnumerable<Person> GetSimilarPeople(string newFirst, string newLast, string newNickname, bool bNewIsMale)
        {
            // Passes the edited Person's ID to the helper alongside the new name, nickname and
            // gender.
            return m_helper.GetSimilarPeople(newFirst, newLast, newNickname, bNewIsMale, m_person.ID);
        }

        public WeaponRating OnGetWeaponRating(Person per, Weapon w, Authority auth)
        {
            return per.GetWeaponRating(w, auth);
        }
        /// <summary>
        /// Parses the rating string with the rating factory of the given authority's data, sets it
        /// on the Person, and notifies ReseedManager for that weapon. Nothing is logged to the
        /// tournament here, so callers wanting a log entry call RecordWeaponRatingChange first.
        /// </summary>
        public void OnSetWeaponRating(Weapon w, string strRating, Authority auth)
        {
            IAuthorityData authData = AuthDataFactory.GetAuthData(auth);
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            WeaponRating newRating = authData.WeaponRatingFactory.Create(w, strRating, UnitOfWork, authRepo);
            m_person.SetWeaponRating(newRating);

            // track rating changes
            ReseedManager.Instance.AddFencerChangedRating(m_person, newRating.Weapon);
        }
        public void OnSetWeaponRating(WeaponRating wr)
        {
            m_person.SetWeaponRating(wr);
            // track rating changes
            ReseedManager.Instance.AddFencerChangedRating(m_person, wr.Weapon);
        }
        /// <summary>
        /// Clears the rating for this weapon and authority, then notifies ReseedManager for the
        /// weapon.
        /// </summary>
        public void OnClearWeaponRating(Weapon w, Authority auth)
        {
            m_person.ClearWeaponRating(w, auth);
            // track rating changes
            ReseedManager.Instance.AddFencerChangedRating(m_person, w);
        }
        public WeaponRating OnCreateWeaponRating(IWeaponRatingFactory fact, Weapon w, string rstr)
        {
            IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
            return fact.Create(w, rstr, UnitOfWork, authRepo);
        }

        public RefRating GetRefRating(Weapon w, Authority auth)
        {
            return m_person.GetRefRating(w, auth);
        }
        public void ClearRefRating(Weapon w, Authority auth)
        {
            m_person.ClearRefRating(w, auth);
        }
        /// <summary>
        /// Any exception from the factory or from setting the rating is swallowed. If creation
        /// fails, the Person's referee ratings are left unchanged.
        /// </summary>
        public void SetRefRating(IRefRatingFactory fact, Weapon w, string rstr, Authority auth)
        {
            try
            {
                RefRating r = fact.Create(w, rstr, auth);
                m_person.SetRefRating(r);
            }
            catch
            {
                // just don't add the messed-up referee rating
            }
        }
    }
}
