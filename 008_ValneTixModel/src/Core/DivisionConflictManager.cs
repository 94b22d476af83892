/*
 * Applies the shared per-pool limit logic to divisions, counting, finding and checking competitors
 * by their Division. IsConflict rejects a placement that would take a division past its
 * MaxPerPool. IsSimpleConflict is the pairwise test, and it exempts one named division.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public class DivisionConflictManager : ConflictManagerBase
    {
        public DivisionConflictManager(PoolRound round, int priority)
            : base(StringRepository.GetString(StringCode.Division), round, priority)
        {
        }

        protected override Dictionary<IAffiliation, int> GetCompetitorCountsByItem(IEnumerable<Competitor> allComps)
        {
            Dictionary<IAffiliation, int> map = new Dictionary<IAffiliation, int>();
            foreach (KeyValuePair<Division, int> kvp in AffiliationCounter.GetDivisionCounts(allComps))
            {
                map.Add(kvp.Key, kvp.Value);
            }

            return map;
        }

        /// <summary>
        /// Items that are not a Division count as zero.
        /// </summary>
        public override int GetAffiliationCountInPool(IAffiliation item, TemporaryPool pool)
        {
            Division div = item as Division;
            if (div == null)
            {
                return 0;
            }
            else
            {
                return pool.AllCompetitors.Count(c => c.Division == div);
            }
        }

        /// <summary>
        /// Pool members in the division, ordered by the round's seed value with the highest first.
        /// </summary>
        public override List<Competitor> GetItemCompetitors(IAffiliation item, TemporaryPool pool)
        {
            Division div = item as Division;
            return pool.AllCompetitors.Where(c => c.Division == div).OrderByDescending(c => m_round.GetSeed(c).Value).ToList();
        }

        public override bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts)
        {
            if (pool.CurSize == 0)
            {
                return false;
            }

            if (c.Division != null)
            {
                int numConflicts = GetAffiliationCountInPool(c.Division, pool);
                int maxDivisions = GetItemStats(c.Division).MaxPerPool;
                // The + 1 stands for c itself. With MaxPerPool 1 and one division-mate already in
                // a non-empty pool, 2 > 1 is a conflict, and a message naming the pool number and
                // division is added.
                if (numConflicts + 1 > maxDivisions)
                {
                    conflicts.Add(string.Format("  " + StringRepository.GetString(StringCode.DivisionConflict), c, pool.PoolNum, c.Division.ShortName));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Two competitors who both have no division pass the first check and skip the exemption,
        /// so they count as a conflict.
        /// </summary>
        public override bool IsSimpleConflict(Competitor c1, Competitor c2)
        {
            if (c1.Division != c2.Division)
            {
                return false;
            }

            // National individuals are allowed to mix.
            if (c1.Division != null)
            {
                // Only c1 is checked because the divisions already match here. Both abbreviations
                // must match exactly, since string equality is case-sensitive, and the division's
                // Authority must be non-null.
                if (c1.Division.Authority.Abbreviation == "USFA" && c1.Division.Abbreviation == "National")
                {
                    return false;
                }
            }

            return true;
        }
    }
}
