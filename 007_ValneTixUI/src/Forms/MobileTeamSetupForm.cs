/*
 * Dialog that lists the teams of the given team matches, shows the state of each team's fencer
 * order, and lets the user request or retrieve those orders. The constructor builds the presenter
 * and hands it to the base, then defines the grid columns and fills the rows from the presenter's
 * matches. Each action button calls the presenter and then RefreshGrid. RefreshGrid updates
 * existing rows in place, appends new ones and removes teams that the hide filter excludes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal class MobileTeamSetupForm : FTForm, IMobileTeamSetupView {
        /// <summary>
        /// Source of the match list that RefreshGrid reads, and the target of every request,
        /// retrieve and refresh action.
        /// </summary>
        private MobileTeamSetupPresenter m_pres;
        /// <summary>
        /// Wraps gridTeams and maps rows to teams and column ids to cells.
        /// </summary>
        private GridManager m_gridMgr;
        private System.ComponentModel.IContainer components;
        private DataGridView gridTeams;
        private Label label1;
        private CheckBox chkHideNotMobile;
        private Button butSelectAll;
        private Button butSelNone;
        private Button butRequest;
        private Button butRetrieve;
        private Button butClose;
        private Button butRefresh;

        /// <summary>
        /// The presenter is created before InitializeComponent, so the controls exist only after
        /// SetPresenter has run.
        /// </summary>
        public MobileTeamSetupForm(IUnitOfWork uow, List<TeamMatch> matches) {
            m_pres = new MobileTeamSetupPresenter(this, uow, matches, new NameBuilder());
            SetPresenter(m_pres);
            InitializeComponent();
            FontFixer.FixFonts(this);
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridTeams, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
            m_gridMgr.AddSelectionColumn(GridColumnID.Select);
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, Strings.General_Status, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 2);
            m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal0, false);
            m_gridMgr.AddTextColumn(GridColumnID.TeamName, Strings.General_Team, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.TeamName, 4);
            m_gridMgr.SetColumnReadOnly(GridColumnID.TeamName, false);
            m_gridMgr.AddTextColumn(GridColumnID.BoutTime, Strings.General_Time, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.BoutTime, 1);
            m_gridMgr.SetColumnReadOnly(GridColumnID.BoutTime, false);
            m_gridMgr.AddTextColumn(GridColumnID.AssignedStrip, Strings.General_Strip, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.AssignedStrip, 1);
            m_gridMgr.SetColumnReadOnly(GridColumnID.AssignedStrip, false);
            // Must follow the column setup, because UpdateTeamRow writes cells by column id.
            // Sorting comes after the rows exist.
            RefreshGrid();
            m_gridMgr.SetSortColumn(GridColumnID.TeamName);
            m_gridMgr.ReSortGrid();
        }

        /// <summary>
        /// Visits both sides of every match. When GetRowFor already returns a row for a team, a
        /// later match overwrites that row's values.
        /// </summary>
        private void RefreshGrid() {
            foreach (var match in m_pres.Matches) {
                UpdateTeamRow(match.TeamLeft, match);
                UpdateTeamRow(match.TeamRight, match);
            }
        }

        private void UpdateTeamRow(Team team, TeamMatch match) {
            var isNewRow = false;
            var row = m_gridMgr.GetRowFor<Team>(team);
            // A missing row for an excluded team is never created. Clearing the filter later lets
            // this path create the row.
            if (row == null) {
                if (chkHideNotMobile.Checked && !team.UseMobileSetup) {
                    return;
                }
                row = m_gridMgr.CreateRow(team);
                isNewRow = true;
            }
            // Reached only with an existing row, since new rows pass the earlier check. That row
            // is dropped from the grid.
            if (chkHideNotMobile.Checked && !team.UseMobileSetup) {
                gridTeams.Rows.Remove(row);
                return;
            }
            string status;
            if (!match.DidSideDraw) {
                status = Strings.MobileTeamSetupForm_Needs_side_draw;
            } else {
                // The side label follows IsTeam123. A team on the 123 side whose fencers are all
                // set reads as the order-set text followed by "(123)".
                var side = match.IsTeam123(team) ? "(123)" : "(456)";
                if (match.AllFencersSet(team)) {
                    status = Strings.MobileTeamSetupForm_Fencer_order_set_ + side;
                } else if (match.OrderRequestedFor(team)) {
                    status = Strings.MobileTeamSetupForm_Fencer_order_requested_ + side;
                } else {
                    status = Strings.MobileTeamSetupForm_Fencer_order_needed_ + side;
                }
            }
            m_gridMgr.SetCellValue<string>(row, GridColumnID.ColOrdinal0, status);
            m_gridMgr.SetCellValue<string>(row, GridColumnID.TeamName, team.Name);
            // Greys the team name when the team does not use mobile setup.
            if (!team.UseMobileSetup) {
                m_gridMgr.SetCellForegroundColor(row, GridColumnID.TeamName, Color.LightGray);
            }
            var startTime = match.ParentBout.StartTime;
            // Uses a short time in the current culture, or an empty cell when the bout has no
            // start time.
            var timeText = startTime.HasValue ? startTime.GetValueOrDefault().ToShortTimeString() : null;
            m_gridMgr.SetCellValue<string>(row, GridColumnID.BoutTime, timeText ?? "");
            m_gridMgr.SetCellValue<string>(row, GridColumnID.AssignedStrip, match.ParentBout.StripNum ?? "");
            // New rows are added only after all of their cells are filled.
            if (isNewRow) {
                gridTeams.Rows.Add(row);
            }
        }

        public void AnnounceLostConnection() {
            UIUtil.ShowError(FTErrorCode.NHibernate_LostConnection, "CompetitorListForm");
            // Exits the whole application after the error dialog, not just this form.
            Application.Exit();
        }

        /// <summary>
        /// Toggling the filter rebuilds through the same update path, so rows are removed or
        /// recreated as needed.
        /// </summary>
        private void chkHideNotMobile_CheckedChanged(object sender, EventArgs e) {
            RefreshGrid();
        }

        private void butSelectAll_Click(object sender, EventArgs e) {
            // Covers only rows currently in the grid, so teams hidden by the filter stay
            // unselected.
            foreach (DataGridViewRow row in gridTeams.Rows) {
                m_gridMgr.SetCellValue<bool>(row, GridColumnID.Select, true);
            }
        }

        private void butSelNone_Click(object sender, EventArgs e) {
            foreach (DataGridViewRow row in gridTeams.Rows) {
                m_gridMgr.SetCellValue<bool>(row, GridColumnID.Select, false);
            }
        }

        /// <summary>
        /// Reloads the matches through the presenter first, so RefreshGrid shows current data.
        /// </summary>
        private void butRefresh_Click(object sender, EventArgs e) {
            m_pres.RefreshAllMatches();
            RefreshGrid();
        }

        private void butRequest_Click(object sender, EventArgs e) {
            var selectedRows = m_gridMgr.GetSelectedRows();
            var teams = new List<Team>();
            foreach (var row in selectedRows) {
                // The cast assumes each selected row's Tag holds its Team. Any other Tag type
                // throws InvalidCastException.
                var team = (Team)row.Tag;
                teams.Add(team);
            }
            m_pres.RequestTeamOrders(teams);
            // Redraws the rows so that the status column reflects the request.
            RefreshGrid();
        }

        private void butRetrieve_Click(object sender, EventArgs e) {
            // Retrieval takes no selection and works on the presenter's own matches.
            m_pres.RetrieveTeamOrders();
            RefreshGrid();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileTeamSetupForm));
            gridTeams = new DataGridView();
            label1 = new Label();
            chkHideNotMobile = new CheckBox();
            butSelectAll = new Button();
            butSelNone = new Button();
            butRequest = new Button();
            butRetrieve = new Button();
            butClose = new Button();
            butRefresh = new Button();
            ((System.ComponentModel.ISupportInitialize)gridTeams).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(gridTeams, "gridTeams");
            gridTeams.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridTeams.MultiSelect = false;
            gridTeams.Name = "gridTeams";
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(chkHideNotMobile, "chkHideNotMobile");
            chkHideNotMobile.Name = "chkHideNotMobile";
            chkHideNotMobile.UseVisualStyleBackColor = true;
            chkHideNotMobile.CheckedChanged += new EventHandler(chkHideNotMobile_CheckedChanged);
            resources.ApplyResources(butSelectAll, "butSelectAll");
            butSelectAll.Name = "butSelectAll";
            butSelectAll.UseVisualStyleBackColor = true;
            butSelectAll.Click += new EventHandler(butSelectAll_Click);
            resources.ApplyResources(butSelNone, "butSelNone");
            butSelNone.Name = "butSelNone";
            butSelNone.UseVisualStyleBackColor = true;
            butSelNone.Click += new EventHandler(butSelNone_Click);
            resources.ApplyResources(butRequest, "butRequest");
            butRequest.Name = "butRequest";
            butRequest.UseVisualStyleBackColor = true;
            butRequest.Click += new EventHandler(butRequest_Click);
            resources.ApplyResources(butRetrieve, "butRetrieve");
            butRetrieve.Name = "butRetrieve";
            butRetrieve.UseVisualStyleBackColor = true;
            butRetrieve.Click += new EventHandler(butRetrieve_Click);
            resources.ApplyResources(butClose, "butClose");
            butClose.DialogResult = DialogResult.OK;
            butClose.Name = "butClose";
            butClose.UseVisualStyleBackColor = true;
            resources.ApplyResources(butRefresh, "butRefresh");
            butRefresh.Name = "butRefresh";
            butRefresh.UseVisualStyleBackColor = true;
            butRefresh.Click += new EventHandler(butRefresh_Click);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(butRefresh);
            this.Controls.Add(butClose);
            this.Controls.Add(butRetrieve);
            this.Controls.Add(butRequest);
            this.Controls.Add(butSelNone);
            this.Controls.Add(butSelectAll);
            this.Controls.Add(chkHideNotMobile);
            this.Controls.Add(label1);
            this.Controls.Add(gridTeams);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MobileTeamSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)gridTeams).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
