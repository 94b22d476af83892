/*
 * Builds the same club, division and country conflict managers as StandardPoolAssigner and hands
 * one shared list to a SkipPoolSnaker. Resolution goes through UsfaPoolConflictResolver instead,
 * and the final manager Initialize flag is always true. Initialize must run before GetSnaker or
 * GetResolver, because both read m_conflictMgrs.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class UsfaPoolAssigner : PoolAssignerBase
    {
        private List<IConflictManager> m_conflictMgrs;

        public UsfaPoolAssigner(PoolOptions opts, PoolRound r)
            : base(opts, r)
        {

        }

        protected override void Initialize(List<Competitor> allComps)
        {
            base.Initialize(allComps);

            // A fresh list is built on each call; it stays empty when no minimize option is
            // enabled.
            m_conflictMgrs = new List<IConflictManager>();
            if (m_poolOpts.MinimizeClubConflicts)
            {
                m_conflictMgrs.Add(new ClubConflictManager(m_round, PoolOptions.ClubConflictWeight, m_poolOpts.MinimizeIncludeClub2));
            }
            if (m_poolOpts.MinimizeDivisionConflicts)
            {
                m_conflictMgrs.Add(new DivisionConflictManager(m_round, PoolOptions.DivisionConflictWeight));
            }
            if (m_poolOpts.MinimizeCountryConflicts)
            {
                m_conflictMgrs.Add(new CountryConflictManager(m_round, PoolOptions.CountryConflictWeight));
            }
            foreach (var c in m_conflictMgrs)
            {
                // The last argument is fixed at true here, whatever authority the event has.
                c.Initialize(allComps, m_poolOpts.SizeSet.NumPools, m_layoutLog, true);
            }
        }

        protected override IPoolSnaker GetSnaker()
        {
            return new SkipPoolSnaker(m_round, m_conflictMgrs, m_layoutLog);
        }

        /// <summary>
        /// The resolver receives the same manager instances the snaker used, plus the pools in
        /// m_pools.
        /// </summary>
        protected override IPoolConflictResolver GetResolver()
        {
            return new UsfaPoolConflictResolver(m_conflictMgrs, m_pools, m_round, m_layoutLog);
        }
    }
}
