/*
 * Assigns referees to the bouts of a set of elimination tables, drawing them at random from
 * per-part pools and keeping the best of several attempts. The presenter holds one view model per
 * bout, per-part referee pools, A/B referee lists and a working copy of the round's draw history,
 * and callers drive it through draws, manual edits and a final save. A primary or video draw
 * repeats a random assignment up to ten times, part by part, and keeps the attempt with the lowest
 * conflict score. It then tries to clear cross-conflicts and referee pairs with conflicting
 * countries by swapping referees between bouts of the same part. Parts are consecutive ranges of
 * bout numbers, and each part's strips are those its bouts use that no earlier part has claimed.
 * Each draw that runs to its end is recorded as a draw action keyed by the table set's hash, and
 * SaveChanges writes those actions and any changed bout referees back to the round.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Draw actions are worked on as copies in m_drawActions, and the round's own list is replaced
    /// with them only in SaveChanges, where bouts whose view models report changed referees are
    /// also queued for processing.
    /// </summary>
    public class AssignElimRefsPresenter
    {
        /// <summary>
        /// Builds one view model per bout of settings.TableSet and restores the draw state saved on
        /// the round. The field initializers for m_aRefs, m_bRefs and m_drawActions run before this
        /// body, so those lists already exist when it fills them. m_primaryRefs and m_videoRefs
        /// stay null here; callers must set PrimaryRefs and VideoRefs before any draw indexes them
        /// by part.
        /// </summary>
        public AssignElimRefsPresenter(IUnitOfWork uow, IAssignElimRefsView view, EliminationRound er, ElimRefAssignmentSettings settings)
        {
            m_uow = uow;
            m_view = view;
            m_round = er;
            m_settings = settings;

            m_primaryDrawLog = "";
            m_videoDrawLog = "";

            m_boutAssignments = new List<ElimRefAssignmentViewModel>();
            // Bouts are visited in the table set's order. If any bout already has a first referee,
            // the primary draw count starts at 1 instead of 0, so prior assignments count as one
            // draw; a second referee does the same for the video count, but only when the event is
            // not a team event.
            foreach( EliminationBout bout in settings.TableSet.Bouts )
            {
                ElimRefAssignmentViewModel vm = new ElimRefAssignmentViewModel(bout, settings.TableSet);
                m_boutAssignments.Add(vm);

                if (vm.Referee1 != null)
                {
                    m_numPrimaryDraws = 1;
                }

                if (!er.ParentEvent.IsTeam && (vm.Referee2 != null))
                {
                    m_numVideoDraws = 1;
                }
            }

            // Both referee lists are sorted by last name; the active list is also what every new
            // or reset draw action is given.
            m_roundRefs = er.RoundRefs.OrderBy(rr => rr.Person.LastName).ToList();
            m_activeRefs = er.ActiveRoundRefs.OrderBy(rr => rr.Person.LastName).ToList();

            // Each saved action is cloned through the copy constructor, so Reset and AddGroup
            // during a draw act on these objects, and the round's list is left alone until
            // SaveChanges replaces it.
            foreach (ElimRefDrawAction action in er.RefDrawActions)
            {
                m_drawActions.Add(new ElimRefDrawAction(action));
            }

            // The hash ties draw actions to this table set: the lookup below and those in both
            // draw methods only consider actions whose TableHash equals it.
            m_tableHash = settings.TableSet.GetTableSetHash();

            // Restores the A and B referee lists from the first saved action for this table set.
            // With no such action both lists stay empty, and the A/B rules in PickReferee and
            // AssignRefsToBouts then never apply.
            ElimRefDrawAction aAction = m_drawActions.FirstOrDefault(a => (a.TableHash == m_tableHash));
            if (aAction != null)
            {
                m_aRefs.AddRange(aAction.ARefs);
                m_bRefs.AddRange(aAction.BRefs);
            }
        }

        public FencingEvent Event
        {
            get { return m_round.ParentEvent; }
        }

        public EliminationRound Round
        {
            get { return m_round; }
        }

        public bool IsTeamEvent
        {
            get { return m_round.ParentEvent.Type == EventType.Team; }
        }

        public Weapon Weapon
        {
            get { return m_round.ParentEvent.Weapon; }
        }

        public int NumParts
        {
            get { return m_settings.NumParts; }
        }

        public int NumBoutsPerPart
        {
            // Integer division of the table set's bout count by the part count; for example 16
            // bouts in 2 parts gives 8, so part 0 covers bout numbers 1 to 8 and part 1 covers 9
            // to 16, the same ranges GetBoutsForPart and GetStripsForPart use.
            get { return m_settings.TableSet.NumBouts / m_settings.NumParts; }
        }

        public ElimRefAssignmentSettings Settings
        {
            get { return m_settings; }
        }

        public List<Referee> AllRoundRefs
        {
            get { return m_roundRefs; }
        }

        public List<Referee> ActiveRoundRefs
        {
            get { return m_activeRefs; }
        }

        /// <summary>
        /// One referee pool per part, indexed by part number from 0. DoPrimaryRefDraw draws from
        /// it, records it in each draw action group and passes it to the view's log formatter, so
        /// it must hold at least NumParts lists before a primary draw.
        /// </summary>
        public List<Referee>[] PrimaryRefs
        {
            get { return m_primaryRefs; }
            set { m_primaryRefs = value; }
        }

        public List<Referee> ARefs
        {
            get { return m_aRefs; }
        }

        public List<Referee> BRefs
        {
            get { return m_bRefs; }
        }

        public IEnumerable<Referee> AssignedPrimaryRefs
        {
            // Collects each distinct first referee in bout-list order, skipping bouts with none;
            // second referees are not included.
            get
            {
                List<Referee> assigned = new List<Referee>();

                foreach (ElimRefAssignmentViewModel vm in m_boutAssignments)
                {
                    if ((vm.Referee1 != null) && !assigned.Contains(vm.Referee1))
                    {
                        assigned.Add(vm.Referee1);
                    }
                }

                return assigned;
            }
        }

        /// <summary>
        /// Per-part video pools with the same indexing as PrimaryRefs; DoVideoRefDraw reads it and
        /// ClearVideoRefs empties each list in place.
        /// </summary>
        public List<Referee>[] VideoRefs
        {
            get { return m_videoRefs; }
            set { m_videoRefs = value; }
        }

        public int NumPrimaryDraws
        {
            get { return m_numPrimaryDraws; }
        }

        public int NumVideoDraws
        {
            get { return m_numVideoDraws; }
        }

        public bool DidNewDraw
        {
            get { return m_bDidNewDraw; }
        }

        public string PrimaryRefDrawLog
        {
            get { return m_primaryDrawLog; }
        }

        public string VideoRefDrawLog
        {
            get { return m_videoDrawLog; }
        }

        public IEnumerable<ElimRefAssignmentViewModel> BoutAssignments
        {
            get { return m_boutAssignments; }
        }

        public bool AnyUnassignedPrimaryRefs
        {
            // Only bouts with both competitors known can count as unassigned; when completed bouts
            // are skipped, a finished bout without a first referee does not count either.
            get
            {
                if (m_settings.SkipCompletedBouts)
                {
                    return (m_boutAssignments.Any(b => b.Referee1 == null && b.TopCompetitor!=null && b.BottomCompetitor!=null && !b.Completed));
                }

                return (m_boutAssignments.Any(b => b.Referee1 == null && b.TopCompetitor != null && b.BottomCompetitor != null));
            }
        }

        public bool AnyUnassignedVideoRefs
        {
            // Same test as AnyUnassignedPrimaryRefs, applied to the second referee slot.
            get
            {
                if (m_settings.SkipCompletedBouts)
                {
                    return (m_boutAssignments.Any(b => b.Referee2 == null && b.TopCompetitor != null && b.BottomCompetitor != null && !b.Completed));
                }

                return (m_boutAssignments.Any(b => b.Referee2 == null && b.TopCompetitor != null && b.BottomCompetitor != null));
            }
        }

        public IEnumerable<DERefAssignmentChange> RefChanges
        {
            get { return m_changes; }
        }

        #region Settings

        public bool MinimizeClubConflicts
        {
            get { return m_settings.MinimizeClubConflicts; }
        }

        public bool MinimizeDivisionConflicts
        {
            get { return m_settings.MinimizeDivisionConflicts; }
        }

        public bool MinimizeCountryConflicts
        {
            get { return m_settings.MinimizeCountryConflicts; }
        }

        #endregion

        #region Assigning the Referees

        #region Draw Methods

        /// <summary>
        /// Draws first, and when bDrawRef2 is set second, referees for every part, keeps the best
        /// of up to ten random attempts by conflict score, applies the swap passes, then records
        /// the result as a draw action. ttName is only used when a new action has to be created. If
        /// the individual draw reports failure the method returns at once: the last attempt's
        /// assignments stay in place, no action is recorded and the draw count is unchanged.
        /// </summary>
        public void DoPrimaryRefDraw( int numRefs, bool bDrawRef2, string ttName )
        {
            m_primaryDrawLog = "";
            ElimRefDrawMemento minConflictsMemento = null;
            OverallConflictAssessor conflictAssessor = new OverallConflictAssessor();

            // Each attempt reshuffles the pools, so attempts differ; the loop stops early at the
            // first attempt scoring 0.
            for (int i = 0; i < 10; i++)
            {
                string drawLog = "";

                // Both slots are cleared before every attempt, so a primary draw without bDrawRef2
                // also leaves every second referee empty.
                foreach (ElimRefAssignmentViewModel vm in m_boutAssignments)
                {
                    vm.Referee1 = null;
                    vm.Referee2 = null;
                }

                for (int partNum = 0; partNum < m_settings.NumParts; partNum++)
                {
                    // Referees not used last round come first in random order, those used last
                    // round follow in random order, and the first numRefs are taken. For example,
                    // a pool of 6 with 2 used last round and numRefs 5 gives the 4 unused referees
                    // plus 1 of the 2 used ones.
                    List<Referee> availRefs = m_primaryRefs[partNum].Except(m_settings.RefsUsedLastRound).ToList().Randomize().ToList();
                    List<Referee> unavailRefs = m_primaryRefs[partNum].Except(availRefs).ToList().Randomize().ToList();
                    availRefs.AddRange(unavailRefs);
                    List<Referee> selRefs = availRefs.Take(numRefs).ToList();

                    List<Referee> p1AssignedRefs = new List<Referee>();
                    List<Referee> p2AssignedRefs = new List<Referee>();

                    // Team events get 2 referees per bout from the team path when bDrawRef2 is
                    // set, otherwise 1; individual events go through the strip or start-time path.
                    if (m_round.ParentEvent.Type == EventType.Team)
                    {
                        DoRefDrawForTeam(partNum, selRefs, bDrawRef2 ? 2 : 1, p1AssignedRefs);                        
                    }
                    else
                    {
                        // A false result means StayOnStrip is off and a remaining bout has no
                        // start time; it ends the whole draw here.
                        if (!DoRefDrawForIndividual(partNum, selRefs, bDrawRef2, p1AssignedRefs, p2AssignedRefs))
                        {
                            // something went badly wrong in DoRefDrawForIndividual!
                            return;
                        }
                    }

                    // The attempt's log is built part by part from the view's formatting of the
                    // current assignments and is kept only if this attempt becomes the best one.
                    drawLog += m_view.FormatAssignmentLog( partNum, m_settings.NumParts, m_primaryRefs[partNum], m_boutAssignments, false );
                }

                // The assessor scores the presenter's current assignments. The memento holds the
                // 1-based attempt number, the assignments, the log and the score, and is replaced
                // only by a strictly lower score, so ties keep the earlier attempt.
                int conflictScore = conflictAssessor.ComputeElimConflictScore(this, bDrawRef2);
                if (minConflictsMemento==null || conflictScore < minConflictsMemento.ConflictScore)
                {
                    minConflictsMemento = new ElimRefDrawMemento(i + 1, m_boutAssignments, drawLog, conflictScore);
                }

                if (conflictScore == 0)
                {
                    break;
                }
            }

            if (minConflictsMemento != null)
            {
                // The best attempt's assignments replace the contents of the bout list while the
                // list object itself is kept, so holders of BoutAssignments still see it. The loop
                // sets the memento in every attempt it finishes, so it is set whenever this point
                // is reached.
                m_boutAssignments.Clear();
                m_boutAssignments.AddRange(minConflictsMemento.BoutAssignments);

                if (m_settings.FixCrossConflicts)
                {
                    FixCrossConflicts();
                }

                // Cross-conflicts are handled before referee pairs with conflicting countries;
                // each pass only swaps referees in the same slot between two bouts of one part,
                // and each returns at once when its own setting is off.
                FixBoutsWithTwoRefsSameCountry();

                m_primaryDrawLog = minConflictsMemento.DrawLog;
            }

            // There is one action per combination of table set, primary flag and video flag, so
            // repeating a draw of the same kind resets that action instead of adding another. A
            // new action takes the current count as its index.
            ElimRefDrawAction action = m_drawActions.FirstOrDefault(a => ((a.TableHash == m_tableHash) && (a.DrawPrimary == true) && (a.DrawVideo == bDrawRef2)));
            if (action == null)
            {
                // There's no draw recorded for this,
                // create one now!
                action = new ElimRefDrawAction(m_round, m_drawActions.Count, ttName, m_tableHash, true, bDrawRef2, m_activeRefs, m_aRefs, m_bRefs);
                m_drawActions.Add(action);
            }
            else
            {
                action.Reset(true, bDrawRef2, m_activeRefs, m_aRefs, m_bRefs);
            }            

            // Records each part's outcome as a group numbered from 1: the bouts with both
            // competitors, less completed ones when those are skipped, with their referees and the
            // part's pool.
            for (int i = 0; i < m_settings.NumParts; i++)
            {
                List<ElimRefAssignmentViewModel> partBouts = GetBoutsForPart(i, true).ToList();
                if (m_settings.SkipCompletedBouts)
                {
                    partBouts = partBouts.Where(b => !b.Completed).ToList();
                }
                List<DrawnReferees> drefs = new List<DrawnReferees>();

                foreach (ElimRefAssignmentViewModel bout in partBouts)
                {
                    // drefs.Count gives each entry its 0-based position within the group.
                    drefs.Add(new DrawnReferees(drefs.Count, bout.Bout.QuickID, bout.Referee1, bout.Referee2));
                }

                action.AddGroup(i + 1, drefs, m_primaryRefs[i]);
            }

            // DidNewDraw stays true from here on; nothing in this class sets it back, not even
            // ClearAssignedRefs.
            m_bDidNewDraw = true;
            m_numPrimaryDraws++;
        }

        /// <summary>
        /// Draws second referees only, keeping first referees, with the same ten-attempt selection,
        /// swap passes and action recording as DoPrimaryRefDraw. Its action is the one for this
        /// table set with DrawPrimary false and DrawVideo true.
        /// </summary>
        public void DoVideoRefDraw(int numRefs, string ttName)
        {
            m_videoDrawLog = "";
            ElimRefDrawMemento minConflictsMemento = null;
            OverallConflictAssessor conflictAssessor = new OverallConflictAssessor();

            for (int i = 0; i < 10; i++)
            {
                string drawLog = "";

                // Only the second slot is cleared per attempt; first referees stay and are taken
                // into account by every pick made below.
                foreach (ElimRefAssignmentViewModel vm in m_boutAssignments)
                {                    
                    vm.Referee2 = null;
                }

                for (int partNum = 0; partNum < m_settings.NumParts; partNum++)
                {
                    List<Referee> p2AssignedRefs = new List<Referee>();
                    // Unlike the primary draw, the pool is shuffled without moving referees used
                    // last round to the back, and the first numRefs are taken.
                    List<Referee> selRefs = m_videoRefs[partNum].Randomize().Take(numRefs).ToList();

                    // Strips claimed by earlier parts are left out, so a part whose bouts all sit
                    // on earlier parts' strips gets none; the return then ends the whole draw,
                    // leaving this attempt's assignments and recording no action.
                    List<string> strips = GetStripsForPart(partNum, new List<string>());
                    if (!strips.Any())
                    {
                        // no strips are assigned to this part
                        return;
                    }

                    List<ElimRefAssignmentViewModel> partBouts = GetBoutsOnStrips(strips);
                    if (m_settings.SkipCompletedBouts)
                    {
                        partBouts = partBouts.Where(b => !b.Completed).ToList();
                    }

                    if (partBouts.Any())
                    {
                        // Each strip first gets a set of referees sized for one referee per bout,
                        // then its bouts take second referees from that set one by one through
                        // PickReferee.
                        Dictionary<string, List<Referee>> stripRefs = AssignRefsToStrips(partBouts, selRefs, 1);

                        foreach (string s in stripRefs.Keys)
                        {
                            List<Referee> rl = stripRefs[s];

                            List<ElimRefAssignmentViewModel> sbl = GetBoutsOnStrip(s);
                            // bAssignPrimary is false, so the null primary list is never touched.
                            AssignRefsToBouts(rl, sbl, false, true, null, p2AssignedRefs);                            
                        }

                        drawLog += m_view.FormatAssignmentLog(partNum, m_settings.NumParts, m_videoRefs[partNum], m_boutAssignments, true);
                    }
                }

                // Scored with the second-referee flag on, since this draw sets second referees.
                int conflictScore = conflictAssessor.ComputeElimConflictScore(this, true);
                if (minConflictsMemento == null || conflictScore < minConflictsMemento.ConflictScore)
                {
                    minConflictsMemento = new ElimRefDrawMemento(i + 1, m_boutAssignments, drawLog, conflictScore);
                }

                if (conflictScore == 0)
                {
                    break;
                }
            }

            if (minConflictsMemento != null)
            {
                m_boutAssignments.Clear();
                m_boutAssignments.AddRange(minConflictsMemento.BoutAssignments);

                if (m_settings.FixCrossConflicts)
                {
                    FixCrossConflicts();
                }

                FixBoutsWithTwoRefsSameCountry();

                m_videoDrawLog = minConflictsMemento.DrawLog;
            }

            ElimRefDrawAction action = m_drawActions.FirstOrDefault(a => ((a.TableHash == m_tableHash) && (a.DrawPrimary == false) && (a.DrawVideo)));
            if (action == null)
            {
                // There's no draw recorded for this,
                // create one now!
                action = new ElimRefDrawAction(m_round, m_drawActions.Count, ttName, m_tableHash, false, true, m_activeRefs, m_aRefs, m_bRefs);
                m_drawActions.Add(action);
            }
            else
            {
                action.Reset(false, true, m_activeRefs, m_aRefs, m_bRefs);
            }

            for (int i = 0; i < m_settings.NumParts; i++)
            {
                List<ElimRefAssignmentViewModel> partBouts = GetBoutsForPart(i, true).ToList();
                if (m_settings.SkipCompletedBouts)
                {
                    partBouts = partBouts.Where(b => !b.Completed).ToList();
                }
                List<DrawnReferees> drefs = new List<DrawnReferees>();

                foreach (ElimRefAssignmentViewModel bout in partBouts)
                {
                    drefs.Add(new DrawnReferees(drefs.Count, bout.Bout.QuickID, bout.Referee1, bout.Referee2));
                }

                action.AddGroup(i + 1, drefs, m_videoRefs[i]);
            }

            m_bDidNewDraw = true;
            m_numVideoDraws++;
        }

        #endregion

        #region Method for doing ref draw

        /// <summary>
        /// Assigns referees for one part of an individual event. In stay-on-strip mode each strip
        /// gets its own set of referees, which are then spread over that strip's bouts; otherwise
        /// referees are assigned one start time at a time. Returns false only when stay-on-strip is
        /// off and a bout lacks a start time; a part with no bouts left returns true with no
        /// changes.
        /// </summary>
        private bool DoRefDrawForIndividual( int partNum, List<Referee> selRefs, bool bAssignVideo, List<Referee> assignedPri, List<Referee> assignedVid)
        {
            // Get the strips assigned to this part and the bouts on that strip         
            List<string> stripList = GetStripsForPart(partNum, new List<string>());
            // GetBoutsOnStrips returns every bout on these strips from the whole bout list,
            // including bouts that do not yet have both competitors.
            List<ElimRefAssignmentViewModel> partBouts = GetBoutsOnStrips(stripList);
            if(m_settings.SkipCompletedBouts)
            {
                partBouts = partBouts.Where(b => !b.Completed).ToList();       
            }

            if (!partBouts.Any())
            {
                return true;
            }

            // Now check whether we want to stay on strip...
            if (m_settings.StayOnStrip)
            {
                // Referees 
                Dictionary<string, List<Referee>> dictRefs = AssignRefsToStrips(partBouts, selRefs, bAssignVideo ? 2 : 1);

                // Each strip in the dictionary got its set from AssignRefsToStrips; that strip's
                // bouts, less completed ones when skipped, are then filled with first and, if
                // requested, second referees from the set.
                foreach (string s in dictRefs.Keys)
                {
                    List<Referee> rl = dictRefs[s];

                    List<ElimRefAssignmentViewModel> sbl = GetBoutsOnStrip(s);
                    if (m_settings.SkipCompletedBouts)
                    {
                        sbl = sbl.Where(b => !b.Completed).ToList();
                    }

                    AssignRefsToBouts(rl, sbl, true, bAssignVideo, assignedPri, assignedVid);
                }

                return true;
            }

            // Now we need to check to make sure that all the bouts have a start time...
            if (partBouts.Any(b => b.StartTime == null))
            {
                // Start-time mode needs a time for every remaining bout, because the bouts are
                // grouped by exact start time below.
                return false;
            }

            // Get all the start times for the current part
            List<DateTime> partTimes = partBouts.Select(b => b.StartTime.Value).Distinct().OrderBy(t => t).ToList();

            List<Referee> refs = new List<Referee>(selRefs);

            foreach (DateTime time in partTimes)
            {
                // Shuffle the selected refs so that we can go through first come first serve.
                refs.Randomize();

                // Create a list of the bouts that start at the given time
                List<ElimRefAssignmentViewModel> theseBouts = partBouts.Where(b => b.StartTime == time).ToList();

                List<RefAssignmentGroup> assignmentGroups = new List<RefAssignmentGroup>();

                // create a ref assignment group for each bout in the part
                foreach (ElimRefAssignmentViewModel vm in theseBouts)
                {
                    if (!m_settings.SkipCompletedBouts || !vm.Completed)
                    {
                        // each competitor in the bout is treated as a conflict for the strip
                        List<Competitor> competitors = new List<Competitor>();
                        if (vm.TopCompetitor != null)
                        {
                            competitors.Add(vm.TopCompetitor);
                        }

                        if (vm.BottomCompetitor != null)
                        {
                            competitors.Add(vm.BottomCompetitor);
                        }

                        RefAssignmentGroup g = new RefAssignmentGroup(vm, competitors);
                        g.GroupNum = vm.BoutNum; 
                        g.ScheduledTime = vm.StartTime?.DropSeconds(); 
                        g.StripNum = vm.StripNum;

                        assignmentGroups.Add(g);
                    }
                }

                // Assign one referee to each bout
                RefereeAssigner.AssignRefs(assignmentGroups, selRefs, 2, 1, null,
                    m_settings.MinimizeClubConflicts,
                    m_settings.MinimizeDivisionConflicts,
                    m_settings.MinimizeCountryConflicts, 
                    false,
                    m_settings.ConflictWithOtherRefs,
                    m_bRefs);

                if (bAssignVideo)
                {
                    // Do the process again for the video referee
                    RefereeAssigner.AssignRefs(assignmentGroups, selRefs, 2, 1, null,
                        m_settings.MinimizeClubConflicts,
                        m_settings.MinimizeDivisionConflicts,
                        m_settings.MinimizeCountryConflicts,
                        true,
                        m_settings.ConflictWithOtherRefs,
                        m_bRefs);
                }

                // The first two referees the assigner left in each group become the bout's first
                // and second referees; a missing position yields null.
                foreach (RefAssignmentGroup g in assignmentGroups)
                {
                    ElimRefAssignmentViewModel vm = (ElimRefAssignmentViewModel)g.Parent;

                    vm.Referee1 = g.AllReferees.ElementAtOrDefault(0);
                    vm.Referee2 = g.AllReferees.ElementAtOrDefault(1);
                }
            }

            // Reached only in start-time mode. Without a B list, a bout whose referee pair, in the
            // same order, also appears on another bout of the part has its two referees swapped.
            // For example, bouts 3 and 7 both holding (X, Y): bout 3 is visited first and becomes
            // (Y, X); bout 7 then no longer matches and stays (X, Y), so each referee is first on
            // one of the two.
            if (bAssignVideo)
            {                
                // Reset refs, so that they do not do each other's bouts...
                if ((m_bRefs == null) || !m_bRefs.Any())
                {
                    foreach (ElimRefAssignmentViewModel vm1 in partBouts)
                    {
                        ElimRefAssignmentViewModel vm1a = vm1;
                        if (partBouts.FirstOrDefault(b => (b != vm1a) && (b.Referee1 == vm1a.Referee1) && (b.Referee2 == vm1a.Referee2)) != null)
                        {
                            // Switch referees
                            Referee temp = vm1.Referee2;
                            vm1.Referee2 = vm1.Referee1;
                            vm1.Referee1 = temp;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Assigns referees for one part of a team event, taking every bout in the part's number
        /// range except byes, so bouts still missing a competitor are included. Each distinct
        /// referee placed is added to assigned.
        /// </summary>
        private void DoRefDrawForTeam( int partNum, List<Referee> selRefs, int numRefsPerBout, List<Referee> assigned )
        {
            List<RefAssignmentGroup> assignmentGroups = new List<RefAssignmentGroup>();

            // Get all the bouts for the current part that have both competitors
            IEnumerable<ElimRefAssignmentViewModel> partBouts = GetBoutsForPart(partNum, false);
            if(m_settings.SkipCompletedBouts)
            {
                partBouts = partBouts.Where(b => !b.Completed);
            }

            // create a ref assignment group for each bout in the part
            foreach (ElimRefAssignmentViewModel vm in partBouts)
            {
                // each competitor in the bout is treated as a conflict for the strip
                List<Competitor> competitors = new List<Competitor>();
                if (vm.TopCompetitor != null)
                {
                    competitors.Add(vm.TopCompetitor);
                }

                if (vm.BottomCompetitor != null)
                {
                    competitors.Add(vm.BottomCompetitor);
                }

                RefAssignmentGroup g = new RefAssignmentGroup(vm, competitors);
                g.GroupNum = vm.BoutNum; 
                g.ScheduledTime = vm.StartTime?.DropSeconds(); 
                g.StripNum = vm.StripNum;

                assignmentGroups.Add(g);
            }

            // now that we have the bouts grouped, we need to make as many copies as there are refs per bout
            List<RefAssignmentGroup> groups = new List<RefAssignmentGroup>();
            // Each bout group is listed numRefsPerBout times. usesPerRef is that list length over
            // the pool size, rounded up: 8 bouts with 2 referees each make 16 entries, and 6
            // referees give ceil(16/6) = 3. The list passed to the assigner is sorted by time of
            // day; groups without a time sort first, and the stable sort keeps entries with equal
            // times in their listed order.
            for (int i = 0; i < numRefsPerBout; i++)
            {
                groups.AddRange(assignmentGroups);
            }

            // determine how many times each ref should be reffing    
            int usesPerRef = (int)Math.Ceiling(((double)groups.Count / (double)selRefs.Count));

            // based on the refs available, we'll pick refs for each bout!
            RefereeAssigner.AssignRefs(
                groups.OrderBy(g => g.ScheduledTime.HasValue ? g.ScheduledTime.Value.DropSeconds().TimeOfDay : (TimeSpan?)null).ToList(),
                    selRefs, numRefsPerBout, usesPerRef, null,
                    m_settings.MinimizeClubConflicts,
                    m_settings.MinimizeDivisionConflicts,
                    m_settings.MinimizeCountryConflicts, 
                    false,
                    m_settings.ConflictWithOtherRefs,
                    m_bRefs);

            // The copies are the same group objects, so reading assignmentGroups sees what the
            // assigner placed through any copy; the first two referees become the bout's first and
            // second.
            foreach (RefAssignmentGroup g in assignmentGroups)
            {
                ElimRefAssignmentViewModel vm = (ElimRefAssignmentViewModel)g.Parent;

                vm.Referee1 = g.AllReferees.ElementAtOrDefault(0);
                vm.Referee2 = g.AllReferees.ElementAtOrDefault(1);

                if ((vm.Referee1 != null) && !assigned.Contains(vm.Referee1))
                {
                    assigned.Add(vm.Referee1);
                }

                if ((vm.Referee2 != null) && !assigned.Contains(vm.Referee2))
                {
                    assigned.Add(vm.Referee2);
                }
            }
        }

        #endregion

        #region Conflict fixing methods
        /// <summary>
        /// Looks, part by part, for bouts whose two referees have conflicting countries and tries
        /// to move the second referee to another bout of the same part by swapping second referees.
        /// A swap is made only when the moved referee passes CanRefBout for the other bout against
        /// its first referee, and the other bout's second referee passes it for this bout; the
        /// first fitting bout is used. Pairs that cannot be fixed are only logged.
        /// </summary>
        public void FixBoutsWithTwoRefsSameCountry()
        {
            // Runs only when conflicts between referees are in force; the same setting is passed
            // to every assigner call.
            if (!m_settings.ConflictWithOtherRefs )
            {
                return;
            }

            for (int partNum = 0; partNum < m_settings.NumParts; partNum++)
            {
                s_log.InfoFormat("Checking for bouts with two refs from the same country in part {0} of {1}...", partNum+1, m_settings.NumParts);

                // Get the strips assigned to this part and the bouts on that strip         
                List<string> stripList = GetStripsForPart(partNum, new List<string>());

                if (stripList.Any())
                {
                    List<ElimRefAssignmentViewModel> partBouts = GetBoutsOnStrips(stripList);
                    if (m_settings.SkipCompletedBouts)
                    {
                        partBouts = partBouts.Where(b => !b.Completed).ToList();
                    }

                    if (partBouts.Any())
                    {
                        foreach (ElimRefAssignmentViewModel selectedBout in partBouts)
                        {
                            // Referees without any country cannot conflict, so both must list at
                            // least one.
                            if ((selectedBout.Referee1 != null) && (selectedBout.Referee2 != null) &&
                                selectedBout.Referee1.AllCountries.Any() && selectedBout.Referee2.AllCountries.Any() &&
                                (selectedBout.Referee1.HasConfictingCountries(selectedBout.Referee2)) )
                            {
                                // We have a conflicting country.  Now, we look for another bout that we could have this ref go to!
                                Referee problemRef = selectedBout.Referee2;
                                int boutNum = selectedBout.BoutNum;
                                string problemStrip = selectedBout.StripNum;
                                DateTime? problemTime = selectedBout.StartTime;
                                s_log.InfoFormat("Duplicate country ref {0} ({1}) and {2} ({3}) in bout #{4} strip {5} at {6}",
                                       problemRef, problemRef.CountryList, selectedBout.Referee1, selectedBout.Referee1.CountryList, boutNum, problemStrip, problemTime.HasValue ? problemTime.Value.ToShortTimeString() : "(none)");

                                List<ElimRefAssignmentViewModel> otherBouts;
                                // In stay-on-strip mode, bouts on the problem strip are tried
                                // first, then the rest of the part in list order; otherwise the
                                // part's list order is used as it is. The problem bout itself is
                                // removed from the candidates either way.
                                if (m_settings.StayOnStrip)
                                {
                                    s_log.Info("Evaluating bouts to swap to with same-strip prioritized first");
                                    List<ElimRefAssignmentViewModel> sameStripEvals = partBouts.Where(b => b.StripNum == problemStrip).ToList();
                                    List<ElimRefAssignmentViewModel> otherStripEvals = partBouts.Except(sameStripEvals).ToList();

                                    otherBouts = new List<ElimRefAssignmentViewModel>();

                                    otherBouts.AddRange(sameStripEvals);
                                    otherBouts.AddRange(otherStripEvals);    
                                }
                                else
                                {
                                    s_log.Info("Evaluating all bouts to swap regardless of strip");
                                    otherBouts = partBouts;
                                }

                                otherBouts = otherBouts.Except(new List<ElimRefAssignmentViewModel>() { selectedBout }).ToList();

                                bool wasFixed = false;
                                foreach (ElimRefAssignmentViewModel otherBout in otherBouts)
                                {
                                    // See whether the problem ref can ref the other ref's bout
                                    if (CanRefBout(problemRef, 1, problemTime, otherBout, otherBouts, false))
                                    {
                                        // See if the problem ref's other bout's other ref can ref the problem bout!
                                        Referee candidateRef = otherBout.Referee2;
                                        // The returning referee is checked against the problem
                                        // bout's first referee and against the part's bouts less
                                        // the one they leave, with the other bout's start time.
                                        if (CanRefBout(candidateRef, 1, otherBout.StartTime, selectedBout, partBouts.Except(new List<ElimRefAssignmentViewModel>() { otherBout }).ToList(), false))
                                        {
                                            // swap the refs!
                                            selectedBout.Referee2 = otherBout.Referee2;
                                            otherBout.Referee2 = problemRef;
                                            wasFixed = true;
                                        }
                                    }

                                    if (wasFixed)
                                    {
                                        break;
                                    }
                                }
                                
                                if(!wasFixed)
                                {
                                    s_log.InfoFormat(" > Unable to fix ref-ref conflict for referees {0} ({1}) and {2} ({3})", selectedBout.Referee1, selectedBout.Referee1.CountryList, selectedBout.Referee2, selectedBout.Referee2.CountryList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether problemRef could join candidateBout next to the referee in slot refNum
        /// (1 is first, 2 is second, any other value third). It fails on a null referee or bout, a
        /// completed bout, a referee already in any slot, a competitor country the referee has, a
        /// country conflict with the slot referee, or, when problemTime is set, a bout in
        /// otherBouts where the referee already sits at that time. With bCheckCrossConflict it also
        /// fails when the adjacent bout has a competitor from one of the referee's countries.
        /// </summary>
        private bool CanRefBout( Referee problemRef, int refNum, DateTime? problemTime, ElimRefAssignmentViewModel candidateBout, List<ElimRefAssignmentViewModel> otherBouts, bool bCheckCrossConflict )
        {            
            if ((problemRef==null) || (candidateBout==null))
            {
                return false;
            }

            s_log.InfoFormat("> Can {0} ({1}) ref bout #{2} at {3} on strip {4}", 
                problemRef, problemRef.CountryList, candidateBout.BoutNum, 
                candidateBout.StartTime.HasValue ? candidateBout.StartTime.Value.ToShortTimeString() : "(none)", candidateBout.StripNum);

            // The ref may not do an already-finished bout!!!!
            if(candidateBout.Completed)
            {
                s_log.Info(" >> Bout is already finished");
                return false;
            }

            // The ref must not be in the current bout
            if ((candidateBout.Referee1==problemRef) || (candidateBout.Referee2==problemRef) || (candidateBout.Referee3==problemRef))
            {
                s_log.Info(" >> Already in the bout");
                return false;
            }

            // The ref must not conflict with any of the competitors
            if ((candidateBout.TopCompetitor != null) && problemRef.HasCountry(candidateBout.TopCompetitor.Country))
            {
                s_log.InfoFormat(" >> No: Conflicts with competitor {0} ({1}) in candidate bout", candidateBout.TopCompetitor, candidateBout.TopCompetitor.Country);
                return false;
            }

            if ((candidateBout.BottomCompetitor != null) && problemRef.HasCountry(candidateBout.BottomCompetitor.Country))
            {
                s_log.InfoFormat(" >> No: Conflicts with competitor {0} ({1}) in candidate bout", candidateBout.BottomCompetitor, candidateBout.BottomCompetitor.Country);
                return false;
            }

            // the ref must not have a country conflict with the bout's designated ref
            Referee otherRef = refNum == 2 ? candidateBout.Referee2 : (refNum == 1 ? candidateBout.Referee1 : candidateBout.Referee3);
            if ((otherRef != null) && problemRef.HasConfictingCountries(otherRef))
            {
                s_log.InfoFormat(" >> No: Conflicts with referee {0} ({1}) in candidate bout", otherRef, otherRef.CountryList);
                return false;
            }

            // The ref must not be reffing in another bout at that time
            if (problemTime != null)
            {                
                // Times match on hour and minute only, ignoring date and seconds, so 10:15:30 and
                // 10:15:00 clash; any bout of the referee with no start time clashes too.
                if (otherBouts.Any(b => ((b.Referee1 == problemRef) || (b.Referee2 == problemRef) || (b.Referee3 == problemRef)) && (!b.StartTime.HasValue || ((b.StartTime.Value.Hour==problemTime.Value.Hour) && (b.StartTime.Value.Minute==problemTime.Value.Minute)))))
                {
                    s_log.Info(" >> No: Reffing in another bout at that time");
                    return false;
                }
            }

            // The adjacent bout is searched only within otherBouts and is ignored once completed.
            if (bCheckCrossConflict)
            {
                ElimRefAssignmentViewModel crossBout = GetCrossConflictOtherBout(candidateBout, otherBouts);
                if ((crossBout != null) && !crossBout.Completed)
                {
                    Competitor compConflict = HasCrossConflict(crossBout, problemRef);
                    if (compConflict != null)
                    {
                        s_log.InfoFormat(" >> No: Cross-conflict with {0} ({1})", compConflict, compConflict.Country);
                        return false;
                    }
                }
            }

            s_log.Info(" >> Yes: Can ref this bout");
            return true;
        }

        /// <summary>
        /// Same swap search as FixBoutsWithTwoRefsSameCountry, but triggered by a cross-conflict: a
        /// referee of the bout sharing a country with a competitor of the adjacent bout found by
        /// GetCrossConflictOtherBout. The second referee is handled first by swapping second
        /// referees, then the first referee by swapping first referees, and every CanRefBout call
        /// also applies the cross-conflict test.
        /// </summary>
        public void FixCrossConflicts()
        {
            if (!m_settings.FixCrossConflicts)
            {
                return;
            }

            for(int partNum = 0; partNum < m_settings.NumParts; partNum++)
            {
                s_log.InfoFormat("Checking for cross-conflicts in part {0} of {1}...", partNum + 1, m_settings.NumParts);

                // Get the strips assigned to this part and the bouts on that strip         
                List<string> stripList = GetStripsForPart(partNum, new List<string>());

                if (stripList.Any())
                {
                    List<ElimRefAssignmentViewModel> partBouts = GetBoutsOnStrips(stripList);
                    if (m_settings.SkipCompletedBouts)
                    {
                        partBouts = partBouts.Where(b => !b.Completed).ToList();
                    }

                    if (partBouts.Any())
                    {
                        foreach (ElimRefAssignmentViewModel selectedBout in partBouts)
                        {
                            // Only bouts whose two referees both exist and both list a country are
                            // examined.
                            if ((selectedBout.Referee1 != null) && (selectedBout.Referee2 != null) &&
                                selectedBout.Referee1.AllCountries.Any() && selectedBout.Referee2.AllCountries.Any())
                            {
                                ElimRefAssignmentViewModel crossBout = GetCrossConflictOtherBout(selectedBout, partBouts);
                                if ((crossBout != null) && !crossBout.Completed)
                                {
                                    string problemStrip = selectedBout.StripNum ;
                                    DateTime? problemTime = selectedBout.StartTime;

                                    List<ElimRefAssignmentViewModel> otherBouts;
                                    if (m_settings.StayOnStrip)
                                    {
                                        s_log.Info("Evaluating bouts to swap to with same-strip prioritized first");
                                        List<ElimRefAssignmentViewModel> sameStripEvals = partBouts.Where(b => b.StripNum == problemStrip).ToList();
                                        List<ElimRefAssignmentViewModel> otherStripEvals = partBouts.Except(sameStripEvals).ToList();

                                        otherBouts = new List<ElimRefAssignmentViewModel>();

                                        otherBouts.AddRange(sameStripEvals);
                                        otherBouts.AddRange(otherStripEvals);
                                    }
                                    else
                                    {
                                        s_log.Info("Evaluating all bouts to swap regardless of strip");
                                        otherBouts = partBouts;
                                    }

                                    otherBouts = otherBouts.Except(new List<ElimRefAssignmentViewModel>() { selectedBout }).ToList();

                                    // The first competitor of the adjacent bout, top before
                                    // bottom, who shares a country with the second referee, or
                                    // null.
                                    Competitor conflictedCompetitor = HasCrossConflict(crossBout, selectedBout.Referee2);
                                    if (conflictedCompetitor != null)
                                    {
                                        Referee problemRef = selectedBout.Referee2;
                                        s_log.InfoFormat("Cross-conflict ref #2 {0} ({1}) with competitor {2} ({3}) in bout #{4}", problemRef, problemRef.CountryList, conflictedCompetitor, conflictedCompetitor.Country, crossBout.BoutNum);

                                        bool wasFixed = false;
                                        foreach (ElimRefAssignmentViewModel otherBout in otherBouts)
                                        {
                                            // See whether the problem ref can ref the other ref's bout
                                            if (CanRefBout(problemRef, 1, problemTime, otherBout, otherBouts, true))
                                            { 
                                                // See if the problem ref's other bout's other ref can ref the problem bout!
                                                Referee candidateRef = otherBout.Referee2;
                                                if(CanRefBout(candidateRef, 1, otherBout.StartTime, selectedBout, partBouts.Except(new List<ElimRefAssignmentViewModel>() { otherBout }).ToList(), true))
                                                {
                                                    // swap the refs!
                                                    selectedBout.Referee2 = otherBout.Referee2;
                                                    otherBout.Referee2 = problemRef;
                                                    wasFixed = true;
                                                }
                                            }

                                            if (wasFixed)
                                            {
                                                break;
                                            }
                                        }

                                        if (!wasFixed)
                                        {
                                            s_log.InfoFormat(" > Unable to fix cross-conflict ref #2 {0} ({1}) with competitor {2} ({3}) in bout #{4}", problemRef, problemRef.CountryList, conflictedCompetitor, conflictedCompetitor.Country, crossBout.BoutNum);
                                        }
                                    }

                                    // The first referee is checked after any second-referee swap,
                                    // which leaves the first slot unchanged. refNum 2 in these
                                    // calls makes CanRefBout compare against the second referee
                                    // who stays in each bout.
                                    conflictedCompetitor = HasCrossConflict(crossBout, selectedBout.Referee1);
                                    if (conflictedCompetitor != null)
                                    {
                                        Referee problemRef = selectedBout.Referee1;
                                        s_log.InfoFormat("Cross-conflict ref #1 {0} ({1}) with competitor {2} ({3}) in bout #{4}", problemRef, problemRef.CountryList, conflictedCompetitor, conflictedCompetitor.Country, crossBout.BoutNum);

                                        bool wasFixed = false;
                                        foreach (ElimRefAssignmentViewModel otherBout in otherBouts)
                                        {
                                            // See whether the problem ref can ref the other ref's bout
                                            if (CanRefBout(problemRef, 2, problemTime, otherBout, otherBouts, true))
                                            {
                                                // See if the problem ref's other bout's other ref can ref the problem bout!
                                                Referee candidateRef = otherBout.Referee1;
                                                if (CanRefBout(candidateRef, 2, otherBout.StartTime, selectedBout, partBouts.Except(new List<ElimRefAssignmentViewModel>() { otherBout }).ToList(), true))
                                                {
                                                    // swap the refs!
                                                    selectedBout.Referee1 = otherBout.Referee1;
                                                    otherBout.Referee1 = problemRef;
                                                    wasFixed = true;
                                                }
                                            }

                                            if (wasFixed)
                                            {
                                                break;
                                            }
                                        }

                                        if (!wasFixed)
                                        {
                                            s_log.InfoFormat(" > Unable to fix cross-conflict ref #1 {0} ({1}) with competitor {2} ({3}) in bout #{4}", problemRef, problemRef.CountryList, conflictedCompetitor, conflictedCompetitor.Country, crossBout.BoutNum);
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Pairs bout numbers 1 with 2, 3 with 4 and so on within the bout's own table: an even
        /// number maps down, an odd one up. For bout 5 the partner is bout 6, read at index 5 of
        /// ParentTable.Bouts. Returns null when that index is past the end or the partner has no
        /// view model in allBouts.
        /// </summary>
        private ElimRefAssignmentViewModel GetCrossConflictOtherBout( ElimRefAssignmentViewModel bout, List<ElimRefAssignmentViewModel> allBouts)
        {
            int boutNum = (bout.BoutNum % 2 == 0) ? bout.BoutNum - 1 : bout.BoutNum + 1;

            EliminationBout otherBout = bout.Bout.ParentTable.Bouts.ElementAtOrDefault(boutNum - 1);
            if( otherBout==null )
            {
                return null;
            }

            return allBouts.FirstOrDefault( b => b.Bout==otherBout );
        }

        #endregion

        #endregion

        #region Ref Assignment Utility Methods

        /// <summary>
        /// Clears both referee slots of every bout, then gives each bout the first referee of one
        /// of its two feeding bouts in the prior table, when that bout was on the same strip. Only
        /// Rep64, Rep32 and Rep16 rounds have prior tables mapped; in other rounds every bout is
        /// just left cleared. Second referees are never copied.
        /// </summary>
        public void CopyRefsFromLastTable()
        {
            foreach( ElimRefAssignmentViewModel vm in m_boutAssignments )
            {
                vm.Referee1 = null;
                vm.Referee2 = null;
            }

            foreach( ElimRefAssignmentViewModel vm in m_boutAssignments )
            {
                // 0-based index of the first of the two prior bouts feeding this one: bout 3 reads
                // indices 4 and 5, which are bouts 5 and 6 of the prior table.
                int priorBoutNum = ((vm.BoutNum - 1) * 2);

                EliminationBout priorBout1 = null;
                EliminationBout priorBout2 = null;

                // The prior table depends on which table the settings' table set starts with and
                // which table the bout belongs to. First and ElementAt throw when the round has
                // fewer tables of a size than the index needs, and ElementAt on a prior table
                // throws past its last bout.
                if (m_round.ElimType == EliminationType.Rep64)
                {
                    // First, see if this vm is one that we expect to match up with previous rounds
                    TreeTable priorD64Table = m_round.Behavior.GetTablesOfSize(64).First();
                    TreeTable newD32Table = m_round.Behavior.GetTablesOfSize(32).First();
                    TreeTable newD32Table2 = m_round.Behavior.GetTablesOfSize(32).ElementAt(1);
                    TreeTable newD32Table3 = m_round.Behavior.GetTablesOfSize(32).ElementAt(3);
                    TreeTable newD16Table = m_round.Behavior.GetTablesOfSize(16).First();
                    TreeTable newD8Table = m_round.Behavior.GetTablesOfSize(8).First();
                    TreeTable newD16Table2 = m_round.Behavior.GetTablesOfSize(16).ElementAt(1);
                    TreeTable newD16Table3 = m_round.Behavior.GetTablesOfSize(16).ElementAt(2);
                    TreeTable newD8Table2 = m_round.Behavior.GetTablesOfSize(8).ElementAt(1);

                    TreeTable settingsTable = m_settings.TableSet.Tables.First();

                    if ((settingsTable == newD32Table) || (settingsTable == newD32Table2))
                    {
                        if ((vm.Bout.ParentTable == newD32Table) || (vm.Bout.ParentTable == newD32Table2))
                        {
                            // D64->32
                            priorBout1 = priorD64Table.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = priorD64Table.Bouts.ElementAt(priorBoutNum + 1);
                        }
                        if ((vm.Bout.ParentTable == newD16Table) || (vm.Bout.ParentTable == newD16Table2))
                        {
                            // D32->16
                            priorBout1 = newD32Table3.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = newD32Table3.Bouts.ElementAt(priorBoutNum + 1);
                        }
                    }
                    else if ((settingsTable == newD16Table) || (settingsTable == newD16Table2))
                    {
                        if (vm.Bout.ParentTable == newD16Table)
                        {
                            // D32->16
                            priorBout1 = newD32Table3.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = newD32Table3.Bouts.ElementAt(priorBoutNum + 1);
                        }
                        if (vm.Bout.ParentTable == newD16Table2)
                        {
                            // D32->16
                            priorBout1 = newD32Table3.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = newD32Table3.Bouts.ElementAt(priorBoutNum + 1);
                        }
                    }
                    else if (settingsTable == newD8Table)
                    {
                        // D16->8
                        priorBout1 = newD16Table.Bouts.ElementAt(priorBoutNum);
                        priorBout2 = newD16Table.Bouts.ElementAt(priorBoutNum + 1);
                    }
                    else if (settingsTable == newD8Table2)
                    {
                        // D16->8
                        priorBout1 = newD16Table3.Bouts.ElementAt(priorBoutNum);
                        priorBout2 = newD16Table3.Bouts.ElementAt(priorBoutNum + 1);
                    }
                }

                if (m_round.ElimType == EliminationType.Rep32)
                {
                    TreeTable newDE32Table = m_round.Behavior.GetTablesOfSize(32).First();
                    TreeTable newDE16Table = m_round.Behavior.GetTablesOfSize(16).First();
                    TreeTable newDE16Table2 = m_round.Behavior.GetTablesOfSize(16).ElementAt(1);
                    TreeTable newDE16Table3 = m_round.Behavior.GetTablesOfSize(16).ElementAt(2);
                    TreeTable newDE8Table = m_round.Behavior.GetTablesOfSize(8).ElementAt(1);

                    TreeTable settingsTable = m_settings.TableSet.Tables.First();                    

                    if((settingsTable == newDE16Table) || (settingsTable == newDE16Table2))
                    {
                        if (vm.Bout.ParentTable == newDE16Table)
                        {
                            // D32->16
                            priorBout1 = newDE32Table.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = newDE32Table.Bouts.ElementAt(priorBoutNum + 1);
                        }

                        if (vm.Bout.ParentTable == newDE16Table2)
                        {
                            // D32->16
                            priorBout1 = newDE32Table.Bouts.ElementAt(priorBoutNum);
                            priorBout2 = newDE32Table.Bouts.ElementAt(priorBoutNum + 1);
                        }
                    }
                    else if( settingsTable == newDE8Table )
                    {
                        priorBout1 = newDE16Table3.Bouts.ElementAt(priorBoutNum);
                        priorBout2 = newDE16Table3.Bouts.ElementAt(priorBoutNum + 1);
                    }
                }

                // For Rep16 the first 16 table is the prior table for bouts of either of the first
                // two 8 tables, whatever table set the settings hold.
                if (m_round.ElimType == EliminationType.Rep16)
                {
                    TreeTable newD16Table = m_round.Behavior.GetTablesOfSize(16).First();
                    TreeTable newD8Table = m_round.Behavior.GetTablesOfSize(8).First();
                    TreeTable newD8Table2 = m_round.Behavior.GetTablesOfSize(8).ElementAt(1);

                    if (vm.Bout.ParentTable == newD8Table)
                    {
                        // D16->8
                        priorBout1 = newD16Table.Bouts.ElementAt(priorBoutNum);
                        priorBout2 = newD16Table.Bouts.ElementAt(priorBoutNum + 1);
                    }

                    if (vm.Bout.ParentTable == newD8Table2)
                    {
                        // D16->8
                        priorBout1 = newD16Table.Bouts.ElementAt(priorBoutNum);
                        priorBout2 = newD16Table.Bouts.ElementAt(priorBoutNum + 1);
                    }
                }

                // The first feeding bout wins when both were on this strip; when neither was, the
                // bout stays without a referee.
                if (priorBout1 != null && (priorBout1.StripNum == vm.StripNum))
                {
                    vm.Referee1 = priorBout1.Referee1;
                }
                else if (priorBout2 != null && (priorBout2.StripNum == vm.StripNum))
                {
                    vm.Referee1 = priorBout2.Referee1;
                }
            }            
        }

        /// <summary>
        /// Chooses a set of referees for each strip in partBouts and returns them keyed by strip.
        /// partBouts must not be empty, since Max would throw; both callers check that first. Strip
        /// keys come from GetBoutsOnStrips, so none is null or empty, and grouping makes each key
        /// unique for the dictionary.
        /// </summary>
        private Dictionary<string, List<Referee>> AssignRefsToStrips(List<ElimRefAssignmentViewModel> partBouts, List<Referee> partRefs, int numRefsPerBout)
        {
            List<RefAssignmentGroup> assignmentGroups = new List<RefAssignmentGroup>();

            // Find out how many bouts need to be reffed on each strip.
            IEnumerable<IGrouping<string, ElimRefAssignmentViewModel>> bpg = partBouts.GroupBy(g => g.StripNum);

            // Find out the number of strips that we have in this part.
            int numStrips = bpg.Count();

            // Find out the most amount of bouts that any strip has
            int maxBoutGroups = bpg.Max(g => g.Count());

            // create a ref assignment group for each poule in the part
            for (int i = 0; i < numStrips; i++)
            {
                IGrouping<string, ElimRefAssignmentViewModel> p = bpg.ElementAt(i);

                // each competitor in the bouts for that strip are treated as a conflict for the strip
                List<Competitor> competitors = new List<Competitor>();

                // Every competitor on the strip counts as a conflict for the strip's referees. A
                // slot not yet filled uses both competitors of the bout feeding that slot instead,
                // so either of them conflicts.
                foreach (ElimRefAssignmentViewModel vm in p)
                {
                    if (vm.TopCompetitor != null)
                    {
                        competitors.Add(vm.TopCompetitor);
                    }
                    else
                    {
                        EliminationBout prevBoutTop = vm.Bout.PrevBoutTop;
                        if (prevBoutTop != null)
                        {
                            if (prevBoutTop.Competitor1 != null)
                            {
                                competitors.Add(prevBoutTop.Competitor1);
                            }

                            if (prevBoutTop.Competitor2 != null)
                            {
                                competitors.Add(prevBoutTop.Competitor2);
                            }
                        }
                    }

                    if (vm.BottomCompetitor != null)
                    {
                        competitors.Add(vm.BottomCompetitor);
                    }
                    else
                    {
                        EliminationBout prevBoutBottom = vm.Bout.PrevBoutBottom;

                        if (prevBoutBottom != null)
                        {
                            if (prevBoutBottom.Competitor1 != null)
                            {
                                competitors.Add(prevBoutBottom.Competitor1);
                            }

                            if (prevBoutBottom.Competitor2 != null)
                            {
                                competitors.Add(prevBoutBottom.Competitor2);
                            }
                        }
                    }
                }

                RefAssignmentGroup rg = new RefAssignmentGroup(p, competitors);
                rg.GroupNum = i + 1;
                // Every strip group gets the same current time with seconds dropped, so the groups
                // carry no schedule differences; GroupNum is the strip's 1-based position in
                // grouping order.
                rg.ScheduledTime = DateTime.Now.DropSeconds();
                rg.StripNum = p.Key;
                rg.NumBouts = p.Count();

                assignmentGroups.Add(rg);
            }

            // now that we have the bouts grouped, we need to make as many copies as there are refs per bout
            List<RefAssignmentGroup> groups = new List<RefAssignmentGroup>();
            // Each strip group is listed maxBoutGroups × numRefsPerBout times, busiest strip first
            // in each round. With strip A holding 3 bouts, strip B 2, and 2 referees per bout,
            // that is 6 rounds of [A, B], 12 entries, and the assigner is called with 6 and 3 as
            // its count arguments.
            for (int i = 0; i < maxBoutGroups * numRefsPerBout; i++)
            {
                groups.AddRange(assignmentGroups.OrderByDescending(s => s.NumBouts));
            }

            // based on the refs available, we'll pick refs for each bout!
            RefereeAssigner.AssignRefs(groups, partRefs, 
                maxBoutGroups * numRefsPerBout, maxBoutGroups, null,
                    m_settings.MinimizeClubConflicts,
                    m_settings.MinimizeDivisionConflicts,
                    m_settings.MinimizeCountryConflicts, 
                    false,
                    m_settings.ConflictWithOtherRefs,
                    m_bRefs);

            // Each strip's set is the referees the assigner placed in its group; the debug log
            // lists them per strip.
            Dictionary<string, List<Referee>> dictRefs = new Dictionary<string, List<Referee>>();
            foreach (RefAssignmentGroup g in assignmentGroups)
            {
                dictRefs.Add(g.StripNum, g.AllReferees.ToList());

                s_log.DebugFormat("Refs assigned to group #{0} on strip #{1}:", g.GroupNum, g.StripNum);
                foreach (Referee r1 in g.AllReferees)
                {
                    s_log.DebugFormat("  {0}, {1}", r1.Person.LastName, r1.Person.FirstName);
                }
            }

            return dictRefs;
        }

        /// <summary>
        /// Assign refs to bouts.
        /// </summary>
        /// <param name="stripRefs">List of referees to be assigned to individual bouts.</param>
        /// <param name="stripBouts">List of bouts to which referees are to be assigned.</param>
        /// <param name="bAssignPrimary">When true, bouts without a primary referee get one.</param>
        /// <param name="bAssignVideo">When true, bouts without a video referee get one.</param>
        /// <param name="assignedPri">Collects the referees assigned as primary.</param>
        /// <param name="assignedVid">Collects the referees assigned as video.</param>
        private void AssignRefsToBouts(List<Referee> stripRefs, List<ElimRefAssignmentViewModel> stripBouts, bool bAssignPrimary, bool bAssignVideo, List<Referee> assignedPri, List<Referee> assignedVid)
        {
            // Per referee in the strip set, Item1 counts first-referee picks and Item2
            // second-referee picks made in this call; PickReferee only chooses from these keys.
            Dictionary<Referee, WritableTuple<int, int>> refUseCounts = new Dictionary<Referee, WritableTuple<int, int>>();
            foreach (Referee r in stripRefs)
            {
                refUseCounts.Add(r, new WritableTuple<int, int>(0, 0));
            }

            foreach (ElimRefAssignmentViewModel vm in stripBouts)
            {                
                // Only empty slots are filled, so existing referees are kept; when bAssignPrimary
                // is set, assignedPri must be a list.
                if (bAssignPrimary && (vm.Referee1 == null))
                {
                    vm.Referee1 = PickReferee(vm, refUseCounts, false);
                    if((vm.Referee1!=null) && !assignedPri.Contains(vm.Referee1))
                    {
                        assignedPri.Add(vm.Referee1);
                    }
                }

                if (bAssignVideo && (vm.Referee2 == null))
                {
                    vm.Referee2 = PickReferee(vm, refUseCounts, true);
                    if ((vm.Referee2 != null) && !assignedVid.Contains(vm.Referee2))
                    {
                        assignedVid.Add(vm.Referee2);
                    }
                }
            }

            // We only do this if we just did both primary + vid refs assignment
            if (bAssignPrimary & bAssignVideo)
            {
                // Switch refs, making sure that the guy with the lower strip count assignment gets the bout
                // which will be the primary ref.
                foreach( ElimRefAssignmentViewModel vm in stripBouts )
                {
                    // When either referee's primary and video counts differ by more than 1, the
                    // two swap places and the counts move with them. For example, a first referee
                    // at 3 primary and 1 video ends at 2 and 2, and the other referee gains one
                    // primary and loses one video pick. Bouts are processed in order, so later
                    // bouts see the updated counts.
                    if( (vm.Referee1 != null) && (vm.Referee2!=null) &&
                        refUseCounts.ContainsKey(vm.Referee1) && refUseCounts.ContainsKey(vm.Referee2) )
                    {
                        int r1p = refUseCounts[vm.Referee1].Item1;
                        int r1b = refUseCounts[vm.Referee1].Item2;

                        int r2p = refUseCounts[vm.Referee2].Item1;
                        int r2b = refUseCounts[vm.Referee2].Item2;

                        if (Math.Abs(r1p - r1b) > 1 || Math.Abs(r2p - r2b) > 1)
                        {
                            refUseCounts[vm.Referee1].Item1--;
                            refUseCounts[vm.Referee1].Item2++;

                            refUseCounts[vm.Referee2].Item1++;
                            refUseCounts[vm.Referee2].Item2--;

                            s_log.DebugFormat("Swap {0} and {1}", vm.Referee1, vm.Referee2);
                            Referee r = vm.Referee1;
                            vm.Referee1 = vm.Referee2;
                            vm.Referee2 = r;                            
                        }
                    }
                }

                // Force A-refs to be primary if it does not force a conflict
                foreach (ElimRefAssignmentViewModel vm in stripBouts)
                {
                    // A first referee on the B list paired with a second referee not on it trades
                    // places, so the non-B referee is first.
                    if ((vm.Referee1 != null) && (vm.Referee2 != null) && (m_bRefs!=null) && m_bRefs.Contains(vm.Referee1) && !m_bRefs.Contains(vm.Referee2))
                    {
                        s_log.DebugFormat("Swap {0} [B] and {1} [A]", vm.Referee1, vm.Referee2);
                        Referee r = vm.Referee1;
                        vm.Referee1 = vm.Referee2;
                        vm.Referee2 = r;                            
                    }
                }
            }
        }

        /// <summary>
        /// Picks a referee from the strip's set for one slot of a bout and records the pick in
        /// useCounts. Candidates are ordered by total picks, then by picks of the kind being made,
        /// with referees already in the bout removed. Returns null only when no candidate remains.
        /// </summary>
        private Referee PickReferee(ElimRefAssignmentViewModel bout, Dictionary<Referee, WritableTuple<int, int>> useCounts, bool bVideo)
        {
            List<Country> cfConflicts = new List<Country>();
            List<Referee> conflicts = new List<Referee>();

            // Determine all conflicts.
            if (bout.Referee1 != null)
            {
                conflicts.Add(bout.Referee1);
                cfConflicts = cfConflicts.Concat(bout.Referee1.AllCountries).ToList();
            }
            if (bout.Referee2 != null)
            {
                conflicts.Add(bout.Referee2);
                cfConflicts = cfConflicts.Concat(bout.Referee2.AllCountries).ToList();
            }

            // Countries of the referees already in the bout, each once. In the ordering that
            // follows, with X at 1 primary and 0 video, Y at 0 and 1, and Z at 0 and 0, a video
            // pick tries Z, then X, then Y.
            cfConflicts = cfConflicts.Distinct().ToList();

            // Order the refs by # uses, then by # uses of the kind being assigned
            List<Referee> orderedRefs = useCounts.OrderBy(kvp => kvp.Value.Item1 + kvp.Value.Item2).ThenBy(kvp => bVideo ? kvp.Value.Item2 : kvp.Value.Item1).Select(kvp => kvp.Key).Except(conflicts).ToList();

            // These flags apply only to a video pick with a first referee present: the first is
            // true when that referee is on the A list, the second when it is on the B list. A
            // candidate on the same list as the first referee is then rejected in the
            // country-aware loop.
            bool bRef1IsA = false;
            bool bRef2IsA = false;
            if (bVideo && (bout.Referee1 != null) && (m_aRefs != null) && (m_bRefs != null))
            {
                bRef1IsA = m_aRefs.Contains(bout.Referee1);
                bRef2IsA = m_bRefs.Contains(bout.Referee1);
            }

            // Select the first ref in that order that does not have a country conflict
            Referee pickedRef = null;
            // With country conflicts minimized, the first candidate in order is taken that has no
            // A/B clash and either lists no country, or shares none with the bout's referees and
            // none with either competitor as tested by IsTrickeUpConflict.
            if (m_settings.MinimizeCountryConflicts)
            {
                foreach (Referee r in orderedRefs)
                {
                    bool bCandidateRefIsA = false;
                    bool bCandidateRefIsB = false;
                    if (bVideo && (bout.Referee1 != null) && (m_aRefs != null) && (m_bRefs != null))
                    {
                        bCandidateRefIsA = m_aRefs.Contains(r);
                        bCandidateRefIsB = m_bRefs.Contains(r);
                    }

                    // We want to avoid using A/B refs in the same bout

                    bool bTouchesAOrBAndConflicts = ((bRef1IsA && bCandidateRefIsA) || (bRef2IsA && bCandidateRefIsB));

                    if (!r.AllCountries.Any() && !bTouchesAOrBAndConflicts)
                    {
                        pickedRef = r;
                        break;
                    }
                    else if (!bTouchesAOrBAndConflicts && !r.AllCountries.Intersect(cfConflicts).Any() && !IsTrickeUpConflict(r, bout.TopCompetitor, bout.Bout) && !IsTrickeUpConflict(r, bout.BottomCompetitor, bout.Bout))
                    {
                        pickedRef = r;
                        break;
                    }
                }
            }

            // With no fitting candidate, or when country conflicts are not minimized, the
            // least-used candidate is taken with no country or A/B test.
            if (pickedRef == null)
            {
                pickedRef = orderedRefs.FirstOrDefault();
            }

            // Record the use of the referee
            if (pickedRef != null)
            {
                if (bVideo)
                {
                    useCounts[pickedRef].Item2++;
                }
                else
                {
                    useCounts[pickedRef].Item1++;
                }
            }

            return pickedRef;
        }

        /// <summary>
        /// True when the referee lists the competitor's country. When the competitor is null, the
        /// test falls back to Competitor1 and Competitor2 of the given bout; PickReferee passes the
        /// bout being filled itself. A null bout gives false.
        /// </summary>
        private bool IsTrickeUpConflict(Referee r, Competitor c, EliminationBout prevBout)
        {
            IEnumerable<Country> conflicts = r.AllCountries;
            if (c != null)
            {
                return conflicts.Contains(c.Country);
            }

            if (prevBout == null)
            {
                return false;
            }

            if ( (prevBout.Competitor1 != null) && (conflicts.Contains(prevBout.Competitor1.Country)))
            {
                return true;
            }

            if ((prevBout.Competitor2 != null) && (conflicts.Contains(prevBout.Competitor2.Country)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the strips used by bouts in this part's bout-number range, in first-seen order,
        /// leaving out strips found for earlier parts. It first recurses through parts 0 to
        /// partNum−1, each adding its strips to stripsInPriorParts, so the list passed in is filled
        /// as a side effect; callers pass a fresh empty list. For example, part 0 on strips A and B
        /// and part 1 on B and C gives [C] for part 1.
        /// </summary>
        private List<string> GetStripsForPart( int partNum, List<string> stripsInPriorParts )
        {
            // Get all the bouts according to the parts that we've created
            // It may be that in some cases, the bouts actually matter less than getting the strips for the round...
            if (partNum > 0)
            {
                GetStripsForPart(partNum - 1, stripsInPriorParts);
            }

            int numBoutsPerPart = m_settings.TableSet.NumBouts / m_settings.NumParts;

            int startBoutNum = 1 + (numBoutsPerPart * partNum);
            int endBoutNum = 1 + (numBoutsPerPart * (partNum + 1));

            // Make a list of the strips -- we'll eventually try to go one at a time...
            List<string> strips = new List<string>();
            IEnumerable<ElimRefAssignmentViewModel> partBouts = m_boutAssignments.Where(b => b.BoutNum >= startBoutNum && b.BoutNum < endBoutNum);
            foreach (ElimRefAssignmentViewModel vm in partBouts)
            {
                // Bouts with no strip are ignored.
                if (!string.IsNullOrEmpty(vm.StripNum) && ((!strips.Contains(vm.StripNum) && (!stripsInPriorParts.Contains(vm.StripNum)))))
                {
                    strips.Add(vm.StripNum);
                }
            }

            stripsInPriorParts.AddRange(strips);

            return strips;
        }

        /// <summary>
        /// Collects, in bout-list order, every bout whose strip is in the list, regardless of part
        /// or completion.
        /// </summary>
        private List<ElimRefAssignmentViewModel> GetBoutsOnStrips(List<string> strips)
        {
            List<ElimRefAssignmentViewModel> vmsOnStrip = new List<ElimRefAssignmentViewModel>();
            foreach( ElimRefAssignmentViewModel b in m_boutAssignments )
            {
                if (!string.IsNullOrEmpty(b.StripNum) && strips.Contains(b.StripNum))
                {
                    vmsOnStrip.Add(b);
                }
            }
            return vmsOnStrip;
        }

        private List<ElimRefAssignmentViewModel> GetBoutsOnStrip(string stripNum)
        {
            List<string> strips = new List<string>();
            strips.Add(stripNum);
            return GetBoutsOnStrips(strips);
        }

        /// <summary>
        /// Returns, as a new list, the bouts numbered from 1 + numBoutsPerPart × partNum up to but
        /// not including the next part's first number. With bRequireBothCompetitors only bouts with
        /// both competitors qualify; otherwise only byes are left out.
        /// </summary>
        private IEnumerable<ElimRefAssignmentViewModel> GetBoutsForPart(int partNum, bool bRequireBothCompetitors)
        {
            int numBoutsPerPart = m_settings.TableSet.NumBouts / m_settings.NumParts;

            int startBoutNum = 1 + (numBoutsPerPart * partNum);
            int endBoutNum = 1 + (numBoutsPerPart * (partNum + 1));

            if (bRequireBothCompetitors)
            {
                return m_boutAssignments.Where(b => b.TopCompetitor != null && b.BottomCompetitor != null && b.BoutNum >= startBoutNum && b.BoutNum < endBoutNum).ToList();
            }

            return m_boutAssignments.Where(b => b.BoutNum >= startBoutNum && b.BoutNum < endBoutNum && !b.HasBye).ToList();
        }

        #endregion

        #region Manual Manipulation of Ref Assignments

        /// <summary>
        /// Clears all three referee slots, the manual change list, both draw counts and both logs.
        /// Draw actions, the A/B lists and DidNewDraw are left as they are.
        /// </summary>
        public void ClearAssignedRefs()
        {
            foreach(ElimRefAssignmentViewModel vm in m_boutAssignments)
            {
                vm.Referee1 = null;
                vm.Referee2 = null;
                vm.Referee3 = null;
            }

            m_changes.Clear();
            m_numPrimaryDraws = 0;
            m_numVideoDraws = 0;

            m_primaryDrawLog = "";
            m_videoDrawLog = "";
        }

        /// <summary>
        /// Clears only second referees with the video count and log; first referees, the primary
        /// count and recorded changes stay.
        /// </summary>
        public void ClearAssignedVideoRefs()
        {
            foreach (ElimRefAssignmentViewModel vm in m_boutAssignments)
            {
                vm.Referee2 = null;
            }

            m_numVideoDraws = 0;
            m_videoDrawLog = "";
        }

        /// <summary>
        /// Empties each part's video pool list in place; the array and its length stay.
        /// </summary>
        public void ClearVideoRefs()
        {
            if (m_videoRefs != null)
            {
                foreach (List<Referee> l in m_videoRefs)
                {
                    l.Clear();
                }
            }
        }

        /// <summary>
        /// Returns, for each start time with a clash, the referees who appear more than once across
        /// the given bouts at that time. Times are compared with seconds dropped, and bouts with no
        /// start time share one DateTime.MinValue key. A referee in both slots of one bout counts
        /// as a duplicate too, and times without duplicates are absent from the result.
        /// </summary>
        public Dictionary<DateTime, List<Referee>> GetDuplicatesByTime(List<ElimRefAssignmentViewModel> vms)
        {
            Dictionary<DateTime, List<Referee>> seenRefsByTime = new Dictionary<DateTime, List<Referee>>();
            Dictionary<DateTime, List<Referee>> duplicateRefsByTime = new Dictionary<DateTime, List<Referee>>();

            foreach (ElimRefAssignmentViewModel vm in vms)
            {
                Referee r1 = vm.Referee1;
                Referee r2 = vm.Referee2;

                // Bouts with no referee at all add nothing, not even an empty entry in
                // seenRefsByTime.
                if ((r1 != null) || (r2 != null))
                {
                    // Build a dictionary of all refs that occur for each time
                    DateTime t = vm.StartTime.HasValue ? vm.StartTime.Value.DropSeconds() : DateTime.MinValue;

                    if (!seenRefsByTime.ContainsKey(t))
                    {
                        seenRefsByTime.Add(t, new List<Referee>());
                    }

                    if (r1 != null)
                    {
                        if (seenRefsByTime[t].Contains(r1))
                        {
                            if (!duplicateRefsByTime.ContainsKey(t))
                            {
                                duplicateRefsByTime.Add(t, new List<Referee>());
                            }
                            if (!duplicateRefsByTime[t].Contains(r1))
                            {
                                duplicateRefsByTime[t].Add(r1);
                            }
                        }
                        else
                        {
                            seenRefsByTime[t].Add(r1);
                        }
                    }

                    if (r2 != null)
                    {
                        if (seenRefsByTime[t].Contains(r2))
                        {
                            if (!duplicateRefsByTime.ContainsKey(t))
                            {
                                duplicateRefsByTime.Add(t, new List<Referee>());
                            }
                            if (!duplicateRefsByTime[t].Contains(r2))
                            {
                                duplicateRefsByTime[t].Add(r2);
                            }
                        }
                        else
                        {
                            seenRefsByTime[t].Add(r2);
                        }
                    }
                }
            }

            return duplicateRefsByTime;
        }

        /// <summary>
        /// Compares only the referee's Club1 with each of the competitor's two clubs; a null club
        /// on the competitor never matches, and null arguments give false.
        /// </summary>
        public bool IsClubConflict(Competitor c, Referee r)
        {
            if ((c == null) || (r == null))
            {
                return false;
            }

            if( (c.Club1 != null) && (c.Club1 == r.Club1) )
            {
                return true;
            }

            if ((c.Club2 != null) && (c.Club2 == r.Club1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null competitor, referee or competitor division gives false.
        /// </summary>
        public bool IsDivisionConflict(Competitor c, Referee r)
        {
            if ((c == null) || (r == null))
            {
                return false;
            }

            if ((c.Division != null) && (c.Division == r.Division))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when any of the referee's countries equals the competitor's country; null arguments
        /// or a null country give false.
        /// </summary>
        public bool IsCountryConflict(Competitor c, Referee r)
        {
            if ((c == null) || (r == null))
            {
                return false;
            }

            if ((c.Country != null) && (r.AllCountries.Contains(c.Country)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first competitor of the bout, top before bottom, whose country the referee
        /// has, or null when there is none or the bout is null.
        /// </summary>
        private Competitor HasCrossConflict(ElimRefAssignmentViewModel bout, Referee r)
        {
            if (bout != null)
            {
                if (IsCountryConflict(bout.TopCompetitor, r))
                {
                    return bout.TopCompetitor;
                }

                if (IsCountryConflict(bout.BottomCompetitor, r))
                {
                    return bout.BottomCompetitor;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps at most one record per bout and referee slot, holding the slot's original referee
        /// and its latest one. A first edit from A to B adds A→B; a later edit to C updates it to
        /// A→C; an edit back to A removes the record. SingleOrDefault relies on that one-record
        /// rule and would throw if two matched.
        /// </summary>
        public void RecordManualChange(ElimRefAssignmentViewModel vm, int refNum, Referee oldRef, Referee newRef)
        {
            DERefAssignmentChange rec = m_changes.SingleOrDefault(c => (c.Bout == vm) && (c.RefNum == refNum));
            if (rec == null)
            {
                DERefAssignmentChange change = new DERefAssignmentChange();
                change.Bout = vm;
                change.RefNum = refNum;
                change.OldRef = oldRef;
                change.NewRef = newRef;

                m_changes.Add(change);
            }
            else if (newRef != rec.OldRef)
            {
                rec.NewRef = newRef;
            }
            else
            {
                m_changes.Remove(rec);
            }
        }

        /// <summary>
        /// Refreshes the round through the unit of work, replaces its draw actions with this
        /// presenter's list, then asks each view model to update its bout's referees, queues every
        /// bout for which that reports a change, and processes the queue.
        /// </summary>
        public void SaveChanges()
        {
            // Re-fetch the round to guarantee that we won't accidentally modify the wrong one...
            IElimRoundRepository roundRepo = IoC.Resolve<IElimRoundRepository>();
            // Refresh runs before the draw actions are replaced, so the replacement lands on the
            // refreshed round.
            roundRepo.Refresh(m_uow, m_round);

            // Replace the round's draw actions
            m_round.RefDrawActions.Clear();
            foreach (ElimRefDrawAction action in m_drawActions)
            {
                m_round.RefDrawActions.Add(action);
            }

            // Determine whether bouts have changed as we go through.        
            ODFActionManager.ClearChangedElimBouts();
            foreach (ElimRefAssignmentViewModel vm in m_boutAssignments)
            {
                if (vm.UpdateReferees())
                {
                    ValneTix.Model.Core.ODFActionManager.AddChangedElimBout(vm.Bout, false, true, false, false);
                }
            }

            ValneTix.Model.Core.ODFActionManager.ProcessElimBoutChanges(m_uow, (ElimBoutChangeTracker)null);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Unit of work used by SaveChanges to refresh the round and process bout changes.
        /// </summary>
        private ValneTix.Model.Repository.IUnitOfWork m_uow;
        IAssignElimRefsView m_view;
        EliminationRound m_round;

        List<Referee> m_roundRefs;
        List<Referee> m_activeRefs;

        ElimRefAssignmentSettings m_settings;

        /// <summary>
        /// Per-part pools indexed from 0, null until set through PrimaryRefs and VideoRefs.
        /// </summary>
        List<Referee>[] m_primaryRefs;
        List<Referee>[] m_videoRefs;

        bool m_bDidNewDraw;
        /// <summary>
        /// Each draw of its kind that runs to its end adds 1; the constructor starts a count at 1
        /// when bouts already hold referees in that slot, and the clear methods set it back to 0.
        /// </summary>
        int m_numPrimaryDraws;
        int m_numVideoDraws;

        /// <summary>
        /// One view model per bout of the table set; a draw refills this same list object from its
        /// best attempt.
        /// </summary>
        List<ElimRefAssignmentViewModel> m_boutAssignments;

        string m_primaryDrawLog;
        string m_videoDrawLog;

        /// <summary>
        /// A and B referee lists restored from the saved action for this table set and handed to
        /// every draw action; PickReferee and AssignRefsToBouts use them to keep same-list pairs
        /// apart and put non-B referees first.
        /// </summary>
        List<Referee> m_aRefs = new List<Referee>();
        List<Referee> m_bRefs = new List<Referee>();
        /// <summary>
        /// Identifies the table set when matching draw actions.
        /// </summary>
        string m_tableHash;

        /// <summary>
        /// Working copies of the round's draw actions, written back in SaveChanges; m_changes holds
        /// one record per manually edited bout slot.
        /// </summary>
        private List<ElimRefDrawAction> m_drawActions = new List<ElimRefDrawAction>();
        private List<DERefAssignmentChange> m_changes = new List<DERefAssignmentChange>();

        static ILog s_log = LogManager.GetLogger(typeof(AssignElimRefsPresenter));
        #endregion
    }
}
