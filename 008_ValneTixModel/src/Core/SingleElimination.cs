/*
 * Runs a single-elimination round as one main tree, number 0, plus an optional fence-off for
 * third, number 1. InitializeTrees sizes the main tree to a power of two, populates it and may add
 * the fence-off, whose only bout takes the losers of the two table-of-four bouts through
 * LoserNextBout. Ranking queries scan the main tree's tables from the last one back to the first
 * and use the latest table whose bouts are all fenced. The referee report, referee assignment,
 * call-room and match-ordering queries place the fence-off next to the final. Adding or removing
 * the fence-off goes through the FenceOffForThird setter, which first checks the current state and
 * whether the round is editable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace ValneTix.Model.Core
{
    public class SingleElimination : EliminationBehavior
    {
        /// <summary>
        /// Tree numbers used by the tree properties and by fence-off removal: the main tree is 0
        /// and the fence-off is 1.
        /// </summary>
        private const int kMainTreeNum = 0;
        private const int kFenceOffTreeNum = 1;

        #region Constructors

        [UsedImplicitly]
        protected SingleElimination() { }

        public SingleElimination(EliminationRound parentRound)
            : base(parentRound) { }

        #endregion

        #region Properties

        public virtual EliminationTree SingleElimTree => ParentRound.GetTree(kMainTreeNum);

        public override EliminationTree FenceOffTree => ParentRound.GetTree(kFenceOffTreeNum);

        #endregion

        #region Override EliminationBehavior

        /// <summary>
        /// The final table is the last entry in the main tree's table list.
        /// </summary>
        public override TreeTable LastWinnerTable => SingleElimTree.Tables.Last();

        public override bool AdvancesSingleCompetitor   // ST, or last DE to 1
        {
            // Only a main tree that runs to one competitor advances a single competitor.
            get { return SingleElimTree.IsDeTo1; }
        }

        public override bool IsPartialAPF { get { return false; } }

        /// <summary>
        /// With fewer than two active competitors the responder is notified and the start is
        /// refused.
        /// </summary>
        public override bool ValidateStart(int numActive, IChangeRoundResponder resp)
        {
            if (numActive < 2)
            {
                resp.OnTooFewSingleElimCompetitors();
                return false;
            }

            return true;   // continue with start
        }

        /// <summary>
        /// The bracket is the smallest power of two, at least 2, that holds every active
        /// competitor: 13 competitors give 2, 4, 8, then 16.
        /// </summary>
        public override List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp)
        {
            // find the smallest power of 2 that holds all active competitors
            int minPower2 = 2;
            while (minPower2 < activeComps.Count)
                minPower2 *= 2;

            // Do BootLastRounds, if any
            int bootLastRounds = nrp.EndDETable;
            int apfTable1Index = 0;
            // Counts the halvings from the full bracket down to the ending table. For example,
            // minPower2 32 and EndDETable 8 give index 2. If EndDETable is not a power of two
            // reached by halving, the count stops at the first table not larger than EndDETable.
            for (int ts = minPower2; ts > bootLastRounds; ts /= 2)
                apfTable1Index++;


            // The "DE" tree is created with that bracket size and ending-table index, and the swap
            // log from populating it is passed back to the caller.
            List<ElimSwapLog> swapLog = ParentRound.AddTree("DE", minPower2, apfTable1Index)
                                                   .PopulateTree(activeComps, nrp.RandomizeStartSeed,
                                                                 nrp.RandomizeEndSeed);

            // The fence-off is added only when it is both available for this round and requested
            // by the round parameters.
            if (FenceOffForThirdAvailable && nrp.FenceOffForThird)
                AddFenceForThird();

            return swapLog;
        }

        /// <summary>
        /// Single elimination has no trees whose seeding waits on bout results.
        /// </summary>
        public override void SeedDependentTrees(EliminationBout bout) { }

        public override bool IsFinalTree(EliminationTree tree)
        {
            return tree.TreeNum == kMainTreeNum && tree.IsDeTo1;
        }

        /// <summary>
        /// Medal bouts are found by tree name: "DE" tables of size 4 or 2 (semifinals and final)
        /// and every fence-off bout. A table-of-8 bout returns false.
        /// </summary>
        public override bool IsMedalBout(EliminationBout bout)
        {
            if (bout.ParentTable.ParentTree.Name == "DE"
                 && bout.ParentTable.TableSize <= 4)
                return true;
            if (bout.ParentTable.ParentTree.Name == "FO") // Fence-off is for medals only
                return true;

            return false;
        }

        /// <summary>
        /// Trees are returned in their given order.
        /// </summary>
        public override IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees) => trees;

        public override IEnumerable<TreeTable> GetRefReportTables()
        {
            //   This override of base places the fence-off right before the final and keeps it
            //   from appearing at the end of the list.

            var rval = new List<TreeTable>();

            foreach (TreeTable tt in SingleElimTree.Tables)
            {
                // Inserting the fence-off just before the table of size 2 places it ahead of the
                // final; a main tree without a table of size 2 leaves the fence-off out of this
                // list.
                if (tt.TableSize == 2 && FenceOffTree != null)
                    rval.Add(FenceOffTree.Tables.First());

                rval.Add(tt);
            }
            return rval;
        }

        public override IEnumerable<TreeTable> GetTablesForMatchOrdering() => SingleElimTree.Tables;

        /// <summary>
        /// The chosen ordering is applied to tables of the same size in both the main tree and the
        /// fence-off tree.
        /// </summary>
        public override void SetMatchOrdering(TreeTable tt, MatchOrdering ordering)
        {
            SetOrderingInTable(SingleElimTree, tt.TableSize, ordering);
            SetOrderingInTable(FenceOffTree, tt.TableSize, ordering);
        }

        /// <summary>
        /// Tables above sizeLimit each become a set, and the scan stops at the first one whose
        /// competitors are not all known. When the tree runs to one competitor, tables of size 4
        /// and 2 are grouped separately below.
        /// </summary>
        public override List<TreeTableSet> GetRefAssignmentTableSets()
        {
            var rval = new List<TreeTableSet>();
            // Due to the complexity required for different pieces to appear in the correct order, suppress DE 8T if SEMIS or FINALS present
            int sizeLimit = SingleElimTree.IsDeTo1 ? 4 : 1;

            #region TableSets
            foreach (var tt in SingleElimTree.Tables)
            {
                if (tt.TableSize > sizeLimit)
                {
                    rval.Add(new TreeTableSet(tt));
                    if (!tt.AllCompetitorsKnown)
                        break; // goto User Selected Bouts
                }
            }

            if (SingleElimTree.IsDeTo1)
            {
                // The grouped sets are built only when no table of size 8 exists or all its
                // competitors are known. Without a fence-off the tables of size 4 and 2 form one
                // SemisAndFinal set; with a fence-off the table of size 4 stands alone and the
                // final is paired with the fence-off as GoldAndBronze. If there is no fence-off
                // and no table of size 4, the final alone forms a Gold set. Example: four
                // competitors with a fence-off yield SingleTable(4) followed by GoldAndBronze.
                var semis = SingleElimTree.GetTableOfSize(8);
                if (semis == null || semis.AllCompetitorsKnown)
                {
                    var final = SingleElimTree.GetTableOfSize(4);
                    var foTree = FenceOffTree;
                    var fo = foTree?.GetTableOfSize(2);

                    var fin = SingleElimTree.GetTableOfSize(2);

                    if (final != null && fo == null)
                        rval.Add(new TreeTableSet(final, fin, null,
                                                  TreeTableSet.TableSetType.SemisAndFinal));

                    if (final != null && fo != null)
                        rval.Add(new TreeTableSet(final, null, null,
                                                  TreeTableSet.TableSetType.SingleTable));

                    if (fo != null)
                        rval.Add(new TreeTableSet(null, fin, fo,
                                                  TreeTableSet.TableSetType.GoldAndBronze));
                    else if (final == null && fin != null)
                        rval.Add(new TreeTableSet(null, fin, null,
                                                  TreeTableSet.TableSetType.Gold));
                }

            }

            #endregion

            #region User Selected Bouts

            // User-selected bouts draw on the same tables above sizeLimit, plus the fence-off's
            // active bouts, and form one extra set only when any exist.
            var bouts = new List<EliminationBout>();
            foreach (var tt in SingleElimTree.Tables)
            {
                if (tt.TableSize > sizeLimit)
                {
                    bouts.AddRange(tt.GetActiveBouts(true));
                    bouts.AddRange(tt.GetBoutsWithOneCompetitor(true));
                }
            }
            if (FenceOffTree != null)
            {
                var fo = FenceOffTree.GetTableOfSize(2);
                bouts.AddRange(fo.GetActiveBouts(true));
            }
            if (bouts.Any())
                rval.Add(new TreeTableSet(bouts));

            #endregion

            return rval;
        }

        #endregion

        #region Queries

        #region Fence Off for Third

        /// <summary>
        /// Unavailable when the round has byes, when the main tree has no table of size 4, or when
        /// fewer than four competitors fenced this round.
        /// </summary>
        public override bool FenceOffForThirdAvailable
        {
            get
            {
                if (ParentRound.NumByes > 0)
                    return false;

                bool rval = true;
                //  Some settings aren't available depending on Number of competitors ...
                if (SingleElimTree.GetTableNumOfSize(4) == -1)
                    rval = false;
                if (ParentRound.FencedThisRound.Count() < 4)
                    rval = false;

                return rval;
            }
        }

        /// <summary>
        /// Unlike the repechage version, the starting size is not capped; it is halved down to 2,
        /// and sizes absent from the main tree are skipped.
        /// </summary>
        public override List<ITreeTable> GetCallRoomTables(int callRoomFrom)
        {
            var rval = new List<ITreeTable>();
            for (int tableSize = callRoomFrom; tableSize > 1; tableSize /= 2)
            {
                var tt = SingleElimTree.GetTableOfSize(tableSize);
                if (tt != null)
                    rval.Add(tt);
            }
            if (callRoomFrom > 2 && FenceOffTree != null)
                rval.Add(FenceOffTree.Tables.First());

            return rval;
        }

        public override bool FenceOffForThird
        {
            get => FenceOffTree != null;
            set
            {
                var foTree = FenceOffTree;
                if (value && foTree != null || !value && foTree == null)
                    return; // Already In the right state

                if (!ParentRound.IsEditable)
                    return;

                if (value)  // Add for Third Fence Off
                    AddFenceForThird();
                else
                    RemoveFenceForThird();
            }
        }

        /// <summary>
        /// The semifinal table is located by size 4 rather than by a fixed index. After the "FO"
        /// tree is added, the fence bout is read through FenceOffTree, and already decided losers
        /// are placed in the same way as in the repechage version: the first semifinal fills the
        /// first slot and the second semifinal the second.
        /// </summary>
        private void AddFenceForThird()
        {
            ParentRound.AddTree("FO", 2, 1);

            int sf1TableNum = SingleElimTree.GetTableNumOfSize(4);
            var sf1 = SingleElimTree.GetTableBout(sf1TableNum, 0);
            var sf2 = SingleElimTree.GetTableBout(sf1TableNum, 1);
            var fenceBout = FenceOffTree.GetTableBout(0, 0);

            sf1.LoserNextBout = fenceBout;
            sf2.LoserNextBout = fenceBout;

            var comp1 = sf1.GetLoser(true, out var rfW);
            if (rfW)
                fenceBout.SetBye(true);
            else if (comp1 != null)
                fenceBout.SetCompetitor(comp1, true);

            var comp2 = sf2.GetLoser(true, out rfW);
            if (rfW)
                fenceBout.SetBye(false);
            else if (comp2 != null)
                fenceBout.SetCompetitor(comp2, false);
        }

        /// <summary>
        /// Clears the fence bout's scores, detaches both semifinals from it and removes tree number
        /// 1; nothing happens when that tree or its bout is missing.
        /// </summary>
        private void RemoveFenceForThird()
        {
            var foTree = ParentRound.GetTree(kFenceOffTreeNum);
            if (foTree != null)
            {
                var eliminating = foTree.GetTableBout(0, 0);
                if (eliminating != null)
                {
                    eliminating.ClearScores();

                    int sf1TableNum = SingleElimTree.GetTableNumOfSize(4);
                    var sf1 = SingleElimTree.GetTableBout(sf1TableNum, 0);
                    var sf2 = SingleElimTree.GetTableBout(sf1TableNum, 1);
                    sf1.LoserNextBout = null;
                    sf2.LoserNextBout = null;

                    ParentRound.RemoveTree(kFenceOffTreeNum);
                }
            }
        }

        #endregion

        public override List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum) => null;

        public override List<ITreeTable> GetTablesInStripAssignmentOrder() => null;  // uses strips in new round logic

        /// <summary>
        /// Winners of the latest fully fenced table receive seeds counted from 1; if no table is
        /// fully fenced the result is empty.
        /// </summary>
        public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors()
        {
            var advValSort = new ValueSortedDictionary<Competitor, Seed>();

            TreeTable currTable = null;
            foreach (TreeTable tt in SingleElimTree.Tables.Reverse())
            {
                if (tt.AllBoutsFenced)
                {
                    currTable = tt;
                    break;
                }
            }
            if (currTable != null)
            {
                IEnumerable<Competitor> advancing = currTable.GetTableWinnersSeeded(false);
                AssignSeeds(1, advancing, advValSort);
            }

            return advValSort;
        }

        /// <summary>
        /// Each fully fenced table, scanned from the last one back, assigns its losers seeds
        /// starting at TableSize/2 + 1 minus its double-WDX count. Example: a table of 16 with no
        /// double WDX starts its losers at 9, and with one double WDX at 8.
        /// </summary>
        public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors()
        {
            var eliminatedSort = new ValueSortedDictionary<Competitor, Seed>();

            var tree = SingleElimTree;
            var foTree = FenceOffTree;

            bool seedsBeyond4Emptied = false; // used by 3T seed value adjustment to improve accuracy in wacky situations

            foreach (TreeTable tt in tree.Tables.Reverse())
            {
                if (tt.AllBoutsFenced)
                {
                    // While a fence-off exists and is not fully fenced, the table of four is
                    // skipped, so third and fourth place are ranked only once all four have
                    // finished.
                    if (tt.TableSize == 4 && foTree != null && !foTree.AllTreeBoutsFenced)
                        continue;  // Wait til all 4 finish to add eliminated.

                    var losers = tt.GetTableLosersSeeded(false, false, true);
                    // With a fence-off and two losers, a first loser listed in WDXComps is moved
                    // to second place in the order.
                    if (tt.TableSize == 4 && foTree != null && losers.Count() == 2 && ParentRound.WDXComps.Contains(losers.First()))
                        losers = losers.Reverse();

                    AssignSeeds(tt.TableSize/2 + 1 - tt.NumDoubleWDX, losers, eliminatedSort);
                    // A table of four that does not hold exactly four competitors sets the flag
                    // that blocks the third-place adjustment below.
                    if (tt.TableSize == 4)
                        seedsBeyond4Emptied = tt.GetTableCompetitors().Count() != 4;
                }
            }

            // The third-place adjustment runs only when the round has no byes and the table of
            // four was full, and it receives the fence-off tree.
            if (ParentRound.NumByes == 0 && !seedsBeyond4Emptied)
                Adjust3TSeeds(eliminatedSort, FenceOffTree);

            return eliminatedSort;
        }

        /// <summary>
        /// Winners of the latest fully fenced table are listed by rank from 1 in
        /// GetTableWinnersByInhSeed order; a null entry is paired with a seed equal to its rank,
        /// and each other competitor keeps its seed in the parent round. If no table is fully
        /// fenced the list is empty.
        /// </summary>
        public override IEnumerable<CompSeedPair> GetCompsExitingElimRound()  // single elim owns same round, so returns all competitors
        {
            var rval = new List<CompSeedPair>();

            TreeTable currTable = null;
            foreach (TreeTable tt in SingleElimTree.Tables.Reverse())
            {
                if (tt.AllBoutsFenced)
                {
                    currTable = tt;
                    break;
                }
            }

            if (currTable != null)
            {
                // Note by starting from the last table in the round, the ranks are automatically correct,
                // being the SE downseeding seems quite complicated and seemed straightforward this way.

                IEnumerable<Competitor> advancing = currTable.GetTableWinnersByInhSeed();

                int rank = 1;
                foreach (Competitor comp in advancing)
                {
                    if (comp == null)
                        rval.Add(new CompSeedPair(null, new Seed(rank)));
                    else
                        rval.Add(new CompSeedPair(comp, ParentRound.GetSeed(comp)));
                    ++rank;
                }
            }

            return rval;
        }

        #endregion

        #region Visitor

        /// <summary>
        /// Double dispatch: the visitor's single-elimination handler receives this behaviour and
        /// the forwarded arguments.
        /// </summary>
        public override object AcceptVisitor(IElimTypeVisitor visitor, params object[] args)
        {
            return visitor.VisitSingleElim(this, args);
        }

        #endregion
    }
}
