using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// Class defines basic behaviors which differ among the different types of
	/// elimination trees -- APF8, APF6, SingleTable, and DoubleElim.
	/// 
	/// This is the base class for such behavioral delegations.
	/// It is used primarily by EliminationTree, but also in EliminationRound
	/// and various places for elimination place reports.
	/// </summary>
	public abstract class EliminationBehavior : IEliminationBehavior
	{
		#region Private Fields
		/// <summary>
		/// Reference to parent elimination round.
		/// </summary>
		private EliminationRound m_parentRound;
		#endregion

		#region IEliminationBehavior Implementation
		/// <summary>
		/// Accept visitor class which implements this particular type of elimination behavior.
		/// 
		/// This visitor implements the application programmers interface for
		/// this type of elimination behavior class. Other classes in the model and view
		/// layers of the App use this interface for behaviors which are specific to the
		/// type of elimination tree.
		/// 
		/// This says, accept the visitor for the specific instance of the behavior class.
		/// </summary>
		/// <param name="visitor">IElimTypeVisitor interface of similarly-named visitor class.</param>
		/// <param name="args">Parameters (any number) to pass to the visitor's function in addition to this behavior's params.</param>
		/// <returns>object of a type specified by the visitor overrides</returns>
		public abstract object AcceptVisitor(IElimTypeVisitor visitor, params object[] args);

		/// <summary>
		/// Validate that the number of active comps is valid for this type of tree.
		/// This is used mainly for APF trees, which cannot be fenced off correctly
		/// if they do not meet certain criteria.
		/// </summary>
		/// <returns>true if comps are valid, else false</returns>
		public abstract bool ValidateStart(int numActive, IChangeRoundResponder resp);

		/// <summary>
		/// Initialize trees for creating a new elimination round using the competitor list.
		/// Includes seeding and any other dependency setup such as fence for 3rd, etc.
		/// This is called from CreateRoundDlg.
		/// </summary>
		/// <param name="activeComps">collection of active competitors</param>
		/// <param name="nrp">New round parameters.</param>
		/// <returns>list of Elimination Swap Log entries</returns>
		public abstract List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp);

		/// <summary>
		/// Determine if the elimination tree is a final (medal) tree, i.e.
		/// goes to gold and may thus go to bronze.
		/// </summary>
		public abstract bool IsFinalTree(EliminationTree tree);

		/// <summary>
		/// Determine if the elim bout is a medal (gold medal) bout.
		/// </summary>
		/// <returns>true if medal, false if not</returns>
		public abstract bool IsMedalBout(EliminationBout bout);

		/// <summary>
		/// Get the trees in loser pool priority (read order).
		/// </summary>
		public abstract IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees);

		/// <summary>
		/// Get an enumerable set of tables for the reference assignment report,
		/// in the order they are to be reported to refs.
		/// E.g. for APF8 the penultimate losers are queued before the other two semis.
		/// </summary>
		public abstract IEnumerable<TreeTable> GetRefReportTables();

		/// <summary>
		/// Get an enumerable set of tables for order of assignment to initial matches.
		/// Candidates are DE for APF8 and Single if 5th Pl not fenced.
		/// </summary>
		/// <returns>enumerable set of tables.</returns>
		public abstract IEnumerable<TreeTable> GetTablesForMatchOrdering();

		/// <summary>
		/// Set the order in which the tables report -- primarily for double-elim.
		/// Generally the losers go first, then the winners.
		/// </summary>
		/// <param name="tt">table to set ordering for -- used to get size</param>
		/// <param name="ordering">MatchOrdering flag value</param>
		public abstract void SetMatchOrdering(TreeTable tt, MatchOrdering ordering);

		/// <summary>
		/// Get the tables to report by ref assignment report.
		/// Elim rounds may assign multiple tables to one referee as they travel around
		/// the amphitheatre. Each enumerable of TreeTableSets in returned collection
		/// is what the referee reports for each time he comes around to that strip.
		/// It's usually a list of one table set, but for elims of 12, 16 and 24 for example,
		/// it's a list of multiple table sets.
		/// </summary>
		/// <returns>list of tree table sets</returns>
		public abstract List<TreeTableSet> GetRefAssignmentTableSets();

		/// <summary>
		/// Get the bouts in the final tree ready to update plus the bouts that
		/// are effected in the second-to-last tree.
		/// </summary>
		/// <param name="numComps">Total comps in elim RR</param>
		/// <param name="apfRoundNum">APF round num ... 1-based</param>
		/// <returns>enumerable set of elimination bouts.</returns>
		public abstract List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum);

		/// <summary>
		/// Get tables for strip assignment dialog in the order to be numbered.
		/// This field is used by the "strip assignment dialog.
		/// After the user numbers one of the tables, further tables in the
		/// list become numbered sequentially through the whole list,
		/// then wrap around from the beginning if occupied by previous rounds.
		/// This order of list items overrides the general order for the
		/// particular type of elim tree to get the user-chosen order.
		/// </summary>
		public abstract List<ITreeTable> GetTablesInStripAssignmentOrder();

		/// <summary>
		/// Get an enumerable of tables in the order to be called to the call room.
		/// Callroom tables are based on a specific number from [16-2] and are used MatchAssignmentDlg
		/// and MatchAssignment.cs to determine the order in which comps are called to the call room.
		/// </summary>
		/// <param name="callRoomFrom"></param>
		public abstract List<ITreeTable> GetCallRoomTables(int callRoomFrom);

		/// <summary>
		/// Is this an elimination with a partial APF -- that is, not all places are fenced.
		/// </summary>
		public abstract bool IsPartialAPF { get; }

		/// <summary>
		/// Check for FenceOffOffered.
		/// </summary>
		public abstract bool FenceOffForThirdAvailable { get; }

		/// <summary>
		/// Get or set bool indicating if they are fencing off for 3rd/4th
		/// Setter causes an undoable action by changing matches in the DE tree.
		/// </summary>
		public abstract bool FenceOffForThird { get; set; }

		/// <summary>
		/// The last table of the winner tree.
		/// </summary>
		public abstract TreeTable LastWinnerTable { get; }

		/// <summary>
		/// Determine if elim type trees only advance 1 comp
		/// </summary>
		/// <returns>true if 1 comp is to be advanced to final, false if 2 are to be advanced</returns>
		public abstract bool AdvancesSingleCompetitor { get; }

		/// <summary>
		/// Get the fence off tree, if any.
		/// </summary>
		/// <returns>tree if there is one, null if not.</returns>
		public abstract EliminationTree FenceOffTree { get; }

		/// <summary>
		/// Seed trees that are dependent on win/losses in other trees.
		/// </summary>
		public abstract void SeedDependentTrees(EliminationBout bout);

		/// <summary>
		/// Get competitors which are eliminated in the elimination area.
		/// Used to obtain a seeding for the pool round.
		/// This isn't fully correct for unfenced elims.
		/// </summary>
		public abstract ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors();

		/// <summary>
		/// Get competitors which are advanced in the elimination area.
		/// </summary>
		public abstract ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors();
		#endregion

		/// <summary>
		/// Construct the EliminationBehavior class.
		/// </summary>
		protected EliminationBehavior()
		{
		}

		/// <summary>
		/// Construct tree behavior class.
		/// </summary>
		/// <param name="parentRound">parent round</param>
		protected EliminationBehavior(EliminationRound parentRound)
		{
			// Null only when built through the parameterless constructor for loading; members that
			// reach the parent round assume it has been set by then.
			m_parentRound = parentRound;
		}

		/// <summary>
		/// Get parent round
		/// </summary>
		protected EliminationRound ParentRound
		{
			get { return m_parentRound; }
		}

		/// <summary>
		/// These are statements that need to be executed prior to clearing the scores.
		/// It is used by single table matches, where a third unfenced match may request
		/// clearing the matches dependent on the bout that has the score cleared.
		/// Empty by default.
		/// </summary>
		/// <param name="bout">bout being cleared.</param>
		/// <param name="responder">user interface confirmation of dependent bout clear action.</param>
		/// <returns>true if scores are to be cleared go ahead, false if not.</returns>
		protected virtual bool OnPreClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
		{
			// With no responder there is nobody to ask, so the clear goes ahead unconfirmed.
			return responder == null ? true : responder.OnConfirmClear();
		}

		/// <summary>
		/// Clear elim bout scores. This could have a cascading effect.
		/// </summary>
		/// <param name="bout">bout for which to clear the scores.</param>
		/// <param name="responder">user interface input</param>
		/// <returns>true if data was changed and undoable action is added.</returns>
		public virtual bool ClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder responder)
		{
			// The pre-clear hook runs before anything changes, so a refusal leaves the bout and
			// its dependants untouched.
			if (!OnPreClearBoutScores(bout, responder))
				return false;
			bout.ClearScores();
			return true;
		}

		/// <summary>
		/// Overrideable method to process the setting of the bout scores.
		/// Covers special AFP unfenced 3rd/4th procedure.
		/// </summary>
		/// <param name="bout">bout in which we are setting the scores</param>
		/// <param name="bs1">first bout score</param>
		/// <param name="bs2">second bout score</param>
		/// <param name="resp">containing object for UI callback</param>
		/// <param name="ebcTracker">The elim bout change tracker to add any bouts to that need to be fenced.</param>
		/// <returns>true if success else false</returns>
		public virtual bool SetBoutScores(EliminationBout bout, BoutScore bs1,
			BoutScore bs2, IChangeElimBoutScoreResponder resp,
			ElimBoutChangeTracker ebcTracker)
		{
			// The fenced state is read before the scores are set so the time mark is added only on
			// the transition to all-fenced, not again on later edits.
			bool bAllFenced = bout.ParentTable.AllBoutsFenced;
			bout.SetScores(bs1, bs2, ebcTracker);

			// if all bouts in a table are fenced, it's a good time to
			// inject a time mark, as the table bouts are all linked
			if (resp != null && !bAllFenced && bout.ParentTable.AllBoutsFenced)
			{
				// The responder supplies the mark text; a null responder means no time mark is
				// added at all.
				string sTimeMark = resp.OnGetAllBoutsInTimeMark(bout.ParentTable.ParentTree, bout.ParentTable.TableNum);
				m_parentRound.ParentEvent.AddTimeMark(false, sTimeMark);
			}
			return true;
		}

		#region setting matchOrder helpers

		/// <summary>
		/// Set matchOrder for a tree table.
		/// </summary>
		/// <param name="tree">tree in which to find table being re-ordered.</param>
		/// <param name="tableSize">Size of table that is being re-order (used for identifying no-op trees</param>
		/// <param name="ordering">value to set</param>
		protected virtual void SetOrderingInTable(EliminationTree tree, int tableSize, MatchOrdering ordering)
		{
			if (tree == null)
				return;

			// A tree with no table of this size is skipped, so one ordering call can be applied
			// across trees of different depths.
			var tt = tree.GetTableOfSize(tableSize);
			if (tt != null)
			{
				tt.Ordering = ordering;
			}
		}
		#endregion

		/// <summary>
		/// Show what competitors are exiting the elim tree now through the LostQ/LosersPool.
		/// Returns null if not supported.
		/// </summary>
		/// <returns>a list of comp/seed for comps exiting the elim tree or null as indicated</returns>
		public virtual IEnumerable<CompSeedPair> GetCompsExitingElimRound()
		{
			// no-op
			return null;
		}

		/// <summary>
		/// Allocate seeded competitors in the high seed range from runLowSeed, going up until count is reached.
		/// All seeds are high by definition.
		/// </summary>
		/// <param name="seedStart">Place from 1-[Num Comps] in which to start assigning this batch of competitors.</param>
		/// <param name="icomps">competitors to insert.</param>
		/// <param name="compSeeds">seed dictionary to add by-round seeding info to.</param>
		protected void AssignSeeds(int seedStart, IEnumerable<Competitor> icomps, ValueSortedDictionary<Competitor, Seed> compSeeds)
		{
			// Materialized once because the sequence is walked twice and counted; the two passes
			// must see the same order.
			List<Competitor> comps = icomps.ToList();
			int count = comps.Count;
			// Nothing to assign, and the look-ahead below assumes at least one entry.
			if (count == 0)
				return;

			int nextEntrySlot = 0; // occupied number along advancing from left

			// get the seeding for each entry before replacing it
			Seed[] seeds = new Seed[count];
			// All source seeds are captured before any are overwritten, since the tie check
			// compares each entry with the next original value.
			foreach (var comp in comps)
			{
				seeds[nextEntrySlot] = new Seed(m_parentRound.GetSeed(comp));
				++nextEntrySlot;
			}

			// assign the tie break equal places
			bool bWithinAtieBreak = false;
			// Entries are expected in seed order so tied originals are adjacent. Example with
			// NumByes 0, seedStart 5 and originals 7, 7, 9: places become 5 (tied), 5 (tied), 7.
			for (int j = 0; j < count; j++)
			{
				// Inside a run of ties every entry copies the place of the first one, so the run
				// shares one place and the next untied entry resumes at seedStart + j, skipping
				// the shared slots.
				if (bWithinAtieBreak)
				{
					// we're within a batch of tied comps. Are we leaving it on the next one?
					if (j < count - 1 && seeds[j + 1].Value != seeds[j].Value)
					{
						// next one is final, leave this one in the tieBrk state though
						bWithinAtieBreak = false; // no more ties
					}
					// tied comps share the place of the previous comp
					seeds[j] = new Seed(seeds[j - 1].Value, true);
				}
				else
				{
					// check if entering a tiebreak state
					if (j < count - 1 && seeds[j + 1].Value == seeds[j].Value)
						bWithinAtieBreak = true;

					// current advancing seeds - normal case
					seeds[j] = new Seed(m_parentRound.NumByes + seedStart + j, bWithinAtieBreak);
				}
			}

			// write them in
			nextEntrySlot = 0;
			foreach (var comp in comps)
			{
				// Add rather than assignment, so a competitor already in the dictionary is not
				// expected here.
				compSeeds.Add(comp, seeds[nextEntrySlot]);
				++nextEntrySlot;
			}
		}

		/// <summary>
		/// This adjusts the seeds for elims with unfenced 3rd/4th -- which have the
		/// entire set of 3s in the elims, and the 4s vary. Also, A 3rd place comp is
		/// lower seed (3) than a 4th place comp, for example between the AB semis and C semis.
		/// </summary>
		/// <param name="eliminated">ValueSortedDictionary of eliminated comps/seeds</param>
		/// <param name="fenceOffTree">the tree to get fence off matches from (should always be => TreeF)</param>
		protected void Adjust3TSeeds(ValueSortedDictionary<Competitor, Seed> eliminated, EliminationTree fenceOffTree)
		{
			Competitor comp1 = null;
			Competitor comp2 = null;
			// look for the two comps with the wrong seeding and fix them
			foreach (var comp in eliminated.Keys)
			{
				Seed seed = eliminated[comp];
				// With the bronze not fenced, placement leaves one semifinal loser at 3 and the
				// other at 3 or 4; they are collected here as a pair.
				if (seed.Value == 3)
				{
					if (comp1 == null)
						comp1 = comp;
					else
						comp2 = comp;
				}
				if (seed.Value == 4)
					comp2 = comp;
			}
			// Both are needed; with fewer than two there is nothing to reconcile.
			if (comp1 == null || comp2 == null)
				return;
			// Without a fence-off tree the order between them is unknown, so both get a tied 3.
			if (fenceOffTree == null)
			{
				// i.e. doubleElim ... it shouldn't give false placements
				eliminated[comp1] = new Seed(3, true);
				eliminated[comp2] = new Seed(3, true);
			}
			else if (fenceOffTree.GetTableLosersSeeded(0, false, false, false).FirstOrDefault() == comp1)
			{
				eliminated[comp2] = new Seed(3, false);
				eliminated[comp1] = new Seed(4, false);
			}
			else
			{
				eliminated[comp1] = new Seed(3, false);
				eliminated[comp2] = new Seed(4, false);
			}
		}

		/// <summary>
		/// Work with a single loser table in a 16-WDX-32 table set, and see what
		/// losers in loserTable have not yet been assigned seeds, then fence them.
		/// This method will fence in a block of comps that lost for curTable,
		/// provided that curTable is currently all-fenced.
		/// </summary>
		/// <param name="curTable">Such as DE-16 afg the WDX-32</param>
		/// <param name="loserTable">2nd to last table such as the DE-32.</param>
		/// <param name="eliminated">ValueSortedDictionary of eliminated comps/seeds</param>
		/// <param name="nextLowSeed">In/Out: the seed of the next seed to assign, decrements on exit by the number assigned</param>
		protected virtual bool CollectWDXCompetitors(TreeTable curTable, TreeTable loserTable,
			ValueSortedDictionary<Competitor, Seed> eliminated, ref int nextLowSeed)
		{
			// A missing table adds nothing and does not stop the caller's chain.
			if (curTable == null)
				return true;

			// fail if not fenced (in less we are at the top)
			if (!curTable.AllBoutsFenced)
				return false;

			// get the losers and de-dup with the losers from the low order tree
			var allWdxLosers = curTable.GetTableLosersSeeded(false, false, true);
			var compsPreTabulated = loserTable == null ? new List<Competitor>() : loserTable.GetTableCompetitors();
			// Competitors already in the lower table are left out; they are placed later from that
			// table.
			var fenceInTheseComps = allWdxLosers.Except(compsPreTabulated);

			// "insert" them, if they exist
			if (fenceInTheseComps.Any())
			{
				// go back from the current low index the number inserted
				AssignSeeds(nextLowSeed - fenceInTheseComps.Count(), fenceInTheseComps, eliminated);
				nextLowSeed -= fenceInTheseComps.Count();
			}

			return true;
		}

		/// <summary>
		/// This due diligence resolves the final comp pool, and any comps from the finals not yet resolved,
		/// as appropriate. It assigns seed 2F to the undesignated finalist.
		/// </summary>
		/// <param name="curTable">Table under consideration in the last full level of elims</param>
		/// <param name="bIncludeWinner">true to include the winner in the collection (should only be for the undesignated comp).</param>
		/// <param name="eliminated">ValueSortedDictionary of eliminated comps/seeds</param>
		/// <param name="nextLowSeed">In/Out: the seed of the next seed to assign, decrements on exit by the number assigned</param>
		protected virtual bool CollectRemainingCompetitors(TreeTable curTable, bool bIncludeWinner, ValueSortedDictionary<Competitor, Seed> eliminated, ref int nextLowSeed)
		{
			if (curTable == null)
				return true;

			// fail if not fenced (in less we are at the top)
			if (!curTable.AllBoutsFenced)
				return false;

			// add the losers - naturally the winner won't be in here but we'd like to put them in before
			// possibly adding the winner below because it's likely the losering comp is in 3rd or 4th to make seeds nice.
			var runLosers = curTable.GetTableLosersSeeded(false, false, true);
			// Losers go in before the winner so the winner takes the higher place just above them.
			if (runLosers.Any())
			{
				// go back from the current low index the number inserted
				AssignSeeds(nextLowSeed - runLosers.Count(), runLosers, eliminated);
				nextLowSeed -= runLosers.Count();
			}

			// also add the winners if required.
			if (bIncludeWinner)
			{
				// The winner is added only when asked, for a table whose winner goes no further in
				// this round.
				var winner = curTable.GetTableWinnersSeeded(false);
				if (winner.Any())
				{
					// go back from the current low index the number inserted
					AssignSeeds(nextLowSeed - winner.Count(), winner, eliminated);
					nextLowSeed -= winner.Count();
				}
			}

			return true;
		}

		/// <summary>
		/// Get all tables of the specified size from any tree.
		/// </summary>
		/// <param name="size">size of tables to get.</param>
		public virtual IEnumerable<TreeTable> GetTablesOfSize(int size)
		{
			// Trees without a table of this size are skipped, so the result can hold fewer tables
			// than trees.
			List<TreeTable> lttOfSize = new List<TreeTable>();
			foreach (var tree in ParentRound.Trees)
			{
				TreeTable tt = tree.GetTableOfSize(size);
				if (tt != null)
					lttOfSize.Add(tt);
			}
			return lttOfSize;
		}
	}
}
