/*
 * Shows the competitors of one event in an editable grid. A presenter holds the event and saves
 * changes, and a logic object chosen by event type builds rows, adds its own columns and handles
 * edits. The constructor creates the presenter and picks the logic; the Load handler builds the
 * columns and fills the grid. User edits go from the grid handlers to the presenter and then to a
 * save. The presenter calls back through the ICompetitorListView methods to prompt the user or
 * refresh rows. m_bFilling must be set around any code that writes cells, so those writes are not
 * treated as user edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The competitors of one event: registration, check-in, fees and notes. What differs between
    /// individual and team events is kept in the logic object chosen by the event type.
    /// </summary>
    internal class CompetitorListForm : FTForm, ICompetitorListView, IFIEXmlImportResponder, ILocalizable
    {
        /// <summary>
        /// Holds the current event, the tournament and the unit of work. Every save goes through
        /// its OnSaveChanges.
        /// </summary>
        private CompetitorListPresenter m_pres;
        /// <summary>
        /// The team or individual logic object, fixed in the constructor from the event type and
        /// never changed afterwards.
        /// </summary>
        private ICompetitorsListFormLogic m_logic;
        /// <summary>
        /// Created in the Load handler, not in the constructor. Anything that uses it must run at
        /// or after Load.
        /// </summary>
        private GridManager m_gridMgr;
        /// <summary>
        /// The authority data for the event's authority, handed to the logic object when it is
        /// created.
        /// </summary>
        private IAuthorityData m_authData;
        // Set while rows are filled, so the value-changed handler ignores the grid's own updates.
        private bool m_bFilling;

        /// <summary>
        /// The presenter is created and registered before the controls exist. OnSelectEvent both
        /// sets the presenter's current event and returns it.
        /// </summary>
        public CompetitorListForm(IUnitOfWork uow, long tournID, long eventID)
        {
            m_pres = new CompetitorListPresenter(uow, this, tournID);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            FencingEvent ev = m_pres.OnSelectEvent(eventID);
            m_authData = AuthDataFactory.GetAuthData(ev.Authority);
            // Any event type other than Team gets the individual logic.
            if (ev.Type == EventType.Team)
                m_logic = new CompetitorListFormTeamLogic(this, m_pres, m_authData);
            else
                m_logic = new CompetitorListFormIndividualLogic(this, m_pres, m_authData);

            this.Text = Strings.CompetitorListForm_Title + " - " + EventNameBuilder.Build(ev);
        }

        /// <summary>
        /// Order matters here. The grid manager must exist before columns are added, and the
        /// columns must exist before the club lists are filled and the rows are built.
        /// </summary>
        private void CompetitorListForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(grid, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            m_gridMgr.RowButtonClicked += OnRowButtonClicked;
            grid.CellValidating += grid_CellValidating;
            grid.CellValueChanged += grid_CellValueChanged;
            // A check-in click changes the cell at once, without leaving edit mode first.
            grid.CurrentCellDirtyStateChanged += (s, a) => { if (grid.CurrentCell is CheckInCell) grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };

            // The columns common to both kinds of event come first; the logic adds the rest.
            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);
            // The check-in column is built by hand around a CheckInCell template. Its Tag holds
            // the GridColumnID, which the cell handlers cast back to find out what was edited.
            DataGridViewColumn colCheckIn = new DataGridViewColumn(new CheckInCell());
            colCheckIn.Name = GridColumnID.CheckIn.ToString();
            colCheckIn.Tag = GridColumnID.CheckIn;
            colCheckIn.HeaderText = Strings.GridColumnHeader_CheckIn;
            colCheckIn.ToolTipText = Strings.GridColumnDesc_CheckIn;
            colCheckIn.Width = CheckInCell.kControlWidth;
            colCheckIn.MinimumWidth = CheckInCell.kControlWidth;
            grid.Columns.Add(colCheckIn);
            // The membership-check column and its button are shown only when the logic reports
            // that membership checks are available for this event.
            if (m_logic.IsMemCheckAvailable)
                m_gridMgr.AddButtonColumn(GridColumnID.CheckMem, Strings.MemCheck_MemCheck, true);
            m_gridMgr.AddCurrencyColumn(GridColumnID.RegPaid, true, Strings.GridColumnHeader_RegPaid, Strings.GridColumnDesc_RegPaid);
            m_gridMgr.AddCurrencyColumn(GridColumnID.EventPaid, true, Strings.GridColumnHeader_EventPaid, Strings.GridColumnDesc_EventPaid);
            // SetupGrid adds the logic's own columns after the common ones. UpdateGridColumns then
            // adjusts them for the current event.
            m_logic.SetupGrid(m_gridMgr);
            m_logic.UpdateGridColumns(m_gridMgr, m_pres.CurEvent);
            // Each column is as wide as its heading and contents; the grid scrolls sideways.
            m_gridMgr.ResizeColumnsToContents();
            // Fills the ClubName and Club2Name combo columns. It runs after all columns are added
            // and before any rows are built.
            UpdateClubLists();

            PopulateGrid();

            butCheckMem.Visible = m_logic.IsMemCheckAvailable;
            butPrintTeamForms.Visible = m_pres.CurEvent.Type == EventType.Team;
            // In check-in mode, the buttons that add, import or remove competitors are disabled.
            // Check-in, fee, print and membership actions stay available.
            if (AppInitializer.CheckInMode)
            {
                butAdd.Enabled = false;
                butImport.Enabled = false;
                butImportXml.Enabled = false;
                butRemove.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds every row from the event's competitor list. The grid's current contents and
        /// selection are discarded.
        /// </summary>
        private void PopulateGrid()
        {
            m_bFilling = true;
            grid.Rows.Clear();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            // The logic may return null for a competitor, and that competitor gets no row.
            foreach (Competitor c in m_pres.CurEvent.AllCompetitors)
            {
                DataGridViewRow row = m_logic.CompetitorToGridRow(m_gridMgr, c);
                if (row != null)
                    rows.Add(row);
            }
            // Adding all the rows in one AddRange, rather than one at a time, keeps to a single
            // batch update of the grid.
            grid.Rows.AddRange(rows.ToArray());
            m_gridMgr.ReSortGrid();
            grid.ClearSelection();
            // The flag is cleared before UpdateCounts, because that method only writes a label,
            // not grid cells.
            m_bFilling = false;
            UpdateCounts();
        }

        private void UpdateCounts()
        {
            // With 24 competitors, 20 checked in, 3 absent and 1 scratched, the label reads like
            // "<label>: 24    <label>: 20    <label>: 3    <label>: 1". The four gaps are each
            // four spaces wide.
            lblCounts.Text = string.Format("{0}: {1}    {2}: {3}    {4}: {5}    {6}: {7}",
                Strings.CompetitorListForm_CompetitorsInEvent, m_pres.CurEvent.AllCompetitors.Count(),
                Strings.CompetitorListForm_CheckedIn, m_pres.NumCheckedIn,
                Strings.CompetitorListForm_Absent, m_pres.NumAbsent,
                Strings.CompetitorListForm_Scratched, m_pres.NumScratched);
        }

        /// <summary>
        /// While dual-screen check-in is on, the competitor being checked in sees the entry on the
        /// second screen until the next check-in or until this list closes.
        /// </summary>
        private void ShowOnSecondScreen(Competitor c)
        {
            // The second screen is the first screen that is not primary. With only one monitor,
            // nothing is shown, even when dual-screen check-in is on.
            Screen scr = Screen.AllScreens.FirstOrDefault(s => !s.Primary);
            if (!MainWindow.DualScreenCheckIn || scr == null)
                return;
            // Any confirmation window still open from an earlier check-in is closed first, so only
            // one is ever shown. ToList copies the owned forms before closing them, because
            // closing changes OwnedForms.
            foreach (Form f in OwnedForms.OfType<DualScreenConfirmCheckInForm>().ToList())
                f.Close();
            // Passing this as the owner ties the window to the list, so it closes when the list
            // closes.
            new DualScreenConfirmCheckInForm(c, scr).Show(this);
        }

        /// <summary>
        /// Redraws one row from its competitor. The flag stops the cell writes from going back to
        /// the presenter as edits.
        /// </summary>
        private void RefreshRow(DataGridViewRow row)
        {
            m_bFilling = true;
            m_logic.RefreshGridRow(row, m_gridMgr);
            m_bFilling = false;
        }

        #region Grid events

        /// <summary>
        /// Edit and CheckMem buttons go to the logic with the clicked row. Clicks from any other
        /// button column are ignored.
        /// </summary>
        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            if (colID == GridColumnID.Edit)
                m_logic.EditCompetitor(row);
            else if (colID == GridColumnID.CheckMem)
                m_logic.CheckMembership(row);
        }

        /// <summary>
        /// Setting e.Cancel to true keeps the user in the cell until the logic accepts the value.
        /// Cells written while m_bFilling is set are not validated.
        /// </summary>
        private void grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null || m_bFilling)
                return;
            GridColumnID colID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            e.Cancel = m_logic.GridCellValidating(cell, colID, e.FormattedValue, (Competitor)grid.Rows[e.RowIndex].Tag);
        }

        /// <summary>
        /// Handles user edits only. Changes made while m_bFilling is set, or for a header row with
        /// no cell, are skipped.
        /// </summary>
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null || m_bFilling)
                return;
            GridColumnID colID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            Competitor c = (Competitor)row.Tag;

            switch (colID)
            {
                // The check-in state is saved only when the presenter accepts the change. The row
                // is refreshed either way, so it shows the state the presenter holds. This case
                // returns early so the save at the end is not repeated.
                case GridColumnID.CheckIn:
                    // A refused change (for example past a post-start scratch) puts the old state back.
                    if (m_pres.OnChangeCheckInState(c, (CheckInState)cell.Value))
                    {
                        m_pres.OnSaveChanges();
                        if ((CheckInState)cell.Value == CheckInState.CheckedIn)
                            ShowOnSecondScreen(c);
                    }
                    RefreshRow(row);
                    UpdateCounts();
                    return;
                case GridColumnID.RegPaid:
                    // An empty fee cell counts as 0. The registration fee goes through the
                    // presenter, while the event fee is set directly on the competitor. Both are
                    // saved by the OnSaveChanges call at the end.
                    m_pres.OnSetRegFeePaid(c, Convert.ToSingle(cell.Value ?? 0f));
                    break;
                case GridColumnID.EventPaid:
                    c.EventFeePaid = Convert.ToSingle(cell.Value ?? 0f);
                    break;
                case GridColumnID.RegNotes:
                    m_pres.OnSetRegNotes(c, cell.Value as string ?? "");
                    break;
                case GridColumnID.PreQual:
                    // The competitor is pre-qualified only when the cell holds a true bool. Null
                    // or any other value clears the flag.
                    c.PreQualified = cell.Value is bool && (bool)cell.Value;
                    break;
                default:
                    // Columns not handled above belong to the logic. When it returns false,
                    // nothing is saved.
                    if (!m_logic.GridCellValueChanged(c, cell, m_gridMgr, colID))
                        return;
                    break;
            }
            m_pres.OnSaveChanges();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// The presenter adds the new rows itself, through UpdateAfterCompetitorsAdded, so there is
        /// no repopulate here.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {
            m_logic.AddCompetitors();
        }

        private void butImport_Click(object sender, EventArgs e)
        {
            // The grid is rebuilt only when the logic reports that the import did something.
            if (m_logic.ImportCompetitors())
                PopulateGrid();
        }

        private void butImportXml_Click(object sender, EventArgs e)
        {
            // Team rosters are read by the team logic's own import form, which picks its files.
            string fname = null;
            // For individual events, cancelling the file dialog stops the import before the logic
            // is called. For team events, fname stays null.
            if (m_pres.CurEvent.Type != EventType.Team)
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "XML (*.xml)|*.xml";
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    fname = dlg.FileName;
                }
            }
            if (m_logic.ImportFIEXmlCompetitors(fname))
                PopulateGrid();
        }

        /// <summary>
        /// The user must confirm first. Answering No leaves every competitor unchanged.
        /// </summary>
        private void butCheckInAll_Click(object sender, EventArgs e)
        {
            if (!UIUtil.ShowYesNoPrompt(Strings.CompetitorListForm_ConfirmCheckInAll, Strings.CompetitorListForm_CheckInAll, true))
                return;
            // Only absent competitors are checked in; scratched ones stay scratched.
            foreach (Competitor c in m_pres.CurEvent.AllCompetitors.ToList())
            {
                // Once an event has started, and post-start check-in is on, the post-start state
                // decides who is absent. Otherwise the normal state is used.
                CheckInState state = m_pres.CurEvent.PostStartCheckIn && m_pres.CurEvent.IsStarted ? c.PostStartCheckInState : c.CheckInState;
                if (state == CheckInState.Absent)
                    m_pres.OnChangeCheckInState(c, CheckInState.CheckedIn);
            }
            // One save covers every change made in the loop, and then the grid is rebuilt to show
            // them.
            m_pres.OnSaveChanges();
            PopulateGrid();
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            // Only the normal check-in state is tested here; the post-start state plays no part.
            // With no scratched competitors, a warning is shown and nothing is asked.
            List<Competitor> scratched = m_pres.CurEvent.AllCompetitors.Where(c => c.CheckInState == CheckInState.Scratched).ToList();
            if (!scratched.Any())
            {
                UIUtil.ShowWarning(Strings.CompetitorListForm_OnlyRemoveScratched);
                return;
            }
            if (!UIUtil.ShowYesNoPrompt(Strings.CompetitorListForm_ConfirmRemoveScratched, Strings.CompetitorListForm_ConfirmRemoveTitle, true))
                return;
            foreach (Competitor c in scratched)
                m_pres.OnRemoveCompetitor(c);
            PopulateGrid();
        }

        private void butCheckMem_Click(object sender, EventArgs e)
        {
            // With no rows selected, every row in the grid is checked. The ToList copy gives the
            // logic a fixed list of rows.
            IEnumerable<DataGridViewRow> rows = m_gridMgr.GetSelectedRows();
            if (!rows.Any())
                rows = grid.Rows.Cast<DataGridViewRow>().ToList();
            // Saves and rebuilds only when the logic reports that something changed.
            if (m_logic.CheckAllMemberships(rows))
            {
                m_pres.OnSaveChanges();
                PopulateGrid();
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader header = Report.GetEventReportHeader(Strings.CompetitorListForm_CompetitorList, null, m_pres.CurEvent);
            // Font size, header and flags are passed to the logic, which builds the document from
            // the grid manager. The using block disposes the document after printing.
            using (PrintDocument doc = m_logic.GetPrintDocument(m_gridMgr, header, 10, false, true, true))
            {
                PrintUtil.PrintDocument(doc, false);
            }
        }

        private void butPrintTeamForms_Click(object sender, EventArgs e)
        {
            m_logic.PrintTeamForms();
        }

        /// <summary>
        /// Only Enter starts a check-in; other keys type normally. Text is trimmed, so spaces
        /// around a scanned or typed number don't matter.
        /// </summary>
        private void txtQuickCheckIn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            m_pres.OnCheckInByMemberNum(txtQuickCheckIn.Text.Trim());
            // Selecting the text lets the next number typed replace it. SuppressKeyPress stops the
            // Enter from reaching the text box.
            txtQuickCheckIn.SelectAll();
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// EndEdit commits any cell still being edited, so its change handler runs and saves before
        /// the logic stores the column layout.
        /// </summary>
        private void CompetitorListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            grid.EndEdit();
            m_logic.PersistColumns(m_gridMgr);
        }

        #endregion

        #region ICompetitorListView

        /// <summary>
        /// id is always overwritten with the dialog's EditedPersonID, even when the user cancels.
        /// The return value is true only when the dialog closes with OK.
        /// </summary>
        public bool EditPersonDetails(ref long id)
        {
            using (EditPersonForm dlg = new EditPersonForm(m_pres.UnitOfWork, id, m_pres.CurEvent.Authority, m_pres.Tournament))
            {
                DialogResult result = dlg.ShowDialog();
                id = dlg.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// arg is the grid row the presenter was given for this edit. per is not used here; the
        /// logic refreshes the row itself.
        /// </summary>
        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            m_bFilling = true;
            m_logic.UpdateCompetitorRowAfterEdit((DataGridViewRow)arg, m_gridMgr);
            m_bFilling = false;
        }

        /// <summary>
        /// Both club combo columns get the same list, shown by the club's Name property.
        /// </summary>
        public void UpdateClubLists()
        {
            IEnumerable<FencingClub> clubs = m_pres.OnGetClubs();
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, clubs, "Name");
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Club2Name, clubs, "Name");
        }

        public void WarnFencerNotFound(string memNum)
        {
            UIUtil.ShowWarning(string.Format(Strings.CompetitorListForm_MemberNumNoMatch, memNum));
        }

        /// <summary>
        /// The competitor is shown on the second screen before any prompt. With no note and no
        /// flags set, the check-in goes ahead without asking.
        /// </summary>
        public bool ConfirmQuickCheckIn(Competitor c, string note, bool bNoMem, bool bRegFee, bool bNeedDOB)
        {
            ShowOnSecondScreen(c);
            if (string.IsNullOrEmpty(note) && !bNoMem && !bRegFee && !bNeedDOB)
                return true;

            // Builds one line per problem under a heading with the competitor's name, and then a
            // closing question. For example, an unpaid fee plus a missing birthdate gives the
            // heading, two warning lines, a blank line and the question.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(Strings.CompetitorListForm_WarningsPleaseNote, NameBuilder.BuildName(c)));
            if (!string.IsNullOrEmpty(note))
                sb.AppendLine(Strings.CompetitorListForm_WarningNote1 + " " + note + " " + Strings.CompetitorListForm_WarningNote2);
            if (bNoMem)
                sb.AppendLine(Strings.CompetitorListForm_WarningMembership);
            if (bRegFee)
                sb.AppendLine(Strings.CompetitorListForm_WarningUnpaid);
            if (bNeedDOB)
                sb.AppendLine(Strings.CompetitorListForm_WarningUnverifiedBirthdate);
            sb.AppendLine();
            sb.Append(Strings.CompetitorListForm_WarningsContinue);
            return UIUtil.ShowYesNoPrompt(sb.ToString(), Strings.CompetitorListForm_WarningsTitle, false);
        }

        /// <summary>
        /// A competitor with no row in the grid still updates the counts. With scrolling asked for,
        /// the competitor's row becomes the only selection and the top visible row.
        /// </summary>
        public void UpdateAfterQuickCheckIn(Competitor c, bool bScrollToCompetitor)
        {
            DataGridViewRow row = m_gridMgr.GetRowFor<Competitor>(c);
            if (row != null)
            {
                RefreshRow(row);
                if (bScrollToCompetitor)
                {
                    grid.ClearSelection();
                    row.Selected = true;
                    grid.FirstDisplayedScrollingRowIndex = row.Index;
                }
            }
            UpdateCounts();
        }

        /// <summary>
        /// Returns the user's Yes or No on adding a person who is already entered in this event.
        /// </summary>
        public bool WarnFencerAlreadyInEvent(Person p)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.CompetitorListForm__AlreadyInEvent, NameBuilder.MakeLongName(p)),
                Strings.CompetitorListForm_AddCompetitors, false);
        }

        public bool ConfirmAddAsCheckedIn()
        {
            return UIUtil.ShowYesNoPrompt(Strings.CompetitorListForm_ShouldMarkAsCheckedIn, Strings.CompetitorListForm_ShouldMarkAsCheckedInTitle, false);
        }

        /// <summary>
        /// New competitors are appended and selected, not rebuilt from scratch. Rows the logic
        /// returns as null are skipped, and the grid is re-sorted once after all are added.
        /// </summary>
        public void UpdateAfterCompetitorsAdded(List<Competitor> newCompetitors)
        {
            m_bFilling = true;
            grid.ClearSelection();
            foreach (Competitor c in newCompetitors)
            {
                DataGridViewRow row = m_logic.CompetitorToGridRow(m_gridMgr, c);
                if (row == null)
                    continue;
                grid.Rows.Add(row);
                row.Selected = true;
            }
            m_gridMgr.ReSortGrid();
            m_bFilling = false;
            UpdateCounts();
        }

        public void ShowError(FTErrorCode code)
        {
            UIUtil.ShowError(code, "CompetitorListForm");
        }

        public bool ConfirmPersistChangesInEvent()
        {
            return UIUtil.ShowYesNoPrompt(Strings.CompetitorListForm_ApplyChanges, Strings.CompetitorListForm_CompetitorChanges, false);
        }

        /// <summary>
        /// Returns true only when the team dialog closes with OK. The dialog edits t directly.
        /// </summary>
        public bool EditTeamDetails(Team t)
        {
            using (EditTeamForm dlg = new EditTeamForm(m_pres.UnitOfWork, t, (TeamEvent)m_pres.CurEvent, m_pres.Tournament.ID))
            {
                return dlg.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// row is the grid row passed to the presenter for this team. The flag keeps the refresh
        /// from being taken as a user edit.
        /// </summary>
        public void UpdateTeamAfterEdit(object row)
        {
            m_bFilling = true;
            m_logic.UpdateCompetitorRowAfterEdit((DataGridViewRow)row, m_gridMgr);
            m_bFilling = false;
        }

        public void AnnounceLostConnection()
        {
            UIUtil.ShowError(FTErrorCode.NHibernate_LostConnection, "CompetitorListForm");
        }

        #endregion

        #region IFIEXmlImportResponder

        /// <summary>
        /// Every IFIEXmlImportResponder method below passes its arguments unchanged to this one
        /// shared dialogs object, created along with the form.
        /// </summary>
        private readonly FIEXmlImportDialogs m_importDialogs = new FIEXmlImportDialogs();

        public bool SynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync,
            PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
            => m_importDialogs.SynchronizePerson(uow, ftPer, extPer, fieldsToSync, perSync, clubMap);

        public bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync)
            => m_importDialogs.SynchronizeClub(uow, ftClub, extClub, fieldsToSync);

        public Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
            => m_importDialogs.MatchSimilarPeople(matchList, clubMap);

        public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
            => m_importDialogs.MatchSimilarClubs(matchList);

        #endregion

        #region Windows Form Designer generated code

        private Label lblCounts;
        private Label lblQuickCheckIn;
        private TextBox txtQuickCheckIn;
        private DataGridView grid;
        private Button butAdd, butImport, butImportXml, butCheckInAll, butRemove, butCheckMem, butPrint, butPrintTeamForms, butClose;
        private FlowLayoutPanel buttonPanel;

        /// <summary>
        /// The close button's DialogResult is OK and it is also the form's CancelButton, so Escape
        /// closes the list. The bottom buttons appear in the panel in the order BottomButton
        /// creates them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCounts = new Label();
            this.lblQuickCheckIn = new Label();
            this.txtQuickCheckIn = new TextBox();
            this.grid = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCounts
            // 
            this.lblCounts.Location = new System.Drawing.Point(12, 12);
            this.lblCounts.Size = new System.Drawing.Size(600, 20);
            // 
            // lblQuickCheckIn, txtQuickCheckIn: Enter checks in the fencer with that member number
            // 
            this.lblQuickCheckIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblQuickCheckIn.Location = new System.Drawing.Point(680, 12);
            this.lblQuickCheckIn.Size = new System.Drawing.Size(150, 20);
            this.lblQuickCheckIn.Text = Strings.GridColumnHeader_CheckIn + " #";
            this.lblQuickCheckIn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtQuickCheckIn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtQuickCheckIn.Location = new System.Drawing.Point(836, 10);
            this.txtQuickCheckIn.Size = new System.Drawing.Size(152, 21);
            this.txtQuickCheckIn.KeyDown += new KeyEventHandler(this.txtQuickCheckIn_KeyDown);
            // 
            // grid
            // 
            this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grid.Location = new System.Drawing.Point(12, 40);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(976, 460);
            // 
            // the buttons along the bottom
            // 
            this.buttonPanel = new FlowLayoutPanel();
            this.buttonPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonPanel.Location = new System.Drawing.Point(9, 509);
            this.buttonPanel.Size = new System.Drawing.Size(982, 36);
            this.buttonPanel.WrapContents = false;
            this.butAdd = BottomButton(Strings.CompetitorListForm_AddCompetitors, this.butAdd_Click);
            this.butImport = BottomButton(Strings.Button_Import, this.butImport_Click);
            this.butImportXml = BottomButton(Strings.RegRoundControl_Import_FIE_XML, this.butImportXml_Click);
            this.butCheckInAll = BottomButton(Strings.CompetitorListForm_CheckInAll, this.butCheckInAll_Click);
            this.butRemove = BottomButton(Strings.CompetitorListForm_RemoveScratched, this.butRemove_Click);
            this.butCheckMem = BottomButton(Strings.MemCheck_MemCheck, this.butCheckMem_Click);
            this.butPrint = BottomButton(Strings.Button_Print, this.butPrint_Click);
            this.butPrintTeamForms = BottomButton(Strings.CompetitorListForm_PrintTeamForms, this.butPrintTeamForms_Click);
            this.butClose = BottomButton(Strings.Button_Close, null);
            this.butClose.DialogResult = DialogResult.OK;
            // 
            // CompetitorListForm
            // 
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(1000, 550);
            this.Controls.Add(this.lblCounts);
            this.Controls.Add(this.lblQuickCheckIn);
            this.Controls.Add(this.txtQuickCheckIn);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.buttonPanel);
            this.MinimizeBox = false;
            this.Name = "CompetitorListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.CompetitorListForm_FormClosing);
            this.Load += new EventHandler(this.CompetitorListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A null click handler leaves the button without a Click handler; the close button relies
        /// on its DialogResult instead.
        /// </summary>
        private Button BottomButton(string text, EventHandler click)
        {
            // Each button is as wide as its text, the row in the order they are made.
            Button but = new Button();
            but.AutoSize = true;
            // The minimum size keeps a short label from making the button smaller than 75 by 28.
            but.MinimumSize = new System.Drawing.Size(75, 28);
            but.Text = text;
            if (click != null)
                but.Click += click;
            // The button is added to buttonPanel, so buttonPanel must be created before the first
            // call.
            this.buttonPanel.Controls.Add(but);
            return but;
        }

        #endregion
    }
}
