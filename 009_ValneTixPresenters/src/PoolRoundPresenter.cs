using System;
using System.Linq;
using System.Collections.Generic;

using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.Common;

namespace ValneTix.Presenters
{
    public class PoolRoundPresenter :
        RoundPresenter,
        IEventVisitor
    {
        private IPoolRoundView m_view;

        public PoolRoundPresenter(long roundID, IPoolRoundView view, EventPresenter evPres) :
            base(roundID, evPres)
        {
            m_view = view;
        }

        /// <summary>
        /// Loads this presenter's round. A lookup exception is swallowed and treated like a missing
        /// round. When the round is missing, the dialog is closed and the event view refreshed
        /// here, so callers only need to return on null.
        /// </summary>
        private PoolRound GetRound(IUnitOfWork uow)
        {
            var repository = GetRepository<IPoolRoundRepository>();
            PoolRound r = null;

            try
            {
                r = repository.GetByID(uow, m_roundID);
            }
            catch
            {
            }

            // If the round can't be found then it MUST have been aborted by an external event, but the dialog
            // was not closed -- thus, close the dialog.
            if (r == null)
            {
                m_view.AnnounceRoundAborted(); // close the dialog
                m_evPres.UpdateEventViewCommand();
            }

            return r;
        }
        /// <summary>
        /// Updates the view for changes made by the presenter.
        /// </summary>
        /// <returns>True iff the view was successfully updated.</returns>
        public bool UpdatePoolViewCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.UpdateRound(uow, r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Handle pool selection change.
        /// </summary>
        /// <returns></returns>
        public bool ChangePoolCommand()
        {
            bool b = UpdatePoolViewCommand();
            if (b)
                m_view.SelectFirstScoreBox();

            return b;
        }
        /// <summary>
        /// Completes the setup of the pools for the round.
        /// </summary>
        /// <returns>True iff the operation was valid and successful.</returns>
        public bool CompleteSetupCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;


                    // Missing strips or times only matter for FIE and confederation events, and
                    // even then the referee may override the warning.
                    if (r.ParentEvent.Authority.IsFIEOrConfederation)
                    {
                        // Check the strips and scheduled times for FIE and confederation events.
                        if (r.LayoutData.TempPools.Any(p => String.IsNullOrEmpty(p.StripNum) || !p.ScheduledTime.HasValue))
                        {
                            if (!m_view.WarnMissingStripOrTime())
                                return false;
                        }
                    }

                    if (!m_view.ConfirmEndSetupMode())
                        return false;

                    // Set us up for real
                    r.EndSetupMode();

                    // Save the results
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();

                    // Update the ODF file
                    foreach (PoolData pool in r.Pools)
                    {
                        // The flag passed here is true only when setup completes; every other
                        // schedule update passes false.
                        ODFActionManager.UpdatePoolSchedule(uow, pool, true);
                        ODFActionManager.PoolStandings(uow, pool, null);
                    }
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            // Also runs after a database exception, so the view leaves setup mode even if the save
            // failed.
            m_view.EndSetupMode();
            return true;
        }
        /// <summary>
        /// Displays the layout log in a dialog.
        /// </summary>
        /// <returns>True iff the operation was valid in the current context</returns>
        public bool ShowLayoutLogCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.ShowLayoutLog(r.LayoutData.LayoutLog);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Allows the referee to manually enter a strip number for the selected pool.
        /// </summary>
        /// <returns>True iff the operation was valid in the current context</returns>
        public bool SetStripNumCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    pool.StripNum = m_view.GetStripNum();

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();

                    ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                    m_view.UpdateRound(uow, pool.ParentRound);
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Allows the referee to manually enter a scheduled time for the selected pool.
        /// </summary>
        /// <returns>True iff the operation was valid in the current context</returns>
        public bool SetSchedTimeCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    DateTime? time = m_view.GetScheduledTime();
                    if (time != pool.ScheduledTime)
                    {
                        pool.ScheduledTime = time;

                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();

                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                    }
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Allows the referee to set flag that the pool's scores were verified or not.
        /// </summary>
        public bool SetScoresVerifiedCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    pool.ScoresVerified = m_view.GetScoresVerified();

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Allows the referee to set flag that the pool has been printed or not.
        /// </summary>
        public bool SetPoolPrintedCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    pool.IsPrinted = m_view.GetPoolPrinted();

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Adds a competitor to the event post-check-in (during pools)
        /// </summary>
        /// <returns>True iff the fencer was successfully added</returns>
        public bool AddLatecomerCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (!pool.ParentRound.IsAddLatecomerAllowed)
                        return false;

                    FencingEvent ev = pool.ParentRound.ParentEvent;

                    if (!ClientLicenseManager.Instance.IsValidAndUnexpired)
                    {
                        // Without a valid, unexpired licence an event is capped: 16 or more
                        // checked-in competitors blocks further additions.
                        if (ev.CheckedInCompetitors.Count() >= 16)
                        {
                            m_view.ShowTooManyFencersError();
                            return false;
                        }
                    }


                    // The visitor returns a boxed bool; false means the referee cancelled or the
                    // fencer was rejected, and nothing is saved.
                    if (!(bool)ev.AcceptVisitor(this, "AddLatecomer", uow, ev.ParentTournament.ID, pool.ParentRound, pool))
                        return false;

                    // See if we need to reseed after this change
                    ReseedManager.Instance.ReseedEvents(ev.ParentTournament, ReseedManager.Instance.GetEventsToReseed(ev.ParentTournament));

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Adds enough late fencers to fill the pools in setup mode.
        /// </summary>
        /// <returns>True iff the fencers were successfully added</returns>
        public bool AddFencersToFillPoolsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound pr = GetRound(uow);
                    if (pr == null)
                        return false;

                    if (!pr.IsAddLatecomerAllowed)
                        return false;

                    if (!pr.IsSetupMode || pr.LayoutData == null)
                        return false;

                    FencingEvent ev = pr.ParentEvent;

                    if (!ClientLicenseManager.Instance.IsValidAndUnexpired)
                    {
                        if (ev.CheckedInCompetitors.Count() >= 16)
                        {
                            m_view.ShowTooManyFencersError();
                            return false;
                        }
                    }

                    // With min equal to max, no pool can grow by one without breaking the size
                    // limits, so there is nothing to fill.
                    if (pr.LayoutData.MinPoolSize == pr.LayoutData.MaxPoolSize)
                    {
                        // We can't fill any pool to the maximum.
                        m_view.ShowNoSlotsForAdditionalFencers();
                        return false;
                    }

                    // No pool can be too big or too small.
                    if (pr.LayoutData.TempPools.Any(p => p.CurSize > pr.LayoutData.MaxPoolSize) ||
                        pr.LayoutData.TempPools.Any(p => p.CurSize < pr.LayoutData.MinPoolSize))
                    {
                        // The pools must be fixed first.
                        m_view.ShowMustFixPoolsBeforeAdd();
                        return false;
                    }

                    // How many fencers will we add?
                    int nCount = pr.LayoutData.TempPools.Count(p => p.CurSize == pr.LayoutData.MinPoolSize);

                    if (nCount == 0)
                    {
                        m_view.ShowNoSlotsForAdditionalFencers();
                        return false;
                    }

                    IAuthorityData authData = AuthDataFactory.GetAuthData(ev.Authority);

                    // Get the list of fencers to add
                    IEnumerable<Person> pplToAdd = m_view.GetFencersToAdd(uow, nCount, ev, ev.ParentTournament.ID, authData);
                    if (pplToAdd == null || !pplToAdd.Any())
                        return false;

                    // Build a list of all fencers that are already in the event
                    List<Person> evFencers = new List<Person>();
                    foreach (Competitor comp in ev.CheckedInCompetitors)
                        evFencers.AddRange(comp.EventFencers.Select(ef => ef.Fencer));

                    // Add each fencer individually if they are not already in the event.
                    foreach (var p in pplToAdd.ToList().Randomize())
                    {
                        // The list of existing fencers is built once before the loop, so
                        // duplicates within pplToAdd itself are not caught here.
                        if (evFencers.Contains(p))
                        {
                            m_view.ShowLateFencerAlreadyInEventError(p);
                            continue;
                        }

                        // Find a pool that has room for this guy and add him
                        foreach (TemporaryPool tp in pr.LayoutData.TempPools)
                        {
                            if (tp.CurSize == pr.LayoutData.MinPoolSize)
                            {
                                // Goes through the visitor so individual and team events are
                                // handled by their own Visit method; a team event ignores
                                // "AddSetup".
                                ev.AcceptVisitor(this, "AddSetup", pr, p, tp);
                                break;
                            }
                        }   
                    }

                    // See if we need to reseed after this change
                    ReseedManager.Instance.ReseedEvents(ev.ParentTournament, ReseedManager.Instance.GetEventsToReseed(ev.ParentTournament));

                    // Now save the round
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pr);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Visit an individual event.
        /// </summary>
        /// <param name="ev">The individual event being visited</param>
        /// <param name="args">The list of arguments passed to the visitor</param>
        /// <returns>True iff the operation successfully completed.</returns>
        public Object VisitIndividualEvent(IndividualEvent ev, params Object[] args)
        {
            // args[0] selects the operation. "AddSetup" expects (round, Person, TemporaryPool).
            // Anything else is treated as "AddLatecomer" and expects (uow, tournament ID, round,
            // pool). The casts throw if the layout differs.
            if ((string)args[0] == "AddSetup")
            {
                // Adding a fencer as part of fill pools
                PoolRound pr = (PoolRound)args[1];
                Person p = (Person)args[2];
                TemporaryPool tp = (TemporaryPool)args[3];

                pr.AddLatecomer(p, (PoolData)null, false, tp, ev);

                // See if the fencer makes up a team
                if (p.Country != null)
                {
                    // AddLatecomer ran first, so the new fencer is already in AllCompetitors. The
                    // test therefore also matches on the fencer himself, and any non-null country
                    // sets the flag.
                    if (tp.AllCompetitors.Any(c => c.Country == p.Country))
                    {
                        tp.SetInitialTeamOrderFlag(AffiliationType.Country);
                    }
                }
            }
            else
            {
                IUnitOfWork uow = (IUnitOfWork)args[1];
                long tournID = (long)args[2];
                // The pool is passed as a separate argument because the late fencer is added
                // straight into a running pool, whereas in setup a TemporaryPool is used and the
                // pool is null.
                PoolRound pr = (PoolRound)args[3];
                PoolData pool = (PoolData)args[4];
                IAuthorityData authData = AuthDataFactory.GetAuthData(ev.Authority);

                Person p = m_view.GetLateFencer(uow, ev, tournID, authData);
                if (p == null)
                    return false;

                // If the fencer is already in the event, don't add him
                if (ev.GetEventFencers(CheckInState.CheckedIn).Contains(p))
                {
                    m_view.ShowLateFencerAlreadyInEventError(p);
                    return false;
                }

                // See if we should confirm the add because the fencer is ineligible
                Eligibility evg = new EligibilityVerifier(ev).GetEligibility(p);
                // An ineligible fencer is only added if the referee confirms; an eligible one goes
                // straight in.
                if (evg != Eligibility.Eligible && !m_view.ConfirmAddIneligibleLatecomer(p, evg))
                    return false;

                bool bUseTeamOrder = m_view.ConfirmTeammateOrderOnAddLatecomer();

                pr.AddLatecomer(p, pool, bUseTeamOrder, (TemporaryPool)null, ev);
            }

            return true;
        }
        /// <summary>
        /// Visit a team event.
        /// </summary>
        /// <param name="ev">The team event being visited</param>
        /// <param name="args">The list of arguments passed to the visitor</param>
        /// <returns>True iff the operation successfully completed.</returns>
        public Object VisitTeamEvent(TeamEvent ev, params Object[] args)
        {
            // Filling pools in setup is not supported for teams, so "AddSetup" is a no-op that
            // still reports success.
            if ((string)args[0] != "AddSetup")
            {
                IUnitOfWork uow = (IUnitOfWork)args[1];
                long tournID = (long)args[2];
                PoolRound pr = (PoolRound)args[3];
                PoolData pool = (PoolData)args[4];

                Team t = m_view.GetLateTeam(uow, ev, tournID);
                if (t == null)
                    return false;

                // See if we should confirm the add because the team members are ineligible
                EligibilityVerifier evfn = new EligibilityVerifier(ev);
                // Each ineligible member needs its own confirmation; declining any one cancels
                // adding the whole team.
                foreach (Person p in t.GetAllPeople(false))
                {
                    Eligibility evg = evfn.GetEligibility(p);
                    if (evg != Eligibility.Eligible && !m_view.ConfirmAddIneligibleTeamFencer(p, evg))
                        return false;
                }

                pr.AddLatecomer(t, pool);
            }

            return true;
        }
        /// <summary>
        /// Assign Strips for next round based on the results of this pool round.
        /// </summary>
        /// <returns></returns>
        public bool AssignStripsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    if (m_view.AssignStrips(r))
                    {
                        // Save the round with the new strips assigned
                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, r);
                        uow.EndTransaction();

                        // If this is not a setup prior to start, then we may need to update the ODF
                        // for the strips that were assigned.
                        if (!r.IsSetupMode)
                        {
                            foreach (PoolData pool in r.Pools)
                            {
                                ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                            }
                        }

                        // If round 1 strips were assigned, see if we need to update the start time for the event
                        DateTime? startTime = null;
                        // Only round 1 sets the event start time; later rounds leave startTime
                        // null, so the event time is untouched.
                        if (r.RoundNum == 1)
                        {
                            foreach (PoolData pool in r.Pools)
                            {
                                if (pool.ScheduledTime != null)
                                {
                                    // Compares time of day only, so pool dates do not matter. For
                                    // example 09:30 and 08:15 give 08:15.
                                    if ((startTime == null) || (pool.ScheduledTime.Value.TimeOfDay < startTime.Value.TimeOfDay))
                                    {
                                        startTime = pool.ScheduledTime;
                                    }
                                }
                            }
                        }

                        DateTime evTime = r.ParentEvent.DateAndTime;
                        if (startTime != null)
                        {
                            // Seconds are ignored. The new event time keeps the event date and
                            // takes the earliest pool's hour and minute, with seconds set to 0.
                            if (startTime.Value.Hour != evTime.Hour || startTime.Value.Minute != evTime.Minute)
                            {
                                if (m_view.ConfirmUpdateEventTime(evTime, startTime.Value) == true)
                                {
                                    r.ParentEvent.DateAndTime = new DateTime(evTime.Year, evTime.Month, evTime.Day, startTime.Value.Hour, startTime.Value.Minute, 0);

                                    // Save the event
                                    var evrep = GetRepository<IEventRepository>();
                                    uow.BeginTransaction();
                                    evrep.Persist(uow, r.ParentEvent);
                                    uow.EndTransaction();
                                }
                            }
                        }
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            // Update Strips / Schedule columns
            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Display pool assignments for the round.
        /// </summary>
        /// <returns></returns>
        public bool ViewPoolAssignmentsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.ShowPoolAssignments(r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Display referee pool assignments for the round.
        /// </summary>
        /// <returns></returns>
        public bool ViewRefPoolAssignmentsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.ShowRefPoolAssignments(r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Specify/print the parameters of the first team match for the selected pool.
        /// </summary>
        /// <returns></returns>
        public bool SetupTeamMatchCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    m_view.SetupTeamMatch(uow, pool);

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Assigns strips to promoted fencers based on their pool number and place in the pool.
        /// </summary>
        /// <returns></returns>
        public bool ScheduleDEBoutsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;


                    {
                        AssignNextRoundStripsHelper helper = new AssignNextRoundStripsHelper();
                        if (helper.AssignNextRoundStrips(r, r.NumToPromote, m_view))
                        {
                            // Save the round with the new strips assigned
                            var repository = GetRepository<IPoolRoundRepository>();
                            uow.BeginTransaction();
                            repository.Persist(uow, r);
                            uow.EndTransaction();
                        }
                    }

                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Displays the temporary results for this round.
        /// </summary>
        /// <returns></returns>
        public bool ShowTemporaryResultsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    IEnumerable<TemporaryPoolResult> res = r.GetTemporaryPoolResults();

                    m_view.ShowTemporaryResults(r.ParentEvent, res);
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Changes the promotion of this round.
        /// </summary>
        /// <returns></returns>
        public bool ChangePromotionCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    // The most that can be promoted is the active competitors minus those with
                    // byes. For example 40 active with 8 byes gives 32.
                    int nMax = r.ParentEvent.GetActiveCompetitors(r.RoundNum, false).Count() - r.NumByes;
                    // The variable name does not match its value: it is true for authorities that
                    // are neither USFA nor FIE/confederation.
                    bool bUSFAOrFIE = (r.ParentEvent.Authority.Abbreviation != "USFA" && !r.ParentEvent.Authority.IsFIEOrConfederation);
                    var res = m_view.GetNumToPromote(nMax, (int)r.NumToPromote, r.BarrageTies, bUSFAOrFIE);

                    var numRes = res.Item1;
                    var newBarrage1 = res.Item2;

                    if (numRes == null)
                        return false;

                    // If the number to promote changed, then we need to clear the next round strips.
                    // Notify the referee of this.
                    if (!String.IsNullOrEmpty(r.NextRoundStrips) && numRes.Value > r.NumToPromote)
                    {
                        m_view.ShowPromotionChangedAssignedStripsWarning(r.NumToPromote, numRes.Value);
                    }

                    r.NumToPromote = numRes.Value;
                    r.BarrageTies = newBarrage1;

                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Print certain pool(s) in the round.
        /// </summary>
        /// <returns></returns>
        public bool PrintSinglePoolCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    IAuthorityData authData = AuthDataFactory.GetAuthData(pool.ParentRound.ParentEvent.Authority);
                    m_view.PrintPools(pool.ParentRound, pool, authData.HasDivisions, authData.WeaponRatingFactory != null);

                    var repo = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, pool);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateMainView();
            return true;
        }
        /// <summary>
        /// Print all pools in the round.
        /// </summary>
        /// <returns></returns>
        public bool PrintPoolsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    IAuthorityData authData = AuthDataFactory.GetAuthData(r.ParentEvent.Authority);
                    m_view.PrintPools(r, null, authData.HasDivisions, authData.WeaponRatingFactory != null);

                    var repo = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    foreach (PoolData pool in r.Pools)
                    {
                        repo.Persist(uow, pool);
                    }
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateMainView();
            return true;
        }
        /// <summary>
        /// Print bout tickets for the selected pool.
        /// </summary>
        /// <returns></returns>
        public bool PrintBoutTicketsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    m_view.PrintBoutTickets(pool);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Finds a competitor in the list and selects the pool that would contain them.
        /// </summary>
        /// <returns></returns>
        public bool FindCompetitorCommand()
        {
            long compID = m_view.GetSelectedCompetitorID();
            if (compID != 0)
            {
                try
                {
                    using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                    {
                        PoolRound r = GetRound(uow);
                        if (r == null)
                            return false;

                        foreach (PoolData pd in r.Pools)
                        {
                            if (pd.ContainsCompetitor(compID))
                            {
                                m_view.SwitchToPool(pd.PoolNum);
                                m_view.UpdateRound(uow, r);
                                break;
                            }
                        }


                    }
                }
                catch (FTDatabaseException e)
                {
                    m_view.ShowDatabaseException(e);
                }
            }

            m_view.SetSelectedCompetitorID(compID);
            return true;
        }
        /// <summary>
        /// Clears the found competitor from the interface.
        /// </summary>
        /// <returns></returns>
        public bool ClearFoundCompetitorCommand()
        {
            m_view.SetSelectedCompetitorID(0);
            return true;
        }
        /// <summary>
        /// Withdraws a competitor from the selected pool.
        /// </summary>
        /// <returns></returns>
        public bool WithdrawCompetitorCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    IEnumerable<Competitor> competitors = pool.ActiveCompetitors;
                    if (!competitors.Any())
                        return false;

                    WithdrawParams wp = m_view.SelectWDX(competitors, pool.ParentRound.RoundNum == 1, pool.HasAnyScores);
                    if (wp == null)
                        return false;

                    pool.WithdrawCompetitor(wp);

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();

                    ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Un-withdraws a competitor from the selected pool.
        /// </summary>
        /// <returns></returns>
        public bool UnwithdrawCompetitorCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    if (!pool.WDXCompetitors.Any())
                        return false;

                    Competitor comp = m_view.SelectUnWDX(pool.ParentRound, pool.WDXCompetitors);
                    if (comp == null)
                        return false;

                    pool.UnwithdrawCompetitor(comp);

                    var repository = GetRepository<IPoolRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pool);
                    uow.EndTransaction();

                    ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Called whenever the referee changes a score on the grid.
        /// </summary>
        /// <param name="compID">Selected competitor</param>
        /// <param name="oppID">Opponent of selected competitor</param>
        /// <param name="newScore">New score for the pool</param>
        /// <returns>True if the score was successfully set on the bout.</returns>
        public bool OnChangeScore(long compID, long oppID, BoutScore newScore, IBreakTieResponder responder)
        {
            bool bRes = false;

            bool bUpdateRounds = false;

            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    var poolBoutRep = GetRepository<IPoolBoutRepository>();
                    long nPoolID = m_view.GetSelectedPoolID();
                    PoolBout bRow = poolBoutRep.GetByCompetitorIDs(uow, nPoolID, compID, oppID);
                    if (bRow == null)
                    {
                        // Bout lookup failed: GetSelectedPool distinguishes an aborted round
                        // (GetRound already announced and closed the dialog, so nothing more to
                        // show) from a bout that vanished in a still-live round.
                        PoolData pool = GetSelectedPool(uow);
                        if (pool == null)
                            return false; // aborted round

                        m_view.AnnounceBoutNotFound();
                        m_evPres.UpdateEventViewCommand();
                        return false;
                    }

                    PoolData poolData = bRow.Pool;
                    Competitor comp = (bRow.Competitor1.ID == compID) ? bRow.Competitor1 : bRow.Competitor2;
                    Competitor opp = (bRow.Competitor1.ID == oppID) ? bRow.Competitor1 : bRow.Competitor2;

                    // See if the pool was finished before this score change took place.
                    bool bPoolWasFinished = poolData.HasAllScores;

                    bRes = poolData.SetScore(bRow, comp, opp, newScore, responder);
                    if (bRes)
                    {
                        // Save the bout
                        uow.BeginTransaction();
                        poolBoutRep.Persist(uow, bRow);
                        uow.EndTransaction();

                        // Update the ODF file
                        ODFActionManager.PoolResult(uow, bRow);

                        // If we completed a pool, then update the pools schedule and standings
                        if (bPoolWasFinished != poolData.HasAllScores)
                        {
                            bUpdateRounds = true;

                            // Schedule and standings go to the results feed only when the pool has
                            // just become complete, not when an edit makes it incomplete again.
                            if (poolData.HasAllScores)
                            {
                                ODFActionManager.UpdatePoolSchedule(uow, poolData, false);
                                ODFActionManager.PoolStandings(uow, poolData, null);
                            }
                        }
                        else
                        {
                            // Just update the row in the calling view
                            m_view.UpdateRound(uow, poolData.ParentRound);
                        }
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            // Done outside the using block so the event presenter reads with its own unit of work
            // after this one is closed.
            if (bUpdateRounds)
                m_evPres.UpdateEventViewCommand();

            return bRes;
        }
        public void EditABCScore(long compID, long oppID)
        {
            // Open the ABC Match score dialog.
            bool bUpdateRound = false;
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolBout thisBout = null;

                    PoolData pool = GetSelectedPool(uow);
                    if (pool != null)
                    {
                        // Find the ABC bout
                        foreach (PoolBout bout in pool.Bouts)
                        {
                            if (((bout.Competitor1.ID == compID) && (bout.Competitor2.ID == oppID)) ||
                                ((bout.Competitor2.ID == compID) && (bout.Competitor1.ID == oppID)))
                            {
                                thisBout = bout;
                                break;
                            }
                        }
                    }

                    if ((pool == null) || (thisBout == null))
                    {
                        // Aborted round
                        m_view.AnnounceBoutNotFound();
                        m_evPres.UpdateEventViewCommand();
                        return;
                    }

                    // See if the pool was finished before this score change took place.
                    bool bWasFinished = thisBout.Pool.HasAllScores;

                    // All matches in the pool are passed so the editor can see the other ABC
                    // matches alongside the one being edited.
                    List<ABCTeamMatch> allMatches = pool.Bouts.Select(p => p.ABCTeamMatch).ToList();
                    bool bRes = m_view.EditABCTeamMatch(thisBout.ABCTeamMatch, allMatches);
                    if (bRes == true)
                    {
                        // Update the pool
                        if (!pool.ParentRound.Finished)
                            pool.ComputeResults();

                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();

                        if (bWasFinished != thisBout.Pool.HasAllScores)
                        {
                            bUpdateRound = true;
                        }
                        else
                        {
                            m_view.UpdateRound(uow, thisBout.Pool.ParentRound);
                        }
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            if (bUpdateRound)
                m_evPres.UpdateEventViewCommand();
        }
        public bool ABCIndividualResultsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    FencingEvent ev = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (ev == null)
                        return false;

                    var pRoundRep = GetRepository<IPoolRoundRepository>();
                    // Takes the second round of the event as the pool round; First throws if the
                    // event has fewer than two rounds.
                    PoolRound poolRound = pRoundRep.GetByID(uow, ev.Rounds.Skip(1).Take(1).First().ID);
                    if (poolRound == null)
                        return false;

                    List<ABCFencerPoolResult> filledRes = new List<ABCFencerPoolResult>();
                    List<ABCFencerPoolResult> partialRes = new List<ABCFencerPoolResult>();
                    List<ABCFencerPoolResult> noMatchRes = new List<ABCFencerPoolResult>();
                    foreach (PoolData pool in poolRound.Pools)
                    {
                        pool.GetAllABCFencerResults(filledRes, partialRes, noMatchRes, false);
                    }

                    m_view.ShowABCIndividualResults(ev, filledRes, partialRes, noMatchRes);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            // Always returns false, even on success.
            return false;
        }
        /// <summary>
        /// Allows the reordering of competitors and rebuilding of the round when the fencers are not
        /// in "seed" order.  (As in a COVID pool restart.)
        /// </summary>
        /// <returns></returns>
        public bool ReorderCompetitorsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    if (!pool.AllCompetitors.Any())
                        return false;

                    var lstComps = m_view.GetReorderedCompetitors(pool);
                    if (lstComps != null)
                    {
                        pool.SetCompetitorOrder(lstComps);
                        // The bout order is rebuilt from the new competitor order, taking
                        // wheelchair events and the pool's strip into account.
                        pool.SelectBoutOrder(false, pool.ParentRound.ParentEvent.Wheelchair != 0, pool.StripNum);

                        // Save the pool with the new order
                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();

                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Allows the referee to move a given competitor from one pool to another.
        /// </summary>
        /// <returns></returns>
        public bool MoveCompetitorsBetweenPoolsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound pr = GetRound(uow);
                    if (pr == null)
                        return false;

                    if (pr.Finished)
                        return false;

                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    // With a single pool there is nowhere to move to.
                    if (pr.NumPools == 1)
                        return false;

                    if (!pool.MovableCompetitors.Any())
                    {
                        m_view.ShowNoMovableCompetitorsWarning();
                        return false;
                    }

                    PoolData newpool;
                    Competitor movingPos;
                    Competitor comp = m_view.GetCompetitorMove(pool, pr, out newpool, out movingPos);
                    // If we stopped without swapping, exit now
                    if (comp == null)
                        return false;

                    // Executes the move operation
                    if (pr.MoveCompetitorBetweenPools(pool, comp, newpool, movingPos))
                    {
                        // Save the round with the moved competitor
                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pr);
                        uow.EndTransaction();

                        // Both the source and destination pools changed, so both schedules are
                        // re-sent.
                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                        ODFActionManager.UpdatePoolSchedule(uow, newpool, false);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Clears all the scores in the current pool.
        /// </summary>
        /// <returns></returns>
        public bool ClearPoolScoresCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    if (m_view.ConfirmClearScores())
                    {
                        pool.ClearAllScores();

                        // Save the cleared pool
                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Fill the selected pool with random scores.
        /// </summary>
        /// <returns></returns>
        public bool FillWithRandomScoresCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    if (m_view.ConfirmRandomScores())
                    {
                        pool.FillWithRandomScores(pool.ParentRound.MaxPoolScore);

                        // Save the pool with the new scores
                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();

                        // Every bout was rewritten, so each result is sent before the pool's
                        // schedule and standings.
                        foreach (PoolBout bout in pool.Bouts)
                        {
                            ODFActionManager.PoolResult(uow, bout);
                        }
                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                        ODFActionManager.PoolStandings(uow, pool, null);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Fill any incomplete pool with random scores.
        /// </summary>
        /// <returns></returns>
        public bool FillBulkWithRandomScoresCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound pr = GetRound(uow);
                    if (pr == null)
                        return false;

                    if (pr.Finished)
                        return false;

                    if (m_view.ConfirmBulkRandomScores())
                    {
                        foreach (PoolData pool in pr.Pools)
                        {
                            pool.FillWithRandomScores(pool.ParentRound.MaxPoolScore);

                            // Here bout results are sent before the round is persisted, unlike the
                            // single-pool fill, which saves first.
                            foreach (PoolBout bout in pool.Bouts)
                            {
                                ODFActionManager.PoolResult(uow, bout);
                            }
                        }

                        // Save the round with the new scores
                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pr);
                        uow.EndTransaction();

                        foreach (PoolData pool in pr.Pools)
                        {
                            ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                            ODFActionManager.PoolStandings(uow, pool, null);
                        }
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Exports the selected pool to a VSM Scoring Machine "pda" file
        /// </summary>
        /// <returns></returns>
        public bool ExportToVSMCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (pool.ParentRound.Finished)
                        return false;

                    VSMPoolExporter exporter = new VSMPoolExporter(pool);
                    m_view.ExportToVSM(exporter);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Imports the scores for the pool in this round from a VSM Scoring Machine "pda" file.
        /// </summary>
        /// <returns></returns>
        public bool ImportFromVSMCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound pr = GetRound(uow);
                    if (pr == null)
                        return false;

                    if (pr.Finished)
                        return false;

                    string sFile = m_view.GetVSMImportFile();
                    if (String.IsNullOrEmpty(sFile))
                        return false;

                    VSMPoolImporter imp = new VSMPoolImporter();
                    imp.ImportFromPDA(sFile, pr);

                    // Save the round with the imported scores
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, pr);
                    uow.EndTransaction();

                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }
            catch (FTException e)
            {
                m_view.ShowVSMImportError(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }
        /// <summary>
        /// Prints labels for ABC matches.
        /// </summary>
        /// <returns></returns>
        public bool PrintPoolLabelsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    m_view.PrintPoolABCMatchLabels(pool);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Allows the user to view the bout order of the selected pool.
        /// </summary>
        /// <returns></returns>
        public bool ViewBoutOrderCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolData pool = GetSelectedPool(uow);
                    if (pool == null)
                        return false;

                    if (m_view.ShowBoutOrder(uow, pool))
                    {
                        // Save the pool with the changed bout order
                        var repository = GetRepository<IPoolRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pool);
                        uow.EndTransaction();

                        m_view.UpdateRound(uow, pool.ParentRound);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Prints a pool summary sheet for the round.
        /// </summary>
        /// <returns></returns>
        public bool PrintLayoutSummaryCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.PrintPoolSummary(r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Prints a score summary sheet for the round.
        /// </summary>
        /// <returns></returns>
        public bool PrintScoreSummaryCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.PrintScoreSummary(r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Generates a C73p Pool Report
        /// </summary>
        /// <returns></returns>
        public bool C73PReportCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    m_view.CreateC73PReport(r);
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }


            return true;
        }
        /// <summary>
        /// Opens dialog to allow referees to be assigned to pools.
        /// </summary>
        /// <returns></returns>
        public bool AssignRefsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    // Display the dialog
                    m_view.AssignReferees(uow, r);

                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();

            return true;
        }
        /// <summary>
        /// Clears all referees from all pools.
        /// </summary>
        /// <returns></returns>
        public bool ClearRefsCommand()
        {
            if (!m_view.ConfirmClearRefs())
                return false;

            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    // Select the temporary pools in setup mode, otherwise the actual pools
                    var pools = (r.IsSetupMode)
                        ? (r.LayoutData.TempPools as IPool[])
                        : (r.Pools.ToArray() as IPool[]);

                    foreach (var p in pools)
                    {
                        p.Referee1 = null;
                        p.Referee2 = null;
                    }

                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();

            return true;
        }
        /// <summary>
        /// Called when the referee modifies the referee in one of the pool listboxes.
        /// </summary>
        /// <param name="refNum">The identifier of which referee position (white or red)</param>
        /// <param name="poolNum">The pool number (0-based)</param>
        /// <param name="refID">The ID of the newly selected referee</param>
        public void OnChangeReferee(int refNum, int poolNum, long refID)
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return; // aborted round

                    IPool pool = (r.IsSetupMode)
                        ? (r.LayoutData.TempPools.SingleOrDefault(tp => tp.PoolNum == poolNum) as IPool)
                        : (r.Pools.SingleOrDefault(p => p.PoolNum == poolNum) as IPool);
                    if (pool == null)
                        return;

                    // Find the referee with the given ID -- should be part of the round already.
                    Referee r2change = r.RoundRefs.SingleOrDefault(rr => rr.ID == refID);

                    // Any refNum other than 1 is treated as slot 2, matching the assignment below,
                    // where anything except 2 goes to slot 1.
                    var referee1 = refNum == 1 ? pool.Referee1 : pool.Referee2;

                    bool bUpdateRound = true;
                    // Under FIE rules the change needs a confirmed change report; otherwise it
                    // applies directly.
                    if (r.ParentEvent.Authority.UseFIERules == true)
                        bUpdateRound = m_view.ShowRefChangeReport(r.ParentEvent, pool.PoolNum, referee1, r2change);
                    if (bUpdateRound)
                    {
                        if (refNum == 2)
                            pool.Referee2 = r2change;
                        else
                            pool.Referee1 = r2change;

                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, r);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
        }
        /// <summary>
        /// Called when a new referee is desired in one of the pool combo boxes.
        /// </summary>
        /// <returns>The ID of the new referee (or zero if aborted)</returns>
        public long OnNewReferee()
        {
            long lID = 0;

            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    // Need to get the current round
                    PoolRound cr = GetRound(uow);
                    if (cr == null)
                        return 0; // aborted round

                    Tournament t = cr.ParentEvent.ParentTournament;

                    // Let the referee to select new referee(s).
                    var newRefs = m_view.GetNewReferes(uow, t);
                    if (newRefs == null || !newRefs.Any())
                        return 0;

                    // Save to the database
                    Referee newR = null;
                    foreach (Person p in newRefs)
                    {
                        // Find the referee on the tournament that has this person
                        newR = t.Referees.SingleOrDefault(rr => rr.Person == p);
                        if (newR == null)
                        {
                            // Need to add the new referee to the tournament
                            newR = t.AddReferee(p);
                        }

                        cr.AddReferee(newR);
                    }

                    var tRep = GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tRep.Persist(uow, t); // only changes to tournament and round
                    uow.EndTransaction();

                    // If they only selected one guy, then we can guess at which he is
                    if (newRefs.Count() == 1 && newR != null)
                    {
                        lID = newR.ID;
                    }
                }

            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return lID;
        }
        /// <summary>
        /// Called to bring up the cards dialog.
        /// </summary>
        /// <param name="poolNum">The 1-based pool number.</param>
        public void OnEditCards(int poolNum)
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return; // aborted round

                    var p = r.Pools.SingleOrDefault(p2 => p2.PoolNum == poolNum);
                    if (p == null)
                        return; // invalid pool number

                    // Call editing dialog
                    if (m_view.EditCards(p))
                    {
                        // Save to the database
                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, r);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }
        }
        /// <summary>
        /// Resends DT Pool Ranking data to ODFStandings for all pools in this round.
        /// </summary>
        /// <returns></returns>
        public bool SendDTPoolStandingsCommand()
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return false;

                    if (!r.Finished)
                    {
                        foreach (PoolData pool in r.Pools)
                        {
                            ODFActionManager.PoolStandings(uow, pool, null);
                        }
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            return true;
        }
        /// <summary>
        /// Allows the setting of a pool strip in the view.
        /// </summary>
        /// <param name="poolNum"></param>
        /// <param name="strip"></param>
        public void OnLayoutStripChanged(int poolNum, String strip)
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return; // aborted round

                    if (r.IsSetupMode == true)
                    {
                        TemporaryPool tp = GetTempPool(uow, poolNum);
                        if (tp == null)
                            return;

                        tp.StripNum = strip;
                    }
                    else
                    {
                        // Set the strip of the actual pool
                        r.Pools.ElementAt(poolNum - 1).StripNum = strip;
                    }

                    // Save to the database
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();

                    if (r.IsSetupMode == false)
                    {
                        PoolData pool = r.Pools.ElementAt(poolNum - 1);
                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            UpdatePoolViewCommand();
        }
        /// <summary>
        /// Allows the setting of a pool time in the view.
        /// </summary>
        /// <param name="poolNum"></param>
        /// <param name="time"></param>
        public void OnLayoutTimeChanged(int poolNum, String time)
        {
            DateTime? dtTime;
            try
            {
                // Text that cannot be parsed clears the time rather than rejecting the edit.
                dtTime = DateTime.Parse(time);
            }
            catch
            {
                dtTime = null;
            }

            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return; // aborted round

                    if (r.IsSetupMode == true)
                    {
                        TemporaryPool tp = GetTempPool(uow, poolNum);
                        if (tp == null)
                            return;

                        tp.ScheduledTime = dtTime;
                    }
                    else
                    {
                        // Set the scheduled time of the actual pool
                        r.Pools.ElementAt(poolNum - 1).ScheduledTime = dtTime;
                    }

                    // Save to the database
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, r);
                    uow.EndTransaction();


                    if (r.IsSetupMode == false)
                    {
                        PoolData pool = r.Pools.ElementAt(poolNum - 1);
                        ODFActionManager.UpdatePoolSchedule(uow, pool, false);
                    }
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            UpdatePoolViewCommand();
        }
        /// <summary>
        /// Allows the modification of whether or not teammates should be ordered together while
        /// in this pool.
        /// </summary>
        /// <param name="poolNum"></param>
        /// <param name="bUseTeamOrder"></param>
        public void OnLayoutTeamOrderChanged(int poolNum, bool bUseTeamOrder)
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound r = GetRound(uow);
                    if (r == null)
                        return; // aborted round

                    // Team order is only editable on temporary pools in setup mode.
                    if (r.IsSetupMode == false)
                        return;

                    TemporaryPool tp = GetTempPool(uow, poolNum);
                    if (tp == null)
                        return;

                    tp.UseTeamOrder = bUseTeamOrder;

                    // Save to the database
                    var repository = GetRepository<IPoolRoundRepository>();
                    uow.BeginTransaction();
                    repository.Persist(uow, tp.ParentRound);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            UpdatePoolViewCommand();
        }
        #region Presenter Methods
        /// <summary>
        /// Returns the active competitors of the round, excluding those with byes, sorted by name.
        /// </summary>
        /// <param name="r">The pool round we are passing the fencers</param>
        /// <returns>An enumeration of all competitors in the round.</returns>
        public IEnumerable<Competitor> GetRoundCompetitors(Round r)
        {
            // Skips the first NumByes in active-competitor order, then sorts the rest by display
            // name.
            return r.ParentEvent.GetActiveCompetitors(r.RoundNum, true).Skip(r.NumByes).OrderBy(c => c.ToString()).ToList();
        }
        /// <summary>
        /// Gets the selected pool.
        /// </summary>
        /// <param name="uow">Unit of work to use</param>
        /// <returns>The selected pool, or null if no pool is selected.</returns>
        public PoolData GetSelectedPool(IUnitOfWork uow)
        {
            var nSelID = m_view.GetSelectedPoolID();

            var repository = GetRepository<IPoolRepository>();
            PoolData selPool;

            try
            {
                selPool = repository.GetByID(uow, nSelID);
            }
            catch
            {
                // no pool selected
                selPool = null;
            }

            // A missing pool alone is not treated as an abort: a null pool with a live round means
            // no selection, and GetRound has the side effect of closing the dialog only when the
            // round itself is gone.
            if (selPool == null && GetRound(uow) == null)
            {
                // Indicates that the round has been aborted
                return null;
            }

            return selPool;
        }
        /// <summary>
        /// Gets a temporary pool by its 1-base pool number.
        /// </summary>
        /// <param name="uow">Unit of work to use</param>
        /// <param name="poolNum">Pool to get.</param>
        /// <returns>The temporary pool, or null if the round is not in setup mode or the pool is not found.</returns>
        private TemporaryPool GetTempPool(IUnitOfWork uow, int poolNum)
        {
            PoolRound r = GetRound(uow);
            if (r == null)
                return null; // aborted round

            if (r.IsSetupMode == false)
                return null;

            return r.LayoutData.TempPools.SingleOrDefault(p => p.PoolNum == poolNum);

        }

        public bool MoveLayoutCompetitorBetweenPools(long compID, int srcPoolNum, int destPoolNum, int destPos)
        {
            try
            {
                using (IUnitOfWork uow = SimplePresenter.CreateUnitOfWork())
                {
                    PoolRound pr = GetRound(uow);
                    if (pr == null)
                        return false;

                    if (pr.Finished)
                        return false;

                    if (pr.IsSetupMode == false)
                        return false;

                    TemporaryPool srcPool = GetTempPool(uow, srcPoolNum);
                    if (srcPool == null)
                        return false;

                    TemporaryPool destPool = GetTempPool(uow, destPoolNum);
                    if (destPool == null)
                        return false;

                    // Confirm this move IFF using FIE rules AND the move is between pools
                    bool bConfirmed = true;
                    // A reorder within one pool needs no FIE report.
                    if (srcPool != destPool)
                    {
                        if (pr.ParentEvent.Authority.UseFIERules == true)
                        {
                            Competitor movingComp = srcPool.AllCompetitors.SingleOrDefault(cc => cc.ID == compID);

                            bConfirmed = m_view.ShowMoveBetweenPoolsFIEChangeReport(pr.ParentEvent, movingComp, srcPool, destPool);
                        }
                    }

                    if (bConfirmed)
                    {
                        // Do the move.
                        Competitor comp = srcPool.RemoveCompetitor(compID);
                        if (comp == null)
                            return false;

                        destPool.InsertCompetitor(comp, destPos);

                        // Save the round with the moved competitor
                        var repository = GetRepository<IPoolRoundRepository>();
                        uow.BeginTransaction();
                        repository.Persist(uow, pr);
                        uow.EndTransaction();

                    }

                }
            }
            catch (FTDatabaseException e)
            {
                m_view.ShowDatabaseException(e);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }


        #endregion
    }
}
