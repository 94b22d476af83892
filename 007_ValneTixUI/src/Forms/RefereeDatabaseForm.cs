/*
 * Provides a window for searching, viewing and editing referee records for one authority. The
 * constructor builds the presenter, picks the authority and creates the grid helper. The Load
 * handler then builds the grid manager, the search panel manager and the columns, in that order. A
 * search raised by the search panel asks the presenter for people and fills the grid with one row
 * per person. Cell edits go through the grid helper, and the presenter calls back through the view
 * interface to show new or edited people. The column layout lives in a static field shared by all
 * instances of the form and is saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using ValneTix;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;
using ValneTix.UI.Printing;


namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Acts as the presenter's view. The handlers below rely on each grid column's Tag holding its
    /// GridColumnID and each row's Tag holding the Person shown in that row.
    /// </summary>
    class RefereeDatabaseForm : Forms.FTForm, IPersonDatabaseView, IHasPersonGridView, ILocalizable
    {
        #region Constructor

        // The presenter has to be created BEFORE the InitializeComponent so that the UI has
        // a chance to make any database calls from its main thread (to avoid multi-threading issues).
        public RefereeDatabaseForm(long tournID)
        {
            // The form passes itself as the view, so the presenter can call back into
            // EditPersonDetails, AddPersonToGrid and UpdatePersonAfterEdit.
            m_pres = new RefereeDatabasePresenter(tournID, this);
            SetPresenter(m_pres);

            InitializeComponent();
            // Runs after InitializeComponent, so every designer control already exists when its
            // font is adjusted.
            FontFixer.FixFonts(this);

            // Use the authority that we were started from
            if (m_pres.Tournament != null)
                m_auth = m_pres.Tournament.Authority;
            else
                m_auth = m_pres.OnGetAuthority(UIPreferences.DefaultAuthAbbr);

            // Every rating list, division lookup and column sorter below takes its authority data
            // from this helper, so it must exist before the Load handler runs.
            m_gridUtil = new RefereeGridUtil(AuthDataFactory.GetAuthData(m_auth));

            // Puts the chosen authority's name into the window caption.
            this.Text = string.Format(UI.Properties.Strings.RefereeDatabaseForm_Referee_Database__Authority___0__, m_auth.Name);
        }

        #endregion

        #region Private Members

        private RefereeDatabasePresenter m_pres = null;

        // This is the manager for the referee grid
        private GridManager m_gridMgr = null;

        // Authority info for this display
        private Authority m_auth = null;
        /// <summary>
        /// Created in the Load handler, not in the constructor. Until then, any UpdateClubLists
        /// call would find it null.
        /// </summary>
        private RefereeSearchControlManager m_rscMgr = null;

        // Persisted informaiton regarding the columns from the last grid
        [FTPreference("DisplayedColumns", "RefereeDatabaseForm")]
        private static string s_persistedCols = "Edit/1,LastName/1,Suffix/1,FirstName/1,MiddleName/0,NickName/0,ClubName/0,Club2Name/0,Division/0,Country/0,FoilRefRating/1,EpeeRefRating/1,SaberRefRating/1,MemberNum/0";

        /// <summary>
        /// Turns a Person into row cell values and handles cell validation and changes for the
        /// referee columns.
        /// </summary>
        private RefereeGridUtil m_gridUtil;

        #endregion

        #region Event Responsders

        /// <summary>
        /// Order matters here: the grid manager must exist before InitGrid adds columns, and
        /// m_rscMgr must exist before InitGrid, because InitGrid calls UpdateClubLists, which
        /// refreshes the search panel's club list.
        /// </summary>
        private void RefereeDatabaseForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(this.gridRefs, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);

            this.gridRefs.CellValidating += new DataGridViewCellValidatingEventHandler(gridRefs_CellValidating);
            this.gridRefs.CellValueChanged += new DataGridViewCellEventHandler(gridRefs_CellValueChanged);
            // The Edit button column raises this event. OnRowButtonClicked then hands the row's
            // person to the presenter.
            m_gridMgr.RowButtonClicked += new GridManager.RowButtonClickFunc(OnRowButtonClicked);

            m_rscMgr = new RefereeSearchControlManager(txtFirstName, txtLastName, txtNickname, cbWeapon, cbRatingOp, cbRating,
                chCountry, cbDivision, cbClub, txtMemNum, butClear, butSearch, cbTop, m_gridUtil.AuthData, m_pres);
            // Fills the search panel's pick lists. Countries are requested with false here, while
            // the Country grid column asks for them with true.
            m_rscMgr.Init(m_pres.OnGetClubs(),
                m_pres.OnGetDivisions(m_gridUtil.AuthData.AuthAbbr),
                m_pres.OnGetCountries(false));
            m_rscMgr.OnNewSearch += new ValneTix.UI.Controls.RefereeSearchControlManager.UpdateSearchFunc(OnNewSearch);
            m_rscMgr.OnClearSearch += new RefereeSearchControlManager.ClearSearchFunc(OnClearGrid);

            lblGridTitle.Text = UI.Properties.Strings.RefereeDatabaseForm_ClickSearch;
            // The grid starts empty, with a prompt to search. Rows appear only after OnNewSearch.
            InitGrid();

            // In check-in mode, the window can search and view referees but cannot add, import,
            // delete or edit grid cells.
            if (AppInitializer.CheckInMode)
            {
                this.butNew.Enabled = false;
                this.butImport.Enabled = false;
                this.butDelete.Enabled = false;
                this.gridRefs.ReadOnly = true;
            }
        }

        /// <summary>
        /// Columns are added first and shown or hidden afterwards, because LoadColumns applies the
        /// saved layout to columns that already exist.
        /// </summary>
        private void InitGrid()
        {
            // Edit button
            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);

            // People columns
            m_gridMgr.AddTextColumn(GridColumnID.LastName, UI.Properties.Strings.GridColumnHeader_LastName,
                UI.Properties.Strings.GridColumnDesc_LastName);
            m_gridMgr.AddTextColumn(GridColumnID.Suffix, UI.Properties.Strings.GridColumnHeader_Suffix,
                UI.Properties.Strings.GridColumnDesc_Suffix);
            m_gridMgr.AddTextColumn(GridColumnID.FirstName, UI.Properties.Strings.GridColumnHeader_FirstName,
                UI.Properties.Strings.GridColumnDesc_FirstName);
            m_gridMgr.AddTextColumn(GridColumnID.MiddleName, UI.Properties.Strings.GridColumnHeader_MiddleName,
                UI.Properties.Strings.GridColumnDesc_MiddleName);
            m_gridMgr.AddTextColumn(GridColumnID.NickName, UI.Properties.Strings.GridColumnHeader_NickName,
                UI.Properties.Strings.GridColumnDesc_NickName);

            // The grid manager enforces first and last name as required. The grid starts sorted
            // alphabetically by last name.
            m_gridMgr.SetColumnRequired(GridColumnID.LastName);
            m_gridMgr.SetColumnRequired(GridColumnID.FirstName);
            m_gridMgr.SetColumnSorter(GridColumnID.LastName, new AlphaGridColumnSorter());
            m_gridMgr.SetSortColumn(GridColumnID.LastName);

            // Club
            m_gridMgr.AddComboBoxColumn(GridColumnID.ClubName, UI.Properties.Strings.GridColumnHeader_PrimaryClubName,
                UI.Properties.Strings.GridColumnDesc_PrimaryClub);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Club2Name, UI.Properties.Strings.GridColumnHeader_SecondaryClubName,
                UI.Properties.Strings.GridColumnDesc_SecondaryClub);
            UpdateClubLists();

            // Division
            IEnumerable<Division> divs = m_pres.OnGetDivisions(m_gridUtil.AuthData.AuthAbbr);
            // The Division column is added only when the authority defines at least one division.
            if (divs.Any())
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.Division,
                    m_gridUtil.AuthData.AuthAbbr + " " + UI.Properties.Strings.GridColumnHeader_Division,
                    m_gridUtil.AuthData.AuthAbbr + " " + UI.Properties.Strings.GridColumnDesc_Division);
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divs, "Name");
            }

            // Country
            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, UI.Properties.Strings.GridColumnHeader_Country,
                UI.Properties.Strings.GridColumnDesc_Country);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");

            // Div ratings
            List<string> strList = new List<string>();
            // The leading empty entry lets a rating cell be left blank, with no rating for that
            // weapon.
            strList.Add("");
            strList.AddRange(m_gridUtil.AuthData.RefRatingFactory.RankStrings);

            m_gridMgr.AddComboBoxColumn(GridColumnID.FoilRefRating, strList.ToArray(),
                UI.Properties.Strings.General_Foil, UI.Properties.Strings.GridColumnDesc_FoilRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.EpeeRefRating, strList.ToArray(),
                UI.Properties.Strings.General_Epee, UI.Properties.Strings.GridColumnDesc_EpeeRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.SaberRefRating, strList.ToArray(),
                UI.Properties.Strings.General_Saber, UI.Properties.Strings.GridColumnDesc_SaberRefRating);

            // Each weapon column gets its own sorter instance, built from the same presenter and
            // rating factory.
            m_gridMgr.SetColumnSorter(GridColumnID.FoilRefRating,
                new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));
            m_gridMgr.SetColumnSorter(GridColumnID.EpeeRefRating,
                new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));
            m_gridMgr.SetColumnSorter(GridColumnID.SaberRefRating,
                new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));

            //Membership number
            m_gridMgr.AddTextColumn(GridColumnID.MemberNum, m_auth.Abbreviation + " " + UI.Properties.Strings.GridColumnHeader_MemberNum,
                m_auth.Abbreviation + " " + UI.Properties.Strings.GridColumnDesc_MemberNum);
            // The member number is display-only in this grid, because it is filled from the
            // person's membership for this authority.
            m_gridMgr.SetColumnReadOnly(GridColumnID.MemberNum, true);

            // Set Persisted columns
            if (!m_gridMgr.LoadColumns(s_persistedCols))
            {
                // Not perstisted: Hardcoded defaults
                m_gridMgr.SetColumnVisible(GridColumnID.Edit, true);
                m_gridMgr.SetColumnVisible(GridColumnID.LastName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Suffix, true);
                m_gridMgr.SetColumnVisible(GridColumnID.FirstName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.MiddleName, false);
                m_gridMgr.SetColumnVisible(GridColumnID.NickName, false);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubName, false);
                m_gridMgr.SetColumnVisible(GridColumnID.Club2Name, false);
                m_gridMgr.SetColumnVisible(GridColumnID.Division, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Country, false);
                m_gridMgr.SetColumnVisible(GridColumnID.FoilRefRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.EpeeRefRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.SaberRefRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.MemberNum, false);

                // Get what ends up getting persisted
                s_persistedCols = m_gridMgr.SaveColumns();
            }
        }

        /// <summary>
        /// The cursor and title are set to "searching" before the query, and to the match or
        /// no-match text after the grid is filled.
        /// </summary>
        private void OnNewSearch(PersonSearchCriteria psc, int maxResults)
        {
            UpdateLoading(true);
            IEnumerable<Person> refs = m_pres.OnFindPeople(psc, maxResults);
            PopulateGrid(refs);
            UpdateLoading(false);
        }

        /// <summary>
        /// All rows are built first and added with a single AddRange. They are then re-sorted by
        /// the current sort column, and the selection is cleared so no row starts out highlighted.
        /// </summary>
        private void PopulateGrid(IEnumerable<Person> refs)
        {
            this.gridRefs.Rows.Clear();

            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (Person per in refs)
                rows.Add(PersonToGridRow(per));

            this.gridRefs.Rows.AddRange(rows.ToArray());
            m_gridMgr.ReSortGrid();
            this.gridRefs.ClearSelection();
        }

        /// <summary>
        /// Fills the shared referee columns through the grid helper, then sets the member number. A
        /// person without a membership in this authority gets an empty string rather than null.
        /// </summary>
        private DataGridViewRow PersonToGridRow(Person per)
        {
            DataGridViewRow row = m_gridMgr.CreateRow(per);
            m_gridUtil.RefreshRefereeRow(m_pres, row, m_gridMgr, per);

            // Mem number
            Membership mem = per.GetMembership(m_auth);
            m_gridMgr.SetCellValue(row, GridColumnID.MemberNum, mem == null ? "" : mem.MemberNum);

            return row;
        }

        private void OnClearGrid()
        {
            this.gridRefs.Rows.Clear();
        }

        /// <summary>
        /// Ignores events where no cell can be resolved. Otherwise, the grid helper's return value
        /// becomes e.Cancel, and true keeps the user in the cell until the value passes validation.
        /// </summary>
        void gridRefs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridRefs, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;

            DataGridViewRow row = gridRefs.Rows[e.RowIndex];
            GridColumnID id = (GridColumnID)(gridRefs.Columns[e.ColumnIndex].Tag);
            Person per = (Person)(row.Tag);

            e.Cancel = m_gridUtil.OnCellValidating(m_pres, cell, id, e.FormattedValue, per);
        }

        /// <summary>
        /// Passes null for the argument before the tournament, so changes here are tied to no
        /// particular event.
        /// </summary>
        void gridRefs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridRefs, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;

            DataGridViewRow row = gridRefs.Rows[e.RowIndex];
            GridColumnID id = (GridColumnID)(gridRefs.Columns[e.ColumnIndex].Tag);
            Person per = (Person)(row.Tag);

            m_gridUtil.OnCellValueChanged(m_pres, cell, m_gridMgr, id, per, null, m_pres.Tournament);
        }

        /// <summary>
        /// The title reflects the row count after a search. For example, a search returning zero
        /// people shows the no-matches text, and any positive count shows the matches text.
        /// </summary>
        private void UpdateLoading(bool bLoading)
        {
            if (bLoading)
            {
                lblGridTitle.Text = UI.Properties.Strings.RefereeDatabaseForm_Searching;
                Cursor.Current = Cursors.WaitCursor;
                return;
            }

            if (gridRefs.Rows.Count == 0)
                lblGridTitle.Text = UI.Properties.Strings.RefereeDatabaseForm_NoMatches;
            else
                lblGridTitle.Text = UI.Properties.Strings.RefereeDatabaseForm_Matches;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads the club list once and applies it to the search panel and to both club columns, so
        /// all three offer the same clubs.
        /// </summary>
        private void UpdateClubLists()
        {
            this.Cursor = Cursors.WaitCursor;

            IEnumerable<FencingClub> clubs = m_pres.OnGetClubs();
            m_rscMgr.RefreshClubList(clubs);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, clubs, "Name");
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Club2Name, clubs, "Name");

            this.Cursor = Cursors.Default;
        }

        #endregion

        #region UI Event Handlers

        private void butNew_Click(object sender, EventArgs e)
        {
            m_pres.OnNewPerson();
        }

        private void butImport_Click(object sender, EventArgs e)
        {
            // The wizard shares the presenter's unit of work and this form's authority. Its Run
            // call blocks until it finishes, and the using block then disposes it.
            using(var fW = new ImportRefereeWizard(this.m_pres.UnitOfWork, m_auth))
            {
                fW.Run(null);
            }

            // Always update the club lists since people may have added clubs
            UpdateClubLists();
        }

        /// <summary>
        /// The selected rows are copied to a list first, because removing a row from the grid
        /// changes SelectedRows while the loop runs.
        /// </summary>
        private void butDelete_Click(object sender, EventArgs e)
        {
            // Each selected referee is deleted from the database after its own confirmation.
            foreach (DataGridViewRow row in this.gridRefs.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                Person per = (Person)(row.Tag);
                // Answering No skips only that referee. The loop then moves on to the next
                // selected row.
                if (!UIUtil.ShowYesNoPrompt(string.Format(UI.Properties.Strings.RefereeDatabaseForm_ConfirmDelete, NameBuilder.MakeLongName(per)),
                    UI.Properties.Strings.RefereeDatabaseForm_ConfirmDeleteTitle, false))
                    continue;
                m_pres.OnDeletePerson(per);
                this.gridRefs.Rows.Remove(row);
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader header = new ReportHeader(UI.Properties.Strings.RefereeDatabaseForm_ReportTitle, null, null);
            // Prints the grid under a header that carries only the report title.
            PrintUtil.PrintReportGrid(header, gridRefs, 1, null, false, false, null);
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            ReportHeader header = new ReportHeader(UI.Properties.Strings.RefereeDatabaseForm_ReportTitle, null, null);
            // Exports the grid through the grid manager. The casts pick the overload; both writers
            // are null.
            m_gridMgr.Save(header, (HtmlFinalResultsWriter)null, (FFFWriter)null);
        }

        #endregion

        void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            Person per = (Person)(row.Tag);

            // The row itself goes to the presenter as the edit argument. UpdatePersonAfterEdit
            // casts it back to refresh the same row.
            m_pres.OnEditPerson(per, row);
        }

        #region IPersonDatabaseView

        /// <summary>
        /// Opens a modal edit dialog. id is always overwritten with the dialog's edited person ID,
        /// even when the dialog is cancelled. The method returns true only when the dialog closes
        /// with OK.
        /// </summary>
        public bool EditPersonDetails(ref long id)
        {
            EditPersonForm fP = new EditPersonForm(m_pres.UnitOfWork, id, m_auth, m_pres.Tournament);

            using (fP)
            {
                DialogResult result = fP.ShowDialog();
                id = fP.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        public void AddPersonToGrid(Person per)
        {
            // Refreshes the clubs first, because the new person may have been given a club that
            // was just created.
            UpdateClubLists();

            DataGridViewRow row = PersonToGridRow(per);
            this.gridRefs.Rows.Add(row);
            m_gridMgr.ReSortGrid();

            this.gridRefs.ClearSelection();
            // Leaves the added row as the only selected row after the re-sort.
            row.Selected = true;
        }

        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            UpdateClubLists();

            // arg must be the DataGridViewRow, which is the object this form passes to
            // OnEditPerson. A different type would make this cast throw.
            DataGridViewRow row = (DataGridViewRow)arg;
            m_gridUtil.RefreshRefereeRow(m_pres, row, m_gridMgr, per);

            // Mem number
            Membership mem = per.GetMembership(m_auth);
            m_gridMgr.SetCellValue(row, GridColumnID.MemberNum, mem == null ? "" : mem.MemberNum);

            // The edit may change the sort key, such as the last name, so the grid is re-sorted
            // before the edited row is reselected.
            m_gridMgr.ReSortGrid();
            this.gridRefs.ClearSelection();
            row.Selected = true;
        }

        #endregion

        /// <summary>
        /// Saves the current column visibility to the shared static field, so the next instance of
        /// this form starts with the same layout.
        /// </summary>
        private void RefereeDatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persist the state of the grid
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        /// <summary>
        /// Edits the saved layout string by text replacement, even when no form is open. For
        /// example, with the initial string, Country/0 becomes Country/1, and ClubName/0,
        /// Club2Name/0 and Division/0 are left as they are because they are already 0.
        /// </summary>
        public static void ApplyFIESettings()
        {
            // Hide the club and division columns, show the country column
            s_persistedCols = s_persistedCols.Replace("ClubName/1", "ClubName/0").
                Replace("Club2Name/1", "Club2Name/0").
                Replace("Division/1", "Division/0").
                Replace("Country/0", "Country/1");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-created components and controls. The search panel's text boxes and combo boxes
        /// are passed to RefereeSearchControlManager in the Load handler.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblGridTitle;
        private System.Windows.Forms.Button butNew;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.ComboBox cbRating;
        private System.Windows.Forms.ComboBox cbRatingOp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.ComboBox cbWeapon;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butSearch;
        private System.Windows.Forms.Button butClear;
        private System.Windows.Forms.ComboBox cbDivision;
        private System.Windows.Forms.ComboBox cbClub;
        private System.Windows.Forms.TextBox txtNickname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button butImport;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.DataGridView gridRefs;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox chCountry;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMemNum;
        private System.Windows.Forms.ComboBox cbTop;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;

        /// <summary>
        /// Disposes designer components only when called with disposing true, then lets the base
        /// form release its own resources.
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
        /// Builds and lays out the controls from the form's resources. butSearch and butClear get
        /// no Click handler here, because their behavior is handled by the search control manager.
        /// butOk closes the dialog by setting its DialogResult to OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefereeDatabaseForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lblGridTitle = new System.Windows.Forms.Label();
            this.butNew = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtNickname = new System.Windows.Forms.TextBox();
            this.cbTop = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMemNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chCountry = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.cbRating = new System.Windows.Forms.ComboBox();
            this.cbRatingOp = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.cbWeapon = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.butSearch = new System.Windows.Forms.Button();
            this.butClear = new System.Windows.Forms.Button();
            this.cbDivision = new System.Windows.Forms.ComboBox();
            this.cbClub = new System.Windows.Forms.ComboBox();
            this.butImport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.gridRefs = new System.Windows.Forms.DataGridView();
            this.label8 = new System.Windows.Forms.Label();
            this.butSave = new System.Windows.Forms.Button();
            this.butDelete = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblGridTitle
            // 
            resources.ApplyResources(this.lblGridTitle, "lblGridTitle");
            this.lblGridTitle.Name = "lblGridTitle";
            // 
            // butNew
            // 
            resources.ApplyResources(this.butNew, "butNew");
            this.butNew.Name = "butNew";
            this.butNew.Text = UI.Properties.Strings.RefereeDatabaseForm_NewButton;
            this.butNew.Click += new System.EventHandler(this.butNew_Click);
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Text = UI.Properties.Strings.Button_Close;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtNickname);
            this.panel1.Controls.Add(this.cbTop);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.txtMemNum);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.chCountry);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.txtLastName);
            this.panel1.Controls.Add(this.cbRating);
            this.panel1.Controls.Add(this.cbRatingOp);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtFirstName);
            this.panel1.Controls.Add(this.cbWeapon);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.butSearch);
            this.panel1.Controls.Add(this.butClear);
            this.panel1.Controls.Add(this.cbDivision);
            this.panel1.Controls.Add(this.cbClub);
            this.panel1.Name = "panel1";
            // 
            // txtNickname
            // 
            resources.ApplyResources(this.txtNickname, "txtNickname");
            this.txtNickname.Name = "txtNickname";
            // 
            // cbTop
            // 
            resources.ApplyResources(this.cbTop, "cbTop");
            this.cbTop.FormattingEnabled = true;
            this.cbTop.Items.AddRange(new object[] {
            resources.GetString("cbTop.Items"),
            resources.GetString("cbTop.Items1"),
            resources.GetString("cbTop.Items2"),
            resources.GetString("cbTop.Items3"),
            resources.GetString("cbTop.Items4"),
            resources.GetString("cbTop.Items5"),
            resources.GetString("cbTop.Items6")});
            this.cbTop.Name = "cbTop";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtMemNum
            // 
            resources.ApplyResources(this.txtMemNum, "txtMemNum");
            this.txtMemNum.Name = "txtMemNum";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chCountry
            // 
            resources.ApplyResources(this.chCountry, "chCountry");
            this.chCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.chCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.chCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chCountry.FormattingEnabled = true;
            this.chCountry.Name = "chCountry";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            // 
            // cbRating
            // 
            resources.ApplyResources(this.cbRating, "cbRating");
            this.cbRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRating.FormattingEnabled = true;
            this.cbRating.Name = "cbRating";
            // 
            // cbRatingOp
            // 
            resources.ApplyResources(this.cbRatingOp, "cbRatingOp");
            this.cbRatingOp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRatingOp.FormattingEnabled = true;
            this.cbRatingOp.Name = "cbRatingOp";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            // 
            // cbWeapon
            // 
            resources.ApplyResources(this.cbWeapon, "cbWeapon");
            this.cbWeapon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWeapon.FormattingEnabled = true;
            this.cbWeapon.Name = "cbWeapon";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // butSearch
            // 
            resources.ApplyResources(this.butSearch, "butSearch");
            this.butSearch.BackColor = System.Drawing.Color.LightGreen;
            this.butSearch.Name = "butSearch";
            this.butSearch.Text = UI.Properties.Strings.Button_Search;
            this.butSearch.UseVisualStyleBackColor = false;
            // 
            // butClear
            // 
            resources.ApplyResources(this.butClear, "butClear");
            this.butClear.Name = "butClear";
            this.butClear.Text = UI.Properties.Strings.Button_Clear;
            this.butClear.UseVisualStyleBackColor = true;
            // 
            // cbDivision
            // 
            resources.ApplyResources(this.cbDivision, "cbDivision");
            this.cbDivision.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbDivision.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDivision.FormattingEnabled = true;
            this.cbDivision.Name = "cbDivision";
            // 
            // cbClub
            // 
            resources.ApplyResources(this.cbClub, "cbClub");
            this.cbClub.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbClub.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbClub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClub.FormattingEnabled = true;
            this.cbClub.Name = "cbClub";
            // 
            // butImport
            // 
            resources.ApplyResources(this.butImport, "butImport");
            this.butImport.Name = "butImport";
            this.butImport.Text = UI.Properties.Strings.RefereeDatabaseForm_ImportButton;
            this.butImport.UseVisualStyleBackColor = true;
            this.butImport.Click += new System.EventHandler(this.butImport_Click);
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Text = UI.Properties.Strings.Button_Print;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // gridRefs
            // 
            resources.ApplyResources(this.gridRefs, "gridRefs");
            this.gridRefs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridRefs.Name = "gridRefs";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label8.Name = "label8";
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Text = UI.Properties.Strings.Button_Export;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butDelete
            // 
            resources.ApplyResources(this.butDelete, "butDelete");
            this.butDelete.Name = "butDelete";
            this.butDelete.Text = UI.Properties.Strings.RefereeDatabaseForm_DeleteButton;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // RefereeDatabaseForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.gridRefs);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butImport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblGridTitle);
            this.Controls.Add(this.butNew);
            this.Controls.Add(this.butOk);
            this.MinimizeBox = false;
            this.Name = "RefereeDatabaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RefereeDatabaseForm_FormClosing);
            this.Load += new System.EventHandler(this.RefereeDatabaseForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
