/*
 * Defines what a pool round screen offers its presenter. The presenter can read the current
 * selection and edits: pool, competitor, strip, scheduled time, and the verified and printed
 * flags. The view confirms destructive steps such as clearing scores or referees, picks
 * latecomers, teams and referees to add, and prints, exports and shows reports. Pickers that query
 * data take an IUnitOfWork, plus the event or tournament, from the presenter. Because the
 * interface inherits IRoundView and IAssignNextRoundRefStripsView, an implementation must handle
 * those callbacks too.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;

namespace ValneTix.Presenters
{
    public interface IPoolRoundView : IRoundView, IAssignNextRoundRefStripsView
    {
        void UpdateRound(IUnitOfWork uow, Round r);
        void EndSetupMode();
        long GetSelectedPoolID();
        string GetStripNum();
        /// <summary>
        /// Returns a nullable DateTime, so the presenter must handle null when no time has been
        /// entered.
        /// </summary>
        DateTime? GetScheduledTime();
        bool GetScoresVerified();
        bool GetPoolPrinted();
        long GetSelectedCompetitorID();
        /// <summary>
        /// Pairs with GetSelectedCompetitorID: the presenter can read the selection by ID and set
        /// it back by ID.
        /// </summary>
        void SetSelectedCompetitorID(long id);
        void SwitchToPool(int poolNum);
        /// <summary>
        /// Both bool flags are passed by position, so callers must keep their order. The view
        /// returns a single WithdrawParams describing the choice.
        /// </summary>
        WithdrawParams SelectWDX(IEnumerable<Competitor> comps, bool bAllowIncorrectlyEntered, bool bAnyScores);
        Competitor SelectUnWDX(Round round, IEnumerable<Competitor> wdx);
        IEnumerable<Competitor> GetReorderedCompetitors(PoolData pd);
        void ShowNoMovableCompetitorsWarning();
        /// <summary>
        /// Returns the competitor to move and, through two out parameters, the destination pool and
        /// an optional partner for a swap. An implementation must assign both outs on every path,
        /// even when nothing is chosen.
        /// </summary>
        Competitor GetCompetitorMove(PoolData srcPool, PoolRound pr, out PoolData destPool, out Competitor swapWith);
        bool ConfirmClearScores();
        bool ConfirmClearRefs();
        bool ConfirmRandomScores();
        bool ConfirmBulkRandomScores();
        bool ConfirmEndSetupMode();
        bool WarnMissingStripOrTime();
        bool ShowBoutOrder(IUnitOfWork uow, PoolData pd);
        void ShowLayoutLog(string log);
        void ShowTooManyFencersError();
        /// <summary>
        /// The late-fencer pickers take the unit of work, the event and the tournament ID, so the
        /// view can search people in the presenter's context.
        /// </summary>
        Person GetLateFencer(IUnitOfWork uow, FencingEvent ev, long tournID, IAuthorityData authData);
        Team GetLateTeam(IUnitOfWork uow, TeamEvent ev, long tournID);
        void ShowLateFencerAlreadyInEventError(Person f);
        bool ConfirmAddIneligibleLatecomer(Person f, Eligibility el);
        bool ConfirmAddIneligibleTeamFencer(Person f, Eligibility el);
        bool ConfirmTeammateOrderOnAddLatecomer();
        /// <summary>
        /// maxNum caps the count the presenter asks for; the sequence returned comes from the view.
        /// </summary>
        IEnumerable<Person> GetFencersToAdd(IUnitOfWork uow, int maxNum, FencingEvent ev, long tournID, IAuthorityData authData);
        bool ShowRefChangeReport(FencingEvent ev, int poolNum, Referee oldRef, Referee newRef);
        void PrintPools(PoolRound pr, PoolData singlePool, bool bHasDivs, bool bHasRatings);
        void PrintBoutTickets(PoolData pool);
        bool AssignStrips(PoolRound pr);
        void AssignReferees(IUnitOfWork uow, PoolRound pr);
        /// <summary>
        /// Receives both the event time and the earliest pool time, so the view can show both to
        /// the user before returning its choice.
        /// </summary>
        bool ConfirmUpdateEventTime(DateTime eventTime, DateTime earliestPool);
        void ShowPoolAssignments(PoolRound pr);
        void ShowRefPoolAssignments(PoolRound pr);
        void AnnounceBoutNotFound();
        void PrintPoolSummary(PoolRound pr);
        void PrintScoreSummary(PoolRound pr);
        void CreateC73PReport(PoolRound pr);
        IEnumerable<Person> GetNewReferes(IUnitOfWork uow, Tournament t);
        void SetupTeamMatch(IUnitOfWork uow, PoolData pd);
        void SelectFirstScoreBox();
        void ExportToVSM(VSMPoolExporter exporter);
        string GetVSMImportFile();
        /// <summary>
        /// Overload of the main view's EditABCTeamMatch shape: here the view gets the list of all
        /// matches, not the pool.
        /// </summary>
        bool EditABCTeamMatch(ABCTeamMatch match, List<ABCTeamMatch> allMatches);
        void PrintPoolABCMatchLabels(PoolData pd);
        bool ShowMoveBetweenPoolsFIEChangeReport(FencingEvent ev, Competitor c, IPool srcPool, IPool destPool);
        void ShowNoSlotsForAdditionalFencers();
        void ShowMustFixPoolsBeforeAdd();
        void ShowTemporaryResults(FencingEvent ev, IEnumerable<TemporaryPoolResult> results);
        (int? newNum, bool bClearBarrage) GetNumToPromote(int numComps, int curNumToPromote, bool bBarrage, bool bAllowBarrage);
        void ShowABCIndividualResults(FencingEvent ev, List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults);
        void ShowPromotionChangedAssignedStripsWarning(int oldNum, int newNum);
        /// <summary>
        /// Returns a bool, so the presenter learns whether the card edit for the pool was accepted.
        /// </summary>
        bool EditCards(PoolData pd);
    }
}
