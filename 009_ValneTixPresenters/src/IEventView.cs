/*
 * Declares what the event screen must offer: refreshing and showing views, bool confirmations for
 * unfinishing an event or aborting a round, and string getters for the time marks of finishing,
 * unfinishing, starting and aborting.
 */
using System;
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Screen of one event, with a tab for each round.
    /// </summary>
    public interface IEventView
    {
        void UpdateView(IUnitOfWork uow, FencingEvent ev);
        void ShowDatabaseException(FTDatabaseException ex);
        void ShowCompetitorList(IUnitOfWork uow, long tournID, long eventID);
        void ShowInitialSeeding(IUnitOfWork uow, FencingEvent ev);
        int GetSelectedRoundNum();
        /// <summary>
        /// Round seeding is shown together with the pool results passed in.
        /// </summary>
        void ShowRoundSeeding(Round round, IEnumerable<PoolResult> poolResults);
        bool ConfirmUnfinishEvent(FencingEvent ev);
        bool ConfirmAbortRound(FencingEvent ev);
        void ShowRoundRefs(IUnitOfWork uow, Round r);
        void ShowTimeMarks(FencingEvent ev);
        void ShowEventFormat(FencingEvent ev, IEnumerable<RoundFormat> roundFormats);
        void ShowEventNotes(FencingEvent ev);
        void EditEventName(FencingEvent ev);
        /// <summary>
        /// Returns the competitors picked for the continuation event, or null when cancelled.
        /// </summary>
        List<Tuple<Competitor, Seed>> SelectContinuationEventCompetitors(FencingEvent ev, IEnumerable<AgeLimit> ages,
            List<Tuple<Competitor, Seed>> active, List<Tuple<Competitor, Seed>> elim, out AgeLimit selAge);
        /// <summary>
        /// These four getters return the time-mark text for the given event or round.
        /// </summary>
        string GetFinishEventTimeMark(FencingEvent ev);
        string GetUnfinishEventTimeMark(FencingEvent ev);
        string GetStartRoundTimeMark(Round r);
        string GetAbortRoundTimeMark(Round r);
        /// <summary>
        /// Returns the responder used when a round finishes, and it receives the current unit of
        /// work.
        /// </summary>
        IChangeRoundResponder GetFinishRoundResponder(IUnitOfWork uow);
        void SaveAfterRoundFinished();
        bool ShowLiveResultsReminder();
    }
}
