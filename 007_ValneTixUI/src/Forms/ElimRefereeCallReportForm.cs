/*
 * Shows the referee assignments for the bouts of an elimination round in three read-only grids: by
 * referee, by start time and by strip. The constructor loads saved display settings into the
 * checkboxes, sets up each grid's columns, gathers bouts with GetBouts and adds one row per item
 * to every grid. Cell text is written separately by UpdateCurrentTab, and only for the selected
 * tab. That happens on load, on a tab change, on a checkbox change and after the round choice
 * changes. Static preference fields, shared by every instance, carry the checkbox choices from one
 * opening of the form to the next.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using FTCommon = ValneTix.Common;

namespace ValneTix.UI.Forms
{
    public class ElimRefereeCallReportForm : Form, ILocalizable
    {
        /// <summary>
        /// The three static flags hold the last checkbox choices; the CheckedChanged handlers write
        /// them back, and the constructor reads them when the form opens.
        /// </summary>
        [FTCommon.FTPreference("CallReport", "ShowClubs")]
        static bool s_bShowClubs = true;

        [FTCommon.FTPreference("CallReport", "ShowDivisions")]
        static bool s_bShowDivisions = true;

        [FTCommon.FTPreference("CallReport", "ShowCountries")]
        static bool s_bShowCountries = true;

        public ElimRefereeCallReportForm(EliminationRound er)
		{
            // m_event supplies the event type, which UpdateBoutRow uses to pick a role label, and
            // the print header.
            m_round = er;
            m_event = er.ParentEvent;
            // Must run before the checkbox lines below, because the controls they set are created
            // here.
            InitializeComponent();
            FontFixer.FixFonts(this);

            // Initialize preference settings.
            IAuthorityData aData = AuthDataFactory.GetAuthData(er.ParentEvent.Authority);
            chkClubs.Checked     = s_bShowClubs;
            // Division display is disabled and left unchecked when the authority has no divisions,
            // whatever the saved flag says. Changing Checked raises CheckedChanged, whose handler
            // stores the new value back into the static flag.
            chkDivisions.Enabled = aData.HasDivisions;
            chkDivisions.Checked = s_bShowDivisions && aData.HasDivisions;
            chkCountries.Checked = s_bShowCountries;

            // Columns are defined before any rows are created, and one bout list feeds all three
            // grids.
            InitializeByRefGrid();
            InitializeByTimeGrid();
            InitializeByStripGrid();

            // rbNextRound starts unchecked in the designer, so the first fill shows the current
            // round.
            IEnumerable<EliminationBout> bouts = GetBouts();
            PopulateByRefGrid(bouts);
            PopulateByTimeGrid(bouts);
            PopulateByStripGrid(bouts);
        }

        /// <summary>
        /// Sorting is turned off so the row order built in PopulateByRefGrid stays as set; users
        /// may still resize columns.
        /// </summary>
        private void InitializeByRefGrid()
        {
            m_gridByRefMgr = new GridManager();
            m_gridByRefMgr.InitialzeGrid(gridByRef, false, false,
                GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_gridByRefMgr.AddTextColumn(GridColumnID.BoutNumber,    Properties.Strings.GridColumnHeader_BoutNum, Properties.Strings.GridColumnDesc_BoutNum);
            m_gridByRefMgr.AddTextColumn(GridColumnID.BoutRef1,      Properties.Strings.GridColumnHeader_Referee, Properties.Strings.GridColumnDesc_Referee);
            m_gridByRefMgr.AddTextColumn(GridColumnID.RefOrVideo,    Properties.Strings.GridColumnHeader_Role,    Properties.Strings.GridColumnDesc_Role);
            m_gridByRefMgr.AddTextColumn(GridColumnID.AssignedStrip, Properties.Strings.GridColumnHeader_StripNum, Properties.Strings.GridColumnDesc_StripNum);
            m_gridByRefMgr.AddTextColumn(GridColumnID.BoutTime,      Properties.Strings.GridColumnHeader_StripTime, Properties.Strings.GridColumnDesc_StripTime);
            m_gridByRefMgr.AddTextColumn(GridColumnID.BoutComp1,     Properties.Strings.GridColumnHeader_Competitor1, Properties.Strings.GridColumnDesc_Competitor1);
            m_gridByRefMgr.AddTextColumn(GridColumnID.BoutComp2,     Properties.Strings.GridColumnHeader_Competitor2, Properties.Strings.GridColumnDesc_Competitor2);

            m_gridByRefMgr.SetGridUnsortable();
            gridByRef.AllowUserToResizeColumns = true;
        }

        /// <summary>
        /// Turns each bout into one RefInBout per filled referee slot, up to four. A bout with
        /// referees in slots 1 and 2 therefore gives two rows. Byes are not filtered here, unlike
        /// the other two grids. Rows are sorted by referee last name, then by start time; a null
        /// start time sorts before any time. Each referee must have a non-null Person.
        /// </summary>
        private void PopulateByRefGrid(IEnumerable<EliminationBout> bouts)
        {
            var rff = new List<RefInBout>();
            foreach(var b in bouts)
            {
                if (b.Referee1 != null)
                    rff.Add(new RefInBout { Referee = b.Referee1, Bout = b });
                if (b.Referee2 != null)
                    rff.Add(new RefInBout { Referee = b.Referee2, Bout = b });
                if (b.Referee3 != null)
                    rff.Add(new RefInBout { Referee = b.Referee3, Bout = b });
                if (b.Referee4 != null)
                    rff.Add(new RefInBout { Referee = b.Referee4, Bout = b });
            }

            // Clearing matters because rbCurRound_CheckedChanged calls this again with a new bout
            // list.
            gridByRef.Rows.Clear();
            foreach (var rib in rff.OrderBy(rib => rib.Referee.Person.LastName).ThenBy(b => b.Bout.StartTime).ToList())
            {
                DataGridViewRow row = m_gridByRefMgr.CreateRow(rib);
                gridByRef.Rows.Add(row);
            }
        }

        /// <summary>
        /// Here BoutRef1 and BoutRef2 are shown under the Referee and Video headers, while the
        /// by-referee grid uses a single referee column plus a role column.
        /// </summary>
        private void InitializeByTimeGrid()
        {
            m_gridByTimeMgr = new GridManager();
            m_gridByTimeMgr.InitialzeGrid(gridByTime, false, false,
                GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutNumber,    Properties.Strings.GridColumnHeader_BoutNum, Properties.Strings.GridColumnDesc_BoutNum);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutTime,      Properties.Strings.GridColumnHeader_StripTime, Properties.Strings.GridColumnDesc_StripTime);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.AssignedStrip, Properties.Strings.GridColumnHeader_StripNum, Properties.Strings.GridColumnDesc_StripNum);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutComp1,     Properties.Strings.GridColumnHeader_Competitor1, Properties.Strings.GridColumnDesc_Competitor1);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutComp2,     Properties.Strings.GridColumnHeader_Competitor2, Properties.Strings.GridColumnDesc_Competitor2);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutRef1,      Properties.Strings.GridColumnHeader_Referee, Properties.Strings.GridColumnDesc_Referee);
            m_gridByTimeMgr.AddTextColumn(GridColumnID.BoutRef2,      Properties.Strings.GridColumnHeader_Video, Properties.Strings.GridColumnDesc_Video);

            m_gridByTimeMgr.SetGridUnsortable();
            gridByTime.AllowUserToResizeColumns = true;
        }

        /// <summary>
        /// Skips any bout with a bye on either side, then orders by start time and breaks ties by
        /// strip. StripNum is a string, so strips compare as text and "10" comes before "2".
        /// </summary>
        private void PopulateByTimeGrid(IEnumerable<EliminationBout> bouts)
        {
            gridByTime.Rows.Clear();

            foreach (EliminationBout b in bouts.Where(b => !b.TopBye && !b.BottomBye).OrderBy(b => b.StartTime).ThenBy(b => b.StripNum).ToList())
            {
                DataGridViewRow row = m_gridByTimeMgr.CreateRow(b);
                gridByTime.Rows.Add(row);
            }
        }

        private void InitializeByStripGrid()
        {
            m_gridByStripMgr = new GridManager();
            m_gridByStripMgr.InitialzeGrid(gridByStrip, false, false, 
                GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutNumber,    Properties.Strings.GridColumnHeader_BoutNum,      Properties.Strings.GridColumnDesc_BoutNum);
            m_gridByStripMgr.AddTextColumn(GridColumnID.AssignedStrip, Properties.Strings.GridColumnHeader_StripNum,    Properties.Strings.GridColumnDesc_StripNum);
            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutTime,      Properties.Strings.GridColumnHeader_StripTime,    Properties.Strings.GridColumnDesc_StripTime);
            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutComp1,     Properties.Strings.GridColumnHeader_Competitor1,  Properties.Strings.GridColumnDesc_Competitor1);
            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutComp2,     Properties.Strings.GridColumnHeader_Competitor2,  Properties.Strings.GridColumnDesc_Competitor2);
            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutRef1,      Properties.Strings.GridColumnHeader_Referee,      Properties.Strings.GridColumnDesc_Referee);
            m_gridByStripMgr.AddTextColumn(GridColumnID.BoutRef2,      Properties.Strings.GridColumnHeader_Video,        Properties.Strings.GridColumnDesc_Video);

            m_gridByStripMgr.SetGridUnsortable();
            gridByStrip.AllowUserToResizeColumns = true;
        }

        /// <summary>
        /// Uses the same bye filter as the time grid, with the sort keys swapped: strip first, then
        /// start time.
        /// </summary>
        private void PopulateByStripGrid(IEnumerable<EliminationBout> bouts)
        {
            gridByStrip.Rows.Clear();

            foreach (EliminationBout b in bouts.Where(b => !b.TopBye && !b.BottomBye).OrderBy(b => b.StripNum).ThenBy(b => b.StartTime).ToList())
            {
                DataGridViewRow row = m_gridByStripMgr.CreateRow(b);
                gridByStrip.Rows.Add(row);
            }
        }

        /// <summary>
        /// For each tree, walks the tables from last to first and stops at the first one where
        /// AllCompetitorsKnown is true. In current-round mode that table's bouts are taken. In
        /// next-round mode the table visited just before it is taken instead, which is the one
        /// after it in forward order. Example: tables A, B, C with B known and C not. Current gives
        /// B's bouts and next gives C's. If the last table is already known in next mode, there is
        /// nothing after it, so the walk goes on. A tree with no known table adds nothing.
        /// </summary>
        private IEnumerable<EliminationBout> GetBouts()
        {
            bool bNext = rbNextRound.Checked;

            var ftBouts = new List<EliminationBout>();

            foreach (EliminationTree et in m_round.Trees)
            {
                TreeTable tablePrev = null;
                foreach (TreeTable t in et.Tables.Reverse())
                {
                    if (t.AllCompetitorsKnown)
                    {
                        if (!bNext)
                        {
                            ftBouts.AddRange(t.Bouts);
                            break;
                        }

                        if (tablePrev != null)
                        {
                            ftBouts.AddRange(tablePrev.Bouts);
                            break;
                        }
                    }
                    // Recorded after the check, so on the following pass tablePrev is the table
                    // one step later in forward order.
                    tablePrev = t;
                }
            }
            return ftBouts;
        }

        private GridManager m_gridByTimeMgr;
        private GridManager m_gridByStripMgr;
        private GridManager m_gridByRefMgr;
        private EliminationRound m_round;
        private FencingEvent m_event;

        /// <summary>
        /// Pairs one referee with one bout so the same bout can appear once per referee in the
        /// by-referee grid. UpdateCurrentTab tells these rows apart from plain bout rows by the
        /// type in Tag.
        /// </summary>
        private class RefInBout
        {
            public ValneTix.Model.Core.Referee Referee;
            public ValneTix.Model.Core.EliminationBout Bout;
        }

        /// <summary>
        /// Any tab other than the time and strip tabs falls back to the by-referee grid. Only that
        /// grid's cells are rewritten, so hidden grids show old text until their tab is selected
        /// and this runs again.
        /// </summary>
        private void UpdateCurrentTab()
        {
            GridManager gridMgr;
            DataGridView grid;

            if (tabControl.SelectedTab == tabByTime)
            {
                grid = gridByTime;
                gridMgr = m_gridByTimeMgr;
            }
            else if (tabControl.SelectedTab == tabByStrip)
            {
                grid = gridByStrip;
                gridMgr = m_gridByStripMgr;
            }
            else
            {
                grid = gridByRef;
                gridMgr = m_gridByRefMgr;
            }

            foreach (DataGridViewRow row in grid.Rows)
            {
                RefInBout rib = null;
                EliminationBout eb = row.Tag as EliminationBout;
                // A Tag that is not an EliminationBout is cast to RefInBout, so every row's Tag
                // must be one of these two types.
                if (eb == null)
                {
                    rib = (RefInBout)row.Tag;
                    eb = rib.Bout;
                }

                UpdateBoutRow(row, gridMgr, eb, rib);
            }
        }

        /// <summary>
        /// Fills one row from its bout. The bout number is one-based, so BoutIndex 0 shows as "1".
        /// A missing strip or start time shows as empty, and the time uses the current culture's
        /// short time format. Each affiliation field is passed only when its checkbox is checked,
        /// and null otherwise.
        /// </summary>
        private void UpdateBoutRow(DataGridViewRow row, GridManager gridMgr, EliminationBout bout, RefInBout rib)
        {
            gridMgr.SetCellValue<string>(row, GridColumnID.BoutNumber, (bout.BoutIndex+1).ToString());
            gridMgr.SetCellValue<string>(row, GridColumnID.AssignedStrip, bout.StripNum ?? "");
            gridMgr.SetCellValue<string>(row, GridColumnID.BoutTime, bout.StartTime == null ? string.Empty : bout.StartTime.Value.ToShortTimeString());

            string comp1 = bout.Competitor1 == null ? "" : 
                            NameBuilder.BuildName(bout.Competitor1, false) + " " +
                            AffiliationBuilder.Build( chkClubs.Checked     ? bout.Competitor1.Club1 : null,
                                                      chkClubs.Checked     ? bout.Competitor1.Club2 : null,
                                                      chkDivisions.Checked ? bout.Competitor1.Division : null,
                                                      chkCountries.Checked ? bout.Competitor1.Country : null, true);
            gridMgr.SetCellValue<string>(row, GridColumnID.BoutComp1, comp1);

            string comp2 = bout.Competitor2 == null ? "" :
                            NameBuilder.BuildName(bout.Competitor2, false) + " " +
                            AffiliationBuilder.Build( chkClubs.Checked     ? bout.Competitor2.Club1 : null,
                                                      chkClubs.Checked     ? bout.Competitor2.Club2 : null,
                                                      chkDivisions.Checked ? bout.Competitor2.Division : null,
                                                      chkCountries.Checked ? bout.Competitor2.Country : null, true);
            gridMgr.SetCellValue<string>(row, GridColumnID.BoutComp2, comp2);

            // If rib is null, then we're producing a bout list, sorted by bout, and we need to display both refs.
            // If rib isn't null, we're producing a list of the reffing assignments for a referee, so we need to
            //  set the role based on the referee slot the ref occupies in the bout.
            if (rib == null)
            {
                gridMgr.SetCellValue<string>(row, GridColumnID.BoutRef1, BuildRefName(bout.Referee1));
                gridMgr.SetCellValue<string>(row, GridColumnID.BoutRef2, BuildRefName(bout.Referee2));
            }
            else
            { 
                // Roles apply only to individual events: slot 2 is labelled video and slots 3 or 4
                // assist. Everything else, including every slot in other event types, is labelled
                // referee. Referees are matched to slots with ==.
                bool bVideo   = m_event.Type == EventType.Individual && rib.Referee == bout.Referee2;
                bool bAssist  = m_event.Type == EventType.Individual && (rib.Referee == bout.Referee3 || rib.Referee == bout.Referee4);

                gridMgr.SetCellValue<string>(row, GridColumnID.BoutRef1,   BuildRefName(rib.Referee));
                gridMgr.SetCellValue<string>(row, GridColumnID.RefOrVideo, bVideo ? Properties.Strings.General_Video : bAssist ? Properties.Strings.General_Assist : Properties.Strings.General_Referee);
            }
        }

        /// <summary>
        /// Returns an empty string for an empty slot, so missing referees leave blank cells;
        /// otherwise the name is followed by an affiliation built from the same checkboxes.
        /// </summary>
        private string BuildRefName(Referee r)
        {
            return r==null ? "" : (
                NameBuilder.BuildName(r, false) + " " +
                AffiliationBuilder.Build(r, true, false, chkClubs.Checked, chkDivisions.Checked, chkCountries.Checked));
        }

        /// <summary>
        /// Fills the cells for the tab selected at first show, index 0, which is the by-referee
        /// tab.
        /// </summary>
        private void CallReportForm_Load(object sender, EventArgs e)
        {
            UpdateCurrentTab();
        }

        /// <summary>
        /// Only rbCurRound has this handler wired, but both radio buttons share one container, so
        /// picking either one changes rbCurRound's Checked state and lands here. All three grids
        /// are refilled from the new bout list, then the visible grid gets its cell text.
        /// </summary>
        private void rbCurRound_CheckedChanged(object sender, EventArgs e)
        {
            IEnumerable<EliminationBout> bouts = GetBouts();

            PopulateByRefGrid(bouts);
            PopulateByTimeGrid(bouts);
            PopulateByStripGrid(bouts);

            UpdateCurrentTab();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCurrentTab();
        }

        /// <summary>
        /// Prints whichever grid is on screen; UpdateCurrentTab has already filled that grid's
        /// cells, because the tab change triggered it.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            DataGridView grid;

            if (tabControl.SelectedTab == tabByTime)
                grid = gridByTime;
            else if (tabControl.SelectedTab == tabByStrip)
                grid = gridByStrip;
            else
                grid = gridByRef;

            ReportHeader sHeader = Report.GetEventReportHeader(Properties.Strings.ElimRefereeCallReportForm_Referee_Call_Report, "", m_event);
            PrintUtil.PrintReportGrid(sHeader, grid, 1, null, false, false, null);
        }

        /// <summary>
        /// Each checkbox handler saves its choice to the static flag, then rewrites only the
        /// visible grid.
        /// </summary>
        private void chkClubs_CheckedChanged(object sender, EventArgs e)
        {
            s_bShowClubs = chkClubs.Checked;
            UpdateCurrentTab();
        }

        private void chkDivisions_CheckedChanged(object sender, EventArgs e)
        {
            s_bShowDivisions = chkDivisions.Checked;
            UpdateCurrentTab();
        }

        private void chkCountries_CheckedChanged(object sender, EventArgs e)
        {
            s_bShowCountries = chkCountries.Checked;
            UpdateCurrentTab();
        }

        /// <summary>
        /// Sets the saved flags to show countries only. Only forms built after this call pick up
        /// the change, since the constructor is the only place that reads the flags.
        /// </summary>
        public static void ApplyFIESettings()
        {
            s_bShowClubs     = false;
            s_bShowDivisions = false;
            s_bShowCountries = true;
        }

        private IContainer components;
        private DataGridView gridByTime;
        private Button butOk;
        private Button butPrint;
        private CheckBox chkClubs;
        private CheckBox chkDivisions;
        private CheckBox chkCountries;
        private Label label2;
        private FlowLayoutPanel flowLayoutPanel1;
        private TabControl tabControl;
        private TabPage tabByTime;
        private TabPage tabByStrip;
        private DataGridView gridByStrip;
        private Panel panelBottom;
        private TabPage tabByRef;
        private DataGridView gridByRef;
        private Label label1;
        private FlowLayoutPanel flowLayoutPanel2;
        private RadioButton rbCurRound;
        private RadioButton rbNextRound;

        /// <summary>
        /// Disposes the designer's component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The tab order is by-referee, by-time, by-strip, so index 0 is the
        /// by-referee tab. rbCurRound starts checked, the grids are read-only, and the button,
        /// checkbox, tab, radio and Load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ElimRefereeCallReportForm));
            gridByTime = new DataGridView();
            butOk = new Button();
            butPrint = new Button();
            chkClubs = new CheckBox();
            chkDivisions = new CheckBox();
            chkCountries = new CheckBox();
            label2 = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            tabControl = new TabControl();
            tabByRef = new TabPage();
            gridByRef = new DataGridView();
            tabByTime = new TabPage();
            tabByStrip = new TabPage();
            gridByStrip = new DataGridView();
            panelBottom = new Panel();
            label1 = new Label();
            flowLayoutPanel2 = new FlowLayoutPanel();
            rbCurRound = new RadioButton();
            rbNextRound = new RadioButton();
            ((ISupportInitialize)gridByTime).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            tabControl.SuspendLayout();
            tabByRef.SuspendLayout();
            ((ISupportInitialize)gridByRef).BeginInit();
            tabByTime.SuspendLayout();
            tabByStrip.SuspendLayout();
            ((ISupportInitialize)gridByStrip).BeginInit();
            panelBottom.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // gridByTime
            // 
            gridByTime.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(gridByTime, "gridByTime");
            gridByTime.Name = "gridByTime";
            gridByTime.ReadOnly = true;
            // 
            // butOk
            // 
            resources.ApplyResources(butOk, "butOk");
            butOk.DialogResult = DialogResult.OK;
            butOk.Name = "butOk";
            butOk.UseVisualStyleBackColor = true;
            // 
            // butPrint
            // 
            resources.ApplyResources(butPrint, "butPrint");
            butPrint.Name = "butPrint";
            butPrint.UseVisualStyleBackColor = true;
            butPrint.Click += new EventHandler(butPrint_Click);
            // 
            // chkClubs
            // 
            resources.ApplyResources(chkClubs, "chkClubs");
            chkClubs.Name = "chkClubs";
            chkClubs.UseVisualStyleBackColor = true;
            chkClubs.CheckedChanged += new EventHandler(chkClubs_CheckedChanged);
            // 
            // chkDivisions
            // 
            resources.ApplyResources(chkDivisions, "chkDivisions");
            chkDivisions.Name = "chkDivisions";
            chkDivisions.UseVisualStyleBackColor = true;
            chkDivisions.CheckedChanged += new EventHandler(chkDivisions_CheckedChanged);
            // 
            // chkCountries
            // 
            resources.ApplyResources(chkCountries, "chkCountries");
            chkCountries.Name = "chkCountries";
            chkCountries.UseVisualStyleBackColor = true;
            chkCountries.CheckedChanged += new EventHandler(chkCountries_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(label2);
            flowLayoutPanel1.Controls.Add(chkClubs);
            flowLayoutPanel1.Controls.Add(chkDivisions);
            flowLayoutPanel1.Controls.Add(chkCountries);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabByRef);
            tabControl.Controls.Add(tabByTime);
            tabControl.Controls.Add(tabByStrip);
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
            // 
            // tabByRef
            // 
            tabByRef.Controls.Add(gridByRef);
            resources.ApplyResources(tabByRef, "tabByRef");
            tabByRef.Name = "tabByRef";
            tabByRef.UseVisualStyleBackColor = true;
            // 
            // gridByRef
            // 
            gridByRef.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(gridByRef, "gridByRef");
            gridByRef.Name = "gridByRef";
            gridByRef.ReadOnly = true;
            // 
            // tabByTime
            // 
            tabByTime.Controls.Add(gridByTime);
            resources.ApplyResources(tabByTime, "tabByTime");
            tabByTime.Name = "tabByTime";
            tabByTime.UseVisualStyleBackColor = true;
            // 
            // tabByStrip
            // 
            tabByStrip.Controls.Add(gridByStrip);
            resources.ApplyResources(tabByStrip, "tabByStrip");
            tabByStrip.Name = "tabByStrip";
            tabByStrip.UseVisualStyleBackColor = true;
            // 
            // gridByStrip
            // 
            gridByStrip.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(gridByStrip, "gridByStrip");
            gridByStrip.Name = "gridByStrip";
            gridByStrip.ReadOnly = true;
            // 
            // panelBottom
            // 
            panelBottom.Controls.Add(butOk);
            panelBottom.Controls.Add(butPrint);
            panelBottom.Controls.Add(flowLayoutPanel1);
            resources.ApplyResources(panelBottom, "panelBottom");
            panelBottom.Name = "panelBottom";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(label1);
            flowLayoutPanel2.Controls.Add(rbCurRound);
            flowLayoutPanel2.Controls.Add(rbNextRound);
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // rbCurRound
            // 
            resources.ApplyResources(rbCurRound, "rbCurRound");
            rbCurRound.Checked = true;
            rbCurRound.Name = "rbCurRound";
            rbCurRound.TabStop = true;
            rbCurRound.UseVisualStyleBackColor = true;
            rbCurRound.CheckedChanged += new EventHandler(rbCurRound_CheckedChanged);
            // 
            // rbNextRound
            // 
            resources.ApplyResources(rbNextRound, "rbNextRound");
            rbNextRound.Name = "rbNextRound";
            rbNextRound.TabStop = true;
            rbNextRound.UseVisualStyleBackColor = true;
            // 
            // ElimRefereeCallReportForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(tabControl);
            Controls.Add(flowLayoutPanel2);
            Controls.Add(panelBottom);
            Name = "ElimRefereeCallReportForm";
            ShowInTaskbar = false;
            Load += new EventHandler(CallReportForm_Load);
            ((ISupportInitialize)gridByTime).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            tabControl.ResumeLayout(false);
            tabByRef.ResumeLayout(false);
            ((ISupportInitialize)gridByRef).EndInit();
            tabByTime.ResumeLayout(false);
            tabByStrip.ResumeLayout(false);
            ((ISupportInitialize)gridByStrip).EndInit();
            panelBottom.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
