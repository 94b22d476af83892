/*
 * Builds and runs a repechage elimination made of trees that the parent round holds, which the
 * Tree properties read back by index. InitializeTrees adds a main tree AB sized to the field,
 * fixed-size trees C, D, EFG, H, IJ, K and LMN, and an optional fence-off tree, and links losers
 * from AB into C and from EFG into H. After each bout, SeedDependentTrees checks whether every
 * source of a later tree is finished. If so, it gathers the winners and losers, reorders them
 * through a swap table, clears that tree and all later trees, and populates it. Clearing or
 * changing an earlier result clears the later trees, and the responder is asked first when a later
 * tree already has fenced bouts. Final placings are collected table by table, from the earliest
 * eliminations up to the final.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Repechage format for a field of more than 32, where every consolation tree after AB has a
    /// fixed size.
    /// </summary>
    public class Repechage64 : RepechageBase
    {
        #region Constructor

        /// <summary>
        /// Parameterless constructor with no parent round; the attribute marks it as used even
        /// though no shown code calls it.
        /// </summary>
        [UsedImplicitly]
        protected Repechage64()
        {
        }

        /// <summary>
        /// The parent round owns the tree list that every Tree property and every AddTree call in
        /// this class works on.
        /// </summary>
        public Repechage64(EliminationRound parentRound)
            : base(parentRound)
        {
        }

        #endregion

        #region Private Fields

        // NOTE: if changing these constants, dependent code in RepechageXX.cs files likely needs to be changed

        private const int kTreeNumAB = 0;
        /// <summary>
        /// The index values match the order of the AddTree calls in InitializeTrees (AB first, LMN
        /// eighth), so GetTree with these values returns the intended tree.
        /// </summary>
        private const int kTreeNumC = 1;
        private const int kTreeNumD = 2;
        private const int kTreeNumEFG = 3;
        private const int kTreeNumH = 4;
        private const int kTreeNumIJ = 5;
        private const int kTreeNumK = 6;
        private const int kTreeNumLMN = 7;
        /// <summary>
        /// The fence-off tree comes after the eight regular trees. It is added only by
        /// AddFenceForThird, so index 8 can be absent.
        /// </summary>
        private const int kFenceOffTreeNum = 8;

        #endregion

        #region Non-Serialized Properties

        /// <summary>
        /// Each property looks up the tree on every access and caches nothing, so it always
        /// reflects the round's current tree list.
        /// </summary>
        public virtual EliminationTree TreeAB => ParentRound.GetTree(kTreeNumAB);
        public virtual EliminationTree TreeC => ParentRound.GetTree(kTreeNumC);
        public virtual EliminationTree TreeD => ParentRound.GetTree(kTreeNumD);
        public virtual EliminationTree TreeEFG => ParentRound.GetTree(kTreeNumEFG);
        public virtual EliminationTree TreeH => ParentRound.GetTree(kTreeNumH);
        public virtual EliminationTree TreeIJ => ParentRound.GetTree(kTreeNumIJ);
        public virtual EliminationTree TreeK => ParentRound.GetTree(kTreeNumK);
        public virtual EliminationTree TreeLMN => ParentRound.GetTree(kTreeNumLMN);

        /// <summary>
        /// LMN is created with size 8 and 3 rounds, so its tables are 8, 4 and 2, and the last
        /// eight competitors meet here.
        /// </summary>
        public override EliminationTree Final8Tree => TreeLMN;

        /// <summary>
        /// Other methods null-check this property before use, so a round with no fence-off gives
        /// null here.
        /// </summary>
        public override EliminationTree FenceOffTree => ParentRound.GetTree(kFenceOffTreeNum);

        /// <summary>
        /// The last table of LMN is the table of 2, whose winner is the overall winner.
        /// </summary>
        public override TreeTable LastWinnerTable => TreeLMN.Tables.Last();

        public override bool IsPartialAPF => false;

        #endregion

        #region Tree Count/Structure

        /// <summary>
        /// The count is the only check. The responder is called only when the count fails, so a
        /// passing start causes no callback.
        /// </summary>
        public override bool ValidateStart(int numActive, IChangeRoundResponder resp)
        {
            // see how many competitors are active
            if (numActive <= 32)
            {
                // More than 32 active competitors are needed so that AB has at least two tables;
                // with 32 or fewer the responder is told and the round is not started.
                resp.OnTooFewRepCompetitors();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Must follow a successful ValidateStart. With more than 32 active competitors, numRounds
        /// is at least 2, so numBrackets below is never negative.
        /// </summary>
        public override List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp)
        {
            // get the number of active competitors in the round
            var numActive = activeComps.Count;

            // calculate how large the tables for rounds AB should be
            var bracketSize = 32;
            // Doubles from 32 until the bracket holds every active competitor, counting one round
            // per doubling. For example, 40 gives 64 with 2 rounds (tables 64 and 32), and 100
            // gives 128 with 3 rounds (tables 128, 64, 32).
            var numRounds = 1;
            while (bracketSize < numActive)
            {
                bracketSize *= 2;
                numRounds++;
            }

            // The index of AB's second-to-last table, the table of 64. For 128 that is table 1;
            // for 64 it is table 0.
            var numBrackets = numRounds - 2;

            // add a single tree for round AB and single trees for other rounds as appropriate
            var treeAB = ParentRound.AddTree("AB", bracketSize, numRounds);
            // The later trees have fixed sizes whatever the field size. EFG (32, 3 rounds) has
            // tables 32, 16 and 8, IJ has 16 and 8, and LMN has 8, 4 and 2.
            var treeC = ParentRound.AddTree("C", 32, 1);
            var treeD = ParentRound.AddTree("D", 32, 1);
            var treeEFG = ParentRound.AddTree("EFG", 32, 3);
            var treeH = ParentRound.AddTree("H", 16, 1);
            ParentRound.AddTree("IJ", 16, 2);
            ParentRound.AddTree("K", 8, 1);
            var treeLMN = ParentRound.AddTree("LMN", 8, 3);

            // use the last round of bracket AB as a source for round C
            for (var i = 0; i < 32; i++)
            {
                // The table of 64 has 32 bouts and C's first table has 16, so the losers of AB
                // bouts 2i and 2i+1 meet in C bout i.
                treeAB.GetTableBout(numBrackets, i).LoserNextBout = treeC.GetTableBout(0, i / 2);
            }

            // use the first round of bracket EFG as a source for round H
            for (var i = 0; i < 16; i++)
            {
                // EFG's first table has 16 bouts and H's table of 16 has 8, so the losers of bouts
                // 2i and 2i+1 meet in H bout i.
                treeEFG.GetTableBout(0, i).LoserNextBout = treeH.GetTableBout(0, i / 2);
            }

            // populate the tree
            var swaps = treeAB.PopulateTree(activeComps, nrp.RandomizeStartSeed, nrp.RandomizeEndSeed);

            // put the fence off in there
            if (FenceOffForThirdAvailable && nrp.FenceOffForThird)
            {
                // The fence-off is added only when the format allows it and the new-round
                // parameters ask for it. Otherwise FenceOffTree is not set, and later code treats
                // that as having no fence-off.
                AddFenceForThird(treeLMN);
            }

            // Only AB is populated here. D, EFG, IJ, K and LMN get their competitors later from
            // SeedDependentTrees as their source trees finish.
            return swaps;
        }

        public override bool IsFinalTree(EliminationTree tree)
        {
            // Matched by reference, so only the LMN instance of this round counts as final.
            return tree == TreeLMN;
        }

        /// <summary>
        /// Matched by tree name for LMN and by reference for the fence-off tree. In LMN that covers
        /// the tables of 4 and 2, and never the table of 8.
        /// </summary>
        public override bool IsMedalBout(EliminationBout bout)
        {
            // LMN bouts in tables of 4 or smaller are medal bouts
            if (bout.ParentTable.ParentTree.Name == "LMN" && bout.ParentTable.TableSize <= 4)
            {
                return true;
            }

            // fence-off bouts are medal bouts
            if (bout.ParentTable.ParentTree == FenceOffTree)
            {
                return true;
            }

            return false;
        }

        public override IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees)
        {
            // Trees keep the order the parent round holds them in, which is their creation order
            // from InitializeTrees.
            return trees;
        }

        #endregion

        #region Match Ordering

        /// <summary>
        /// Returns every table of every tree in the round's tree order, fence-off included, with no
        /// filtering.
        /// </summary>
        public override IEnumerable<TreeTable> GetRefReportTables()
        {
            var tables = new List<TreeTable>();

            foreach (var tree in ParentRound.Trees)
            {
                foreach (var t in tree.Tables)
                {
                    tables.Add(t);
                }
            }

            return tables;
        }

        /// <summary>
        /// The order runs AB, then the first table of each consolation tree, then the later EFG and
        /// IJ tables interleaved, then K, LMN and the fence-off. Changing the order of the Add
        /// calls changes the match order.
        /// </summary>
        public override IEnumerable<TreeTable> GetTablesForMatchOrdering()
        {
            var tables = new List<TreeTable>();

            // tables of 32 and up in AB
            tables.AddRange(TreeAB.Tables.Where(t => t.TableSize >= 32));

            // first round of remaining brackets
            tables.Add(TreeC.Tables.First());
            tables.Add(TreeD.Tables.First());
            tables.Add(TreeEFG.Tables.First());
            tables.Add(TreeH.Tables.First());

            // later tables of brackets EFG, IJ and K
            tables.Add(TreeEFG.GetTableOfSize(16));
            // IJ was created with size 16, so its first table is the table of 16. It is placed
            // after EFG's table of 16, whose losers it takes.
            tables.Add(TreeIJ.Tables.First());
            tables.Add(TreeEFG.GetTableOfSize(8));
            // IJ's table of 8 comes after EFG's table of 8 and before K, which takes winners from
            // this IJ table.
            tables.Add(TreeIJ.GetTableOfSize(8));
            tables.Add(TreeK.Tables.First());

            // LMN 
            tables.AddRange(TreeLMN.Tables);

            // fence-off
            if (FenceOffTree != null)
            {
                tables.Add(FenceOffTree.Tables.First());
            }

            return tables;
        }

        public override void SetMatchOrdering(TreeTable tt, MatchOrdering ordering)
        {
            // The ordering is applied by tree and table size, so only the identity of the table
            // passed in matters.
            SetOrderingInTable(tt.ParentTree, tt.TableSize, ordering);
        }

        #endregion

        #region Call-Up Reports

        /// <summary>
        /// Every table becomes its own set, except LMN's tables of 4 and 2. The table of 4 is added
        /// again afterwards as a single-table set, and the table of 2 only inside the
        /// gold-and-bronze set.
        /// </summary>
        public override List<TreeTableSet> GetRefAssignmentTableSets()
        {
            var tables = new List<TreeTableSet>();

            foreach (var tree in ParentRound.Trees)
            {
                foreach (var table in tree.Tables)
                {
                    if (tree != TreeLMN)
                    {
                        // Includes the fence-off tree's tables, since it is one of
                        // ParentRound.Trees.
                        tables.Add(new TreeTableSet(table));
                    }
                    else if (table.TableSize > 4)
                    {
                        tables.Add(new TreeTableSet(table));
                    }
                }
            }

            var bronzeTable = TreeLMN.GetTableOfSize(4);
            tables.Add(new TreeTableSet(bronzeTable, null, null, TreeTableSet.TableSetType.SingleTable));

            // The gold-and-bronze set is only offered once both bronze bouts have their
            // competitors. Without a fence-off tree the fence-off table is left null.
            if (bronzeTable.AllCompetitorsKnown)
            {
                var finalTable = TreeLMN.GetTableOfSize(2);
                var fenceOffTable = FenceOffTree?.Tables.First();

                tables.Add(new TreeTableSet(null, finalTable, fenceOffTable, TreeTableSet.TableSetType.GoldAndBronze));
            }

            // User-selected bouts are added last, after the bronze and final sets.
            AddUserSelectedBoutsTableSet(tables);

            return tables;
        }

        public override List<ITreeTable> GetTablesInStripAssignmentOrder()
        {
            return null;
        }

        #endregion

        #region Sub-Bracket Seeding Logic

        /// <summary>
        /// A null responder means no one can be asked, so the clear goes ahead. With a responder,
        /// OnConfirmClearRep64 decides when a later tree already has fenced bouts, and the base
        /// rule decides otherwise.
        /// </summary>
        protected override bool OnPreClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
        {
            if (responder == null)
            {
                return true;
            }

            // see if this is a tree where we might need to reseed (i.e. this bout is involved in the seeding of a new subtree)
            if (CheckIfNeedReseed(bout))
            {
                return responder.OnConfirmClearRep64();
            }

            return base.OnPreClearBoutScores(bout, responder);
        }

        /// <summary>
        /// Confirmation is only asked when the result would change who wins and a later tree fed by
        /// this bout has already been fenced. Same-winner edits and edits in LMN or the fence-off
        /// tree always go ahead.
        /// </summary>
        protected override bool DoPreSetBoutScoresConfirmation(EliminationBout bout, BoutScore bs1, IChangeElimBoutScoreResponder responder)
        {
            if (responder == null)
            {
                return true;
            }

            // if this bout is in the last trees, no confirmation is needed
            var tree = bout.ParentTable.ParentTree;
            if (tree == TreeLMN || tree == FenceOffTree)
            {
                return true;
            }

            // see if we are changing a winner
            var oldWinner = bout.GetWinner(out var winFencedOff);
            Competitor newWinner;
            // A victory on the first score means Competitor1 wins. Otherwise Competitor2 is taken
            // as the new winner.
            if (bs1.Victory)
            {
                newWinner = bout.Competitor1;
            }
            else
            {
                newWinner = bout.Competitor2;
            }

            // if we aren't changing the winner, we're safe to go ahead...
            if (oldWinner == newWinner)
            {
                return true;
            }

            // see if this is a tree where we might need to reseed (i.e. this bout is involved in the seeding of a new subtree)
            if (CheckIfNeedReseed(bout))
            {
                return responder.OnConfirmSetRep64();
            }

            return true;
        }

        /// <summary>
        /// Returns true when the bout's tree feeds a later tree whose first table (table 0) already
        /// has fenced bouts. AB feeds D and EFG, C feeds D, D feeds EFG, EFG tables 0 and 1 and H
        /// feed IJ, EFG table 2 and IJ feed K, and K feeds LMN.
        /// </summary>
        private bool CheckIfNeedReseed(EliminationBout bout)
        {
            var tree = bout.ParentTable.ParentTree;

            if (tree == TreeAB && TreeD.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeC && TreeD.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeAB && TreeEFG.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeD && TreeEFG.AnyTableBoutsFenced(0))
            {
                return true;
            }

            // EFG tables 0 and 1 are the tables of 32 and 16. Losers of the 16 go to IJ, and those
            // results also decide who reaches that table.
            if (tree == TreeEFG && bout.ParentTable.TableNum < 2 && TreeIJ.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeH && TreeIJ.AnyTableBoutsFenced(0))
            {
                return true;
            }

            // EFG table 2 is the table of 8, whose losers seed K.
            if (tree == TreeEFG && bout.ParentTable.TableNum == 2 && TreeK.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeIJ && TreeK.AnyTableBoutsFenced(0))
            {
                return true;
            }

            if (tree == TreeK && TreeLMN.AnyTableBoutsFenced(0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The later trees are cleared only if the base clear succeeds. Each branch clears every
        /// tree downstream of the bout's tree, including the fence-off tree if present. For
        /// example, clearing a D bout wipes EFG, H, IJ, K, LMN and the fence-off tree.
        /// </summary>
        public override bool ClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
        {
            // call the base method
            if (!base.ClearBoutScores(bout, responder))
            {
                return false;
            }

            var tree = bout.ParentTable.ParentTree;

            // if clearing a bout in bracket AB or C, we need to clear the rest of the rounds
            if (tree == TreeAB || tree == TreeC)
            {
                TreeD.ClearAllBouts();
                TreeEFG.ClearAllBouts();
                TreeH.ClearAllBouts();
                TreeIJ.ClearAllBouts();
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            // if clearing a bout in bracket D, we need to clear the rest of the rounds
            if (tree == TreeD)
            {
                TreeEFG.ClearAllBouts();
                TreeH.ClearAllBouts();
                TreeIJ.ClearAllBouts();
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            // if clearing a bout in bracket EFG, we need to clear the rest of the rounds
            if (tree == TreeEFG && bout.ParentTable.TableNum == 0)
            {
                TreeIJ.ClearAllBouts();
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }
            if (tree == TreeEFG && bout.ParentTable.TableNum == 1)
            {
                TreeIJ.ClearAllBouts();
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }
            // EFG's table of 8 feeds K and LMN but not IJ, so IJ is left alone here, unlike for
            // tables 0 and 1.
            if (tree == TreeEFG && bout.ParentTable.TableNum == 2)
            {
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            // if clearing a bout in bracket H, we need to clear the rest of the rounds
            if (tree == TreeH)
            {
                TreeIJ.ClearAllBouts();
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            // if clearing a bout in bracket IJ, we need to clear the rest of the rounds
            if (tree == TreeIJ)
            {
                TreeK.ClearAllBouts();
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            // if clearing a bout in bracket K, we need to clear the rest of the rounds
            if (tree == TreeK)
            {
                TreeLMN.ClearAllBouts();
                if (FenceOffTree != null)
                {
                    FenceOffTree.ClearAllBouts();
                }
            }

            return true;
        }

        /// <summary>
        /// Called after a bout result. It decides from the bout's tree which later trees could now
        /// be ready, and seeds each one only when all of its sources are fully fenced. The checks
        /// run from D to LMN in order.
        /// </summary>
        public override void SeedDependentTrees(EliminationBout bout)
        {
            var bracket = bout.ParentTable.ParentTree;

            // if this bout is in the last table, there are no further brackets to seed
            if (bracket == TreeLMN)
            {
                return;
            }

            // seed brackets as they become available
            var spotsInSecondToLastTableAB = TreeAB.Tables.Count() - 2;
            var bracketAComplete = (spotsInSecondToLastTableAB + 1);

            // see if this bout fenced into the last round of bracket A or B
            var isInBracketAorB = false;
            if (bracket == TreeAB || bracket == TreeC)
            {
                isInBracketAorB = true;
            }

            // see if this bout fenced into the last round of the bracket A, B or AB
            var isInBracketAorBorAB = false;
            if (bracket == TreeAB || bracket == TreeD)
            {
                isInBracketAorBorAB = true;
            }

            // see if this bout fenced into the last round of the bracket E
            var isInBracketE = false;
            var tableNumInTreeEFG16 = TreeEFG.GetTableNumOfSize(16);
            var tableNumInTreeEFG8 = TreeEFG.GetTableNumOfSize(8);
            // Tables before EFG's table of 8 are the 32 and the 16. Finishing them, or H, can make
            // IJ ready.
            if (bracket == TreeEFG && bout.ParentTable.TableNum < tableNumInTreeEFG8)
            {
                isInBracketE = true;
            }
            if (bracket == TreeH)
            {
                isInBracketE = true;
            }

            // see if this bout fenced into the last round of the bracket F
            var isInBracketF = false;
            // EFG's table of 8 sets both the F and G flags, so one result there can trigger the
            // checks for K and LMN in the same call.
            if (bracket == TreeEFG && bout.ParentTable.TableNum == tableNumInTreeEFG8)
            {
                isInBracketF = true;
            }
            if (bracket == TreeIJ)
            {
                isInBracketF = true;
            }

            // see if this bout fenced into the last round of the bracket G
            var isInBracketG = false;
            if (bracket == TreeEFG && bout.ParentTable.TableNum == tableNumInTreeEFG8)
            {
                isInBracketG = true;
            }
            if (bracket == TreeK)
            {
                isInBracketG = true;
            }

            if (isInBracketAorB)
            {
                // D needs AB's table of 32 finished (its losers) and all of C (its winners).
                if (TreeAB.AllTableBoutsFenced(bracketAComplete) && TreeC.AllTreeBoutsFenced)
                {
                    SeedTreeD();
                }
            }

            if (isInBracketAorBorAB)
            {
                // EFG needs AB's table of 32 finished (its winners) and all of D.
                if (TreeAB.AllTableBoutsFenced(bracketAComplete) && TreeD.AllTreeBoutsFenced)
                {
                    SeedTreeEFG();
                }
            }

            if (isInBracketE)
            {
                // IJ needs EFG's table of 16 finished (its losers) and all of H.
                if (TreeEFG.AllTableBoutsFenced(tableNumInTreeEFG16) && TreeH.AllTreeBoutsFenced)
                {
                    SeedTreeIJ();
                }
            }

            if (isInBracketF)
            {
                // K needs all of EFG (the losers of its table of 8) and all of IJ.
                if (TreeEFG.AllTreeBoutsFenced && TreeIJ.AllTreeBoutsFenced)
                {
                    SeedTreeK();
                }
            }

            if (isInBracketG)
            {
                // LMN needs all of EFG (the winners of its table of 8) and all of K.
                if (TreeEFG.AllTreeBoutsFenced && TreeK.AllTreeBoutsFenced)
                {
                    SeedTreeLMN();
                }
            }
        }

        /// <summary>
        /// Takes 16 losers from AB's table of 32 and 16 winners from C. Nulls from the sources are
        /// dropped so that real competitors fill the front, and the list is padded with nulls to
        /// D's size of 32 as byes.
        /// </summary>
        private void SeedTreeD()
        {
            // get the competitors for the next bracket
            var prevLastTableAB = (TreeAB.Tables.Count() - 2);
            // AB tables are numbered from 0, so Count - 2 + 1 is the last table, the table of 32.
            var compsAB = TreeAB.GetTableLosersSeeded(prevLastTableAB + 1, true, true, false);
            var compsC = TreeC.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            comps.AddRange(compsAB.Where(c => c != null).ToList());
            comps.AddRange(compsC.Where(c => c != null).ToList());

            while (comps.Count < 32)
            {
                comps.Add(null);
            }

            // just for calculation logging
            m_log.Debug("Seeding tree D...");
            m_log.Debug("---Losers of B:");
            foreach (var c in compsAB)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }
            m_log.Debug("---Winners of C:");
            foreach (var c in compsC)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }

            // The swap must run before PopulateTree, because PopulateTree places competitors by
            // list position.
            DoCompetitorSwapsInD(comps);

            // D and every later tree are cleared before D is filled, so nothing downstream keeps
            // results built on the old seeding.
            TreeD.ClearAllBouts();

            TreeEFG.ClearAllBouts();
            TreeH.ClearAllBouts();
            TreeIJ.ClearAllBouts();
            TreeK.ClearAllBouts();
            TreeLMN.ClearAllBouts();
            if (FenceOffTree != null)
            {
                FenceOffTree.ClearAllBouts();
            }

            // Unlike AB in InitializeTrees, both randomize bounds are passed as 0 here.
            TreeD.PopulateTree(comps, 0, 0);
        }

        /// <summary>
        /// Takes the winners of AB's last table (16) and of D's only table (16) to fill EFG's 32.
        /// Nulls are dropped, then the list is padded with nulls.
        /// </summary>
        private void SeedTreeEFG()
        {
            // get the competitors for the next bracket
            var lastTableNumInAB = TreeAB.Tables.Last().TableNum;
            var compsAB = TreeAB.GetTableWinnersSeeded(lastTableNumInAB, true);
            var compsD = TreeD.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            comps.AddRange(compsAB.Where(c => c != null).ToList());
            comps.AddRange(compsD.Where(c => c != null).ToList());

            while (comps.Count < 32)
            {
                comps.Add(null);
            }

            // just for calculation logging
            m_log.Debug("Seeding tree E...");
            m_log.Debug("---Winners of B:");
            foreach (var c in compsAB)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }
            m_log.Debug("---Winners of D:");
            foreach (var c in compsD)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }

            DoCompetitorSwapsInE(comps);

            // EFG is cleared before H, IJ, K, LMN and the fence-off tree. All of these depend on
            // it, so the whole chain from EFG on starts empty before the new population.
            TreeEFG.ClearAllBouts();

            TreeH.ClearAllBouts();
            TreeIJ.ClearAllBouts();
            TreeK.ClearAllBouts();
            TreeLMN.ClearAllBouts();
            if (FenceOffTree != null)
            {
                FenceOffTree.ClearAllBouts();
            }

            TreeEFG.PopulateTree(comps, 0, 0);
        }

        /// <summary>
        /// Takes the losers of EFG's table of 16 (8) and the winners of H (8) to fill IJ's 16.
        /// </summary>
        private void SeedTreeIJ()
        {
            // get the competitors for the next bracket
            var lastTableNumOfSize16EFG = TreeEFG.GetTableNumOfSize(16);
            var compsEFG = TreeEFG.GetTableLosersSeeded(lastTableNumOfSize16EFG, true, true, false);
            var compsH = TreeH.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            comps.AddRange(compsEFG.Where(c => c != null).ToList());
            comps.AddRange(compsH.Where(c => c != null).ToList());

            while (comps.Count < 16)
            {
                comps.Add(null);
            }

            // just for calculation logging
            m_log.Debug("Seeding tree IJ...");
            m_log.Debug("---Losers of F:");
            foreach (var c in compsEFG)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }
            m_log.Debug("---Winners of H:");
            foreach (var c in compsH)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }

            DoCompetitorSwapsInI(comps);

            TreeIJ.ClearAllBouts();

            TreeK.ClearAllBouts();
            TreeLMN.ClearAllBouts();
            if (FenceOffTree != null)
            {
                FenceOffTree.ClearAllBouts();
            }

            TreeIJ.PopulateTree(comps, 0, 0);
        }

        /// <summary>
        /// Takes the losers of EFG's table of 8 (4) and the winners of IJ table 1, its table of 8
        /// (4), to fill K's 8.
        /// </summary>
        private void SeedTreeK()
        {
            // get the competitors for the next bracket
            var lastTableNumOfSize8EFG = TreeEFG.GetTableNumOfSize(8);
            var compsEFG = TreeEFG.GetTableLosersSeeded(lastTableNumOfSize8EFG, true, true, false);
            // Table index 1 is IJ's second table, because IJ was created with 2 rounds starting at
            // 16.
            var compsIJ = TreeIJ.GetTableWinnersSeeded(1, true);

            var comps = new List<Competitor>();
            comps.AddRange(compsEFG.Where(c => c != null).ToList());
            comps.AddRange(compsIJ.Where(c => c != null).ToList());

            while (comps.Count < 8)
            {
                comps.Add(null);
            }

            // just for calculation logging
            m_log.Debug("Seeding tree K...");
            m_log.Debug("---Losers of G:");
            foreach (var c in compsEFG)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }
            m_log.Debug("---Winners of J:");
            foreach (var c in compsIJ)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }

            DoCompetitorSwapsInK(comps);

            TreeK.ClearAllBouts();

            TreeLMN.ClearAllBouts();
            if (FenceOffTree != null)
            {
                FenceOffTree.ClearAllBouts();
            }

            TreeK.PopulateTree(comps, 0, 0);
        }

        /// <summary>
        /// Takes the winners of EFG's table of 8 (4) and the winners of K (4) to fill LMN's 8. Only
        /// LMN and the fence-off tree are cleared, since nothing else depends on LMN.
        /// </summary>
        private void SeedTreeLMN()
        {
            // get the competitors for the next bracket
            var lastTableNumOfSize8EFG = TreeEFG.GetTableNumOfSize(8);
            var compsEFG = TreeEFG.GetTableWinnersSeeded(lastTableNumOfSize8EFG, true);
            var compsK = TreeK.GetTableWinnersSeeded(0, true);

            var comps = new List<Competitor>();
            comps.AddRange(compsEFG.Where(c => c != null).ToList());
            comps.AddRange(compsK.Where(c => c != null).ToList());

            while (comps.Count < 8)
            {
                comps.Add(null);
            }

            // just for calculation logging
            m_log.Debug("Seeding tree LMN...");
            m_log.Debug("---Winners of G:");
            foreach (var c in compsEFG)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }
            m_log.Debug("---Winners of K:");
            foreach (var c in compsK)
            {
                m_log.Debug(c == null ? "     -BYE-" : ("     " + c));
            }

            DoCompetitorSwapsInL(comps);

            TreeLMN.ClearAllBouts();
            if (FenceOffTree != null)
            {
                FenceOffTree.ClearAllBouts();
            }

            TreeLMN.PopulateTree(comps, 0, 0);
        }

        /// <summary>
        /// The swap table has one row per top-half position of the 32-entry list (16 rows), and AB
        /// and C are the trees passed along with it. The shared DoCompetitorSwaps helper applies
        /// both to the list in place.
        /// </summary>
        private void DoCompetitorSwapsInD(List<Competitor> comps)
        {
            // reorder so that as many competitors from tree C as possible are from the schools that won in tree A or B 
            var swaps = new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(1, 32, 31),
                new Tuple<int, int, int>(2, 31, 32),
                new Tuple<int, int, int>(3, 30, 29),
                new Tuple<int, int, int>(4, 29, 30),
                new Tuple<int, int, int>(5, 28, 27),
                new Tuple<int, int, int>(6, 27, 28),
                new Tuple<int, int, int>(7, 26, 25),
                new Tuple<int, int, int>(8, 25, 26),
                new Tuple<int, int, int>(9, 24, 23),
                new Tuple<int, int, int>(10, 23, 24),
                new Tuple<int, int, int>(11, 22, 21),
                new Tuple<int, int, int>(12, 21, 22),
                new Tuple<int, int, int>(13, 20, 19),
                new Tuple<int, int, int>(14, 19, 20),
                new Tuple<int, int, int>(15, 18, 17),
                new Tuple<int, int, int>(16, 17, 18),
            };

            var trees = new[]
            {
                TreeAB,
                TreeC
            };

            DoCompetitorSwaps(comps, trees, swaps, m_log);
        }

        /// <summary>
        /// Same 16-row table as for D, since EFG also takes 32. D is added to the trees passed in
        /// because its winners are now in the list.
        /// </summary>
        private void DoCompetitorSwapsInE(List<Competitor> comps)
        {
            // reorder so that as many competitors from tree D as possible are from the schools that won in tree A or B 
            var swaps = new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(1, 32, 31),
                new Tuple<int, int, int>(2, 31, 32),
                new Tuple<int, int, int>(3, 30, 29),
                new Tuple<int, int, int>(4, 29, 30),
                new Tuple<int, int, int>(5, 28, 27),
                new Tuple<int, int, int>(6, 27, 28),
                new Tuple<int, int, int>(7, 26, 25),
                new Tuple<int, int, int>(8, 25, 26),
                new Tuple<int, int, int>(9, 24, 23),
                new Tuple<int, int, int>(10, 23, 24),
                new Tuple<int, int, int>(11, 22, 21),
                new Tuple<int, int, int>(12, 21, 22),
                new Tuple<int, int, int>(13, 20, 19),
                new Tuple<int, int, int>(14, 19, 20),
                new Tuple<int, int, int>(15, 18, 17),
                new Tuple<int, int, int>(16, 17, 18),
            };

            var trees = new[]
            {
                TreeAB,
                TreeC,
                TreeD
            };

            DoCompetitorSwaps(comps, trees, swaps, m_log);
        }

        /// <summary>
        /// Eight rows for the 16-entry IJ list. The trees passed in now include EFG and H.
        /// </summary>
        private void DoCompetitorSwapsInI(List<Competitor> comps)
        {
            // reorder so that as many competitors from tree H as possible are from the schools that won in tree E or F 
            var swaps = new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(1, 16, 15),
                new Tuple<int, int, int>(2, 15, 16),
                new Tuple<int, int, int>(3, 14, 13),
                new Tuple<int, int, int>(4, 13, 14),
                new Tuple<int, int, int>(5, 12, 11),
                new Tuple<int, int, int>(6, 11, 12),
                new Tuple<int, int, int>(7, 10, 9),
                new Tuple<int, int, int>(8, 9, 10),
            };

            var trees = new[]
            {
                TreeAB,
                TreeC,
                TreeD,
                TreeEFG,
                TreeH
            };

            DoCompetitorSwaps(comps, trees, swaps, m_log);
        }

        /// <summary>
        /// Four rows for the 8-entry K list. The trees passed in extend through IJ.
        /// </summary>
        private void DoCompetitorSwapsInK(List<Competitor> comps)
        {
            // reorder so that as many competitors from tree EFG as possible are from the schools that won in tree AB/C/D or H
            var swaps = new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(1, 8, 7),
                new Tuple<int, int, int>(2, 7, 8),
                new Tuple<int, int, int>(3, 6, 5),
                new Tuple<int, int, int>(4, 5, 6),
            };
            
            var trees = new[]
            {
                TreeAB,
                TreeC,
                TreeD,
                TreeEFG,
                TreeH,
                TreeIJ,
            };

            DoCompetitorSwaps(comps, trees, swaps, m_log);
        }

        /// <summary>
        /// Same 4-row table as for K, with K added to the trees passed in, since its winners fill
        /// half of LMN.
        /// </summary>
        private void DoCompetitorSwapsInL(List<Competitor> comps)
        {
            // reorder so that as many competitors from tree EFG as possible are from the schools that won in tree AB/C/D or H
            var swaps = new Tuple<int, int, int>[]
            {
                new Tuple<int, int, int>(1, 8, 7),
                new Tuple<int, int, int>(2, 7, 8),
                new Tuple<int, int, int>(3, 6, 5),
                new Tuple<int, int, int>(4, 5, 6),
            };
            
            var trees = new[]
            {
                TreeAB,
                TreeC,
                TreeD,
                TreeEFG,
                TreeH,
                TreeIJ,
                TreeK
            };

            DoCompetitorSwaps(comps, trees, swaps, m_log);
        }

        #endregion

        #region Competitor Collection

        /// <summary>
        /// LMN table 2 is the table of 2, so only the final's winner is returned, given seed 1.
        /// </summary>
        public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors()
        {
            var dict = new ValueSortedDictionary<Competitor, Seed>();

            var comps = TreeLMN.GetTableWinnersSeeded(2, false);
            AssignSeeds(1, comps, dict);

            return dict;
        }

        /// <summary>
        /// Assigns placings from the earliest eliminated up to the final. The shared seed counter
        /// is passed by ref, so each collect call continues the numbering where the last one
        /// stopped. Any collect that returns false ends the walk early, returning only what has
        /// been gathered so far.
        /// </summary>
        public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors()
        {
            var dict = new ValueSortedDictionary<Competitor, Seed>();
            // The counter starts one past the number of competitors in AB's first table.
            var seed = TreeAB.Tables.First().GetTableCompetitors().Count() + 1;

            var bracketsInTreeAB = 0;
            // Walks AB tables of 128 and above, stopping at the first smaller one, and counts
            // them. For a 128 bracket that processes table 0 and leaves bracketsInTreeAB at 1; for
            // 64 it processes none.
            foreach (var t in TreeAB.Tables)
            {
                if (t.TableSize < 128)
                {
                    break;
                }

                if (!CollectWDXCompetitors(t, null, dict, ref seed))
                {
                    return dict;
                }
                bracketsInTreeAB++;
            }

            // The AB table after those walked is the table of 64, whose losers went to C, so it is
            // collected together with C's first table.
            var tableC = TreeAB.Tables.ElementAt(bracketsInTreeAB);
            var prelimsC = TreeC.Tables.First();
            if (!CollectWDXCompetitors(tableC, prelimsC, dict, ref seed))
            {
                return dict;
            }

            if (!CollectRemainingCompetitors(prelimsC, false, dict, ref seed))
            {
                return dict;
            }

            // The next AB table is the table of 32, whose losers went to D.
            var tableD = TreeAB.Tables.ElementAt(bracketsInTreeAB + 1);
            var prelimsD = TreeD.Tables.First();
            if (!CollectWDXCompetitors(tableD, prelimsD, dict, ref seed))
            {
                return dict;
            }

            if (!CollectRemainingCompetitors(prelimsD, false, dict, ref seed))
            {
                return dict;
            }

            // EFG's table of 32 lost into H, so those two are collected together before H's
            // remaining competitors.
            var prelimsE = TreeEFG.Tables.First();
            var prelimsH = TreeH.Tables.First();
            if (!CollectWDXCompetitors(prelimsE, prelimsH, dict, ref seed))
            {
                return dict;
            }

            if (!CollectRemainingCompetitors(prelimsH, false, dict, ref seed))
            {
                return dict;
            }

            // EFG's table of 16 pairs with IJ's first table, which took its losers, and IJ's last
            // table follows.
            var tableE = TreeEFG.GetTableOfSize(16);
            var prelimsI = TreeIJ.Tables.First();
            if (!CollectWDXCompetitors(tableE, prelimsI, dict, ref seed))
            {
                return dict;
            }

            if (!CollectRemainingCompetitors(prelimsI, false, dict, ref seed))
            {
                return dict;
            }

            var tableI = TreeIJ.Tables.Last();
            if (!CollectRemainingCompetitors(tableI, false, dict, ref seed))
            {
                return dict;
            }

            // EFG's last table is its table of 8, whose losers went to K.
            var tableF = TreeEFG.Tables.Last();
            var prelimsK = TreeK.Tables.First();
            if (!CollectWDXCompetitors(tableF, prelimsK, dict, ref seed))
            {
                return dict;
            }

            if (!CollectRemainingCompetitors(prelimsK, false, dict, ref seed))
            {
                return dict;
            }

            // LMN's first table is its table of 8. It is collected here before the bronze and
            // final stages.
            var tableK = TreeLMN.Tables.First();
            if (!CollectRemainingCompetitors(tableK, false, dict, ref seed))
            {
                return dict;
            }

            var bronzeTable = TreeLMN.GetTableOfSize(4);
            var consolation = FenceOffTree == null ? null : FenceOffTree.Tables.First();
            // Checked before collecting: true only when all four places in the table of 4 were
            // filled.
            var hadThirdSpot = (bronzeTable.GetTableCompetitors().Count() == 4);
            if (!CollectWDXCompetitors(bronzeTable, consolation, dict, ref seed))
            {
                return dict;
            }

            if (consolation != null)
            {
                // The fence-off tree is collected only when it exists. The extra true argument is
                // passed for this table alone.
                if (!CollectRemainingCompetitors(consolation, true, dict, ref seed))
                {
                    return dict;
                }
            }

            var finalTable = TreeLMN.Tables.Last();
            // The result of the last collect is ignored, since the dictionary is returned either
            // way.
            CollectRemainingCompetitors(finalTable, false, dict, ref seed);

            // if there were no byes, the bronze table was full and there was no fence-off, correct the 3rd place seeds
            if (ParentRound.NumByes == 0 && hadThirdSpot && consolation == null)
            {
                Adjust3TSeeds(dict);
            }

            return dict;
        }

        #endregion

        public override object AcceptVisitor(IElimTypeVisitor visitor, params object[] args)
        {
            // Double dispatch: the visitor gets this object through its Rep64-specific method,
            // passing args through unchanged.
            return visitor.VisitRep64(this, args);
        }

        /// <summary>
        /// One static logger for the class, used by the seeding debug output and passed to
        /// DoCompetitorSwaps.
        /// </summary>
        private static readonly ILog m_log = LogManager.GetLogger(typeof(Repechage64));
    }
}
