using System;
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Elimination round screen: the tableau, its bouts, strips, referees and printouts; it also
    /// plans the strips of the next round.
    /// </summary>
    public interface IElimRoundView : IRoundView, IAssignNextRoundRefStripsView
    {
        void UpdateRound(IUnitOfWork uow, EliminationRound er);
        void UpdateViewSets(IEliminationBehavior behavior);
        long GetSelectedCompetitorID();
        /// <summary>
        /// An ID of 0 clears the selection.
        /// </summary>
        void SetSelectedCompetitorID(long compID);
        void SetupTeamMatch(IUnitOfWork uow, EliminationBout bout);
        void EditBout(IUnitOfWork uow, long boutID, Tournament t);
        bool EditBoutOptions(IUnitOfWork uow, EliminationBout bout);
        bool ShowRefChangeFIEReport(FencingEvent ev, Referee oldRef, Referee newRef, EliminationBout bout);
        IEnumerable<Person> GetNewReferes(IUnitOfWork uow, Tournament t);
        bool AssignStrips(IUnitOfWork uow, EliminationRound er);
        bool ConfirmUpdateEventTime(DateTime eventTime, DateTime earliestBout);
        void AssignReferees(IUnitOfWork uow, EliminationRound er, List<TreeTableSet> ttSets);
        void ShowCallReport(EliminationRound er);
        void PrintRefTableau(EliminationRound er);
        void ShowStripAssignments(EliminationRound er, Dictionary<Competitor, Tuple<string, DateTime?, int>> strips);
        void PrintTableau(EliminationRound er);
        /// <summary>
        /// Returns the bouts printed (null when nothing was) and whether to mark them printed.
        /// </summary>
        (IEnumerable<EliminationBout> printedBouts, bool markPrinted) PrintBouts(EliminationRound er);
        void PrintBlankBout(EliminationRound er);
        void PrintBagTags(EliminationRound er);
        void PrintMatchSummaries(EliminationRound er);
        void BulkEditBoutPrintedStatus(IEnumerable<EliminationBout> bouts);
        void ShowResultsSoFar(EliminationRound er);
        bool ConfirmFenceOffRemoval();
        bool ConfirmFillWithRandomScores();
        /// <summary>
        /// Returns the two competitors to swap, or null when cancelled.
        /// </summary>
        IEnumerable<Competitor> GetCompetitorsToSwap(IEnumerable<Competitor> swappable);
        bool ShowSwapTableauCompsChangeReport(FencingEvent ev, Competitor c1, Competitor c2, TreeTable table);
        bool ConfirmReleaseHold();
        bool ShowSetMatchOrder(EliminationRound er);
        void ShowMobileTeamSetup(IUnitOfWork uow, List<TeamMatch> teamMatches);
        void ShowSwapLog(FencingEvent ev, IEnumerable<ElimSwapLog> swaps);
        void ShowTieLog(FencingEvent ev, IEnumerable<ElimTieLog> ties);
        bool ShowLateRoundOptions(EliminationRound er);
    }
}
