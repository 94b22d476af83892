/*
 * Registration round of a fencing event: it has no bouts, strips, referees or scores, and its real
 * work is FinishRound. FinishRound runs its checks in order, asking the IChangeRoundResponder
 * whether to stop at each one, then seeds the competitors, lets the responder accept or reject
 * that seeding, and returns a copy of the seeds. Team and membership checks work through the
 * visitor methods: FinishRound passes a command string and a result list to each competitor, and
 * VisitIndividual or VisitTeam adds whatever fails. The prior seeds are copied before seeding so
 * that a rejected seeding can be put back into m_compSeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Implements ICompetitorVisitor so FinishRound can run different checks for individuals and
    /// teams.
    /// </summary>
    public class RegRound : Round, ICompetitorVisitor
    {
        [UsedImplicitlyAttribute]
        protected RegRound() { } // Required by NHibernate

        public RegRound(FencingEvent ev, IDictionary<Competitor, Seed> seeds)
            : base(ev, 0, seeds, Guid.NewGuid())
        {
            // Both constructors start the round as unfinished, and FinishRound sets the flag
            // after its checks pass.
            m_bFinished = false;
        }

        /// <summary>
        /// Same as the other constructor, but it keeps the identity the caller supplies instead of
        /// making a new Guid.
        /// </summary>
        public RegRound(FencingEvent ev, IDictionary<Competitor, Seed> seeds, Guid guid)
            : base(ev, 0, seeds, guid)
        {
            m_bFinished = false;
        }

        #region Round implementation

        public override object AcceptVisitor(IRoundVisitor visitor, params object[] args)
        {
            return visitor.VisitRegRound(this, args);
        }

        public override bool IsLastRound
        {
            get
            {
                // True only when exactly one competitor is checked in, so zero or two competitors
                // give false.
                int nComps = m_event.CheckedInCompetitors.Count();
                bool bSingleCompAndIsInTheRound = nComps == 1;
                return bSingleCompAndIsInTheRound;
            }
        }

        public override bool IsSetupMode => false;

        public override bool CanBeFinished { get { return true; } }

        public override RoundType RoundType => RoundType.Registration;

        public override EliminationType? ElimRoundType => null;

        public override bool HasScores => false;

        public override bool HasStrips => false;

        public override bool HasResultsSoFar => false;

        public override bool IsRefInUse(Referee r) { return false; }

        public override IEnumerable<Referee> GetUsedReferees() { return new List<Referee>(); }

        public override IEnumerable<ITeamMatch> GetMatchesForTeam(Team t) { return new List<ITeamMatch>(); }

        public override bool AnyBoutsFencedBy(Competitor c) { return false; }

        public override Dictionary<Competitor, Tuple<String, DateTime?, int>> GetStripAssignments()
        {
            return new Dictionary<Competitor, Tuple<String, DateTime?, int>>();
        }

        /// <summary>
        /// Unlike GetUsedReferees and GetStripAssignments, the referee, strip-usage and call-room
        /// queries below return null rather than an empty collection.
        /// </summary>
        public override IEnumerable<RefStripUseInfo> GetRefAssignments()
        {
            return null;
        }

        public override RefStripUseInfo GetRefCurrentUse(Referee r)
        {
            return null;
        }

        public override IEnumerable<StripUse> GetStripUsage()
        { return null; }

        public override List<EliminationBout> GetCallRoomData()
        {
            return null;
        }

        public override bool DidTeamFencerFence(EventFencer f)
        {
            return false;
        }

        /// <summary>
        /// Ratings are snapshotted before the strategy runs, so the snapshot holds the values from
        /// before seeding. The strategy writes its result into m_compSeeds.
        /// </summary>
        public virtual void DoInitialSeeding(bool bSaveRatings, bool bRandomize)
        {
            IEnumerable<Competitor> qualified = SeededCompetitors;

            SeedStrategy strat = m_event.SeedStrategy;

            // Perform seeding -- snapshot first.
            if (bSaveRatings)
            {
                foreach (Competitor c in qualified)
                    c.Snapshot(false);
            }

            // A manual seed change makes the strategy step skip, so the seeds already in
            // m_compSeeds stay as they are.
            if (!m_event.DidManualSeedChange)
                strat.PerformSeeding(m_event, qualified, bRandomize, m_compSeeds);

            RecordChange(false);

            SeedingLastChange = DateTime.UtcNow;
        }

        #region Seeding

        /// <summary>
        /// Replaces all seeds with the order of the given sequence, starting at 1: for A, B, C the
        /// seeds are A=1, B=2, C=3.
        /// </summary>
        public virtual void SetInitialSeeding(IEnumerable<Competitor> seededComps)
        {
            m_compSeeds.Clear();
            int seed = 1;
            foreach (Competitor c in seededComps)
            {
                // A competitor that appears twice makes Dictionary.Add throw, and the seeds
                // cleared above are not restored.
                m_compSeeds.Add(c, new Seed(seed++));
            }

            SeedingLastChange = DateTime.UtcNow;
            RecordChange(true);
        }

        #endregion

        #region StartRound

        /// <summary>
        /// The parameters are not used. The start time is local time (DateTime.Now), while
        /// SeedingLastChange uses UtcNow.
        /// </summary>
        public override bool StartRound(NewRoundParams nrp, IEnumerable<Referee> prevRoundRefs, IChangeRoundResponder resp)
        {
            m_startTime = DateTime.Now;
            RecordChange(true);
            return true;
        }

        #endregion

        /// <summary>
        /// Returns null whenever a check stops the finish, and returns the seeds only on success.
        /// With a null responder, only the no-competitor check can stop it, and every confirmation
        /// below is skipped.
        /// </summary>
        public override IDictionary<Competitor, Seed> FinishRound(IChangeRoundResponder responder)
        {
            // First, validate the state.  There must be at least one competitor.
            if (!m_event.AbsentAndCheckedInCompetitors.Any())
            {
                if (responder != null)
                    responder.OnNoCompetitorsError();
                return null;
            }

            // If there are absent competitors, give the user a chance to reconsider
            if (m_event.AbsentCompetitors.Any() && responder != null)
            {
                // The responder returns false to cancel the finish, or true to go on despite the
                // absent competitors.
                if (!responder.OnAbsentCompetitors(m_event))
                    return null;
            }

            // Confirm eligibility
            EligibilityVerifier v = new EligibilityVerifier(m_event);
            Dictionary<Person, Eligibility> ineligibles = v.ValidateCompetitors();
            if (ineligibles.Count > 0)
            {
                if (responder != null)
                {
                    // Ineligible fencers block the finish only when the responder declines.
                    // Without a responder the finish goes on.
                    if (!responder.OnIneligibleFencers(ineligibles, m_event.IsQualifier))
                        return null;
                }
            }

            // For a team event, confirm that all the teams are valid.
            // Reject anything with less than 6 members
            if (m_event.TeamType == TeamType.SixWeapon)
            {
                // We should not finish an event that doesn't have the match order set.
                if (!m_event.SixWeaponMenFirst.HasValue && responder != null)
                {
                    // This stops the finish with no option to continue, unlike the relay,
                    // membership and eligibility checks.
                    responder.OnMatchOrderNotSet();
                    return null;
                }

                List<Team> badTeams = new List<Team>();
                foreach (Competitor c in m_event.CheckedInCompetitors)
                {
                    // Individuals ignore the "Validate6Weap" command, because VisitIndividual only
                    // handles "GetBadMemberships".
                    c.AcceptVisitor(this, "Validate6Weap", badTeams);
                }
                if (badTeams.Any() && responder != null)
                {
                    responder.OnBad6WeaponTeams(badTeams, m_event.SixWeaponMenFirst.Value);
                    return null;
                }
            }
            else if (m_event.TeamType == TeamType.Relay)
            {
                List<Team> badTeams = new List<Team>();
                foreach (Competitor c in m_event.CheckedInCompetitors)
                {
                    // Relay teams with fewer than 3 members are collected, and the responder may
                    // still choose to continue.
                    c.AcceptVisitor(this, "ValidateRelayTeam", badTeams);
                }
                if (badTeams.Any() && responder != null)
                {
                    if (!responder.OnBadRelayTeams(badTeams))
                        return null;
                }
            }

            // Verify USFA membership, for USFA events
            if (m_event.Authority.Abbreviation == "USFA")
            {
                // Only individuals are checked, because VisitTeam ignores "GetBadMemberships".
                List<Person> badUps = new List<Person>();
                foreach (Competitor c in m_event.CheckedInCompetitors)
                {
                    c.AcceptVisitor(this, "GetBadMemberships", badUps);
                }
                if (badUps.Any() && responder != null)
                {
                    if (!responder.OnExpiredMemberships(badUps, m_event.IsQualifier))
                        return null;
                }
            }

            // If this event has seeds from another event, verify that those are in
            // place as well.

            if (responder != null && m_event.SeedStrategy.SeedFromEvent != null)
            {
                // The seeding source events must be finished before this event can finish. The
                // responder is told, but it cannot override this.
                if (!m_event.SeedStrategy.SeedFromEvent.IsFinished)
                {
                    responder.OnSeedFromEventNotFinished(m_event.SeedStrategy.SeedFromEvent);
                    return null;
                }
                if (m_event.SeedStrategy.SeedFromEvent2 != null
                    && !m_event.SeedStrategy.SeedFromEvent2.IsFinished)
                {
                    responder.OnSeedFromEventNotFinished(m_event.SeedStrategy.SeedFromEvent2);
                    return null;
                }
            }

            // If there are less than 4 fencers do not auto-qual for Nat's
            if (m_event.IsQualifier && m_event.CheckedInCompetitors.Count() < 4)
                m_event.AutoFormat = false;

            // Remember the prior seeding.
            Dictionary<Competitor, Seed> priorSeed = new Dictionary<Competitor, Seed>();
            // Each Seed is copied with its copy constructor, so the saved values are kept apart
            // from the objects left in m_compSeeds.
            foreach (KeyValuePair<Competitor, Seed> kvp in m_compSeeds)
                priorSeed.Add(kvp.Key, new Seed(kvp.Value));

            // Seed the competitors.
            DoInitialSeeding(true, false);

            // Present the user with a chance to change the seeding.
            if (responder != null && !responder.OnShowInitialSeeding(m_event, out bool bSnapshotSeedingRatings))
            {
                // False means the user reverted the seeding, so the copies taken before
                // DoInitialSeeding are restored. True keeps the new seeds, but the round still
                // does not finish.
                if (!bSnapshotSeedingRatings)
                {
                    // We reverted seeding to a prior state.
                    m_compSeeds.Clear();
                    foreach (KeyValuePair<Competitor, Seed> kvp in priorSeed)
                        m_compSeeds.Add(kvp.Key, new Seed(kvp.Value));
                }
                return null;
            }

            // Do finish tasks
            m_endTime = DateTime.Now;
            // The round is marked finished only after every check and the seeding confirmation
            // have passed.
            m_bFinished = true;
            RecordChange(true);

            // A new dictionary is returned, so adding or removing entries does not change
            // m_compSeeds. The Seed objects themselves are shared.
            return new Dictionary<Competitor, Seed>(m_compSeeds);
        }

        public override void CleanupOnAbort()
        {
            // Removes this round through the registration-round repository resolved from the IoC
            // container.
            IoC.Resolve<IRegRoundRepository>().Remove(this);
        }

        #endregion

        #region IVisitor

        /// <summary>
        /// args[0] is the command string and args[1] the list to fill. A null membership, or one
        /// that is not current on the event's date, adds the fencer.
        /// </summary>
        public object VisitIndividual(Individual ind, params object[] args)
        {
            if ((string)args[0] == "GetBadMemberships")
            {
                List<Person> badMemberships = (List<Person>)args[1];
                Membership memb = ind.Membership;

                if (memb != null && memb.IsCurrent(m_event.DateAndTime.Date, m_event))
                    return null;
                else
                    badMemberships.Add(ind.Fencer);
            }

            return null;
        }

        public object VisitTeam(Team t, params object[] args)
        {
            // The command comes from FinishRound. Any command other than the two below leaves the
            // team alone.
            string type = (string)args[0];
            if (type == "ValidateRelayTeam")
            {
                List<Team> badTeams = (List<Team>)args[1];
                if (t.NumMembers < 3)
                {
                    badTeams.Add(t);
                }
            }
            else if (type == "Validate6Weap")
            {
                List<Team> badTeams = (List<Team>)args[1];
                bool bad = false;
                int nFencers = t.EventFencers.Count();
                // A six-weapon team needs 6 or 7 fencers, each with a weapon or reserve code. It
                // needs exactly one man and one woman on each of foil (F), sabre (S) and epee (E).
                if (nFencers < 6 || nFencers > 7)
                    bad = true;
                else if (t.EventFencers.Any(ef => string.IsNullOrEmpty(ef.WeaponOrReserve)))
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "F" && ef.Fencer.IsMale) != 1)
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "F" && !ef.Fencer.IsMale) != 1)
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "S" && ef.Fencer.IsMale) != 1)
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "S" && !ef.Fencer.IsMale) != 1)
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "E" && ef.Fencer.IsMale) != 1)
                    bad = true;
                else if (t.EventFencers.Count(ef => ef.WeaponOrReserve == "E" && !ef.Fencer.IsMale) != 1)
                    bad = true;
                else
                {
                    // The seventh fencer, if there is one, is a reserve (R). For example, with men
                    // first and one woman reserve, numExtraWomen=1 and numExtraMen=0, so the team
                    // passes. A man reserve instead makes it bad.
                    int numExtraMen = t.EventFencers.Count(ef => ef.WeaponOrReserve == "R" && ef.Fencer.IsMale);
                    int numExtraWomen = t.EventFencers.Count(ef => ef.WeaponOrReserve == "R" && !ef.Fencer.IsMale);
                    // A parent event with no match order set is treated as women first, allowing
                    // at most one man reserve and no woman reserve.
                    if (t.ParentEvent.SixWeaponMenFirst ?? false)
                    {
                        if (numExtraWomen > 1 || numExtraMen != 0)
                            bad = true;
                    }
                    else if (numExtraMen > 1 || numExtraWomen != 0)
                        bad = true;
                }
                if (bad)
                    badTeams.Add(t);
            }

            return null;
        }

        #endregion
    }
}
