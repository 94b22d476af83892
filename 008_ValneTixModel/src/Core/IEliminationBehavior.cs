/*
 * Contract for one elimination format inside an elimination round. It validates the active count
 * against a responder, builds its trees from the active competitors (returning swap logs), and
 * sets or clears bout scores while asking a responder for confirmations. It exposes its tables in
 * the orders needed for referee reports, match ordering, strip assignment and the call room, and
 * reports eliminated, advancing and exiting competitors with their seeds. AcceptVisitor lets an
 * IElimTypeVisitor dispatch on the concrete format.
 */
using System.Collections.Generic;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public interface IEliminationBehavior
	{
		object AcceptVisitor(IElimTypeVisitor visitor, params object[] args);
		bool ValidateStart(int numActive, IChangeRoundResponder resp);
		List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp);
		/// <summary>
		/// SetBoutScores takes a change tracker as well as the responder, while ClearBoutScores
		/// takes only the responder.
		/// </summary>
		bool SetBoutScores(EliminationBout bout, BoutScore bs1, BoutScore bs2, IChangeElimBoutScoreResponder resp, ElimBoutChangeTracker ebcTracker);
		bool ClearBoutScores(EliminationBout bout, IChangeElimBoutScoreResponder resp);
		void SeedDependentTrees(EliminationBout bout);
		bool IsFinalTree(EliminationTree tree);
		bool IsMedalBout(EliminationBout bout);
		IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees);
		IEnumerable<TreeTable> GetRefReportTables();
		List<TreeTableSet> GetRefAssignmentTableSets();
		IEnumerable<TreeTable> GetTablesForMatchOrdering();
		void SetMatchOrdering(TreeTable tt, MatchOrdering ordering);
		IEnumerable<TreeTable> GetTablesOfSize(int size);
		List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum);
		List<ITreeTable> GetTablesInStripAssignmentOrder();
		List<ITreeTable> GetCallRoomTables(int callRoomFrom);

		bool FenceOffForThird { get; set; }
		bool FenceOffForThirdAvailable { get; }
		TreeTable LastWinnerTable { get; }
		bool AdvancesSingleCompetitor { get; }
		bool IsPartialAPF { get; }
		EliminationTree FenceOffTree { get; }
		ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors();
		ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors();
		IEnumerable<CompSeedPair> GetCompsExitingElimRound();
	}
}
