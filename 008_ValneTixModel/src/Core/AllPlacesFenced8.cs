using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// All places fenced 8-competitor elimination round with:
	/// 4-way pool -> DE-16 -> DE-8 -> F4 -> ABC-8/ABC-4/ABC-2+(F2)+(G2)+Gold
	/// DE-4 -> DE-2+Bronze
	/// </summary>
	public class AllPlacesFenced8 : APFBase
	{
		#region Constants
		/// <summary>
		/// Constant to refer to tree by index in round for tree order.
		/// </summary>
		/// <remarks>This value must correspond to the convention in DoAddTree.</remarks>
		private const int kTreeNumABC = 0;

		/// <summary>
		/// Constant to refer to tree by index in round for tree order.
		/// </summary>
		/// <remarks>This value must correspond to the convention in DoAddTree.</remarks>
		private const int kTreeNumDE = 1;

		/// <summary>
		/// Constant to refer to tree by index in round for tree order.
		/// </summary>
		/// <remarks>This value must correspond to the convention in DoAddTree.</remarks>
		private const int kTreeNumF = 2;

		/// <summary>
		/// Constant to refer to tree by index in round for tree order.
		/// </summary>
		/// <remarks>This value must correspond to the convention in DoAddTree.</remarks>
		private const int kTreeNumG = 3;
		#endregion Constants


		/// <summary>
		/// Convenience accessor for tree with loop of 2ABC + 1 above. 
		/// </summary>
		public virtual EliminationTree TreeABC
		{
			// The tree indexes must match the order in which InitializeTrees adds the trees: ABC,
			// DE, F, then G.
			get { return ParentRound.GetTree(kTreeNumABC); }
		}

		/// <summary>
		/// Convenience accessor for tree with loop of 2DE + 1 above
		/// </summary>
		public virtual EliminationTree TreeDE
		{
			get { return ParentRound.GetTree(kTreeNumDE); }
		}

		/// <summary>
		/// Convenience accessor for tree with loop of 2F + 1 above
		/// </summary>
		public virtual EliminationTree TreeF
		{
			get { return ParentRound.GetTree(kTreeNumF); }
		}

		/// <summary>
		/// Convenience accessor for tree with loop if 2G + 1 above.
		/// </summary>
		public virtual EliminationTree TreeG
		{
			get { return ParentRound.GetTree(kTreeNumG); }
		}

		/// <summary>
		/// The last table of the ABC tree.
		/// </summary>
		public override TreeTable LastWinnerTable
		{
			// Assumes the ABC tree exists and has at least one table.
			get { return TreeABC.Tables.Last(); }
		}

		/// <summary>
		/// Partial when there is a DE tree but no G tree.
		/// </summary>
		public override bool IsPartialAPF
		{
			// A DE tree with no G tree means the places decided by G are not fenced.
			get { return TreeDE != null && TreeG == null; }
		}

		/// <summary>
		/// The fence off tree is the F tree.
		/// </summary>
		public override EliminationTree FenceOffTree
		{
			get { return TreeF; }
		}

		/// <summary>
		/// The semifinals are in the ABC tree.
		/// </summary>
		protected override EliminationTree SemifinalsTree
		{
			get { return TreeABC; }
		}

		/// <summary>
		/// Default constructor for use by the nuts-and-bolts to construct an
		/// APF8 tree loading from an xml file.
		/// </summary>
		[UsedImplicitly]
		protected AllPlacesFenced8()
		{
		}

		/// <summary>
		/// Constructor to build the TABC-DE-F tree called by the elim creation dialog.
		/// </summary>
		/// <param name="parentRound">parent round</param>
		public AllPlacesFenced8(EliminationRound parentRound) : base(parentRound)
		{
		}

		/// <summary>
		/// Override to add a ValidateStart check for too few comps.
		/// </summary>
		/// <param name="numActive">number of total *active* comps.</param>
		/// <param name="resp">interface back to Doc for user feedback.</param>
		public override bool ValidateStart(int numActive, IChangeRoundResponder resp)
		{
			// ok, it is or possible to "construct" an APF to fit 4 comps, but
			// you'll be left with two bronze ... BFD!
			if (numActive <= 4)
			{
				// More than four competitors are needed; with four or fewer the tree has no table
				// of 8 to feed the DE tree.
				resp.OnTooFewApfCompetitors(8, 5);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Set up the trees for an AllPlacesFenced8 type of round, based on
		/// the number of active competitors.
		/// </summary>
		/// <param name="activeComps">active competitor collection</param>
		/// <param name="nrp">New roundparams from CreateRoundDlg.</param>
		public override List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp)
		{
			// get the number of entries in the initial tree
			int numComps = activeComps.Count;
			// Rounds the entry count up to a power of two. Example: 13 competitors give 16 entries
			// and powerOfTwo 4.
			int numEntries = 2, powerOfTwo = 1;
			while (numEntries < numComps)
			{
				numEntries *= 2;
				powerOfTwo += 1;
			}

			// index of the table of 8 in TreeABC
			int numRunTo4 = powerOfTwo - 3;
			
			// create the ABC, DE and F trees
			EliminationTree treeABC = ParentRound.AddTree("ABC", numEntries, powerOfTwo);
			// Trees are added in the order the kTreeNum constants assume; changing it breaks the
			// tree accessors.
			EliminationTree treeDE = ParentRound.AddTree("DE", 4, 2);
			EliminationTree treeF = ParentRound.AddTree("F", 2, 1);

			// the G tree only when more than 6 comps and not a partial APF
			EliminationTree treeG = null;
			// G is added only for more than six competitors and when every place is to be fenced.
			if (activeComps.Count > 6 && !nrp.PartialAPF)
				treeG = ParentRound.AddTree("G", 2, 1);

			// set up the 4 losers of the table of 8 to go to the DE table.
			// The table index (first operand) grows toward the winner, i.e. the
			// higher the first index, the more toward the winner the table is.
			for (int i = 0; i < 4; i++)
			{
				// Losers of bouts 0 and 1 of the table of 8 meet in DE bout 0, losers of bouts 2
				// and 3 in DE bout 1.
				treeABC.GetTableBout(numRunTo4, i).LoserNextBout = treeDE.GetTableBout(0, i / 2);
			}

			// set up the 3rd-fourth playoff -- the structure is set up in all cases, but is only
			// populated if it is fenced off
			if (nrp.FenceOffForThird)
			{
				for (int i = 0; i < 2; i++)
				{ // losers of the table of 4 go to F
					// Both semifinal losers go to the single F bout, which decides third and
					// fourth.
					treeABC.GetTableBout(numRunTo4 + 1, i).LoserNextBout = treeF.GetTableBout(0, i / 2);
				}
			}
			else
			{
				// make the case that we are at least fenced off for this tree
				// if determined not necessary (user)... fenced off != results complete,
				// but it is in the sense that it's a bye.
				treeF.PopulateTree(new List<Competitor>(), 0, 0);
			}

			if (treeG != null)
			{
				for (int i = 0; i < 2; i++)
				{
					// losers of the DE table of 4 go to G
					treeDE.GetTableBout(0, i).LoserNextBout = treeG.GetTableBout(0, i / 2);
				}
			}

			// Populate the tree & set up byes. Note that byes can't be set up until the connections are made,
			// hence the populate step after connecting the tables. For many elim types, tables with byes
			// will be fenced already since there is only one competitor in the bout.
			return treeABC.PopulateTree(activeComps, nrp.RandomizeStartSeed, nrp.RandomizeEndSeed);
		}

		/// <summary>
		/// Call back to see if we are in the final round tree.
		/// </summary>
		/// <param name="tree">tree in elim round to query</param>
		public override bool IsFinalTree(EliminationTree tree)
		{
			return tree.Name == "ABC";
		}

		/// <summary>
		/// Determine if the elim bout is a medal (gold medal) bout.
		/// </summary>
		/// <returns>true if a medal bout, else false</returns>
		public override bool IsMedalBout(EliminationBout bout)
		{
			// The final of ABC is the gold bout; every F bout counts as a medal bout since F
			// decides the bronze.
			if (bout.ParentTable.ParentTree.Name == "ABC" &&
				bout.ParentTable.TableSize == 2)
				return true;

			if (bout.ParentTable.ParentTree.Name == "F")
				return true;

			return false;
		}

		/// <summary>
		/// Get the trees in loser pool priority (read order).
		/// </summary>
		/// <returns>an enumerable collection of EliminationTrees</returns>
		public override IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees)
		{
			// Fixed loser priority: ABC first, then F, then DE, then G if present; the list passed
			// in is not used.
			var finalLoserOrder = new List<EliminationTree> { TreeABC, TreeF, TreeDE };
			if (TreeG != null)
				finalLoserOrder.Add(TreeG);
			return finalLoserOrder;
		}

		/// <summary>
		/// Get the list of tables to use for reference assignments. These won't initially
		/// (may not ever) be in traversal order. The tables are not all sourced from the winner
		/// tree tho, so not as trivial as for single-elim type rounds.
		/// </summary>
		/// <returns>enumerable collection of tables in reference assignment order</returns>
		public override IEnumerable<TreeTable> GetRefReportTables()
		{
			var ltt = new List<TreeTable>();
			// go around the entire set of ABC tables queueing up tables as we go, except
			// we insert F tables where appropriate so they report out first.
			foreach (var tablenum in TreeABC.Tables)
			{
				// The F table is queued just before the final so the bronze reports out first.
				if (tablenum.TableSize == 2) // 4 => 2 and F==2
					ltt.Add(TreeF.Tables.First());
				ltt.Add(tablenum);
			}

			// then the DE tables and the G table
			ltt.Add(TreeDE.Tables.First());
			ltt.Add(TreeDE.Tables.Last());
			if (TreeG != null)
				ltt.Add(TreeG.Tables.First());
			return ltt;
		}

		/// <summary>
		/// Get the tables of the ABC tree for match ordering.
		/// </summary>
		/// <returns>A collection of tables for match ordering.</returns>
		public override IEnumerable<TreeTable> GetTablesForMatchOrdering()
		{
			return TreeABC.Tables;
		}

		/// <summary>
		/// Called for the APF8 case to set the matchOrder for the table size in the ABC,
		/// DE, F and G trees, where they exist.
		/// </summary>
		/// <param name="tt">table to set ordering for</param>
		/// <param name="ordering">ordering flag, i.e. MatchOrdering.Align</param>
		public override void SetMatchOrdering(TreeTable tt, MatchOrdering ordering)
		{
			// Each tree sets the table of the same size only if it has one, so missing tables and
			// a null G are passed over.
			SetOrderingInTable(TreeABC, tt.TableSize, ordering);
			SetOrderingInTable(TreeDE, tt.TableSize, ordering);
			SetOrderingInTable(TreeF, tt.TableSize, ordering);
			SetOrderingInTable(TreeG, tt.TableSize, ordering);
		}

		/// <summary>
		/// Get the ordering of tables for the tabbed match assignment report. This is also
		/// an APF-specific override.
		/// </summary>
		/// <returns>List of table sets representing the matches</returns>
		public override List<TreeTableSet> GetRefAssignmentTableSets()
		{
			var lltt = new List<TreeTableSet>();

			// add the first tree -- each table with more than 4 entries is its own table set
			foreach (var tablenum in TreeABC.Tables)
				if (tablenum.TableSize > 4)
					lltt.Add(new TreeTableSet(tablenum));

			// the 4s are reported as a set
			var t4ABC = TreeABC.GetTableOfSize(4);
			var t4DE = TreeDE.GetTableOfSize(4);

			var ltt = new List<TreeTable>();
			ltt.Add(t4ABC);
			ltt.Add(t4DE);
			lltt.Add(new TreeTableSet(ltt, TreeTableSet.TableSetType.APF8_4s));

			// next add the 2-table tables in a set, and make it optional
			var t2DE = TreeDE.GetTableOfSize(2);
			var t2G = TreeG == null ? null : TreeG.GetTableOfSize(2);

			ltt = new List<TreeTable>();
			ltt.Add(t2DE);
			if (t2G != null ) ltt.Add(t2G);
			lltt.Add(new TreeTableSet(ltt, TreeTableSet.TableSetType.APF8_2s));

			// for the last tree, show the bronze in a tab with the F table and call it
			// the "apfBronze" tab b/c that is an intermediate tab required by APF back
			// brackets, but is extra for fence-off-for-bronze back brackets.
			var t2F = TreeF.GetTableOfSize(2);

			ltt = new List<TreeTable>();
			ltt.Add(t2F);
			// This set repeats the DE and G tables of 2 with the F table for the bronze tab.
			ltt.Add(t2DE);
			if (t2G != null) ltt.Add(t2G);

			lltt.Add(new TreeTableSet(ltt, TreeTableSet.TableSetType.APF8_2sPlusBronze));

			// add in the gold and bronze if fenced off
			var goldTable = TreeABC.GetTableOfSize(2);
			// Gold and bronze are offered both together and as gold alone, for brackets with and
			// without a bronze fence-off.
			lltt.Add(new TreeTableSet(null, goldTable, t2F, TreeTableSet.TableSetType.GoldAndBronze));
			lltt.Add(new TreeTableSet(null, goldTable, null, TreeTableSet.TableSetType.Gold));

			// now for the report after the elims are complete ... report all tables (including byes)
			List<EliminationBout> allBouts = new List<EliminationBout>();

			// bouts of the tables with more than 4 entries
			foreach (var tablenum in TreeABC.Tables)
				if (tablenum.TableSize > 4)
					allBouts.AddRange(tablenum.GetBoutsWithoutByes(true));

			allBouts.AddRange(t4ABC.GetBoutsWithoutByes(true));
			allBouts.AddRange(t4DE.GetBoutsWithoutByes(true));
			allBouts.AddRange(goldTable.GetBoutsWithoutByes(true));
			allBouts.AddRange(t2F.GetBoutsWithoutByes(true));
			allBouts.AddRange(t2DE.GetBoutsWithoutByes(true));

			if (t2G != null)
				allBouts.AddRange(t2G.GetBoutsWithoutByes(true));

			if (allBouts.Any())
				lltt.Add(new TreeTableSet(allBouts));

			return lltt;
		}

		/// <summary>
		/// Get the bouts in the final tree ready to update plus the bouts that
		/// are effected in the second-to-last tree.
		/// </summary>
		/// <param name="numComps">Total comps in elim RR</param>
		/// <param name="apfRoundNum">APF round num ... 1-based</param>
		/// <returns>Enumerable of EliminationBouts to show on tabs at completion of round.</returns>
		public override List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum)
		{
			List<EliminationBout> lbout = new List<EliminationBout>();

			// 5 comps: nothing from the DE tree
			// 6 comps, round 2: the DE table of 2
			// 7 comps, round 2: second bout of the DE table of 4; round 3: the DE table of 2
			// 8 comps, round 2: the DE table of 4; round 3: the DE table of 2 and the G table

			if (apfRoundNum == 2)
			{
				// round 2: both bouts of the ABC table of 4
				var t4 = TreeABC.GetTableOfSize(4);
				// Assumes the ABC table of 4 always holds two bouts.
				lbout.Add(t4.Bouts.ElementAt(0));
				lbout.Add(t4.Bouts.ElementAt(1));
			}
			else if (apfRoundNum == 3)
			{
				// round 3: the 3rd/4th fence off
				var t2 = TreeF.GetTableOfSize(2);
				lbout.AddRange(t2.Bouts);
			}

			// the DE tables of 4 and 2
			var table2DE = TreeDE.GetTableOfSize(4);
			var table1DE = TreeDE.GetTableOfSize(2);

			// Five competitors put only one loser into the DE tree, so no DE bouts are added.
			if (numComps == 5)
			{
				// nothing more for 5 comps
			}
			else if (numComps == 6)
			{
				if (apfRoundNum == 2)
					lbout.AddRange(table1DE.Bouts);
			}
			else if (numComps == 7)
			{
				if (apfRoundNum == 2)
					lbout.Add(table2DE.Bouts.ElementAt(1)); // partial four only at slot 1
				if (apfRoundNum == 3)
					lbout.AddRange(table1DE.Bouts);
			}
			else if (numComps >= 8)
			{
				if (apfRoundNum == 2)
				{
					lbout.Add(table2DE.Bouts.ElementAt(0));
					lbout.Add(table2DE.Bouts.ElementAt(1));
				}
				if (apfRoundNum == 3)
				{
					lbout.AddRange(table1DE.Bouts);
					// G exists only for more than six competitors with every place fenced.
					if (TreeG != null)
					{
						var table1G = TreeG.GetTableOfSize(2);
						lbout.AddRange(table1G.Bouts);
					}
				}
			}

			return lbout;
		}

		/// <summary>
		/// Get tables for strip assignment dialog in the order to be numbered.
		/// This field is used by the "strip assignment dialog"... after the
		/// user numbers one of the tables, further tables in the list become
		/// numbered sequentially through the whole list.
		/// </summary>
		/// <returns>a list of tables.</returns>
		public override List<ITreeTable> GetTablesInStripAssignmentOrder()
		{
			List<ITreeTable> ltt = new List<ITreeTable>();

			// all bigger tables in the ABC tree
			foreach (var tt in TreeABC.Tables)
				if (tt.TableSize > 4)
					ltt.Add(tt);

			// the 4 table in that tree
			var table4ABC = TreeABC.GetTableOfSize(4);
			ltt.Add(table4ABC);

			// the 4 table in the other tree
			var table4DE = TreeDE.GetTableOfSize(4);
			ltt.Add(table4DE);

			// the finals in order from left to right, followed by
			// the 2F, followed by the 2DE
			var table2ABC = TreeABC.GetTableOfSize(2);
			ltt.Add(table2ABC);

			var table2F = TreeF.GetTableOfSize(2);
			ltt.Add(table2F);

			var table2DE = TreeDE.GetTableOfSize(2);
			ltt.Add(table2DE);

			var table2G = TreeG == null ? null : TreeG.GetTableOfSize(2);
			if (table2G != null)
				ltt.Add(table2G);

			return ltt;
		}

		/// <summary>
		/// Get an enumerable of tables in the order to be called to the call room.
		/// This is the natural order that spins down into the increment/decrement below.
		/// </summary>
		/// <param name="callRoomFrom">callroom from binary number</param>
		/// <returns>a collection of tables to call from, in calling order</returns>
		public override List<ITreeTable> GetCallRoomTables(int callRoomFrom)
		{
			List<ITreeTable> ltt = new List<ITreeTable>();

			// add in [16]-X-[2], FROM hardest case: X=ABC [16]-ABC-[2]
			for (int numComps = callRoomFrom; numComps > 1; numComps /= 2)
			{
				// get table from tree ABC
				var ttABC = TreeABC.GetTableOfSize(numComps);
				if (ttABC != null)
					ltt.Add(ttABC);
			}

			// [8]-F-[4] ... which is really just 2F.
			if (callRoomFrom > 2 && TreeF != null)
				ltt.AddRange(TreeF.Tables);

			// [8]-DE-[4] ... which is just the 4DE for any reporting size < 8
			if (callRoomFrom > 4 && TreeDE != null)
			{
				ltt.AddRange(TreeDE.Tables);
				if (TreeG != null)
					ltt.AddRange(TreeG.Tables);
			}
			return ltt;
		}

		/// <summary>
		/// Get competitors which are advanced in the elimination area.
		/// </summary>
		public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors()
		{
			ValueSortedDictionary<Competitor, Seed> advanced = new ValueSortedDictionary<Competitor, Seed>();

			// get the one comp in the final tree that has won the last table
			var lastWinners = TreeABC.GetTableWinnersSeeded((TreeABC.NumTables - 1), false);

			// they were already resolved/fenced as winners ... just give them the proper
			// results set by putting them in the right seed order.
			AssignSeeds(1, lastWinners, advanced);

			return advanced;
		}

		/// <summary>
		/// Get competitors which are eliminated in the elimination area.
		/// This isn't fully correct for the "F2:ABC-8-4-2" bracket.
		/// </summary>
		public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors()
		{
			ValueSortedDictionary<Competitor, Seed> eliminated = new ValueSortedDictionary<Competitor, Seed>();
			// Counting the first table's competitors leaves byes out; places are then handed out
			// downward from this value.
			int nextLowSeed = TreeABC.Tables.First().GetTableCompetitors().Count() + 1; // get this off 1st table so we don't have to count byes
			int iTableABC = 0;

			/* The logic here is to work away from the top tables down to the finals,
			which is the last set to be added to the map, since they consist of gold, bronze, and the group for which
			it is undetermined what won. */

			// All ABC tables of 16 or more.
			foreach (var tt in TreeABC.Tables)
			{
				// Tables of 16 or more are taken first; the loop stops at the table of 8, and
				// iTableABC ends on its index.
				if (tt.TableSize < 16)
					break;
				if (!CollectWDXCompetitors(tt, null, eliminated, ref nextLowSeed))
					return eliminated;				
				++iTableABC;
			}

			var tabcB2 = TreeABC.Tables.ElementAt(iTableABC);
			var tdeLoser4 = TreeDE.Tables.First();
			// Losers of the table of 8 that went on to the DE tree are left out here and placed
			// from DE.
			if (!CollectWDXCompetitors(tabcB2, tdeLoser4, eliminated, ref nextLowSeed))
				return eliminated;

			// collect additional map items from the G tree, if it exists and if it's fenced off
			var tdeLoser2 = TreeG == null ? null : TreeG.Tables.First();
			// With no G tree the whole DE table of 4 is placed here; with G, its losers are held
			// back for G.
			if (!CollectWDXCompetitors(tdeLoser4, tdeLoser2, eliminated, ref nextLowSeed))
				return eliminated;

			// collect the remaining comps from the G tree, include the winner
			if (!CollectRemainingCompetitors(tdeLoser2, true, eliminated, ref nextLowSeed))
				return eliminated;

			// collect the remaining comps from the DE tree with 2 comps, include the winner
			var tdeLoser2b = TreeDE.Tables.Last();
			if (!CollectRemainingCompetitors(tdeLoser2b, true, eliminated, ref nextLowSeed))
				return eliminated;

			// collect the loser comps in the F4 and F2 tables for as yet undetermined comps
			var f4 = TreeABC.Tables.ElementAt(iTableABC + 1);
			var f2 = TreeF.Tables.First();
			if (!CollectWDXCompetitors(f4, f2, eliminated, ref nextLowSeed))
				return eliminated;

			if (!CollectRemainingCompetitors(f2, true, eliminated, ref nextLowSeed))
				return eliminated;

			// collect remaining comps in the last table, without the winner
			var table4 = TreeABC.Tables.ElementAt(iTableABC + 2);
			// The final winner is left out because GetAdvancingCompetitors places them.
			CollectRemainingCompetitors(table4, false, eliminated, ref nextLowSeed);

			// Without the fence-off the two semifinal losers' places are reconciled to a shared 3.
			if (!FenceOffForThird)
				Adjust3TSeeds(eliminated, null); // fence (2F) is not offered

			return eliminated;
		}

		/// <summary>
		/// Visitor accessor.
		/// </summary>
		/// <param name="visitor">the visitor</param>
		/// <param name="args">args to the visitor</param>
		/// <returns>Return value is an object -- this can be anything</returns>
		public override object AcceptVisitor(IElimTypeVisitor visitor, params object[] args)
		{
			return visitor.VisitAPF8(this, args);
		}

		/// <summary>
		/// Implement parent-finding behavior for APF8, using the known layout
		/// of the trees.
		/// </summary>
		/// <param name="bout">bout to find the parent of</param>
		/// <param name="bTop">direction to strip you wanna go</param>
		/// <returns>previous bout, or null if there isn't one</returns>
		public static EliminationBout GetPrevBout(EliminationBout bout, bool bTop)
		{
			// Assumes the bout's round uses APF8 behavior; any other behavior makes this cast
			// throw.
			var aPF8 = (AllPlacesFenced8)((EliminationRound)bout.ParentRound).Behavior;
			var parentTree = bout.ParentTable.ParentTree;

			if (parentTree == aPF8.TreeF)
				return aPF8.TreeABC.GetTableOfSize(4).Bouts.ElementAtOrDefault(bTop ? 0 : 1);

			if (parentTree == aPF8.TreeDE)
			{
				// same tables for both dirs of travel
				return aPF8.TreeABC.GetTableOfSize(8).Bouts.ElementAtOrDefault((bout.BoutIndex * 2) + (bTop ? 0 : 1));
			}

			if (parentTree == aPF8.TreeG)
				return aPF8.TreeDE.GetTableOfSize(4).Bouts.ElementAtOrDefault(bTop ? 0 : 1);

			return null;
		}
	}
}
