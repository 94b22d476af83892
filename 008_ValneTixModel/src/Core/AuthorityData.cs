/*
 * Fixed snapshot of one authority's settings, built by AuthDataFactory.Initialize so that later
 * lookups need no database query. Every value is set in the constructor and exposed only through
 * getters. The weapon-rating factory is null when the authority has no weapon ratings configured.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    // This class holds cached authority info, to minimize database queries.
    public class AuthorityData : IAuthorityData
    {
        /// <summary>
        /// Stores its arguments as given, without validation.
        /// </summary>
        public AuthorityData(string authAbbr, IWeaponRatingFactory wrFact,
                             IRefRatingFactory rrFact, string defAgeAbbr,
                             bool bHasDivs, bool bFIERules, bool bFred)
        {
            m_authAbbr = authAbbr;
            m_wrFact = wrFact;
            m_rrFact = rrFact;
            m_defaultAgeAbbr = defAgeAbbr;
            m_bHasDivisions = bHasDivs;
            m_bUseFIERules = bFIERules;
            m_bShowFred = bFred;
        }

        public string AuthAbbr { get { return m_authAbbr; } }
        public IRefRatingFactory RefRatingFactory { get { return m_rrFact; } }
        public IWeaponRatingFactory WeaponRatingFactory { get { return m_wrFact; } }
        public string DefaultAgeAbbr { get { return m_defaultAgeAbbr; } }
        public bool HasDivisions { get { return m_bHasDivisions; } }
        public bool UseFIERules { get { return m_bUseFIERules; } }
        /// <summary>
        /// Exposes the bFred constructor argument under the name ShowAskFred.
        /// </summary>
        public bool ShowAskFred { get { return m_bShowFred; } }

        private string m_authAbbr;
        private IWeaponRatingFactory m_wrFact;
        private IRefRatingFactory m_rrFact;
        private string m_defaultAgeAbbr;
        private bool m_bHasDivisions;
        private bool m_bUseFIERules, m_bShowFred;
    }
}
