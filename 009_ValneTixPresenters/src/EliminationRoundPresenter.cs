/*
 * Presents one elimination round to an IElimRoundView and runs the user's commands against it.
 * Every command and property opens its own unit of work and reloads the round through GetRound, so
 * no round object is kept between calls. A command then hands the dialog or printing work to the
 * view, saves any changes between BeginTransaction and EndTransaction, and asks either this view
 * or the parent event presenter to refresh. Bout changes go into the shared ODFActionManager
 * queue, which each command clears before use; most commands send it only when the round is
 * neither in setup mode nor held. The tableau hold timer is kept as HoldUntil and HoldPauseTime,
 * both in UTC.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// The commands rely on m_roundID, m_evPres and CreateUnitOfWork from the base class, so the
    /// round's identity and the parent event presenter are fixed at construction.
    /// </summary>
    public class EliminationRoundPresenter : RoundPresenter
    {
        /// <summary>
        /// Every dialog, print job and database error report in this class goes through this view.
        /// </summary>
        IElimRoundView m_view;
        /// <summary>
        /// RefreshViewModels clears and refills this list in the order of er.Trees.
        /// FindLastBoutWithComp depends on that order when it walks the list backwards.
        /// </summary>
        List<ElimTreeViewModel> m_treeViewModels = new List<ElimTreeViewModel>();
        /// <summary>
        /// RefreshViewModels rebuilds this list, sorted by referee last name.
        /// </summary>
        List<RefereeViewModel> m_refereeViewModels = new List<RefereeViewModel>();

        /// <summary>
        /// Only the view is stored here. The round is not loaded until a command runs.
        /// </summary>
        public EliminationRoundPresenter(long roundID, IElimRoundView view, EventPresenter evPres) : base(roundID, evPres)
        {
            m_view = view;
        }

        //properties
        public List<ElimTreeViewModel> TreeViewModels
        {
            get
            {
                // Returns the live list, not a copy. A caller holding it sees it emptied and
                // refilled on the next RefreshViewModels.
                return m_treeViewModels;
            }
        }
        public IEnumerable<RefereeViewModel> RefereeViewModels
        {
            get
            {
                // This is the same list instance that RefreshViewModels rebuilds. It is only typed
                // as IEnumerable.
                return m_refereeViewModels;
            }
        }

        //methods

        public void RefreshViewModels(EliminationRound er, ICompetitorNameBuilder nb, IRefereeNameBuilder rnb, bool bOverrideFIE, string overrideConfed)
        {
            //trees

            //viewmodels
            m_treeViewModels.Clear();
            // One tree view model is built per elimination tree, in the round's own tree order.
            foreach (EliminationTree et in er.Trees)
            {
                // No bout-to-referee dictionary is supplied. The cast gives the null argument its
                // parameter type.
                ElimTreeViewModel treeVM = new ElimTreeViewModel(et, nb, rnb, (Dictionary<EliminationBout, Referee[]>)null, bOverrideFIE, overrideConfed);
                m_treeViewModels.Add(treeVM);
            }

            //referee viewmodels
            m_refereeViewModels.Clear();
            // ToList takes a sorted snapshot before the loop runs. OrderBy is stable, so referees
            // who share a last name keep their RoundRefs order.
            foreach (Referee rr in er.RoundRefs.OrderBy((rr) => rr.Person.LastName).ToList())
            {
                // The weapon comes from the round's parent event, so every referee model in one
                // refresh gets the same weapon.
                RefereeViewModel rvm = new RefereeViewModel(rr, er.ParentEvent.Weapon, rnb, bOverrideFIE, overrideConfed);
                m_refereeViewModels.Add(rvm);
            }
        }

        /// <summary>
        /// Finds the competitor's most recent bout by searching the tree view models from last to
        /// first. For example, with three trees where the competitor appears in trees 0 and 2, the
        /// bout from tree 2 is returned and tree 0 is never checked.
        /// </summary>
        public ElimBoutViewModel FindLastBoutWithComp(long compID)
        {
            //need to traverse trees backwards
            if (m_treeViewModels != null)
            {
                // The index runs down from Count - 1 to 0. An empty list skips the loop and ends
                // with null.
                for (int i = m_treeViewModels.Count - 1; i >= 0; i--)
                {
                    // The first non-null result wins. Each tree decides for itself which of its
                    // bouts counts as "last".
                    ElimBoutViewModel boutVM = m_treeViewModels[i].GetLastBoutWithComp(compID);
                    if (boutVM != null)
                        return boutVM;
                }
            }
            // Returns null when the competitor appears in no tree.
            return null;
        }

        /// <summary>
        /// This is the gate every command passes through. It returns the round or null. On null it
        /// also tells the view the round was aborted and refreshes the event view, so callers only
        /// need to return.
        /// </summary>
        EliminationRound GetRound(IUnitOfWork uow)
        {
            IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
            EliminationRound er;
            try
            {
                // Any exception thrown by GetByID, of any type, is swallowed here and treated as a
                // missing round.
                er = repo.GetByID(uow, m_roundID);
            }
            catch
            {
                // A failed lookup takes the same path as a deleted round: the view gets the abort
                // announcement.
                er = null;
            }

            //if er is null, we must have just deleted the round; announce and return null
            if (er == null)
            {
                // This announcement also fires when the caller is only a property getter, such as
                // IsReadOnly.
                m_view.AnnounceRoundAborted();
                m_evPres.UpdateEventViewCommand();
            }
            return er;
        }

        /// <summary>
        /// Returns false only when the round is missing. A database error is shown and still
        /// returns true.
        /// </summary>
        public bool UpdateElimViewCommand()
        {
            try
            {
                // The unit of work is disposed at the end of this block, after the view has
                // finished reading from it.
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // The open unit of work is passed in so the view can load related data while
                    // the connection is still live.
                    m_view.UpdateRound(uow, er);
                }
            }
            catch (FTDatabaseException ex)
            {
                // After the error is shown, control falls through to return true.
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Takes the competitor ID the view reports as selected and applies it back through
        /// SetSelectedCompetitorID. No data is loaded.
        /// </summary>
        public bool FindCompetitorCommand()
        {
            long compID = m_view.GetSelectedCompetitorID();
            m_view.SetSelectedCompetitorID(compID);
            return true;
        }

        /// <summary>
        /// Passing 0 as the selected competitor ID is how the found competitor is cleared.
        /// </summary>
        public bool ClearFoundCompetitorCommand()
        {
            m_view.SetSelectedCompetitorID(0);
            return true;
        }

        /// <summary>
        /// Opens the bout for editing. In team events it first makes sure the team lineup exists.
        /// Afterwards it refreshes the whole event view if the round's CanBeFinished value changed,
        /// and only this view otherwise. An early return inside the using block skips both
        /// refreshes.
        /// </summary>
        public void EditBoutCommand(long boutID)
        {
            //cache whether the round can be finished; if it changes, tell the evView to update
            bool bOldFinish = false;
            // Both flags start false. The team-setup path and the database-error path leave them
            // equal, unless an error occurs after bOldFinish was set to true.
            bool bNewFinish = false;
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return;

                    // Set to false when this call is used to set up a team lineup instead of
                    // recording a score.
                    bool bRecordResults = true;
                    //check if this is a team bout without team setup
                    if (er.ParentEvent.Type == EventType.Team)
                    {
                        // The bout is loaded here only to inspect its team match. The non-team
                        // path identifies the bout to the view by boutID alone.
                        IElimBoutRepository boutRepo = ViewModelBase.GetRepository<IElimBoutRepository>();
                        EliminationBout bout = boutRepo.GetByID(uow, boutID);
                        // A missing bout, or a team-event bout with no team match, ends the
                        // command with no refresh at all.
                        if (bout == null || !bout.HasTeamMatch)
                            return;

                        // A team match with no fencers set yet is sent to lineup setup instead of
                        // score entry.
                        if (!bout.ITeamMatch.AnyFencersSet)
                        {
                            // Recording results is skipped, so the two finish flags stay false and
                            // only this view is refreshed afterwards.
                            bRecordResults = false;
                            m_view.SetupTeamMatch(uow, bout);
                            uow.BeginTransaction();
                            // The bout is saved directly because SetupTeamMatch changed it inside
                            // the open unit of work.
                            boutRepo.Persist(uow, bout);
                            uow.EndTransaction();
                        }
                    }

                    if (bRecordResults)
                    {
                        // CanBeFinished is read before and after EditBout on the same round
                        // object. This only detects a change if the edit is visible through this
                        // object. For example, false before and true after means the event view is
                        // refreshed.
                        bOldFinish = er.CanBeFinished;
                        m_view.EditBout(uow, boutID, er.ParentEvent.ParentTournament);
                        bNewFinish = er.CanBeFinished;
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            // A change in finishability affects controls that belong to the event view, so the
            // broader refresh is used. Otherwise the narrower elimination-view refresh is enough.
            if (bOldFinish != bNewFinish)
                m_evPres.UpdateEventViewCommand();
            else
                UpdateElimViewCommand();
        }

        /// <summary>
        /// Lets the user edit one bout's options and saves the bout whether or not anything
        /// changed. If the strip was reassigned while the round is live, only this bout is sent
        /// through ODFActionManager. The view is refreshed unless the round is missing.
        /// </summary>
        public void EditBoutOptionsCommand(long boutID)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Empties the shared queue so changes queued by earlier commands are not sent
                    // with this one.
                    ODFActionManager.ClearChangedElimBouts();
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return;

                    IElimBoutRepository boutRepo = ViewModelBase.GetRepository<IElimBoutRepository>();
                    EliminationBout bout = boutRepo.GetByID(uow, boutID);
                    // The view edits the bout in place and returns true only when its strip was
                    // reassigned.
                    bool bIsReassignedStrip = m_view.EditBoutOptions(uow, bout);
                    uow.BeginTransaction();
                    // The bout is saved even when the dialog reports no strip change.
                    boutRepo.Persist(uow, bout);
                    uow.EndTransaction();

                    //if the round is not in setup mode or being held, if the strip has changed, send new strip assignments
                    if (bIsReassignedStrip && !er.IsSetupMode && !er.IsHeld)
                    {
                        ODFActionManager.ClearChangedElimBouts();
                        // Only this bout is queued. The flag pattern is the same one
                        // GetTimeUntilTableauDisplay uses when the hold expires.
                        ODFActionManager.AddChangedElimBout(bout, true, true, false, false);
                        ODFActionManager.ProcessElimBoutChanges(uow, null);
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
        }

        /// <summary>
        /// Copies the editable fields from the bout view model onto the stored bout and saves it.
        /// The referee change goes through an FIE confirmation first when the event uses FIE rules.
        /// The other fields are saved even if that confirmation is refused.
        /// </summary>
        public void BoutPropertyChangedCommand(ElimBoutViewModel vm)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return;

                    IElimBoutRepository boutRepo = ViewModelBase.GetRepository<IElimBoutRepository>();
                    EliminationBout bout = boutRepo.GetByID(uow, vm.ID);
                    if (bout != null)
                    {
                        // These three fields are copied unconditionally, whether or not they
                        // differ from the stored values.
                        bout.OnStrip = vm.OnStrip;
                        bout.StripNum = vm.StripNum;
                        bout.IsPrinted = vm.Printed;

                        // The view model's referee is matched by ID against the round's referees.
                        // A null referee, or an ID not in RoundRefs, gives null, which counts as
                        // removing the referee.
                        Referee newRef = (vm.Referee1 == null ? null : er.RoundRefs.SingleOrDefault((rr) => rr.ID == vm.Referee1.ID));
                        //do not allow users to change referee assignment in FIE-compliant events if you need to change the ref to someone not listed
                        bool bAllowRefChange = true;
                        // The report is shown only when the reference actually changes. Its result
                        // decides whether the new referee is applied.
                        if (er.ParentEvent.Authority.UseFIERules && newRef != bout.Referee1)
                            bAllowRefChange = m_view.ShowRefChangeFIEReport(er.ParentEvent, bout.Referee1, newRef, bout);
                        // The comparison is by reference against the stored referee. Keeping the
                        // same referee leaves NoSignature1 untouched.
                        if (bAllowRefChange && newRef != bout.Referee1)
                        {
                            bout.Referee1 = newRef;
                            // A newly assigned referee starts without the NoSignature1 mark.
                            bout.NoSignature1 = false;
                        }

                        // The save happens even when the referee change was refused, so the strip
                        // and printed fields still persist.
                        uow.BeginTransaction();
                        boutRepo.Persist(uow, bout);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
        }

        /// <summary>
        /// Adds people chosen in the view as referees of this round. Anyone not yet a tournament
        /// referee is created as one first, and the tournament is saved. A view model is returned
        /// only when exactly one person was chosen; otherwise the result is null.
        /// </summary>
        public RefereeViewModel OnNewReferee(IRefereeNameBuilder nb, bool bOverrideFIE, string overrideConfed)
        {
            RefereeViewModel vm = null;
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return null;

                    Tournament t = er.ParentEvent.ParentTournament;
                    // A null or empty choice returns null without saving anything.
                    IEnumerable<Person> referees = m_view.GetNewReferes(uow, t);
                    if (referees == null || !referees.Any())
                        return null;

                    Referee r = null;
                    foreach (Person p in referees)
                    {
                        // An existing tournament referee is matched by Person reference, so the
                        // same person is not registered twice in the tournament.
                        r = t.Referees.SingleOrDefault((rr) => rr.Person == p);
                        if (r == null)
                            r = t.AddReferee(p);
                        // Every chosen person is added to the round, whether they were found or
                        // newly created.
                        er.AddReferee(r);
                    }

                    // The tournament repository is used, not the round repository, so the new
                    // tournament referees are saved.
                    ITournamentRepository tRepo = ViewModelBase.GetRepository<ITournamentRepository>();
                    uow.BeginTransaction();
                    tRepo.Persist(uow, t);
                    uow.EndTransaction();

                    //return view model
                    if (referees.Count() == 1 && r != null)
                        vm = new RefereeViewModel(r, er.ParentEvent.Weapon, nb, bOverrideFIE, overrideConfed);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            // Null when the round is missing, when the choice was empty, when more than one person
            // was chosen, or when a database error occurred.
            return vm;
        }

        /// <summary>
        /// Has the view assign strips and saves the round, then sends queued bout changes if the
        /// round is live. In round 1 it also offers to move the event start to the earliest bout
        /// start time in the first table of tree 0. Returns false if the round is missing or the
        /// view cancels.
        /// </summary>
        public bool AssignStripsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // Clears the shared queue so only changes made by AssignStrips are sent below.
                    ODFActionManager.ClearChangedElimBouts();
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // A false result from the view means nothing is saved or sent, and there is no
                    // refresh.
                    if (!m_view.AssignStrips(uow, er))
                        return false;

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    // The bout changes are sent only after the round has been saved.
                    repo.Persist(uow, er);
                    uow.EndTransaction();

                    //send ODF if not in setup mode or held
                    if (!er.IsSetupMode && !er.IsHeld)
                        ODFActionManager.ProcessElimBoutChanges(uow, null);

                    //if we just assigned the first round strips, we now potentially have a set
                    //time for the first bout in the earliest table "pool." Update the event to that
                    //time, and send DT
                    if (er.RoundNum == 1)
                    {
                        // Only tree 0 is searched. A null tree leaves earliestFirstStart null, so
                        // the event time is not touched.
                        EliminationTree tree = er.GetTree(0);
                        DateTime? earliestFirstStart = null;
                        if (tree != null)
                        {
                            // The first table in tree 0's Tables order is the one used, despite
                            // the variable's name.
                            TreeTable leftTableLast = tree.Tables.FirstOrDefault();
                            if (leftTableLast != null)
                            {
                                // Bouts without a start time are skipped. If none has one, the
                                // event time is left alone.
                                foreach (EliminationBout bout in leftTableLast.Bouts)
                                {
                                    if (bout.StartTime != null)
                                    {
                                        if (earliestFirstStart != null)
                                        {
                                            // Only the time of day is compared, and a tie keeps
                                            // the earlier bout. For example, starts of 09:30,
                                            // 09:00, none and 09:00 give the first 09:00.
                                            if (bout.StartTime.Value.TimeOfDay >= earliestFirstStart.Value.TimeOfDay)
                                                continue;
                                        }
                                        // This stores the whole DateTime, but only its hour and
                                        // minute are used below.
                                        earliestFirstStart = bout.StartTime;
                                    }
                                }
                            }
                        }

                        //only update the event time if the hour or minute differs from the time we found
                        DateTime origDateTime = er.ParentEvent.DateAndTime;
                        // Seconds are ignored. An earliest start of 08:00:30 against an event time
                        // of 08:00 makes no change.
                        if (earliestFirstStart != null)
                        {
                            // Time of day only: an equal hour and minute on a different date still
                            // counts as a match.
                            if (earliestFirstStart.Value.Hour != origDateTime.Hour || earliestFirstStart.Value.Minute != origDateTime.Minute)
                            {
                                if (m_view.ConfirmUpdateEventTime(origDateTime, earliestFirstStart.Value))
                                {
                                    // Keeps the event's own date and sets seconds to zero. For
                                    // example, an event at 08:00 with an earliest bout at 09:15
                                    // becomes 09:15 on the same day.
                                    er.ParentEvent.DateAndTime = new DateTime(origDateTime.Year, origDateTime.Month, origDateTime.Day,
                                        earliestFirstStart.Value.Hour, earliestFirstStart.Value.Minute, 0);
                                    IEventRepository eventRepo = ViewModelBase.GetRepository<IEventRepository>();
                                    uow.BeginTransaction();
                                    eventRepo.Persist(uow, er.ParentEvent);
                                    uow.EndTransaction();
                                }
                            }
                        }
                    }

                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
            return true;
        }

        /// <summary>
        /// Assigns strips for the following table using AssignNextRoundStripsHelper. The round is
        /// saved only if the helper reports success. No view refresh follows.
        /// </summary>
        public bool AssignStripsNextRoundCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;
                    AssignNextRoundStripsHelper helper = new AssignNextRoundStripsHelper();
                    // The helper receives half the size of the last table of the last tree. For
                    // example, a table size of 16 passes 8.
                    if (helper.AssignNextRoundStrips(er, er.Trees.Last().Tables.Last().TableSize / 2, m_view))
                    {
                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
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
        /// Collects the table sets that can take referees and lets the view assign them. Returns
        /// false without opening the view when there are none.
        /// </summary>
        public bool AssignRefsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;
                    // The round itself decides which tables are offered.
                    List<TreeTableSet> ttSets = er.GetRefAssignmentTableSets();
                    if (!ttSets.Any())
                        return false;

                    // The round is saved after this call whatever the view did, because the view
                    // has no way to report cancellation.
                    m_view.AssignReferees(uow, er, ttSets);

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
            return true;
        }

        /// <summary>
        /// Display only: the view shows the call report for the freshly loaded round and nothing is
        /// saved.
        /// </summary>
        public bool CallReportCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.ShowCallReport(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Print only; nothing is saved and the view is not refreshed.
        /// </summary>
        public bool RefTableauCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.PrintRefTableau(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Builds the per-competitor strip assignment map from the round and hands it to the view.
        /// Nothing is saved.
        /// </summary>
        public bool ViewStripAssignmentsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // Each competitor maps to a string, an optional time and an int, exactly as
                    // EliminationRound returns them.
                    Dictionary<Competitor, Tuple<string, DateTime?, int>> strips = er.GetStripAssignments();
                    m_view.ShowStripAssignments(er, strips);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return true;
        }

        /// <summary>
        /// Print only; no save and no refresh.
        /// </summary>
        public bool PrintTableauCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.PrintTableau(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Prints bouts through the view and, if the user chose to, marks the printed bouts. A null
        /// list means the print was cancelled, and nothing is saved.
        /// </summary>
        public bool PrintBoutsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    //ask view to print, and mark printed if desired
                    (IEnumerable<EliminationBout> printedBouts, bool markPrinted) = m_view.PrintBouts(er);
                    // A null list skips both the marking and the save.
                    if (printedBouts != null)
                    {
                        // When markPrinted is false the round is still saved below, with no flags
                        // changed by this method.
                        if (markPrinted)
                        {
                            foreach (EliminationBout bout in printedBouts)
                                bout.IsPrinted = true;
                        }

                        // The round is saved, not the individual bouts.
                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
            return true;
        }

        /// <summary>
        /// Prints a blank bout sheet and then refreshes this view. Nothing is saved.
        /// </summary>
        public bool PrintBlankBoutCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.PrintBlankBout(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            // This refresh runs even after a database error. It does not run when the round was
            // missing.
            UpdateElimViewCommand();
            return true;
        }

        public bool PrintBagTagsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.PrintBagTags(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        public bool PrintMatchSummariesCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.PrintMatchSummaries(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Lets the user change the printed flag on several bouts at once, then saves the round and
        /// refreshes the event view.
        /// </summary>
        public bool BulkUpdatePrintedCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // The false argument selects which active bouts are offered for editing.
                    IEnumerable<EliminationBout> completedBouts = er.GetActiveBouts(false);
                    m_view.BulkEditBoutPrintedStatus(completedBouts);

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }

        public bool ResultsSoFarCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.ShowResultsSoFar(er);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Turns the fence-off for third place on or off. A finished round, or one where it is not
        /// available, is left unchanged. Turning it on needs no confirmation; removing it must be
        /// confirmed.
        /// </summary>
        public bool ToggleFenceOffCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // Finished rounds are read-only here. CanChangeFenceOff applies the same two
                    // checks for the UI.
                    if (er.Finished)
                        return false;

                    if (!(er.Behavior.FenceOffForThirdAvailable))
                        return false;

                    //allow removal of fence-off even if it exists (may not be official)
                    if (er.Behavior.FenceOffForThird)
                    {
                        // Declining the removal returns false with nothing saved.
                        if (!m_view.ConfirmFenceOffRemoval())
                            return false;
                    }

                    // A plain toggle: the same command both adds and removes the fence-off.
                    er.Behavior.FenceOffForThird = !(er.Behavior.FenceOffForThird);

                    //persist
                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();
                    // The view rebuilds its sets from the updated behavior only after the save
                    // succeeds.
                    m_view.UpdateViewSets(er.Behavior);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            // Runs after errors too, but not after the early returns above.
            m_evPres.UpdateEventViewCommand();
            return true;
        }

        /// <summary>
        /// Fills unrecorded bouts across the round with random scores, after confirmation, and
        /// sends the changes if the round is live. RandomScoresCurTableCommand is the same except
        /// that it passes true.
        /// </summary>
        public bool RandomScoresCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    ODFActionManager.ClearChangedElimBouts();
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    if (er.Finished)
                        return false;

                    if (!m_view.ConfirmFillWithRandomScores())
                        return false;
                    // The false argument selects the whole round rather than the current table
                    // only.
                    er.FillWithRandomScores(false);

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();

                    //if not in setup mode or held, send updated bouts
                    if (!er.IsSetupMode && !er.IsHeld)
                        ODFActionManager.ProcessElimBoutChanges(uow, null);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }

        /// <summary>
        /// Same as RandomScoresCommand, except that it passes true so FillWithRandomScores is
        /// limited to the current table.
        /// </summary>
        public bool RandomScoresCurTableCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    ODFActionManager.ClearChangedElimBouts();
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    if (er.Finished)
                        return false;

                    if (!m_view.ConfirmFillWithRandomScores())
                        return false;
                    // The true argument limits the fill to the current table.
                    er.FillWithRandomScores(true);

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();

                    //if not in setup mode or held, send updated bouts
                    if (!er.IsSetupMode && !er.IsHeld)
                        ODFActionManager.ProcessElimBoutChanges(uow, null);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }

        /// <summary>
        /// Swaps two competitors in an unfinished round. Under FIE rules, a report on the first
        /// table of the first tree must be accepted first. Returns false if the round is missing or
        /// finished, or if the user cancels.
        /// </summary>
        public bool SwapCompetitorsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    if (er.Finished)
                        return false;

                    // The round supplies the candidates, and the view chooses among them.
                    IEnumerable<Competitor> swappableComps = er.GetSwappableCompetitors();
                    IEnumerable<Competitor> toSwap = m_view.GetCompetitorsToSwap(swappableComps);
                    // A null selection means the user cancelled.
                    if (toSwap == null)
                        return false;

                    //if we are using FIE rules, display report
                    if (er.ParentEvent.Authority.UseFIERules)
                    {
                        // The first table of the first tree is passed to the FIE report.
                        TreeTable leftBracket = er.Trees.First().Tables.First();
                        if (!m_view.ShowSwapTableauCompsChangeReport(er.ParentEvent, toSwap.First(), toSwap.Last(), leftBracket))
                            return false;
                    }

                    // The first and last items of the selection are the pair swapped. A selection
                    // of one item passes the same competitor twice.
                    er.SwapCompetitors(toSwap.First(), toSwap.Last());

                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    uow.BeginTransaction();
                    repo.Persist(uow, er);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            m_evPres.UpdateEventViewCommand();
            return true;
        }

        /// <summary>
        /// Opens team lineup setup for the bout behind the view model and saves the bout. Bouts
        /// without a team match are ignored, but the view is still refreshed.
        /// </summary>
        public void OnSetupTeamMatch(ElimBoutViewModel vm)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return;

                    IElimBoutRepository repo = ViewModelBase.GetRepository<IElimBoutRepository>();
                    EliminationBout bout = repo.GetByID(uow, vm.ID);
                    if (bout != null && bout.HasTeamMatch)
                    {
                        m_view.SetupTeamMatch(uow, bout);
                        uow.BeginTransaction();
                        repo.Persist(uow, bout);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
        }

        /// <summary>
        /// Returns how long the hold has left and whether it is paused. When the time has run out,
        /// it queues every bout in the round and sends them. Returns null with bPaused set to true
        /// when the round cannot be loaded or any exception occurs.
        /// </summary>
        public TimeSpan? GetTimeUntilTableauDisplay(out bool bPaused)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // The round is loaded directly instead of through GetRound, so a missing round
                    // gives no abort announcement or event refresh.
                    IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                    EliminationRound er;
                    try
                    {
                        // Lookup failures are swallowed here. The outer catch also swallows every
                        // other exception, database errors included, without showing them.
                        er = repo.GetByID(uow, m_roundID);
                    }
                    catch
                    {
                        er = null;
                    }

                    // If er is null, control falls through to the null result below.
                    if (er != null)
                    {
                        //check if pause time exists
                        bPaused = (er.HoldPauseTime != null);
                        // This can be negative once HoldUntil has passed.
                        TimeSpan ts = er.HoldUntil - DateTime.UtcNow;
                        // While paused, the time elapsed since the pause is added back, so the
                        // remaining time stays frozen. For example, with HoldUntil at 10:10, a
                        // pause at 10:04 and the time now 10:07, the result is 3 + 3 = 6 minutes.
                        if (er.HoldPauseTime != null)
                            ts = ts + (DateTime.UtcNow - er.HoldPauseTime.Value);

                        //send ODF if the time expired
                        if (ts <= TimeSpan.Zero)
                        {
                            // Every bout in every table of every tree is queued. This send repeats
                            // on each call for as long as the time stays at or below zero.
                            ODFActionManager.ClearChangedElimBouts();
                            foreach (EliminationTree et in er.Trees)
                            {
                                foreach (TreeTable tt in et.Tables)
                                {
                                    foreach (EliminationBout bout in tt.Bouts)
                                    {
                                        ODFActionManager.AddChangedElimBout(bout, true, true, false, false);
                                    }
                                }
                            }
                            ODFActionManager.ProcessElimBoutChanges(uow, null);
                        }
                        // The TimeSpan is returned even when it is zero or negative, so callers
                        // can tell the hold has expired.
                        return ts;
                    }
                }
            }
            catch
            {

            }

            // Only reached when the round is missing or an exception occurred, because the success
            // path returns inside the using block.
            bPaused = true;
            return null;
        }

        /// <summary>
        /// Adds one minute to the hold. While paused the call changes nothing and still returns
        /// true. The view is not refreshed.
        /// </summary>
        public bool AddHoldMinuteCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        //modify holduntil ONLY if not paused
                        if (er.HoldPauseTime == null)
                        {
                            // This is saved immediately, so the next GetTimeUntilTableauDisplay
                            // call shows one more minute.
                            er.HoldUntil = er.HoldUntil.AddMinutes(1);
                            IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                            uow.BeginTransaction();
                            repo.Persist(uow, er);
                            uow.EndTransaction();
                        }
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
        /// Removes one minute from the hold, again only while not paused. This can move HoldUntil
        /// into the past, and then the next GetTimeUntilTableauDisplay call treats the hold as
        /// expired and sends the bouts.
        /// </summary>
        public bool SubtractHoldMinuteCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        //modify holduntil ONLY if not paused
                        if (er.HoldPauseTime == null)
                        {
                            // Nothing prevents HoldUntil from going below the current time.
                            er.HoldUntil = er.HoldUntil.AddMinutes(-1);
                            IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                            uow.BeginTransaction();
                            repo.Persist(uow, er);
                            uow.EndTransaction();
                        }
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
        /// Pauses or resumes the hold, depending on whether HoldPauseTime is set. The round is
        /// saved either way.
        /// </summary>
        public bool PauseResumeHoldCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        //if not currently paused, pause now
                        if (er.HoldPauseTime == null)
                            er.HoldPauseTime = DateTime.UtcNow;
                        //otherwise, unpause
                        else
                        {
                            // On resume, HoldUntil is pushed back by the length of the pause,
                            // which keeps the remaining time. For example, HoldUntil 10:10, paused
                            // at 10:04 and resumed at 10:07 gives a new HoldUntil of 10:13, so 6
                            // minutes remain as before.
                            er.HoldUntil = er.HoldUntil + (DateTime.UtcNow - er.HoldPauseTime.Value);
                            er.HoldPauseTime = null;
                        }
                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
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
        /// Ends the hold immediately, after confirmation. The confirmation comes before the round
        /// is loaded, so a refusal touches no data.
        /// </summary>
        public bool ReleaseHoldCommand()
        {
            // A refusal returns false before any unit of work is opened.
            if (!m_view.ConfirmReleaseHold())
                return false;

            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        // Setting HoldUntil to now makes the next remaining-time calculation zero
                        // or negative, which triggers the bout send.
                        er.HoldUntil = DateTime.UtcNow;
                        // The pause is cleared as well. If it stayed set,
                        // GetTimeUntilTableauDisplay would add the paused time back and the hold
                        // would not end.
                        er.HoldPauseTime = null;

                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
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
        /// Starts a new, unpaused ten-minute hold from now and refreshes this view. CanRestartTimer
        /// decides when the UI offers this.
        /// </summary>
        public bool RestartTimerCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        // The new HoldUntil is the current UTC time plus ten minutes.
                        er.HoldUntil = DateTime.UtcNow + new TimeSpan(0, 10, 0);
                        er.HoldPauseTime = null;

                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            UpdateElimViewCommand();
            return true;
        }

        /// <summary>
        /// Shows the match order dialog and saves the round only if the view reports a change.
        /// </summary>
        public bool SetMatchOrderCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er != null)
                    {
                        // The view returns true only for a change that should be saved.
                        if (m_view.ShowSetMatchOrder(er))
                        {
                            IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                            uow.BeginTransaction();
                            repo.Persist(uow, er);
                            uow.EndTransaction();
                        }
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
        /// Collects the team matches of the active bouts and opens mobile team setup for them. Only
        /// relay team events get this far; other events return false.
        /// </summary>
        public bool MobileTeamSetupCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;
                    //if it's not a team round, return
                    if (er.ParentEvent.TeamType != TeamType.Relay)
                        return false;

                    // The false argument to GetActiveBouts selects which bouts are included.
                    var unrecordedBouts = er.GetActiveBouts(false);
                    List<TeamMatch> allTMs = new List<TeamMatch>();
                    foreach (EliminationBout bout in unrecordedBouts)
                    {
                        // Every selected bout's TeamMatch is added without a null check.
                        allTMs.Add(bout.TeamMatch);
                    }

                    // Any saving is left to the view. This method persists nothing itself.
                    m_view.ShowMobileTeamSetup(uow, allTMs);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            UpdateElimViewCommand();
            return true;
        }

        /// <summary>
        /// Shows the round's swap log for its event. Nothing is saved.
        /// </summary>
        public bool ViewSwapLogCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.ShowSwapLog(er.ParentEvent, er.Swaps);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Shows the round's tie log for its event. Nothing is saved.
        /// </summary>
        public bool ViewTieLogCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    m_view.ShowTieLog(er.ParentEvent, er.Ties);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Sends the round's brackets through ODFActionManager. Unlike the bout sends above, this
        /// does not check setup mode or hold state.
        /// </summary>
        public bool SendDTBracketsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;

                    // The false flag is passed through to ODFActionManager.Brackets unchanged.
                    ODFActionManager.Brackets(uow, er, false);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }
            return true;
        }

        /// <summary>
        /// Shows the late-round options dialog and saves the round only when the view returns true.
        /// </summary>
        public bool RoundOptionsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return false;
                    if (m_view.ShowLateRoundOptions(er))
                    {
                        IElimRoundRepository repo = ViewModelBase.GetRepository<IElimRoundRepository>();
                        uow.BeginTransaction();
                        repo.Persist(uow, er);
                        uow.EndTransaction();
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
        /// Returns the round's competitors sorted by display text. It works on the Round passed in,
        /// with no unit of work and no GetRound call.
        /// </summary>
        public IEnumerable<Competitor> GetRoundCompetitors(Round r)
        {
            // The byes are skipped in the order GetActiveCompetitors returns, before the
            // alphabetical sort. For example, 10 active competitors with NumByes 2 drop the first
            // two and sort the other 8.
            return r.ParentEvent.GetActiveCompetitors(r.RoundNum, true).Skip(r.NumByes).OrderBy((c) => c.ToString()).ToList();
        }

        //full-screen mode helpers
        public bool HasFenceOff
        {
            // This and the getters below each open their own unit of work and reload the round, so
            // reading one can trigger GetRound's abort announcement. A missing round reads as
            // false.
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return false;
                        return er.Behavior.FenceOffForThird;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Uses the same guards as ToggleFenceOffCommand: not finished, and fence-off available.
        /// </summary>
        public bool CanChangeFenceOff
        {
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return false;
                        if (er.Finished)
                            return false;
                        return er.Behavior.FenceOffForThirdAvailable;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// A missing round or a database error reads as true, so the UI falls back to read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return true;

                        return er.Finished;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// A missing round or a database error reads as true.
        /// </summary>
        public bool IsLastRound
        {
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return true;

                        return er.IsLastRound;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// True only for an unfinished round whose hold has already expired. While HoldUntil is
        /// still ahead of the current UTC time, restarting is not offered.
        /// </summary>
        public bool CanRestartTimer
        {
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return false;
                        if (er.Finished)
                            return false;
                        // Comparing against the current UTC time matches how HoldUntil is set
                        // everywhere in this class.
                        if (er.HoldUntil > DateTime.UtcNow)
                            return false;
                        return true;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Both values are nullable, so a missing round or a database error returns (null, null).
        /// </summary>
        public (Weapon?, GenderMix?) GetWeaponAndGender()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    EliminationRound er = GetRound(uow);
                    if (er == null)
                        return (null, null);

                    return (er.ParentEvent.Weapon, er.ParentEvent.GenderMix);
                }
            }
            catch (FTDatabaseException ex)
            {
                m_view.ShowDatabaseException(ex);
            }

            return (null, null);
        }

        /// <summary>
        /// Reads GamesMode from the round's tournament. A missing round or an error reads as false.
        /// </summary>
        public bool GamesMode
        {
            get
            {
                try
                {
                    using (IUnitOfWork uow = CreateUnitOfWork())
                    {
                        EliminationRound er = GetRound(uow);
                        if (er == null)
                            return false;
                        return er.ParentEvent.ParentTournament.GamesMode;
                    }
                }
                catch (FTDatabaseException ex)
                {
                    m_view.ShowDatabaseException(ex);
                }
                return false;
            }
        }
    }
}
