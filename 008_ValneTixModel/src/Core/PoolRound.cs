/*
 * Models a pool round of a fencing event, from seeding entrants into temporary pools through
 * scoring to promoting competitors into the next round. StartRound chooses the pool options and an
 * assigner, which fills the layout data's temporary pools. EndSetupMode then turns those temporary
 * pools into real PoolData objects. While m_bSetupMode is true, queries read the temporary pools,
 * or report nothing. Later queries read the real pools. FinishRound ranks the pool results,
 * optionally combined with earlier pool rounds, and returns the seeds handed to the next round.
 * Mutating members call RecordChange, and LastChangeForSave folds in the change times of every
 * temporary and real pool.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public class PoolRound : Round
    {
		/// <summary>
		/// Parameterless constructor kept for code that builds instances without arguments; it
		/// leaves all state at the field defaults, including setup mode on.
		/// </summary>
		[UsedImplicitly]
		protected PoolRound()
		{
		}

        /// <summary>
        /// Creates a round with a freshly generated identifier; the overload below accepts an
        /// existing one.
        /// </summary>
        public PoolRound(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds)
			: base(ev, roundNum, seeds, Guid.NewGuid())
        {
        }

        public PoolRound(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds, Guid guid)
			: base(ev, roundNum, seeds, guid)
		{
		}

		public override object? AcceptVisitor(IRoundVisitor visitor, params object[] args)
        {
            return visitor.VisitPoolRound(this, args);
        }

        /// <summary>
        /// Yields the inherited format only when it is a PoolRoundFormat, so callers casting the
        /// result never receive another round type's format.
        /// </summary>
        public override RoundFormat? GetRoundFormat(bool bIncludeActual)
        {
            RoundFormat? roundFormat = base.GetRoundFormat(bIncludeActual);
			return roundFormat is PoolRoundFormat ? roundFormat : null;
        }

        public override bool IsLastRound => m_bIsLastRound;

        public override RoundType RoundType => RoundType.Pool;

        public override EliminationType? ElimRoundType => null;

        /// <summary>
        /// The real pools exist only after EndSetupMode, so setup mode always reports no scores.
        /// </summary>
        public override bool HasScores
        {
            get
            {
                if (m_bSetupMode)
                    return false;

                return m_pools.Any(p => p.HasAnyScores);
            }
        }

        public override bool HasStrips
        {
            get
            {
                if (m_bSetupMode)
                    return false;

                return m_pools.Any(p => !string.IsNullOrEmpty(p.StripNum));
            }
        }

        /// <summary>
        /// Builds the whole provisional result list just to test whether it has any entry, so it
        /// costs as much as GetTemporaryPoolResults.
        /// </summary>
        public override bool HasResultsSoFar => GenerateResultsSoFar().Any();

        /// <summary>
        /// Team events take referees from each bout that carries a team match, while individual
        /// events take the two pool-level referees; the Contains checks keep each referee once in
        /// the returned list.
        /// </summary>
        public override IEnumerable<Referee> GetUsedReferees()
        {
            List<Referee> res = new();

            foreach (PoolData pd in m_pools)
            {
                if (pd.ParentRound.ParentEvent.Type == EventType.Team)
                {
                    foreach (PoolBout bout in pd.Bouts)
                    {
                        if (bout.HasTeamMatch)
                        {
                            foreach (Referee r in bout.AllReferees)
                            {
                                if (!res.Contains(r))
                                    res.Add(r);
                            }
                        }
                    }
                }
                else
                {
                    if (pd.Referee1 != null && !res.Contains(pd.Referee1))
                        res.Add(pd.Referee1);

                    if (pd.Referee2 != null && !res.Contains(pd.Referee2))
                        res.Add(pd.Referee2);
                }
            }

            return res;
        }

        /// <summary>
        /// Scans every bout of every real pool; in setup mode there are no real pools yet, so the
        /// answer is false.
        /// </summary>
        public override bool AnyBoutsFencedBy(Competitor c)
        {
            foreach (PoolData pd in m_pools)
            {
                if (pd.Bouts.Any(b => b.Competitor1 == c || b.Competitor2 == c))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each active competitor to its pool's strip, scheduled time and pool number, reading
        /// the temporary pools during setup. A competitor listed in two pools would make
        /// Dictionary.Add throw, so each one is expected in a single pool.
        /// </summary>
        public override Dictionary<Competitor, Tuple<string?, DateTime?, int>> GetStripAssignments()
        {
            var pools = m_bSetupMode ? m_layoutData.TempPools : (IEnumerable<IPool>)m_pools;
            var stripAssns = new Dictionary<Competitor, Tuple<string?, DateTime?, int>>();

            foreach (var pool in pools)
            {
                foreach (var comp in pool.ActiveCompetitors)
                {
                    stripAssns.Add(comp, new Tuple<string?, DateTime?, int>(pool.StripNum, pool.ScheduledTime, pool.PoolNum));
                }
            }

            return stripAssns;
        }

        /// <summary>
        /// Same lookup as GetStripAssignments for one competitor, returning the first pool that
        /// lists it, or null when none does.
        /// </summary>
        public virtual Tuple<string?, DateTime?, int>? GetStripAssignment(Competitor c)
        {
            var pools = m_bSetupMode ? m_layoutData.TempPools : (IEnumerable<IPool>)m_pools;

            foreach (var pool in pools)
            {
                foreach (var comp in pool.ActiveCompetitors)
                {
                    if (comp == c)
                        return new Tuple<string?, DateTime?, int>(pool.StripNum, pool.ScheduledTime, pool.PoolNum);
                }
            }

            return null;
        }

        /// <summary>
        /// Only pools that are printed but not yet fully scored count as occupying their referees.
        /// For team events the unit is each unfinished bout with both sides filled, for individual
        /// events the pool itself.
        /// </summary>
        public override IEnumerable<RefStripUseInfo>? GetRefAssignments()
        {
            if (m_bSetupMode)
                return null;

            List<RefStripUseInfo> res = new();

            foreach (PoolData pd in m_pools)
            {
                if (!pd.HasAllScores && pd.IsPrinted)
                {
                    if (pd.ParentRound.ParentEvent.IsTeam)
                    {
                        foreach (PoolBout bout in pd.Bouts)
                        {
                            if (!bout.Completed && bout.Competitor1 != null && bout.Competitor2 != null)
                            {
                                if (bout.Referee1 != null)
                                    res.Add(new RefStripUseInfo(bout.Referee1, null, bout, null));
                                if (bout.Referee2 != null)
                                    res.Add(new RefStripUseInfo(bout.Referee2, null, bout, null));
                            }
                        }
                    }
                    else
                    {
                        if (pd.Referee1 != null)
                            res.Add(new RefStripUseInfo(pd.Referee1, pd, null, null));
                        if (pd.Referee2 != null)
                            res.Add(new RefStripUseInfo(pd.Referee2, pd, null, null));
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Applies the same printed-and-unscored filter as GetRefAssignments but stops at the first
        /// pool or bout that uses the referee; a finished round or setup mode yields null.
        /// </summary>
        public override RefStripUseInfo? GetRefCurrentUse(Referee r)
        {
            if (m_bSetupMode || r == null || Finished)
                return null;

            foreach (PoolData pd in m_pools)
            {
                if (!pd.HasAllScores && pd.IsPrinted)
                {
                    if (pd.ParentRound.ParentEvent.IsTeam)
                    {
                        foreach (PoolBout bout in pd.Bouts)
                        {
                            if (!bout.Completed && bout.Competitor1 != null && bout.Competitor2 != null)
                            {
                                if (bout.Referee1 == r || bout.Referee2 == r)
                                    return new RefStripUseInfo(r, null, bout, null);
                            }
                        }
                    }
                    else
                    {
                        if (pd.Referee1 == r || pd.Referee2 == r)
                            return new RefStripUseInfo(r, pd, null, null);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reports one entry per real pool that has a strip number, with AllDEBoutsOnStrip always
        /// false; setup mode and finished rounds report no usage.
        /// </summary>
        public override IEnumerable<StripUse> GetStripUsage()
        {
            List<StripUse> res = new();

            if (!IsSetupMode && !Finished)
            {
                foreach (PoolData pd in m_pools)
                {
                    if (!string.IsNullOrEmpty(pd.StripNum))
                    {
                        StripUse su = new();
                        su.EventID = ParentEvent.ID;
						su.PoolID = pd.ID;
						su.StripNum  = pd.StripNum;
						su.AtTime = pd.ScheduledTime;
						su.AllDEBoutsOnStrip = false;

                        res.Add(su);
					}
				}
            }

            return res;
        }

        public override List<EliminationBout>? GetCallRoomData()
        {
            return null;
        }

        /// <summary>
        /// Looks through every encounter of every match involving the fencer's parent team; true as
        /// soon as the fencer appears on either side.
        /// </summary>
        public override bool DidTeamFencerFence(EventFencer f)
        {
            foreach (ITeamMatch tm in GetMatchesForTeam((Team)f.ParentCompetitor))
            {
                for (int i = 0; i < tm.NumEncounters; i++)
                {
                    ITeamEncounter tec = tm.GetEncounter(i);
                    if (tec.FencerLeft == f || tec.FencerRight == f)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each pool appends its own matches for the team into the shared list.
        /// </summary>
        public override IEnumerable<ITeamMatch> GetMatchesForTeam(Team t)
        {
            List<ITeamMatch> res = new();

            foreach (PoolData pd in m_pools)
            {
                pd.GetMatchesForTeam(t, res);
            }

            return res;
        }

        public virtual int NumPools => m_pools.Count;

        public virtual int MaxPoolScore => m_maxScore;

        public virtual int NumSharkPools => m_numSharkPools;

        public virtual bool GroupedPools => m_bGroupedPools;

        public virtual int NumToCombine => m_numToCombine;

        /// <summary>
        /// Only a real change of value is recorded, so assigning the current value does not mark
        /// the round changed.
        /// </summary>
        public virtual int NumToPromote
        {
            get { return m_numToPromote; }
            set
            {
                if (m_numToPromote != value)
                {
                    m_numToPromote = value;
                    RecordChange(true);
                }
            }
        }

        public virtual bool BarrageTies
        {
            get { return m_bBarrageTies; }
            set
            {
                if (m_bBarrageTies != value)
                {
                    m_bBarrageTies = value;
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Needs real pools, all fully scored; with no pools, All returns true, so only setup mode
        /// blocks finishing.
        /// </summary>
        public override bool CanBeFinished => !m_bSetupMode && m_pools.All(pd => pd.HasAllScores);

        public override bool IsSetupMode => m_bSetupMode;

        /// <summary>
        /// Holds the temporary pools that StartRound fills and EndSetupMode turns into real pools.
        /// </summary>
        public virtual LayoutPoolData LayoutData => m_layoutData;

        public virtual AffiliationType TeammateType => m_teammateType;

		/// <summary>
		/// Returns a copy, so callers can modify the list without touching the round's set.
		/// </summary>
		public override List<PoolData> GetPools()
		{
            return m_pools.ToList();
		}

//--------
// Pools also handle team matches
//--------
        public override bool StartRound(NewRoundParams nrp, IEnumerable<Referee>? prevRoundRefs, IChangeRoundResponder? resp)
        {
			// Byes are the leading competitors in this list; they skip this round, so they are
			// subtracted here and removed with Skip before assignment.
			IEnumerable<Competitor> availableComps = m_event.GetActiveCompetitors(RoundNum, true);
            int entrantsToThisRd = availableComps.Count() - nrp.NumByesToNextRound;
            if (entrantsToThisRd < 2)
            {
                resp?.OnTooFewPoolCompetitors();
				return false;
            }

            // For a first round of an individual, non-veteran, age-limited event under the
            // FIE-rules flag with no manual seeding, competitors with identical ranks are shuffled
            // and reseeded before pools are drawn.
            if (nrp.NewRoundNum == 1 && m_event.Authority.UseFIERules && !m_event.DidManualSeedChange
                && m_event.AgeLimit != null && m_event.Type == EventType.Individual && !m_event.AgeLimit.IsVeteran)
            {
                availableComps = RandomizeEqualRanks(availableComps.ToList());
            }

            // The minimum pool size never exceeds the entrant count, so a very small field can
            // still form one pool; the size sets come back as a list whose first entry is used
            // when there is no responder.
            int minSize = Math.Min(entrantsToThisRd, m_event.PoolMinSize);
			int roundUnit = 32;
			List<PoolSizeSet> options = PoolSizer.GetPoolSizes(entrantsToThisRd, minSize, roundUnit);

            PoolOptions opts = new PoolOptions();
            // Defaults to promoting every entrant; the round format and the special cases below
            // may lower it.
            opts.NumToPromote = entrantsToThisRd;
            opts.MaxScore = m_event.PoolMaxScore;
            // Team events use the standard assigner. ABC team events group pools after the first
            // round and place the top seed in the largest pool in the first round.
            if (m_event.Type == EventType.Team)
            {
                opts.UseOptimizedAlgorithm = false;
                opts.TopSeedInLargestPool = false;
                if (m_event.TeamType == TeamType.ABC)
                {
                    if (nrp.NewRoundNum > 1)
                        opts.UseGroupedPools = true;
                    else
                        opts.TopSeedInLargestPool = true;
                }
            }
			// The teammate type decides whether conflicts are counted by country or by club for
			// the listed authorities versus all others.
			if (m_event.Authority.IsFIEOrConfederation
				|| m_event.Authority.Abbreviation == "EVFC"
                || AuthDataFactory.IsWPForIWAS(m_event.Authority.Abbreviation))
            {
                opts.TeammateType = AffiliationType.Country;
            }
            else
            {
                opts.TeammateType = AffiliationType.Club;
            }

			if (m_event.Authority.IsFIEOrConfederation || AuthDataFactory.IsWPForIWAS(m_event.Authority.Abbreviation))
			{
				opts.MinimizeClubConflicts = false;
				opts.MinimizeIncludeClub2 = false;
				opts.MinimizeDivisionConflicts = false;
			}

			// After the first round, the two listed authorities switch off all conflict minimising
			// and the optimised algorithm.
			if (nrp.NewRoundNum > 1)
			{
				if (m_event.Authority.Abbreviation == "EFC"
					|| m_event.Authority.Abbreviation == "USFA")
				{
					opts.MinimizeClubConflicts = false;
					opts.MinimizeIncludeClub2 = false;
					opts.MinimizeDivisionConflicts = false;
					opts.MinimizeCountryConflicts = false;
					opts.UseOptimizedAlgorithm = false;
				}
			}

			if (m_event.TeamType == TeamType.VetWorlds)
				opts.RandomizeInPool = false;

			// A pool round format, when present, overrides the promotion count and grouping chosen
			// so far.
			PoolRoundFormat? prFormat = GetRoundFormat(false) as PoolRoundFormat;
			if (prFormat != null)
			{
				opts.NumToPromote = prFormat.NumToPromote;
				opts.UseGroupedPools = prFormat.Grouped;

				if (m_event.TeamType == TeamType.VetWorlds
                    && m_event.Authority.Abbreviation == "FIE"
                    && nrp.NumByesToNextRound == 0)
				{
					// per FIE 5.2.3.1 if the DEs for a vet world's event contain 64 fencers,
					// the final pool round must guarantee promotion to DE's for the top 16 fencers;
					// if, however, the DEs contain 32 fencers, the top 8 must be guaranteed.
					if (entrantsToThisRd > 16)
						opts.NumToPromote = 16;
					else if (entrantsToThisRd > 8)
						opts.NumToPromote = 8;
				}

				// Promotes 63 plus 80% of the entrants beyond 63, rounded up and capped at 224
				// extra. For example 200 entrants give ceil(137 × 0.8) = 110 extra, 173 promoted,
				// and 400 entrants give 270 extra, capped to 224, 287 promoted. The shark pool
				// count is set to 9.
				if (m_event.FormatID == "DIVI_2024")
				{
					int numExtra = (int)Math.Ceiling((double)((entrantsToThisRd - 63) * 0.8f));
					if (numExtra > 224)
						numExtra = 224;
					opts.NumToPromote = 63 + numExtra;
					opts.NumSharkPools = 9;
				}
            }

			// Marathon events force country conflicts, club minimising and barrages for ties, and
			// after the first round disallow phase-2 swaps of ranked competitors.
			if (m_event.IsMarathon || m_event.IsMiniMarathon)
            {
                opts.MinimizeClubConflicts = true;
                opts.MinimizeIncludeClub2 = false;
                opts.MinimizeDivisionConflicts = false;
                opts.TeammateType = AffiliationType.Country;
                opts.DoBarrage = true;
                if (nrp.NewRoundNum > 1)
                    opts.CanSwapRankedPhase2 = false;
            }
            // Mini-marathon bouts with these age limits are capped at a lower score than the
            // event's pool maximum.
            if (m_event.IsMiniMarathon && m_event.AgeLimit != null)
            {
                if (m_event.AgeLimit.Abbreviation == "U10" || m_event.AgeLimit.Abbreviation == "U11")
                    opts.MaxScore = 3;
            }
			if (m_event.IsMiniMarathon && m_event.AgeLimit != null)
			{
				if (m_event.AgeLimit.Abbreviation == "U12" || m_event.AgeLimit.Abbreviation == "U13")
					opts.MaxScore = 4;
			}

            // Without a responder the first size set is taken as is; a responder may edit opts,
            // including SizeSet, or return false to cancel before any round state changes.
            if (resp == null)
                opts.SizeSet = options[0];
            else
            {
                if(!resp.OnSelectPoolOptions(opts, options, entrantsToThisRd, m_event, nrp.NewRoundNum))
				    return false;
            }

            // These values persist for FinishRound, promotion and results. The shark pool count is
            // capped at the number of pools actually formed.
            m_numByes = nrp.NumByesToNextRound;
            m_maxScore = opts.MaxScore;
            m_numToPromote = opts.NumToPromote;
            m_teammateType = opts.TeammateType;
            m_bGroupedPools = opts.UseGroupedPools;
			m_numSharkPools = opts.NumSharkPools;;
            m_bBarrageTies = opts.DoBarrage;
            if (m_numSharkPools > opts.SizeSet.NumPools)
                m_numSharkPools = opts.SizeSet.NumPools;

			List<Competitor> compsForPools = availableComps.Skip(nrp.NumByesToNextRound).ToList();
            // Precedence: shark pools, then grouped pools, then the optimised algorithm for
            // individual events only, otherwise the standard assigner.
            IPoolAssigner assigner;
            if(opts.NumSharkPools > 0)
                assigner = new SharkPoolAssigner(opts, this);
            else if (opts.UseGroupedPools)
                assigner = new GroupedPoolAssigner(opts, this);
            else if(m_event.Type == EventType.Individual && opts.UseOptimizedAlgorithm)
                assigner = new UsfaPoolAssigner(opts, this);
			else
				assigner = new StandardPoolAssigner(opts, this);

			resp?.SetWaitCursor(true);
			// The assigner writes into m_layoutData's temporary pools, which is what setup-mode
			// queries and EndSetupMode read.
			assigner.AssignCompetitorsToPools(compsForPools, m_layoutData, opts.TopSeedInLargestPool);
			resp?.SetWaitCursor(false);

			if (opts.RandomizeInPool)
			{
                // shuffle pools so seed isn't a strong predictor of bout count
				foreach (TemporaryPool tp in m_layoutData.TempPools)
                {
                    CompetitorListUtil.RandomizeRange(tp.CompetitorsWithPossibleNulls, 0, tp.CompetitorsWithPossibleNulls.Count);
                }
            }

			// Teammate bout-order flags are set only for events without a wheelchair category.
			if (m_event.Wheelchair == WheelchairCategory.None)
				m_layoutData.SetInitialTeamOrderFlags(opts.TeammateType);

			AddReferees(prevRoundRefs);

			// mark all comps as not yet present
			foreach (Competitor c in compsForPools)
				c.PresentInPool = false;

			RecordChange(true);
            return true;
        }

        /// <summary>
        /// Returns the seeds for the next round, or null when the responder asks to retry or
        /// cancels. Every competitor must appear once, since Dictionary.Add throws on a duplicate
        /// key.
        /// </summary>
        public override IDictionary<Competitor, Seed>? FinishRound(IChangeRoundResponder? responder)
        {
            int numConsecRds = 0;
            bool bUseBoutResults = false;
            // Combining with earlier pool rounds is offered only for a plain round with no byes,
            // no shark pools and no grouping. The format's NumToCombine is used when it does not
            // exceed the rounds available.
            if (m_numByes == 0 && m_numSharkPools == 0 && ! m_bGroupedPools)
            {
                int availableRds= m_event.GetNumConsecutivePoolRounds(RoundNum);
                if (availableRds > 0)
                {
                    numConsecRds = 1;
                    PoolRoundFormat? prFormat = GetRoundFormat(false) as PoolRoundFormat;
                    if (prFormat != null && prFormat.NumToCombine <= availableRds)
                        numConsecRds = prFormat.NumToCombine;

                    if (responder != null)
                    {
                        (numConsecRds, bUseBoutResults) = responder.OnCombinePoolResults(ParentEvent, availableRds, numConsecRds, out bool bRetry);
                        if (bRetry)
                            return null;
                    }
                }
            }
            IEnumerable<PoolResult> curRes;
            // When bout results are chosen, promotion is decided on this round alone and combined
            // results are used afterwards only to seed the promoted competitors.
            if (bUseBoutResults || numConsecRds == 0)
                curRes = GetAllPoolResults(0);
            else
                curRes = GetAllPoolResults(numConsecRds);
            // Promoted seeds start after the byes, e.g. with 4 byes the best promoted competitor
            // receives seed 5.
            PoolPromoter promoter = new PoolPromoter(this, curRes, m_numByes + 1);
            // Zero means promote everyone, so it is replaced by the full result count.
            if (m_numToPromote == 0)
            {
                m_numToPromote = curRes.Count();
            }
            bool bCancel = promoter.PromoteNumber(m_numToPromote, m_bBarrageTies, responder);
            if (bCancel)
                return null;

            // Captured before the responder can alter the promotion, so the strip warning below
            // compares the counts before and after OnPoolPromotion.
            int numToPromote = m_numToPromote;
			bCancel = responder?.OnPoolPromotion(promoter) ?? false;
			if (bCancel)
				return null;

            // when there are strips assigned and the number promoted changes, some fencers who were expected to promote may no longer have a strip assignment
            // can't be automatically assigned to one so a warning must be displayed
            if (!string.IsNullOrEmpty(m_nextRoundStrips) && promoter.Promoted.Count() > numToPromote)
            {
                responder?.OnPromotionChangedAssignedStripsWarning(numToPromote, promoter.Promoted.Count());
            }

            m_numToCombine = numConsecRds;
            m_bIsLastRound = false;
            Dictionary<Competitor, Seed> newCompSeeds = new();
            // Byes keep the seeds they held in this round and are added first.
            foreach (Competitor comp in m_event.GetActiveCompetitors(RoundNum, true).Take(m_numByes))
				newCompSeeds.Add(comp, m_compSeeds[comp]);

			// Nobody promoted and nobody with a bye means the event ends with this round.
			if(!promoter.Promoted.Any() && m_numByes == 0)
            {
				m_bIsLastRound = true;
			}

            List<TempPoolResult> lPromoted;
            // Re-ranks only the promoted competitors by the combined results and numbers them from
            // just after the byes.
            if (bUseBoutResults && numConsecRds > 0)
            {
                lPromoted = new();
                foreach (PoolResult res in GetAllPoolResults(numConsecRds))
                {
                    if (promoter.Promoted.FirstOrDefault(r => r.Competitor == res.Competitor) != null)
                        lPromoted.Add(new TempPoolResult(res));
                }

                PoolPromoter.AssignSeeds(lPromoted, newCompSeeds.Count + 1);
            }
            else
                lPromoted = promoter.Promoted.ToList();
			foreach (TempPoolResult res in lPromoted)
			{
				newCompSeeds.Add(res.Competitor, res.SeedOut);
			}

			// Recorded from the promoter so the eliminated set reflects only this finish.
			m_eliminatedComps.Clear();
			foreach (TempPoolResult res in promoter.Eliminated)
            {
                m_eliminatedComps.Add(res.Competitor);
                newCompSeeds.Add(res.Competitor, res.SeedOut);
            }

            foreach (TempPoolResult res in promoter.WDXCompetitors)
			{
				newCompSeeds.Add(res.Competitor, res.SeedOut);
			}

            // Competitors eliminated before this round carry their existing seeds forward
            // unchanged.
            foreach (Competitor comp in m_event.GetEliminatedCompetitors(RoundNum, true))
                newCompSeeds.Add(comp, m_compSeeds[comp]);

			m_endTime = DateTime.Now;
            m_bFinished = true;

            RecordChange(true);

            return newCompSeeds;
        }

		/// <summary>
		/// Deletes through the repositories in dependency order: each bout and whichever team match
		/// variants it carries, then its pool, and finally this round.
		/// </summary>
		public override void CleanupOnAbort()
		{
			IPoolRepository poolRepo = IoC.Resolve<IPoolRepository>();
			IPoolBoutRepository boutRepo = IoC.Resolve<IPoolBoutRepository>();
			ITeamMatchRepository teamMatchRepo = IoC.Resolve<ITeamMatchRepository>();
			IMGTeamMatchRepository mgMatchRepo = IoC.Resolve<IMGTeamMatchRepository>();
			ISWTeamMatchRepository swMatchRepo = IoC.Resolve<ISWTeamMatchRepository>();
			IVetTeamMatchRepository vetMatchRepo = IoC.Resolve<IVetTeamMatchRepository>();
			foreach (PoolData pd in m_pools)
			{
				foreach (PoolBout pb in pd.Bouts)
				{
					boutRepo.Remove(pb);
					if (pb.TeamMatch != null)
						teamMatchRepo.Remove(pb.TeamMatch);
					if (pb.MixedGenderTeamMatch != null)
						mgMatchRepo.Remove(pb.MixedGenderTeamMatch);
					if (pb.SixWeaponTeamMatch != null)
						swMatchRepo.Remove(pb.SixWeaponTeamMatch);
					if (pb.VetTeamMatch != null)
						vetMatchRepo.Remove(pb.VetTeamMatch);
				}
				poolRepo.Remove(pd);
			}
			IoC.Resolve<IPoolRoundRepository>().Remove(this);
		}

		/// <summary>
		/// The last-round flag is set by FinishRound, so it is cleared before the base class undoes
		/// the finish.
		/// </summary>
		public override void UnfinishRound()
		{
			m_bIsLastRound = false;
			base.UnfinishRound();
		}

		/// <summary>
		/// Runs only once: the flag is cleared first, and repeated calls do nothing. Existing real
		/// pools are discarded and rebuilt from the temporary pools.
		/// </summary>
		public virtual void EndSetupMode()
        {
            if (m_bSetupMode)
            {
                m_bSetupMode = false;

                // Create the real pools
                m_pools.Clear();
                foreach (TemporaryPool tp in m_layoutData.TempPools)
                {
                    PoolData pd = new PoolData(tp.PoolNum, this, m_event.ParentTournament.NextQuickID, Guid.NewGuid());
                    m_pools.Add(pd);

					// Temporary pools may hold empty slots; only filled slots become pool members,
					// in slot order.
					foreach (Competitor c in tp.CompetitorsWithPossibleNulls)
					{
						if (c != null)
							pd.AddCompetitor(c);
					}

					// Bout order is chosen after all competitors are added, because it depends on
					// the pool's full membership.
					pd.SelectBoutOrder(tp.UseTeamOrder, m_event.Wheelchair != WheelchairCategory.None, tp.StripNum);
					pd.StripNum = tp.StripNum;
					pd.ScheduledTime = tp.ScheduledTime;
					pd.Referee1 = tp.Referee1;
					pd.Referee2 = tp.Referee2;
                }
                m_layoutData.EndSetupMode();

                m_event.AddTimeMark(false, StringRepository.GetString(StringCode.TimeMarkPoolSetupDone));
                m_startTime = DateTime.Now;
                RecordChange(true);
            }
        }

        // latecomer to (1st) round
        public virtual bool IsAddLatecomerAllowed => RoundNum == 1 && !Finished;

        /// <summary>
        /// Enters the person into the event as checked in before placing them in the round.
        /// </summary>
        public virtual void AddLatecomer(Person f, PoolData pd, bool bTeammateOrder, TemporaryPool? tp, IndividualEvent ev)
        {
            Competitor comp = ev.AddFencer(f, CheckInState.CheckedIn);
            AddLatecomerToRound(comp, pd, bTeammateOrder, tp);
        }

        public void AddLatecomer(Team t, PoolData pd)
        {
            t.ParentEvent.AddTeam(t, CheckInState.CheckedIn, true);
            AddLatecomerToRound(t, pd, false, null);
        }

        /// <summary>
        /// If the promotion count is exactly one below the available count, it is raised by one.
        /// For example 20 promoted of 21 available becomes 21, so a round set to promote everyone
        /// keeps doing so after the latecomer joins.
        /// </summary>
        private void AddLatecomerToRound(Competitor c, PoolData pd, bool bTeammateOrder, TemporaryPool? tp)
        {
            int numAvail = m_event.GetActiveCompetitors(RoundNum, false).Count() - NumByes;
            if (m_numToPromote == numAvail - 1)
                m_numToPromote++;

            // A new competitor gets the next seed after all existing ones, e.g. seed 41 when 40
            // are seeded.
            if (!m_compSeeds.ContainsKey(c))
            {
                m_compSeeds.Add(c, new Seed(m_compSeeds.Count + 1));
				SeedingLastChange = DateTime.UtcNow;
			}

            // During setup the latecomer is appended to the temporary pool's end; otherwise the
            // real pool gains the competitor and recomputes its bout order.
            if (tp != null)
            {
                tp.InsertCompetitor(c, tp.CurSize);
            }
            else
            {
                pd.AddCompetitor(c);
                pd.SelectBoutOrder(bTeammateOrder, m_event.Wheelchair != WheelchairCategory.None, pd.StripNum);
            }
            RecordChange(true);
        }

        /// <summary>
        /// Returns false without changing anything if either competitor is not movable. Indexes are
        /// taken before any removal, so a swapped competitor takes exactly the slot the moved one
        /// left.
        /// </summary>
        public virtual bool MoveCompetitorBetweenPools(PoolData srcPool, Competitor srcComp, PoolData destPool, Competitor? swapWith)
        {
            if (!srcPool.MovableCompetitors.Contains(srcComp))
                return false;

            int fromIndex = srcPool.AllCompetitors.ToList().IndexOf(srcComp);

            int swapIndex = -1;
            if (swapWith != null)
            {
                if (!destPool.MovableCompetitors.Contains(swapWith))
                    return false;

                swapIndex = destPool.AllCompetitors.ToList().IndexOf(swapWith);
            }

            srcPool.RemoveCompetitor(srcComp);
            if (swapWith != null)
            {
                destPool.RemoveCompetitor(swapWith);
                srcPool.AddCompetitor(swapWith, fromIndex);
            }
            // Without a swap the index is -1, and what that means is left to
            // PoolData.AddCompetitor.
            destPool.AddCompetitor(srcComp, swapIndex);

            // Both pools get a fresh bout order without teammate ordering, since their membership
            // changed.
            bool bHasWheelchair = srcPool.ParentRound.ParentEvent.Wheelchair != WheelchairCategory.None;
            srcPool.SelectBoutOrder(false, bHasWheelchair, srcPool.StripNum);
            destPool.SelectBoutOrder(false, bHasWheelchair, destPool.StripNum);

            RecordChange(false);

            return true;
        }

        /// <summary>
        /// m_pools is an unordered set, so every caller gets a fresh list sorted by pool number;
        /// shark and grouped result logic depends on this order.
        /// </summary>
        public virtual IEnumerable<PoolData> Pools => m_pools.OrderBy(p => p.PoolNum).ToList();

        public override bool IsRefInUse(Referee r)
        {
            if (m_bSetupMode)
            {
                return m_layoutData.TempPools.Any(tp => tp.Referee1 == r || tp.Referee2 == r);
            }
            else
            {
                return m_pools.Any(p => p.Referee1 == r || p.Referee2 == r
                                        || p.Bouts.Any(b => b.IsRefInUse(r))
                );
            }
        }

        /// <summary>
        /// Checks only pools scheduled at the same time as flightTime, skipping the pool numbered
        /// ignorePoolNum so a pool's own referees do not conflict with themselves. Bout referees
        /// count only for bouts with a team match.
        /// </summary>
        public bool IsRefInUse(Referee r, DateTime? flightTime, int ignorePoolNum)
        {
            if (r == null)
                return false;

            if (m_bSetupMode)
            {
                return m_layoutData.TempPools.Where(tp => tp.PoolNum != ignorePoolNum).Any(tp => (tp.Referee1 == r || tp.Referee2 == r) && tp.ScheduledTime == flightTime);
            }
            else
            {
                return m_pools.Where(p => p.PoolNum != ignorePoolNum).Any(p => (p.Referee1 == r || p.Referee2 == r
                                                                                || p.Bouts.Any(b => b.TeamMatch != null && b.AllReferees.Contains(r))
                                                                               ) && p.ScheduledTime == flightTime);
            }
        }

        public override IEnumerable<PoolResult> GetPoolResults()
        {
            return GetAllPoolResults(m_numToCombine);
        }

		/// <summary>
		/// Shark pools are the lowest-numbered pools; their results are sorted separately and
		/// placed ahead of the rest, so every shark pool finisher ranks above every other finisher.
		/// Grouped pools are each sorted on their own and concatenated in pool order.
		/// </summary>
		private IEnumerable<PoolResult> GetAllPoolResults(int numToCombine)
        {
			IEnumerable<PoolData> pools = Pools;
			IEnumerable<PoolResult> results;
			if (m_numSharkPools > 0)
            {
		        List<PoolResult> sharkResults = new List<PoolResult>();
                sharkResults.AddRange(CollectResults(pools.Take(m_numSharkPools)));
				IEnumerable<PoolResult> restResults = CollectResults(pools.Skip(m_numSharkPools));
				results = sharkResults.Concat(restResults);
			}
            else if(m_bGroupedPools)
			{
				results = CollectResults(pools.Take(1));
				for (int i = 1; i < pools.Count(); ++i)
					results = results.Concat(CollectResults(pools.Skip(i).Take(1)));
			}
			else
			{
				results = CollectResults(pools);
			}

			IEnumerable<PoolResult>? prevRounds = null;
			// Folds earlier rounds in one at a time, starting from the round at index RoundNum - 1
			// in the event's list and stepping back. With 2 rounds to combine, this round is
			// merged with that round, then the merged list with the round before it. Each earlier
			// round is taken as a PoolRound with its own results uncombined.
			if (numToCombine != 0)
			{
				int prevRound = RoundNum - 1;
				for (int i = 0; i < numToCombine; ++i)
				{
					prevRounds = CombinedPoolResultCalculator.CombineResults(((PoolRound)m_event.Rounds.ElementAt(prevRound)).GetAllPoolResults(0), i == 0 ? results : prevRounds);
					--prevRound;
				}
			}

			return prevRounds ?? results;
		}

		/// <summary>
		/// Only active competitors are included, and the list is sorted by PoolResult's own
		/// ordering.
		/// </summary>
		private static IEnumerable<PoolResult> CollectResults(IEnumerable<PoolData> pools)
		{
			List<PoolResult> results = new List<PoolResult>();
			foreach (PoolData pd in pools)
			{
				foreach (Competitor comp in pd.ActiveCompetitors)
				{
					PoolResult pr = pd.GetResult(comp);
					results.Add(pr);
				}
			}

			results.Sort();
			return results;
		}

		/// <summary>
		/// Provisional standings with promotion predictions for pools still in progress. ABC team
		/// events always get an empty list. numFencers counts every competitor in every pool, not
		/// only those with results.
		/// </summary>
		public override IEnumerable<TemporaryPoolResult> GetTemporaryPoolResults()
        {
            List<TemporaryPoolResult> res = new();

            if (ParentEvent.TeamType == TeamType.ABC)
                return res;

            int numFencers = 0;
			foreach (PoolData pd in m_pools)
			{
				numFencers += pd.AllCompetitors.Count();
			}

            // 9.3.2 is ambiguous when ties on indicators extend beyond the promotion cutoff
			if (m_numSharkPools == 0 && ! m_bGroupedPools && m_numToCombine == 0)
            {
                // don't show if the results "can't be trusted" (see above)
                foreach (PoolData pd in m_pools)
                {
                    res.AddRange(pd.GetTemporaryResults());
                }

                res.Sort();
            }

            // Equal neighbours share a tied place. For example if positions 2 and 3 compare equal,
            // both become tied second, because the earlier entry is rewritten from the later one.
            Seed[] overallPlaces = new Seed[res.Count];
            for (int i = 0; i < res.Count; ++i)
            {
                if (i != 0 && res[i].CompareTo(res[i - 1]) == 0)
                {
                    overallPlaces[i] = new Seed(overallPlaces[i - 1].Value, true);
                    overallPlaces[i - 1] = new Seed(overallPlaces[i]);
                }
                else
                    overallPlaces[i] = new Seed(i + 1, false);
            }

            for(int i = 0; i < res.Count; ++i)
                res[i].OverallPlace = overallPlaces[i].ToString()!;

			// When only part of the field has results, the promotion line is scaled to that part.
			// For example 30 results, 48 promoted and 60 fencers give a line at 30 × 48 / 60 = 24.
			int numToPromote;
            if (res.Count == m_numToPromote)
                numToPromote = m_numToPromote; // otherwise use a float
            else
                numToPromote = (int)((float)(res.Count * m_numToPromote) / (float)numFencers);

			// Five percent of the result count, rounded, sets the uncertain band around the line.
			// For example 30 results give 2, so positions 0–21 are likely promoted, 22–23 possibly
			// promoted, 24–25 possibly eliminated and the rest likely eliminated.
			int marginOfError = (int)(res.Count * 0.05f + 0.5f); // round 5%
            for (int i = 0; i < res.Count; ++i)
            {
                TemporaryPoolResult tpr = res[i];
                // A tied entry, marked by a trailing T in its place string, copies the prediction
                // of the entry before it, so tied competitors always share one prediction.
                if (i > 0 && tpr.OverallPlace.EndsWith("T"))
                {
                    tpr.Prediction = res[i - 1].Prediction;
                    continue;
                }

                // An unbeaten record, or a round promoting every fencer, is a certain promotion
                // whatever the position.
                if (tpr.Victories == tpr.BoutsFenced || m_numToPromote == numFencers)
                    tpr.Prediction = PromotionPrediction.CertainPromotion;
                else if (i < numToPromote - marginOfError)
                    tpr.Prediction = PromotionPrediction.LikelyPromotion;
                else if (i < numToPromote)
                    tpr.Prediction = PromotionPrediction.PossiblePromotion;
                else if (i < numToPromote + marginOfError)
                    tpr.Prediction = PromotionPrediction.PossibleElimination;
                else
                    tpr.Prediction = PromotionPrediction.LikelyElimination;
            }

            return res;
        }

        /// <summary>
        /// Walks the rank-sorted list in runs of competitors whose primary and secondary ranks both
        /// differ by no more than 0.0001, and shuffles each run in place. Every competitor is cast
        /// to Individual, so it suits individual events only.
        /// </summary>
        private IEnumerable<Competitor> RandomizeEqualRanks(List<Competitor> compList)
        {
            if (compList.Count < 2)
                return compList;

            int idx = 0;
            while (idx < compList.Count)
            {
                Individual c1 = (Individual)compList[idx];

                int equalCount = 1;
                for(int i = idx + 1; i < compList.Count; ++i)
                {
                    Individual c2 = (Individual)compList[i];
					float prDiff = Math.Abs(c2.PrimaryRankInEvent - c1.PrimaryRankInEvent);
					float secDiff = Math.Abs(c2.SecondaryRankInEvent - c1.SecondaryRankInEvent);
					if (prDiff > 0.0001f || secDiff > 0.0001f)
                        break;

                    ++equalCount;
                }

                CompetitorListUtil.RandomizeRange(compList, idx, equalCount);
                idx += equalCount;
            }

            // Reseeds consecutively from the seed held by whoever now stands first, so seeds
            // follow the shuffled order. That competitor shares identical ranks with the old first
            // entry.
            int val = m_compSeeds[compList[0]].Value;
            foreach (Competitor c in compList)
            {
                m_compSeeds[c] = new Seed(val);
                ++val;
            }

            return compList;
        }

        #region Serializtion and Xml Stuff

        /// <summary>
        /// The latest change among the round itself, its temporary pools and its real pools, so an
        /// edit to any pool counts as a change to the round.
        /// </summary>
        public override DateTime LastChangeForSave
        {
            get
            {
                DateTime dt = base.LastChangeForSave;

                foreach (TemporaryPool tp in m_layoutData.TempPools)
                {
                    DateTime dtTmp = tp.LastChange;
                    if (dtTmp > dt)
                        dt = dtTmp;
                }

                if (m_pools != null)
                {
                    foreach (PoolData pd in m_pools)
                    {
                        DateTime dtTmp = pd.LastChangeForSave;
                        if (dtTmp > dt)
                            dt = dtTmp;
                    }
                }

                return dt;
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// A set, so pool order is not guaranteed; callers needing order go through Pools.
        /// </summary>
        private ISet<PoolData> m_pools = new HashSet<PoolData>();
        private int m_numSharkPools;
        private bool m_bGroupedPools;
		private int m_numToCombine;
        private int m_numToPromote;
        /// <summary>
        /// Default maximum score until StartRound stores the chosen option.
        /// </summary>
        private int m_maxScore = 5;
        private bool m_bBarrageTies;
        private bool m_bIsLastRound;

        // Setup mode members
        private bool m_bSetupMode = true;
		private LayoutPoolData m_layoutData = new();
		private AffiliationType m_teammateType;

		#endregion
	}
}
