using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Elimination round: the tableau of the chosen tree (a DEView), the hold before the tableau
    /// is shown, and the round's commands. Clicking a bout opens its score entry.
    /// </summary>
    class EliminationControl : RoundControl, IElimRoundView
    {
        private EliminationRoundPresenter m_pres;
        private EliminationRound m_round;
        private readonly NameBuilder m_nameBuilder = new NameBuilder();
        private long m_selectedCompID;
        private bool m_bUpdating;

        public EliminationControl(long roundID, EventPresenter evPres, CommandMap parentMap, IMainView mainView)
            : base(parentMap, mainView)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            m_pres = new EliminationRoundPresenter(roundID, this, evPres);
            InitCommandMap(m_pres);

            deView.OnBoutClicked += new DEView.BoutClickedFunc(deView_OnBoutClicked);
            holdTimer.Tick += new EventHandler(holdTimer_Tick);
        }

        void InitCommandMap(EliminationRoundPresenter pres)
        {
            m_commandMap.Register("UpdateElimView", pres.UpdateElimViewCommand);
            m_commandMap.Register("FindCompetitor", pres.FindCompetitorCommand);
            m_commandMap.Register("ClearFoundCompetitor", pres.ClearFoundCompetitorCommand);
            m_commandMap.Register("AssignStrips", pres.AssignStripsCommand);
            m_commandMap.Register("AssignStripsNextRound", pres.AssignStripsNextRoundCommand);
            m_commandMap.Register("AssignRefs", pres.AssignRefsCommand);
            m_commandMap.Register("CallReport", pres.CallReportCommand);
            m_commandMap.Register("RefTableau", pres.RefTableauCommand);
            m_commandMap.Register("ViewStripAssignments", pres.ViewStripAssignmentsCommand);
            m_commandMap.Register("PrintTableau", pres.PrintTableauCommand);
            m_commandMap.Register("PrintBouts", pres.PrintBoutsCommand);
            m_commandMap.Register("PrintBlankBout", pres.PrintBlankBoutCommand);
            m_commandMap.Register("PrintBagTags", pres.PrintBagTagsCommand);
            m_commandMap.Register("PrintMatchSummaries", pres.PrintMatchSummariesCommand);
            m_commandMap.Register("BulkUpdatePrinted", pres.BulkUpdatePrintedCommand);
            m_commandMap.Register("ResultsSoFar", pres.ResultsSoFarCommand);
            m_commandMap.Register("ToggleFenceOff", pres.ToggleFenceOffCommand);
            m_commandMap.Register("RandomScores", pres.RandomScoresCommand);
            m_commandMap.Register("RandomScoresCurTable", pres.RandomScoresCurTableCommand);
            m_commandMap.Register("SwapCompetitors", pres.SwapCompetitorsCommand);
            m_commandMap.Register("AddHoldMinute", pres.AddHoldMinuteCommand);
            m_commandMap.Register("SubtractHoldMinute", pres.SubtractHoldMinuteCommand);
            m_commandMap.Register("PauseResumeHold", pres.PauseResumeHoldCommand);
            m_commandMap.Register("ReleaseHold", pres.ReleaseHoldCommand);
            m_commandMap.Register("RestartTimer", pres.RestartTimerCommand);
            m_commandMap.Register("SetMatchOrder", pres.SetMatchOrderCommand);
            m_commandMap.Register("MobileTeamSetup", pres.MobileTeamSetupCommand);
            m_commandMap.Register("ViewSwapLog", pres.ViewSwapLogCommand);
            m_commandMap.Register("ViewTieLog", pres.ViewTieLogCommand);
            m_commandMap.Register("SendDTBrackets", pres.SendDTBracketsCommand);
            m_commandMap.Register("RoundOptions", pres.RoundOptionsCommand);
        }

        protected override void OnControlCommand(object sender, EventArgs e)
        {
            if (!m_bUpdating)
                base.OnControlCommand(sender, e);
        }

        private void cbTree_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdating)
                ShowSelectedTree(true);
        }

        private void deView_OnBoutClicked(ElimBoutViewModel bout, MouseButtons button)
        {
            if (bout == null)
                return;
            m_clickedBout = bout;
            if (button == MouseButtons.Right)
            {
                mnuSetupTeamMatch.Visible = bout.IsTeamBout;
                boutMenu.Show(Cursor.Position);
            }
            else if (bout.IsTeamBout && !bout.IsTeamMatchSetup)
                m_pres.OnSetupTeamMatch(bout);
            else if (bout.IsEditable)
                m_pres.EditBoutCommand(bout.ID);
            else
                m_pres.EditBoutOptionsCommand(bout.ID);
        }

        private ElimBoutViewModel m_clickedBout;

        private void mnuEditScore_Click(object sender, EventArgs e)
        {
            if (m_clickedBout != null)
                m_pres.EditBoutCommand(m_clickedBout.ID);
        }

        private void mnuBoutOptions_Click(object sender, EventArgs e)
        {
            if (m_clickedBout != null)
                m_pres.EditBoutOptionsCommand(m_clickedBout.ID);
        }

        private void mnuSetupTeamMatch_Click(object sender, EventArgs e)
        {
            if (m_clickedBout != null)
                m_pres.OnSetupTeamMatch(m_clickedBout);
        }

        private void holdTimer_Tick(object sender, EventArgs e)
        {
            bool bPaused;
            TimeSpan? ts = m_pres.GetTimeUntilTableauDisplay(out bPaused);
            if (ts == null || ts.Value <= TimeSpan.Zero)
            {
                holdTimer.Enabled = false;
                m_commandMap.InvokeCommand("UpdateEventView");
                return;
            }
            lblHold.Text = string.Format(Strings.EliminationControl_PostTableau, ts.Value.ToString(@"h\:mm\:ss"));
            butPauseResume.Text = bPaused ? Strings.EliminationControl_Resume : Strings.EliminationControl_Pause;
        }

        /// <summary>
        /// Fills the table choice for the selected tree and shows it; bNewTree starts at its
        /// first table.
        /// </summary>
        private void ShowSelectedTree(bool bNewTree)
        {
            int treeIdx = Math.Max(0, cbTree.SelectedIndex);
            ElimTreeViewModel tree = m_pres.TreeViewModels.ElementAtOrDefault(treeIdx);
            int startTable = bNewTree ? 0 : Math.Max(0, cbTable.SelectedIndex);

            m_bUpdating = true;
            cbTable.Items.Clear();
            if (tree != null)
            {
                for (int tn = 0; tn < tree.NumTables; tn++)
                    cbTable.Items.Add(string.Format(Strings.DEView_TableOf, tree.GetTableSize(tn)));
                if (cbTable.Items.Count > 0)
                    cbTable.SelectedIndex = Math.Min(startTable, cbTable.Items.Count - 1);
            }
            m_bUpdating = false;

            bool bReadOnly = m_round == null || !m_round.IsEditable || AppInitializer.CheckInMode;
            deView.SetTree(tree, Math.Max(0, cbTable.SelectedIndex), bReadOnly);
            deView.SetSelectedCompetitor(m_selectedCompID);
        }

        private void cbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bUpdating)
                ShowSelectedTree(false);
        }

        #region IElimRoundView Members

        public void UpdateRound(IUnitOfWork uow, EliminationRound er)
        {
            m_round = er;
            m_pres.RefreshViewModels(er, m_nameBuilder, m_nameBuilder, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed);

            m_bUpdating = true;
            int selTree = cbTree.SelectedIndex;
            cbTree.Items.Clear();
            foreach (EliminationTree t in er.Trees)
                cbTree.Items.Add(string.IsNullOrEmpty(t.Name) ? string.Format(Strings.DEView_TableOf, t.TreeSize) : t.Name);
            if (cbTree.Items.Count > 0)
                cbTree.SelectedIndex = Math.Max(0, Math.Min(selTree, cbTree.Items.Count - 1));

            cbFind.Items.Clear();
            cbFind.Items.Add(new ItemInList<long>(0, ""));
            foreach (Competitor c in m_pres.GetRoundCompetitors(er))
                cbFind.Items.Add(new ItemInList<long>(c.ID, NameBuilder.BuildName(c, true)));
            cbFind.SelectedItem = cbFind.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == m_selectedCompID);

            bool bEditable = er.IsEditable && !er.Finished && !AppInitializer.CheckInMode;
            foreach (ToolStripItem item in toolStrip.Items)
                item.Enabled = bEditable || item == mnuPrint || item == mnuView || item == cbFind;
            mnuTeams.Visible = er.ParentEvent.IsTeam;

            butRestartTimer.Visible = m_pres.CanRestartTimer;
            holdPanel.Visible = er.IsHeld;
            holdTimer.Enabled = er.IsHeld;
            m_bUpdating = false;

            ShowSelectedTree(false);
            if (er.IsHeld)
                holdTimer_Tick(this, EventArgs.Empty);

            base.UpdateRound(uow, er);
        }

        public override void UpdateRound(IUnitOfWork uow, Round r)
        {
            UpdateRound(uow, (EliminationRound)r);
        }

        /// <summary>
        /// The trees of the round changed (a fence-off added or removed): start again from the
        /// first tree.
        /// </summary>
        public void UpdateViewSets(IEliminationBehavior behavior)
        {
            m_bUpdating = true;
            cbTree.SelectedIndex = -1;
            m_bUpdating = false;
        }

        public long GetSelectedCompetitorID()
        {
            var item = cbFind.SelectedItem as ItemInList<long>;
            return item == null ? 0 : item.Value;
        }

        public void SetSelectedCompetitorID(long compID)
        {
            m_selectedCompID = compID;
            if (compID != 0)
            {
                ElimBoutViewModel bout = m_pres.FindLastBoutWithComp(compID);
                int treeIdx = bout == null ? -1 : m_pres.TreeViewModels.FindIndex(t => t.TreeNum == bout.TreeNum);
                if (treeIdx >= 0 && treeIdx != cbTree.SelectedIndex && treeIdx < cbTree.Items.Count)
                {
                    m_bUpdating = true;
                    cbTree.SelectedIndex = treeIdx;
                    m_bUpdating = false;
                    ShowSelectedTree(true);
                }
            }
            m_bUpdating = true;
            cbFind.SelectedItem = cbFind.Items.Cast<ItemInList<long>>().FirstOrDefault(i => i.Value == compID);
            m_bUpdating = false;
            deView.SetSelectedCompetitor(compID);
        }

        public void SetupTeamMatch(IUnitOfWork uow, EliminationBout bout)
        {
            string name = string.Format(Strings.EliminationControl_TeamMatchName, NameBuilder.BuildName(bout.Competitor1, true),
                NameBuilder.BuildName(bout.Competitor2, true), bout.QuickID);
            bool bReadOnly = !bout.ParentEliminationRound.IsEditable;
            ITeamMatch tm = bout.ITeamMatch;
            if (tm is ParaMixedTeamMatch)
            {
                using (var dlg = new ParaMixedTeamMatchSetupForm(uow, (ParaMixedTeamMatch)tm, name, bReadOnly))
                    dlg.ShowDialog();
            }
            else if (tm is ParaRelayTeamMatch)
            {
                using (var dlg = new ParaRelayTeamMatchSetupForm(uow, (ParaRelayTeamMatch)tm, name, bReadOnly))
                    dlg.ShowDialog();
            }
            else if (tm is TeamMatch)
            {
                using (var dlg = new TeamMatchSetupForm(uow, (TeamMatch)tm, name, bReadOnly))
                    dlg.ShowDialog();
            }
            else
            {
                // No setup screen exists here for the other kinds of team match.
                UIUtil.ShowError(Strings.EliminationControl_MatchNotSetup, "TeamMatch");
            }
        }

        public void EditBout(IUnitOfWork uow, long boutID, Tournament t)
        {
            using (var dlg = new EditElimBoutScoreForm(uow, t, boutID, m_mainView))
                dlg.ShowDialog();
        }

        /// <summary>
        /// True when the bout was moved to another strip.
        /// </summary>
        public bool EditBoutOptions(IUnitOfWork uow, EliminationBout bout)
        {
            using (var dlg = new ElimBoutOptionsForm(uow, bout))
            {
                string oldStrip = bout.StripNum;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                return oldStrip != bout.StripNum;
            }
        }

        public bool ShowRefChangeFIEReport(FencingEvent ev, Referee oldRef, Referee newRef, EliminationBout bout)
        {
            FIEChangeReport report = new FIEChangeReport(ev);
            report.LogElimRefereeChange(oldRef, newRef, false, TreeTableNameBuilder.BuildLongName(bout.ParentTable, false), bout.BoutIndex + 1);
            if (!UIUtil.ShowFIEChangeReportForm(report))
                return false;
            ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            return true;
        }

        public IEnumerable<Person> GetNewReferes(IUnitOfWork uow, Tournament t)
        {
            using (var dlg = new AddRefereeForm(uow, t))
                return dlg.ShowDialog() == DialogResult.OK ? dlg.RefereesToAdd.ToList() : null;
        }

        public bool AssignStrips(IUnitOfWork uow, EliminationRound er)
        {
            if (er.ParentEvent.IsTeam && er.ParentEvent.Authority.Abbreviation == "USFA")
            {
                using (var dlg = new AssignUsfaElimTeamStripsForm(er))
                    return dlg.ShowDialog() == DialogResult.OK;
            }
            using (var dlg = new AssignElimStripsForm(er))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public bool ConfirmUpdateEventTime(DateTime eventTime, DateTime earliestBout)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.EliminationControl_ConfirmUpdateEventTime, eventTime.ToShortTimeString(), earliestBout.ToShortTimeString()),
                Strings.PoolControl_EventStartTime, false);
        }

        public void AssignReferees(IUnitOfWork uow, EliminationRound er, List<TreeTableSet> ttSets)
        {
            using (var dlg = new AssignElimRefsForm(uow, er, ttSets))
                dlg.ShowDialog();
        }

        public void ShowCallReport(EliminationRound er)
        {
            using (var dlg = new ElimRefereeCallReportForm(er))
                dlg.ShowDialog();
        }

        public void PrintRefTableau(EliminationRound er)
        {
            using (var dlg = new ElimTreePrintViewForm(er, true))
                dlg.ShowDialog();
        }

        public void ShowStripAssignments(EliminationRound er, Dictionary<Competitor, Tuple<string, DateTime?, int>> strips)
        {
            var lines = strips.OrderBy(kv => NameBuilder.BuildName(kv.Key, true))
                .Select(kv => string.Format("{0}\t{1} {2}\t{3}", NameBuilder.BuildName(kv.Key, true), Strings.General_Strip, kv.Value.Item1,
                    kv.Value.Item2.HasValue ? kv.Value.Item2.Value.ToShortTimeString() : "")).ToList();
            var header = Report.GetEventReportHeader(Strings.ElimStripAssignmentReport_Title, RoundNameBuilder.Build(er), er.ParentEvent);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public void PrintTableau(EliminationRound er)
        {
            using (var dlg = new ElimTreePrintViewForm(er, false))
                dlg.ShowDialog();
        }

        public (IEnumerable<EliminationBout> printedBouts, bool markPrinted) PrintBouts(EliminationRound er)
        {
            using (var dlg = new ElimBoutPrintingForm(er))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return (null, false);
                return (dlg.PrintedBouts, dlg.MarkPrinted);
            }
        }

        public void PrintBlankBout(EliminationRound er)
        {
            ScoreSheetScoreBoxType boxType = ElimBoutPrintOptions.PrintExpandedScoreBoxes ? ScoreSheetScoreBoxType.Expanded : ScoreSheetScoreBoxType.Collapsed;
            PrintUtil.PrintDocument(new ElimBoutScoreSheetPrintDoc(er.ScoreSheet, boxType, false), false);
        }

        public void PrintBagTags(EliminationRound er)
        {
            using (var dlg = new PrintBagTagsForm(er))
                dlg.ShowDialog();
        }

        public void PrintMatchSummaries(EliminationRound er)
        {
            var bouts = er.Trees.SelectMany(t => t.Tables).SelectMany(tt => tt.Bouts).Where(b => b.HasTeamMatch && b.Completed).ToList();
            if (!bouts.Any())
            {
                UIUtil.ShowInfo(Strings.EliminationControl_There_are_no_completed_matches_to_print_, Strings.EliminationControl_PrintBouts);
                return;
            }
            PrintUtil.PrintDocumentWithPreview(new TeamMatchSummaryPrintDocument(er, bouts));
        }

        public void BulkEditBoutPrintedStatus(IEnumerable<EliminationBout> bouts)
        {
            var items = bouts.Select(b => new PrintableItem
            {
                Name = string.Format(Strings.EliminationControl__0___bout___1____2__vs__3_, TreeTableNameBuilder.BuildLongName(b.ParentTable, false),
                    b.BoutIndex + 1, NameBuilder.BuildName(b.Competitor1, true), NameBuilder.BuildName(b.Competitor2, true)),
                Item = b
            }).ToArray();
            using (var dlg = new TogglePrintedForm(items))
                dlg.ShowDialog();
        }

        public void ShowResultsSoFar(EliminationRound er)
        {
            var lines = er.GetResultsSoFar().OrderBy(r => r.Item2.Value)
                .Select(r => string.Format("{0}\t{1}", r.Item2.Value + (r.Item2.Tie ? "T" : ""), NameBuilder.BuildName(r.Item1, true))).ToList();
            var header = Report.GetEventReportHeader(Strings.ResultsSoFarReport_Title, RoundNameBuilder.Build(er), er.ParentEvent);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public bool ConfirmFenceOffRemoval()
        {
            return UIUtil.ShowYesNoPrompt(Strings.EliminationControl_RemvoeFenceOff, Strings.EliminationControl_RemvoeFenceOffTitle, false);
        }

        public bool ConfirmFillWithRandomScores()
        {
            return UIUtil.ShowYesNoPrompt(Strings.EliminationControl_RandomScores, Strings.EliminationControl_RandomScoresTitle, false);
        }

        public IEnumerable<Competitor> GetCompetitorsToSwap(IEnumerable<Competitor> swappable)
        {
            if (!swappable.Any())
            {
                UIUtil.ShowInfo(Strings.EliminationControl_NoCompsToSwap, Strings.EliminationControl_SwapCompetitors);
                return null;
            }
            using (var dlg = new SelectCompetitorForm(Strings.EliminationControl_SwapCompetitors, swappable, 2))
            {
                dlg.Text = Strings.EliminationControl_SwapCompetitors;
                return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedCompetitors : null;
            }
        }

        public bool ShowSwapTableauCompsChangeReport(FencingEvent ev, Competitor c1, Competitor c2, TreeTable table)
        {
            FIEChangeReport report = new FIEChangeReport(ev);
            report.LogSwapCompetitors(c1, c2, TreeTableNameBuilder.BuildLongName(table, false));
            if (!UIUtil.ShowFIEChangeReportForm(report))
                return false;
            ev.AddFIEChange(report.ChangeType, report.Changes, report.Reason);
            return true;
        }

        public bool ConfirmReleaseHold()
        {
            return UIUtil.ShowYesNoPrompt(Strings.EliminationControl_ConfirmPostNow, Strings.EliminationControl_PostNow, false);
        }

        public bool ShowSetMatchOrder(EliminationRound er)
        {
            using (var dlg = new TeamMatchOrderForm(er))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public void ShowMobileTeamSetup(IUnitOfWork uow, List<TeamMatch> teamMatches)
        {
            using (var dlg = new MobileTeamSetupForm(uow, teamMatches))
                dlg.ShowDialog();
        }

        public void ShowSwapLog(FencingEvent ev, IEnumerable<ElimSwapLog> swaps)
        {
            var lines = swaps.Select(s => string.Format(Strings.ChangeRoundResponder_SwappedWith,
                NameBuilder.BuildName(s.Competitor1, true), s.OldSeed1, NameBuilder.BuildName(s.Competitor2, true), s.OldSeed2)).ToList();
            var header = Report.GetEventReportHeader(Strings.EliminationControl_Randomizations_Made_in_Pairs, null, ev);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public void ShowTieLog(FencingEvent ev, IEnumerable<ElimTieLog> ties)
        {
            var lines = ties.Select(t => string.Format(Strings.EliminationControl_TiePlaced,
                NameBuilder.BuildName(t.Competitor, true), t.Seed, t.Position)).ToList();
            var header = Report.GetEventReportHeader(Strings.EliminationControl_Positions_of_Tied_Competitors, null, ev);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public bool ShowLateRoundOptions(EliminationRound er)
        {
            using (var dlg = new LateElimRoundOptionsForm(er))
                return dlg.ShowDialog() == DialogResult.OK;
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

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip;
        private ToolStripComboBox cbTree;
        private ToolStripComboBox cbTable;
        private ToolStripComboBox cbFind;
        private ToolStripDropDownButton mnuBouts;
        private ToolStripDropDownButton mnuReferees;
        private ToolStripDropDownButton mnuPrint;
        private ToolStripDropDownButton mnuView;
        private ToolStripDropDownButton mnuTeams;
        private ToolStripDropDownButton mnuTools;
        private FlowLayoutPanel holdPanel;
        private Label lblHold;
        private Button butPauseResume;
        private ToolStripButton butRestartTimer;
        private DEView deView;
        private ContextMenuStrip boutMenu;
        private ToolStripMenuItem mnuSetupTeamMatch;
        private Timer holdTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void AddItem(ToolStripDropDownButton menu, string text, string tag)
        {
            var item = new ToolStripMenuItem(text) { Tag = tag, Name = "mnu" + tag };
            item.Click += new EventHandler(OnControlCommand);
            menu.DropDownItems.Add(item);
        }

        private Button AddHoldButton(string text, string tag)
        {
            var but = new Button { Text = text, Tag = tag, AutoSize = true, Name = "but" + tag };
            but.Click += new EventHandler(OnControlCommand);
            holdPanel.Controls.Add(but);
            return but;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            cbTree = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            cbTree.SelectedIndexChanged += new EventHandler(cbTree_SelectedIndexChanged);
            cbTable = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
            cbTable.SelectedIndexChanged += new EventHandler(cbTable_SelectedIndexChanged);
            cbFind = new ToolStripComboBox { Tag = "FindCompetitor", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            cbFind.SelectedIndexChanged += new EventHandler(OnControlCommand);

            mnuBouts = new ToolStripDropDownButton(Strings.EliminationControl_ActiveBouts);
            AddItem(mnuBouts, Strings.EliminationControl_SwapCompetitors, "SwapCompetitors");
            AddItem(mnuBouts, "Fence-off for third", "ToggleFenceOff");
            AddItem(mnuBouts, "Round options...", "RoundOptions");
            AddItem(mnuBouts, Strings.EliminationControl_RandomScoresTitle, "RandomScores");
            AddItem(mnuBouts, Strings.EliminationControl_RandomScoresTitle + " (current table)", "RandomScoresCurTable");
            mnuReferees = new ToolStripDropDownButton(Strings.General_Referees);
            AddItem(mnuReferees, "Assign strips...", "AssignStrips");
            AddItem(mnuReferees, "Assign strips for the next round...", "AssignStripsNextRound");
            AddItem(mnuReferees, "Assign referees...", "AssignRefs");
            AddItem(mnuReferees, "Referee call report", "CallReport");
            AddItem(mnuReferees, "Strip assignments", "ViewStripAssignments");
            mnuPrint = new ToolStripDropDownButton(Strings.Button_Print);
            AddItem(mnuPrint, "Tableau...", "PrintTableau");
            AddItem(mnuPrint, "Referee tableau...", "RefTableau");
            AddItem(mnuPrint, Strings.EliminationControl_PrintBouts, "PrintBouts");
            AddItem(mnuPrint, "Blank bout sheet", "PrintBlankBout");
            AddItem(mnuPrint, "Bag tags...", "PrintBagTags");
            AddItem(mnuPrint, "Match summaries", "PrintMatchSummaries");
            AddItem(mnuPrint, "Printed status...", "BulkUpdatePrinted");
            mnuView = new ToolStripDropDownButton("View");
            AddItem(mnuView, "Results so far", "ResultsSoFar");
            AddItem(mnuView, Strings.EliminationControl_Randomizations_Made_in_Pairs, "ViewSwapLog");
            AddItem(mnuView, Strings.EliminationControl_Positions_of_Tied_Competitors, "ViewTieLog");
            AddItem(mnuView, "Clear found competitor", "ClearFoundCompetitor");
            mnuTeams = new ToolStripDropDownButton(Strings.General_Team);
            AddItem(mnuTeams, Strings.TeamMatchOrderForm_Match_Order, "SetMatchOrder");
            AddItem(mnuTeams, "Mobile team setup...", "MobileTeamSetup");
            mnuTools = new ToolStripDropDownButton("Tools");
            AddItem(mnuTools, "Send brackets", "SendDTBrackets");
            butRestartTimer = new ToolStripButton("Restart timer") { Tag = "RestartTimer", Name = "butRestartTimer" };
            butRestartTimer.Click += new EventHandler(OnControlCommand);
            toolStrip.Items.AddRange(new ToolStripItem[] { cbTree, cbTable, mnuBouts, mnuReferees, mnuPrint, mnuView, mnuTeams, mnuTools, butRestartTimer,
                new ToolStripLabel(Strings.Button_Search), cbFind });

            holdPanel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, BackColor = System.Drawing.Color.LightYellow, Visible = false };
            lblHold = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0), Font = FTFonts.GetSansSerifFont(10, true) };
            holdPanel.Controls.Add(lblHold);
            AddHoldButton("+1", "AddHoldMinute");
            AddHoldButton("-1", "SubtractHoldMinute");
            butPauseResume = AddHoldButton(Strings.EliminationControl_Pause, "PauseResumeHold");
            AddHoldButton(Strings.EliminationControl_PostNow, "ReleaseHold");
            holdTimer = new Timer(components) { Interval = 1000 };

            boutMenu = new ContextMenuStrip(components);
            var mnuEditScore = new ToolStripMenuItem(Strings.EditElimBoutScoreForm_ChangeScoresCaption);
            mnuEditScore.Click += new EventHandler(mnuEditScore_Click);
            var mnuBoutOptions = new ToolStripMenuItem("Bout options...");
            mnuBoutOptions.Click += new EventHandler(mnuBoutOptions_Click);
            mnuSetupTeamMatch = new ToolStripMenuItem(Strings.PoolControl_SetupTeamMatch);
            mnuSetupTeamMatch.Click += new EventHandler(mnuSetupTeamMatch_Click);
            boutMenu.Items.AddRange(new ToolStripItem[] { mnuEditScore, mnuBoutOptions, mnuSetupTeamMatch });

            deView = new DEView { Dock = DockStyle.Fill };

            SuspendLayout();
            Controls.Add(deView);
            Controls.Add(holdPanel);
            Controls.Add(toolStrip);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "EliminationControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
