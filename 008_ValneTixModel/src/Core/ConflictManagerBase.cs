/*
 * Tracks, for one kind of affiliation, how many competitors of each affiliation a pool should
 * hold, and scores pools against those limits. Initialize counts competitors per affiliation
 * through the subclass's GetCompetitorCountsByItem. It turns each count into AffiliationStats
 * holding a per-pool minimum and maximum, and can write those limits to the layout log. Every
 * later query reads the stats dictionary that Initialize fills, so Initialize must run before
 * GetPoolConflictScores, GetItemMostUnderMin, GetItemMostOverMax, GetItemStats or a subclass's
 * IsConflict. Subclasses decide how competitors map to an affiliation, and CountryConflictManager
 * groups them by country.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public abstract class ConflictManagerBase : IConflictManager
    {
        /// <summary>
        /// Round that subclasses use to look up each competitor's seed when they order the members
        /// of an affiliation.
        /// </summary>
        protected PoolRound m_round;
        private string m_itemName;
        /// <summary>
        /// Weight that multiplies both values returned by GetPoolConflictScores.
        /// </summary>
        private int m_priority;

        /// <summary>
        /// Per-affiliation limits built by Initialize. The field is null until then, so any query
        /// made earlier throws.
        /// </summary>
        private Dictionary<IAffiliation, AffiliationStats> m_stats;

        protected abstract Dictionary<IAffiliation, int> GetCompetitorCountsByItem(IEnumerable<Competitor> allComps);
        public abstract int GetAffiliationCountInPool(IAffiliation item, TemporaryPool pool);
        public abstract List<Competitor> GetItemCompetitors(IAffiliation item, TemporaryPool pool);
        public abstract bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts);
        public abstract bool IsSimpleConflict(Competitor c1, Competitor c2);

        protected ConflictManagerBase(string itemName, PoolRound round, int priority)
        {
            m_round = round;
            m_itemName = itemName;
            m_priority = priority;
        }

        #region IConflictManager Members

        public string ItemName
        {
            get { return m_itemName; }
        }

        /// <summary>
        /// The stats are rebuilt from scratch on every call and replace any earlier ones. A null
        /// layoutLog only skips the logging.
        /// </summary>
        public void Initialize(List<Competitor> allComps, int numPools, List<string> layoutLog, bool bSmartLayout)
        {
            Dictionary<IAffiliation, int> map = GetCompetitorCountsByItem(allComps);

            m_stats = new Dictionary<IAffiliation, AffiliationStats>();
            foreach (IAffiliation item in map.Keys)
            {
                m_stats[item] = CreateStats(item, map[item], numPools, bSmartLayout);
            }

            if (layoutLog != null)
            {
                layoutLog.Add(string.Format(StringRepository.GetString(StringCode.ItemCounts), m_itemName));
                foreach (IAffiliation item in m_stats.Keys)
                {
                    AffiliationStats stats = m_stats[item];
                    // Each line gives the competitor count, the affiliation's short name, and its
                    // minimum and maximum per pool.
                    string output = string.Format("  " + StringRepository.GetString(StringCode.PoolMinMax), stats.NumCompetitors, item.ShortName, stats.MinPerPool, stats.MaxPerPool.ToString());
                    layoutLog.Add(output);
                }
                layoutLog.Add("");
            }
        }

        /// <summary>
        /// Hook that lets subclasses size the limits per affiliation. numComps is that
        /// affiliation's count across all competitors, and bSmartLayout is passed through
        /// unchanged.
        /// </summary>
        protected virtual AffiliationStats CreateStats(IAffiliation aff, int numComps, int numPools, bool bSmartLayout)
        {
            return new AffiliationStats(numComps, numPools, bSmartLayout);
        }

        /// <summary>
        /// Returns (excess, shortfall) summed over every known affiliation, each scaled by the
        /// priority. Example: MaxPerPool 2 with 4 members in the pool adds 2 to excess, and
        /// MinPerPool 1 with none present adds 1 to shortfall. With priority 3 the result is (6,
        /// 3).
        /// </summary>
        public WritableTuple<int, int> GetPoolConflictScores(TemporaryPool pool)
        {
            int countOver = 0;
            int countUnder = 0;

            foreach (IAffiliation item in m_stats.Keys)
            {
                AffiliationStats stats = m_stats[item];

                int poolCount = GetAffiliationCountInPool(item, pool);
                if (poolCount > stats.MaxPerPool)
                {
                    countOver += (poolCount - stats.MaxPerPool);
                }
                if (poolCount < stats.MinPerPool)
                {
                    countUnder += (stats.MinPerPool - poolCount);
                }
            }

            return new WritableTuple<int, int>(countOver * m_priority, countUnder * m_priority);
        }

        /// <summary>
        /// Finds the affiliation whose count in comps falls furthest below its per-pool minimum. An
        /// affiliation missing from comps is short by its full minimum, so with minimum 2, one
        /// member present gives shortfall 1 and none present gives 2. Ties keep the first key met,
        /// and null means no affiliation is short.
        /// </summary>
        public IAffiliation GetItemMostUnderMin(IEnumerable<Competitor> comps)
        {
            Dictionary<IAffiliation, int> compMap = GetCompetitorCountsByItem(comps);

            IAffiliation item = null;
            int numUnder = 0;
            foreach (IAffiliation key in m_stats.Keys)
            {
                int minCount = m_stats[key].MinPerPool;
                int curCount;
                if (!compMap.ContainsKey(key))
                {
                    curCount = minCount;
                }
                else
                {
                    curCount = minCount - compMap[key];
                }

                if (curCount > 0 && (item == null || curCount > numUnder))
                {
                    item = key;
                    numUnder = curCount;
                }
            }

            return item;
        }

        /// <summary>
        /// Only affiliations present in comps are checked. Each of them must have been counted by
        /// Initialize, or the m_stats lookup throws KeyNotFoundException. Example: MaxPerPool 1
        /// with 3 present gives excess 2. Returns null when no affiliation exceeds its maximum.
        /// </summary>
        public IAffiliation GetItemMostOverMax(IEnumerable<Competitor> comps)
        {
            Dictionary<IAffiliation, int> compMap = GetCompetitorCountsByItem(comps);

            IAffiliation item = null;
            int numOver = 0;
            foreach (IAffiliation key in compMap.Keys)
            {
                int maxCount = m_stats[key].MaxPerPool;
                int curCount = compMap[key] - maxCount;

                if (curCount > 0 && (item == null || curCount > numOver))
                {
                    item = key;
                    numOver = curCount;
                }
            }

            return item;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an affiliation that Initialize did not count.
        /// </summary>
        public AffiliationStats GetItemStats(IAffiliation item)
        {
            return m_stats[item];
        }
        #endregion
    }

    class CountryConflictManager : ConflictManagerBase
    {
        public CountryConflictManager(PoolRound round, int priority)
            : base(StringRepository.GetString(StringCode.Country), round, priority)
        {
        }

        protected override AffiliationStats CreateStats(IAffiliation aff, int numComps, int numPools, bool bSmartLayout)
        {
            return new AffiliationStats(numComps, numPools, bSmartLayout);
        }

        /// <summary>
        /// Re-keys the country counts as IAffiliation so the base class can treat countries
        /// generically.
        /// </summary>
        protected override Dictionary<IAffiliation, int> GetCompetitorCountsByItem(IEnumerable<Competitor> allComps)
        {
            Dictionary<IAffiliation, int> map = new Dictionary<IAffiliation, int>();
            foreach (KeyValuePair<Country, int> kvp in AffiliationCounter.GetCountryCounts(allComps))
            {
                map.Add(kvp.Key, kvp.Value);
            }

            return map;
        }

        /// <summary>
        /// Any item that is not a Country counts as zero instead of throwing.
        /// </summary>
        public override int GetAffiliationCountInPool(IAffiliation item, TemporaryPool pool)
        {
            Country country = item as Country;
            if (country == null)
            {
                return 0;
            }
            else
            {
                return pool.AllCompetitors.Count(c => c.Country == country);
            }
        }

        /// <summary>
        /// Pool members from the given country, ordered by the round's seed value with the highest
        /// first.
        /// </summary>
        public override List<Competitor> GetItemCompetitors(IAffiliation item, TemporaryPool pool)
        {
            Country country = item as Country;
            return pool.AllCompetitors.Where(c => c.Country == country).OrderByDescending(c => m_round.GetSeed(c).Value).ToList();
        }

        /// <summary>
        /// Asks whether adding c would push its country past MaxPerPool. On a conflict, a message
        /// naming the competitor, the pool number and the country is appended to conflicts, which
        /// must then be non-null. An empty pool or a competitor without a country never conflicts.
        /// </summary>
        public override bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts)
        {
            if (pool.CurSize == 0)
            {
                return false;
            }

            if (c.Country != null)
            {
                int numConflicts = GetAffiliationCountInPool(c.Country, pool);
                int maxCountries = GetItemStats(c.Country).MaxPerPool;
                // The + 1 counts c as if it were already placed: with MaxPerPool 2 and two
                // compatriots present, 3 > 2 is a conflict.
                if (numConflicts + 1 > maxCountries)
                {
                    conflicts.Add(string.Format("  " + StringRepository.GetString(StringCode.CountryConflict), c, pool.PoolNum, c.Country.ShortName));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairwise check that ignores the limits: any two competitors sharing a country conflict.
        /// </summary>
        public override bool IsSimpleConflict(Competitor c1, Competitor c2)
        {
            return c1.Country == c2.Country;
        }
    }
}
