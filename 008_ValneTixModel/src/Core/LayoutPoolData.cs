using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Passed to the DataLayer to save data representing
    /// the data input for calculating Pool Layouts, as
    /// well as the output/result of the pool layout as well.
    /// </summary>
    public class LayoutPoolData
    {
        #region Properties

        /// <summary>
        /// Gets/inits ISet of pools.
        /// </summary>
        public TemporaryPool[] TempPools
        {
            get
            {
                // The set has no order, so pools are sorted by PoolNum each time and a new array
                // is returned on every read.
                return m_tempPools.OrderBy(p => p.PoolNum).ToArray();
            }
        }

        /// <summary>
        /// Gets the layout output data, minimum number of
        /// fencers per pool.
        /// </summary>
        public int MinPoolSize
        {
            get { return m_minPoolSize; }
        }

        /// <summary>
        /// Gets the layout output data, maximum number of
        /// fencers per pool.
        /// </summary>
        public int MaxPoolSize
        {
            get { return m_maxPoolSize; }
        }

        /// <summary>
        /// Gets the layout input field, whether or not
        /// club2 should also be minimized for teammate conflicts.
        /// (club2 is only available for clubs).
        /// </summary>
        public bool UseClub2
        {
            get { return m_bUseClub2; }
        }

        /// <summary>
        /// Gets/inits the pool layout output data.
        /// </summary>
        public string LayoutLog
        {
            get { return m_layoutLog; }
            // Log text is truncated to 32000 characters, so a long layout log loses its tail.
            set { m_layoutLog = value.ClampLength(32000); }
        }

        /// <summary>
        /// Gets all competitors being layed out across all pools.
        /// </summary>
        public IEnumerable<Competitor> AllPoolCompetitors
        {
            get
            {
                List<Competitor> output = new List<Competitor>();
                foreach (TemporaryPool pool in m_tempPools)
                {
                    // Empty slots come through as nulls, so callers must skip nulls themselves.
                    output.AddRange(pool.CompetitorsWithPossibleNulls);
                }
                return output;
            }
        }

        #endregion

        #region Methods

        public int GetMinPerPool(
            FencingClub fc, Dictionary<FencingClub, int> clubCountsInRound)
        {
            // The limits are built on the first call and cached. Counts passed on later calls are
            // ignored until new layout results are saved.
            InitClubLimits(clubCountsInRound);
            // A club missing from the counts gets no lower limit (0) and, in GetMaxPerPool, no
            // upper limit (Int32.MaxValue).
            return m_clubLimits.ContainsKey(fc) ?
                m_clubLimits[fc].Minimum : 0;
        }

        public int GetMaxPerPool(
            FencingClub fc, Dictionary<FencingClub, int> clubCountsInRound)
        {
            InitClubLimits(clubCountsInRound);
            return m_clubLimits.ContainsKey(fc) ?
                m_clubLimits[fc].Maximum : Int32.MaxValue;
        }

        public int GetMinPerPool(
            Division div, Dictionary<Division, int> divCountsInRound)
        {
            InitDivisionLimits(divCountsInRound);
            return m_divLimits.ContainsKey(div) ?
                m_divLimits[div].Minimum : 0;
        }

        public int GetMaxPerPool(
            Division div, Dictionary<Division, int> divCountsInRound)
        {
            InitDivisionLimits(divCountsInRound);
            return m_divLimits.ContainsKey(div) ?
                m_divLimits[div].Maximum : Int32.MaxValue;
        }

        public int GetMinPerPool(
            Country c, Dictionary<Country, int> countryCountsInRound)
        {
            InitCountryLimits(countryCountsInRound);
            return m_countryLimits.ContainsKey(c) ?
                m_countryLimits[c].Minimum : 0;
        }

        public int GetMaxPerPool(
            Country c, Dictionary<Country, int> countryCountsInRound)
        {
            InitCountryLimits(countryCountsInRound);
            return m_countryLimits.ContainsKey(c) ?
                m_countryLimits[c].Maximum : Int32.MaxValue;
        }

        private void InitClubLimits(
            Dictionary<FencingClub, int> clubCountsInRound)
        {
            // Only need to do this once.
            if (m_clubLimits != null) { return; }

            m_clubLimits = new Dictionary<FencingClub, MinMax>();
            if (clubCountsInRound != null)
            {
                // The number of pools comes from the current pool set. If this runs before
                // SaveLayoutResults fills the pools, the count is 0 and an empty dictionary is
                // cached until SaveLayoutResults runs.
                int poolCount = m_tempPools.Count;
                if (poolCount > 0)
                {
                    foreach (KeyValuePair<FencingClub, int> pair in clubCountsInRound)
                    {
                        int total = pair.Value;
                        // The even-spread range per pool: for example, 7 clubmates across 3 pools
                        // gives min 2 and max 3; 6 across 3 gives exactly 2.
                        int min = total / poolCount, max = min;
                        if (total % poolCount != 0) { max = min + 1; }
                        m_clubLimits.Add(
                            pair.Key, new MinMax(min, max));
                    }
                }
            }
        }

        private void InitDivisionLimits(
            Dictionary<Division, int> divCountsInRound)
        {
            // Only need to do this once.
            if (m_divLimits != null) { return; }

            m_divLimits = new Dictionary<Division, MinMax>();
            if (divCountsInRound != null)
            {
                // Uses the same spreading rule as InitClubLimits, applied to divisions.
                int poolCount = m_tempPools.Count;
                if (poolCount > 0)
                {
                    foreach (KeyValuePair<Division, int> pair in divCountsInRound)
                    {
                        int total = pair.Value;
                        int min = total / poolCount, max = min;
                        if (total % poolCount != 0) { max = min + 1; }
                        m_divLimits.Add(
                            pair.Key, new MinMax(min, max));
                    }
                }
            }
        }

        private void InitCountryLimits(
            Dictionary<Country, int> countryCountsInRound)
        {
            // Only need to do this once.
            if (m_countryLimits != null) { return; }

            m_countryLimits = new Dictionary<Country, MinMax>();
            if (countryCountsInRound != null)
            {
                // Uses the same spreading rule as InitClubLimits, applied to countries.
                int poolCount = m_tempPools.Count;
                if (poolCount > 0)
                {
                    foreach (KeyValuePair<Country, int> pair in countryCountsInRound)
                    {
                        int total = pair.Value;
                        int min = total / poolCount, max = min;
                        if (total % poolCount != 0) { max = min + 1; }
                        m_countryLimits.Add(
                            pair.Key, new MinMax(min, max));
                    }
                }
            }
        }

        public void SaveLayoutResults(
            TemporaryPool[] pools, List<String> logList, bool bUseClub2,
            int minPoolSize, int maxPoolSize)
        {
            // Replaces the pools rather than merging them. The cached limit dictionaries are
            // cleared here so they are rebuilt for the new pool set.
            m_tempPools.Clear();
            m_clubLimits = null;
            m_divLimits = null;
            m_countryLimits = null;
            foreach (TemporaryPool pool in pools)
            {
                m_tempPools.Add(pool);
            }

            StringBuilder log = new StringBuilder();
            // logList must not be null; each entry becomes one line in the log.
            logList.ForEach(s => log.AppendLine(s));
            LayoutLog = log.ToString();

            m_minPoolSize = minPoolSize;
            m_maxPoolSize = maxPoolSize;
            m_bUseClub2 = bUseClub2;
        }

        public void SetInitialTeamOrderFlags(
            AffiliationType atype)
        {
            foreach (TemporaryPool p in m_tempPools)
            {
                p.SetInitialTeamOrderFlag(atype);
            }
        }

        public void EndSetupMode()
        {
            // Leaves the min/max sizes and the log in place; only the pool set is cleared.
            m_tempPools.Clear();
        }

        #endregion

        #region Private

        private ISet<TemporaryPool> m_tempPools
            = new HashSet<TemporaryPool>();
        private int m_minPoolSize;
        private int m_maxPoolSize;
        private bool m_bUseClub2;
        private string m_layoutLog = "";
        private Dictionary<FencingClub, MinMax> m_clubLimits;
        private Dictionary<Division, MinMax> m_divLimits;
        private Dictionary<Country, MinMax> m_countryLimits;

        /// <summary>
        /// Holds the inclusive range of how many members of one affiliation each pool should get.
        /// </summary>
        private struct MinMax
        {
            public int Minimum;
            public int Maximum;

            public MinMax(int min, int max)
            {
                Minimum = min;
                Maximum = max;
            }
        }

        #endregion
    }
}
