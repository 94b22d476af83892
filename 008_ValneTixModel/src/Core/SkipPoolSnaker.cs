using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Places seeded competitors in the pools serpentine fashion: seed 1 in pool 1, down the
    /// row to the last pool, back along the next row, and so on. A competitor who would
    /// conflict with the pool his place falls in is skipped for a later competitor of the same
    /// row, and takes the next place where he does not conflict (or the row's last place).
    /// </summary>
    public class SkipPoolSnaker : IPoolSnaker
    {
        private readonly PoolRound m_round;
        private readonly List<IConflictManager> m_conflictMgrs;
        private readonly List<string> m_layoutLog;

        public SkipPoolSnaker(PoolRound round, List<IConflictManager> conflictMgrs, List<string> layoutLog)
        {
            m_round = round;
            m_conflictMgrs = conflictMgrs ?? new List<IConflictManager>();
            m_layoutLog = layoutLog;
        }

        /// <summary>
        /// With bTopSeedInLargestPool, the last (partial) row starts again at the first pool, so
        /// the extra places go to the pools of the top seeds.
        /// </summary>
        public void PlaceCompetitors(List<Competitor> allComps, TemporaryPool[] pools, bool bTopSeedInLargestPool)
        {
            int numPools = pools.Length;
            if (numPools == 0)
                return;

            int fullRowsCount = allComps.Count / numPools * numPools;
            var pending = new List<Competitor>();
            int next = 0;
            int x = 0;
            int dx = 1;

            for (int n = 0; n < allComps.Count; n++)
            {
                if (n % numPools == 0)
                {
                    // A new row: the competitors of this row may be placed in any order.
                    int rowEnd = System.Math.Min(allComps.Count, n + numPools);
                    pending.AddRange(allComps.GetRange(next, rowEnd - next));
                    next = rowEnd;
                }
                if (bTopSeedInLargestPool && n == fullRowsCount)
                {
                    x = 0;
                    dx = 1;
                }

                TemporaryPool pool = pools[x];
                Competitor comp = pending.FirstOrDefault(c => !IsConflict(c, pool, null)) ?? pending[0];
                if (comp != pending[0])
                {
                    var conflicts = new List<string>();
                    IsConflict(pending[0], pool, conflicts);
                    m_layoutLog.AddRange(conflicts);
                    m_layoutLog.Add(string.Format("  Skipped ({0}){1} in pool #{2}, placed ({3}){4} instead",
                        m_round.GetSeed(pending[0]), pending[0], pool.PoolNum, m_round.GetSeed(comp), comp));
                }
                pending.Remove(comp);
                pool.AddCompetitor(comp);

                // Bounce off either end, giving the end pool two places in a row.
                x += dx;
                if (x == numPools)
                {
                    x--;
                    dx = -1;
                }
                else if (x == -1)
                {
                    x++;
                    dx = 1;
                }
            }
        }

        private bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts)
        {
            bool bConflict = false;
            foreach (IConflictManager cm in m_conflictMgrs)
            {
                bConflict |= cm.IsConflict(c, pool, conflicts ?? new List<string>());
            }
            return bConflict;
        }
    }
}
