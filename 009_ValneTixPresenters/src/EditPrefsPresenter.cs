/*
 * Gathers the data an edit-preferences form needs. The constructor turns stored default
 * abbreviations and a club ID into entity objects and keeps an alphabetical snapshot of
 * authorities. Countries, divisions and clubs are fetched from their repositories each time they
 * are requested, all through the unit of work inherited from UowPresenter.
 */
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class EditPrefsPresenter : UowPresenter
    {
		IEnumerable<Authority> m_auths;
		Authority m_defAuth;
		Country m_defCountry;
		Division m_defDivision;
		FencingClub m_defClub;

		public EditPrefsPresenter(string defAuthAbbr, string defCountryAbbr, string defDivAbbr, long defClubID)
        {
			var authRep = GetRepository<IAuthorityRepository>();
            // The authorities are copied into a List once, so Authorities returns the same fixed
            // set on every read instead of re-running the query.
            var auths = new List<Authority>();
            foreach (var auth in authRep.GetAllAlphabetical(this.UnitOfWork))
                auths.Add(auth);
            m_auths = auths;
            m_defAuth = authRep.GetByAbbr(this.UnitOfWork, defAuthAbbr);
			// An unknown default authority abbreviation falls back to a fixed abbreviation. The
			// country, division and club defaults have no fallback and stay null when not found.
			if (m_defAuth == null)
				m_defAuth = authRep.GetByAbbr(this.UnitOfWork, "USFA");

			var countryRep = GetRepository<ICountryRepository>();
			m_defCountry = countryRep.GetByAbbr(this.UnitOfWork, defCountryAbbr);

			var divRep = GetRepository<IDivisionRepository>();
			m_defDivision = divRep.GetByAuthDivStr(this.UnitOfWork, defDivAbbr);

			var clubRep = GetRepository<IClubRepository>();
			m_defClub = clubRep.GetByID(this.UnitOfWork, defClubID);
        }

		public Authority DefaultAuth { get { return m_defAuth; } }
		public Country DefaultCountry { get { return m_defCountry; } }
		public Division DefaultDivision { get { return m_defDivision; } }
		public FencingClub DefaultClub { get { return m_defClub; } }
		public IEnumerable<Authority> Authorities { get { return m_auths; } }

		public IEnumerable<Country> Countries
		{
			// Runs a new repository query on every read rather than caching the result.
			get
			{ return GetRepository<ICountryRepository>().GetAllAlphabetical(this.UnitOfWork, false); }
		}

		/// <summary>
		/// Divisions are filtered by the authority passed in, so the list depends on which
		/// authority the caller has selected.
		/// </summary>
		public IEnumerable<Division> GetDivisionList(Authority auth)
		{
			var rep = GetRepository<IDivisionRepository>();
			return rep.GetAll(this.UnitOfWork, auth);
		}

		public IEnumerable<FencingClub> GetClubList()
		{
			var rep = GetRepository<IClubRepository>();
			return rep.GetAllAlphabetical(this.UnitOfWork);
		}

    }
}
