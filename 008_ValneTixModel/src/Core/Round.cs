using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using log4net;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    #region Class definition

    /// <summary>
    /// Abstract base for any individual round in a Fencing Event.  This is loosely defined as a set
    /// of bouts, scores, and straight points.  It could be a pool round, or an elimination, or
    /// any other kind of bout set between fencers.
    /// </summary>
    public abstract class Round : FTPublishableEntity
    {
        #region Construction

        /// <summary>
        /// Construct a new round.
        /// </summary>
        /// <param name="ev">The parent event.</param>
        /// <param name="roundNum">The round number.</param>
        /// <param name="seeds">Initial seeds or empty (TBD or Seeding task).</param>
        /// <param name="guid">Guid for the round.</param>
        protected Round(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds, Guid guid)
            : base(guid)
        {
            m_event = ev;
            m_roundNum = roundNum;

            // The dictionary is copied, so later changes by the caller to the passed map do not
            // affect this round's seeds; a null map gives an empty seeding.
            m_compSeeds = seeds == null ? new Dictionary<Competitor, Seed>() : new Dictionary<Competitor, Seed>(seeds);
        }

        #endregion

        #region Serialization API

        /// <summary>
        /// Accept a visitor for serialization purposes.
        /// </summary>
        /// <param name="visitor">The visitor deciding how to serialize this object.</param>
        /// <param name="args">Extra arguments needed by the visitor.</param>
        /// <returns>An object representing the serialization of this object.</returns>
        public abstract object AcceptVisitor(IRoundVisitor visitor, params object[] args);

        #endregion

        #region Abstract API

        /// <summary>
        /// Whether or not this is the last round of the event.
        /// </summary>
        public abstract bool IsLastRound { get; }

        /// <summary>
        /// Whether or not this round is in the process of being set up rather than being fenced.
        /// </summary>
        public abstract bool IsSetupMode { get; }

        /// <summary>
        /// Whether or not this round has been started and can be finished at this time.  Presumably
        /// initiated in round-level setup stage.
        /// </summary>
        public abstract bool CanBeFinished { get; }

        /// <summary>
        /// Used to differentiate between pool rounds, elimination rounds, etc.  Flavor is up to the round.
        /// </summary>
        public abstract RoundType RoundType { get; }

        /// <summary>
        /// What type of elimination round is this, if it is one?
        /// </summary>
        public abstract EliminationType? ElimRoundType { get; }

        /// <summary>
        /// Does this round have a local (point-scored) scoring system?  Pools true, DE false.
        /// </summary>
        public abstract bool HasScores { get; }

        /// <summary>
        /// Whether or not this round uses at least one strip for at least one bout.  Pools false, DE true.
        /// </summary>
        public abstract bool HasStrips { get; }

        /// <summary>
        /// Whether or not this round has any results.  Used for UI/UX purposes.
        /// </summary>
        public abstract bool HasResultsSoFar { get; }

        /// <summary>
        /// Whether or not a particular ref is used in this round.
        /// </summary>
        /// <param name="r">The ref to check for usage.</param>
        /// <returns>True if used, false otherwise.</returns>
        public abstract bool IsRefInUse(Referee r);

        /// <summary>
        /// Get whatever refs are actually on bouts or assigned.
        /// </summary>
        /// <returns>Zero or more refs out on bouts/assigned.</returns>
        public abstract IEnumerable<Referee> GetUsedReferees();

        /// <summary>
        /// Do any bouts (confirmed or not, final or not, elimination slot or not) include this competitor?
        /// </summary>
        /// <param name="c">The competitor to check for fencing status.</param>
        /// <returns>True if round is started and has started bouts involving this competitor, false otherwise.</returns>
        public abstract bool AnyBoutsFencedBy(Competitor c);

        /// <summary>
        /// Get all matches/bouts in this round which involve the specified team.  Amounts to elim bouts/pools
        /// intra-team pool bouts, or "mid-match inter-team pool bouts" as it were.
        /// </summary>
        /// <param name="t">The team in question.</param>
        /// <returns>Generated list of matches.  Pools and DEs return something that is not mutually instanceof-compatible, in case that matters.</returns>
        public abstract IEnumerable<ITeamMatch> GetMatchesForTeam(Team t);

        /// <summary>
        /// Generate some data structures with list of strips and order.
        /// </summary>
        /// <returns>Usage information for individual strips.</returns>
        public abstract IEnumerable<StripUse> GetStripUsage();

        /// <summary>
        /// Generate some data structures with a list of competitors in the round by primary/secondary
        /// rank, along with tableau position and other nicities.
        /// </summary>
        /// <returns>List of bout/competitor use information.</returns>
        public abstract List<EliminationBout> GetCallRoomData();

        /// <summary>
        /// Checks if a competitor from event fenced this round.  Grr on name, event fencer vs comp fencer!
        /// </summary>
        /// <param name="f">Event fencer who could be a comp or not.</param>
        /// <returns>True if fenced, false otherwise.</returns>
        public abstract bool DidTeamFencerFence(EventFencer f);

        /// <summary>
        /// Get a map of competitor (their name is their identifier) to a pair: first element is the name of
        /// the strip and second is the time of their bout.  The time could be null if it is not set or if
        /// unknown (as for a bye) or "the competitor is not currently fencing this round".  Check the first
        /// for not string empty.
        /// </summary>
        /// <returns>A map of competitor to strip/time for that competitors bout.</returns>
        public abstract Dictionary<Competitor, Tuple<string, DateTime?, int>> GetStripAssignments();

        /// <summary>
        /// Get all refs which are signed out / needed for bouts.
        /// </summary>
        /// <returns>Information about all used refs and their strip assignments.</returns>
        public abstract IEnumerable<RefStripUseInfo> GetRefAssignments();

        /// <summary>
        /// Get the ref out info for a ref in this round, if the ref is out.
        /// </summary>
        /// <param name="r">The ref to look for.</param>
        /// <returns>Either null if ref is unavailable or verbage about the ref safe to show to user.</returns>
        public abstract RefStripUseInfo GetRefCurrentUse(Referee r);

        /// <summary>
        /// This is an umbrella implementation which the derived rounds must be able to adapt to when finishing.
        /// </summary>
        /// <param name="nrp">Params specific to starting the next round type.</param>
        /// <param name="prevRoundRefs">Referees who were a part of the round prior to this one which are currently marked inactive.</param>
        /// <param name="resp">Thing to respond to "incoming" round change proposals.</param>
        /// <returns>True if successful, false otherwise.</returns>
        public abstract bool StartRound(NewRoundParams nrp, IEnumerable<Referee> prevRoundRefs,
            [NotNull] IChangeRoundResponder resp);

        /// <summary>
        /// This is an umbrella framework modified to generalize the two derived round type's behavior for elimination criteria.
        /// Only one is called: the current, and it calls FinishSubroutine() which is overridden by derived classes/types.
        /// </summary>
        /// <param name="responder">Thing to respond to "incoming" round change proposals.</param>
        /// <returns>What to seed into the next round (if anything) upon successful finishing of the round.  Can be null.</returns>
        public abstract IDictionary<Competitor, Seed> FinishRound(IChangeRoundResponder responder);

        /// <summary>
        /// Cleanup if the round is deleted due to event abort.
        /// </summary>
        public abstract void CleanupOnAbort();

        #endregion

        #region General round API
        
        private static ILog s_log = LogManager.GetLogger(typeof(Round));

        /// <summary>
        /// Get the event to which this round belongs.
        /// </summary>
        public virtual FencingEvent ParentEvent
        {
            get { return m_event; }
        }

        /// <summary>
        /// Get the round number of this round.
        /// </summary>
        public virtual int RoundNum
        {
            get { return m_roundNum; }
        }

        /// <summary>
        /// Get the number of competitors who get a bye into the first "fenced" round (as opposed to the undifferentiated
        /// "competitor fencing round," e.g. the deepest set of byes) prior to tableau. "Skip A Pool" is a good
        /// example of this behavior.
        /// </summary>
        public virtual int NumByes
        {
            get { return m_numByes; }
        }

        /// <summary>
        /// Get the most recent range of the seed positions from which pool assignments were randomized with
        /// pools protection.
        /// </summary>
        public virtual int RandomizePairsStartSeed
        {
            get { return m_randStartSeed; }
        }

        /// <summary>
        /// Get the most recent range of the seed positions from which pool assignments were randomized with
        /// pools protection.
        /// </summary>
        public virtual int RandomizePairsEndSeed
        {
            get { return m_randEndSeed; }
        }

        /// <summary>
        /// Whether or not the round has been finished (terminal state).
        /// </summary>
        public virtual bool Finished
        {
            get { return m_bFinished; }
        }

        /// <summary>
        /// Returns true if this is a repechage round.
        /// </summary>
        public virtual bool IsRepechage
        {
            get
            {
                return RoundType == RoundType.Elimination
                    && (ElimRoundType == EliminationType.Rep16
                        || ElimRoundType == EliminationType.Rep32
                        || ElimRoundType == EliminationType.Rep64);
            }
        }

        /// <summary>
        /// Get or set the actual start time for the round.  For recordkeeping.
        /// </summary>
        public virtual DateTime StartTime
        {
            get { return m_startTime; }
            set
            {
                if (m_startTime != value)
                {
                    m_startTime = value;
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Get or set the actual end time (finish time) for the round.  For recordkeeping.
        /// </summary>
        public virtual DateTime EndTime
        {
            get { return m_endTime; }
            set
            {
                if (m_endTime != value)
                {
                    m_endTime = value;
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Get the strips to use for the next round for this tournament.
        /// </summary>
        public virtual string NextRoundStrips
        {
            get { return m_nextRoundStrips; }

            set
            {
                if (m_nextRoundStrips != value)
                {
                    // Only the stored copy is clamped to 16300 characters; the comparison above
                    // uses the unclamped value, so an over-long value set twice is recorded again
                    // each time.
                    m_nextRoundStrips = value.ClampLength(16300);
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Get or set the HoldUntil.
        /// </summary>
        public virtual DateTime HoldUntil
        {
            get { return m_holdUntil; }

            set
            {
                if (m_holdUntil != value)
                {
                    m_holdUntil = value;
                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Used in HoldUntil for pausing tournaments.
        /// </summary>
        public virtual DateTime? HoldPauseTime
        {
            get { return m_holdPauseTime; }

            set
            {
                if (m_holdPauseTime != value)
                {
                    m_holdPauseTime = value;
                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Whether or not we're holding until a certain time.
        /// </summary>
        public virtual bool IsHeld
        {
            get
            {
                // If paused, hold until is extended by the amount of time paused.
                DateTime holdUntil = m_holdUntil;
                if (m_holdPauseTime != null)
                {
                    // While paused, the deadline moves forward by the whole time elapsed since the
                    // pause began, so a paused round stays held no matter how late it is. Example:
                    // hold until 10:00, paused at 9:50, now 10:05 gives an effective deadline of
                    // 10:15.
                    holdUntil += (DateTime.UtcNow - (DateTime)m_holdPauseTime);
                }

                // Both sides use UtcNow, so m_holdUntil and m_holdPauseTime must be stored as UTC
                // for this comparison to hold.
                return (DateTime.UtcNow < holdUntil);
            }
        }

        /// <summary>
        /// Some rounds can be held for later fencing after the round has been set up and started.
        /// </summary>
        public virtual bool? WasHeld
        {
            get { return m_bWasHeld; }
            set
            {
                if (m_bWasHeld != value)
                {
                    m_bWasHeld = value;
                    RecordChange(true);
                    // Held state also marks the parent event dirty, so the change is recorded at
                    // event level as well as on this round.
                    ParentEvent.RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Get a list of seed-sorted competitors.  Chiefly intended for use within sub-types of rounds.
        /// </summary>
        /// <param name="compsToSeed">The comps to seed.</param>
        /// <returns>Ordered list of seeded competitors.</returns>
        public virtual IEnumerable<Competitor> SeedCompetitors(IEnumerable<Competitor> compsToSeed)
        {
            var ret = new List<Competitor>(compsToSeed);
            if (m_compSeeds.Count > 0)
            {
                // With no seeds at all the input order is kept as given.
                ret.Sort(new CompetitorSeedComparer(m_compSeeds));
            }

            return ret;
        }

        /// <summary>
        /// Get the seed of a competitor in this round.
        /// </summary>
        /// <param name="c">Competitor whose seed is desired.</param>
        /// <returns>The competitor's seed in this round, or a seed after all known seeds if the competitor is not in this round.</returns>
        public virtual Seed GetSeed(Competitor c)
        {
            if (m_compSeeds.ContainsKey(c))
            {
                return m_compSeeds[c];
            }
            
            string msg = "Seed not found for competitor " + c;
            s_log.Error(msg);

            // A competitor missing from the seeding sorts after every known seed: with 20 seeds
            // the fallback is 21. Any number of unknown competitors share that same value.
            return new Seed(m_compSeeds.Count + 1);
        }

        /// <summary>
        /// Remove a seed from this round.
        /// </summary>
        /// <param name="c">Competitor whose seed is desired.</param>
        public virtual void RemoveSeed(Competitor c)
        {
            if (m_compSeeds.ContainsKey(c))
            {
                m_compSeeds.Remove(c);
            }
        }

        #endregion

        #region Public Round Property APIs

        /// <summary>
        /// Get the seeded competitors for this round.
        /// </summary>
        public virtual IEnumerable<Competitor> SeededCompetitors
        {
            get
            {
                var ret = new List<Competitor>(m_event.AbsentAndCheckedInCompetitors);
                if (m_compSeeds.Count > 0)
                {
                    ret.Sort(new CompetitorSeedComparer(m_compSeeds));
                }

                return ret;
            }
        }

        /// <summary>
        /// Competitors who will fence in this round, either starting out or fenced into it.
        /// </summary>
        public virtual IEnumerable<Competitor> FencedThisRound
        {
            get
            {
                List<Competitor> comps = m_event.GetActiveCompetitors(m_roundNum, true).ToList();
                // The first m_numByes active competitors are skipped as bye holders, so this
                // relies on GetActiveCompetitors returning them in seed order.
                return comps.Skip(m_numByes);
            }
        }

        /// <summary>
        /// Get all of the w/d/x competitors in this round.
        /// </summary>
        public virtual IEnumerable<Competitor> WDXComps
        {
            get { return m_wdxComps.Keys; }
        }

        /// <summary>
        /// Check the reason the competitor is/was w/d/x in this round, if applicable.
        /// </summary>
        /// <param name="c">The competitor whose record is sought.</param>
        /// <returns>The reason they were w/d/x, or null if not that competitor is active.</returns>
        public virtual WDXReason? GetWDXReason(Competitor c)
        {
            if (c == null)
            {
                return null;
            }

            return m_wdxComps.ContainsKey(c) ? m_wdxComps[c] : (WDXReason?) null;
        }

        /// <summary>
        /// Get all medical withdrawals in this round.
        /// </summary>
        public virtual IEnumerable<Competitor> MedicalWithdrawals
        {
            get
            {
                return m_wdxComps.Keys.Where(c => m_wdxComps[c] == WDXReason.MedicalWithdraw).ToList();
            }
        }

        /// <summary>
        /// Get all black-card exclusions in this round.
        /// </summary>
        public virtual IEnumerable<Competitor> BlackCardExclusions
        {
            get
            {
                return m_wdxComps.Keys.Where(c => m_wdxComps[c] == WDXReason.Exclude).ToList();
            }
        }

        /// <summary>
        /// Get all scratches/no-shows in this round.
        /// </summary>
        public virtual IEnumerable<Competitor> NoShowScratches
        {
            get
            {
                return m_wdxComps.Keys.Where(c => m_wdxComps[c] == WDXReason.ScratchNoShow).ToList();
            }
        }

        /// <summary>
        /// Get eliminated comps (could be either round-based or DE-round based) in this
        /// round.
        /// </summary>
        public virtual IEnumerable<Competitor> Eliminations
        {
            get
            {
                // Only checked-in competitors are reported, in event order, even if others are in
                // the eliminated set.
                return m_event.CheckedInCompetitors.Where(c => m_eliminatedComps.Contains(c)).ToList();
            }
        }

        #endregion

        #region Public Round State-Changing API

        /// <summary>
        /// Get Repechage compatriots from the previous single elim round
        /// </summary>
        /// <returns>What to seed into the first round of repechage.</returns>
        public virtual IEnumerable<CompSeedPair> GetCompsExitingSingleElimRound()
        {
            return null;
        }

        /// <summary>
        /// Get the current competitors ordered in their seeding, who is withdrawn from here and why
        /// and also who is eliminated but still fencing this round.
        /// </summary>
        /// <returns>The list of seeded competitors and their status.</returns>
        public virtual IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> GetSeeding()
        {
            var ret = new List<Tuple<Competitor, Seed, WDXReason?, bool>>();

            IEnumerable<Competitor> exclude = m_event.GetWDXCompetitorsBeforeRound(m_roundNum, WDXReason.Exclude);
            IEnumerable<Competitor> scratch = m_event.GetWDXCompetitorsBeforeRound(m_roundNum, WDXReason.ScratchNoShow);
            IEnumerable<Competitor> medical = m_event.GetWDXCompetitorsBeforeRound(m_roundNum, WDXReason.MedicalWithdraw);

            bool bAdjust = false;
            foreach (Competitor c in SeededCompetitors)
            {
                Seed seed = GetSeed(c);

                // Excluded competitors are dropped from the list only when the event moves
                // exclusions after the remaining field; otherwise they stay and are tagged below.
                if (m_event.ScratchExcluded)
                {
                    if (exclude.Contains(c))
                    {
                        // skip black card exclusions when they have been moved after this
                        bAdjust = true;
                        continue;
                    }
                }

                // Find a potential bout by this competitor in the event, if there was one.
                int round = m_event.GetRoundOfWDX(c, WDXReason.ScratchNoShow);
                bool bFenced = true;
                if (round != -1)
                {
                    // A scratch in this round or a later one still shows as fencing here; only
                    // scratches from an earlier round are checked for bouts.
                    if (round < m_roundNum)
                    {
                        // No bouts confirmed, so don't show as fenced.
                        bFenced = false;
                        // The loop starts at index 1 and runs through index round, so the round
                        // with index 0 in Rounds is never checked.
                        for (int ii = 1; ii <= round; ++ii)
                        {
                            // See if they fenced a pool bout prior to being scratched.
                            if (m_event.Rounds.ElementAt(ii).AnyBoutsFencedBy(c))
                            {
                                bFenced = true;
                                break;
                            }
                        }

                        if (!bFenced)
                        {
                            // skip completely un-fenced scratches when they have been moved after this
                            bAdjust = true;
                            continue;
                        }
                    }
                }

                WDXReason? reason = null;
                // Medical takes precedence over exclusion, and exclusion over scratch, when a
                // competitor is listed under more than one reason.
                if (medical.Contains(c))
                {
                    reason = WDXReason.MedicalWithdraw;
                }
                else if (exclude.Contains(c))
                {
                    reason = WDXReason.Exclude;
                }
                else if (scratch.Contains(c))
                {
                    reason = WDXReason.ScratchNoShow;
                }

                var t = new Tuple<Competitor, Seed, WDXReason?, bool>(c, seed, reason, !bFenced);
                ret.Add(t);
            }

            // Renumbering is needed only when someone was skipped, because the remaining seeds
            // would otherwise have gaps.
            if (bAdjust)
            {
                // Renumbering starts from the seed of the first competitor in SeededCompetitors,
                // which may itself be one of the skipped entries.
                int seed = GetSeed(SeededCompetitors.First()).Value;
                AdjustSeeds(ret, seed);
            }

            return ret;
        }

        /// <summary>
        /// Get the list of competitors and overall results.
        /// </summary>
        /// <returns>The currently seeded results of the round.</returns>
        public virtual IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> GetResultsSoFar()
        {
            ValueSortedDictionary<Competitor, Seed> final = GenerateResultsSoFar();
            var ret = new List<Tuple<Competitor, Seed, WDXReason?, bool>>();

            // Uses roundNum + 1 so that withdrawals made during this round count as before the
            // next one and appear in the results.
            IEnumerable<Competitor> exclude = m_event.GetWDXCompetitorsBeforeRound(m_roundNum + 1, WDXReason.Exclude);
            IEnumerable<Competitor> scratch = m_event.GetWDXCompetitorsBeforeRound(m_roundNum + 1, WDXReason.ScratchNoShow);
            IEnumerable<Competitor> medical = m_event.GetWDXCompetitorsBeforeRound(m_roundNum + 1, WDXReason.MedicalWithdraw);

            bool bAdjust = false;
            foreach (Competitor c in final)
            {
                Seed seed = final[c];

                if (m_event.ScratchExcluded)
                {
                    if (exclude.Contains(c))
                    {
                        // skip black card exclusions when they have been moved after this
                        bAdjust = true;
                        continue;
                    }
                }

                // Find a potential bout by this competitor in the event, if there was one.
                // Need max of all round of WDX, if WDX more than once.
                bool bFenced = true;
                int round = m_event.GetRoundOfWDX(c, WDXReason.ScratchNoShow);
                int medRound = m_event.GetRoundOfWDX(c, WDXReason.MedicalWithdraw);
                // The later of the scratch round and the medical round decides how far back to
                // look for fenced bouts.
                round = Math.Max(round, medRound);
                if (round != -1)
                {
                    // No bouts confirmed, so don't show as fenced.
                    bFenced = false;
                    for (int ii = 1; ii <= round; ++ii)
                    {
                        // See if they fenced a pool bout prior to being scratched.
                        if (m_event.Rounds.ElementAt(ii).AnyBoutsFencedBy(c))
                        {
                            bFenced = true;
                            break;
                        }
                    }

                    if (!bFenced)
                    {
                        // skip completely un-fenced scratches when they have been moved after this
                        bAdjust = true;
                        continue;
                    }
                }

                WDXReason? reason = null;
                if (medical.Contains(c))
                {
                    reason = WDXReason.MedicalWithdraw;
                }
                else if (exclude.Contains(c))
                {
                    reason = WDXReason.Exclude;
                }
                else if (scratch.Contains(c))
                {
                    reason = WDXReason.ScratchNoShow;
                }

                var t = new Tuple<Competitor, Seed, WDXReason?, bool>(c, seed, reason, !bFenced);
                ret.Add(t);
            }

            if (bAdjust)
            {
                // Assumes final is not empty; it is non-empty whenever bAdjust is set, because
                // something was iterated.
                int firstSeed = final[final.First()].Value;
                AdjustSeeds(ret, firstSeed);
            }

            return ret;
        }

        /// <summary>
        /// Default implementation for GenerateResultsSoFar.This returns an ordered list of crossed-over
        /// competitors (elims) by seed order.
        /// </summary>
        /// <returns>The list of competitors and seeds.</returns>
        protected virtual ValueSortedDictionary<Competitor, Seed> GenerateResultsSoFar()
        {
            var ret = new ValueSortedDictionary<Competitor, Seed>();

            foreach (Competitor c in m_event.GetEliminatedCompetitors(RoundNum, true))
            {
                ret.Add(c, GetSeed(c));
            }

            return ret;
        }

        /// <summary>
        /// Fix the seeding if nobody in the event fenced anybody.
        /// </summary>
        /// <param name="seeding">The seeding as computed in overridden function.</param>
        /// <param name="firstSeedVal">Int val of the first seed.</param>
        private static void AdjustSeeds([NotNull] List<Tuple<Competitor, Seed, WDXReason?, bool>> seeding,
            int firstSeedVal)
        {
            if (!seeding.Any())
            {
                return;
            }

            // Seeds are rebuilt in list order: a DNF gets 0, and a value equal to the previous one
            // makes both entries tied. Example: firstSeedVal 1 with values 1, 3, 3, 5 gives 1, 2T,
            // 2T, 4.
            var seeds = new Seed[seeding.Count];
            for (int ii = 0; ii < seeding.Count; ++ii)
            {
                if (seeding[ii].Item2.DidNotFinish)
                {
                    seeds[ii] = new Seed(0);
                    continue;
                }

                if (ii != 0 && seeding[ii].Item2.Value == seeding[ii - 1].Item2.Value)
                {
                    seeds[ii] = new Seed(seeds[ii - 1].Value, true);
                    // The earlier entry is overwritten with a copy of the tied seed, so a tie
                    // across three or more entries spreads back one entry at each step.
                    seeds[ii - 1] = new Seed(seeds[ii]);
                }
                else
                {
                    seeds[ii] = new Seed(firstSeedVal + ii);
                }
            }

            for (int ii = 0; ii < seeding.Count; ++ii)
            {
                seeding[ii] = new Tuple<Competitor, Seed, WDXReason?, bool>(seeding[ii].Item1, seeds[ii],
                    seeding[ii].Item3, seeding[ii].Item4);
            }
        }

        #endregion

        #region General round state-changing API (usually internal)

        /// <summary>
        /// All referees originally qualified for this round, whether or not active.
        /// </summary>
        public virtual IEnumerable<Referee> RoundRefs
        {
            get { return m_roundRefs; }
        }

        /// <summary>
        /// Get all "active" referees according to round active list (i.e. they will be used to ref in the next
        /// round).
        /// </summary>
        public virtual IEnumerable<Referee> ActiveRoundRefs
        {
            // Inactive referees stay in m_roundRefs; being active means only that the referee is
            // absent from m_inactiveRefs.
            get { return m_roundRefs.Except(m_inactiveRefs); }
        }

        /// <summary>
        /// Get all "inactive" referees from round active list.
        /// </summary>
        public virtual IEnumerable<Referee> InactiveRoundRefs
        {
            get { return m_inactiveRefs; }
        }

        /// <summary>
        /// Add a referee to this round.
        /// </summary>
        /// <param name="r">The referee to add.</param>
        public virtual void AddReferee([CanBeNull] Referee r)
        {
            if (r == null)
            {
                return;
            }

            if (!m_roundRefs.Contains(r))
            {
                m_roundRefs.Add(r);
                RecordChange();
            }

            // For round 1 the referee is also added to the first element of Rounds, which may be
            // this same round.
            if (m_roundNum == 1)
            {
                m_event.Rounds.First().AddReferee(r);
            }
        }

        /// <summary>
        /// Add these refs to the round.
        /// </summary>
        /// <param name="refs">The refs to add.</param>
        public virtual void AddReferees(IEnumerable<Referee> refs)
        {
            foreach (Referee r in refs)
            {
                AddReferee(r);
            }
        }

        /// <summary>
        /// Remove a referee from both lists from this round.
        /// </summary>
        /// <param name="r">The referee to remove.</param>
        public virtual void RemoveReferee(Referee r)
        {
            if (m_roundRefs.Contains(r))
            {
                m_roundRefs.Remove(r);
                RecordChange();
            }

            if (m_inactiveRefs.Contains(r))
            {
                m_inactiveRefs.Remove(r);
                RecordChange();
            }
        }

        /// <summary>
        /// Activate the referee.
        /// </summary>
        /// <param name="r">The ref to rehabilitate to good standing.</param>
        public virtual void ActivateReferee(Referee r)
        {
            if (m_inactiveRefs.Contains(r))
            {
                m_inactiveRefs.Remove(r);
                RecordChange();
            }
        }

        /// <summary>
        /// Deactivate the referee.
        /// </summary>
        /// <param name="r">The ref to impugn!</param>
        public virtual void DeactivateReferee(Referee r)
        {
            if (!m_inactiveRefs.Contains(r))
            {
                m_inactiveRefs.Add(r);
                RecordChange();
            }
        }

        /// <summary>
        /// The FenceWare 4.2 "Undo" button.  Undoes clicking of "Finish This Round."
        /// </summary>
        public virtual void UnfinishRound()
        {
            m_bFinished = false;
            RecordChange(true);
        }

        /// <summary>
        /// Return the pool results from the round, assign places, etc.
        /// </summary>
        /// <returns>Pool results for a pool round, null for all other round types.</returns>
        public virtual IEnumerable<PoolResult> GetPoolResults()
        {
            return null;
        }

        /// <summary>
        /// Return the temporary pool results without valid bouts.
        /// </summary>
        /// <returns>Pool results for a pool round, null for all other round types.</returns>
        public virtual IEnumerable<TemporaryPoolResult> GetTemporaryPoolResults()
        {
            return null;
        }

        /// <summary>
        /// Should only be used by ObjModel-using code.
        /// </summary>
        public virtual List<PoolData> GetPools()
        {
            return null;
        }

        /// <summary>
        /// Returns the RoundFormat that corresponds to this round.
        /// </summary>
        public virtual RoundFormat GetRoundFormat(bool bIncludeActual)
        {
            EventTemplate et = EventTemplates.GetEventTemplate(m_event.FormatID);
            if (et == null)
            {
                return null;
            }

            IEnumerable<RoundFormat> rfs = et.ApplyToEvent(m_event, bIncludeActual);
            if (rfs == null || !rfs.Any())
            {
                return null;
            }

            // Round numbers are 1-based here, so round N maps to template entry N-1. A template
            // with fewer rounds, or with a different round type at that entry, gives null.
            RoundFormat ret = rfs.ElementAtOrDefault(m_roundNum - 1);
            if (ret == null)
            {
                return null;
            }
            if (ret.RoundType != RoundType)
            {
                return null;
            }

            return ret;
        }

        /// <summary>
        /// Withdraw a competitor for some reason.
        /// </summary>
        /// <param name="c">The comp to wd.</param>
        /// <param name="reason">The reason for the wd, X, or whatever.</param>
        public virtual void WithdrawCompetitor(Competitor c, WDXReason reason)
        {
            // Setting a reason again replaces the earlier one, because a competitor holds only one
            // withdrawal reason per round.
            m_wdxComps[c] = reason;
            s_log.InfoFormat("WDX: {0} competitor {1}", reason, c);
            RecordChange(true);
        }

        /// <summary>
        /// Undo the withdrawal of a competitor.
        /// </summary>
        /// <param name="c">The comp to un-wd.</param>
        public virtual void UnwithdrawCompetitor(Competitor c)
        {
            if (m_wdxComps.ContainsKey(c))
            {
                s_log.InfoFormat("UnWDX: Un-{0} competitor {1}", m_wdxComps[c], c);
                m_wdxComps.Remove(c);
            }

            RecordChange(true);
        }

        /// <summary>
        /// Eliminate a competitor for some reason.
        /// </summary>
        /// <param name="c">The comp to wd.</param>
        public virtual void EliminateCompetitor(Competitor c)
        {
            // safety
            if (!m_eliminatedComps.Contains(c))
            {
                m_eliminatedComps.Add(c);
                s_log.InfoFormat("Eliminate competitor {0}", c);
            }

            RecordChange(true);
        }

        #endregion

        #region Extra data for TempSeedingData

        /// <summary>
        /// Get or set the date and time of the last seeding change for this round.
        /// </summary>
        public virtual DateTime SeedingLastChange
        {
            get { return m_seedingLastChange; }
            set { m_seedingLastChange = value; }
        }

        /// <summary>
        /// Get or set the date and time of the last seeding change publish for this round.
        /// </summary>
        public virtual DateTime SeedingLastPublish
        {
            get { return m_seedingLastPublish; }
            set { m_seedingLastPublish = value; }
        }

        #endregion

        #region Member variables

        protected FencingEvent m_event;

        /// <summary>
        /// These default to local time when the round is created, not to UTC.
        /// </summary>
        protected DateTime m_startTime = DateTime.Now;
        protected DateTime m_endTime = DateTime.Now;

        private int m_roundNum = -1;

        protected bool m_bFinished;

        protected int m_numByes;

        protected int m_randStartSeed;
        protected int m_randEndSeed;

        protected string m_nextRoundStrips;

        protected DateTime m_holdUntil = DateTimeUtil.MinDate;
        protected DateTime? m_holdPauseTime;
        private DateTime m_seedingLastChange = DateTimeUtil.MinDate;
        private DateTime m_seedingLastPublish = DateTimeUtil.MinDate;
        private bool? m_bWasHeld;

        private ISet<Referee> m_roundRefs = new HashSet<Referee>();
        private ISet<Referee> m_inactiveRefs = new HashSet<Referee>();

        protected IDictionary<Competitor, Seed> m_compSeeds;
        protected ISet<Competitor> m_eliminatedComps = new HashSet<Competitor>();
        private IDictionary<Competitor, WDXReason> m_wdxComps = new Dictionary<Competitor, WDXReason>();

        #endregion

        #region Private constructors

        /// <remarks>
        /// Should only be called within the base package by fact-of-nature constructors simulating
        /// ORM.
        /// </remarks>
        [UsedImplicitly]
        protected Round()
        {
        }

        #endregion
    }

    #endregion
}
