using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A direct elimination round: one or more elimination trees built from the seeding, with the
    /// format-specific rules (single elimination, repechage, all places fenced) delegated to an
    /// EliminationBehavior chosen from the elimination type.
    /// </summary>
    public class EliminationRound : Round
    {
        #region Construction

        [UsedImplicitly]
        protected EliminationRound()
        {
        }

        public EliminationRound(EliminationType type, FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds)
            : base(ev, roundNum, seeds, Guid.NewGuid())
        {
            m_elimType = type;
        }

        public EliminationRound(EliminationType type, FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds, Guid guid)
            : base(ev, roundNum, seeds, guid)
        {
            m_elimType = type;
        }

        #endregion

        #region Round overrides

        public override object AcceptVisitor(IRoundVisitor visitor, params object[] args)
        {
            return visitor.VisitEliminationRound(this, args);
        }

        /// <summary>
        /// The round ends the event when its trees fence down to one winner and nobody waits in a
        /// bye for a later round.
        /// </summary>
        public override bool IsLastRound => m_trees.Any() && m_numByes == 0 && Behavior.AdvancesSingleCompetitor;

        /// <summary>
        /// Until the trees are built at the start of the round there is nothing to fence.
        /// </summary>
        public override bool IsSetupMode => !m_trees.Any();

        public override bool CanBeFinished => m_trees.Any() && m_trees.All(t => t.AllTreeBoutsFenced);

        public override RoundType RoundType => RoundType.Elimination;

        public override EliminationType? ElimRoundType => m_elimType;

        public override bool HasScores => m_trees.Any(t => t.Tables.Any(tt => tt.AnyBoutsFenced));

        public override bool HasStrips => m_trees.Any(t => t.HasStrips);

        public override bool HasResultsSoFar => GenerateResultsSoFar().Any();

        public override bool IsRefInUse(Referee r)
        {
            return m_trees.Any(t => t.IsRefInUse(r));
        }

        public override IEnumerable<Referee> GetUsedReferees()
        {
            var res = new List<Referee>();
            foreach (EliminationTree t in m_trees)
                t.CollectUsedReferees(res);
            return res;
        }

        /// <summary>
        /// A bout against a bye is not fenced, so only bouts with a real opponent slot count.
        /// </summary>
        public override bool AnyBoutsFencedBy(Competitor c)
        {
            return AllBouts.Any(b => (b.Competitor1 == c && !b.BottomBye) || (b.Competitor2 == c && !b.TopBye));
        }

        public override IEnumerable<ITeamMatch> GetMatchesForTeam(Team t)
        {
            var res = new List<ITeamMatch>();
            foreach (EliminationTree tree in m_trees)
                tree.CollectMatchesForTeam(t, res);
            return res;
        }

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
        /// One entry per strip of a bout still to be fenced. AllDEBoutsOnStrip is set when every
        /// such bout of the round is on that one strip.
        /// </summary>
        public override IEnumerable<StripUse> GetStripUsage()
        {
            var res = new List<StripUse>();
            if (IsSetupMode || Finished)
                return res;

            List<EliminationBout> bouts = AllBouts.Where(b => !b.Completed && !string.IsNullOrEmpty(b.StripNum)).ToList();
            bool bOneStrip = bouts.Select(b => b.StripNum.ToUpper()).Distinct().Count() == 1;
            foreach (EliminationBout b in bouts)
            {
                var su = new StripUse();
                su.EventID = ParentEvent.ID;
                su.StripNum = b.StripNum;
                su.AtTime = b.StartTime;
                su.AllDEBoutsOnStrip = bOneStrip;
                res.Add(su);
            }

            return res;
        }

        /// <summary>
        /// The unfenced bouts of the tables the behaviour calls to the call room, from the table
        /// of CallRoomFrom on; empty when the round uses no call room.
        /// </summary>
        public override List<EliminationBout> GetCallRoomData()
        {
            var res = new List<EliminationBout>();
            if (m_callRoomFrom <= 0 || IsSetupMode)
                return res;

            foreach (TreeTable tt in Behavior.GetCallRoomTables(m_callRoomFrom).OfType<TreeTable>())
                res.AddRange(tt.GetActiveBouts(false));

            return res;
        }

        /// <summary>
        /// Each competitor still to fence a bout gets that bout's strip and time; the number is 0,
        /// which marks an elimination bout rather than a pool.
        /// </summary>
        public override Dictionary<Competitor, Tuple<string, DateTime?, int>> GetStripAssignments()
        {
            var res = new Dictionary<Competitor, Tuple<string, DateTime?, int>>();
            foreach (EliminationBout b in AllBouts.Where(b => !b.Completed))
            {
                if (b.Competitor1 != null)
                    res[b.Competitor1] = new Tuple<string, DateTime?, int>(b.StripNum, b.StartTime, 0);
                if (b.Competitor2 != null)
                    res[b.Competitor2] = new Tuple<string, DateTime?, int>(b.StripNum, b.StartTime, 0);
            }

            return res;
        }

        /// <summary>
        /// Referees out on printed bouts that are still to be fenced, with those bouts.
        /// </summary>
        public override IEnumerable<RefStripUseInfo> GetRefAssignments()
        {
            var res = new List<RefStripUseInfo>();
            if (IsSetupMode)
                return res;

            List<EliminationBout> bouts = RefereedOpenBouts.ToList();
            foreach (Referee r in bouts.SelectMany(b => b.AllReferees).Distinct().ToList())
                res.Add(new RefStripUseInfo(r, null, null, bouts.Where(b => b.IsRefInUse(r)).ToArray()));

            return res;
        }

        public override RefStripUseInfo GetRefCurrentUse(Referee r)
        {
            if (IsSetupMode || r == null || Finished)
                return null;

            EliminationBout[] bouts = RefereedOpenBouts.Where(b => b.IsRefInUse(r)).ToArray();
            return bouts.Any() ? new RefStripUseInfo(r, null, null, bouts) : null;
        }

        public override bool StartRound(NewRoundParams nrp, IEnumerable<Referee> prevRoundRefs, IChangeRoundResponder resp)
        {
            // Byes are the top of the seeding; they wait for the next round and do not fence here.
            m_numByes = nrp.NumByesToNextRound;
            List<Competitor> activeComps = FencedThisRound.ToList();

            if (!Behavior.ValidateStart(activeComps.Count, resp))
                return false;

            if (resp != null && !resp.OnSelectElimOptions(activeComps.Count, m_event, nrp))
                return false;

            // The score sheet must be known before the trees are built: it picks the bout type.
            m_ssType = nrp.ScoreSheet;
            m_videoFrom = nrp.VideoFrom;
            m_callRoomFrom = nrp.CallRoomFrom;
            m_randStartSeed = nrp.RandomizeStartSeed;
            m_randEndSeed = nrp.RandomizeEndSeed;
            m_holdUntil = nrp.DelayUntil;
            m_bEditable = true;

            List<ElimTieLog> ties = DrawTiedPlaces(activeComps);
            List<ElimSwapLog> swaps = Behavior.InitializeTrees(activeComps, nrp);
            foreach (ElimTieLog tl in ties)
                m_ties.Add(tl);
            foreach (ElimSwapLog sl in swaps)
                m_swaps.Add(sl);

            if (resp != null && (ties.Any() || swaps.Any()))
                resp.OnShowSwapsAndTies(m_event, nrp.RandomizeEndSeed > 0, swaps, ties);

            AddReferees(prevRoundRefs);

            m_startTime = DateTime.Now;
            RecordChange(true);
            return true;
        }

        /// <summary>
        /// Byes keep their seeds, those advancing and those eliminated here take the seeds the
        /// behaviour gives them, and those eliminated in earlier rounds keep their earlier seeds.
        /// </summary>
        public override IDictionary<Competitor, Seed> FinishRound(IChangeRoundResponder responder)
        {
            var newCompSeeds = new Dictionary<Competitor, Seed>();
            foreach (Competitor comp in m_event.GetActiveCompetitors(RoundNum, true).Take(m_numByes))
                newCompSeeds[comp] = GetSeed(comp);

            ValueSortedDictionary<Competitor, Seed> advancing = Behavior.GetAdvancingCompetitors();
            foreach (Competitor comp in advancing.Keys)
                newCompSeeds[comp] = advancing[comp];

            m_eliminatedComps.Clear();
            ValueSortedDictionary<Competitor, Seed> eliminated = Behavior.GetEliminatedCompetitors();
            foreach (Competitor comp in eliminated.Keys)
            {
                // Withdrawn competitors already leave the event through WDXComps.
                if (!WDXComps.Contains(comp))
                    m_eliminatedComps.Add(comp);
                newCompSeeds[comp] = eliminated[comp];
            }

            foreach (Competitor comp in m_event.GetEliminatedCompetitors(RoundNum, true))
                newCompSeeds[comp] = GetSeed(comp);

            m_endTime = DateTime.Now;
            m_bFinished = true;
            m_bEditable = false;
            RecordChange(true);

            return newCompSeeds;
        }

        public override void UnfinishRound()
        {
            m_bEditable = true;
            base.UnfinishRound();
        }

        public override void CleanupOnAbort()
        {
            IElimBoutRepository boutRepo = IoC.Resolve<IElimBoutRepository>();
            ITeamMatchRepository teamMatchRepo = IoC.Resolve<ITeamMatchRepository>();
            IMGTeamMatchRepository mgMatchRepo = IoC.Resolve<IMGTeamMatchRepository>();
            ISWTeamMatchRepository swMatchRepo = IoC.Resolve<ISWTeamMatchRepository>();
            IVetTeamMatchRepository vetMatchRepo = IoC.Resolve<IVetTeamMatchRepository>();
            IElimTreeRepository treeRepo = IoC.Resolve<IElimTreeRepository>();
            foreach (EliminationTree tree in m_trees)
            {
                foreach (EliminationBout eb in tree.Tables.SelectMany(tt => tt.Bouts))
                {
                    boutRepo.Remove(eb);
                    if (eb.TeamMatch != null)
                        teamMatchRepo.Remove(eb.TeamMatch);
                    if (eb.MixedGenderTeamMatch != null)
                        mgMatchRepo.Remove(eb.MixedGenderTeamMatch);
                    if (eb.SixWeaponTeamMatch != null)
                        swMatchRepo.Remove(eb.SixWeaponTeamMatch);
                    if (eb.VetTeamMatch != null)
                        vetMatchRepo.Remove(eb.VetTeamMatch);
                }
                treeRepo.Remove(tree);
            }
            IoC.Resolve<IElimRoundRepository>().Remove(this);
        }

        /// <summary>
        /// Adds the competitors eliminated so far in this round's trees to those eliminated before.
        /// </summary>
        protected override ValueSortedDictionary<Competitor, Seed> GenerateResultsSoFar()
        {
            ValueSortedDictionary<Competitor, Seed> ret = base.GenerateResultsSoFar();
            if (IsSetupMode)
                return ret;

            ValueSortedDictionary<Competitor, Seed> eliminated = Behavior.GetEliminatedCompetitors();
            foreach (Competitor c in eliminated.Keys)
            {
                if (!ret.ContainsKey(c))
                    ret.Add(c, eliminated[c]);
            }

            return ret;
        }

        public override DateTime LastChangeForSave
        {
            get
            {
                DateTime dt = base.LastChangeForSave;
                foreach (EliminationTree t in m_trees)
                {
                    if (t.LastChangeForSave > dt)
                        dt = t.LastChangeForSave;
                }

                return dt;
            }
        }

        #endregion

        #region Elimination properties

        /// <summary>
        /// Setting the type (as a file load does after construction) also replaces the behaviour.
        /// </summary>
        public virtual EliminationType ElimType
        {
            get { return m_elimType; }
            set
            {
                if (m_elimType != value)
                {
                    m_elimType = value;
                    m_behavior = null;
                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// The format rules for this round's type, built on first use.
        /// </summary>
        public virtual EliminationBehavior Behavior
        {
            get
            {
                if (m_behavior == null)
                {
                    switch (m_elimType)
                    {
                        case EliminationType.Rep16:
                            m_behavior = new Repechage16(this);
                            break;
                        case EliminationType.Rep32:
                            m_behavior = new Repechage32(this);
                            break;
                        case EliminationType.Rep64:
                            m_behavior = new Repechage64(this);
                            break;
                        case EliminationType.APF16:
                            m_behavior = new AllPlacesFenced16(this);
                            break;
                        case EliminationType.APF8:
                            m_behavior = new AllPlacesFenced8(this);
                            break;
                        default:
                            m_behavior = new SingleElimination(this);
                            break;
                    }
                }

                return m_behavior;
            }
        }

        /// <summary>
        /// False once the round is finished (read-only), true again when it is unfinished.
        /// </summary>
        public virtual bool IsEditable => m_bEditable;

        /// <summary>
        /// The maximum score for any bout in the round, as its score sheet allows.
        /// </summary>
        public virtual int MaxBoutScore
        {
            get
            {
                if (m_ssType == ScoreSheetType.FifteenTouch)
                    return 15;
                else if (m_ssType == ScoreSheetType.TenTouch)
                    return 10;
                else if (m_ssType == ScoreSheetType.TwelveTouch)
                    return 12;
                else if (m_ssType == ScoreSheetType.EightTouch)
                    return 8;
                else if (m_ssType == ScoreSheetType.SixTouch)
                    return 6;
                else if (m_ssType == ScoreSheetType.Best2Of3)
                    return 5;
                else
                    return 45;
            }
        }

        public virtual ScoreSheetType ScoreSheet
        {
            get { return m_ssType; }
            set
            {
                if (m_ssType != value)
                {
                    m_ssType = value;
                    RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Table size from which bouts have video refereeing; 0 for none.
        /// </summary>
        public virtual int VideoFrom
        {
            get { return m_videoFrom; }
            set
            {
                if (m_videoFrom != value)
                {
                    m_videoFrom = value;
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Table size from which competitors are called to the call room; 0 for none.
        /// </summary>
        public virtual int CallRoomFrom
        {
            get { return m_callRoomFrom; }
            set
            {
                if (m_callRoomFrom != value)
                {
                    m_callRoomFrom = value;
                    RecordChange(false);
                }
            }
        }

        /// <summary>
        /// Where in the trees each withdrawn competitor withdrew.
        /// </summary>
        public virtual IDictionary<Competitor, ElimWithdrawInfo> WithdrawInfo => m_withdrawInfo;

        public virtual IEnumerable<ElimTieLog> Ties => m_ties;

        public virtual IEnumerable<ElimSwapLog> Swaps => m_swaps;

        public virtual IList<ElimRefDrawAction> RefDrawActions => m_refDrawActions;

        /// <summary>
        /// Counts changes to the set of trees, so viewers know to rebuild the tableau.
        /// </summary>
        public virtual int TreeVersion => m_treeVersion;

        /// <summary>
        /// With byes into the next round under USFA, the winner of a bye-against-bye or double WDX
        /// bout is shown by its seed less the byes, matching the next round's seeding.
        /// </summary>
        public virtual bool NeedSpecialSeedingAfterDoubleBye =>
            m_numByes > 0 && ParentEvent.Authority.Abbreviation == "USFA";

        #endregion

        #region Trees

        public virtual IEnumerable<EliminationTree> Trees => m_trees;

        public virtual IEnumerable<EliminationTree> OrderedTrees => Behavior.GetOrderedTrees(m_trees);

        /// <summary>
        /// Adds a new tree, numbered after those there, with its tables and bout links built.
        /// </summary>
        public virtual EliminationTree AddTree(string name, int treeSize, int numTables)
        {
            var tree = new EliminationTree(this, m_trees.Count, name, treeSize, numTables, Guid.NewGuid(), false);
            m_trees.Add(tree);
            m_treeVersion++;
            RecordChange(true);
            return tree;
        }

        public virtual EliminationTree GetTree(int treeNum)
        {
            return m_trees.FirstOrDefault(t => t.TreeNum == treeNum);
        }

        public virtual void RemoveTree(int treeNum)
        {
            EliminationTree tree = GetTree(treeNum);
            if (tree != null)
            {
                m_trees.Remove(tree);
                m_treeVersion++;
                RecordChange(true);
            }
        }

        public virtual EliminationBout GetBoutByQuickID(int qid)
        {
            return AllBouts.FirstOrDefault(b => b.QuickID == qid);
        }

        public virtual IEnumerable<EliminationBout> GetActiveBouts(bool bCurTableOnly)
        {
            return m_trees.SelectMany(t => t.GetActiveBouts(bCurTableOnly)).ToList();
        }

        public virtual IEnumerable<TreeTable> GetTablesForMatchOrdering()
        {
            return Behavior.GetTablesForMatchOrdering();
        }

        public virtual IEnumerable<TreeTable> GetTablesOfSize(int size)
        {
            return Behavior.GetTablesOfSize(size);
        }

        public virtual List<TreeTableSet> GetRefAssignmentTableSets()
        {
            return Behavior.GetRefAssignmentTableSets();
        }

        #endregion

        #region Bouts: scores and withdrawals

        /// <summary>
        /// Sets a bout's scores through the behaviour, which advances winner and loser and reseeds
        /// dependent trees.
        /// </summary>
        public virtual bool SetBoutScores(EliminationBout bout, BoutScore bs1, BoutScore bs2,
            IChangeElimBoutScoreResponder resp, ElimBoutChangeTracker ebcTracker)
        {
            return Behavior.SetBoutScores(bout, bs1, bs2, resp, ebcTracker);
        }

        public virtual bool ClearScore(EliminationBout bout, IChangeElimBoutScoreResponder resp)
        {
            return Behavior.ClearBoutScores(bout, resp);
        }

        /// <summary>
        /// Withdraws the top and/or bottom competitor at this bout. A lone withdrawal gives the
        /// bout to the opponent, keeping the scores reached; two make it a double WDX, which sends
        /// byes on. The waiver marks the withdrawal as a forfeit.
        /// </summary>
        public virtual void SetBoutWDX(EliminationBout bout, WDXReason? topReason, WDXReason? botReason,
            bool? waiverTop = null, bool? waiverBot = null)
        {
            Competitor top = bout.Competitor1;
            Competitor bot = bout.Competitor2;
            if (topReason != null && top != null)
                RecordBoutWDX(bout, top, topReason.Value, waiverTop);
            if (botReason != null && bot != null)
                RecordBoutWDX(bout, bot, botReason.Value, waiverBot);

            // The withdrawals are recorded first, so the withdrawn loser is passed on as a bye.
            if (topReason != null && botReason != null)
            {
                bout.DoubleWDX = true;
                Behavior.SetBoutScores(bout, null, null, null, null);
            }
            else if (topReason != null || botReason != null)
            {
                bool bTopWins = botReason != null;
                var winScore = new BoutScore(Math.Max((bTopWins ? bout.Score1 : bout.Score2).Score, 0), true);
                var loseScore = new BoutScore(Math.Max((bTopWins ? bout.Score2 : bout.Score1).Score, 0), false);
                Behavior.SetBoutScores(bout, bTopWins ? winScore : loseScore, bTopWins ? loseScore : winScore, null, null);
            }

            RecordChange(true);
        }

        /// <summary>
        /// The reason c withdrew at this very bout, or null.
        /// </summary>
        public virtual WDXReason? IsWDXInBout(EliminationBout bout, Competitor c)
        {
            if (c == null || !m_withdrawInfo.TryGetValue(c, out ElimWithdrawInfo info))
                return null;

            if (info.TreeNum == bout.ParentTable.ParentTree.TreeNum && info.TableNum == bout.ParentTable.TableNum
                && info.BoutNum == bout.BoutIndex)
                return info.Reason;

            return null;
        }

        /// <summary>
        /// Whether c withdrew at this bout or at one the winner or loser of this bout goes on to.
        /// </summary>
        public virtual bool IsWDXInThisOrLaterBout(EliminationBout bout, Competitor c)
        {
            if (c == null || !m_withdrawInfo.TryGetValue(c, out ElimWithdrawInfo info))
                return false;

            EliminationTree tree = GetTree(info.TreeNum);
            EliminationBout wdxBout = tree?.GetTableBout(info.TableNum, info.BoutNum);
            return wdxBout != null && LeadsTo(bout, wdxBout, new HashSet<EliminationBout>());
        }

        public override void UnwithdrawCompetitor(Competitor c)
        {
            if (c != null)
                m_withdrawInfo.Remove(c);
            base.UnwithdrawCompetitor(c);
        }

        /// <summary>
        /// Competitors of the first table of the first tree who have fenced nothing yet.
        /// </summary>
        public virtual IEnumerable<Competitor> GetSwappableCompetitors()
        {
            if (IsSetupMode)
                return new List<Competitor>();

            return m_trees.First().Tables.First().GetTableCompetitors()
                .Where(c => !WDXComps.Contains(c) && !AllBouts.Any(b => (b.Competitor1 == c || b.Competitor2 == c)
                                                        && !b.TopBye && !b.BottomBye && b.GetWinner(out bool _) != null))
                .ToList();
        }

        /// <summary>
        /// Swaps two competitors' places in the first table, and their seeds, and logs the swap.
        /// </summary>
        public virtual void SwapCompetitors(Competitor c1, Competitor c2)
        {
            if (c1 == c2)
                return;

            Seed s1 = GetSeed(c1);
            Seed s2 = GetSeed(c2);
            m_swaps.Add(new ElimSwapLog(this, c1, s1.Value, c2, s2.Value));
            m_compSeeds[c1] = s2;
            m_compSeeds[c2] = s1;
            SeedingLastChange = DateTime.UtcNow;

            m_trees.First().Tables.First().SwapCompetitors(c1, c2);
            RecordChange(true);
        }

        /// <summary>
        /// For trying out a tableau: fences the ready bouts with random scores, either those of
        /// each tree's current table once, or on until no bout is left to fence.
        /// </summary>
        public virtual void FillWithRandomScores(bool bCurTableOnly)
        {
            int maxScore = MaxBoutScore;
            List<EliminationBout> bouts;
            do
            {
                bouts = GetActiveBouts(bCurTableOnly).ToList();
                foreach (EliminationBout b in bouts)
                {
                    var win = new BoutScore(maxScore, true);
                    var lose = new BoutScore(RandomNumber.Next(maxScore), false);
                    if (RandomNumber.Next(2) == 0)
                        Behavior.SetBoutScores(b, win, lose, null, null);
                    else
                        Behavior.SetBoutScores(b, lose, win, null, null);
                }
            } while (!bCurTableOnly && bouts.Any());
        }

        #endregion

        #region Helpers

        private IEnumerable<EliminationBout> AllBouts => m_trees.SelectMany(t => t.Tables).SelectMany(tt => tt.Bouts);

        private IEnumerable<EliminationBout> RefereedOpenBouts =>
            AllBouts.Where(b => b.IsPrinted && !b.Completed && b.Competitor1 != null && b.Competitor2 != null);

        private void RecordBoutWDX(EliminationBout bout, Competitor c, WDXReason reason, bool? waiver)
        {
            m_withdrawInfo[c] = new ElimWithdrawInfo(bout.ParentTable.ParentTree.TreeNum, bout.ParentTable.TableNum,
                bout.BoutIndex, reason, waiver ?? false);
            WithdrawCompetitor(c, reason);
        }

        private static bool LeadsTo(EliminationBout from, EliminationBout target, HashSet<EliminationBout> visited)
        {
            if (from == null || !visited.Add(from))
                return false;
            if (from == target)
                return true;
            return LeadsTo(from.WinnerNextBout, target, visited) || LeadsTo(from.LoserNextBout, target, visited);
        }

        /// <summary>
        /// Competitors on the same seed are placed in the tableau by lot; each one is logged with
        /// its seed and the place drawn.
        /// </summary>
        private List<ElimTieLog> DrawTiedPlaces(List<Competitor> comps)
        {
            var ties = new List<ElimTieLog>();
            int idx = 0;
            while (idx < comps.Count)
            {
                int seedVal = GetSeed(comps[idx]).Value;
                int count = 1;
                while (idx + count < comps.Count && GetSeed(comps[idx + count]).Value == seedVal)
                    ++count;

                if (count > 1)
                {
                    CompetitorListUtil.RandomizeRange(comps, idx, count);
                    for (int i = idx; i < idx + count; ++i)
                        ties.Add(new ElimTieLog(this, comps[i], seedVal, m_numByes + i + 1));
                }
                idx += count;
            }

            return ties;
        }

        #endregion

        #region Member variables

        private EliminationType m_elimType;
        private EliminationBehavior m_behavior;
        private bool m_bEditable = true;
        private ScoreSheetType m_ssType;
        private int m_videoFrom;
        private int m_callRoomFrom;
        private int m_treeVersion;
        private IDictionary<Competitor, ElimWithdrawInfo> m_withdrawInfo = new Dictionary<Competitor, ElimWithdrawInfo>();
        private ISet<ElimTieLog> m_ties = new HashSet<ElimTieLog>();
        private ISet<ElimSwapLog> m_swaps = new HashSet<ElimSwapLog>();
        private IList<EliminationTree> m_trees = new List<EliminationTree>();
        private IList<ElimRefDrawAction> m_refDrawActions = new List<ElimRefDrawAction>();

        #endregion
    }
}
