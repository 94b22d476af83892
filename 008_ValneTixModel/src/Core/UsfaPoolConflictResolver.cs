/*
 * Chooses which same-slot competitor to swap when a pool conflict must be resolved, leaving the
 * swap itself and its scoring to the base class's AttemptSwap. Each of the two overrides drops
 * pools whose matching slot is empty, sorts the rest by SeedDistance and tries them in that order,
 * returning true at the first accepted swap. FindBestDestinationPool moves a competitor out of the
 * source pool. FindBestDonorPool trades a competitor of the bad pool for one from the candidate
 * list. Protected competitors are passed over unless bCanSwapRanked is set.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Resolves pool conflicts by swapping competitors who sit in the same slot of different pools,
    /// as StandardPoolConflictResolver does, but tries the swap partners closest in seed first, the
    /// next lower seed before the next higher one, so each swap moves seeding as little as possible.
    /// </summary>
    public class UsfaPoolConflictResolver : PoolConflictResolverBase
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(UsfaPoolConflictResolver));

        public UsfaPoolConflictResolver(List<IConflictManager> conflictMgrs, TemporaryPool[] pools, PoolRound round, List<string> layoutLog)
            : base(conflictMgrs, pools, round, layoutLog)
        {
        }

        #region Overrides

        protected override bool FindBestDestinationPool(IEnumerable<TemporaryPool> targetPools, TemporaryPool srcPool, Competitor srcComp, IAffiliation item, int origSrcPoolOverScore, int origSrcPoolUnderScore, IConflictManager cm, List<IConflictManager> cmList, bool bCanSwapRanked)
        {
            int slot = srcPool.GetSlot(srcComp);
            // Value throws InvalidOperationException if the competitor has no seed, so every
            // competitor in these slots must be seeded.
            int srcSeed = m_round.GetSeed(srcComp).Value;

            // Example: source seed 10 with dest seeds 11, 9 and 12 in that slot gives keys 2, 3
            // and 4, so they are tried in that order; OrderBy is stable, so equal keys keep the
            // order of targetPools.
            var dests = targetPools.Where(p => p[slot] != null)
                                   .OrderBy(p => SeedDistance(srcSeed, m_round.GetSeed(p[slot]).Value))
                                   .ToList();
            foreach (TemporaryPool destPool in dests)
            {
                Competitor destComp = destPool[slot];
                m_log.DebugFormat("------- Considering ({0}){1} in dest pool #{2}...", m_round.GetSeed(destComp), destComp, destPool.PoolNum);
                if (!bCanSwapRanked && destComp.ProtectedFromPass2PoolSwaps)
                {
                    m_log.DebugFormat("--------> Protected, skipping");
                    continue;
                }

                // The first accepted swap ends the search, and the pools after it are not tried.
                if (AttemptSwap(cm, srcComp, srcPool, origSrcPoolOverScore, origSrcPoolUnderScore, destComp, destPool, item, cmList))
                {
                    return true;
                }
            }

            return false;
        }

        protected override bool FindBestDonorPool(List<Tuple<Competitor, TemporaryPool, int>> candidates, TemporaryPool badPool, IAffiliation item, bool bAnyProtected, bool bCanSwapRanked, int badPoolOverScore, int badPoolUnderScore, IConflictManager cm, List<IConflictManager> cmList)
        {
            // Only same-slot partners are kept, nearest in seed first.
            var pairs = candidates.Where(t => badPool[t.Item3] != null)
                                  .OrderBy(t => SeedDistance(m_round.GetSeed(badPool[t.Item3]).Value, m_round.GetSeed(t.Item1).Value))
                                  .ToList();
            foreach (Tuple<Competitor, TemporaryPool, int> t in pairs)
            {
                Competitor otherComp = t.Item1;
                TemporaryPool otherPool = t.Item2;
                int index = t.Item3;
                Competitor badPoolComp = badPool[index];

                m_log.DebugFormat("----- Considering ({0}){1} in donor pool #{2}, slot #{3} and ({4}){5} in bad pool #{6}...", m_round.GetSeed(otherComp), otherComp, otherPool.PoolNum, index, m_round.GetSeed(badPoolComp), badPoolComp, badPool.PoolNum);
                // Slot 0 of the bad pool is left alone unless bAnyProtected is set.
                if (!bAnyProtected && index == 0)
                {
                    m_log.DebugFormat("--------> Top seed in pool, skipping");
                    continue;
                }
                if (!bCanSwapRanked && (otherComp.ProtectedFromPass2PoolSwaps || badPoolComp.ProtectedFromPass2PoolSwaps))
                {
                    m_log.DebugFormat("--------> One of the competitors is protected, skipping");
                    continue;
                }

                // The bad-pool competitor goes in as the swap source, along with the bad pool's
                // scores.
                if (AttemptSwap(cm, badPoolComp, badPool, badPoolOverScore, badPoolUnderScore, otherComp, otherPool, item, cmList))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Seed gap for ordering swap partners; a lower seed (higher number) comes before a higher
        /// seed at the same gap.
        /// </summary>
        private static int SeedDistance(int fromSeed, int toSeed)
        {
            int gap = Math.Abs(toSeed - fromSeed);
            // From seed 10, seed 11 gives 2, seed 9 gives 3 and seed 12 gives 4; equal seeds give
            // 1, which ranks ahead of all others.
            return gap * 2 + (toSeed > fromSeed ? 0 : 1);
        }
    }
}
