/*
 * Shows one pool round and serves as the view that PoolRoundPresenter drives. Menu items, the find
 * box, the pool list and the strip, time, verified and printed fields each carry a command name in
 * Tag and go through OnControlCommand to the command map, which InitCommandMap fills with
 * presenter commands; the pool grid and layout pool controls call presenter handlers directly.
 * UpdateRound rebuilds everything from the PoolRound: in setup mode one LayoutPoolControl per
 * temporary pool, otherwise the pool list and the grid of the selected pool. m_bUpdating blocks
 * commands while code sets control values, so a refresh is not sent back as a user edit. The
 * interface methods open modal dialogs or prompts and return the user's choice, or null, false or
 * a default when cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Pool round: in setup mode the pool layout, afterwards the list of pools with the score grid
    /// of the selected pool. Menu items carry the command Tags of PoolRoundPresenter.
    /// </summary>
    class PoolControl : RoundControl, IPoolRoundView
    {
        private PoolRoundPresenter m_pres;
        /// <summary>
        /// Set by UpdateRound and null before it; GetScheduledTime then falls back to today, while
        /// ShowLayoutLog reads its event directly.
        /// </summary>
        private PoolRound m_round;
        /// <summary>
        /// The same builder is passed twice to each view model and to the referee view models.
        /// </summary>
        private readonly NameBuilder m_nameBuilder = new NameBuilder();
        // Pool number of each pool ID in the list, for SwitchToPool.
        private readonly Dictionary<long, int> m_poolNums = new Dictionary<long, int>();
        /// <summary>
        /// Layout controls now on layoutPanel; UpdateLayout disposes and replaces all of them on
        /// each refresh.
        /// </summary>
        private readonly List<LayoutPoolControl> m_layoutPools = new List<LayoutPoolControl>();
        /// <summary>
        /// Pool number asked for by SwitchToPool and applied by the next UpdatePools; 0 means none
        /// is pending.
        /// </summary>
        private int m_switchToPoolNum;
        /// <summary>
        /// Competitor picked in the find box, kept so each refresh reselects it in the combo and
        /// the grid.
        /// </summary>
        private long m_selectedCompID;
        // Set while UpdateRound fills the controls, so the change events raise no commands.
        private bool m_bUpdating;

        public PoolControl(long roundID, EventPresenter evPres, CommandMap parentMap, IMainView mainView)
            : base(parentMap, mainView)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            // The presenter gets this control as its view and the event presenter, and its
            // commands are registered before any grid events are hooked.
            m_pres = new PoolRoundPresenter(roundID, this, evPres);
            InitCommandMap(m_pres);

            // Score edits pass through a local handler that adds a tie-break responder; the other
            // grid events go straight to the presenter.
            poolGrid.OnChangeScore += new PoolGrid.ChangeScoreFunc(poolGrid_OnChangeScore);
            poolGrid.OnChangeReferee += new PoolGrid.ChangeRefereeFunc(m_pres.OnChangeReferee);
            poolGrid.OnNewReferee += new PoolGrid.NewRefereeFunc(m_pres.OnNewReferee);
            poolGrid.OnEditCards += new PoolGrid.EditCardsFunc(m_pres.OnEditCards);
            poolGrid.OnSelectABCScoreBox += new PoolGrid.SelectScoreBoxFunc(m_pres.EditABCScore);
        }

        void InitCommandMap(PoolRoundPresenter pres)
        {
            // Each key must equal a control's Tag in InitializeComponent to be reachable from the
            // UI; UpdatePoolView has no such control here and is also called directly by ShowPool.
            m_commandMap.Register("UpdatePoolView", pres.UpdatePoolViewCommand);
            m_commandMap.Register("ChangePool", pres.ChangePoolCommand);
            m_commandMap.Register("CompleteSetup", pres.CompleteSetupCommand);
            m_commandMap.Register("ShowLayoutLog", pres.ShowLayoutLogCommand);
            m_commandMap.Register("SetStripNum", pres.SetStripNumCommand);
            m_commandMap.Register("SetSchedTime", pres.SetSchedTimeCommand);
            m_commandMap.Register("SetScoresVerified", pres.SetScoresVerifiedCommand);
            m_commandMap.Register("SetPoolPrinted", pres.SetPoolPrintedCommand);
            m_commandMap.Register("AddLatecomer", pres.AddLatecomerCommand);
            m_commandMap.Register("AddFencersToFillPools", pres.AddFencersToFillPoolsCommand);
            m_commandMap.Register("AssignStrips", pres.AssignStripsCommand);
            m_commandMap.Register("ViewPoolAssignments", pres.ViewPoolAssignmentsCommand);
            m_commandMap.Register("ViewRefPoolAssignments", pres.ViewRefPoolAssignmentsCommand);
            m_commandMap.Register("SetupTeamMatch", pres.SetupTeamMatchCommand);
            m_commandMap.Register("ScheduleDEBouts", pres.ScheduleDEBoutsCommand);
            m_commandMap.Register("ShowTemporaryResults", pres.ShowTemporaryResultsCommand);
            m_commandMap.Register("ChangePromotion", pres.ChangePromotionCommand);
            m_commandMap.Register("PrintSinglePool", pres.PrintSinglePoolCommand);
            m_commandMap.Register("PrintPools", pres.PrintPoolsCommand);
            m_commandMap.Register("PrintBoutTickets", pres.PrintBoutTicketsCommand);
            m_commandMap.Register("FindCompetitor", pres.FindCompetitorCommand);
            m_commandMap.Register("ClearFoundCompetitor", pres.ClearFoundCompetitorCommand);
            m_commandMap.Register("WithdrawCompetitor", pres.WithdrawCompetitorCommand);
            m_commandMap.Register("UnwithdrawCompetitor", pres.UnwithdrawCompetitorCommand);
            m_commandMap.Register("ABCIndividualResults", pres.ABCIndividualResultsCommand);
            m_commandMap.Register("ReorderCompetitors", pres.ReorderCompetitorsCommand);
            m_commandMap.Register("MoveCompetitorsBetweenPools", pres.MoveCompetitorsBetweenPoolsCommand);
            m_commandMap.Register("ClearPoolScores", pres.ClearPoolScoresCommand);
            m_commandMap.Register("FillWithRandomScores", pres.FillWithRandomScoresCommand);
            m_commandMap.Register("FillBulkWithRandomScores", pres.FillBulkWithRandomScoresCommand);
            m_commandMap.Register("ExportToVSM", pres.ExportToVSMCommand);
            m_commandMap.Register("ImportFromVSM", pres.ImportFromVSMCommand);
            m_commandMap.Register("PrintPoolLabels", pres.PrintPoolLabelsCommand);
            m_commandMap.Register("ViewBoutOrder", pres.ViewBoutOrderCommand);
            m_commandMap.Register("PrintLayoutSummary", pres.PrintLayoutSummaryCommand);
            m_commandMap.Register("PrintScoreSummary", pres.PrintScoreSummaryCommand);
            m_commandMap.Register("C73PReport", pres.C73PReportCommand);
            m_commandMap.Register("AssignRefs", pres.AssignRefsCommand);
            m_commandMap.Register("ClearRefs", pres.ClearRefsCommand);
            m_commandMap.Register("SendDTPoolStandings", pres.SendDTPoolStandingsCommand);
        }

        protected override void OnControlCommand(object sender, EventArgs e)
        {
            // Drops every control command raised while m_bUpdating is set, such as
            // SelectedIndexChanged or CheckedChanged fired by code.
            if (!m_bUpdating)
                base.OnControlCommand(sender, e);
        }

        private void txtStrip_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the strip number without leaving the box; leaving it raises the same
            // command through Leave.
            if (e.KeyCode == Keys.Enter)
                OnControlCommand(sender, e);
        }

        private bool poolGrid_OnChangeScore(long compID, long oppID, BoutScore newScore)
        {
            // A new BreakTieResponder is made for each score change, and the presenter's result
            // goes back to the grid.
            return m_pres.OnChangeScore(compID, oppID, newScore, new BreakTieResponder());
        }

        /// <summary>
        /// These display settings come from static PoolGrid properties and are passed to each
        /// dialog that lists competitors.
        /// </summary>
        private bool ShowClubs { get { return PoolGrid.ShowClubs; } }
        private bool ShowDivs { get { return PoolGrid.ShowDivisions; } }
        private bool ShowCountries { get { return PoolGrid.ShowCountries; } }

        private List<RefereeViewModel> GetRoundRefViewModels(PoolRound pr)
        {
            // Referees are sorted by last name and wrapped with the event's weapon and the rating
            // override preferences.
            return pr.RoundRefs.OrderBy(rr => rr.Person.LastName)
                .Select(rr => new RefereeViewModel(rr, pr.ParentEvent.Weapon, m_nameBuilder,
                    UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed)).ToList();
        }

        #region IPoolRoundView Members

        public override void UpdateRound(IUnitOfWork uow, Round r)
        {
            // The cast throws if the round is not a PoolRound.
            PoolRound pr = (PoolRound)r;
            m_round = pr;
            // The flag covers all control filling, and the finally clears it even if filling
            // throws, before the base update runs.
            m_bUpdating = true;
            try
            {
                bool bSetup = pr.IsSetupMode;
                // Nothing can be edited in a finished round or in check-in mode.
                bool bEditable = !pr.Finished && !AppInitializer.CheckInMode;
                layoutPanel.Visible = bSetup;
                poolPanel.Visible = !bSetup;
                foreach (ToolStripItem item in setupItems)
                    item.Visible = bSetup;
                foreach (ToolStripItem item in scoreItems)
                    item.Visible = !bSetup;
                foreach (ToolStripItem item in toolStrip.Items)
                    item.Enabled = bEditable || item == mnuPrint || item == cbFind;

                // The find list is rebuilt in both modes.
                UpdateFindList(pr);
                if (bSetup)
                    UpdateLayout(pr);
                else
                    UpdatePools(pr);
            }
            finally
            {
                m_bUpdating = false;
            }

            base.UpdateRound(uow, r);
        }

        private void UpdateFindList(PoolRound pr)
        {
            cbFind.Items.Clear();
            // The first entry, value 0 with empty text, stands for no competitor;
            // GetSelectedCompetitorID returns 0 for it.
            cbFind.Items.Add(new ItemInList<long>(0, ""));
            foreach (Competitor c in m_pres.GetRoundCompetitors(pr))
                cbFind.Items.Add(new ItemInList<long>(c.ID, NameBuilder.BuildName(c, true)));
            // If the remembered competitor is no longer listed, FirstOrDefault gives null and the
            // combo shows no selection.
            cbFind.SelectedItem = cbFind.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == m_selectedCompID);
        }

        private void UpdateLayout(PoolRound pr)
        {
            // Affiliation counts are computed once over every pool's competitors and shared by all
            // layout view models.
            var comps = pr.LayoutData.AllPoolCompetitors;
            var clubs = AffiliationCounter.GetClubCounts(comps, pr.LayoutData.UseClub2);
            var divs = AffiliationCounter.GetDivisionCounts(comps);
            var countries = AffiliationCounter.GetCountryCounts(comps);
            var roundRefs = GetRoundRefViewModels(pr);

            layoutPanel.SuspendLayout();
            // The old controls are removed and disposed before the list is cleared, so none stay
            // on the panel.
            foreach (LayoutPoolControl lpc in m_layoutPools)
            {
                layoutPanel.Controls.Remove(lpc);
                lpc.Dispose();
            }
            m_layoutPools.Clear();
            // Sorting by PoolNum makes the flow panel show the pools in number order.
            foreach (TemporaryPool tp in pr.LayoutData.TempPools.OrderBy(p => p.PoolNum))
            {
                var vm = new LayoutPoolViewModel(tp, pr, roundRefs, m_nameBuilder, m_nameBuilder, clubs, divs, countries,
                    UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed);
                var lpc = new LayoutPoolControl();
                lpc.OnStripChanged += new LayoutPoolControl.StripChangedFunc(m_pres.OnLayoutStripChanged);
                lpc.OnTimeChanged += new LayoutPoolControl.TimeChangedFunc(m_pres.OnLayoutTimeChanged);
                lpc.OnTeamOrderChanged += new LayoutPoolControl.TeamOrderChangedFunc(m_pres.OnLayoutTeamOrderChanged);
                lpc.OnMoveCompetitor += new LayoutPoolControl.MoveCompetitorFunc(m_pres.MoveLayoutCompetitorBetweenPools);
                lpc.OnChangeReferee += new LayoutPoolControl.ChangeRefereeFunc(m_pres.OnChangeReferee);
                // Gets the shared list, which at this call holds only the controls created before
                // this one.
                lpc.SetViewModel(vm, m_layoutPools);
                m_layoutPools.Add(lpc);
                layoutPanel.Controls.Add(lpc);
            }
            layoutPanel.ResumeLayout(true);
        }

        private void UpdatePools(PoolRound pr)
        {
            // The selected pool ID is read before the list is cleared, so it can be reselected
            // after the rebuild.
            long selID = GetSelectedPoolID();
            lbPools.BeginUpdate();
            lbPools.Items.Clear();
            m_poolNums.Clear();
            foreach (PoolData pd in pr.Pools.OrderBy(p => p.PoolNum))
            {
                string name = string.Format(Strings.PoolControl_PoolNum, pd.PoolNum);
                // The strip suffix is added only when the pool has a strip, e.g. strip B2 adds " -
                // " plus the strip text with B2.
                if (!string.IsNullOrEmpty(pd.StripNum))
                    name += " - " + string.Format(Strings.General_Strip + " {0}", pd.StripNum);
                lbPools.Items.Add(new ItemInList<long>(pd.ID, name));
                // Records each pool's number so SwitchToPool can find the pool ID by number.
                m_poolNums[pd.ID] = pd.PoolNum;
                if (pd.HasAllScores)
                    lbPools.SetPoolFinished(pd.ID);
                else
                    lbPools.SetPoolUnfinished(pd.ID);
            }

            // A pool asked for by SwitchToPool wins over the one selected before.
            if (m_switchToPoolNum != 0)
            {
                // If no pool has that number, FirstOrDefault gives 0 and the selection falls back
                // to the first pool below.
                selID = m_poolNums.Where(kv => kv.Value == m_switchToPoolNum).Select(kv => kv.Key).FirstOrDefault();
                m_switchToPoolNum = 0;
            }
            ItemInList<long> sel = lbPools.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == selID);
            // If the earlier pool is gone, the first pool is selected; with no pools sel stays
            // null.
            if (sel == null && lbPools.Items.Count > 0)
                sel = (ItemInList<long>)lbPools.Items[0];
            lbPools.SelectedItem = sel;
            lbPools.EndUpdate();

            // SingleOrDefault throws if two pools share an ID.
            PoolData pool = sel == null ? null : pr.Pools.SingleOrDefault(p => p.ID == sel.Value);
            // The grid is hidden when there is no pool to show.
            poolGrid.Visible = pool != null;
            if (pool == null)
                return;

            // These field updates run while m_bUpdating is set, so they raise no SetStripNum,
            // SetSchedTime or checkbox commands.
            txtStrip.Text = pool.StripNum ?? "";
            chkTime.Checked = pool.ScheduledTime.HasValue;
            // The time picker is enabled only when the pool has a scheduled time; otherwise it
            // keeps its last value.
            dtpTime.Enabled = pool.ScheduledTime.HasValue;
            if (pool.ScheduledTime.HasValue)
                dtpTime.Value = pool.ScheduledTime.Value;
            chkVerified.Checked = pool.ScoresVerified;
            chkPrinted.Checked = pool.IsPrinted;

            poolGrid.MaxScore = pr.MaxPoolScore;
            poolGrid.ReadOnly = pr.Finished || AppInitializer.CheckInMode;
            // The grid gets a new view model each refresh, then the remembered competitor is
            // highlighted again.
            poolGrid.SetViewModel(new PoolViewModel(pool, GetRoundRefViewModels(pr), m_nameBuilder, m_nameBuilder,
                UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed));
            poolGrid.SetSelectedCompetitor(m_selectedCompID);
        }

        public void EndSetupMode()
        {
            // Ending setup asks the parent map for an event view refresh, so the round is shown
            // again in scoring mode.
            m_commandMap.InvokeCommand("UpdateEventView");
        }

        public long GetSelectedPoolID()
        {
            var item = lbPools.SelectedItem as ItemInList<long>;
            // 0 when no pool is selected.
            return item == null ? 0 : item.Value;
        }

        public string GetStripNum() { return txtStrip.Text.Trim(); }

        public DateTime? GetScheduledTime()
        {
            if (!chkTime.Checked)
                return null;
            DateTime t = dtpTime.Value;
            // Only the picker's hour and minute are used, placed on the event's date; seconds
            // become 0. Example: picker 14:37:22 gives 14:37:00 on the event's day.
            DateTime day = m_round == null ? DateTime.Today : m_round.ParentEvent.DateAndTime.Date;
            return new DateTime(day.Year, day.Month, day.Day, t.Hour, t.Minute, 0);
        }

        public bool GetScoresVerified() { return chkVerified.Checked; }

        public bool GetPoolPrinted() { return chkPrinted.Checked; }

        public long GetSelectedCompetitorID()
        {
            var item = cbFind.SelectedItem as ItemInList<long>;
            return item == null ? 0 : item.Value;
        }

        public void SetSelectedCompetitorID(long id)
        {
            // Remembered so later refreshes reselect this competitor.
            m_selectedCompID = id;
            poolGrid.SetSelectedCompetitor(id);
            // The combo selection is set with the flag up so FindCompetitor is not run again; the
            // flag is cleared without a finally.
            m_bUpdating = true;
            cbFind.SelectedItem = cbFind.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == id);
            m_bUpdating = false;
        }

        public void SwitchToPool(int poolNum)
        {
            // Kept so the next UpdatePools selects this pool even after the list is rebuilt.
            m_switchToPoolNum = poolNum;
            // Unknown numbers give ID 0, which matches no item, so the selection is left
            // unchanged.
            long id = m_poolNums.Where(kv => kv.Value == poolNum).Select(kv => kv.Key).FirstOrDefault();
            var item = lbPools.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == id);
            if (item != null)
            {
                // Selected silently: no ChangePool command runs, so ShowPool asks the presenter
                // for a refresh itself.
                m_bUpdating = true;
                lbPools.SelectedItem = item;
                m_bUpdating = false;
            }
        }

        /// <summary>
        /// Switches to the pool and shows its scores.
        /// </summary>
        public void ShowPool(int poolNum)
        {
            SwitchToPool(poolNum);
            m_pres.UpdatePoolViewCommand();
        }

        public WithdrawParams SelectWDX(IEnumerable<Competitor> comps, bool bAllowIncorrectlyEntered, bool bAnyScores)
        {
            // Returns null when the dialog is cancelled.
            using (var dlg = new PoolWithdrawalForm(comps, bAllowIncorrectlyEntered, bAnyScores, ShowClubs, ShowDivs, ShowCountries))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.WithdrawParams : null;
        }

        public Competitor SelectUnWDX(Round round, IEnumerable<Competitor> wdx)
        {
            using (var dlg = new SelectCompetitorForm(Strings.UnwithdrawalForm_SelectCompetitor, wdx))
            {
                if (dlg.ShowDialog() != DialogResult.OK || dlg.SelectedCompetitor == null)
                    return null;
                Competitor c = dlg.SelectedCompetitor;
                // The reason chooses the confirm text: Exclude and ScratchNoShow have their own,
                // and any other reason or none uses the withdraw text.
                WDXReason? reason = round.GetWDXReason(c);
                string confirm = reason == WDXReason.Exclude ? Strings.UnwithdrawalForm_UnexcludeConfirm
                    : (reason == WDXReason.ScratchNoShow ? Strings.UnwithdrawalForm_UnscratchConfirm : Strings.UnwithdrawalForm_UnwithdrawConfirm);
                if (!UIUtil.ShowYesNoPrompt(string.Format(confirm, NameBuilder.BuildName(c, true)), Strings.UnwithdrawalForm_ConfirmUnwithdrawal, false))
                    return null;
                return c;
            }
        }

        public IEnumerable<Competitor> GetReorderedCompetitors(PoolData pd)
        {
            using (var dlg = new ReorderPoolCompsForm(pd, ShowClubs, ShowDivs, ShowCountries))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.ReorderedCompetitors : null;
        }

        public void ShowNoMovableCompetitorsWarning()
        {
            UIUtil.ShowWarning(Strings.PoolControl_NoMovableCompetitors);
        }

        public Competitor GetCompetitorMove(PoolData srcPool, PoolRound pr, out PoolData destPool, out Competitor swapWith)
        {
            // The competitor picked in the find box is passed to the dialog along with the source
            // pool.
            using (var dlg = new MoveBetweenPoolsForm(srcPool, pr, m_selectedCompID, ShowClubs, ShowDivs, ShowCountries))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    // Both out values are set to null on cancel, as the compiler needs them set on
                    // every path.
                    destPool = null;
                    swapWith = null;
                    return null;
                }
                destPool = dlg.DestPool;
                swapWith = dlg.SwapWith;
                return dlg.CompToMove;
            }
        }

        public bool ConfirmClearScores()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_ClearScores, Strings.PoolControl_ClearScoresTitle, false);
        }

        public bool ConfirmClearRefs()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_ConfirmClearRefs, Strings.PoolControl_ClearReferees, false);
        }

        public bool ConfirmRandomScores()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_RandomScores, Strings.PoolControl_RandomScoresTitle, false);
        }

        public bool ConfirmBulkRandomScores()
        {
            // Uses the same prompt text as the single-pool confirmation.
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_RandomScores, Strings.PoolControl_RandomScoresTitle, false);
        }

        public bool ConfirmEndSetupMode()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_ConfirmCompleteSetup, Strings.PoolControl_CompletePoolSetup, true);
        }

        public bool WarnMissingStripOrTime()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_One_or_more_pools_does_not_have_a_strip_or_time_specified___Continue_anyway_,
                Strings.PoolControl_Missing_Strip_or_Time, false);
        }

        public bool ShowBoutOrder(IUnitOfWork uow, PoolData pd)
        {
            using (var dlg = new BoutOrderForm(uow, pd, ShowClubs, ShowDivs, ShowCountries))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public void ShowLayoutLog(string log)
        {
            var header = Report.GetEventReportHeader(Strings.PoolControl_LayoutLog, null, m_round.ParentEvent);
            // The log is split on CRLF or LF into lines; a null log shows one empty line.
            using (var dlg = new StringListForm(header, (log ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)))
                dlg.ShowDialog();
        }

        public void ShowTooManyFencersError()
        {
            UIUtil.ShowError(Strings.ErrorCodeStrings_You_can_not_have_more_than_16_fencers_per_event_in_the_trial_version_of_ValneTix_, Strings.General_TrialVersion);
        }

        public Person GetLateFencer(IUnitOfWork uow, FencingEvent ev, long tournID, IAuthorityData authData)
        {
            // The dialog allows one fencer, and the first one it returns is the latecomer.
            using (var dlg = new AddFencerForm(uow, ev, tournID, 1, authData, null, null, null))
            {
                dlg.Text = Strings.PoolControl_AddLatecomerTitle;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FencersToAdd.FirstOrDefault() : null;
            }
        }

        /// <summary>
        /// A late team is one entered in the event that has not checked in.
        /// </summary>
        public Team GetLateTeam(IUnitOfWork uow, TeamEvent ev, long tournID)
        {
            // Only teams entered in the event but not checked in are offered.
            using (var dlg = new SelectCompetitorForm(Strings.PoolControl_AddLatecomerCaption, ev.AbsentCompetitors))
            {
                dlg.Text = Strings.PoolControl_AddLatecomerTitle;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedCompetitor as Team : null;
            }
        }

        public void ShowLateFencerAlreadyInEventError(Person f)
        {
            UIUtil.ShowError(string.Format(Strings.PoolControl_FencerAlreadyInEvent, NameBuilder.MakeLongName(f)), "AddLatecomer");
        }

        public bool ConfirmAddIneligibleLatecomer(Person f, Eligibility el)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.PoolControl_LatecomerIneligible, NameBuilder.MakeLongName(f),
                IneligibleFencerForm.GetEligibilityString(el)), Strings.PoolControl_IneligibleFencer, false);
        }

        public bool ConfirmAddIneligibleTeamFencer(Person f, Eligibility el)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.PoolControl_TeamMemberIneligible, NameBuilder.MakeLongName(f),
                IneligibleFencerForm.GetEligibilityString(el)), Strings.PoolControl_IneligibleFencer, false);
        }

        public bool ConfirmTeammateOrderOnAddLatecomer()
        {
            return UIUtil.ShowYesNoPrompt(Strings.PoolControl_PossibleConflicts, Strings.PoolControl_AddLatecomer, false);
        }

        public IEnumerable<Person> GetFencersToAdd(IUnitOfWork uow, int maxNum, FencingEvent ev, long tournID, IAuthorityData authData)
        {
            using (var dlg = new AddFencerForm(uow, ev, tournID, maxNum, authData, null, null, null))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FencersToAdd.ToList() : null;
        }

        public bool ShowRefChangeReport(FencingEvent ev, int poolNum, Referee oldRef, Referee newRef)
        {
            // The change is logged on a report the user must confirm; only then is it added to the
            // event, and false means the user backed out.
            FIEChangeReport report = new FIEChangeReport(ev);
            report.LogPoolRefereeChange(poolNum, oldRef, newRef);
            if (!UIUtil.ShowFIEChangeReportForm(report))
                return false;
            ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            return true;
        }

        public void PrintPools(PoolRound pr, PoolData singlePool, bool bHasDivs, bool bHasRatings)
        {
            using (var dlg = new PrintPoolsForm(pr, singlePool, bHasDivs, bHasRatings))
                dlg.ShowDialog();
        }

        public void PrintBoutTickets(PoolData pool)
        {
            // Collation is asked by a yes/no prompt before the tickets are printed.
            bool bCollate = UIUtil.ShowYesNoPrompt(Strings.PoolControl_PrintBoutTickets_CollationInfo, Strings.PoolControl_PrintBoutTickets_Collation, false);
            PrintUtil.PrintDocument(new PoolBoutTicketPrintDocument(pool, bCollate), false);
        }

        public bool AssignStrips(PoolRound pr)
        {
            using (var dlg = new AssignPoolStripsForm(pr))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public void AssignReferees(IUnitOfWork uow, PoolRound pr)
        {
            using (var dlg = new AssignPoolRefsForm(uow, pr))
                dlg.ShowDialog();
        }

        public bool ConfirmUpdateEventTime(DateTime eventTime, DateTime earliestPool)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.PoolControl_ConfirmUpdateEventTime, eventTime.ToShortTimeString(), earliestPool.ToShortTimeString()),
                Strings.PoolControl_EventStartTime, false);
        }

        public void ShowPoolAssignments(PoolRound pr)
        {
            using (var dlg = new PoolAssignmentsForm(pr, false))
                dlg.ShowDialog();
        }

        public void ShowRefPoolAssignments(PoolRound pr)
        {
            using (var dlg = new PoolAssignmentsForm(pr, true))
                dlg.ShowDialog();
        }

        public void AnnounceBoutNotFound()
        {
            UIUtil.ShowError(Strings.PoolControl_BoutNotAvail, Strings.PoolControl_BoutNotAvailTitle);
        }

        public void PrintPoolSummary(PoolRound pr)
        {
            using (var dlg = new PoolSummaryPrintOptionsForm(ShowDivs))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // false selects the pool summary; PrintScoreSummary builds the same document with
                // true.
                var doc = new PoolSummaryPrintDoc(pr, false, dlg.Corrected, ShowDivs);
                if (dlg.Preview)
                    PrintUtil.PrintDocumentWithPreview(doc);
                else
                    PrintUtil.PrintDocument(doc, false);
            }
        }

        public void PrintScoreSummary(PoolRound pr)
        {
            using (var dlg = new PoolSummaryPrintOptionsForm(ShowDivs))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                var doc = new PoolSummaryPrintDoc(pr, true, dlg.Corrected, ShowDivs);
                if (dlg.Preview)
                    PrintUtil.PrintDocumentWithPreview(doc);
                else
                    PrintUtil.PrintDocument(doc, false);
            }
        }

        public void CreateC73PReport(PoolRound pr)
        {
            PrintUtil.PrintDocumentWithPreview(new C73P_PoolResults(pr));
        }

        public IEnumerable<Person> GetNewReferes(IUnitOfWork uow, Tournament t)
        {
            using (var dlg = new AddRefereeForm(uow, t))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.RefereesToAdd.ToList() : null;
        }

        public void SetupTeamMatch(IUnitOfWork uow, PoolData pd)
        {
            using (var dlg = new TeamMatchDrawSideForm(pd.ParentRound, pd.PoolNum))
                dlg.ShowDialog();
        }

        public void SelectFirstScoreBox()
        {
            poolGrid.SelectFirstScoreBox();
        }

        public void ExportToVSM(VSMPoolExporter exporter)
        {
            // Only IOException is caught and shown; other exceptions go to the caller.
            using (var dlg = new SaveFileDialog())
            {
                dlg.Title = Strings.PoolControl_Export_Pool_to_VSM;
                dlg.Filter = Strings.PoolControl_FT_to_VSM_files + "|*.ftv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    exporter.Export(dlg.FileName);
                }
                catch (IOException)
                {
                    UIUtil.ShowError(Strings.PoolControl_Unable_to_export_pool_to_scoring_device, "VSMExport");
                }
            }
        }

        public string GetVSMImportFile()
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = Strings.PoolControl_Import_Pool_Scores_from_VSM;
                dlg.Filter = Strings.PoolControl_VSM_to_FT_files + "|*.pda";
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
            }
        }

        public bool EditABCTeamMatch(ABCTeamMatch match, List<ABCTeamMatch> allMatches)
        {
            using (var dlg = new EditABCTeamMatchForm(match, allMatches))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public void PrintPoolABCMatchLabels(PoolData pd)
        {
            using (var dlg = new PrintABCMatchLabelsForm())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                PrintUtil.PrintDocument(new ABCTeamMatchLabelsPrintDoc(pd), false);
            }
        }

        public bool ShowMoveBetweenPoolsFIEChangeReport(FencingEvent ev, Competitor c, IPool srcPool, IPool destPool)
        {
            FIEChangeReport report = new FIEChangeReport(ev);
            report.LogMoveFencer(c, srcPool.PoolNum, destPool.PoolNum);
            if (!UIUtil.ShowFIEChangeReportForm(report))
                return false;
            ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            return true;
        }

        public void ShowNoSlotsForAdditionalFencers()
        {
            UIUtil.ShowError(Strings.PoolControl_NoSLots, "AddFencers");
        }

        public void ShowMustFixPoolsBeforeAdd()
        {
            UIUtil.ShowError(Strings.PoolControl_FixInvalidBeforeAdd, "AddFencers");
        }

        public void ShowTemporaryResults(FencingEvent ev, IEnumerable<TemporaryPoolResult> results)
        {
            using (var dlg = new TempPoolResultsForm(ev, results))
                dlg.ShowDialog();
        }

        /// <summary>
        /// Cancel returns (null, false); otherwise the clear-barrage flag is the inverse of the
        /// dialog's Barrage choice.
        /// </summary>
        public (int? newNum, bool bClearBarrage) GetNumToPromote(int numComps, int curNumToPromote, bool bBarrage, bool bAllowBarrage)
        {
            using (var dlg = new ChangePromotionForm(numComps, curNumToPromote, bBarrage, bAllowBarrage))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (null, false);
                return (dlg.NumToPromote, !dlg.Barrage);
            }
        }

        public void ShowABCIndividualResults(FencingEvent ev, List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults)
        {
            using (var dlg = new ABCIndividualResultsForm(ev, aResults, bResults, cResults))
                dlg.ShowDialog();
        }

        public void ShowPromotionChangedAssignedStripsWarning(int oldNum, int newNum)
        {
            UIUtil.ShowWarning(string.Format(Strings.PoolControl_PromotionChangedAssignedStripsWarning, oldNum, newNum));
        }

        public bool EditCards(PoolData pd)
        {
            using (var dlg = new PenaltyCardsForm(null, pd, null, null))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        #endregion

        #region IAssignNextRoundRefStripsView Members

        public (int numCompetitors, EliminationType eType) GetNumCompetitorsToPreAssignStrips(int numToPromote, int numRoundByes, int numCompetitors, int numByes, EliminationType eType)
        {
            using (var dlg = new InitialPreAssignStripsForm())
            {
                // Cancel returns 0 competitors and the elimination type it was given.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (0, eType);
                return (dlg.NumWillFence, dlg.ElimType);
            }
        }

        /// <summary>
        /// Only a registration round asks this; a pool round takes its next round from the format.
        /// </summary>
        public (int numCompetitors, EliminationType eType, bool fenceOff) GetRegRoundPreAssignStripsInfo()
        {
            using (var dlg = new InitialPreAssignStripsForm())
            {
                // Cancel returns 0 competitors, single elimination and no fence-off.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (0, EliminationType.SingleElim, false);
                return (dlg.NumWillFence, dlg.ElimType, dlg.FenceOff);
            }
        }

        public bool ShowPreAssignStrips(FencingEvent ev, List<IEliminationTree> elimTrees, bool bUseFIERules, EliminationType eType, out bool bClear)
        {
            using (var dlg = new PreAssignStripsForm(ev, elimTrees, bUseFIERules, eType))
            {
                bool bOk = dlg.ShowDialog() == DialogResult.OK;
                // ClearAssignments is read even when the dialog is cancelled, so bClear is set on
                // every path.
                bClear = dlg.ClearAssignments;
                return bOk;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip;
        private ToolStripDropDownButton mnuPool;
        private ToolStripDropDownButton mnuCompetitors;
        private ToolStripDropDownButton mnuReferees;
        private ToolStripDropDownButton mnuPrint;
        private ToolStripDropDownButton mnuTools;
        private ToolStripComboBox cbFind;
        /// <summary>
        /// setupItems are shown only in setup mode and scoreItems only outside it; items in neither
        /// list are always visible.
        /// </summary>
        private List<ToolStripItem> setupItems = new List<ToolStripItem>();
        private List<ToolStripItem> scoreItems = new List<ToolStripItem>();
        private FlowLayoutPanel layoutPanel;
        private Panel poolPanel;
        private Panel poolListPanel;
        private PoolListBox lbPools;
        private TextBox txtStrip;
        private CheckBox chkTime;
        private DateTimePicker dtpTime;
        private CheckBox chkVerified;
        private CheckBox chkPrinted;
        private PoolGrid poolGrid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tag is the command name sent to OnControlCommand and also forms the item name, e.g.
        /// "AssignRefs" becomes "mnuAssignRefs".
        /// </summary>
        private ToolStripItem AddItem(ToolStripDropDownButton menu, string text, string tag, List<ToolStripItem> group = null)
        {
            var item = new ToolStripMenuItem(text) { Tag = tag, Name = "mnu" + tag };
            item.Click += new EventHandler(OnControlCommand);
            menu.DropDownItems.Add(item);
            if (group != null)
                group.Add(item);
            return item;
        }

        /// <summary>
        /// The find box, the pool list and each pool field raise commands through OnControlCommand
        /// on change, so UpdateRound fills them with m_bUpdating set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            mnuPool = new ToolStripDropDownButton(Strings.General_Pool);
            mnuCompetitors = new ToolStripDropDownButton(Strings.EventControl_CompetitorsButton);
            mnuReferees = new ToolStripDropDownButton(Strings.General_Referees);
            mnuPrint = new ToolStripDropDownButton(Strings.Button_Print);
            mnuTools = new ToolStripDropDownButton("Tools");
            cbFind = new ToolStripComboBox { Tag = "FindCompetitor", DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            cbFind.SelectedIndexChanged += new EventHandler(OnControlCommand);

            var butComplete = new ToolStripButton(Strings.PoolControl_CompletePoolSetup) { Tag = "CompleteSetup", BackColor = System.Drawing.Color.LightGreen };
            butComplete.Click += new EventHandler(OnControlCommand);
            setupItems.Add(butComplete);
            var butResults = new ToolStripButton(Strings.TempPoolResultsForm_Temporary_Pool_Results) { Tag = "ShowTemporaryResults" };
            butResults.Click += new EventHandler(OnControlCommand);
            scoreItems.Add(butResults);

            AddItem(mnuPool, Strings.PoolControl_LayoutLog, "ShowLayoutLog", setupItems);
            AddItem(mnuPool, Strings.PoolControl_PoolAssignments, "ViewPoolAssignments");
            AddItem(mnuPool, "Assign strips...", "AssignStrips");
            AddItem(mnuPool, "Bout order...", "ViewBoutOrder", scoreItems);
            AddItem(mnuPool, Strings.PoolControl_SetupTeamMatch, "SetupTeamMatch", scoreItems);
            AddItem(mnuPool, "Change promotion...", "ChangePromotion", scoreItems);
            AddItem(mnuPool, "Schedule DE bouts", "ScheduleDEBouts", scoreItems);
            AddItem(mnuPool, Strings.PoolControl_ClearScoresTitle, "ClearPoolScores", scoreItems);
            AddItem(mnuCompetitors, Strings.PoolControl_AddLatecomerTitle, "AddLatecomer", scoreItems);
            AddItem(mnuCompetitors, "Add fencers to fill pools...", "AddFencersToFillPools", setupItems);
            AddItem(mnuCompetitors, "Withdraw...", "WithdrawCompetitor", scoreItems);
            AddItem(mnuCompetitors, "Undo withdrawal...", "UnwithdrawCompetitor", scoreItems);
            AddItem(mnuCompetitors, "Reorder in pool...", "ReorderCompetitors", scoreItems);
            AddItem(mnuCompetitors, Strings.PoolControl_MoveCompetitors, "MoveCompetitorsBetweenPools", scoreItems);
            AddItem(mnuCompetitors, "Clear found competitor", "ClearFoundCompetitor");
            AddItem(mnuReferees, "Assign referees...", "AssignRefs");
            AddItem(mnuReferees, Strings.PoolControl_ClearReferees, "ClearRefs");
            AddItem(mnuReferees, Strings.AssignPoolRefsForm_Referee_Pool_Assignments, "ViewRefPoolAssignments");
            AddItem(mnuPrint, "Print pool...", "PrintSinglePool", scoreItems);
            AddItem(mnuPrint, "Print pools...", "PrintPools", scoreItems);
            AddItem(mnuPrint, Strings.PoolBoutTicketPrintDocument_PoolBoutTicketPrintDocument_Pool_Bout_Tickets, "PrintBoutTickets", scoreItems);
            AddItem(mnuPrint, Strings.PoolControl_Print_Bout_Labels, "PrintPoolLabels", scoreItems);
            AddItem(mnuPrint, "Layout summary", "PrintLayoutSummary");
            AddItem(mnuPrint, Strings.PoolSummaryPrintDoc_Results_of_the_Pools, "PrintScoreSummary", scoreItems);
            AddItem(mnuPrint, "C73P", "C73PReport", scoreItems);
            AddItem(mnuTools, Strings.PoolControl_RandomScoresTitle, "FillWithRandomScores", scoreItems);
            AddItem(mnuTools, Strings.PoolControl_RandomScoresTitle + " (all pools)", "FillBulkWithRandomScores", scoreItems);
            AddItem(mnuTools, Strings.PoolControl_Individual_Results, "ABCIndividualResults", scoreItems);
            AddItem(mnuTools, Strings.PoolControl_Export_Pool_to_VSM, "ExportToVSM", scoreItems);
            AddItem(mnuTools, Strings.PoolControl_Import_Pool_Scores_from_VSM, "ImportFromVSM", scoreItems);
            AddItem(mnuTools, "Send pool standings", "SendDTPoolStandings", scoreItems);
            toolStrip.Items.AddRange(new ToolStripItem[] { butComplete, butResults, mnuPool, mnuCompetitors, mnuReferees, mnuPrint, mnuTools,
                new ToolStripLabel(Strings.Button_Search), cbFind });

            layoutPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Name = "layoutPanel" };

            lbPools = new PoolListBox { Dock = DockStyle.Fill, Tag = "ChangePool", IntegralHeight = false };
            lbPools.SelectedIndexChanged += new EventHandler(OnControlCommand);
            var lblStrip = new Label { Text = Strings.General_Strip, Dock = DockStyle.Bottom, Height = 18 };
            txtStrip = new TextBox { Dock = DockStyle.Bottom, Tag = "SetStripNum", Name = "txtStrip" };
            txtStrip.Leave += new EventHandler(OnControlCommand);
            txtStrip.KeyDown += new KeyEventHandler(txtStrip_KeyDown);
            chkTime = new CheckBox { Text = Strings.General_Time, Dock = DockStyle.Bottom, Tag = "SetSchedTime" };
            chkTime.CheckedChanged += new EventHandler(OnControlCommand);
            dtpTime = new DateTimePicker { Dock = DockStyle.Bottom, Format = DateTimePickerFormat.Time, ShowUpDown = true, Tag = "SetSchedTime" };
            dtpTime.ValueChanged += new EventHandler(OnControlCommand);
            chkVerified = new CheckBox { Text = "Scores verified", Dock = DockStyle.Bottom, Tag = "SetScoresVerified" };
            chkVerified.CheckedChanged += new EventHandler(OnControlCommand);
            chkPrinted = new CheckBox { Text = "Printed", Dock = DockStyle.Bottom, Tag = "SetPoolPrinted" };
            chkPrinted.CheckedChanged += new EventHandler(OnControlCommand);
            poolListPanel = new Panel { Dock = DockStyle.Left, Width = 170, Padding = new Padding(3) };
            poolListPanel.Controls.AddRange(new Control[] { lbPools, lblStrip, txtStrip, chkTime, dtpTime, chkVerified, chkPrinted });

            poolGrid = new PoolGrid { Dock = DockStyle.Fill, Name = "poolGrid" };
            poolPanel = new Panel { Dock = DockStyle.Fill, Name = "poolPanel" };
            poolPanel.Controls.Add(poolGrid);
            poolPanel.Controls.Add(poolListPanel);

            SuspendLayout();
            Controls.Add(poolPanel);
            Controls.Add(layoutPanel);
            Controls.Add(toolStrip);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "PoolControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
