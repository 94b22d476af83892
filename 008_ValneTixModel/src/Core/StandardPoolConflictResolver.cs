/*
 * Supplies the two search steps of the base conflict resolver. FindBestDestinationPool moves a
 * conflicted competitor out by swapping it with whoever holds the same slot in one of the target
 * pools. FindBestDonorPool brings a competitor into a bad pool by swapping it with the bad pool's
 * occupant of that candidate's slot. Both try candidates in the order given and return on the
 * first one for which AttemptSwap returns true, so the choice depends on that ordering rather than
 * on comparing every option. Swapping only within equal slot indexes keeps each pool's slot
 * positions aligned.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class StandardPoolConflictResolver : PoolConflictResolverBase
    {
        /// <summary>
        /// One static logger for all instances, used only for debug tracing.
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(typeof(StandardPoolConflictResolver));

        public StandardPoolConflictResolver(List<IConflictManager> conflictMgrs, TemporaryPool[] pools, PoolRound round, List<string> layoutLog)
            : base(conflictMgrs, pools, round, layoutLog)
        {
        }

        #region Overrides

        protected override bool FindBestDestinationPool(IEnumerable<TemporaryPool> targetPools, TemporaryPool srcPool, Competitor srcComp, IAffiliation item, int origSrcPoolOverScore, int origSrcPoolUnderScore, IConflictManager cm, List<IConflictManager> cmList, bool bCanSwapRanked)
        {
            // The partner in each target pool is always taken from this same slot.
            int slot = srcPool.GetSlot(srcComp);

            foreach (TemporaryPool destPool in targetPools)
            {
                Competitor destComp = destPool[slot];
                // An empty slot has no one to exchange, so that pool is passed over.
                if (destComp == null)
                {
                    continue;
                }

                m_log.DebugFormat("------- Considering ({0}){1} in dest pool #{2}...", m_round.GetSeed(destComp), destComp, destPool.PoolNum);
                // Protection applies only when ranked swaps are disallowed; with bCanSwapRanked
                // true, protected competitors can still be swapped.
                if (!bCanSwapRanked && destComp.ProtectedFromPass2PoolSwaps)
                {
                    m_log.DebugFormat("--------> Protected, skipping");
                    continue;
                }

                // AttemptSwap is given the source pool's original over and under scores for its
                // decision. The first accepted swap ends the search, and the remaining pools are
                // not tried.
                if (AttemptSwap(cm, srcComp, srcPool, origSrcPoolOverScore, origSrcPoolUnderScore, destComp, destPool, item, cmList))
                {
                    return true;
                }
            }

            // Reached when no target pool produced a swap, including when targetPools is empty.
            return false;
        }

        /// <summary>
        /// Each candidate tuple holds a competitor, the pool it sits in, and its slot index in that
        /// pool.
        /// </summary>
        protected override bool FindBestDonorPool(List<Tuple<Competitor, TemporaryPool, int>> candidates, TemporaryPool badPool, IAffiliation item, bool bAnyProtected, bool bCanSwapRanked, int badPoolOverScore, int badPoolUnderScore, IConflictManager cm, List<IConflictManager> cmList)
        {
            // Debug output
            foreach (Tuple<Competitor, TemporaryPool, int> t in candidates)
            {
                m_log.DebugFormat("------> ({0}){1} in pool #{2}, slot #{3}", m_round.GetSeed(t.Item1), t.Item1, t.Item2.PoolNum, t.Item3);
            }

            foreach (Tuple<Competitor, TemporaryPool, int> t in candidates)
            {
                Competitor otherComp = t.Item1;
                TemporaryPool otherPool = t.Item2;
                int index = t.Item3;

                // The bad pool gives up whoever sits in the candidate's slot, so the two
                // competitors trade the same slot position.
                Competitor badPoolComp = badPool[index];
                if (badPoolComp == null)
                {
                    m_log.DebugFormat("--------> No competitor in destination slot, skipping");
                    continue;
                }

                m_log.DebugFormat("----- Considering ({0}){1} in donor pool #{2}, slot #{3} and ({4}){5} in bad pool #{6}...", m_round.GetSeed(otherComp), otherComp, otherPool.PoolNum, index, m_round.GetSeed(badPoolComp), badPoolComp, badPool.PoolNum);
                // Unless bAnyProtected is set, slot 0 is never swapped, which keeps each pool's
                // top seed in place.
                if (!bAnyProtected && index == 0)
                {
                    m_log.DebugFormat("--------> Top seed in pool, skipping");
                    continue;
                }
                // When ranked swaps are disallowed, protection on either side blocks the pair.
                if (!bCanSwapRanked && (otherComp.ProtectedFromPass2PoolSwaps || badPoolComp.ProtectedFromPass2PoolSwaps))
                {
                    m_log.DebugFormat("--------> One of the competitors is protected, skipping");
                    continue;
                }

                // The bad pool is passed as the source, with its own scores, and the candidate is
                // the competitor coming in.
                if (AttemptSwap(cm, badPoolComp, badPool, badPoolOverScore, badPoolUnderScore, otherComp, otherPool, item, cmList))
                {
                    return true;
                }
            }

            // Returned when every candidate was skipped or rejected, or when the candidate list is
            // empty.
            return false;
        }
        #endregion
    }
}
