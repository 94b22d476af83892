using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// One knockout table of an elimination tree, holding TableSize / 2 bouts in seed order.
    /// Scheduling and sheet settings only stamp m_lastChange when the value actually changes.
    /// </summary>
    public class TreeTable : FTEntity, ITreeTable
    {
        /// <summary>
        /// Parameterless constructor for the persistence layer. It leaves every field unset except
        /// the Guid and last-change stamp.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        protected TreeTable()
        {
        }

        /// <summary>
        /// Builds a fresh table from the seeding pattern. tableSeeds is indexed by log2 of the
        /// table size, so a table of 16 reads tableSeeds[4] and pairs entries 0-1, 2-3 and so on
        /// into bouts.
        /// </summary>
        public TreeTable(EliminationTree parentTree, int tableNum, int tableSize, List<int[]> tableSeeds)
        {
            m_parentTree = parentTree;
            m_tableNum = tableNum;
            m_tableSize = tableSize;
            m_ordering = MatchOrdering.None;
            m_startTime = null;
            m_boutStrips = string.Empty;
            m_partStrips = string.Empty;
            m_bCycleByStrip = true;

            // Default delay between bouts depends on format and weapon: team 60 minutes for saber
            // and 75 otherwise, individual 20 for saber and 25 otherwise.
            Weapon weapon = parentTree.ParentRound.ParentEvent.Weapon;
            if (parentTree.ParentRound.ParentEvent.Type == EventType.Team)
            {
                switch (weapon) {
                case Weapon.Saber:
                    m_boutDelayMins = 60;
                    break;
                default:
                    m_boutDelayMins = 75;
                    break;
                }
            }
            else {
                switch (weapon) {
                case Weapon.Saber:
                    m_boutDelayMins = 20;
                    break;
                default:
                    m_boutDelayMins = 25;
                    break;
                }
            }

            // Individual tables of 8 or more are split into 4 parts by default. Team tables and
            // tables under 8 use a single part.
            if (tableSize < 8 || parentTree.ParentRound.ParentEvent.Type == EventType.Team)
                m_numParts = 1;
            else
                m_numParts = 4;

            m_numPartsByBout = m_numParts;
            m_numPartsByPart = m_numParts;
            // Only tables larger than 8 default to cascading the part sheet down to 8.
            m_bCascadeTo8 = tableSize > 8;

            m_bouts = new List<EliminationBout>(tableSize / 2);
            // For a non-power-of-two size the log is floored, e.g. 12 gives 3, so the seed row
            // will not match the size.
            int slog2 = ComputeSizeLog2();

            Tournament tournament = parentTree.ParentRound.ParentEvent.ParentTournament;
            ScoreSheetType sheet = parentTree.ParentRound.ScoreSheet;
            // Each bout takes two consecutive entries of the seed row, so tableSeeds[slog2] must
            // hold at least tableSize entries.
            for (int startSeed = 0; startSeed < tableSize; startSeed += 2)
            {
                int boutNum = startSeed / 2;
                int[] seedArray = tableSeeds[slog2];
                int seed1 = seedArray[startSeed];
                int seed2 = seedArray[startSeed + 1];

                EliminationBout eb;
                // A best-two-of-three score sheet on the round switches every bout on the table to
                // the best-of-3 bout type.
                if (sheet == ScoreSheetType.Best2Of3)
                    eb = new EliminationBoutBest2of3(this, boutNum, tournament.NextQuickID, seed1, seed2, Guid.NewGuid());
                else
                    eb = new EliminationBout(this, boutNum, tournament.NextQuickID, seed1, seed2, Guid.NewGuid());

                m_bouts.Add(eb);
            }
        }

        /// <summary>
        /// Constructor for restoring a saved table. Bouts start empty and scheduling fields keep
        /// their defaults, so the caller must add the bouts and settings afterwards.
        /// </summary>
        public TreeTable(EliminationTree parentTree, int tableNum, int tableSize, Guid guid)
        {
            m_guid = guid;
            m_parentTree = parentTree;
            m_tableNum = tableNum;
            m_tableSize = tableSize;
            m_bouts = new List<EliminationBout>();
        }


        public virtual Guid Guid
        {
            get { return m_guid; }
        }

        public virtual EliminationTree ParentTree
        {
            get { return m_parentTree; }
        }

        public virtual IEliminationTree ParentITree
        {
            get { return m_parentTree; }
        }


        /// <summary>
        /// Size of the table.  Automatically set for trees, predetermined for others.
        /// </summary>
        public virtual int TableSize
        {
            get { return m_tableSize; }
        }


        /// <summary>
        /// Number of the table -- e.g. Table 0, Table 1, etc.
        /// </summary>
        public virtual int TableNum
        {
            get { return m_tableNum; }
        }


        /// <summary>
        /// Number of bouts included in the table.
        /// </summary>
        public virtual int NumBouts
        {
            get { return m_tableSize / 2; }
        }


        /// <summary>
        /// The match ordering to use for bouts on this table.
        /// </summary>
        public virtual MatchOrdering Ordering
        {
            get { return m_ordering; }
            set
            {
                // Pushes the new ordering into every bout, but only on a real change, so
                // reassigning the same value neither touches bouts nor bumps the change time.
                if (value != m_ordering)
                {
                    m_ordering = value;
                    foreach (EliminationBout eb in Bouts)
                        eb.SetMatchOrdering(value);

                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Gets the bouts on this table.
        /// </summary>
        public virtual IEnumerable<EliminationBout> Bouts
        {
            get { return m_bouts; }
        }

        public virtual IEnumerable<IEliminationBout> IBouts
        {
            get { return m_bouts; }
        }


        /// <summary>
        /// Direct index to specific bouts.
        /// REALLY should only be used by tests, because it could go out of bounds.
        /// </summary>
        public virtual EliminationBout this[int bn]
        {
            get { return m_bouts[bn]; }
        }


        /// <summary>
        /// Do all bouts have a winner or a bye?
        /// </summary>
        public virtual bool AllBoutsFenced
        {
            get
            {
                foreach (EliminationBout eb in m_bouts)
                {
                    bool bBye;
                    if (eb.GetWinner(out bBye) == null && !bBye)
                        return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Have any bouts been fenced at all on this table? NOTE: Excludes byes
        /// </summary>
        public virtual bool AnyBoutsFenced
        {
            get {
                foreach (EliminationBout eb in m_bouts) {
                    // Bouts with a bye on either side are skipped, so a table made up only of byes
                    // reports false even though those bouts have a result.
                    if (!eb.TopBye && !eb.BottomBye) {
                        bool bBye;
                        var w = eb.GetWinner(out bBye);
                        if (w != null) {
                            return true;
                        }
                        if (bBye)
                            return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Do any bouts have a strip assignment?
        /// </summary>
        public virtual bool HasStrips
        {
            get { return m_bouts.Any(b => !string.IsNullOrEmpty(b.StripNum)); }
        }


        /// <summary>
        /// Do all bouts known which competitors are involved?
        /// </summary>
        public virtual bool AllCompetitorsKnown
        {
            get
            {
                foreach (EliminationBout eb in m_bouts)
                {
                    if (eb.Competitor1 == null && !eb.TopBye)
                        return false;

                    if (eb.Competitor2 == null && !eb.BottomBye)
                        return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Number of unfenced active bouts on the table.  Assumes the table has been populated with competitors.
        /// </summary>
        public virtual int NumUnfencedBouts
        {
            get
            {
                int numUnfenced = 0;
                foreach (EliminationBout eb in m_bouts)
                {
                    bool bBye;
                    if (eb.GetWinner(out bBye) == null && !bBye)
                        numUnfenced++;
                }
                return numUnfenced;
            }
        }


        /// <summary>
        /// Number of double-WDXed bouts on the table.
        /// </summary>
        public virtual int NumDoubleWDX
        {
            get
            {
                return (from eb in m_bouts where eb.DoubleWDX select eb).Count();
            }
        }


        /// <summary>
        /// Get bouts that haven't been printed and haven't had a bye.
        /// </summary>
        public virtual IEnumerable<EliminationBout> UnprintedBouts
        {
            // Materialised with ToList, so the caller gets a snapshot that does not follow later
            // print flags.
            get { return (from b in Bouts where !b.TopBye && !b.BottomBye && !b.IsPrinted select b).ToList(); }
        }


        /// <summary>
        /// NONB-DATA Number of parts used when youre running this event and creating the part sheet.
        /// </summary>
        public virtual int NumParts
        {
            get { return m_numParts; }
            set
            {
                if (value != m_numParts)
                {
                    m_numParts = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Check if all bouts on this table were made with byes, deciding whether to hide the table.
        /// </summary>
        public virtual bool AllBoutsHaveByes
        {
            get { return m_bouts.All(b => b.TopBye || b.BottomBye); }
        }


        /// <summary>
        /// NONB-DATA Number of minutes before bouts use this time
        /// </summary>
        public virtual int BoutDelayMins
        {
            get { return m_boutDelayMins; }
            set
            {
                if (value != m_boutDelayMins)
                {
                    m_boutDelayMins = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// NONB-DATA Start time for the first bout on this table, or null if unset (will use Event time)
        /// </summary>
        public virtual DateTime? StartTime
        {
            get { return m_startTime; }
            set
            {
                if (value != m_startTime)
                {
                    m_startTime = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Comma-delimited set of strips to use for this sheet, extracted from map
        /// </summary>
        public virtual string BoutStrips
        {
            get { return m_boutStrips; }
            set {
                // Stored value is capped at 250 characters, and the comparison uses the capped
                // string, so an over-long value equal after capping is not a change. A null value
                // is passed straight to ClampLength.
                string clamped = value.ClampLength(250);
                if (clamped != m_boutStrips)
                {
                    m_boutStrips = clamped;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// NONB-DATA Number of parts for the bout sheet
        /// </summary>
        public virtual int NumPartsByBout
        {
            get { return m_numPartsByBout; }
            set
            {
                if (value != m_numPartsByBout)
                {
                    m_numPartsByBout = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// NONB-DATA If true, cycle bout sheets by strip; otherwise, cycle by part sheet
        /// </summary>
        public virtual bool CycleByStrip
        {
            get { return m_bCycleByStrip; }
            set
            {
                if (value != m_bCycleByStrip)
                {
                    m_bCycleByStrip = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// NONB-DATA Number of parts for the part sheet
        /// </summary>
        public virtual int NumPartsByPart
        {
            get { return m_numPartsByPart; }
            set
            {
                if (value != m_numPartsByPart)
                {
                    m_numPartsByPart = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// NONB-DATA If true, then part sheet cascades to 8's
        /// </summary>
        public virtual bool CascadeTo8
        {
            get { return m_bCascadeTo8; }
            set
            {
                if (value != m_bCascadeTo8)
                {
                    m_bCascadeTo8 = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Comma-delimited set of strips to use for this part sheet, extracted from map
        /// </summary>
        public virtual string PartStrips
        {
            get { return m_partStrips; }
            set
            {
                // Same 250-character cap and compare-after-cap rule as BoutStrips.
                string clamped = value.ClampLength(250);
                if (clamped != m_partStrips)
                {
                    m_partStrips = clamped;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }


        /// <summary>
        /// Pops the bouts on this table using the given list of competitors.  Missing or null positions become BYEs.
        /// </summary>
        /// <returns>Returns a list of pairs that were randomized in this order.</returns>
        public virtual List<ElimSwapLog> PopulateTable(List<Competitor> comps, int randomizeStartSeed, int randomizeEndSeed)
        {
            foreach (EliminationBout eb in m_bouts)
            {
                // Inherent seeds are 1-based while comps is 0-based. A seed past the end of the
                // list, or a null entry, becomes a bye on that side.
                int seed = eb.InherentSeedTop - 1;
                if (seed < comps.Count && comps[seed] != null)
                    eb.SetCompetitor(comps[seed], true);
                else
                    eb.SetBye(true);

                seed = eb.InherentSeedBottom - 1;
                if (seed < comps.Count && comps[seed] != null)
                    eb.SetCompetitor(comps[seed], false);
                else
                    eb.SetBye(false);
            }

            List<ElimSwapLog> swaps = new List<ElimSwapLog>();
            // Random swapping runs only when the end seed is positive. The 1-based range is walked
            // in pairs from randomizeStartSeed, e.g. 3..6 coin-flips seeds 3/4 and 5/6.
            if (randomizeEndSeed > 0)
            {
                EliminationRound parentRound = m_parentTree.ParentRound;
                // comps[cn + 1] must exist for the last pair, so randomizeEndSeed must not pass
                // comps.Count. Both competitors also need a seed in the parent round, because
                // .Value is read.
                for (int cn = randomizeStartSeed - 1; cn < randomizeEndSeed; cn += 2)
                {
                    if (RandomNumber.Next(2) == 0)
                    {
                        // The swap is logged with the seeds before swapping, then applied to the
                        // bouts already filled above.
                        swaps.Add(new ElimSwapLog(parentRound, comps[cn], parentRound.GetSeed(comps[cn]).Value, comps[cn + 1], parentRound.GetSeed(comps[cn + 1]).Value));
                        SwapCompetitors(comps[cn], comps[cn + 1]);
                    }
                }
            }
            return swaps;
        }


        /// <summary>
        /// Clears every bout for this table.
        /// </summary>
        public virtual void ClearTableBouts()
        {
            foreach (EliminationBout eb in m_bouts)
            {
                // Scores are cleared before the competitors are removed. Bye flags are not reset
                // here.
                eb.ClearScores();
                eb.SetCompetitor(null, true);
                eb.SetCompetitor(null, false);
            }
        }


        /// <summary>
        /// Replaces competitor 1 with competitor 2 and vice versa for a given table
        /// </summary>
        public virtual void SwapCompetitors(Competitor c1, Competitor c2)
        {
            foreach (EliminationBout eb in m_bouts)
            {
                // A bout holding c1 on top receives c2 and the reverse, with each side handled
                // independently. Any bout that changes is marked unprinted so its sheet gets
                // reprinted.
                if (eb.Competitor1 == c1) {
                    eb.SetCompetitor(c2, true);
                    eb.IsPrinted = false;
                } else if (eb.Competitor1 == c2) {
                    eb.SetCompetitor(c1, true);
                    eb.IsPrinted = false;
                }
                if (eb.Competitor2 == c1) {
                    eb.SetCompetitor(c2, false);
                    eb.IsPrinted = false;
                } else if (eb.Competitor2 == c2) {
                    eb.SetCompetitor(c1, false);
                    eb.IsPrinted = false;
                }
            }
        }


        /// <summary>
        /// Returns a list of all bouts on this table that are "active" and ready to go.  Used for random sorting.
        /// </summary>
        public virtual IEnumerable<EliminationBout> GetActiveBouts(bool bOnlyWithTimesAndStrips)
        {
            if (bOnlyWithTimesAndStrips)
                return (from b in m_bouts where b.IsActive && b.StartTime != null && !string.IsNullOrEmpty(b.StripNum) select b).ToList();
            else
                return (from b in m_bouts where b.IsActive select b).ToList();
        }


        /// <summary>
        /// Returns a list of bouts on this tree that have one competitor assigned; used for ReadV output.
        /// </summary>
        public virtual IEnumerable<EliminationBout> GetBoutsWithOneCompetitor(bool bOnlyWithTimesAndStrips)
        {
            // A bout with exactly one competitor where the empty side is not a bye, meaning its
            // opponent is still pending. The && binds tighter than ||, which gives the intended
            // two alternatives.
            List<EliminationBout> bouts = (from b in m_bouts where b.Competitor1 != null && b.Competitor2 == null && !b.BottomBye || b.Competitor1 == null && b.Competitor2 != null && !b.TopBye select b).ToList();
            if (bOnlyWithTimesAndStrips)
                return (from b in bouts where b.StartTime != null && !string.IsNullOrEmpty(b.StripNum) select b).ToList();
            else
                return bouts;
        }


        /// <summary>
        /// Returns a list of bouts on this tree that do not have a BYE; used for ReadV output.
        /// </summary>
        public virtual IEnumerable<EliminationBout> GetBoutsWithoutByes(bool bOnlyWithTimesAndStrips)
        {
            List<EliminationBout> bouts = (from b in m_bouts where !b.BottomBye && !b.TopBye select b).ToList();
            if (bOnlyWithTimesAndStrips)
                return (from b in bouts where b.StartTime != null && !string.IsNullOrEmpty(b.StripNum) select b).ToList();
            else
                return bouts;
        }


        /// <summary>
        /// Collects all team matches on this table that involve the given team
        /// </summary>
        /// <param name="t">Team to find matches for</param>
        /// <param name="matches">List of team matches for the team</param>
        public virtual void CollectMatchesForTeam(Team t, List<ITeamMatch> matches)
        {
            foreach (EliminationBout eb in m_bouts)
            {
                // A bout is checked against only one kind of team match, the first non-null in
                // this order.
                if (eb.TeamMatch != null) {
                    if (eb.TeamMatch.TeamLeft == t || eb.TeamMatch.TeamRight == t)
                        matches.Add(eb.TeamMatch);

                } else if (eb.MixedGenderTeamMatch != null) {
                    if (eb.MixedGenderTeamMatch.TeamLeft == t || eb.MixedGenderTeamMatch.TeamRight == t)
                        matches.Add(eb.MixedGenderTeamMatch);

                } else if (eb.SixWeaponTeamMatch != null) {
                    if (eb.SixWeaponTeamMatch.TeamLeft == t || eb.SixWeaponTeamMatch.TeamRight == t)
                        matches.Add(eb.SixWeaponTeamMatch);

                } else if (eb.VetTeamMatch != null) {
                    if (eb.VetTeamMatch.TeamLeft == t || eb.VetTeamMatch.TeamRight == t)
                        matches.Add(eb.VetTeamMatch);
                }
            }
        }


        /// <summary>
        /// Visit every bout, grabbing up referees that have bouts assigned.
        /// </summary>
        /// <param name="refList">List of referees that have at least one bout</param>
        public virtual void CollectUsedReferees(List<Referee> refList)
        {
            foreach (EliminationBout eb in m_bouts)
            {
                foreach (Referee r in eb.AllReferees)
                {
                    if (!refList.Contains(r))
                        refList.Add(r);
                }
            }
        }


        /// <summary>
        /// Visits bouts to check for refereeing signatures from specific referees.  Pass null as the referee for a list of
        /// bouts that are unsigned entirely.
        /// </summary>
        public virtual void CollectRefereedBouts(Referee r, bool bVideo, List<EliminationBout> bouts)
        {
            // A null referee gathers unsigned bouts. Team events use signature slots 1-3 for
            // referees and slot 4 for video; individual events use slot 1 for the referee and slot
            // 2 for video.
            if (r == null) {
                foreach (EliminationBout eb in m_bouts) {
                    if (eb.ParentRound.ParentEvent.Type == EventType.Team) {
                        // Team format
                        if (bVideo) {
                            if (eb.NoSignature4)
                                bouts.Add(eb);
                        } else {
                            if (eb.NoSignature1 || eb.NoSignature2 || eb.NoSignature3)
                                bouts.Add(eb);
                        }
                    } else {
                        // Individual format
                        if (bVideo) {
                            if (eb.NoSignature2)
                                bouts.Add(eb);
                        } else {
                            if (eb.NoSignature1)
                                bouts.Add(eb);
                        }
                    }
                }

            } else {
                foreach (EliminationBout eb in m_bouts) {
                    if (eb.ParentRound.ParentEvent.Type == EventType.Team) {
                        // Team format
                        if (bVideo) {
                            if (r == eb.Referee4) {
                                bouts.Add(eb);
                            }
                        } else {
                            if (r == eb.Referee1 || r == eb.Referee2 || r == eb.Referee3)
                                bouts.Add(eb);
                        }
                    } else {
                        // Individual format
                        if (bVideo) {
                            if (r == eb.Referee2)
                                bouts.Add(eb);
                        } else {
                            if (r == eb.Referee1)
                                bouts.Add(eb);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns true if this referee is assigned to at least one bout on the table
        /// </summary>
        public virtual bool IsRefInUse(Referee r)
        {
            return m_bouts.Any(b => b.IsRefInUse(r));
        }


        /// <summary>
        /// Returns a list of competitors that are currently in a bout on the table
        /// </summary>
        public virtual IEnumerable<Competitor> GetTableCompetitors()
        {
            List<Competitor> comps = new List<Competitor>();
            foreach (EliminationBout eb in m_bouts)
            {
                if (eb.Competitor1 != null)
                    comps.Add(eb.Competitor1);

                if (eb.Competitor2 != null)
                    comps.Add(eb.Competitor2);
            }
            return comps;
        }


        /// <summary>
        /// Returns a list of competitors that are winning bouts on the table, sorted by seed
        /// </summary>
        /// <param name="bIncludeByes">Include competitors with byes in the list</param>
        public virtual IEnumerable<Competitor> GetTableWinnersSeeded(bool bIncludeByes)
        {
            Round round = m_parentTree.ParentRound;
            var pairs = new List<CompSeedPair>();
            foreach (EliminationBout eb in m_bouts)
            {
                bool bBye;
                Competitor comp = eb.GetWinner(out bBye);
                if (comp != null) {
                    pairs.Add(new CompSeedPair(comp, round.GetSeed(comp)));
                } else if (bIncludeByes && bBye) {
                    // A bye winner has no competitor, so a null placeholder is ranked by the
                    // better (lower) of the two bout seeds.
                    int seed = Math.Min(eb.TopSeed.Value, eb.BottomSeed.Value);
                    pairs.Add(new CompSeedPair(null, new Seed(seed, false)));
                }
            }

            // OrderBy relies on Seed's default comparison to rank winners, with bye placeholders
            // mixed in by their seed.
            return pairs.OrderBy(p => p.Seed).Select(p => p.Competitor).ToList();
        }


        /// <summary>
        /// Returns a list of competitors that are winning bouts on the table, sorted by seed
        /// </summary>
        public virtual IEnumerable<Competitor> GetTableWinnersByInhSeed()
        {
            var pairs = new List<CompSeedPair>();
            foreach (EliminationBout eb in m_bouts) {
                // Every bout adds an entry keyed by its better inherent seed, even when the winner
                // is null. Nulls then keep their bracket position.
                Seed s = new Seed(Math.Min(eb.InherentSeedTop, eb.InherentSeedBottom));
                bool bBye;
                var winner = eb.GetWinner(out bBye);
                pairs.Add(new CompSeedPair(winner, s));
            }

            return pairs.OrderBy(p => p.Seed).Select(p => p.Competitor).ToList();
        }


        /// <summary>
        /// Returns a list of competitors that are losing bouts on the table, sorted by seed.
        /// </summary>
        /// <param name="bWDXAsByes">Prune competitors that have a BYE table to DNF from the list</param>
        /// <param name="bIncludeByes">Include competitors with byes in the list</param>
        /// <param name="bIncludeDoubleWDXLosers">Include both WDXed competitors in a double-WDX bout</param>
        public virtual IEnumerable<Competitor> GetTableLosersSeeded(bool bWDXAsByes, bool bIncludeByes, bool bIncludeDoubleWDXLosers)
        {
            Round round = m_parentTree.ParentRound;
            var pairs = new List<CompSeedPair>();
            foreach (EliminationBout eb in m_bouts)
            {
                // In a double WDX both competitors are listed as losers. An empty side is placed
                // at the worse seed for the top and the better seed for the bottom.
                if (eb.DoubleWDX && bIncludeDoubleWDXLosers) {
                    if (eb.Competitor1 != null) {
                        pairs.Add(new CompSeedPair(eb.Competitor1, round.GetSeed(eb.Competitor1)));
                    } else if (bIncludeByes) {
                        int seed = Math.Max(eb.TopSeed.Value, eb.BottomSeed.Value);
                        pairs.Add(new CompSeedPair(null, new Seed(seed, false)));
                    }

                    if (eb.Competitor2 != null) {
                        pairs.Add(new CompSeedPair(eb.Competitor2, round.GetSeed(eb.Competitor2)));
                    } else if (bIncludeByes) {
                        int seed = Math.Min(eb.TopSeed.Value, eb.BottomSeed.Value);
                        pairs.Add(new CompSeedPair(null, new Seed(seed, false)));
                    }

                } else {
                    bool bBye;
                    Competitor c = eb.GetLoser(bWDXAsByes, out bBye);
                    if (c != null) {
                        Seed seed = round.GetSeed(c);
                        // With bWDXAsByes, a withdrawn loser keeps its seed slot but is reported
                        // as null, like a bye.
                        if (bWDXAsByes && round.WDXComps.Contains(c))
                            c = null;
                        pairs.Add(new CompSeedPair(c, seed));

                    } else if (bIncludeByes && bBye) {
                        // A bye loser is a null placeholder at the worse (higher) of the two bout
                        // seeds.
                        int seed = Math.Max(eb.TopSeed.Value, eb.BottomSeed.Value);
                        pairs.Add(new CompSeedPair(null, new Seed(seed, false)));
                    }
                }
            }

            return pairs.OrderBy(p => p.Seed).Select(p => p.Competitor).ToList();
        }


        /// <summary>
        /// Have competitors c1 and c2 ever met on this Elimination Bracket?
        /// </summary>
        public virtual bool HaveCompetitorsMet(Competitor c1, Competitor c2)
        {
            foreach (var bout in m_bouts)
            {
                // Checks both orientations, since either competitor may be on top.
                if (bout.Competitor1 == c1 && bout.Competitor2 == c2)
                    return true;

                if (bout.Competitor1 == c2 && bout.Competitor2 == c1)
                    return true;
            }
            return false;
        }


        #region Helpers

        /// <summary>
        /// Floor of log2 of the table size, e.g. 16 gives 4, 24 gives 4, and 1 gives 0.
        /// </summary>
        private int ComputeSizeLog2()
        {
            int slog2 = 0, size = m_tableSize;
            while (size > 1)
            {
                size /= 2;
                slog2++;
            }
            return slog2;
        }

        /// <summary>
        /// Latest change across the table's own settings and every bout, so any bout edit marks the
        /// table as needing a save.
        /// </summary>
        public virtual DateTime LastChange
        {
            get {
                DateTime maxLast = m_lastChange;

                foreach (EliminationBout eb in m_bouts) {
                    DateTime edate = eb.LastChangeForSave;
                    if (edate > maxLast)
                        maxLast = edate;
                }

                return maxLast;
            }
        }
        #endregion


        #region Data

        private readonly EliminationTree m_parentTree;
        private readonly int m_tableNum;
        private readonly int m_tableSize;
        private readonly IList<EliminationBout> m_bouts;

        private int m_numParts;
        private MatchOrdering m_ordering;

        private int m_boutDelayMins;
        private DateTime? m_startTime;
        private string m_boutStrips;

        private int m_numPartsByBout;
        private bool m_bCycleByStrip;

        private int m_numPartsByPart;
        private bool m_bCascadeTo8;
        private string m_partStrips;

        private Guid m_guid = Guid.NewGuid();
        private DateTime m_lastChange = DateTime.UtcNow;

        #endregion
    }
}
