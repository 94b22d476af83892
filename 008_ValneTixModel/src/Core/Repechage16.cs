using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Repechage with trees AB, C, D, EFG and an optional fence-off tree, stored by index in the
    /// parent round.
    /// </summary>
    public class Repechage16 : RepechageBase
	{
        /// <summary>
        /// These indices must match the order trees are added in InitializeTrees.
        /// </summary>
        private const int kTreeNumAB = 0;
        public const int kTreeNumC = 1;
        private const int kTreeNumD = 2;
        private const int kTreeNumEFG = 3;
        private const int kFenceOffTreeNum = 4;

		[UsedImplicitly]
		protected Repechage16()
		{
			
		}

		public Repechage16 (EliminationRound parentRound) :
            base(parentRound)
		{
		}

        public virtual EliminationTree  TreeAB { get { return ParentRound.GetTree(kTreeNumAB); } }
        public virtual EliminationTree TreeC { get { return ParentRound.GetTree(kTreeNumC); } }
        public virtual EliminationTree TreeD { get { return ParentRound.GetTree(kTreeNumD); } }
        public virtual EliminationTree  TreeEFG { get { return ParentRound.GetTree(kTreeNumEFG); } }

        public override EliminationTree Final8Tree => TreeEFG;

        public override EliminationTree FenceOffTree => ParentRound.GetTree(kFenceOffTreeNum);

	    public override TreeTable LastWinnerTable => TreeEFG.Tables.Last();

	    public override bool IsPartialAPF => false;

        public override bool ValidateStart (int numActive, IChangeRoundResponder resp)
	    {
            // Needs more than eight fencers, since the EFG tree alone takes eight.
            if (numActive <= 8)
	        {
	            resp.OnTooFewRepCompetitors();
	            return false;
	        }
	        return true;
	    }

        public override List<ElimSwapLog> InitializeTrees (List<Competitor> activeComps, NewRoundParams nrp)
        {
            // Determine how many competitors are initializing the tree directly (i.e., not 
            // coming from the previous round
            int numActive = activeComps.Count;

            // Set the size of the AB tree as the lowest integer power of 2 more than the
            // number of active competitors.  0 is valid
            int numAB = 8;
            // AB size starts at 8 and doubles to cover every fencer, with abPow2 as the table
            // count; 20 fencers give size 32 with 3 tables (32, 16, 8).
            int abPow2 = 1;
            while (numAB < numActive)
            {
                numAB *= 2;
                abPow2++;
            }

            // We assume we're fenced off for 3rd and that TreeEFG is a 3 tableer
            // That way, we know we want the B tree to have a number of tables that is a power of 2 larger than
            // the size of the EFG tree which is the first table of EFG
            int numBTableS = abPow2 - 2;

            // Set up the trees
            EliminationTree treeAB = ParentRound.AddTree ("AB", numAB, abPow2);
            EliminationTree treeC = ParentRound.AddTree ("C", 8, 1);
            ParentRound.AddTree ("D", 8, 1);
            EliminationTree treeEFG = ParentRound.AddTree ("EFG", 8, 3);
            
            // Point the losers of the first eight bouts of that table into the C tree
            for (int i = 0; i < 8; i++)
            {
                // Two adjacent bouts share one C bout, so 8 losers fill the 4 bouts of C's table
                // of 8.
                treeAB.GetTableBout (numBTableS, i).LoserNextBout = treeC.GetTableBout (0, i / 2);
            }

            // Now, call into the AB tree to populate it with the competitors - it will take care of the case if 
            // either tree needs any byes
            List<ElimSwapLog> retVal = treeAB.PopulateTree (activeComps, nrp.RandomizeStartSeed, nrp.RandomizeEndSeed);

            // Blank out the fence off bouts
            if (FenceOffForThirdAvailable && nrp.FenceOffForThird)
                AddFenceForThird (treeEFG);

            return retVal;
        }


        public override bool IsFinalTree (EliminationTree tree)
        {
            // Round of 8 is ALWAYS the "final tree" as it is the one with any 5-8 medal bouts
            return tree.Name == "EFG";
        }

        public override bool IsMedalBout (EliminationBout bout)
        {
            // EFG tables of 4 or fewer, and all fence-off bouts, decide medal places.
            if (bout.ParentTable.ParentTree.Name == "EFG" && bout.ParentTable.TableSize <= 4)
                return true;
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
            var tables = new List<TreeTable>();
            foreach (EliminationTree t in ParentRound.Trees)
            {
                foreach (TreeTable tt in t.Tables)
                    tables.Add(tt);
            }
            return tables;
        }


        public override IEnumerable<TreeTable> GetTablesForMatchOrdering ()
        {
            var retVal = new List<TreeTable>();
            retVal.AddRange(TreeAB.Tables);
            retVal.AddRange (TreeC.Tables);
            retVal.AddRange (TreeD.Tables);
            retVal.AddRange(TreeEFG.Tables);
            if (FenceOffTree != null)   // May not have created a fence off tree yet
                retVal.Add (FenceOffTree.Tables.First());
            return retVal;
        }

	    public override void SetMatchOrdering (TreeTable tt, MatchOrdering ordering)
        {
            SetOrderingInTable(tt.ParentTree, tt.TableSize, ordering);
        }

        public override List<TreeTableSet> GetRefAssignmentTableSets()
        {
            var retVal = new List<TreeTableSet>();

            // Add in all non-final, non-F-G tables - they can always be assigned since they have all
            // competitors after the round starts
            foreach (EliminationTree t in ParentRound.Trees)
            {
                foreach (TreeTable tt in t.Tables)
                {
                    // EFG tables of 4 and 2 are left out here and added only as one set once the
                    // semifinal fencers are known.
                    if (t != TreeEFG)
                        retVal.Add (new TreeTableSet (tt));
                    else if (tt.TableSize > 4)
                        retVal.Add (new TreeTableSet (tt));
                }
            }
            
            // Deal with the last table if k5-8 is ready to be refereed
            var fgTable = TreeEFG.GetTableOfSize(4);
            if (fgTable.AllCompetitorsKnown)
            {
                var k5Table = TreeEFG.GetTableOfSize(2);
                // The fence-off table is null when no fence-off tree was created.
                var fenceTable = FenceOffTree == null ? null : FenceOffTree.Tables.First();
                retVal.Add (new TreeTableSet(fgTable, k5Table, fenceTable, TreeTableSet.TableSetType.SemisAndFinal));
            }

            // Go through the any user selected bouts and add them (supressing send to refs)
            AddUserSelectedBoutsTableSet(retVal);

            return retVal;
        }

        public override List<ITreeTable> GetTablesInStripAssignmentOrder()
	    {
	        return null;
	    }

	    protected override bool OnPreClearBoutScores (EliminationBout bout, IChangeElimBoutScoreResponder responder)
		{
            bool bClearD = false;
		    bool bClearEFG = false;
		    EliminationTree t = bout.ParentTable.ParentTree;
            // Changing AB or C can reseed D, and a D reseed also reseeds EFG, so both checks
            // chain.
            if (t == TreeAB || t == TreeC)
		    {
		        if (TreeD.AnyTableBoutsFenced(0))
		            bClearD = true;
		    }

            // Can get here with bClearD set which means we also want to clear the final
            // so don't test again
		    if (bClearD || t == TreeD)
		    {
                if (TreeEFG.AnyTableBoutsFenced(0))
                    bClearEFG = true;
		    }

		    int option;
            // Option 1 means clear D and EFG, 2 only D, 3 only EFG; the responder relies on these
            // numbers.
            if (bClearD & bClearEFG)
		        option = 1;
		    else if (bClearD)
		        option = 2;
            else if (bClearEFG)
                option = 3;
		    else
		        return base.OnPreClearBoutScores (bout, responder);

		    return responder.OnConfirmClearRep16 (option);
		}

		public override bool ClearBoutScores (EliminationBout bout, IChangeElimBoutScoreResponder responder)
		{
		    if (!base.ClearBoutScores(bout, responder))
		        return false;

            // Clearing a bout in AB or C reseeds D and EFG, and one in D reseeds EFG.
            if (bout.ParentTable.ParentTree == TreeAB || bout.ParentTable.ParentTree == TreeC)
		    {
                TreeD.ClearTreeTableBouts (0);
                TreeEFG.ClearTreeTableBouts (0);
		    }
            else if (bout.ParentTable.ParentTree == TreeD)
                TreeEFG.ClearTreeTableBouts (0);

            return true;
		}

        protected override bool DoPreSetBoutScoresConfirmation(EliminationBout bout, BoutScore bs1, IChangeElimBoutScoreResponder responder)
        {
            if (responder == null) return true;

            EliminationTree t = bout.ParentTable.ParentTree;
            // Any case where bouts are edited which will not require a reseed need no confirmation
            if (t == TreeEFG || (FenceOffTree != null && t == FenceOffTree))
                return true;

            Competitor maybeNewWinner = bs1.Victory ? bout.Competitor1 : bout.Competitor2;
            Competitor maybeCurWinner = bout.GetWinner(out bool _);
            // If not changing the competitor, no re-seed is required
            if (maybeCurWinner == maybeNewWinner)
                return true;

            bool bClearD = false;
            bool bClearEFG = false;
            if (t == TreeAB || t == TreeC)
            {
                if (TreeD.AnyTableBoutsFenced(0))
                    bClearD = true;
            }
            // As in the clear path, an AB or C change that reseeds D also asks about EFG.
            if (bClearD || t == TreeD)
            {
                if (TreeEFG.AnyTableBoutsFenced(0))
                    bClearEFG = true;
            }

            int option;
            if (bClearD & bClearEFG)
                option = 1;
            else if (bClearD)
                option = 2;
            else if (bClearEFG)
                option = 3;
            else
                return true;

            return responder.OnConfirmSetRep16(option);
        }

        public override void SeedDependentTrees(EliminationBout bout)
        {
            EliminationTree t = bout.ParentTable.ParentTree;
            // Go through each sub-tree to determine whether or not we can populate the following tree
            if (t == TreeEFG) return;

            bool bCheckD = false;
            bool bCheckEFG = false;

            // Table index after the table of 16, i.e. AB's table of 8.
            int numBTableS = TreeAB.Tables.Count() - 2;      // Need -1 for 0 based and another -1 as EFG is 3 tables

            // If this is the B or C trees, check to see if it has completed as well as the D tree and then populate the D tree (which will increment EFG)
            if (t == TreeAB)
                bCheckD = true;
            if (t == TreeC)
                bCheckD = true;

            // If this is the B or D trees, check to see if the B tree has completed as well as the D tree and then populate the EFG tree
            if (t == TreeAB)
                bCheckEFG = true;
            if (t == TreeD)
                bCheckEFG = true;

            // We're testing the limiting cases such that all lower case trees are complete
            if (bCheckD && TreeAB.AllTableBoutsFenced(numBTableS+1) && TreeC.AllTreeBoutsFenced)
            {
                SeedTreeD();
            }
            // EFG is seeded only when AB's table of 8 and all of D are finished.
            if (bCheckEFG && TreeAB.AllTableBoutsFenced(numBTableS + 1) && TreeD.AllTreeBoutsFenced)
            {
                SeedTreeEFG();
            }
        }

        private void SeedTreeD()
        {
            int numBTableS = TreeAB.Tables.Count() - 2;      // Need -1 for 0 based and another -1 as EFG is 3 tables

            // Losers of AB's table of 8 come first, then C's winners, so their seed order decides
            // D's seeding.
            IEnumerable<Competitor> bLosers = TreeAB.GetTableLosersSeeded (numBTableS + 1, /*bIncludeWDXAsBye*/true, 
                                                                              /*bIncludeByes*/true, /*bIncludeDoubleWDXLosers*/false);
            IEnumerable<Competitor> cWinners = TreeC.GetTableWinnersSeeded (0, /*bIncludeByes*/true);

            var comps = new List<Competitor>();
            comps.AddRange (bLosers.Where(c => c != null).ToList());
            comps.AddRange (cWinners.Where(c => c != null).ToList());
            while (comps.Count < 8) comps.Add (null);

            m_log.Debug ("Seeding tree D...");
            m_log.Debug ("---Losers of B:");
            foreach (Competitor c in bLosers)
                m_log.Debug ("     " + (c != null ? c.ToString() : "-BYE-"));

            m_log.Debug ("---Winners of C:");
            foreach (Competitor c in cWinners)
                m_log.Debug ("     " + (c != null ? c.ToString() : "-BYE-"));

            // Now check any place to see whether or not the swap is necessary to keep clubs/teams apart
            DoCompetitorSwaps (comps);

            // Clear D and EFG and populate D
            TreeD.ClearTreeTableBouts(0);
            TreeEFG.ClearTreeTableBouts(0);
            TreeEFG.ClearTreeTableBouts(1);
            TreeEFG.ClearTreeTableBouts(2);
            if (FenceOffTree != null)
                FenceOffTree.ClearAllBouts();
            TreeD.PopulateTree (comps, 0, 0);
        }

        private void SeedTreeEFG()
        {
            int numBTableS = TreeAB.Tables.Count() - 2;      // Need -1 for 0 based and another -1 as EFG is 3 tables
            IEnumerable<Competitor> bWinners = TreeAB.GetTableWinnersSeeded(numBTableS + 1, /*bIncludeByes*/true);
            IEnumerable<Competitor> dWinners = TreeD.GetTableWinnersSeeded(0, /*bIncludeByes*/true);

            var comps = new List<Competitor>();
            comps.AddRange (bWinners.Where(c => c != null).ToList());
            comps.AddRange (dWinners.Where(c => c != null).ToList());
            while (comps.Count < 8) comps.Add(null);

            m_log.Debug("Seeding tree EFG...");
            m_log.Debug("---Winners of B:");
            foreach (Competitor c in bWinners)
                m_log.Debug("     " + (c != null ? c.ToString() : "-BYE-"));

            m_log.Debug("---Winners of D:");
            foreach (Competitor c in dWinners)
                m_log.Debug("     " + (c != null ? c.ToString() : "-BYE-"));


            // Just clear and populate EFG
            TreeEFG.ClearTreeTableBouts(0);
            TreeEFG.ClearTreeTableBouts(1);
            TreeEFG.ClearTreeTableBouts(2);
            if (FenceOffTree != null)
                FenceOffTree.ClearAllBouts();
            TreeEFG.PopulateTree (comps, 0, 0);

        }

        /// <summary>
        /// Checks pairings 1-8, 2-7, 3-6 and 4-5 of the first D/EFG table and swaps the lower pair
        /// to separate fencers who already met.
        /// </summary>
        private void DoCompetitorSwaps (List<Competitor> comps)
        {
            // Any new competitor cannot have advanced by another competitor at the same club
            // so we (1) only need to check a subset of the pairings since 8 and 1 can't be club members
            // (2) the swaps work because we only have 8, 7 and 6 as first round comps and the string of swaps happens to work
            if (TreeAB.HaveCompetitorsMet(comps[0], comps[7]) || TreeC.HaveCompetitorsMet(comps[0], comps[7]))
            {
                m_log.InfoFormat ("(1){0} and (8){1} have met previously, swapping (8){1} with (7){2}", comps[0], comps[7],
                                  comps[6] != null ? comps[6].ToString() : "-BYE-");
                comps.Swap(6, 7);
            }
            // This check runs after any 1-8 swap, so it tests the fencer just moved into slot 7.
            if (TreeAB.HaveCompetitorsMet(comps[1], comps[6]) || TreeC.HaveCompetitorsMet(comps[1], comps[6]))
            {
                m_log.InfoFormat ("(2){0} and (7){1} have met previously, swapping (7){1} with (8){2}", comps[1], comps[6],
                                  comps[7] != null ? comps[7].ToString() : "-BYE-");
                comps.Swap(6, 7);
            }
            if (TreeAB.HaveCompetitorsMet(comps[2], comps[5]) || TreeC.HaveCompetitorsMet(comps[2], comps[5]))
            {
                m_log.InfoFormat ("(3){0} and (6){1} have met previously, swapping (6){1} with (5){2}", comps[2], comps[5],
                                  comps[4] != null ? comps[4].ToString() : "-BYE-");
                comps.Swap(4, 5);
            }
            if (TreeAB.HaveCompetitorsMet(comps[3], comps[4]) || TreeC.HaveCompetitorsMet(comps[3], comps[4]))
            {
                m_log.InfoFormat ("(4){0} and (5){1} have met previously, swapping (5){1} with (6){2}", comps[3], comps[4],
                                  comps[5] != null ? comps[5].ToString() : "-BYE-");
                comps.Swap(4, 5);
            }
        }

        public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors ()
        {
            var retVal = new ValueSortedDictionary<Competitor, Seed>();
            // Winners of EFG's last table, the final, advance starting at seed 1.
            IEnumerable<Competitor> comps = TreeEFG.GetTableWinnersSeeded(2, false);
            AssignSeeds (1, comps, retVal);
            return retVal;
        }

        public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors ()
        {
            var retVal = new ValueSortedDictionary<Competitor, Seed>();
            // Eliminated places start right after the count of fencers in AB's first table.
            int curSeed = TreeAB.Tables.First().GetTableCompetitors().Count() + 1;     // 1-based but next one will do that for us
            int abTablesUsed = 0;
            foreach (TreeTable t in TreeAB.Tables)
            {
                // Only AB tables of 32 or more rank their losers directly; smaller tables are
                // ranked through the repechage trees.
                if (t.TableSize < 32)
                    break;
                // Each collector returns false to stop ranking early, and the partial list is
                // returned.
                if (!CollectWDXCompetitors(t, null, retVal, ref curSeed))
                    return retVal;
                abTablesUsed++;
            }

            var rowD = TreeAB.Tables.ElementAt(abTablesUsed);
            var rowE = TreeC.Tables.First();
            if (!CollectWDXCompetitors (rowD, rowE, retVal, ref curSeed)) return retVal;
            if (!CollectRemainingCompetitors (rowE, false, retVal, ref curSeed)) return retVal;

            var rowQ = TreeAB.Tables.Last();
            var rowF = TreeD.Tables.First();
            if (!CollectWDXCompetitors (rowQ, rowF, retVal, ref curSeed)) return retVal;
            if (!CollectRemainingCompetitors (rowF, false, retVal, ref curSeed)) return retVal;

            var rowG = TreeEFG.Tables.First();
            if (!CollectRemainingCompetitors (rowG, false, retVal, ref curSeed)) return retVal;

            // Get the final table since H-L may not be done
            var fenceTable = TreeEFG.GetTableOfSize (4);
            TreeTable rowZ = FenceOffTree == null ? null : FenceOffTree.Tables.First();

            // Need to know if the fence table is all-by-all to know whether it has a full four (i.e., it 
            // can't be half with 2 competitors down from the round of 8.  There has to be two more competitors
            // from a table where 4 have been 
            // needed to setup byes for the Z table (can't be byes since they all came from the round of eight)
            bool bDealingWithOddFenceComps = fenceTable.GetTableCompetitors().Count() != 4;

            // Use the 4th and bottompool for H-I
            if (!CollectWDXCompetitors (fenceTable, rowZ, retVal, ref curSeed)) return retVal;
            if (rowZ != null && !CollectRemainingCompetitors (rowZ, /*bAssignTopDownBronze*/true, retVal, ref curSeed)) return retVal;

            // Use the top pool for JK
            TreeTable rowIJ = TreeEFG.Tables.Last();
            CollectRemainingCompetitors (rowIJ, false, retVal, ref curSeed);

            // With no byes, a full table of four and no fence-off, Adjust3TSeeds rearranges the
            // three places handed out just above.
            if (ParentRound.NumByes == 0 && !bDealingWithOddFenceComps && rowZ == null)
            {
                // There will be no medal bout for the guys down from the final 8 but 3 seeds were alloted
                // just above - we need to take remove those 3 seeds and just give them to the top two
                // guys down from the final 8
                RepechageBase.Adjust3TSeeds (retVal);
            }

            return retVal;
        }

	    public override object AcceptVisitor (IElimTypeVisitor visitor, params object[] args)
		{
			return visitor.VisitRep16 (this, args);
		}

        private static ILog m_log = LogManager.GetLogger(typeof(Repechage16));
    }
}
