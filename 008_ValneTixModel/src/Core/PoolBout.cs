using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// An bout taking place in a pool.
    /// </summary>
    public class PoolBout : Bout, IEventVisitor
    {
        #region Constructors

        [UsedImplicitly]
        protected PoolBout()
        { }

        /// <summary>
        /// Initializes a new bout between the two fencers.
        /// </summary>
        /// <param name="c1">First fencer.</param>
        /// <param name="c2">Second fencer.</param>
        /// <param name="pd">Parent pool.</param>
        /// <param name="bLoadTeams">Whether to load team match data.</param>
        /// <param name="guid">Bout guid</param>
        public PoolBout(
            Competitor c1, Competitor c2, PoolData pd, bool bLoadTeams, Guid guid)
            : base(c1, c2, guid)
        {
            m_poolData = pd;

            // Setup team match
            if (bLoadTeams)
            {
                // The event dispatches back into VisitTeamEvent or VisitIndividualEvent with c1
                // and c2 as args. pd.ParentRound must therefore be set before this runs.
                pd.ParentRound.ParentEvent.AcceptVisitor(this, c1, c2);
            }
        }

        #endregion

        #region IEventVisitor Implementation

        public virtual object VisitIndividualEvent(
            IndividualEvent ev, params object[] args)
        {
            // Nothing to do...
            return null;
        }

        public virtual object VisitTeamEvent(
            TeamEvent ev, params object[] args)
        {
            Team t1 = null;
            Competitor c1 = args[0] as Competitor;
            if (c1 != null)
            {
                // Single throws if no team, or more than one team, has the competitor's ID,
                // because a team competitor's ID is expected to be its team ID.
                t1 = ev.AllTeams.Single(t => t.ID == c1.ID);
            }
            Team t2 = null;
            Competitor c2 = args[1] as Competitor;
            if (c2 != null)
            {
                t2 = ev.AllTeams.Single(t => t.ID == c2.ID);
            }
            // Each team type gets its own match class. Types not listed here fall back to a plain
            // TeamMatch.
            if (ev.TeamType == TeamType.MixedGender)
            {
                MixedGenderTeamMatch tm = new MixedGenderTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                tm.SetDefaults(false);
                SetMixedGenderTeamMatch(tm);
            }
            else if (ev.TeamType == TeamType.DiscreteBout)
            {
                DiscreteBoutTeamMatch dbtm = new DiscreteBoutTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                dbtm.SetDefaults(false);
                SetDiscreteBoutTeamMatch(dbtm);
            }
            else if (ev.TeamType == TeamType.SixWeapon)
            {
                SixWeaponTeamMatch stm = new SixWeaponTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                // Six-weapon matches pass SixWeaponMenFirst and default to true when it is unset;
                // every other type passes false.
                stm.SetDefaults(ev.SixWeaponMenFirst.HasValue ?
                    ev.SixWeaponMenFirst.Value : true);
                SetSixWeaponTeamMatch(stm);
            }
            else if (ev.TeamType == TeamType.VetWorlds)
            {
                VetTeamMatch vetMatch = new VetTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                vetMatch.SetDefaults(false);
                SetVetTeamMatch(vetMatch);
            }
            else if (ev.TeamType == TeamType.ParaRelay)
            {
                ParaRelayTeamMatch match = new ParaRelayTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                match.SetDefaults(false);
                SetParaRelayTeamMatch(match);
            }
            else if (ev.TeamType == TeamType.ParaMixed)
            {
                ParaMixedTeamMatch match = new ParaMixedTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                match.SetDefaults(false);
                SetParaMixedTeamMatch(match);
            }
            else if (ev.TeamType == TeamType.ABC)
            {
                ABCTeamMatch match = new ABCTeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                match.SetDefaults(false);
                SetABCTeamMatch(match);
            }
            else
            {
                TeamMatch tm = new TeamMatch(
                    t1, t2, this, ev.ParentTournament.NextQuickID);
                tm.SetDefaults(false);
                SetTeamMatch(tm);
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Pool Round containing this bout indirectly through
        /// eagerly loaded Pool property.
        /// </summary>
        public override Round ParentRound
        {
            get { return m_poolData.ParentRound; }
        }

        /// <summary>
        /// Gets/Sets whether this bout has had its result
        /// slips printed for these fencers already.
        /// </summary>
        public override bool IsPrinted { get { return false; } set { } }

        /// <summary>
        /// Gets the postponed info about this pool bout, which also
        /// references the pool holding this bout.
        /// </summary>
        public virtual PoolData Pool
        {
            get { return m_poolData; }
        }

        /// <summary>
        /// Overridden getter just to piggyback off the containing pool
        /// to fetch refs for this bout.
        /// </summary>
        public override IEnumerable<Referee> AllReferees
        {
            get { return m_poolData.AllReferees; }
        }

        #endregion

        #region PoolBoutTree Implementation

        public override object AcceptVisitor(
            IBoutVisitor visitor, params object[] args)
        {
            return visitor.VisitPoolBout(this, args);
        }

        #endregion

        #region Private

        private PoolData m_poolData;

        #endregion
    }
}
