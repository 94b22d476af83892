/*
 * Builds a fixed snapshot of one pool for the layout screen. All the work happens once in the
 * constructor, from the pool, its round and the round-wide affiliation totals, and the getters
 * only return the stored results. The constructor wraps the referees and active competitors and
 * finds duplicate names. It also averages strength, checks per-pool club, division and country
 * counts against the layout limits, collects referee affiliations and flags referees booked
 * elsewhere. No member recomputes anything later, so a changed pool needs a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class LayoutPoolViewModel 
    {
        public LayoutPoolViewModel(IPool pool, PoolRound pr, IEnumerable<RefereeViewModel> roundRefs, ICompetitorNameBuilder nb, IRefereeNameBuilder rnb,
                                    Dictionary<FencingClub, int> clubsCountsInRound, Dictionary<Division, int> divCountsInRound, Dictionary<Country, int> countryCountsInRound,
                                    bool bOverrideFIE, string overrideConfed)
        {
            this.PoolNum = pool.PoolNum;
            this.StripNum = pool.StripNum;
            // When the pool has no scheduled time this is an empty string, not null; otherwise the
            // time is formatted in the current culture.
            this.Time = pool.ScheduledTime.HasValue ? pool.ScheduledTime.Value.ToShortTimeString() : "";

            this.UseTeamOrder = pool.UseTeamOrder;
            this.IsFIE = pr.ParentEvent.Authority.UseFIERules;
            this.IsABCTeam = pr.ParentEvent.TeamType == TeamType.ABC;
            this.IsSetupMode = pr.IsSetupMode;

            // The limits are copied here, so PoolIsTooSmall and PoolIsTooLarge use the round's
            // sizes as they were at construction.
            m_minSize = pr.LayoutData.MinPoolSize;
            m_maxSize = pr.LayoutData.MaxPoolSize;

            m_roundRefs = roundRefs;

            // A missing referee leaves the field null, which AddRefAffils and users of
            // Referee1/Referee2 must handle.
            if (pool.Referee1 != null)
            {
                m_referee1 = new RefereeViewModel(pool.Referee1, pr.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
            }

            if (pool.Referee2 != null)
            {
                m_referee2 = new RefereeViewModel(pool.Referee2, pr.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
            }

            m_comps = new List<LayoutPoolCompetitorViewModel>();
            // Only active competitors are wrapped, so size, strength and name conflicts ignore the
            // others, while the affiliation counts below use AllCompetitors.
            foreach (var c in pool.ActiveCompetitors)
            {
                m_comps.Add(new LayoutPoolCompetitorViewModel(c, nb, pr));
            }

            // check for competitors with identical names
            m_nameConflicts = new List<string>();
            // Each pair is compared once, ignoring case under the current culture, and a name is
            // added once per matching pair: three competitors sharing a name give pairs (0,1),
            // (0,2) and (1,2), so three entries.
            for (int i = 0; i < m_comps.Count; i++)
            {
                for (int j = i + 1; j < m_comps.Count; j++)
                {
                    if (string.Compare(m_comps[i].ConflictName, m_comps[j].ConflictName, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        m_nameConflicts.Add(m_comps[i].ConflictName);
                    }
                }
            }

            // Average throws on an empty sequence, so an empty pool gets strength 0 instead.
            if (m_comps.Any())
            {
                m_strength = (float)m_comps.Average(c => c.Strength);
            }
            else
            {
                m_strength = 0;
            }


            // The layout data's UseClub2 setting goes to the club counter together with every
            // competitor in the pool.
            var clubs = AffiliationCounter.GetClubCounts(pool.AllCompetitors, pr.LayoutData.UseClub2);
            m_overClubs = new List<KeyValuePair<AffiliationViewModel, int>>();
            m_underClubs = new List<KeyValuePair<AffiliationViewModel, int>>();
            // Without round totals no limits can be worked out, and both club lists stay empty.
            if(clubsCountsInRound != null)
            {
                foreach (var c in clubs.Keys)
                {
                    var numC = clubs[c];
                    var poolMax = pr.LayoutData.GetMaxPerPool(c, clubsCountsInRound);
                    // The list holds the excess, not the count: with a limit of 2 and 3 club
                    // members in this pool, the entry carries 1.
                    if (numC > poolMax)
                    {
                        m_overClubs.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(c), numC - poolMax));
                    }
                }

                // Shortfalls walk the round's keys, not the pool's, so an affiliation with nobody
                // here counts as 0: a minimum of 1 with none present gives an entry of 1.
                foreach (var c in clubsCountsInRound.Keys)
                {
                    var poolMin = pr.LayoutData.GetMinPerPool(c, clubsCountsInRound);
                    var poolCount = clubs.ContainsKey(c) ? clubs[c] : 0; 
                    if (poolCount < poolMin)
                    {
                        m_underClubs.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(c), poolMin - poolCount));
                    }
                }
            }
            
            var divs = AffiliationCounter.GetDivisionCounts(pool.AllCompetitors);
            m_overDivs = new List<KeyValuePair<AffiliationViewModel, int>>();
            m_underDivs = new List<KeyValuePair<AffiliationViewModel, int>>();
            // Divisions follow the same over and under rules as clubs.
            if (divCountsInRound != null)
            {
                foreach (var d in divs.Keys)
                {
                    var numD = divs[d];
                    var poolMax = pr.LayoutData.GetMaxPerPool(d, divCountsInRound);
                    if (numD > poolMax)
                    {
                        m_overDivs.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(d), numD - poolMax));
                    }
                }
                foreach (var d in divCountsInRound.Keys)
                {
                    var poolMin = pr.LayoutData.GetMinPerPool(d, divCountsInRound);
                    var poolCount = divs.ContainsKey(d) ? divs[d] : 0;
                    if (poolCount < poolMin)
                    {
                        m_underDivs.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(d), poolMin - poolCount));
                    }
                }
            }
            
            var countries = AffiliationCounter.GetCountryCounts(pool.AllCompetitors);
            m_overCountries = new List<KeyValuePair<AffiliationViewModel, int>>();
            m_underCountries = new List<KeyValuePair<AffiliationViewModel, int>>();
            // Countries follow the same rules again.
            if (countryCountsInRound != null)
            {
                foreach (var c in countries.Keys)
                {
                    var numC = countries[c];
                    var poolMax = pr.LayoutData.GetMaxPerPool(c, countryCountsInRound);
                    if (numC > poolMax)
                    {
                        m_overCountries.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(c), numC - poolMax));
                    }
                }
                foreach (var c in countryCountsInRound.Keys)
                {
                    var poolMin = pr.LayoutData.GetMinPerPool(c, countryCountsInRound);
                    var poolCount = countries.ContainsKey(c) ? countries[c] : 0;
                    if (poolCount < poolMin)
                    {
                        m_underCountries.Add(new KeyValuePair<AffiliationViewModel, int>(new AffiliationViewModel(c), poolMin - poolCount));
                    }
                }
            }

            // this is a hack but we dont want to display country warnings for USFA
            if (pr.ParentEvent.Authority.Abbreviation == "USFA")
            {
                m_overCountries.RemoveAll(c => c.Key.Abbreviation == "USA");
                m_underCountries.RemoveAll(c => c.Key.Abbreviation == "USA");
            }

            // remove under group if FIE for clubs and divisions
            if (pr.ParentEvent.Authority.UseFIERules)
            {
                m_underClubs.Clear();
                m_underDivs.Clear();
            }


            m_refCountries = new List<AffiliationViewModel>();
            m_refDivs = new List<AffiliationViewModel>();
            m_refClubs = new List<AffiliationViewModel>();

            // Referee affiliations are read against the tournament's authority, whereas the checks
            // above use the event's authority.
            AddRefAffils(m_referee1, pr.ParentEvent.ParentTournament.Authority);
            AddRefAffils(m_referee2, pr.ParentEvent.ParentTournament.Authority);

            // determine if these refs are in use by another pool
            m_bRef1Dup = pr.IsRefInUse(pool.Referee1, pool.ScheduledTime, pool.PoolNum);
            m_bRef2Dup = pr.IsRefInUse(pool.Referee2, pool.ScheduledTime, pool.PoolNum);
        }

        public int PoolNum { get; }

        public string StripNum { get; }

        public string Time { get; }

        public bool UseTeamOrder { get; }

        public bool IsFIE { get; }

        public bool IsABCTeam { get; }

        public bool IsSetupMode { get; }

        /// <summary>
        /// Seeded order returns a new list sorted by SeedValue, with ties keeping pool order;
        /// otherwise the stored list comes back in active-competitor order.
        /// </summary>
        public IEnumerable<LayoutPoolCompetitorViewModel> GetCompetitors(bool bSeededOrder)
        {
            if (bSeededOrder)
                return m_comps.OrderBy(c => c.SeedValue).ToList();

            return m_comps;
        }

        public RefereeViewModel Referee1 { get { return m_referee1; } }

        public RefereeViewModel Referee2 { get { return m_referee2; } }

        public IEnumerable<RefereeViewModel> RoundReferees { get { return m_roundRefs; } }

        /// <summary>
        /// Only active competitors are matched, by ID.
        /// </summary>
        public bool IsCompetitorInPool(Int64 id)
        {
            return m_comps.Any(vm => vm.ID == id);
        }

        public int CurPoolSize { get { return m_comps.Count; } }

        /// <summary>
        /// Fewer than two competitors is always too small, even for ABC teams; above that the
        /// minimum applies only to other events: with a minimum of 5, four competitors is too small
        /// unless IsABCTeam.
        /// </summary>
        public bool PoolIsTooSmall
        {
            get
            {
                return m_comps.Count < 2 || ((m_comps.Count < m_minSize) && !IsABCTeam);
            }
        }

        /// <summary>
        /// ABC team events never report a pool as too large.
        /// </summary>
        public bool PoolIsTooLarge { get { return (m_comps.Count > m_maxSize) && !IsABCTeam; } }

        public IEnumerable<string> NameConflicts { get { return m_nameConflicts; } }

        public float PoolStrength { get { return m_strength; } }

        /// <summary>
        /// Each pair holds the affiliation and how far this pool is over its limit.
        /// </summary>
        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> ClubsOverMax { get { return m_overClubs; } }

        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> DivsOverMax { get { return m_overDivs; } }

        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> CountriesOverMax { get { return m_overCountries; } }

        /// <summary>
        /// Each pair holds how many more are needed to reach the minimum; the club and division
        /// lists are empty when UseFIERules is set.
        /// </summary>
        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> ClubsUnderMin { get { return m_underClubs; } }

        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> DivsUnderMin { get { return m_underDivs; } }

        public IEnumerable<KeyValuePair<AffiliationViewModel, int>> CountriesUnderMin { get { return m_underCountries; } }

        /// <summary>
        /// Entries are not de-duplicated, so two referees from one club add that club twice.
        /// </summary>
        public IEnumerable<AffiliationViewModel> RefClubs { get { return m_refClubs; } }

        public IEnumerable<AffiliationViewModel> RefDivisions { get { return m_refDivs; } }

        public IEnumerable<AffiliationViewModel> RefCountries { get { return m_refCountries; } }

        /// <summary>
        /// Set once at construction, so later bookings of the referee elsewhere do not change it.
        /// </summary>
        public bool Ref1Duplicate { get { return m_bRef1Dup; } }

        public bool Ref2Duplicate { get { return m_bRef2Dup; } }

        // internal members

        private void AddRefAffils(RefereeViewModel r, Authority auth)
        {
            if (r == null)
                return;

            if (r.Country.ID != 0)
            {
                m_refCountries.Add(r.Country);
            }

            if (r.Country2.ID != 0)
            {
                m_refCountries.Add(r.Country2);
            }

            if (r.Country3.ID != 0)
            {
                m_refCountries.Add(r.Country3);
            }

            if (r.Country4.ID != 0)
            {
                m_refCountries.Add(r.Country4);
            }

            // The division is left out only when both the authority and the division carry the
            // abbreviations tested here.
            if (r.Division.ID != 0)
            {
                if(auth.Abbreviation != "USFA" || r.Division.Abbreviation != "National")
                    m_refDivs.Add(r.Division);
            }

            if (r.Club.ID != 0)
            {
                m_refClubs.Add(r.Club);
            }
        }

        /// <summary>
        /// Active competitors in pool order, the source for size, strength, name conflicts and
        /// membership checks.
        /// </summary>
        private List<LayoutPoolCompetitorViewModel> m_comps;

        private RefereeViewModel m_referee1 = null;

        private RefereeViewModel m_referee2 = null;

        private IEnumerable<RefereeViewModel> m_roundRefs = null;


        private List<string> m_nameConflicts;

        /// <summary>
        /// Round layout limits as read at construction.
        /// </summary>
        private int m_minSize;

        private int m_maxSize;

        private float m_strength;

        private bool m_bRef1Dup;

        private bool m_bRef2Dup;

        private List<KeyValuePair<AffiliationViewModel, int>> m_overClubs;

        private List<KeyValuePair<AffiliationViewModel, int>> m_overDivs;

        private List<KeyValuePair<AffiliationViewModel, int>> m_overCountries;

        private List<KeyValuePair<AffiliationViewModel, int>> m_underClubs;

        private List<KeyValuePair<AffiliationViewModel, int>> m_underDivs;

        private List<KeyValuePair<AffiliationViewModel, int>> m_underCountries;

        private List<AffiliationViewModel> m_refClubs;

        private List<AffiliationViewModel> m_refDivs;

        private List<AffiliationViewModel> m_refCountries;
    }
}
