/*
 * A WinForms control that shows one fencing event: a header with the event's name, one tab per
 * round, and a panel of buttons whose visibility and enabled state follow the event's progress.
 * Button clicks go through OnControlCommand to a CommandMap keyed by each button's Tag. The map
 * calls the matching EventPresenter command, and the presenter is given this control as its
 * IEventView. Clicks are ignored until UpdateView has run once (m_bFirstUpdate). UpdateRoundTabs
 * and the tab-selection handler share m_bReorderingTabs so that tab changes made while rebuilding
 * don't start another refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    class EventControl : UserControl, IEventView
    {
        /// <summary>
        /// Presenter built with this control as its view; it supplies the event ID and the command
        /// handlers registered in InitCommandMap.
        /// </summary>
        EventPresenter m_pres;
        /// <summary>
        /// Host window, used to report database errors, close this event's tab and save after a
        /// round finishes.
        /// </summary>
        IMainView m_mainView;

        /// <summary>
        /// Built from the parent window's map and passed to every round tab this control creates.
        /// </summary>
        CommandMap m_commandMap;
        /// <summary>
        /// True until the first UpdateView finishes; while true, OnControlCommand drops clicks, so
        /// buttons can't act before their states have been set.
        /// </summary>
        bool m_bFirstUpdate = true;

        /// <summary>
        /// Set while UpdateRoundTabs inserts, removes or reselects tabs, so the
        /// SelectedIndexChanged handler doesn't invoke UpdateEventView in the middle of the
        /// rebuild.
        /// </summary>
        bool m_bReorderingTabs;

        #region Construction
        /// <summary>
        /// Constructor used for design-time.
        /// </summary>
        public EventControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor. The command map must exist before InitCommandMap runs, and
        /// InitCommandMap needs the presenter, so these steps must stay in this order.
        /// </summary>
        public EventControl(long eventID, IMainView mainView, MainWindowPresenter mwPres, CommandMap parentMap)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            m_mainView = mainView;
            m_commandMap = new CommandMap(parentMap);
            m_pres = new EventPresenter(eventID, this, mwPres);
            InitCommandMap(m_pres);
        }

        /// <summary>
        /// Each name must equal the Tag of the button that triggers it in InitializeComponent; for
        /// example, butStartRound has Tag "StartNextRound", which maps to StartRoundCommand.
        /// "UpdateEventView" has no button and is only invoked by name.
        /// </summary>
        void InitCommandMap(EventPresenter pres)
        {
            // NOTE: On some versions of .NET, anonymous delegates cause the .NET framework to crash.
            // Use direct method calls rather than anonymous delegates.

            m_commandMap.Register("UpdateEventView", pres.UpdateEventViewCommand);
            m_commandMap.Register("ShowCompList", pres.ShowCompetitorListCommand);
            m_commandMap.Register("ViewSeeding", pres.ViewSeedingCommand);
            m_commandMap.Register("StartEvent", pres.StartEventCommand);
            m_commandMap.Register("StartNextRound", pres.StartRoundCommand);
            m_commandMap.Register("FinishEvent", pres.FinishEventCommand);
            m_commandMap.Register("UnfinishEvent", pres.UnfinishEventCommand);
            m_commandMap.Register("AbortRound", pres.AbortRoundCommand);
            m_commandMap.Register("ViewEventFormat", pres.ViewEventFormatCommand);
            m_commandMap.Register("ViewTimeMarks", pres.ViewTimeMarksCommand);
            m_commandMap.Register("ViewEventNotes", pres.ViewEventNotesCommand);
            m_commandMap.Register("ViewRoundRefs", pres.ViewRoundRefsCommand);
            m_commandMap.Register("EditEventName", pres.EditEventNameCommand);
            m_commandMap.Register("CreateContinuation", pres.CreateConuationEventCommand);
        }

        /// <summary>
        /// Shared Click handler for every button. It passes the clicked control to the map, which
        /// resolves the command from that control.
        /// </summary>
        void OnControlCommand(object sender, EventArgs e)
        {
            if (!m_bFirstUpdate)
				m_commandMap.ProcessControlEvent(sender);
        }
        #endregion

        #region IEventView implementation

        public long EventID { get { return m_pres.EventID; } }

        /// <summary>
        /// Tabs are rebuilt before the buttons are set, because several button states read
        /// tabControlRounds.SelectedIndex and TabCount, and the rebuild can change both.
        /// </summary>
        public void UpdateView(IUnitOfWork uow, FencingEvent ev)
        {
			UpdateRoundTabs(uow, ev);

            string evName = EventNameBuilder.Build(ev);
            string tmName = "";
            // Team types not listed here leave tmName empty, so the name gets no suffix.
            switch (ev.TeamType)
			{
			case TeamType.Relay:
				tmName = Properties.Strings.NewEventForm__45_touch_relay;
				break;
			case TeamType.MixedGender:
				tmName = Properties.Strings.NewEventForm_Mixed_gender;
				break;
			case TeamType.DiscreteBout:
				tmName = Properties.Strings.NewEventForm_Best5of9;
				break;
			case TeamType.VetWorlds:
				tmName = Properties.Strings.NewEventForm_Vet_Worlds;
				break;
			case TeamType.ParaRelay:
				tmName = Properties.Strings.NewEventForm_Parafencing_AAB_Relay;
				break;
			case TeamType.ParaMixed:
				tmName = Properties.Strings.NewEventForm_Parafencing_Mixed_Gender;
				break;
            case TeamType.ABC:
                tmName = Properties.Strings.NewEventForm_CBA_format;
                break;
            case TeamType.SixWeapon:
                tmName = Properties.Strings.NewEventForm__3_weapon_mixed_gender;
                break;
			}
			if (!string.IsNullOrEmpty (tmName))
			{
				// For example, an event named "Open Foil" of relay type becomes "Open Foil (" +
				// relay text + ")".
				evName = string.Format ("{0} ({1})", evName, tmName);
			}
            if (evName.Contains("&"))
            {
                // & is an underbar control character for label text. We need to replace & with && to allow it and ensure it
                // isn't used as the underbar control character.
                evName = evName.Replace(@"&", @"&&");
            }

            string evClass = ev.EventClassification;
            string fullName;
            if (string.IsNullOrEmpty(evClass))
                fullName = evName;
            else
                fullName = string.Format(Properties.Strings.EventControl__0_____1__Event, evName, evClass);

            // A finish time is appended only when the event is finished and a time was recorded; a
            // finished event with no time shows just the name.
            if(ev.IsFinished)
            {
                if(ev.FinishTime.HasValue)
                    fullName += " - " + string.Format(Properties.Strings.EventControl_FinishedAt, ev.FinishTime.Value.ToShortTimeString());
            }
            lblEventName.Text = fullName;

            // The format button is enabled only when the event has a format ID and is not of the
            // ABC team type.
            bool bFormatApplicable = !string.IsNullOrEmpty(ev.FormatID) && ev.TeamType != TeamType.ABC;

            // Nothing in this control sets this button visible again, so once hidden it stays
            // hidden.
            // A continuation event seeds from the custom point list its creation made.
            if( ev.SeedStrategy.PrimaryPointList != null && ev.SeedStrategy.PrimaryPointList.Name.StartsWith("Custom Seeding Points", StringComparison.Ordinal) )
            {
                // Event can't be continued if it's already a continuation event.
                butCreateContinuationEvent.Visible = false;
            }

            // Three states follow: not started, finished, and started but not finished. Each one
            // sets the same group of buttons.
            if(!EventPresenter.IsEventStarted(ev))
            {
                // Event not started yet
                butStartEvent.Visible = true;
                butFinishEvent.Visible = false;
                butUnfinishEvent.Visible = false;
                butStartRound.Visible = false;
                butAbortRound.Visible = true;
                butAbortRound.Enabled = false;
                butRoundRefs.Enabled = true;

                butEventFormat.Enabled = false;
                butCreateContinuationEvent.Enabled = false;
            }
            else if(EventPresenter.IsEventFinished(ev))
            {
                // Event finished
                butStartEvent.Visible = false;
                butFinishEvent.Visible = false;
                butUnfinishEvent.Visible = true;
                // Unfinishing is allowed only while the last tab is selected; with 4 tabs that
                // means SelectedIndex 3.
                butUnfinishEvent.Enabled = (this.tabControlRounds.SelectedIndex == tabControlRounds.TabCount - 1);
                // Disabled on the first tab (index 0), and also when no tab is selected (-1).
                butRoundRefs.Enabled = (this.tabControlRounds.SelectedIndex > 0);
                butStartRound.Visible = true;
                butStartRound.Enabled = false;
                butStartRound.BackColor = System.Drawing.SystemColors.Control;
                butAbortRound.Visible = false;
                butEventFormat.Enabled = bFormatApplicable;
            }
            else
            {
                // Event started, but not finished
                butEventFormat.Enabled = bFormatApplicable;
                butStartEvent.Visible = false;
                butUnfinishEvent.Visible = false;
                butRoundRefs.Enabled = (this.tabControlRounds.SelectedIndex > 0);
                butCreateContinuationEvent.Enabled = true;

                Button activeLeftButton;
                // Finish and start-round share the left slot. Only one is visible, and
                // activeLeftButton is whichever one is shown.
                if(ev.CanEventBeFinished)
                {
                    // Event is done the last round
                    butFinishEvent.Visible = true;
                    butStartRound.Visible = false;
                    activeLeftButton = butFinishEvent;
                }
                else
                {
                    // Still in middle of event
                    butFinishEvent.Visible = false;
                    butStartRound.Visible = true;
                    activeLeftButton = butStartRound;
                }

                if( (ev.CurrentRound.Finished || ev.CurrentRound.CanBeFinished) &&
                    (this.tabControlRounds.SelectedIndex == tabControlRounds.TabCount - 1) )
                {
                    // Current round is finished or can be finished and we're on the last tab. Highlight the
                    // finish or start round button.
                    activeLeftButton.Enabled = true;
                    activeLeftButton.BackColor = System.Drawing.Color.LightGreen;
                    activeLeftButton.FlatStyle = FlatStyle.Standard;
                }
                else
                {
                    activeLeftButton.Enabled = false;
                    activeLeftButton.BackColor = System.Drawing.SystemColors.Control;
                    activeLeftButton.FlatStyle = FlatStyle.System;
                }

                butAbortRound.Visible = true;
                // Like unfinish, aborting needs the last tab selected, so the round being aborted
                // is the one on screen.
                butAbortRound.Enabled = tabControlRounds.SelectedIndex == tabControlRounds.TabCount - 1;
            }

            // Cleared only after all button states are set; from here on, clicks reach the command
            // map.
            this.m_bFirstUpdate = false;

            // Runs last so it overrides every enabled state set above. The competitors and seeding
            // buttons are not in this list and stay usable.
            if( AppInitializer.CheckInMode )
            {
                // Disable all buttons from changing the state of events and rounds if in Check-in mode.
                butAbortRound.Enabled = false;
                butEventNotes.Enabled = false;
                butFinishEvent.Enabled = false;
                butMarkTime.Enabled = false;
                butRoundRefs.Enabled = false;
                butStartEvent.Enabled = false;
                butStartRound.Enabled = false;
                butUnfinishEvent.Enabled = false;
                butEventFormat.Enabled = false;
                butEditEventName.Enabled = false;
                butCreateContinuationEvent.Enabled = false;
            }
        }

        /// <summary>
        /// Passes the error to the host window.
        /// </summary>
        public void ShowDatabaseException(FTDatabaseException ex)
        {
            this.m_mainView.ShowDatabaseException(ex);
        }

        /// <summary>
        ///  Update the list of round tabs, creating/deleting tabs as needed
        /// </summary>
        void UpdateRoundTabs(IUnitOfWork uow, FencingEvent ev)
        {
            // Stays set while tabs are inserted, removed or reselected below.
            m_bReorderingTabs = true;
            // Remembered so the selection can be kept within range after trailing tabs are
            // removed; inserting a tab replaces it with the new index.
            int tabSelIndex = tabControlRounds.SelectedIndex;

            // Matches tab i to round i by ID. Example: tabs for rounds [10,11,12] and rounds
            // [10,13]. At i=1, tab 11 is removed and a tab for 13 is inserted at 1 and selected.
            // The removal loop then drops tab 12 because TabCount 3 exceeds 2.
            for (int i = 0; i < ev.Rounds.Count(); i++)
            {
                // A missing round ends the update early: later tabs are left as they are and the
                // visible tab is not refreshed.
                Round r = ev.Rounds.ElementAtOrDefault(i);
                if (r == null)
                {
                    m_bReorderingTabs = false;
                    return;
                }

                bool bAdd = false;
                if (tabControlRounds.TabPages.Count <= i)
                {
                    // No tab - need to add one.
                    bAdd = true;
                }
                else
                {
                    RoundTabPage tab = (RoundTabPage)tabControlRounds.TabPages[i];
                    if (tab.RoundID != r.ID)
                    { // Round IDs don't match - delete and recreate tab.
                        tabControlRounds.TabPages.Remove(tab);
                        bAdd = true;
                    }
                }
                if (bAdd)
                { // Add tab.
                    // Create appropriate tab based on round type
                    TabPage newTab = CreateRoundTab(r);
    
                    try
                    {
                        tabControlRounds.TabPages.Insert(i, newTab);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // This seems to happen on some machines when the database crashes out from underneath us.
                        // Close the application.
                        UIUtil.ShowError(Properties.Strings.ErrorCodeStrings_Connection_to_the_database_was_lost_, "EventTab");
                        Application.Exit();
                        return;
                    }
                    // Each new tab is selected, so after the loop the last newly added round is
                    // the one showing.
                    tabControlRounds.SelectedTab = newTab;
                    tabSelIndex = i;
                }

                // Set name on tab
                if(i < tabControlRounds.TabPages.Count)
                    tabControlRounds.TabPages[i].Text = RoundNameBuilder.Build(r);
            }

            // Remove any remaining tabs
            int numTabsToRemove = ev.Rounds.Count();
            // Tabs are removed from the end until the count equals the number of rounds.
            while( tabControlRounds.TabCount > numTabsToRemove )
            {
                try
                {
                    tabControlRounds.TabPages.RemoveAt(tabControlRounds.TabCount - 1);
                }
                catch
                {
                    // This can happen if the database fails out from underneath us.
                    this.m_mainView.CloseTab(this.m_pres.EventID);
                    return;
                }
            }

            // Keeps the selection in range. Example: tab 3 was selected and only 2 tabs remain, so
            // tab 1 is selected.
            if (tabSelIndex > tabControlRounds.TabCount - 1)
            {
                tabControlRounds.SelectedIndex = tabControlRounds.TabCount - 1;
            }
            m_bReorderingTabs = false;

            // Only the selected tab is told to refresh; other tabs refresh when they are selected.
            UpdateVisibleTab(uow, ev);
        }

        public void ShowPoolRoundTab(long roundID, int poolNum)
        {
            // Shows the Pool round tab for a given round. If poolNum is nonzero show the given pool.

            foreach (RoundTabPage tab in tabControlRounds.TabPages)
            {
                if( tab.RoundID == roundID )
                {
                    tabControlRounds.SelectedTab = tab;
                    PoolRoundTabPage pt = tab as PoolRoundTabPage;
                    // A pool number of 0, or a tab that isn't a pool tab, only selects the tab.
                    if(pt != null && poolNum != 0)
                    {
                        pt.ShowPool(poolNum);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the tab page class from the round type, passing each one the presenter, command
        /// map and host window.
        /// </summary>
        TabPage CreateRoundTab(Round r)
        {
            switch (r.RoundType)
            {
            case RoundType.Registration:
                return new RegRoundTabPage(r.ID, m_pres, m_commandMap, m_mainView);
            case RoundType.Pool:
                return new PoolRoundTabPage(r.ID, m_pres, m_commandMap, m_mainView);
            case RoundType.Elimination:
                return new ElimRoundTabPage(r.ID, m_pres, m_commandMap, m_mainView);
            case RoundType.Results:
                return new ResultsRoundTabPage(r.ID, m_pres, m_commandMap, m_mainView);
            default:
                throw new ArgumentException("Invalid round", "r");
            }
        }

        /// <summary>
        /// Returns without action when no tab is selected or the selected tab's round is no longer
        /// in the event. SingleOrDefault throws if two rounds share the ID.
        /// </summary>
        void UpdateVisibleTab(IUnitOfWork uow, FencingEvent ev)
        {
            RoundTabPage curPage = (RoundTabPage)tabControlRounds.SelectedTab;
            if (curPage == null)
                return;

            Round r = ev.Rounds.SingleOrDefault(_r => _r.ID == curPage.RoundID);
            if (r == null) // Must have been aborted
                return;

            curPage.UpdateRound(uow, r);
        }

        /// <summary>
        /// A tab switch by the user refreshes the whole view through the command map, so button
        /// states match the new tab.
        /// </summary>
        private void tabControlRounds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!m_bReorderingTabs)
                m_commandMap.InvokeCommand("UpdateEventView");
        }

        /// <summary>
        /// The event view is refreshed after the dialog closes.
        /// </summary>
        public void ShowCompetitorList(IUnitOfWork uow, long tournID, long eventID)
        {
            var dlg = new CompetitorListForm(uow, tournID, eventID);
            using(dlg)
                dlg.ShowDialog();

            m_commandMap.InvokeCommand("UpdateEventView");
        }

        public void ShowInitialSeeding(IUnitOfWork uow, FencingEvent ev)
        {
            var dlg = new InitialSeedingForm(uow, false, ev);
            using(dlg)
                dlg.ShowDialog();
        }

        /// <summary>
        /// Returns the tab index, which matches the round's position in ev.Rounds after
        /// UpdateRoundTabs, or -1 when no tab is selected.
        /// </summary>
        public int GetSelectedRoundNum()
        {
            return tabControlRounds.SelectedIndex;
        }

        public void ShowRoundSeeding(Round round, IEnumerable<PoolResult> poolResults)
        {
            var dlg = new SeedOrderReportForm(poolResults, round, false);
            using(dlg)
                dlg.ShowDialog();
        }

        /// <summary>
        /// Returns false if the user declines the prompt. Under FIE rules it also returns false if
        /// the change report form is rejected; an accepted report is recorded on the event before
        /// it returns true.
        /// </summary>
        public bool ConfirmUnfinishEvent(FencingEvent ev)
        {
            if(!UIUtil.ShowYesNoPrompt(Properties.Strings.EventControl_ConfirmUnfinish, Properties.Strings.EventControl_UnfinishEvent, true))
                return false;

            if(ev.Authority.UseFIERules)
            {
                FIEChangeReport report = new FIEChangeReport(ev);
                report.LogUnfinishEvent(ev);

                if(!UIUtil.ShowFIEChangeReportForm(report))
                    return false;

                ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            }

            return true;
        }

        /// <summary>
        /// Returns false if the dialog isn't closed with OK. Under FIE rules the report logs the
        /// current round, and it is recorded on the event only if the report form is accepted.
        /// </summary>
        public bool ConfirmAbortRound(FencingEvent ev)
        {
            var dlg = new AbortRoundForm();
            using(dlg)
            {
                if(dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
            }

            if(ev.Authority.UseFIERules)
            {
                FIEChangeReport report = new FIEChangeReport(ev);
                report.LogAbortRound(ev.CurrentRound);

                if(!UIUtil.ShowFIEChangeReportForm(report))
                    return false;

                ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            }

            return true;
        }

        /// <summary>
        /// Like the competitor list, the event view is refreshed after the referee dialog closes.
        /// </summary>
        public void ShowRoundRefs(IUnitOfWork uow, Round r)
        {
            var dlg = new RoundRefereesForm(uow, r);
            using(dlg)
                dlg.ShowDialog();

            m_commandMap.InvokeCommand("UpdateEventView");
        }

        public void ShowTimeMarks(FencingEvent ev)
        {
            var dlg = new TimeMarkForm(ev);
            using(dlg)
                dlg.ShowDialog();
        }

        public void ShowEventFormat(FencingEvent ev, IEnumerable<RoundFormat> roundFormats)
        {
            var dlg = new ViewEventFormatForm(ev, roundFormats);
            using(dlg)
                dlg.ShowDialog();
        }

        public void ShowEventNotes(FencingEvent ev)
        {
            var dlg = new EventNotesForm(ev);
            using(dlg)
                dlg.ShowDialog();
        }

        public void EditEventName(FencingEvent ev)
        {
            var dlg = new EventNameForm(ev);
            using(dlg)
                dlg.ShowDialog();
        }

        /// <summary>
        /// When the dialog is cancelled, both the return value and selAge are null, so callers must
        /// check for null before using either.
        /// </summary>
        public System.Collections.Generic.List<Tuple<Competitor, Seed>> SelectContinuationEventCompetitors(FencingEvent ev, 
            IEnumerable<AgeLimit> ages, System.Collections.Generic.List<Tuple<Competitor, Seed>> active,
            System.Collections.Generic.List<Tuple<Competitor, Seed>> elim, out AgeLimit selAge)
        {
            ContinuingEventForm dlg = new ContinuingEventForm(ev, active, elim, ages, false);
            using(dlg)
            {
                if(dlg.ShowDialog() != DialogResult.OK)
                {
                    selAge = null;
                    return null;
                }

                selAge = dlg.SelectedAge;
                return dlg.SelectedCompetitors;
            }
        }

        /// <summary>
        /// Time-mark text fills a localized format string with the event's name.
        /// </summary>
        public string GetFinishEventTimeMark(FencingEvent ev)
        {
            return string.Format(Properties.Strings.TimeMark_FinishedEvent, EventNameBuilder.Build(ev));
        }

        public string GetUnfinishEventTimeMark(FencingEvent ev)
        {
            return string.Format(Properties.Strings.TimeMark_UnfinishedEvent, EventNameBuilder.Build(ev));
        }

        /// <summary>
        /// Time-mark text fills a localized format string with the round's name.
        /// </summary>
        public string GetStartRoundTimeMark(Round r)
        {
            return string.Format(Properties.Strings.TimeMark_StartedRound, RoundNameBuilder.Build(r));
        }

        public string GetAbortRoundTimeMark(Round r)
        {
            return string.Format(Properties.Strings.TimeMark_AbortedRound, RoundNameBuilder.Build(r));
        }

        /// <summary>
        /// Returns a new responder bound to the given unit of work on each call.
        /// </summary>
        public IChangeRoundResponder GetFinishRoundResponder(IUnitOfWork uow)
        {
            return new ChangeRoundResponder(uow);
        }

        /// <summary>
        /// Passes the save request to the host window.
        /// </summary>
        public void SaveAfterRoundFinished()
        {
            this.m_mainView.SaveAfterRoundFinished();
        }

        /// <summary>
        /// Returns the user's yes/no answer; the last argument differs from the unfinish
        /// confirmation prompt.
        /// </summary>
        public bool ShowLiveResultsReminder()
        {
            return UIUtil.ShowYesNoPrompt(Properties.Strings.EventControl_LiveResultsReminder, Properties.Strings.LiveResultsConfigForm_LiveResults, false);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-managed child controls. Each button's Tag must match a name registered in
        /// InitCommandMap.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private System.Windows.Forms.Button butMarkTime;
        private System.Windows.Forms.Button butAbortRound;
        private System.Windows.Forms.Button butCompetitors;
        private System.Windows.Forms.Button butViewSeeding;
        private System.Windows.Forms.Button butEventNotes;
        private System.Windows.Forms.Button butStartRound;
        private System.Windows.Forms.TabControl tabControlRounds;
        private System.Windows.Forms.Button butStartEvent;
        private System.Windows.Forms.Button butUnfinishEvent;
        private System.Windows.Forms.Button butFinishEvent;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripLabel lblEventName;
        private System.Windows.Forms.Button butRoundRefs;
        private System.Windows.Forms.Button butEventFormat;
        private System.Windows.Forms.ToolStripButton butEditEventName;
        private System.Windows.Forms.Button butCreateContinuationEvent;

        /// <summary>
        /// Frees designer components and then the base control; the child dialogs here are disposed
        /// by their own using blocks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Every command button gets a Tag and the shared OnControlCommand Click
        /// handler, and the tab control gets the selection handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventControl));
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.butCreateContinuationEvent = new System.Windows.Forms.Button();
            this.butEventFormat = new System.Windows.Forms.Button();
            this.butRoundRefs = new System.Windows.Forms.Button();
            this.butUnfinishEvent = new System.Windows.Forms.Button();
            this.butMarkTime = new System.Windows.Forms.Button();
            this.butAbortRound = new System.Windows.Forms.Button();
            this.butCompetitors = new System.Windows.Forms.Button();
            this.butViewSeeding = new System.Windows.Forms.Button();
            this.butEventNotes = new System.Windows.Forms.Button();
            this.butFinishEvent = new System.Windows.Forms.Button();
            this.butStartEvent = new System.Windows.Forms.Button();
            this.butStartRound = new System.Windows.Forms.Button();
            this.tabControlRounds = new System.Windows.Forms.TabControl();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.lblEventName = new System.Windows.Forms.ToolStripLabel();
            this.butEditEventName = new System.Windows.Forms.ToolStripButton();
            this.buttonPanel.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.buttonPanel.Controls.Add(this.butStartRound);
            this.buttonPanel.Controls.Add(this.butStartEvent);
            this.buttonPanel.Controls.Add(this.butFinishEvent);
            this.buttonPanel.Controls.Add(this.butEventNotes);
            this.buttonPanel.Controls.Add(this.butViewSeeding);
            this.buttonPanel.Controls.Add(this.butCompetitors);
            this.buttonPanel.Controls.Add(this.butAbortRound);
            this.buttonPanel.Controls.Add(this.butMarkTime);
            this.buttonPanel.Controls.Add(this.butUnfinishEvent);
            this.buttonPanel.Controls.Add(this.butRoundRefs);
            this.buttonPanel.Controls.Add(this.butEventFormat);
            this.buttonPanel.Controls.Add(this.butCreateContinuationEvent);
            this.buttonPanel.Name = "buttonPanel";

            resources.ApplyResources(this.butCreateContinuationEvent, "butCreateContinuationEvent");
            this.butCreateContinuationEvent.Name = "butCreateContinuationEvent";
            this.butCreateContinuationEvent.Tag = "CreateContinuation";
            this.butCreateContinuationEvent.UseVisualStyleBackColor = true;
            this.butCreateContinuationEvent.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butEventFormat, "butEventFormat");
            this.butEventFormat.Image = Properties.Graphics.Format;
            this.butEventFormat.Name = "butEventFormat";
            this.butEventFormat.Tag = "ViewEventFormat";
            this.butEventFormat.UseVisualStyleBackColor = true;
            this.butEventFormat.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butRoundRefs, "butRoundRefs");
            this.butRoundRefs.Image = Properties.Graphics.Referee;
            this.butRoundRefs.Name = "butRoundRefs";
            this.butRoundRefs.Tag = "ViewRoundRefs";
            this.butRoundRefs.UseVisualStyleBackColor = true;
            this.butRoundRefs.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butUnfinishEvent, "butUnfinishEvent");
            this.butUnfinishEvent.BackColor = System.Drawing.SystemColors.Control;
            this.butUnfinishEvent.Name = "butUnfinishEvent";
            this.butUnfinishEvent.Tag = "UnfinishEvent";
            this.butUnfinishEvent.UseVisualStyleBackColor = true;
            this.butUnfinishEvent.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butMarkTime, "butMarkTime");
            this.butMarkTime.Image = Properties.Graphics.Clock;
            this.butMarkTime.Name = "butMarkTime";
            this.butMarkTime.Tag = "ViewTimeMarks";
            this.butMarkTime.Text = Properties.Strings.EventControl_MarkTimeButton;
            this.butMarkTime.UseVisualStyleBackColor = true;
            this.butMarkTime.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butAbortRound, "butAbortRound");
            this.butAbortRound.BackColor = System.Drawing.Color.LightSalmon;
            this.butAbortRound.Name = "butAbortRound";
            this.butAbortRound.Tag = "AbortRound";
            this.butAbortRound.Text = Properties.Strings.EventControl_AbortRoundButton;
            this.butAbortRound.UseVisualStyleBackColor = false;
            this.butAbortRound.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butCompetitors, "butCompetitors");
            this.butCompetitors.BackColor = System.Drawing.SystemColors.Control;
            this.butCompetitors.Image = Properties.Graphics.CompList;
            this.butCompetitors.Name = "butCompetitors";
            this.butCompetitors.Tag = "ShowCompList";
            this.butCompetitors.Text = Properties.Strings.EventControl_CompetitorsButton;
            this.butCompetitors.UseVisualStyleBackColor = true;
            this.butCompetitors.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butViewSeeding, "butViewSeeding");
            this.butViewSeeding.BackColor = System.Drawing.SystemColors.Control;
            this.butViewSeeding.Image = Properties.Graphics.Report;
            this.butViewSeeding.Name = "butViewSeeding";
            this.butViewSeeding.Tag = "ViewSeeding";
            this.butViewSeeding.Text = Properties.Strings.EventControl_SeedingButton;
            this.butViewSeeding.UseVisualStyleBackColor = true;
            this.butViewSeeding.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butEventNotes, "butEventNotes");
            this.butEventNotes.Image = Properties.Graphics.Notes;
            this.butEventNotes.Name = "butEventNotes";
            this.butEventNotes.Tag = "ViewEventNotes";
            this.butEventNotes.Text = Properties.Strings.EventControl_NotesButton;
            this.butEventNotes.UseVisualStyleBackColor = true;
            this.butEventNotes.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butFinishEvent, "butFinishEvent");
            this.butFinishEvent.BackColor = System.Drawing.Color.LightGreen;
            this.butFinishEvent.Name = "butFinishEvent";
            this.butFinishEvent.Tag = "FinishEvent";
            this.butFinishEvent.UseVisualStyleBackColor = false;
            this.butFinishEvent.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butStartEvent, "butStartEvent");
            this.butStartEvent.BackColor = System.Drawing.Color.LightGreen;
            this.butStartEvent.Name = "butStartEvent";
            this.butStartEvent.Tag = "StartEvent";
            this.butStartEvent.UseVisualStyleBackColor = false;
            this.butStartEvent.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.butStartRound, "butStartRound");
            this.butStartRound.BackColor = System.Drawing.SystemColors.Control;
            this.butStartRound.Name = "butStartRound";
            this.butStartRound.Tag = "StartNextRound";
            this.butStartRound.Text = Properties.Strings.EventControl_StartNextRoundButton;
            this.butStartRound.UseVisualStyleBackColor = false;
            this.butStartRound.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this.tabControlRounds, "tabControlRounds");
            this.tabControlRounds.Name = "tabControlRounds";
            this.tabControlRounds.SelectedIndex = 0;
            this.tabControlRounds.SelectedIndexChanged += new System.EventHandler(this.tabControlRounds_SelectedIndexChanged);

            resources.ApplyResources(this.toolStripTop, "toolStripTop");
            this.toolStripTop.BackColor = System.Drawing.Color.DarkBlue;
            this.toolStripTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.lblEventName,
                this.butEditEventName});
            this.toolStripTop.Name = "toolStripTop";

            resources.ApplyResources(this.lblEventName, "lblEventName");
            this.lblEventName.ForeColor = System.Drawing.Color.White;
            this.lblEventName.Name = "lblEventName";

            resources.ApplyResources(this.butEditEventName, "butEditEventName");
            this.butEditEventName.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.butEditEventName.BackColor = System.Drawing.SystemColors.Control;
            this.butEditEventName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butEditEventName.Name = "butEditEventName";
            this.butEditEventName.Tag = "EditEventName";
            this.butEditEventName.Click += new System.EventHandler(this.OnControlCommand);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.tabControlRounds);
            this.Controls.Add(this.toolStripTop);
            this.Controls.Add(this.buttonPanel);
            this.Name = "EventControl";
            this.buttonPanel.ResumeLayout(false);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
