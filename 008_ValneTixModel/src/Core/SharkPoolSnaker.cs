/*
 * Splits the ordered competitors at Pool1Size × numSharkPools. The strongest block is snaked into
 * the first numSharkPools pools and the rest into the remaining pools. Each side uses its own
 * SkipPoolSnaker, built with the same round, conflict managers and log. Of the size set, only
 * Pool1Size is read.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class SharkPoolSnaker : IPoolSnaker
    {
        private readonly PoolRound m_round;
        private readonly List<IConflictManager> m_confList;
        private readonly PoolSizeSet m_sizeSet;
        private readonly int m_numSharkPools;
        private readonly List<string> m_layoutLog;

        public SharkPoolSnaker(PoolRound r, List<IConflictManager> confList, PoolSizeSet ss, int numSharkPools, List<string> log)
        {
            m_round = r;
            m_confList = confList;
            m_sizeSet = ss;
            m_numSharkPools = numSharkPools;
            m_layoutLog = log;
        }

        public void PlaceCompetitors(List<Competitor> allComps, TemporaryPool[] pools, bool bTopSeedInLargestPool)
        {
            // Take the top competitors and spread them into the shark pools, the rest in the minnow pools
            int numSharkComps = m_sizeSet.Pool1Size * m_numSharkPools;
            // For example, with Pool1Size 6 and two shark pools, the first 12 competitors go to
            // pools 0 and 1. Take and Skip tolerate counts past the end, so with fewer than 12
            // competitors the minnow list is simply empty.
            List<Competitor> sharkComps = allComps.Take(numSharkComps).ToList();
            List<Competitor> minnowComps = allComps.Skip(numSharkComps).ToList();

            TemporaryPool[] sharkPools = pools.Take(m_numSharkPools).ToArray();
            TemporaryPool[] minnowPools = pools.Skip(m_numSharkPools).ToArray();

            // A side is skipped only when it has no pools. A side with pools but no competitors
            // still gets its snaker call, with an empty list.
            if (sharkPools.Length > 0)
            {
                m_layoutLog.Add($"Placing sharks in {m_numSharkPools} shark pools...");
                SkipPoolSnaker sharkSnaker = new SkipPoolSnaker(m_round, m_confList, m_layoutLog);
                sharkSnaker.PlaceCompetitors(sharkComps, sharkPools, bTopSeedInLargestPool);
            }
            if (minnowPools.Length > 0)
            {
                m_layoutLog.Add($"Placing minnows in {pools.Length - m_numSharkPools} minnow pools...");
                // Because this is a separate snaker instance, the minnow pass does not see the
                // shark pools at all.
                SkipPoolSnaker minnowSnaker = new SkipPoolSnaker(m_round, m_confList, m_layoutLog);
                minnowSnaker.PlaceCompetitors(minnowComps, minnowPools, bTopSeedInLargestPool);
            }
        }
    }
}
