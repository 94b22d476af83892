/*
 * Builds and runs a repechage elimination of 32 as five linked subtrees (ABC, D, EF, G and HIJ)
 * plus an optional fence-off for third, all held by the parent round at fixed indexes.
 * InitializeTrees creates the trees, routes the 16 losers of the ABC table of 32 into D, and
 * populates only ABC. SeedDependentTrees fills the rest once the tables that feed them are fully
 * fenced: EF takes losers of the ABC table of 16 and winners of D, G takes losers of the ABC table
 * of 8 and winners of EF, and HIJ takes winners of the ABC table of 8 and of G. Clearing or
 * changing a score can first ask the responder to confirm, and then empties the trees downstream
 * of the changed bout. GetEliminatedCompetitors walks the tables in the same flow order to number
 * eliminated competitors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// The tree index constants below must match the order of the AddTree calls in InitializeTrees,
    /// because every tree getter looks its tree up by index.
    /// </summary>
    public class Repechage32 : RepechageBase
    {
        /// <summary>
        /// API persistent ctor
        /// </summary>
        [UsedImplicitly]
        protected Repechage32()
        {
        }

        /// <summary>
        /// This constructor adds no trees itself; InitializeTrees adds them to the parent round
        /// when the round starts.
        /// </summary>
        public Repechage32(EliminationRound parentRound)
            : base(parentRound)
        {
        }

        #region ModelObjects
        // tree tables
        private const int kTreeNumABC = 0;
        /// <summary>
        /// Indexes 0 to 4 are the positions at which InitializeTrees adds ABC, D, EF, G and HIJ, so
        /// reordering those calls breaks every getter.
        /// </summary>
        public const int kTreeNumD = 1;
        private const int kTreeNumEF = 2;
        private const int kTreeNumG = 3;
        private const int kTreeNumHIJ = 4;
        /// <summary>
        /// The fence-off tree follows the five subtrees, and the code here checks FenceOffTree for
        /// null, since a fence-off for third is added only on request.
        /// </summary>
        private const int kFenceOffTreeNum = 5;

        /// <summary>
        /// Each getter calls ParentRound.GetTree with its fixed index on every access rather than
        /// keeping a reference, so it always reflects the round's current trees.
        /// </summary>
        public virtual EliminationTree TreeABC
        {
            get { return ParentRound.GetTree(kTreeNumABC); }
        }

        public virtual EliminationTree TreeD
        {
            get { return ParentRound.GetTree(kTreeNumD); }
        }

        public virtual EliminationTree TreeEF
        {
            get { return ParentRound.GetTree(kTreeNumEF); }
        }

        public virtual EliminationTree TreeG
        {
            get { return ParentRound.GetTree(kTreeNumG); }
        }

        public virtual EliminationTree TreeHIJ
        {
            get { return ParentRound.GetTree(kTreeNumHIJ); }
        }

        /// <summary>
        /// The last eight are fenced in HIJ, in its tables of 8, 4 and 2.
        /// </summary>
        public override EliminationTree Final8Tree
        {
            get { return TreeHIJ; }
        }

        public override EliminationTree FenceOffTree
        {
            get { return ParentRound.GetTree(kFenceOffTreeNum); }
        }

        /// <summary>
        /// HIJ's last table is its table of 2, the final.
        /// </summary>
        public override TreeTable LastWinnerTable
        {
            get { return TreeHIJ.Tables.Last(); }
        }

        public override bool IsPartialAPF
        {
            get { return false; }
        }
        #endregion

        #region Template Methods

        public override bool ValidateStart(int numActive, IChangeRoundResponder resp)
        {
            // Nine active competitors is the least accepted; at eight or fewer the responder is
            // told and the start is refused.
            if (numActive <= 8)
            {
                resp.OnTooFewRepCompetitors();
                return false;
            }

            return true;
        }

        public override List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp)
        {
            // rep of 32 consists of five subtrees: ABC, D, EF, G, HIJ
            int numCompetitors = activeComps.Count;

            // figure out how big the ABC subtree is
            int ABCnum = 8;
            // Doubles from 8 until the table holds everyone, and at least up to 32. For example,
            // 20 competitors give ABCnum 32 and ABCsize 3, and 50 give 64 and 4. ABCsize is the
            // number of tables in ABC, and its last table is always the table of 8.
            int ABCsize = 1;
            while (ABCnum < numCompetitors || ABCsize < 3)
            {
                ABCnum *= 2;
                ABCsize++;
            }
            // ABCsize corresponds to the size of the table containing any 3rd-place
            // finishers.  (in math terms)
            // In this case, the table of 8s is size 1
            // table of 16s is size 2, and so forth.
            // "table size 3" is counting of 8s, 16s, and 32s.
            int powerOf8 = ABCsize - 3;

            String[] subtreeNames = { "ABC", "D", "EF", "G", "HIJ" };
            // Per-subtree table counts: D is one table of 16 (8 bouts), EF has tables of 16 and 8,
            // G one table of 8, and HIJ tables of 8, 4 and 2.
            int[] subtreeSizes = { ABCsize, 1, 2, 1, 3 };
            EliminationTree ABCtree = ParentRound.AddTree(subtreeNames[kTreeNumABC], ABCnum, subtreeSizes[kTreeNumABC]);
            EliminationTree Dtree = ParentRound.AddTree(subtreeNames[kTreeNumD], 16, subtreeSizes[kTreeNumD]);
            EliminationTree EFtree = ParentRound.AddTree(subtreeNames[kTreeNumEF], 16, subtreeSizes[kTreeNumEF]);
            EliminationTree Gtree = ParentRound.AddTree(subtreeNames[kTreeNumG], 8, subtreeSizes[kTreeNumG]);
            EliminationTree HIJtree = ParentRound.AddTree(subtreeNames[kTreeNumHIJ], 8, subtreeSizes[kTreeNumHIJ]);
            
            // now point ABC->D
            for (int r = 0; r < 16; r++)
                ABCtree.GetTableBout(powerOf8, r).LoserNextBout = Dtree.GetTableBout(0, r/2);

            // Index powerOf8 is ABC's table of 32; with ABCnum 64, powerOf8 is 1 and table 0 is
            // the 64. Its 16 bouts send their losers in pairs to D's 8 bouts, so ABC bouts 6 and 7
            // both feed D bout 3. Only ABC is populated now; the seeding methods fill the other
            // trees later.
            List<ElimSwapLog> swapLogs = ABCtree.PopulateTree(activeComps, nrp.RandomizeStartSeed, nrp.RandomizeEndSeed);

            // The fence-off is added only when this type allows it and the new-round parameters
            // ask for it; otherwise no fence-off tree is added here.
            if (FenceOffForThirdAvailable && nrp.FenceOffForThird)
                AddFenceForThird(HIJtree);

            return swapLogs;
        }

        public override bool IsFinalTree(EliminationTree tree)
        {
            // Matches by name, so the name given to AddTree in InitializeTrees must stay "HIJ".
            return tree.Name == "HIJ";
        }

        public override bool IsMedalBout(EliminationBout bout)
        {
            // The HIJ semifinals and final (tables of 4 and 2) count as medal bouts, as does every
            // bout in the fence-off tree.
            if (bout.ParentTable.ParentTree.Name == "HIJ" && bout.ParentTable.TableSize <= 4)
                return true;

            // consider it a medal bout if it's the medal bout >= 3rd place
            if (bout.ParentTable.ParentTree == FenceOffTree)
                return true;

            return false;
        }

        public override IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees)
        {
            return trees;
        }

        public override IEnumerable<TreeTable> GetRefReportTables()
        {
            // Every table of every tree, in the round's tree order, including the fence-off tree
            // when there is one.
            var retList = new List<TreeTable>();

            foreach (var t in ParentRound.Trees)
            {
                foreach (var tt in t.Tables)
                {
                    retList.Add(tt);
                }
            }

            return retList;
        }

        public override IEnumerable<TreeTable> GetTablesForMatchOrdering()
        {
            // The order follows the flow of competitors: ABC tables of 16 and up, then D, which
            // takes the losers of the ABC table of 32, ahead of ABC's table of 8, then EF, G, HIJ
            // and the fence-off.
            var ret = new List<TreeTable>();

            foreach (var tt in TreeABC.Tables)
            {
                if (tt.TableSize >= 16)
                    ret.Add(tt);
            }

            ret.Add(TreeD.Tables.First());     // any size 16

            ret.Add(TreeABC.GetTableOfSize(8));

            ret.AddRange(TreeEF.Tables);
            ret.AddRange(TreeG.Tables);
            ret.AddRange(TreeHIJ.Tables);

            if (FenceOffTree != null)
                ret.Add(FenceOffTree.Tables.First());

            return ret;
        }

        public override void SetMatchOrdering(TreeTable tt, MatchOrdering ordering)
        {
            // Ordering is set by tree and table size, not on the table object passed in.
            SetOrderingInTable(tt.ParentTree, tt.TableSize, ordering);
        }

        public override List<TreeTableSet> GetRefAssignmentTableSets()
        {
            // Each table gets its own set except the HIJ tables of 4 and 2, which are grouped
            // further down.
            var ret = new List<TreeTableSet>();

            foreach (EliminationTree tree in ParentRound.Trees)
            {
                foreach (TreeTable tt in tree.Tables)
                {
                    if (tree != TreeHIJ)
                        ret.Add(new TreeTableSet(tt));
                    else if (tt.TableSize > 4)
                        ret.Add(new TreeTableSet(tt));
                }
            }

            // special consideration here for fenceoff of 3rd place finish -- need to carry SS
            // forward from semifinals at least.
            TreeTable HIJTableOf4 = TreeHIJ.GetTableOfSize(4);
            // Until every semifinalist is known, the HIJ tables of 4 and 2 appear in no set at
            // all.
            if (HIJTableOf4.AllCompetitorsKnown)
            {
                TreeTable HIJtableOf2 = TreeHIJ.GetTableOfSize(2);
                // The fence-off table is null when no fence-off tree was created.
                TreeTable TreeFenceOffBird = FenceOffTree?.Tables.First();
                ret.Add(new TreeTableSet(HIJTableOf4, HIJtableOf2, TreeFenceOffBird,
                    TreeTableSet.TableSetType.SemisAndFinal));
            }

            AddUserSelectedBoutsTableSet(ret);

            return ret;
        }

        public override List<ITreeTable> GetTablesInStripAssignmentOrder()
        {
            // Only use the base implementation
            return null;
        }

        /// <summary>
        /// Finds which later subtrees already have fenced bouts that clearing this bout would
        /// discard, and asks the responder to confirm with a code for that case.
        /// </summary>
        protected override bool OnPreClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
        {
            EliminationTree parentTree = bout.ParentTable.ParentTree;
            // A bout in G goes straight to the base check.
            if (parentTree == TreeG)
                return base.OnPreClearBoutScores(bout, responder);

            bool clearHIJ = false;
            bool clearEF = false;
            bool clearG = false;

            // powerOf8 is recomputed from ABC's table count. ABC tables below index powerOf8 + 2
            // are the tables of 16 and larger, and index powerOf8 + 2 is the table of 8; with ABC
            // of 32 that means indexes 0 and 1 versus 2.
            int powerOf8 = TreeABC.Tables.Count() - 3;

            if (parentTree == TreeABC && bout.ParentTable.TableNum < powerOf8 + 2 && TreeEF.AnyTableBoutsFenced(0))
                clearEF = true;
            if (parentTree == TreeD && TreeEF.AnyTableBoutsFenced(0))
                clearEF = true;
            // G needs clearing together with EF only when EF needs clearing and G has already
            // started.
            if (clearEF && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeABC && bout.ParentTable.TableNum == powerOf8 + 2 && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeEF && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeG && TreeHIJ.AnyTableBoutsFenced(0))
                clearHIJ = true;

            // Codes passed to the responder are 1 for EF and G, 2 for EF only, 3 for G only and 4
            // for HIJ. The first matching case wins, so EF plus G reports 1, not 2.
            int rep32ClearOption = 0;
            if (clearEF && clearG)
                rep32ClearOption = 1;
            else if (clearEF)
                rep32ClearOption = 2;
            else if (clearG)
                rep32ClearOption = 3;
            else if (clearHIJ)
                rep32ClearOption = 4;

            // When nothing later has been fenced, or there is no responder to ask, the base
            // decides.
            if (rep32ClearOption == 0 || responder == null)
                return base.OnPreClearBoutScores(bout, responder);

            return responder.OnConfirmClearRep32(rep32ClearOption);
        }

        public override bool ClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
        {
            if (!base.ClearBoutScores(bout, responder))
                return false;

            // Each block below clears the trees that the bout's tree feeds, directly or through
            // later trees. Every block tests a different tree or table, so at most one of them
            // runs.
            EliminationTree parentTree = bout.ParentTable.ParentTree;

            int powerOf8 = TreeABC.Tables.Count() - 3; 
            
            // tree ABC table index 0 (or 1) and tree D table index 0
            if (parentTree == TreeABC && bout.ParentTable.TableNum < powerOf8 + 2)
            {
                TreeEF.ClearTreeTableBouts(0);	TreeEF.ClearTreeTableBouts(1);
				TreeG.ClearTreeTableBouts(0);
                TreeHIJ.ClearTreeTableBouts(0);
                if (FenceOffTree != null)
                    FenceOffTree.ClearAllBouts();
            }

            if (parentTree == TreeD)
            {
                TreeEF.ClearTreeTableBouts(0); TreeEF.ClearTreeTableBouts(1);
                TreeG.ClearTreeTableBouts(0);
                TreeHIJ.ClearTreeTableBouts(0);
                if (FenceOffTree != null)
                    FenceOffTree.ClearAllBouts();
            }

            // tree ABC table index 2
            if (parentTree == TreeABC && bout.ParentTable.TableNum == powerOf8 + 2)
            {
				TreeG.ClearTreeTableBouts(0);
                TreeHIJ.ClearTreeTableBouts(0);
                if (FenceOffTree != null)
                    FenceOffTree.ClearAllBouts();
            }

            // tree EF table index 0
            if (parentTree == TreeEF)
            {
                TreeG.ClearTreeTableBouts(0);
                TreeHIJ.ClearTreeTableBouts(0);
                if (FenceOffTree != null)
                    FenceOffTree.ClearAllBouts();
            }

            // tree G table index 0
            if (parentTree == TreeG)
            {
                TreeHIJ.ClearTreeTableBouts(0);
                if (FenceOffTree != null)
                    FenceOffTree.ClearAllBouts();
            }

            return true;
        }

        protected override bool DoPreSetBoutScoresConfirmation(EliminationBout bout, 
            BoutScore bs1, IChangeElimBoutScoreResponder responder)
        {
            // if no responder, nothing to do here
            if (responder == null)
                return true;

            // Confirmation is asked only when the new score gives a different winner in a bout
            // outside HIJ and the fence-off while later trees already have fenced bouts.
            EliminationTree parentTree = bout.ParentTable.ParentTree;
            int powerOf8 = TreeABC.Tables.Count() - 3;

            // no confirmation needed on changing HIJ scores
            if (parentTree == TreeHIJ || FenceOffTree != null && parentTree == FenceOffTree)
                return true;

            // winner either left or right - don't worry about value @ this point
            Competitor winner;
            // A true Victory flag on bs1 makes competitor 1 the new winner; otherwise competitor 2
            // wins.
            if (bs1.Victory)
                winner = bout.Competitor1;
            else
                winner = bout.Competitor2;

            bool boutHadWinner;
            // When the winner stays the same, the same competitor advances and nothing downstream
            // is affected.
            if (bout.GetWinner(out boutHadWinner) == winner)
                return true;

            bool clearHIJ = false;
            bool clearEF = false;
            bool clearG = false;

            if (parentTree == TreeABC && bout.ParentTable.TableNum < powerOf8 + 2 && TreeEF.AnyTableBoutsFenced(0))
                clearEF = true;
            if (parentTree == TreeD && TreeEF.AnyTableBoutsFenced(0))
                clearEF = true;
            if (clearEF && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeABC && bout.ParentTable.TableNum == powerOf8 + 2 && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeEF && TreeG.AnyTableBoutsFenced(0))
                clearG = true;
            if (parentTree == TreeG && TreeHIJ.AnyTableBoutsFenced(0))
                clearHIJ = true;

            // Same codes as in OnPreClearBoutScores.
            int rep32ClearOption = 0;
            if (clearEF && clearG)
                rep32ClearOption = 1;
            else if (clearEF)
                rep32ClearOption = 2;
            else if (clearG)
                rep32ClearOption = 3;
            else if (clearHIJ)
                rep32ClearOption = 4;
            else
                return true;

            return responder.OnConfirmSetRep32(rep32ClearOption);
        }

        public override void SeedDependentTrees(EliminationBout bout)
        {
            EliminationTree changedTree = bout.ParentTable.ParentTree;

            // Nothing is reseeded after a change in HIJ.
            if (changedTree == TreeHIJ)
                return;

            bool seedEF = false;
            bool seedG = false;
            bool seedHIJ = false;


            // figure out which subtrees were affected and requires re-seeding
            int powerOf8 = TreeABC.Tables.Count() - 3;
            // A change in any ABC table before the table of 8, or in D, affects EF. A change in
            // the ABC table of 8 affects both G (through its losers) and HIJ (through its
            // winners). EF affects G, and G affects HIJ.
            if (changedTree == TreeABC && bout.ParentTable.TableNum < powerOf8 + 2)
                seedEF = true;
            if (changedTree == TreeD)
                seedEF = true;
            if (changedTree == TreeABC && bout.ParentTable.TableNum == powerOf8 + 2)
                seedG = true;

            if (changedTree == TreeEF)
                seedG = true;
            
            if (changedTree == TreeABC && bout.ParentTable.TableNum == powerOf8 + 2)
                seedHIJ = true;
            if (changedTree == TreeG)
                seedHIJ = true;

            // Each reseed waits until all of its feeding bouts are fenced; for EF that is the ABC
            // table of 16 and all of D. The checks run in flow order: EF, then G, then HIJ.
            if (seedEF && TreeABC.AllTableBoutsFenced(powerOf8 + 1) && TreeD.AllTreeBoutsFenced)
                SeedTreeEF();
            if (seedG && TreeABC.AllTreeBoutsFenced && TreeEF.AllTreeBoutsFenced)
                SeedTreeG();
            if (seedHIJ && TreeABC.AllTreeBoutsFenced && TreeG.AllTreeBoutsFenced)
                SeedTreeHIJ();
        }

        private void SeedTreeEF()
        {
            int powerOf8 = TreeABC.Tables.Count() - 3;
            // ABC table powerOf8 + 1 is the table of 16; its 8 losers plus D's 8 winners fill EF's
            // 16 slots.
            IEnumerable<Competitor> comps1 = TreeABC.GetTableLosersSeeded(powerOf8 + 1, true, true, false);
            IEnumerable<Competitor> comps2 = TreeD.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            // Nulls are dropped so real competitors come first, and the list is then padded with
            // nulls up to 16. For example, 7 losers and 8 winners leave one null, in slot 16.
            comps.AddRange(comps1.Where(c => c != null).ToList());
            comps.AddRange(comps2.Where(c => c != null).ToList());
            while (comps.Count < 16)
                comps.Add(null);

            m_log.Debug("Seeding tree EF...");

            m_log.Debug("---Losers of B:");
            foreach (var comp in  comps1)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            m_log.Debug("---Winners of D:");
            foreach (var comp in comps2)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            // The swaps run on the combined list before the tree is populated, so they decide
            // which slot each competitor takes.
            DoCompetitorSwapsInEF(comps);

            // clear all bouts in G and HIJ
            TreeG.ClearTreeTableBouts(0);
            // Results in G, in all three HIJ tables and in the fence-off came from the previous EF
            // lineup, so they are cleared before EF's own two tables are emptied and refilled.
            TreeHIJ.ClearTreeTableBouts(0); TreeHIJ.ClearTreeTableBouts(1); TreeHIJ.ClearTreeTableBouts(2);
            if (FenceOffTree != null)
                FenceOffTree.ClearAllBouts();

            TreeEF.ClearTreeTableBouts(0); TreeEF.ClearTreeTableBouts(1);
            TreeEF.PopulateTree(comps);
        }

        private void SeedTreeG()
        {
            int powerOf8 = TreeABC.Tables.Count() - 3;
            // ABC table powerOf8 + 2 is the table of 8. Its 4 losers join the 4 winners of EF's
            // table of 8 (index 1) in G's 8 slots.
            IEnumerable<Competitor> comps1 = TreeABC.GetTableLosersSeeded(powerOf8 + 2, true, true, false);
            IEnumerable<Competitor> comps2 = TreeEF.GetTableWinnersSeeded(1, true);

            var comps = new List<Competitor>();
            comps.AddRange(comps1.Where(c => c != null).ToList());
            comps.AddRange(comps2.Where(c => c != null).ToList());
            // Padding works as in SeedTreeEF, here up to 8 slots.
            while (comps.Count < 8)
                comps.Add(null);

            m_log.Debug("Seeding tree G...");

            m_log.Debug("---Losers of C:");
            foreach (var comp in comps1)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            m_log.Debug("---Winners of F:");
            foreach (var comp in comps2)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            DoCompetitorSwapsInG(comps);

            // clear all bouts in G and HIJ
            TreeG.ClearTreeTableBouts(0);
            // EF is left untouched because it feeds G; only G, HIJ and the fence-off are reset.
            TreeHIJ.ClearTreeTableBouts(0); TreeHIJ.ClearTreeTableBouts(1);	TreeHIJ.ClearTreeTableBouts(2);
            if (FenceOffTree != null)
                FenceOffTree.ClearAllBouts();

            TreeG.PopulateTree(comps);
        }

        private void SeedTreeHIJ()
        {
            int powerOf8 = TreeABC.Tables.Count() - 3;
            // HIJ is seeded from winners only: 4 from the ABC table of 8 and 4 from G.
            IEnumerable<Competitor> comps1 = TreeABC.GetTableWinnersSeeded(powerOf8 + 2, true);
            IEnumerable<Competitor> comps2 = TreeG.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            comps.AddRange(comps1.Where(c => c != null).ToList());
            comps.AddRange(comps2.Where(c => c != null).ToList());
            while (comps.Count < 8)
                comps.Add(null);

            m_log.Debug("Seeding tree HIJ...");

            m_log.Debug("---Winners of C:");
            foreach (var comp in comps1)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            m_log.Debug("---Winners of G:");
            foreach (var comp in comps2)
            {
                m_log.Debug(comp == null ? "     -BYE-" : "     " + comp);
            }

            DoCompetitorSwapsInH(comps);

            // clear all bouts in HIJ
            TreeHIJ.ClearTreeTableBouts(0); TreeHIJ.ClearTreeTableBouts(1); TreeHIJ.ClearTreeTableBouts(2);
            // Only HIJ and the fence-off hold results that depend on this lineup.
            if (FenceOffTree != null)
                FenceOffTree.ClearAllBouts();

            TreeHIJ.PopulateTree(comps);
        }

        private void DoCompetitorSwapsInEF(List<Competitor> comps)
        {
            // comp swap array holds sake points as integer and two 1-based table indexes
            var compSwaps = new Tuple<int, int, int>[8];
            // Each adjacent slot pair appears twice, in reverse order, with first values 1 to 8.
            // Together they cover slots 9 to 16 of the 16-slot list, where D's winners sit when no
            // ABC loser was dropped.
            compSwaps[0] = new Tuple<int, int, int>(1, 16, 15);
            compSwaps[1] = new Tuple<int, int, int>(2, 15, 16);
            compSwaps[2] = new Tuple<int, int, int>(3, 14, 13);
            compSwaps[3] = new Tuple<int, int, int>(4, 13, 14);
            compSwaps[4] = new Tuple<int, int, int>(5, 12, 11);
            compSwaps[5] = new Tuple<int, int, int>(6, 11, 12);
            compSwaps[6] = new Tuple<int, int, int>(7, 10, 9);
            compSwaps[7] = new Tuple<int, int, int>(8, 9, 10);

            // The feed-in trees are those ahead of EF in the flow, and they are handed to
            // DoCompetitorSwaps with the list.
            EliminationTree[] feedInTrees = new EliminationTree[2];
            feedInTrees[0] = TreeABC;
            feedInTrees[1] = TreeD;

            DoCompetitorSwaps(comps, feedInTrees, compSwaps, m_log);
        }

        private void DoCompetitorSwapsInG(List<Competitor> comps)
        {
            // comp swap array holds sake points as integer and two 1-based table indexes
            var compSwaps = new Tuple<int, int, int>[4];
            // Same pattern over slots 5 to 8 of G's 8-slot list, which hold EF's winners when no
            // ABC loser was dropped.
            compSwaps[0] = new Tuple<int, int, int>(1, 8, 7);
            compSwaps[1] = new Tuple<int, int, int>(2, 7, 8);
            compSwaps[2] = new Tuple<int, int, int>(3, 6, 5);
            compSwaps[3] = new Tuple<int, int, int>(4, 5, 6);

            // Every tree that can feed G, directly or through EF, is passed.
            EliminationTree[] feedInTrees = new EliminationTree[3];
            feedInTrees[0] = TreeABC;
            feedInTrees[1] = TreeD;
            feedInTrees[2] = TreeEF;

            DoCompetitorSwaps(comps, feedInTrees, compSwaps, m_log);
        }

        private void DoCompetitorSwapsInH(List<Competitor> comps)
        {
            // comp swap array holds sake points as integer and two 1-based table indexes
            var compSwaps = new Tuple<int, int, int>[4];
            // This is the same table as G's, applied to HIJ's slots 5 to 8, where G's winners sit
            // when none were dropped.
            compSwaps[0] = new Tuple<int, int, int>(1, 8, 7);
            compSwaps[1] = new Tuple<int, int, int>(2, 7, 8);
            compSwaps[2] = new Tuple<int, int, int>(3, 6, 5);
            compSwaps[3] = new Tuple<int, int, int>(4, 5, 6);

            // G joins the feed-in trees, so all four trees ahead of HIJ are passed.
            EliminationTree[] feedInTrees = new EliminationTree[4];
            feedInTrees[0] = TreeABC;
            feedInTrees[1] = TreeD;
            feedInTrees[2] = TreeEF;
            feedInTrees[3] = TreeG;

            DoCompetitorSwaps(comps, feedInTrees, compSwaps, m_log);
        }
        #endregion

        public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors()
        {
            var seeds = new ValueSortedDictionary<Competitor, Seed>();
            // HIJ table index 2 is the final, the table of 2; its winner is seeded from 1.
            var pool1Comps = TreeHIJ.GetTableWinnersSeeded(2, false);
            AssignSeeds(1, pool1Comps, seeds);
            return seeds;
        }

        public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors()
        {
            var seeds = new ValueSortedDictionary<Competitor, Seed>();

            // baseSeed starts one above the number of competitors in ABC's first table. It is
            // passed by ref, so each collector continues the numbering from where the previous one
            // stopped.
            int numPreRoundByes = TreeABC.Tables.First().GetTableCompetitors().Count();
            const int kLowestSeed = 1;
            int baseSeed = numPreRoundByes + kLowestSeed;

            int i = 0;

            // losers of each round of ABC tree from 64 on up are "R64"s
            foreach (var table in TreeABC.Tables)
            {
                // Tables of 64 and larger come first in ABC, and i counts them, so afterwards
                // ElementAt(i) is the table of 32. With ABCnum 128, the tables of 128 and 64 are
                // counted and i ends at 2.
                if (table.TableSize < 64)
                    break;

                // A false result from any collector ends the walk and returns the seeds gathered
                // so far.
                if (!CollectWDXCompetitors(table, null, seeds, ref baseSeed))
                    return seeds;

                i++;
            }

            // go back to C
            TreeTable cTable = TreeABC.Tables.ElementAt(i);

            TreeTable dTable = TreeD.Tables.First();
            // The table of 32 is collected together with D, the tree its losers went to, and then
            // D's remaining competitors are collected.
            if (!CollectWDXCompetitors(cTable, dTable, seeds, ref baseSeed))
                return seeds;

            if (!CollectRemainingCompetitors(dTable, false, seeds, ref baseSeed))
                return seeds;

            // Next come the table of 16 with EF, then EF's two tables, then the table of 8 with G,
            // then G, then HIJ from its table of 8 up to the final, following the seeding flow.
            TreeTable bTable = TreeABC.Tables.ElementAt(i + 1);
            TreeTable eTable = TreeEF.Tables.First();
            if (!CollectWDXCompetitors(bTable, eTable, seeds, ref baseSeed))
                return seeds;

            if (!CollectRemainingCompetitors(eTable, false, seeds, ref baseSeed))
                return seeds;

            TreeTable fTable = TreeEF.Tables.Last();
            if (!CollectRemainingCompetitors(fTable, false, seeds, ref baseSeed))
                return seeds;

            TreeTable aTable = TreeABC.Tables.Last();
            TreeTable gTable = TreeG.Tables.First();
            if (!CollectWDXCompetitors(aTable, gTable, seeds, ref baseSeed))
                return seeds;

            if (!CollectRemainingCompetitors(gTable, false, seeds, ref baseSeed))
                return seeds;

            TreeTable hTable = TreeHIJ.Tables.First();
            if (!CollectRemainingCompetitors(hTable, false, seeds, ref baseSeed))
                return seeds;

            TreeTable h4 = TreeHIJ.GetTableOfSize(4);
            TreeTable fenceoffTable = FenceOffTree == null ? null : FenceOffTree.Tables.First();
            // a few cases where we want to adjust no final bronze seeds in acct
            bool needAdjust = h4.GetTableCompetitors().Count() != 4;
            if (!CollectWDXCompetitors(h4, fenceoffTable, seeds, ref baseSeed))
                return seeds;

            if (fenceoffTable != null)
            {
                if (!CollectRemainingCompetitors(fenceoffTable, true, seeds, ref baseSeed))
                    return seeds;
            }

            TreeTable iTable = TreeHIJ.Tables.Last();
            CollectRemainingCompetitors(iTable, false, seeds, ref baseSeed);

            // Adjust3TSeeds runs only when the round has no byes, the semifinal table is full and
            // there is no fence-off for third.
            if (ParentRound.NumByes == 0 && !needAdjust && fenceoffTable == null)
                Adjust3TSeeds(seeds);

            return seeds;
        }

        #region Misc

        public override object AcceptVisitor(IElimTypeVisitor visitor, params object[] args)
        {
            // Dispatches to the visitor's repechage-of-32 handler and passes args through
            // unchanged.
            return visitor.VisitRep32(this, args);
        }

        #endregion

        #region Private Instance Fields

        /// <summary>
        /// One logger is shared by all instances; the seeding methods write to it and pass it to
        /// DoCompetitorSwaps.
        /// </summary>
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger
            (typeof(Repechage32));

        #endregion
    }
}
