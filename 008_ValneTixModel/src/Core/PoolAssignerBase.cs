/*
 * Lays out competitors into pools in a fixed sequence. Initialize creates empty pools, a snaker
 * supplied by the subclass places competitors, and an optional resolver swaps them to reduce
 * conflicts. Empty slots are then stripped, an accuracy figure is computed, and the results go to
 * LayoutPoolData. One layout log collects lines from every stage, and GroupedPoolAssigner hands
 * that same list to its snaker. GroupedPoolAssigner supplies no resolver, so its layouts skip the
 * conflict pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using COL = System.Collections;
using System.Text;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public abstract class PoolAssignerBase : IPoolAssigner
    {
        protected abstract IPoolSnaker GetSnaker();
        protected abstract IPoolConflictResolver GetResolver();

        protected PoolRound m_round;
        protected PoolOptions m_poolOpts;
        protected TemporaryPool[] m_pools;
        /// <summary>
        /// Created once per assigner, so a second AssignCompetitorsToPools call appends to the
        /// lines left by the first run.
        /// </summary>
        protected List<string> m_layoutLog;

        protected PoolAssignerBase(PoolOptions opts, PoolRound pr)
        {
            m_poolOpts = opts;
            m_round = pr;
            m_layoutLog = new List<string>();
        }

        /// <summary>
        /// Every pool gets the capacity of the larger size in the set so that either size fits, and
        /// pools are numbered from 1.
        /// </summary>
        protected virtual void Initialize(List<Competitor> allComps)
        {
            int numPools = m_poolOpts.SizeSet.NumPools;

            int maxSize = m_poolOpts.SizeSet.Pool1Size;
            // Pool2Size only counts when some pools actually use it.
            if (m_poolOpts.SizeSet.Pool2Count > 0 && m_poolOpts.SizeSet.Pool2Size > maxSize)
            {
                maxSize = m_poolOpts.SizeSet.Pool2Size;
            }

            m_pools = new TemporaryPool[numPools];
            for (int n = 0; n < numPools; n++)
            {
                m_pools[n] = new TemporaryPool(m_round, maxSize, n + 1);
            }
        }

        #region IPoolAssigner Members

        public void AssignCompetitorsToPools(List<Competitor> allComps, LayoutPoolData layoutData, bool bTopSeedInLargestPool)
        {
            Initialize(allComps);

            m_layoutLog.Add(StringRepository.GetString(StringCode.PoolLayoutOptions));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.MinimizePriClubConflicts) + " " + (m_poolOpts.MinimizeClubConflicts ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.MinimizeSecClubConflicts) + " " + (m_poolOpts.MinimizeIncludeClub2 ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.MinimizeDivConflicts) + " " + (m_poolOpts.MinimizeDivisionConflicts ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.MinimizeCountryConflicts) + " " + (m_poolOpts.MinimizeCountryConflicts ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.TopSeedInLargestPool) + " " + (bTopSeedInLargestPool ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.SwapRankedFencers) + " " + (m_poolOpts.CanSwapRankedPhase2 ? StringRepository.GetString(StringCode.Yes) : StringRepository.GetString(StringCode.No)));
            m_layoutLog.Add("  " + StringRepository.GetString(StringCode.TeammatesShare) + " " + (m_poolOpts.TeammateType == AffiliationType.Club ? StringRepository.GetString(StringCode.Club) : StringRepository.GetString(StringCode.Country)));
            m_layoutLog.Add("");
            m_layoutLog.Add(StringRepository.GetString(StringCode.InitialLayout));

            // Placement has to follow Initialize, because the snaker fills the m_pools array that
            // Initialize creates.
            GetSnaker().PlaceCompetitors(allComps, m_pools, bTopSeedInLargestPool);

            if (m_poolOpts.MinimizeAnyConflicts)
            {
                // Protection only matters when ranked competitors may not be swapped in the second
                // phase. When such swaps are allowed, the flag stays false whatever
                // ProtectedFromPass2PoolSwaps says.
                bool bAnyProtected = m_poolOpts.CanSwapRankedPhase2 == false && allComps.Any(c => c.ProtectedFromPass2PoolSwaps == true);
                ResolveConflicts(bAnyProtected);
            }

            // Stripping null entries after placement and swaps leaves each pool holding only real
            // competitors before the results are analysed and saved.
            foreach (TemporaryPool pool in m_pools)
            {
                pool.RemoveNullCompetitors();
            }

            // The accuracy factor measures distance from a plain serpentine order, and it is
            // computed only when neither shark pools nor grouped pools are used.
            if (m_poolOpts.NumSharkPools == 0 && m_poolOpts.UseGroupedPools == false)
            {
                float avgDelta = AnalyzeSeedDeltas(allComps, bTopSeedInLargestPool);
                m_layoutLog.Add(string.Format(StringRepository.GetString(StringCode.AccuracyFactor), avgDelta));
            }

            layoutData.SaveLayoutResults(m_pools, m_layoutLog, m_poolOpts.MinimizeIncludeClub2, m_poolOpts.SizeSet.MinSize, m_poolOpts.SizeSet.MaxSize);
        }

        #endregion

        /// <summary>
        /// Without a resolver there is no conflict pass and nothing is logged. The count the
        /// resolver returns is logged as the number of swaps.
        /// </summary>
        protected virtual void ResolveConflicts(bool bAnyProtected)
        {
            IPoolConflictResolver resolver = GetResolver();
            if (resolver != null)
            {
                m_layoutLog.Add(StringRepository.GetString(StringCode.PostLayout));
                int numPasses = resolver.ResolveConflicts(bAnyProtected, m_poolOpts.CanSwapRankedPhase2);

                m_layoutLog.Add(string.Format("  " + StringRepository.GetString(StringCode.NumSwaps), numPasses));
            }
        }

        /// <summary>
        /// Walks allComps in order alongside a serpentine path over pool slots, where x is the pool
        /// and y the slot. Each competitor is compared with the one actually sitting at that path
        /// position. The squared seed gaps are averaged over all competitors, giving 0 when every
        /// position holds the expected competitor. An empty list gives NaN from the float division.
        /// </summary>
        private float AnalyzeSeedDeltas(List<Competitor> allComps, bool bTopSeedInLargestPool)
        {
            int numPools = m_pools.GetLength(0);

            // Determine total that belong to LargestPool
            int minPerPool = allComps.Count / numPools;
            // Number of competitors in full rows: 14 competitors over 4 pools gives 3 full rows,
            // so 12.
            int largestPoolCount = minPerPool * numPools;

            // Start iteration
            int x = 0;
            int y = 0;
            int dx = 1;
            float seedDelta = 0;

            for (int n = 0; n < allComps.Count; n++)
            {
                // Handle the special case where we switched direction on the last row.
                if (bTopSeedInLargestPool && n == largestPoolCount)
                {
                    x = 0;
                    dx = 1;
                }

                Competitor c1 = allComps[n];
                Competitor c2 = m_pools[x][y];

                // A competitor already in its expected slot, or a null on either side, adds
                // nothing.
                if (c1 != c2 && c1 != null && c2 != null)
                {
                    Seed s1 = m_round.GetSeed(c1);
                    Seed s2 = m_round.GetSeed(c2);

                    int val = Math.Abs(s1.Value - s2.Value);
                    seedDelta += (val * val);
                }

                x += dx;
                // Running off either end moves to the next slot and reverses direction. With 3
                // pools the path is (0,0), (1,0), (2,0), (2,1), (1,1), (0,1), (0,2).
                if (x == numPools)
                {
                    y++;
                    x--;
                    dx = -1;
                }
                if (x == -1)
                {
                    y++;
                    x++;
                    dx = 1;
                }
            }

            return seedDelta / allComps.Count;
        }
    }

    public class GroupedPoolAssigner : PoolAssignerBase
    {
        public GroupedPoolAssigner(PoolOptions opts, PoolRound pr) : base(opts, pr)
        {
        }

        /// <summary>
        /// The snaker receives the size set and writes into the shared layout log.
        /// </summary>
        protected override IPoolSnaker GetSnaker()
        {
            return new GroupedPoolSnaker(m_poolOpts.SizeSet, m_layoutLog);
        }

        /// <summary>
        /// Returning null makes ResolveConflicts do nothing, so grouped layouts keep the snaker's
        /// placement unchanged.
        /// </summary>
        protected override IPoolConflictResolver GetResolver()
        {
            return null;
        }
    }
}
