/*
 * A pool assigner that builds its conflict managers from the pool options and passes that same
 * list to both the SkipPoolSnaker and the StandardPoolConflictResolver it hands to the base.
 * Initialize must run before GetSnaker or GetResolver, because both read m_conflictMgrs. The
 * managers are created in club, division, country order.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class StandardPoolAssigner : PoolAssignerBase
    {
        private List<IConflictManager> m_conflictMgrs;

        public StandardPoolAssigner(PoolOptions opts, PoolRound r)
            : base(opts, r)
        {

        }

        protected override void Initialize(List<Competitor> allComps)
        {
            base.Initialize(allComps);

            // Rebuilt on every Initialize call. If no minimize option is set, the list is empty.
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
                // Each manager receives all competitors and the pool count. The final flag is
                // false only when the event authority is FIE or a confederation.
                c.Initialize(allComps, m_poolOpts.SizeSet.NumPools, m_layoutLog, !m_round.ParentEvent.Authority.IsFIEOrConfederation);
            }
        }

        protected override IPoolSnaker GetSnaker()
        {
            return new SkipPoolSnaker(m_round, m_conflictMgrs, m_layoutLog);
        }

        /// <summary>
        /// The resolver works on the pools in m_pools and shares the manager instances the snaker
        /// used.
        /// </summary>
        protected override IPoolConflictResolver GetResolver()
        {
            return new StandardPoolConflictResolver(m_conflictMgrs, m_pools, m_round, m_layoutLog);
        }
    }
}
