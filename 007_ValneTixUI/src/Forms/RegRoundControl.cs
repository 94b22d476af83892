using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Registration round: the event's settings before it starts and the check-in tally. Each
    /// setting control carries the command Tag of the RegRoundPresenter command that stores it.
    /// </summary>
    class RegRoundControl : RoundControl, IRegRoundView
    {
        private RegRoundPresenter m_pres;
        private FencingEvent m_event;
        // Set while UpdateRound fills the controls, so the change events raise no commands.
        private bool m_bUpdating;

        public RegRoundControl(EventPresenter evPres, IMainView mainView, CommandMap parentMap)
            : base(parentMap, mainView)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            m_pres = new RegRoundPresenter(this, evPres);
            InitCommandMap(m_pres);

            cbGender.Items.AddRange(new object[] {
                new ItemInList<GenderMix>(GenderMix.Mixed, Strings.General_GenderMixMixed),
                new ItemInList<GenderMix>(GenderMix.Mens, Strings.General_GenderMixMens),
                new ItemInList<GenderMix>(GenderMix.Womens, Strings.General_GenderMixWomens) });
            foreach (UsfaEventLevel lvl in Enum.GetValues(typeof(UsfaEventLevel)))
                cbLevel.Items.Add(new ItemInList<UsfaEventLevel>(lvl, lvl.ToString()));
            cbWheelchair.Items.AddRange(new object[] {
                new ItemInList<WheelchairCategory>(WheelchairCategory.None, Strings.General_None),
                new ItemInList<WheelchairCategory>(WheelchairCategory.Combined, Strings.Wheelchair_Combined),
                new ItemInList<WheelchairCategory>(WheelchairCategory.A, Strings.Wheelchair_CategoryA),
                new ItemInList<WheelchairCategory>(WheelchairCategory.B, Strings.Wheelchair_CategoryB),
                new ItemInList<WheelchairCategory>(WheelchairCategory.C, Strings.Wheelchair_CategoryC) });
            cbRegion.Items.AddRange(ValneTix.Model.Core.Region.Regions);
            cbMatchOrder.Items.AddRange(new object[] {
                new ItemInList<bool?>(null, Strings.TeamMatchOrderForm_Undetermined),
                new ItemInList<bool?>(true, Strings.TeamMatchOrderForm_Men_first),
                new ItemInList<bool?>(false, Strings.TeamMatchOrderForm_Women_first) });

            checkInTimer.Tick += new EventHandler(checkInTimer_Tick);
        }

        void InitCommandMap(RegRoundPresenter pres)
        {
            m_commandMap.Register("SetUsfaEventLevel", pres.SetUsfaEventLevelCommand);
            m_commandMap.Register("SetEventAgeLimit", pres.SetEventAgeLimitCommand);
            m_commandMap.Register("SetEventGenderMix", pres.SetEventGenderMixCommand);
            m_commandMap.Register("SetWheelchair", pres.SetWheelchairCommand);
            m_commandMap.Register("SetEventDate", pres.SetEventDateCommand);
            m_commandMap.Register("SetEventDate2", pres.SetEventDate2Command);
            m_commandMap.Register("SetEventTime", pres.SetEventTimeCommand);
            m_commandMap.Register("SetEventTime2", pres.SetEventTime2Command);
            m_commandMap.Register("EnableDay2", pres.EnableDay2Command);
            m_commandMap.Register("SetPrelimSchedule", pres.SetPrelimScheduleCommand);
            m_commandMap.Register("ScheduleUpdate", pres.ScheduleUpdateCommand);
            m_commandMap.Register("SetEventFee", pres.SetEventFeeCommand);
            m_commandMap.Register("SetOperatorName", pres.SetOperatorNameCommand);
            m_commandMap.Register("SetAssignerName", pres.SetAssignerNameCommand);
            m_commandMap.Register("SetSeedStrategy", pres.SetSeedStrategyCommand);
            m_commandMap.Register("SetEventFormat", pres.SetEventFormatCommand);
            m_commandMap.Register("SetAutoFormat", pres.SetAutoFormatCommand);
            m_commandMap.Register("SetChampionship", pres.SetChampionshipCommand);
            m_commandMap.Register("PostStartCheckIn", pres.PostStartCheckInCommand);
            m_commandMap.Register("SetSanctioned", pres.SetSanctionedCommand);
            m_commandMap.Register("PriorDayCheckIn", pres.PriorDayCheckInCommand);
            m_commandMap.Register("PreAssignStrips", pres.PreAssignStripsCommand);
            m_commandMap.Register("SetQualRule", pres.SetQualRuleCommand);
            m_commandMap.Register("SetRegion", pres.SetRegionCommand);
            m_commandMap.Register("SetDivision", pres.SetDivisionCommand);
            m_commandMap.Register("SetPBlackRule", pres.SetPBlackRuleCommand);
            m_commandMap.Register("ReloadFIEComps", pres.ReloadFIECompsCommand);
            m_commandMap.Register("PrintAffilStats", pres.PrintAffilStatsCommand);
            m_commandMap.Register("SetMatchOrder", pres.SetMatchOrderCommand);
        }

        protected override void OnControlCommand(object sender, EventArgs e)
        {
            if (!m_bUpdating)
                base.OnControlCommand(sender, e);
        }

        /// <summary>
        /// A text box stores its value when it loses focus, or on Enter.
        /// </summary>
        private void txtSetting_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                OnControlCommand(sender, e);
        }

        private void checkInTimer_Tick(object sender, EventArgs e)
        {
            // The tally follows check-ins made elsewhere (other screens or stations) while the
            // event has not started.
            if (Visible && m_event != null && !m_event.IsStarted)
                m_pres.RefreshCheckInStatus();
        }

        private static void SelectItem<T>(ComboBox cb, T value)
        {
            cb.SelectedItem = cb.Items.Cast<object>().OfType<ItemInList<T>>()
                .FirstOrDefault(i => EqualityComparer<T>.Default.Equals(i.Value, value));
        }

        private static T GetItem<T>(ComboBox cb)
        {
            var item = cb.SelectedItem as ItemInList<T>;
            return item == null ? default(T) : item.Value;
        }

        #region IRegRoundView Members

        public override void UpdateRound(IUnitOfWork uow, Round r)
        {
            m_bUpdating = true;
            try
            {
                FencingEvent ev = r.ParentEvent;
                m_event = ev;
                bool bUsfa = ev.Authority.Abbreviation == "USFA";
                bool bStarted = ev.IsStarted;

                dtpDate.Value = ev.DateAndTime.Date;
                dtpTime.Value = ev.DateAndTime;
                chkDay2.Checked = ev.Day2DateAndTime.HasValue;
                dtpDate2.Enabled = dtpTime2.Enabled = ev.Day2DateAndTime.HasValue;
                if (ev.Day2DateAndTime.HasValue)
                {
                    dtpDate2.Value = ev.Day2DateAndTime.Value.Date;
                    dtpTime2.Value = ev.Day2DateAndTime.Value;
                }

                cbAgeLimit.Items.Clear();
                cbAgeLimit.Items.Add(new ItemInList<AgeLimit>(null, Strings.General_NoneParens));
                foreach (AgeLimit al in m_pres.GetAgeLimits(uow, ev.Authority))
                    cbAgeLimit.Items.Add(new ItemInList<AgeLimit>(al, al.Name));
                SelectItem(cbAgeLimit, ev.AgeLimit);
                SelectItem(cbGender, ev.GenderMix);
                SelectItem(cbLevel, ev.RatingLevel);
                cbLevel.Enabled = bUsfa;
                SelectItem(cbWheelchair, ev.Wheelchair);

                cbDivision.Items.Clear();
                cbDivision.Items.Add(new ItemInList<long>(0, Strings.General_NoneParens));
                foreach (Division d in m_pres.GetDivisionList(uow, ev.Authority.Abbreviation))
                    cbDivision.Items.Add(new ItemInList<long>(d.ID, d.Name));
                SelectItem(cbDivision, ev.Division == null ? 0L : ev.Division.ID);
                cbRegion.SelectedItem = ValneTix.Model.Core.Region.Regions.FirstOrDefault(reg => reg.Value == ev.Region);

                cbQualRule.Items.Clear();
                cbQualRule.Items.Add(new ItemInList<QualificationRule>(null, Strings.RegRoundControl_NotAQualifier));
                foreach (QualificationRule rule in QualificationRules.GetAllRules(ev.DateAndTime))
                    cbQualRule.Items.Add(new ItemInList<QualificationRule>(rule, rule.ToString()));
                SelectItem(cbQualRule, ev.IsQualifier ? QualificationRules.GetRule(ev.QualRuleID) : null);
                cbQualRule.Enabled = bUsfa && !bStarted;

                cbFormat.Items.Clear();
                foreach (EventTemplate et in EventTemplates.Events)
                    cbFormat.Items.Add(et.ID);
                cbFormat.Text = ev.FormatID ?? "";
                chkAutoFormat.Checked = ev.AutoFormat;

                txtFee.Text = ev.EntryFee.ToString("0.00");
                txtOperator.Text = ev.OperatorName ?? "";
                txtAssigner.Text = ev.AssignerName ?? "";
                chkChampionship.Checked = ev.Championship;
                chkSanctioned.Checked = ev.Sanctioned;
                chkPostStartCheckIn.Checked = ev.PostStartCheckIn;
                chkPriorDayCheckIn.Checked = ev.PriorDayCheckIn;
                chkPBlack.Checked = ev.PBlackUsePoolResults;
                SelectItem(cbMatchOrder, ev.SixWeaponMenFirst);
                cbMatchOrder.Enabled = ev.TeamType == TeamType.SixWeapon && !bStarted;

                SeedStrategy ss = ev.SeedStrategy;
                butSeeding.Text = ss == null ? "..." : SeedStrategyForm.TypeName(ss.SeedStratType)
                    + (ss.PrimaryPointList == null ? "" : " (" + ss.PrimaryPointList.Name + ")");

                // Settings that decide the seeding and format only change before the start.
                foreach (Control c in new Control[] { dtpDate, dtpTime, cbAgeLimit, cbGender, cbWheelchair, cbDivision, cbRegion,
                                                      butSeeding, cbFormat, chkAutoFormat, butPreAssignStrips, chkPBlack })
                    c.Enabled = !bStarted;
                butReloadFIE.Visible = ev.Authority.UseFIERules;

                UpdateCheckInStatus(ev);
            }
            finally
            {
                m_bUpdating = false;
            }

            base.UpdateRound(uow, r);
        }

        private void UpdateCheckInStatus(FencingEvent ev)
        {
            int numAll = ev.AllCompetitors.Count();
            int numIn = ev.CheckedInCompetitors.Count();
            int numScratched = ev.ScratchedCompetitors.Count();
            lblStatus.Text = string.Join("\n", new[] {
                ev.IsRegistrationOpen ? Strings.RegRoundControl_CheckInOpen : Strings.RegRoundControl_CheckInClosed,
                string.Format(Strings.RegRoundControl_NumCompetitors, numAll),
                string.Format(Strings.RegRoundControl_NumCheckedIn, numIn),
                string.Format(Strings.RegRoundControl_Absent, numAll - numIn - numScratched),
                string.Format(Strings.RegRoundControl_NumScratched, numScratched) });

            lvAffils.BeginUpdate();
            lvAffils.Items.Clear();
            var comps = ev.AbsentAndCheckedInCompetitors;
            AddAffilGroup(string.Format(Strings.RegRoundControl_By_Club___0__, Strings.RegRoundControl_ClubCount),
                AffiliationCounter.GetClubCounts(comps, false).Select(kv => Tuple.Create(kv.Key == null ? Strings.RegRoundControl_Unknown : kv.Key.Name, kv.Value)));
            AddAffilGroup(string.Format(Strings.RegRoundControl_By_Division___0__, Strings.RegRoundControl_DivisionCount),
                AffiliationCounter.GetDivisionCounts(comps).Select(kv => Tuple.Create(kv.Key == null ? Strings.RegRoundControl_Unknown : kv.Key.Name, kv.Value)));
            AddAffilGroup(string.Format(Strings.RegRoundControl_By_Country___0__, Strings.RegRoundControl_CountryCount),
                AffiliationCounter.GetCountryCounts(comps).Select(kv => Tuple.Create(kv.Key == null ? Strings.RegRoundControl_Unknown : kv.Key.Name, kv.Value)));
            lvAffils.EndUpdate();
        }

        private void AddAffilGroup(string title, IEnumerable<Tuple<string, int>> counts)
        {
            var list = counts.OrderByDescending(t => t.Item2).ThenBy(t => t.Item1).ToList();
            if (!list.Any())
                return;
            lvAffils.Items.Add(new ListViewItem(new[] { title, "" }) { Font = FTFonts.GetSansSerifFont(8.25f, true) });
            foreach (var t in list)
                lvAffils.Items.Add(new ListViewItem(new[] { "   " + t.Item1, t.Item2.ToString() }));
        }

        public void ShowIneligibleFencers(Dictionary<Person, Eligibility> badList)
        {
            using (var dlg = new IneligibleFencerForm(badList, false, m_event != null && m_event.IsQualifier))
                dlg.ShowDialog();
        }

        public void ShowWaitCursor(bool bShow)
        {
            Cursor.Current = bShow ? Cursors.WaitCursor : Cursors.Default;
        }

        public UsfaEventLevel GetUsfaEventLevel() { return GetItem<UsfaEventLevel>(cbLevel); }

        public AgeLimit GetEventAgeLimit() { return GetItem<AgeLimit>(cbAgeLimit); }

        public bool GetChampionship() { return chkChampionship.Checked; }

        public bool? ConfirmChangePostStartCheckIn(FencingEvent ev)
        {
            bool bNew = chkPostStartCheckIn.Checked;
            string msg = (bNew ? Strings.RegRoundControl_Are_you_sure_you_want_to_enable_post_start_check_in_
                               : Strings.RegRoundControl_Are_you_sure_you_want_to_disable_post_start_check_in_)
                         + "\n\n" + Strings.RegRoundControl_PSCI_Note1 + "\n" + Strings.RegRoundControl_PSCI_Note2 + "\n" + Strings.RegRoundControl_PSCI_Note3;
            if (!UIUtil.ShowYesNoPrompt(msg, Strings.RegRoundControl_Post_Start_Check_In, false))
            {
                m_bUpdating = true;
                chkPostStartCheckIn.Checked = ev.PostStartCheckIn;
                m_bUpdating = false;
                return null;
            }
            return bNew;
        }

        public GenderMix GetEventGender() { return GetItem<GenderMix>(cbGender); }

        public WheelchairCategory GetWheelchairCategory() { return GetItem<WheelchairCategory>(cbWheelchair); }

        public DateTime GetEventDate() { return dtpDate.Value; }

        public DateTime GetEventTime() { return dtpTime.Value; }

        public DateTime GetEventDate2() { return dtpDate2.Value; }

        public DateTime GetEventTime2() { return dtpTime2.Value; }

        public bool GetEventDay2Enabled() { return chkDay2.Checked; }

        public bool GetPriorDayCheckIn() { return chkPriorDayCheckIn.Checked; }

        public bool EditPrelimSchedule(FencingEvent ev)
        {
            using (var dlg = new EditPrelimScheduleForm(ev))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Sends the event's current schedule to the data feed.
        /// </summary>
        public void SendScheduleUpdate(IUnitOfWork uow, FencingEvent ev)
        {
            ODFActionManager.ForceScheduleUpdate(uow, ev);
        }

        public float GetEventFee()
        {
            float fee;
            if (float.TryParse(txtFee.Text, out fee))
                return fee;
            return m_event == null ? 0 : m_event.EntryFee;
        }

        public string GetOperatorName() { return txtOperator.Text.Trim(); }

        public string GetAssignerName() { return txtAssigner.Text.Trim(); }

        public SeedStrategy GetSeedStrategy(IUnitOfWork uow, FencingEvent ev)
        {
            using (var dlg = new SeedStrategyForm(ev))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SeedStrategy : null;
        }

        /// <summary>
        /// bCancel is set when the chosen format is the one in use, so nothing is stored.
        /// </summary>
        public string GetEventFormat(string curFormatID, out bool bCancel)
        {
            string id = cbFormat.Text.Trim();
            bCancel = id == (curFormatID ?? "");
            return string.IsNullOrEmpty(id) ? null : id;
        }

        public bool GetAutoFormat() { return chkAutoFormat.Checked; }

        public QualificationRule GetQualRule() { return GetItem<QualificationRule>(cbQualRule); }

        public int GetRegion()
        {
            var reg = cbRegion.SelectedItem as ValneTix.Model.Core.Region;
            return reg == null ? 0 : reg.Value;
        }

        public long GetDivision() { return GetItem<long>(cbDivision); }

        public bool? GetMatchOrder() { return GetItem<bool?>(cbMatchOrder); }

        public bool GetPBlackRule() { return chkPBlack.Checked; }

        public bool GetSanctioned() { return chkSanctioned.Checked; }

        public bool ConfirmFIEReload()
        {
            return UIUtil.ShowYesNoPrompt(Strings.RegRoundControl_ConfirmReload, Strings.RegRoundControl_Re_Import_Competitors, false);
        }

        public string GetFIEXmlFile()
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = Strings.RegRoundControl_Import_FIE_XML;
                dlg.Filter = "XML (*.xml)|*.xml";
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
            }
        }

        public bool ConfirmReloadFIEMismatch()
        {
            return UIUtil.ShowYesNoPrompt(Strings.RegRoundControl_The_XML_file_contains_data_for_a_different_event___Are_you_sure_you_want_to_load_this_XML_file_,
                Strings.RegRoundControl_Import_FIE_XML, false);
        }

        public void ShowFIEImportResults(int numPeople, int numTeams)
        {
            string msg = string.Format(Strings.RegRoundControl_NumFencersImported, numPeople);
            if (numTeams > 0)
                msg += "\n" + string.Format(Strings.RegRoundControl_NumTeamsImported, numTeams);
            UIUtil.ShowInfo(msg, Strings.RegRoundControl_Import_FIE_XML);
        }

        /// <summary>
        /// Lists the tally by club, division and country in a window that prints it.
        /// </summary>
        public void PrintAffilStats(FencingEvent ev)
        {
            var lines = lvAffils.Items.Cast<ListViewItem>()
                .Select(i => i.SubItems[1].Text.Length == 0 ? i.Text : i.Text + "\t" + i.SubItems[1].Text).ToList();
            ReportHeader header = Report.GetEventReportHeader(Strings.RegRoundControl_Count, null, ev);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        #endregion

        #region IAssignNextRoundRefStripsView Members

        public (int numCompetitors, EliminationType eType) GetNumCompetitorsToPreAssignStrips(int numToPromote, int numRoundByes, int numCompetitors, int numByes, EliminationType eType)
        {
            using (var dlg = new InitialPreAssignStripsForm())
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (0, eType);
                return (dlg.NumWillFence, dlg.ElimType);
            }
        }

        public (int numCompetitors, EliminationType eType, bool fenceOff) GetRegRoundPreAssignStripsInfo()
        {
            using (var dlg = new InitialPreAssignStripsForm())
            {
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
                bClear = dlg.ClearAssignments;
                return bOk;
            }
        }

        #endregion

        #region IFIEXmlImportResponder Members

        public bool SynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
        {
            ShowWaitCursor(false);
            using (SyncPersonForm frm = new SyncPersonForm(uow, ftPer, extPer, fieldsToSync, perSync, clubMap))
            {
                if (frm.NoFieldsToSync)
                    return false;
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            ShowWaitCursor(true);
            return false;
        }

        public bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync)
        {
            ShowWaitCursor(false);
            using (SyncClubForm frm = new SyncClubForm(uow, ftClub, extClub, fieldsToSync))
            {
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            ShowWaitCursor(true);
            return false;
        }

        public Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
        {
            using (MatchSimilarPeopleForm frm = new MatchSimilarPeopleForm(matchList, clubMap))
            {
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return frm.MatchedPeople;
            }
        }

        public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            using (MatchSimilarClubsForm frm = new MatchSimilarClubsForm(matchList, false))
            {
                if (frm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return frm.MatchedClubs;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel settingsPanel;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTime;
        private CheckBox chkDay2;
        private DateTimePicker dtpDate2;
        private DateTimePicker dtpTime2;
        private ComboBox cbAgeLimit;
        private ComboBox cbGender;
        private ComboBox cbLevel;
        private ComboBox cbWheelchair;
        private ComboBox cbDivision;
        private ComboBox cbRegion;
        private ComboBox cbQualRule;
        private ComboBox cbFormat;
        private CheckBox chkAutoFormat;
        private TextBox txtFee;
        private TextBox txtOperator;
        private TextBox txtAssigner;
        private CheckBox chkChampionship;
        private CheckBox chkSanctioned;
        private CheckBox chkPostStartCheckIn;
        private CheckBox chkPriorDayCheckIn;
        private CheckBox chkPBlack;
        private ComboBox cbMatchOrder;
        private Button butSeeding;
        private Button butPrelimSchedule;
        private Button butScheduleUpdate;
        private Button butPreAssignStrips;
        private Button butReloadFIE;
        private Button butPrintAffils;
        private Label lblStatus;
        private ListView lvAffils;
        private Timer checkInTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private T AddSetting<T>(string label, T ctl, string tag, bool bFullWidth = false) where T : Control
        {
            ctl.Tag = tag;
            // Anchored, not docked: Mono leaves docked controls out of the panel's scroll range.
            ctl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            ctl.Name = tag;
            int row = settingsPanel.RowCount++;
            settingsPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (label != null)
                settingsPanel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            settingsPanel.Controls.Add(ctl, label == null ? 0 : 1, row);
            if (label == null)
                settingsPanel.SetColumnSpan(ctl, 2);
            Control c = ctl;
            if (c is ComboBox cb)
            {
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.SelectedIndexChanged += new EventHandler(OnControlCommand);
            }
            else if (c is DateTimePicker dtp)
                dtp.ValueChanged += new EventHandler(OnControlCommand);
            else if (c is CheckBox chk)
                chk.CheckedChanged += new EventHandler(OnControlCommand);
            else if (c is TextBox)
            {
                ctl.Leave += new EventHandler(OnControlCommand);
                ctl.KeyDown += new KeyEventHandler(txtSetting_KeyDown);
            }
            else if (ctl is Button)
                ctl.Click += new EventHandler(OnControlCommand);
            return ctl;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            settingsPanel = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Left, Width = 430, AutoScroll = true, Padding = new Padding(6) };
            settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170));
            settingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            checkInTimer = new Timer(components) { Interval = 15000, Enabled = true };

            SuspendLayout();
            dtpDate = AddSetting(Strings.General_Date, new DateTimePicker { Format = DateTimePickerFormat.Short }, "SetEventDate");
            dtpTime = AddSetting(Strings.General_Time, new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true }, "SetEventTime");
            chkDay2 = AddSetting(null, new CheckBox { Text = "Second day" }, "EnableDay2");
            dtpDate2 = AddSetting(Strings.General_Date, new DateTimePicker { Format = DateTimePickerFormat.Short }, "SetEventDate2");
            dtpTime2 = AddSetting(Strings.General_Time, new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true }, "SetEventTime2");
            cbAgeLimit = AddSetting(Strings.General_Age, new ComboBox(), "SetEventAgeLimit");
            cbGender = AddSetting(Strings.General_Gender, new ComboBox(), "SetEventGenderMix");
            cbLevel = AddSetting(Strings.General_Level, new ComboBox(), "SetUsfaEventLevel");
            cbWheelchair = AddSetting(Strings.General_Wheelchair, new ComboBox(), "SetWheelchair");
            cbDivision = AddSetting(Strings.General_Division, new ComboBox(), "SetDivision");
            cbRegion = AddSetting(Strings.General_Region, new ComboBox(), "SetRegion");
            cbQualRule = AddSetting("Qualifier", new ComboBox(), "SetQualRule");
            cbFormat = AddSetting("Format", new ComboBox(), "SetEventFormat");
            chkAutoFormat = AddSetting(null, new CheckBox { Text = "Automatic format" }, "SetAutoFormat");
            butSeeding = AddSetting(Strings.EventControl_SeedingButton, new Button(), "SetSeedStrategy");
            txtFee = AddSetting("Entry fee", new TextBox(), "SetEventFee");
            txtOperator = AddSetting("Bout committee", new TextBox(), "SetOperatorName");
            txtAssigner = AddSetting("Referee assigner", new TextBox(), "SetAssignerName");
            chkChampionship = AddSetting(null, new CheckBox { Text = "Championship" }, "SetChampionship");
            chkSanctioned = AddSetting(null, new CheckBox { Text = "Sanctioned" }, "SetSanctioned");
            chkPostStartCheckIn = AddSetting(null, new CheckBox { Text = Strings.RegRoundControl_Post_Start_Check_In }, "PostStartCheckIn");
            chkPriorDayCheckIn = AddSetting(null, new CheckBox { Text = "Check-in the day before" }, "PriorDayCheckIn");
            chkPBlack = AddSetting(null, new CheckBox { Text = "Use pool results after a P-black card" }, "SetPBlackRule");
            cbMatchOrder = AddSetting(Strings.TeamMatchOrderForm_Match_Order, new ComboBox(), "SetMatchOrder");
            butPrelimSchedule = AddSetting(null, new Button { Text = "Preliminary schedule..." }, "SetPrelimSchedule");
            butScheduleUpdate = AddSetting(null, new Button { Text = "Send schedule update" }, "ScheduleUpdate");
            butPreAssignStrips = AddSetting(null, new Button { Text = "Pre-assign strips..." }, "PreAssignStrips");
            butReloadFIE = AddSetting(null, new Button { Text = Strings.RegRoundControl_Re_Import_Competitors }, "ReloadFIEComps");

            lblStatus = new Label { Dock = DockStyle.Top, Height = 100, Padding = new Padding(6), Font = FTFonts.GetSansSerifFont(10f, true) };
            butPrintAffils = new Button { Dock = DockStyle.Bottom, Height = 28, Text = Strings.Button_Print, Tag = "PrintAffilStats", Name = "butPrintAffils" };
            butPrintAffils.Click += new EventHandler(OnControlCommand);
            lvAffils = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            lvAffils.Columns.Add(Strings.RegRoundControl_Count, 260);
            lvAffils.Columns.Add("#", 60);

            Controls.Add(lvAffils);
            Controls.Add(butPrintAffils);
            Controls.Add(lblStatus);
            Controls.Add(settingsPanel);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "RegRoundControl";
            ResumeLayout(false);
        }

        #endregion
    }
}
