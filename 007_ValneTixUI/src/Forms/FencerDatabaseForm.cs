/*
 * A Windows Forms screen for searching, adding, editing, deleting, importing and exporting the
 * fencers in the person database of one authority. The constructor builds the presenter, then the
 * controls, then resolves the authority and its grid helper. Load then wires grid events, builds
 * the search manager and only then the grid columns, whose set depends on the authority's
 * divisions, its weapon rating factory and the birth-year preference. A search flows from the
 * search manager's OnNewSearch through the presenter's OnFindPeople into grid rows, and every
 * cell, button and delete handler casts a row's Tag back to its Person before calling the
 * presenter. The presenter calls back through IPersonDatabaseView to open the edit dialog and to
 * add or refresh rows.
 */
using System;
using System.Collections.Generic;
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
    /// Fencer database screen for one authority: search, add, edit and import fencers. The
    /// authority comes from the tournament when there is one, otherwise from the default
    /// preference. The presenter runs the queries and edits; this view keeps the grid in step.
    /// </summary>
    internal class FencerDatabaseForm : FTForm, IPersonDatabaseView, ILocalizable
    {
        /// <summary>
        /// Created first in the constructor and handed to the grid helper calls, the rating sorters
        /// and the search manager, so all of them work through one presenter and its unit of work.
        /// </summary>
        private PersonDatabasePresenter m_pres;
        private GridManager m_gridMgr;
        /// <summary>
        /// Set once in the constructor; it picks the division list, the membership shown in each
        /// row and the column header prefixes, and is passed to the edit and import dialogs.
        /// </summary>
        private Authority m_auth;
        private FencerGridUtil m_gridUtil;
        /// <summary>
        /// Null until Load runs, so nothing that calls UpdateClubLists may run before then.
        /// </summary>
        private FencerSearchControlManager m_fscMgr;

        /// <summary>
        /// Each comma-separated entry pairs a column ID with a 0 or 1 flag. InitGrid reads it
        /// through LoadColumns and FormClosing overwrites it with SaveColumns; being static, it
        /// carries over to the next instance of the form.
        /// </summary>
        [FTPreference("DisplayedColumns", "FencerDatabaseForm")]
        private static string s_persistedCols = "Edit/1,LastName/1,Suffix/0,FirstName/1,MiddleName/0,NickName/0,ClubName/1,Club2Name/0,Division/1,Country/0," +
            "FoilWeapRating/1,EpeeWeapRating/1,SaberWeapRating/1,BirthYear/1,BirthDate/1,Gender/1,MemberNum/1";

        // The presenter is created before InitializeComponent so that its database calls run on
        // the UI thread.
        public FencerDatabaseForm(long tournID, IUnitOfWork uow)
        {
            m_pres = new PersonDatabasePresenter(tournID, this, uow);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            if (m_pres.Tournament != null)
                m_auth = m_pres.Tournament.Authority;
            else
                m_auth = m_pres.OnGetAuthority(UIPreferences.DefaultAuthAbbr);
            // The authority's data also supplies the weapon rating factory that InitGrid and the
            // search manager use.
            m_gridUtil = new FencerGridUtil(AuthDataFactory.GetAuthData(m_auth));

            // The window title names the authority resolved just above.
            this.Text = string.Format(Strings.FencerDatabaseForm_Fencer_Database__Authority___0__, m_auth.Name);
        }

        private void FencerDatabaseForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridFencers, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            // Both grid handlers hand each in-grid edit to the grid helper together with the row's
            // Person.
            gridFencers.CellValidating += gridFencers_CellValidating;
            gridFencers.CellValueChanged += gridFencers_CellValueChanged;
            m_gridMgr.RowButtonClicked += OnRowButtonClicked;

            // The search manager must exist before InitGrid, whose club list refresh goes
            // through it.
            m_fscMgr = new FencerSearchControlManager(txtFirstName, txtLastName, txtNickName,
                cbGender, txtMemNum, cbBirthYearOp, txtBirthYearFrom, txtBirthYearTo,
                cbWeapon, cbRatingOp, cbRating, txtRating, cbCountry, cbDivision, cbClub, butClear, butSearch, cbTop, m_gridUtil.AuthData, m_pres);
            // Countries are fetched with false here and with true for the grid's country column,
            // so the two lists may differ.
            m_fscMgr.Init(m_pres.OnGetClubs(), m_pres.OnGetDivisions(m_auth), m_pres.OnGetCountries(false));
            m_fscMgr.OnNewSearch += OnNewSearch;
            m_fscMgr.OnClearSearch += OnClearGrid;

            lblGridTitle.Text = Strings.FencerDatabaseForm_ClickSearch;
            InitGrid();

            // Check-in mode blocks adding, importing and in-grid edits; search and print still work.
            if (AppInitializer.CheckInMode)
            {
                butNew.Enabled = false;
                butImport.Enabled = false;
                butDelete.Enabled = false;
                gridFencers.ReadOnly = true;
            }
        }

        /// <summary>
        /// Column order here is the order the columns are added; all of them must exist before
        /// LoadColumns at the end, because the saved layout names them by ID.
        /// </summary>
        private void InitGrid()
        {
            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);
            m_gridMgr.AddTextColumn(GridColumnID.LastName, Strings.GridColumnHeader_LastName, Strings.GridColumnDesc_LastName);
            m_gridMgr.AddTextColumn(GridColumnID.Suffix, Strings.GridColumnHeader_Suffix, Strings.GridColumnDesc_Suffix);
            m_gridMgr.AddTextColumn(GridColumnID.FirstName, Strings.GridColumnHeader_FirstName, Strings.GridColumnDesc_FirstName);
            m_gridMgr.AddTextColumn(GridColumnID.MiddleName, Strings.GridColumnHeader_MiddleName, Strings.GridColumnDesc_MiddleName);
            m_gridMgr.AddTextColumn(GridColumnID.NickName, Strings.GridColumnHeader_NickName, Strings.GridColumnDesc_NickName);
            m_gridMgr.SetColumnRequired(GridColumnID.LastName);
            m_gridMgr.SetColumnRequired(GridColumnID.FirstName);
            // Last name is both the default sort column and the initial sort, using an alphabetic
            // sorter.
            m_gridMgr.SetColumnSorter(GridColumnID.LastName, new AlphaGridColumnSorter());
            m_gridMgr.SetSortColumn(GridColumnID.LastName);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ClubName, Strings.GridColumnHeader_PrimaryClubName, Strings.GridColumnDesc_PrimaryClub);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Club2Name, Strings.GridColumnHeader_SecondaryClubName, Strings.GridColumnDesc_SecondaryClub);
            UpdateClubLists();

            IEnumerable<Division> divs = m_pres.OnGetDivisions(m_auth);
            // Authorities without divisions get no division column.
            if (divs.Any())
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.Division, m_auth.Abbreviation + " " + Strings.GridColumnHeader_Division,
                    m_auth.Abbreviation + " " + Strings.GridColumnDesc_Division);
                // Division combo items show each division's Name.
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divs, "Name");
            }
            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            // Country combo items show each country's Abbreviation.
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");

            IWeaponRatingFactory fact = m_gridUtil.AuthData.WeaponRatingFactory;
            // An authority whose data has no rating factory gets no rating columns at all.
            if (fact != null)
            {
                m_gridMgr.AddWeaponRatingColumn(GridColumnID.FoilWeapRating, Weapon.Foil, fact, m_pres, Strings.General_Foil, Strings.GridColumnDesc_FoilWeaponRating);
                m_gridMgr.AddWeaponRatingColumn(GridColumnID.EpeeWeapRating, Weapon.Epee, fact, m_pres, Strings.General_Epee, Strings.GridColumnDesc_EpeeWeaponRating);
                m_gridMgr.AddWeaponRatingColumn(GridColumnID.SaberWeapRating, Weapon.Saber, fact, m_pres, Strings.General_Saber, Strings.GridColumnDesc_SaberWeaponRating);
                // Each rating column gets its own sorter instance built from the same presenter
                // and factory.
                m_gridMgr.SetColumnSorter(GridColumnID.FoilWeapRating, new WeaponRatingGridColumnSorter(m_pres, fact));
                m_gridMgr.SetColumnSorter(GridColumnID.EpeeWeapRating, new WeaponRatingGridColumnSorter(m_pres, fact));
                m_gridMgr.SetColumnSorter(GridColumnID.SaberWeapRating, new WeaponRatingGridColumnSorter(m_pres, fact));
            }

            // Exactly one of the birth-year and birth-date columns exists, chosen by preference.
            if (UIPreferences.BirthYearsOnly)
                m_gridMgr.AddIntColumn(GridColumnID.BirthYear, true, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
            else
                m_gridMgr.AddDateColumn(GridColumnID.BirthDate, DateTime.Now, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Gender, PersonGridUtil.kGenderStrings, Strings.GridColumnHeader_Gender, Strings.GridColumnDesc_Gender);

            // The membership number is only filled from the person's membership for this
            // authority and can't be edited in the grid.
            m_gridMgr.AddTextColumn(GridColumnID.MemberNum, m_auth.Abbreviation + " " + Strings.GridColumnHeader_MemberNum,
                m_auth.Abbreviation + " " + Strings.GridColumnDesc_MemberNum);
            m_gridMgr.SetColumnReadOnly(GridColumnID.MemberNum, true);

            // When no saved layout loads, a default set is shown and written straight back, so the
            // preference holds the manager's own format from then on.
            if (!m_gridMgr.LoadColumns(s_persistedCols))
            {
                m_gridMgr.SetColumnVisible(GridColumnID.Edit, true);
                m_gridMgr.SetColumnVisible(GridColumnID.LastName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.FirstName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Division, true);
                m_gridMgr.SetColumnVisible(GridColumnID.FoilWeapRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.EpeeWeapRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.SaberWeapRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.MemberNum, true);
                s_persistedCols = m_gridMgr.SaveColumns();
            }
        }

        /// <summary>
        /// Runs for each search raised by the search manager; maxResults comes from it and is
        /// passed on unchanged to the presenter.
        /// </summary>
        private void OnNewSearch(PersonSearchCriteria psc, int maxResults)
        {
            lblGridTitle.Text = Strings.FencerDatabaseForm_Searching;
            Cursor.Current = Cursors.WaitCursor;

            // The old results are removed first, so a search that finds nothing leaves an empty
            // grid.
            gridFencers.Rows.Clear();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            // Rows are collected first and added in one AddRange call instead of one Add per
            // fencer.
            foreach (Person per in m_pres.OnFindPeople(psc, maxResults))
                rows.Add(PersonToGridRow(per));
            gridFencers.Rows.AddRange(rows.ToArray());
            // Rows added in bulk are sorted again by the grid's current sort column.
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();

            // With zero rows the title reports no matches; otherwise it reports matching fencers.
            lblGridTitle.Text = gridFencers.Rows.Count == 0 ? Strings.FencerDatabaseForm_NoMatches : Strings.FencerDatabaseForm_MatchingFencers;
            Cursor.Current = Cursors.Default;
        }

        private void OnClearGrid()
        {
            gridFencers.Rows.Clear();
            lblGridTitle.Text = Strings.FencerDatabaseForm_ClickSearch;
        }

        /// <summary>
        /// A new row is created for the Person and then filled by RefreshRow, the same step used
        /// after an edit.
        /// </summary>
        private DataGridViewRow PersonToGridRow(Person per)
        {
            DataGridViewRow row = m_gridMgr.CreateRow(per);
            RefreshRow(row, per);
            return row;
        }

        /// <summary>
        /// Fills every cell from the Person, both for new rows and for rows being refreshed after
        /// an edit.
        /// </summary>
        private void RefreshRow(DataGridViewRow row, Person per)
        {
            // No event: the row shows a rating for each weapon.
            m_gridUtil.RefreshFencerRow(null, m_pres, row, m_gridMgr, per);
            // A fencer with no membership for this authority gets an empty membership cell.
            Membership mem = per.GetMembership(m_auth);
            m_gridMgr.SetCellValue(row, GridColumnID.MemberNum, mem == null ? "" : mem.MemberNum);
        }

        /// <summary>
        /// One club fetch feeds the search club list and both club combo columns, so all three stay
        /// alike.
        /// </summary>
        private void UpdateClubLists()
        {
            IEnumerable<FencingClub> clubs = m_pres.OnGetClubs();
            m_fscMgr.RefreshClubList(clubs);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, clubs, "Name");
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Club2Name, clubs, "Name");
        }

        /// <summary>
        /// Setting e.Cancel keeps the user in the cell until the grid helper accepts the value.
        /// </summary>
        private void gridFencers_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridFencers, e.RowIndex, e.ColumnIndex);
            // GetCell gives null for positions without a cell, and those are ignored.
            if (cell == null)
                return;
            // Column tags hold a GridColumnID and row tags hold the row's Person; both casts rely
            // on that.
            GridColumnID id = (GridColumnID)gridFencers.Columns[e.ColumnIndex].Tag;
            Person per = (Person)gridFencers.Rows[e.RowIndex].Tag;
            e.Cancel = m_gridUtil.OnCellValidating(m_pres, cell, id, e.FormattedValue, per);
        }

        private void gridFencers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridFencers, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            GridColumnID id = (GridColumnID)gridFencers.Columns[e.ColumnIndex].Tag;
            Person per = (Person)gridFencers.Rows[e.RowIndex].Tag;
            // No event is passed, only the tournament, which is null when none is open.
            m_gridUtil.OnCellValueChanged(m_pres, cell, m_gridMgr, id, per, null, m_pres.Tournament);
        }

        /// <summary>
        /// Edit is the only button column added, so colID is not checked. The row itself is passed
        /// as the argument that UpdatePersonAfterEdit casts back to DataGridViewRow.
        /// </summary>
        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            m_pres.OnEditPerson((Person)row.Tag, row);
        }

        private void butNew_Click(object sender, EventArgs e)
        {
            m_pres.OnNewPerson();
        }

        private void butImport_Click(object sender, EventArgs e)
        {
            // Importing rewrites the database under the open tournament, so it is refused then.
            if (m_pres.Tournament != null)
            {
                MessageBox.Show(Strings.FencerDatabaseForm_CloseBeforeImport, Strings.FencerDatabaseForm_ImportCSVData);
                return;
            }
            // The wizard shares the presenter's unit of work and is disposed once it has run.
            using (ImportFencerWizard wizard = new ImportFencerWizard(m_pres.UnitOfWork, m_auth))
            {
                wizard.Run();
            }
            // The import may have added clubs.
            UpdateClubLists();
        }

        private void butEvents_Click(object sender, EventArgs e)
        {
            // Exactly one selected row is required; zero or several only show a warning.
            if (gridFencers.SelectedRows.Count != 1)
            {
                UIUtil.ShowWarning(Strings.FencerDatabaseForm_SingleFencerFind);
                return;
            }
            Person per = (Person)gridFencers.SelectedRows[0].Tag;
            // Each event the fencer has fenced becomes one display name in the list dialog.
            List<string> events = m_pres.GetEventsForFencer(per).Select(ev => EventNameBuilder.Build(ev)).ToList();
            ReportHeader header = new ReportHeader(string.Format(Strings.FencerDatabaseForm_EventsFor, NameBuilder.MakeLongName(per)), null, null);
            using (StringListForm dlg = new StringListForm(header, events))
            {
                dlg.ShowDialog();
            }
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            // Each selected fencer is deleted from the database after its own confirmation.
            foreach (DataGridViewRow row in gridFencers.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                Person per = (Person)row.Tag;
                if (!UIUtil.ShowYesNoPrompt(string.Format(Strings.FencerDatabaseForm_ConfirmDelete, NameBuilder.MakeLongName(per)),
                    Strings.FencerDatabaseForm_ConfirmDeleteTitle, false))
                    continue;
                m_pres.OnDeletePerson(per);
                // The selection was copied to a list before the loop, so removing rows here leaves
                // the enumeration intact; answering no skips only that fencer.
                gridFencers.Rows.Remove(row);
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader header = new ReportHeader(Strings.FencerDatabaseForm_ReportTitle, null, null);
            // Prints the grid as currently shown, with the report title as header.
            PrintUtil.PrintReportGrid(header, gridFencers, 1, null, false, false, null);
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            ReportHeader header = new ReportHeader(Strings.FencerDatabaseForm_ReportTitle, null, null);
            // The null writers are cast so the call binds to one Save overload.
            m_gridMgr.Save(header, (HtmlFinalResultsWriter)null, (FFFWriter)null);
        }

        private void FencerDatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The current column layout is kept for the next time the form opens.
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        #region IPersonDatabaseView

        /// <summary>
        /// id is both input and output: EditedPersonID is copied back even when the dialog is
        /// cancelled, and true is returned only for OK.
        /// </summary>
        public bool EditPersonDetails(ref long id)
        {
            using (EditPersonForm dlg = new EditPersonForm(m_pres.UnitOfWork, id, m_auth, m_pres.Tournament))
            {
                DialogResult result = dlg.ShowDialog();
                id = dlg.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// After the re-sort only the new row stays selected.
        /// </summary>
        public void AddPersonToGrid(Person per)
        {
            // A club made in the edit dialog must be in the combo items before the row is filled.
            UpdateClubLists();
            DataGridViewRow row = PersonToGridRow(per);
            gridFencers.Rows.Add(row);
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();
            row.Selected = true;
        }

        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            UpdateClubLists();
            // arg must be the row passed with OnEditPerson from the row button.
            DataGridViewRow row = (DataGridViewRow)arg;
            RefreshRow(row, per);
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();
            row.Selected = true;
        }

        #endregion

        #region Windows Form Designer generated code

        private Panel panelSearch;
        private TextBox txtFirstName, txtLastName, txtNickName, txtMemNum, txtBirthYearFrom, txtBirthYearTo, txtRating;
        private ComboBox cbGender, cbBirthYearOp, cbWeapon, cbRatingOp, cbRating, cbCountry, cbDivision, cbClub, cbTop;
        private Button butClear, butSearch;
        private Label lblGridTitle;
        private DataGridView gridFencers;
        private Button butNew, butImport, butEvents, butPrint, butSave, butDelete, butClose;

        /// <summary>
        /// Laid out by hand: SearchBox places the search fields on the panel in a grid,
        /// BottomButton lines up the bottom buttons, and the close button's OK result plus
        /// CancelButton make Escape close the form the same way it does.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSearch = new Panel();
            this.lblGridTitle = new Label();
            this.gridFencers = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridFencers)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSearch: the search criteria, four rows of label and field pairs
            // 
            this.panelSearch.BorderStyle = BorderStyle.FixedSingle;
            this.panelSearch.Dock = DockStyle.Top;
            this.panelSearch.Height = 132;
            this.txtLastName = SearchBox<TextBox>(Strings.GridColumnHeader_LastName, 0, 0, 140);
            this.txtFirstName = SearchBox<TextBox>(Strings.GridColumnHeader_FirstName, 0, 1, 140);
            this.txtNickName = SearchBox<TextBox>(Strings.GridColumnHeader_NickName, 0, 2, 140);
            this.txtMemNum = SearchBox<TextBox>(Strings.GridColumnHeader_MemberNum, 0, 3, 140);
            this.cbClub = SearchBox<ComboBox>(Strings.GridColumnHeader_Club, 1, 0, 180);
            this.cbDivision = SearchBox<ComboBox>(Strings.GridColumnHeader_Division, 1, 1, 180);
            this.cbCountry = SearchBox<ComboBox>(Strings.GridColumnHeader_Country, 1, 2, 180);
            this.cbGender = SearchBox<ComboBox>(Strings.GridColumnHeader_Gender, 1, 3, 180);
            this.cbWeapon = SearchBox<ComboBox>(Strings.GridColumnHeader_Rating, 2, 0, 80);
            this.cbRatingOp = SearchBox<ComboBox>("", 2, 1, 50);
            this.cbRating = SearchBox<ComboBox>("", 2, 2, 60);
            this.txtRating = SearchBox<TextBox>("", 2, 3, 60);
            this.cbBirthYearOp = SearchBox<ComboBox>(Strings.GridColumnHeader_Born, 3, 0, 60);
            this.txtBirthYearFrom = SearchBox<TextBox>("", 3, 1, 60);
            this.txtBirthYearTo = SearchBox<TextBox>("", 3, 2, 60);
            this.cbTop = SearchBox<ComboBox>(Strings.FencerDatabaseForm_LimitResults, 3, 3, 60);
            foreach (ComboBox cb in new ComboBox[] { cbClub, cbDivision, cbCountry, cbGender, cbWeapon, cbRatingOp, cbRating, cbBirthYearOp })
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
            // The result limit is typed or picked; the search manager reads its text.
            this.cbTop.Items.AddRange(new object[] { "25", "50", "100", "250", "500", "1000", "5000" });
            this.butSearch = new Button();
            this.butSearch.BackColor = System.Drawing.Color.LightGreen;
            this.butSearch.Location = new System.Drawing.Point(862, 12);
            this.butSearch.Size = new System.Drawing.Size(86, 25);
            this.butSearch.Text = Strings.Button_Search;
            this.butClear = new Button();
            this.butClear.Location = new System.Drawing.Point(862, 44);
            this.butClear.Size = new System.Drawing.Size(86, 25);
            this.butClear.Text = Strings.Button_Clear;
            this.panelSearch.Controls.Add(this.butSearch);
            this.panelSearch.Controls.Add(this.butClear);
            // 
            // lblGridTitle
            // 
            this.lblGridTitle.Location = new System.Drawing.Point(12, 140);
            this.lblGridTitle.Size = new System.Drawing.Size(600, 20);
            // 
            // gridFencers
            // 
            this.gridFencers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridFencers.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridFencers.Location = new System.Drawing.Point(12, 164);
            this.gridFencers.Name = "gridFencers";
            this.gridFencers.Size = new System.Drawing.Size(936, 340);
            // 
            // the buttons along the bottom
            // 
            this.butNew = BottomButton(Strings.RefereeDatabaseForm_NewButton, 0, this.butNew_Click);
            this.butImport = BottomButton(Strings.Button_Import, 1, this.butImport_Click);
            this.butEvents = BottomButton(Strings.FencerDatabaseForm_FindEventsFenced, 2, this.butEvents_Click);
            this.butPrint = BottomButton(Strings.Button_Print, 3, this.butPrint_Click);
            this.butSave = BottomButton(Strings.Button_Export, 4, this.butSave_Click);
            this.butDelete = BottomButton(Strings.RefereeDatabaseForm_DeleteButton, 5, this.butDelete_Click);
            this.butClose = BottomButton(Strings.Button_Close, 6, null);
            this.butClose.DialogResult = DialogResult.OK;
            // 
            // FencerDatabaseForm
            // 
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(960, 550);
            this.Controls.Add(this.gridFencers);
            this.Controls.Add(this.lblGridTitle);
            this.Controls.Add(this.panelSearch);
            this.MinimizeBox = false;
            this.Name = "FencerDatabaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.FencerDatabaseForm_FormClosing);
            this.Load += new EventHandler(this.FencerDatabaseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridFencers)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places a label and a control in one cell of the search panel, with columns 230 pixels
        /// apart and rows 28 apart. For column 1, row 2 and width 180, the label sits at (238, 71),
        /// is 76 wide, and the control starts at x 238 + 76 + 4 = 318, y 68.
        /// </summary>
        private T SearchBox<T>(string title, int col, int row, int width) where T : Control, new()
        {
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(8 + col * 230, 15 + row * 28);
            // Narrow controls get a wider label, so label and control together span 150 pixels:
            // width 60 gives a 90-pixel label, width 50 a 100-pixel one.
            lbl.Size = new System.Drawing.Size(width < 100 ? 150 - width : 76, 20);
            lbl.Text = title;
            T ctl = new T();
            ctl.Location = new System.Drawing.Point(8 + col * 230 + lbl.Width + 4, 12 + row * 28);
            ctl.Size = new System.Drawing.Size(width, 21);
            this.panelSearch.Controls.Add(lbl);
            this.panelSearch.Controls.Add(ctl);
            return ctl;
        }

        /// <summary>
        /// Buttons sit 132 pixels apart from x 12, so position 6 lands at x 804, and they stay on
        /// the bottom edge as the form resizes.
        /// </summary>
        private Button BottomButton(string text, int pos, EventHandler click)
        {
            Button but = new Button();
            but.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            but.Location = new System.Drawing.Point(12 + pos * 132, 514);
            but.Size = new System.Drawing.Size(124, 25);
            but.Text = text;
            // The close button passes no handler and relies on its DialogResult instead.
            if (click != null)
                but.Click += click;
            this.Controls.Add(but);
            return but;
        }

        #endregion
    }
}
