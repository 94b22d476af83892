using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Presenter for one event. Each command opens its own unit of work, reloads the event by ID,
    /// acts, persists, then refreshes the views. Database errors are shown to the user rather than
    /// rethrown. It also visits competitors and rounds so it can send broadcast updates after a
    /// round change.
    /// </summary>
    public class EventPresenter : SimplePresenter, ICompetitorVisitor, IRoundVisitor
    {
        /// <summary>
        /// Only the ID is kept, never a FencingEvent instance, so every command works on fresh data
        /// from its own unit of work.
        /// </summary>
        private long m_eventID;
        private MainWindowPresenter m_mainPres;
        private IEventView m_view;

        // Log4net logger
        private static readonly log4net.ILog s_log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventID">Event ID</param>
        public EventPresenter(long eventID, IEventView view, MainWindowPresenter mwPres)
        {
            m_eventID = eventID;
            m_view = view;
            m_mainPres = mwPres;
        }

        /// <summary>
        /// Gets our event ID
        /// </summary>
        public long EventID
        {
            get { return m_eventID; }
        }

        /// <summary>
        /// Gets whether or not the event in question has started
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public static bool IsEventStarted(FencingEvent ev)
        {
            return ev.IsStarted;
        }

        /// <summary>
        /// Gets whether or not the event in question has finished
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public static bool IsEventFinished(FencingEvent ev)
        {
            return ev.IsFinished;
        }

        #region Interface methods

        /// <summary>
        /// This helper function will attempt to get the specified event out of the database
        /// and will return null in the case that we could not find the event in question.
        /// </summary>
        /// <param name="uow">A unit of work context</param>
        /// <param name="eventID"></param>
        /// <returns></returns>
        public FencingEvent GetEvent(IUnitOfWork uow, long eventID)
        {
            // Any exception from the lookup counts as "not found". A missing event also refreshes
            // the main view so a stale event entry drops out.
            IEventRepository repo = GetRepository<IEventRepository>();
            FencingEvent ev;
            try
            {
                ev = repo.GetByID(uow, eventID);
            }
            catch (Exception)
            {
                ev = null;
            }

            if (ev == null)
            {
                m_mainPres.UpdateMainViewCommand();
            }
            return ev;
        }

        /// <summary>
        /// Requests the view to update itself with new data
        /// </summary>
        public bool UpdateEventViewCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // A null event means the event is gone. False tells the caller to stop; true
                    // is returned even after a database error has been shown.
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    m_view.UpdateView(uow, ev);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Requests that the main window update itself with new data
        /// </summary>
        public void UpdateMainView()
        {
            m_mainPres.UpdateMainViewCommand();
        }

        /// <summary>
        /// Command used to open the edit competitor view with this event loaded
        /// </summary>
        public bool ShowCompetitorListCommand()
        {
            try
            {
                IEnumerable<long> eventIdsToReseed;
                // The competitor list is shown inside this unit of work, and the set of events to
                // reseed is collected before it closes. The reseed itself then runs on a second,
                // fresh unit of work against the reloaded tournament, so it sees what the
                // competitor view saved.
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    m_view.ShowCompetitorList(uow, ev.ParentTournament.ID, m_eventID);
                    eventIdsToReseed = ReseedManager.Instance.GetEventsToReseed(ev.ParentTournament);
                }

                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // The reseed acts on the whole tournament, not just this event, so the
                    // tournament is the object persisted.
                    Tournament tourny = m_mainPres.GetTournament(uow);
                    if (tourny == null)
                        return false;

                    ReseedManager.Instance.ReseedEvents(tourny, eventIdsToReseed);

                    ITournamentRepository tourneyRepo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tourneyRepo.Persist(uow, tourny);
                    uow.EndTransaction();
                }

            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            // This runs even when a database error was shown, so the main view always reflects
            // whatever did get saved.
            m_mainPres.UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Command used whenever we want to display the seeding for the event
        /// </summary>
        public bool ViewSeedingCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Once started, the seeding shown is for the selected round. A round after the
                    // first is seeded from the previous round's pool results. When the previous
                    // round is not a pool round, this relies on GetPoolResults to cope.
                    if (ev.IsStarted)
                    {
                        // Round seeding
                        int roundNum = m_view.GetSelectedRoundNum();
                        // ElementAt throws if the selected round index is out of range. The view
                        // is expected to return a valid index.
                        Round round = ev.Rounds.ElementAt(roundNum);
                        Round prevRound = roundNum > 0 ? ev.Rounds.ElementAt(roundNum - 1) : null;
                        IEnumerable<PoolResult> results = prevRound == null ? null : prevRound.GetPoolResults();
                        m_view.ShowRoundSeeding(round, results);
                    }
                    else
                    {
                        // Initial seeding
                        m_view.ShowInitialSeeding(uow, ev);
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command for starting an event
        /// </summary>
        public bool StartEventCommand()
        {
            // Starting an event and finishing it both mean advancing to the next round.
            // StartNextRound decides which one it is from the current round.
            return StartRoundCommand();
        }

        /// <summary>
        /// Command for finishing an event
        /// </summary>
        public bool FinishEventCommand()
        {
            return StartRoundCommand();
        }

        /// <summary>
        /// Command for un-finishing an event
        /// </summary>
        public bool UnfinishEventCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Not finished?
                    if (!ev.IsFinished)
                        return false;

                    // Check with the user that they would like to un-finish a finished event
                    if (!m_view.ConfirmUnfinishEvent(ev))
                        return false;

                    // Aborting the current round here undoes the results round. The time mark is
                    // added after the abort, so it is recorded against the reopened state.
                    ev.AbortCurrentRound();
                    ev.AddTimeMark(false, m_view.GetUnfinishEventTimeMark(ev));

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();
                }

                // Update our UI
                m_mainPres.UpdateMainViewCommand();
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command for starting the next round for the event
        /// </summary>
        public bool StartRoundCommand()
        {
            // Remember whether the round we are about to finish is the initial regrouping round, we will reseed things accordingly.
            bool forceReseed = false;
            // Set only when this round change moves the event to its results round and every event
            // in the tournament is then finished. The tournament finish is done after the unit of
            // work closes and the main view is refreshed.
            bool mayHaveAutoFinishedTournament = false;
            
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // If this is the first round, we need to reseed when we finish to account
                    // for post-start check in
                    if (ev.CurrentRound.RoundType == RoundType.Registration)
                    {
                        forceReseed = true;
                    }

                    // First, store our current seeding for this event
                    Dictionary<Competitor, Seed> previousSeeds = new Dictionary<Competitor, Seed>();
                    // Seeds are captured before the round switch for absent and checked-in
                    // competitors. The later comparison looks up checked-in competitors only, and
                    // a competitor with no entry here would throw KeyNotFoundException. That is
                    // why the absent ones are included, to cover post-start check-in state
                    // changes.
                    foreach (Competitor comp in ev.AbsentAndCheckedInCompetitors)
                    {
                        previousSeeds[comp] = ev.CurrentRound.GetSeed(comp);
                    }

                    // If we are about to switch from a regrouping to a pool round, and we allow
                    // post-start check-ins, then we need to refresh our competitor list so that
                    // everyone's state is correctly represented in the pools
                    if (forceReseed && ev.PostStartCheckIn)
                    {
                        // Must run before StartNextRound so the pools are built from the corrected
                        // check-in states.
                        ev.RefreshPostStartCheckInCompetitorStates();
                    }

                    // Switch our current round
                    Round previousRound = ev.CurrentRound.RoundType == RoundType.Pool ? ev.CurrentRound : null;
                    IChangeRoundResponder responder = m_view.GetFinishRoundResponder(uow);
                    // A null result means no round change happened, for example when the responder
                    // cancelled.
                    Round nextRound = ev.StartNextRound(responder);
                    if (nextRound != null)
                    {
                        if (nextRound.RoundType == RoundType.Results)
                        {
                            // This event is now in its results round, so it counts as finished in
                            // this check.
                            mayHaveAutoFinishedTournament = ev.ParentTournament.Events.All(e => e.IsFinished);
                            ev.AddTimeMark(false, m_view.GetFinishEventTimeMark(ev));
                        }
                        else
                        {
                            ev.AddTimeMark(false, m_view.GetStartRoundTimeMark(nextRound));
                        }
                    }
                    else
                    {
                        // If there is no round to switch to, then don't
                        // bother doing the reseeding routine
                        forceReseed = false;
                    }

                    // Make sure this event's results are published after the round change
                    ev.ForcePublishNext = true;
                    s_log.InfoFormat("Force HLR publish event {0} on round change", ev.GetUsfaEventCode());

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    // Persist happens before the broadcast updates below, so they read the saved
                    // round and seeding.
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();

                    if (forceReseed)
                    {
                        // Force the reseed of the competitors
                        foreach (Competitor comp in ev.CheckedInCompetitors)
                        {
                            // Only competitors whose seed value changed across the switch get a
                            // participant update. Team events send the team; individual events
                            // send their first event fencer.
                            Seed oldSeed = previousSeeds[comp];

                            if (ev.CurrentRound.GetSeed(comp).Value != oldSeed.Value)
                            {
                                // Send competitor update
                                if (ev.IsTeam)
                                {
                                    ODFActionManager.UpdateTeamParticipant(uow, comp, false);
                                }
                                else
                                {
                                    ODFActionManager.UpdateParticipant(uow, comp.EventFencers.FirstOrDefault(), false);
                                }
                            }
                        }

                        // And update the elimination table seeding
                        if (ev.CurrentRound.RoundType == RoundType.Elimination)
                        {
                            // The elimination seeding may differ from what was last sent, so the
                            // bracket and bouts are resent.
                            ev.CurrentRound.AcceptVisitor(this, new object[] {uow, "StartElimRound"});
                        }
                    }
                    else if (nextRound != null)
                    {
                        // On an ordinary round change, any pool round just finished sends its pool
                        // standings and results so far. Reaching the results round sends the event
                        // finish.
                        if (previousRound != null)
                        {
                            previousRound.AcceptVisitor(this, new object[] {uow, "FinishedPools", nextRound});
                        }

                        if (ev.CurrentRound.RoundType == RoundType.Results)
                        {
                            ODFActionManager.FinishEvent(uow, ev);
                        }

                        if (ev.CurrentRound.RoundType == RoundType.Elimination)
                        {
                            ev.CurrentRound.AcceptVisitor(this, new object[] {uow, "StartElimRound"});
                        }
                    }
                }

                // The UI refresh and the tournament finish happen outside the unit of work, so the
                // finish reloads its own data.
                m_mainPres.UpdateMainViewCommand();

                if (mayHaveAutoFinishedTournament)
                {
                    m_mainPres.FinishTournamentCommand();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            // Runs even after a database error, so a save is attempted after every attempted round
            // change.
            m_view.SaveAfterRoundFinished();

            // Test whether we are trying to finish regrouping for the first event of the day
            // for a tournament not using or unconfigured for live results - offer reminder in
            // this case.
            if (forceReseed && !m_mainPres.AreLiveResultsEnabled && !string.IsNullOrEmpty(LiveResultManager.FTLiveToken))
            {
                bool offerReminder = false;
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        FencingEvent ev = GetEvent(uow, m_eventID);
                        if (ev != null)
                        {
                            offerReminder = true;
                            // If another event on the same day has already started,
                            // don't offer.
                            foreach (FencingEvent otherEvent in ev.ParentTournament.Events)
                            {
                                // Only the first event started on its calendar day prompts the
                                // reminder. Any other started event on the same date suppresses
                                // it.
                                if (otherEvent != ev &&
                                    otherEvent.DateAndTime.Date == ev.DateAndTime.Date &&
                                    otherEvent.IsStarted)
                                {
                                    offerReminder = false;
                                    break;
                                }
                            }
                        }
                    }

                    // If we are using the live results server, don't offer, the
                    // server handles this.
                    if (AppInitializer.UseServer)
                    {
                        offerReminder = false;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }

                if (offerReminder && m_view.ShowLiveResultsReminder())
                {
                    m_mainPres.ConfigLiveResultsCommand();
                }
            }

            return true;
        }

        /// <summary>
        /// Command for aborting the current round
        /// </summary>
        public bool AbortRoundCommand()
        {
            try
            {
                // Do one iteration to refresh the event's seeding
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Get up to date event object from the database
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Update our UI to show who needs to move
                    m_view.UpdateView(uow, ev);
                }

                // Second pass: reload the event, because the view refresh may have changed state.
                // The abort then works from saved data.
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Get up to date event object from the database
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Current round already finished?
                    if (ev.CurrentRound.Finished)
                        return false;

                    // Check with the user that they would like to abort an unfinished round
                    if (!m_view.ConfirmAbortRound(ev))
                        return false;

                    // The abort time mark is taken before aborting, while CurrentRound is still
                    // the round being aborted.
                    ev.AddTimeMark(false, m_view.GetAbortRoundTimeMark(ev.CurrentRound));
                    ev.AbortCurrentRound();

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();
                }

                // Update our UI
                m_mainPres.UpdateMainViewCommand();
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command used to show the view event notes command
        /// </summary>
        public bool ViewEventNotesCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // The notes dialog edits the event in place. The event is then persisted
                    // whether or not anything changed.
                    m_view.ShowEventNotes(ev);

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command used to show the view round refs command
        /// </summary>
        public bool ViewRoundRefsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Get whether this is a round menu item or an event
                    // menu item
                    int roundNum = m_view.GetSelectedRoundNum();

                    // Find the round in question and if it is a regrouping round we
                    // do nothing
                    Round round = ev.Rounds.ElementAtOrDefault(roundNum);
                    if (round == null)
                        return false;

                    // Reg rounds don't get refs
                    if (round.RoundType == RoundType.Registration && ev.IsStarted)
                        return false;

                    m_view.ShowRoundRefs(uow, round);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command used to show the round format of the event
        /// </summary>
        public bool ViewEventFormatCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // The format is shown only once the event is started, and only when its
                    // template exists and yields at least one round format.
                    if (!ev.IsStarted)
                        return false;

                    EventTemplate template = EventTemplates.GetEventTemplate(ev.FormatID);
                    if (template == null)
                        return false;

                    IEnumerable<RoundFormat> formats = template.ApplyToEvent(ev, true);
                    if (formats == null || !formats.Any())
                        return false;

                    m_view.ShowEventFormat(ev, formats);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Command to process a request for the user to view their start/end times for this event
        /// </summary>
        public bool ViewTimeMarksCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // Give the user their options
                    m_view.ShowTimeMarks(ev);

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Allows the user to edit the event name
        /// </summary>
        public bool EditEventNameCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null)
                        return false;

                    // The name dialog edits the event in place. The main view is refreshed even
                    // after an error, so the event list shows the current name.
                    m_view.EditEventName(ev);

                    // Save our work
                    IEventRepository repo = GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, ev);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            // Always update the home view
            m_mainPres.UpdateMainViewCommand();

            return true;
        }

        /// <summary>
        /// Create a repechage or consolation event and open the initial seeding screen
        /// for it.  This entails presenting the user with a list of eligible competitors,
        /// and additionally a list of borderline competitors (if applicable).
        /// </summary>
        /// <returns>False iff the command is cancelled</returns>
        public bool CreateConuationEventCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent ev = GetEvent(uow, m_eventID);
                    if (ev == null) return false;

                    // First select the age-limit for the new event.  This should be the minimum
                    // age on the list.

                    IAgeLimitRepository repo = GetRepository<IAgeLimitRepository>();
                    IEnumerable<AgeLimit> ageLimits = repo.GetAll(uow, ev.Authority);
                    ageLimits = AgeLimit.DeDupeAndSortList(ageLimits);

                    // The full current seeding and the results decided so far are listed
                    // separately. Competitors with a result are passed to the view as already
                    // placed.
                    var comps = ev.CurrentRound.GetSeeding().ToList();

                    var results = ev.CurrentRound.GetResultsSoFar().ToList();

                    var isSeeded = new List<Tuple<Competitor, Seed>>();
                    foreach (var r in results)
                    {
                        isSeeded.Add(new Tuple<Competitor, Seed>(r.Item1, r.Item2));
                    }

                    // Competitors without a result are renumbered from 1 in seeding order. One
                    // equal to the previous entry's seed value takes the previous number, so ties
                    // carry over. Example: seeds 1,2,2,4 with no results give 1,2,2,4. If the
                    // seed-1 competitor has a result, seeds 2,2,4 give 1,1,3.
                    var ties = 0;
                    var started = 1;
                    int? prevSeedValue = null;
                    var currentSeeds = new List<Tuple<Competitor, Seed>>();
                    for (int i = 0; i < comps.Count; i++)
                    {
                        var c = comps[i];
                        if (isSeeded.FirstOrDefault(ec => c.Item1 == ec.Item1) == null)
                        {
                            var seedValue = started;
                            if (prevSeedValue.HasValue)
                            {
                                // Comparison is against the previous competitor without a result.
                                if (c.Item2.Value == prevSeedValue.Value)
                                {
                                    seedValue = ties;
                                }
                            }
                            currentSeeds.Add(new Tuple<Competitor, Seed>(c.Item1, new Seed(seedValue)));
                            ties = seedValue;
                            prevSeedValue = c.Item2.Value;
                            started++;
                        }
                    }

                    // Now that we have our seeding, let the user select who is in
                    // and what new event parameters they would like to use.
                    var competitors = m_view.SelectContinuationEventCompetitors(ev, ageLimits, currentSeeds, isSeeded, out AgeLimit selAgeLimit);
                    // An empty or null selection means the user cancelled, and nothing is created.
                    if (competitors == null || !competitors.Any())
                    {
                        // Cancelled.
                        return false;
                    }

                    // Create Custom Seeding Points #
                    var numSeedLists = ev.ParentTournament.PointLists.Count(p => p.Name.StartsWith("Custom", System.StringComparison.Ordinal)) + 1;
                    var seedList = ev.ParentTournament.AddPointList($"Custom Seeding Points {numSeedLists}", $"Custom {numSeedLists}");
                    var fencerList = new List<Person>();
                    foreach (var comp in competitors)
                    {
                        // Individual events only: the first event fencer stands for the
                        // competitor. Its selected seed value becomes its ranking on the new list,
                        // so the new event seeds in that order.
                        var fencer = comp.Item1.EventFencers.First().Fencer;
                        ev.ParentTournament.SetWeaponRanking(fencer, ev.Weapon, seedList, comp.Item2.Value);
                        fencerList.Add(fencer);
                    }

                    // Create a new default repechage event - we will update based on seeding list anyway
                    var param = new NewEventParams(new SeedStrategy(SeedStrategyType.SeedByRank, seedList, 0, null, null, null))
                                {
                                    Weapon = ev.Weapon, DateAndTime = DateTime.Now, EntryFee = 0, Wheelchair = ev.Wheelchair,
                                    FormatID = "DE_ONLY", ScratchExcluded = ev.ScratchExcluded, UseAflRules = ev.UseAFLRules,
                                    EventLevel = ev.RatingLevel, QualRuleID = 0, AutoFormat = false, FIEType = ev.FIEEventType,
                                    IsTeamEvent = false, TeamType = TeamType.None, AgeLimit = selAgeLimit ?? ev.AgeLimit
                                };

                    // Gender mix follows the selected fencers. An empty list is never reached
                    // because cancel returns earlier.
                    if (fencerList.All(f => f.IsMale))
                    {
                        param.GenderMix = GenderMix.Mens;
                    }
                    else if (fencerList.All(f => !f.IsMale))
                    {
                        param.GenderMix = GenderMix.Womens;
                    }
                    else
                    {
                        param.GenderMix = GenderMix.Mixed;
                    }

                    // The cast holds because the parameters always ask for an individual event.
                    var newEv = (IndividualEvent)ev.ParentTournament.AddNewEvent(param);
                    foreach (var fencer in fencerList)
                    {
                        newEv.AddFencer(fencer, CheckInState.CheckedIn);
                    }
                    // Fencers are added as checked in before the initial seeding, so all of them
                    // are seeded.
                    newEv.DoInitialSeeding(true, true);

                    ITournamentRepository tourneyRepo = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    // The tournament is persisted because the new point list, rankings and event
                    // all hang off it.
                    tourneyRepo.Persist(uow, ev.ParentTournament);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateMainView();
            return true;
        }

        #endregion Interface methods


        #region Competitor Visitor Methods

        /// <summary>
        /// Visitor method for an Individual
        /// </summary>
        /// <param name="ind">Individual</param>
        /// <returns>Wraps an object containing the visit result</returns>
        public object VisitIndividual(Individual ind, params object[] args)
        {
            // Arguments expected: the event, the result list to append to, and a tuple of
            // competitor, seed, withdrawal reason and flag. A result is built with the expelled
            // and withdrawn flags taken from the reason.
            FencingEvent ev = (FencingEvent)args[0];
            List<FinalResult> results = (List<FinalResult>)args[1];
            Tuple<Competitor, Seed, WDXReason?, bool> compDetails;
            compDetails = (Tuple<Competitor, Seed, WDXReason?, bool>)args[2];
            FinalResult result;
            result = new IndividualResult(ev, ind, compDetails.Item2, compDetails.Item3 == WDXReason.Exclude,
                compDetails.Item3 == WDXReason.MedicalWithdraw, 0, null);

            results.Add(result);
            return null;
        }

        /// <summary>
        /// Visitor method for a team
        /// </summary>
        /// <param name="t">Team</param>
        /// <returns>Wraps an object containing the visit result</returns>
        public object VisitTeam(Team t, params object[] args)
        {
            // Teams add nothing to the result list.
            return null;
        }

        #endregion


        #region Round Visitor methods

        /// <summary>
        /// Visitor method for a regrouping round
        /// </summary>
        /// <param name="rr">Regrouping round</param>
        /// <returns>Wraps an object containing the visit result</returns>
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Visitor method for a pool round
        /// </summary>
        /// <param name="pr">Pool round</param>
        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            IUnitOfWork uow = (IUnitOfWork)args[0];
            // Only the "FinishedPools" action does anything. The third argument is the next round,
            // whose results so far give the competitors that go on to the pool standings.
            if ((string)args[1] == "FinishedPools")
            {
                List<Competitor> roundCompParts = ((Round)args[2]).GetResultsSoFar().Select(r => r.Item1).ToList();

                foreach (PoolData pool in pr.Pools)
                {
                    ODFActionManager.PoolStandings(uow, pool, roundCompParts);
                }

                ODFActionManager.ResultsSoFar(uow, pr.ParentEvent);
            }

            return null;
        }

        /// <summary>
        /// Visitor method for an elimination round
        /// </summary>
        /// <param name="er">Elimination round</param>
        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            IUnitOfWork uow = (IUnitOfWork)args[0];
            // Only the "StartElimRound" action does anything. With no tree, nothing is sent.
            if ((string)args[1] == "StartElimRound")
            {
                EliminationTree tree = er.Trees.FirstOrDefault();

                // Update the table size, which will not change after the first round
                if (tree != null)
                {
                    ODFActionManager.BracketSize(uow, er.ParentEvent, tree.TreeSize);

                    // And all of the bouts in case seeding changed and it's the first round or a fresh elim round
                    if (er.RoundNum == 1 || !er.IsHeld)
                    {
                        ODFActionManager.ClearChangedElimBouts();
                        foreach (EliminationTree t in er.Trees)
                        {
                            foreach (TreeTable tt in t.Tables)
                            {
                                foreach (EliminationBout bout in tt.Bouts)
                                {
                                    ODFActionManager.AddChangedElimBout(bout, true, true, false, false);
                                }
                            }
                        }
                        ODFActionManager.ProcessElimBoutChanges(uow, null);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Visitor method for a results round
        /// </summary>
        /// <param name="rr">Results round</param>
        /// <returns>Wraps an object containing the visit result</returns>
        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
        #endregion
    }
}
