/*
 * Lays out pools in two groups, sharks and minnows. The first NumSharkPools pools form the shark
 * group and the rest form the minnow group. Initialize builds the conflict managers chosen in the
 * options, and that same list is handed to the snaker and to both group resolvers. Conflicts are
 * resolved separately inside each group, so swaps never move a fencer between the two groups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Drives the snaking of "sharks" fencers into pools.
    /// </summary>
    public class SharkPoolAssigner : PoolAssignerBase
    {
        #region Constructors

        public SharkPoolAssigner(PoolOptions opts, PoolRound pr)
            : base(opts, pr)
        { }

        #endregion

        #region Methods

        protected override void Initialize(
            List<Competitor> allComps)
        {
            // The base class runs first, before the managers are built from m_round and the
            // options.
            base.Initialize(allComps);

            // Each call rebuilds the list, so managers from an earlier layout are not reused.
            // Club, division and country managers get weights 100, 10 and 1.
            m_conflictMgrs = new List<IConflictManager>();

            // Instantiate conflict managers for teammates...
            if (m_poolOpts.MinimizeClubConflicts)
            {
                m_conflictMgrs.Add(new ClubConflictManager(
                    m_round, PoolOptions.ClubConflictWeight, m_poolOpts.MinimizeIncludeClub2));
            }
            if (m_poolOpts.MinimizeDivisionConflicts)
            {
                m_conflictMgrs.Add(new DivisionConflictManager(
                    m_round, PoolOptions.DivisionConflictWeight));
            }
            if (m_poolOpts.MinimizeCountryConflicts)
            {
                m_conflictMgrs.Add(new CountryConflictManager(
                    m_round, PoolOptions.CountryConflictWeight));
            }

            // ...and initialize them.
            foreach (IConflictManager cm in m_conflictMgrs)
            {
                // Every manager is sized to the total pool count across both groups. The final
                // flag is true when the event's authority is neither FIE nor a confederation.
                cm.Initialize(allComps, m_poolOpts.SizeSet.NumPools,
                    m_layoutLog, !m_round.ParentEvent.Authority.IsFIEOrConfederation);
            }
        }

        protected override IPoolSnaker GetSnaker()
        {
            return new SharkPoolSnaker(m_round,
                m_conflictMgrs, m_poolOpts.SizeSet,
                m_poolOpts.NumSharkPools, m_layoutLog);
        }

        /// <summary>
        /// No shared resolver is supplied here; ResolveConflicts below builds one resolver for each
        /// group.
        /// </summary>
        protected override IPoolConflictResolver GetResolver()
        {
            return null;
        }

        /// <summary>
        /// Take and Skip rely on m_pools listing the shark pools first. For example, with 6 pools
        /// and NumSharkPools 2, indexes 0–1 are resolved as sharks and 2–5 as minnows.
        /// </summary>
        protected override void ResolveConflicts(bool bAnyProtected)
        {
            // Sharks...
            TemporaryPool[] sharkPools = m_pools.Take(m_poolOpts.NumSharkPools).ToArray();
            UsfaPoolConflictResolver resolver = new UsfaPoolConflictResolver(
                m_conflictMgrs, sharkPools, m_round, m_layoutLog);
            m_layoutLog.Add($"(Sharks) {StringRepository.GetString(StringCode.PostLayout)}");
            // The value the resolver returns is logged as that group's number of swaps.
            int pass = resolver.ResolveConflicts(bAnyProtected, m_poolOpts.CanSwapRankedPhase2);
            m_layoutLog.Add(string.Format("  {0}", string.Format(
                StringRepository.GetString(StringCode.NumSwaps), pass)));

            // Minnows...
            TemporaryPool[] minnowPools = m_pools.Skip(m_poolOpts.NumSharkPools).ToArray();
            resolver = new UsfaPoolConflictResolver(
                m_conflictMgrs, minnowPools, m_round, m_layoutLog);
            m_layoutLog.Add($"(Minnows) {StringRepository.GetString(StringCode.PostLayout)}");
            pass = resolver.ResolveConflicts(bAnyProtected, m_poolOpts.CanSwapRankedPhase2);
            m_layoutLog.Add(string.Format("  {0}", string.Format(
                StringRepository.GetString(StringCode.NumSwaps), pass)));
        }

        #endregion

        #region Private

        /// <summary>
        /// Filled by Initialize, which must run before GetSnaker or ResolveConflicts read it.
        /// </summary>
        private List<IConflictManager> m_conflictMgrs;

        #endregion
    }
}
