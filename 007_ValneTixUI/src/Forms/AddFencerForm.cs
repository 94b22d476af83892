/*
 * A modal dialog for choosing people to add: the search controls, run by a
 * FencerSearchControlManager, feed criteria to OnNewSearch, which asks the AddFencerPresenter for
 * matches and shows them in a grid with a check column. Checked rows survive every new search,
 * clear and pre-load, so a selection can be built up over several searches. When Add is pressed,
 * the checked people are copied into FencersToAdd and the dialog closes with OK, unless the count
 * passes the limit. The presenter is built with this form as its view and reaches back through the
 * IAddFencerView members to edit or add people. Column visibility is kept in a static preference
 * string that is read when the grid is built and written back on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Presenters;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class AddFencerForm : FTForm, IAddFencerView, IHasPersonGridView, IEventVisitor, ILocalizable
    {
        /// <summary>
        /// Builds a presenter for a specific event. It also keeps starting affiliations and an
        /// optional pre-load list, which are only used later in the Load handler.
        /// </summary>
        public AddFencerForm(IUnitOfWork uow, FencingEvent ev, long tournID, int maxSelectable, IAuthorityData authData, FencingClub startClub, Division startDiv, Country startCountry, List<Person> preLoadPeople = null)
        {
            m_pres = new AddFencerPresenter(this, uow, ev, tournID);
            SetPresenter(m_pres);

            m_maxSel = maxSelectable;
            m_gridUtil = new FencerGridUtil(authData);
            m_startClub = startClub;
            m_startDiv = startDiv;
            m_startCountry = startCountry;
            m_preLoadPeople = preLoadPeople;

            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        /// <summary>
        /// Builds a presenter from an authority alone. The start affiliations and pre-load list
        /// stay null here, so Load passes nulls to SetDefaultAffiliations and AddPreFoundPeople
        /// adds nothing. Any add-limit check that needs the presenter's Event does not run.
        /// </summary>
        public AddFencerForm(IUnitOfWork uow, Authority auth, long tournID, int maxSelectable, IAuthorityData authData)
        {
            m_pres = new AddFencerPresenter(this, uow, auth, tournID);
            SetPresenter(m_pres);

            m_maxSel = maxSelectable;
            m_gridUtil = new FencerGridUtil(authData);

            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        /// <summary>
        /// The grid and search managers are created here rather than in a constructor. The search
        /// manager must exist before InitGrid, because InitGrid calls UpdateClubLists, which uses
        /// m_fscMgr.
        /// </summary>
        private void AddFencerForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridFencers, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            gridFencers.CellValidating += gridFencers_CellValidating;
            gridFencers.CellValueChanged += gridFencers_CellValueChanged;
            m_gridMgr.RowButtonClicked += OnRowButtonClicked;

            m_fscMgr = new FencerSearchControlManager(txtFirstName, txtLastName, txtNickName, 
                cbGender, txtMemNum, cbBirthYearOp, txtBirthYearFrom, txtBirthYearTo, 
                cbWeapon, cbRatingOp, cbRating, txtRating, cbCountry, cbDivision, cbClub, butClear, butSearch, cbTop, m_gridUtil.AuthData, m_pres); 
            // The search boxes get clubs, divisions for the presenter's authority and countries;
            // the last call passes false where the grid's country column passes true.
            m_fscMgr.Init(m_pres.OnGetClubs(), m_pres.OnGetDivisions(m_pres.Authority), m_pres.OnGetCountries(false));
            m_fscMgr.SetDefaultAffiliations(m_startClub, m_startDiv, m_startCountry);
            m_fscMgr.OnNewSearch += OnNewSearch;
            // Clearing the search drops only the unchecked rows, so the current selection stays.
            m_fscMgr.OnClearSearch += ClearUncheckedGridRows;

            lblFencers.Text = Strings.AddFencerForm_ClickSearch;

            InitGrid();

            AddPreFoundPeople();            
        }

        /// <summary>
        /// Adds the columns, then lets the persisted layout choose which are visible. Division and
        /// Region appear only when the authority has divisions, and Region only for the "USFA"
        /// abbreviation. Rating appears only with a rating factory, and the para category only for
        /// a wheelchair event. The born column is a year or a full date depending on the
        /// preference.
        /// </summary>
        private void InitGrid()
        {
            m_gridMgr.AddSelectionColumn(GridColumnID.Select);
            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);
            m_gridMgr.AddTextColumn(GridColumnID.LastName, Strings.GridColumnHeader_LastName, Strings.GridColumnDesc_LastName);
            m_gridMgr.AddTextColumn(GridColumnID.Suffix, Strings.GridColumnHeader_Suffix, Strings.GridColumnDesc_Suffix);            
            m_gridMgr.AddTextColumn(GridColumnID.FirstName, Strings.GridColumnHeader_FirstName, Strings.GridColumnDesc_FirstName);
            m_gridMgr.AddTextColumn(GridColumnID.MiddleName, Strings.GridColumnHeader_MiddleName, Strings.GridColumnDesc_MiddleName);
            m_gridMgr.AddTextColumn(GridColumnID.NickName, Strings.GridColumnHeader_NickName, Strings.GridColumnDesc_NickName);

            m_gridMgr.SetColumnRequired(GridColumnID.LastName);
            m_gridMgr.SetColumnRequired(GridColumnID.FirstName);
            m_gridMgr.SetColumnSorter(GridColumnID.LastName, new AlphaGridColumnSorter());
            m_gridMgr.SetSortColumn(GridColumnID.LastName);

            m_gridMgr.AddComboBoxColumn(GridColumnID.ClubName, Strings.GridColumnHeader_PrimaryClubName, Strings.GridColumnDesc_PrimaryClub);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Club2Name, Strings.GridColumnHeader_SecondaryClubName, Strings.GridColumnDesc_SecondaryClub);
            UpdateClubLists();

            // Division items come from the grid util's AuthAbbr, not from the presenter's
            // Authority as in the search boxes.
            var divionLst = m_pres.OnGetDivisions(m_gridUtil.AuthData.AuthAbbr);
            if (divionLst.Any())
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.Division, m_gridUtil.AuthData.AuthAbbr + " " + Strings.GridColumnHeader_Division, m_gridUtil.AuthData.AuthAbbr + " " + Strings.GridColumnDesc_Division);
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divionLst, "Name");
                if (m_gridUtil.AuthData.AuthAbbr == "USFA")
                {
                    m_gridMgr.AddComboBoxColumn(GridColumnID.Region, Strings.GridColumnHeader_Region, Strings.GridColumnDesc_Region);
                    m_gridMgr.SetComboBoxColumnItems(GridColumnID.Region, Model.Core.Region.Regions, "Name");
                }
            }
            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");

            if (m_gridUtil.AuthData.WeaponRatingFactory != null)
            {
                m_gridMgr.AddWeaponRatingColumn(GridColumnID.WeaponRating, default(Weapon), AuthDataFactory.GetAuthData(m_pres.Authority).WeaponRatingFactory, m_pres, Strings.GridColumnHeader_Rating, Strings.GridColumnDesc_Rating);
                m_gridMgr.SetColumnSorter(GridColumnID.WeaponRating, new WeaponRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.WeaponRatingFactory));
            }
            if (UIPreferences.BirthYearsOnly)
            {
                m_gridMgr.AddIntColumn(GridColumnID.BirthYear, true, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
            }
            else
            {
                m_gridMgr.AddDateColumn(GridColumnID.BirthDate, DateTime.Now, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
            }
            m_gridMgr.AddComboBoxColumn(GridColumnID.Gender, PersonGridUtil.kGenderStrings, Strings.GridColumnHeader_Gender, Strings.GridColumnDesc_Gender);
            if (m_pres.Event != null && m_pres.Event.Wheelchair != WheelchairCategory.None)
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.ParaCategory, PersonGridUtil.kParaCategoryTypes, Strings.GridColumnHeader_Category, Strings.GridColumnDesc_Category);
            }

            // When the persisted string can't be applied, the fixed visibility below is used and
            // saved at once, so the next form loads it.
            if (!m_gridMgr.LoadColumns(s_persistedCols))
            {
                m_gridMgr.SetColumnVisible(GridColumnID.Edit, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Select, true);
                m_gridMgr.SetColumnVisible(GridColumnID.LastName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Suffix, false);
                m_gridMgr.SetColumnVisible(GridColumnID.FirstName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.MiddleName, false);
                m_gridMgr.SetColumnVisible(GridColumnID.NickName, false);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Club2Name, false);
                m_gridMgr.SetColumnVisible(GridColumnID.Division, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Region, false);
                m_gridMgr.SetColumnVisible(GridColumnID.Country, false);
                m_gridMgr.SetColumnVisible(GridColumnID.WeaponRating, true);
                m_gridMgr.SetColumnVisible(GridColumnID.BirthYear, true);
                m_gridMgr.SetColumnVisible(GridColumnID.BirthDate, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Gender, false);
                m_gridMgr.SetColumnVisible(GridColumnID.ParaCategory, false);
                s_persistedCols = m_gridMgr.SaveColumns();
            }
        }

        /// <summary>
        /// Rebuilds the grid as the checked rows followed by one new unchecked row for each
        /// pre-loaded person, then re-sorts. Unlike OnNewSearch, it does not filter out people who
        /// are already checked.
        /// </summary>
        private void AddPreFoundPeople()
        {
            if (m_preLoadPeople != null && m_preLoadPeople.Any())
            {
                var selRows = m_gridMgr.GetSelectedRows();
                gridFencers.Rows.Clear();
                foreach (var person in m_preLoadPeople)
                {
                    selRows.Add(PersonToGridRow(person));
                }
                gridFencers.Rows.AddRange(selRows.ToArray());
                m_gridMgr.ReSortGrid();
                gridFencers.ClearSelection();
            }
        }

        /// <summary>
        /// Runs one search and merges it with the current selection. Results that are already
        /// checked are removed so nobody shows twice. For example, with A checked and results A, B,
        /// C, the grid becomes A (checked), B, C (unchecked), then re-sorted by the active sort
        /// column.
        /// </summary>
        private void OnNewSearch(PersonSearchCriteria psc, int maxResults)
        {
            UpdateLoading(true);
            var results = new List<Person>(m_pres.OnFindPeople(psc, maxResults));

            var selRows = m_gridMgr.GetSelectedRows();
            foreach (var row in selRows)
            {
                var per = (Person)row.Tag;
                if (results.Contains(per))
                {
                    results.Remove(per);
                }
            }

            // The checked rows are reused after Clear, so their check state and edits carry over.
            gridFencers.Rows.Clear();
            foreach (var per in results)
            {
                selRows.Add(PersonToGridRow(per));
            }
            gridFencers.Rows.AddRange(selRows.ToArray());
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();
            // Called after the rows are added, because the label it picks depends on the row
            // count.
            UpdateLoading(false);
        }

        /// <summary>
        /// Every row carries its Person, which the cell, button and add handlers read back from
        /// row.Tag; new rows start unchecked.
        /// </summary>
        private DataGridViewRow PersonToGridRow(Person per)
        {
            var row = m_gridMgr.CreateRow(per);
            m_gridUtil.RefreshFencerRow(m_pres.Event, m_pres, row, m_gridMgr, per);
            m_gridMgr.SetCellValue(row, GridColumnID.Select, false);
            return row;
        }

        /// <summary>
        /// Keeps only checked rows, in their current order, without re-sorting.
        /// </summary>
        private void ClearUncheckedGridRows()
        {
            var selRows = m_gridMgr.GetSelectedRows();
            gridFencers.Rows.Clear();
            gridFencers.Rows.AddRange(selRows.ToArray());
        }

        /// <summary>
        /// Validation is delegated to the grid util. Setting e.Cancel to true rejects the edit and
        /// keeps the cell in edit mode.
        /// </summary>
        private void gridFencers_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null)
            {
                return;
            }
            // When GetCell yields no cell, the handler leaves validation alone.
            var cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            var row = grid.Rows[e.RowIndex];
            var col = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            var fencer = (Person)row.Tag;

            e.Cancel = m_gridUtil.OnCellValidating(m_pres, cell, col, e.FormattedValue, fencer);
        }

        /// <summary>
        /// Passes every committed cell change, with the event and tournament, to the grid util.
        /// </summary>
        private void gridFencers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var grid = sender as DataGridView;
            if (grid == null)
            {
                return;
            }
            var cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            var row = grid.Rows[e.RowIndex];
            var col = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            var fencer = (Person)row.Tag;

            m_gridUtil.OnCellValueChanged(m_pres, cell, m_gridMgr, col, fencer, m_pres.Event, m_pres.Tournament);
        }

        /// <summary>
        /// Filled only by a successful Add; it is the same list instance, cleared at the start of
        /// each Add attempt.
        /// </summary>
        public IEnumerable<Person> FencersToAdd
        {
            get { return m_toAdd; }
        }

        /// <summary>
        /// Sets the label and wait cursor for a search. After a search, an empty grid shows the
        /// no-match text, a limit of exactly 1 shows the singular prompt, and any other limit,
        /// including 0, shows the plural prompt.
        /// </summary>
        private void UpdateLoading(bool bLoading)
        {
            if (bLoading)
            {
                lblFencers.Text = Strings.AddFencerForm_Searching;
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                if (gridFencers.Rows.Count == 0)
                {
                    lblFencers.Text = Strings.AddFencerForm_NoMatches;
                }
                else if (m_maxSel == 1)
                {
                    lblFencers.Text = Strings.AddFencerForm_SelectFencer;
                }
                else
                {
                    lblFencers.Text = Strings.AddFencerForm_SelectFencers;
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// One club list feeds the search box and both club columns, so all three show the same
        /// choices.
        /// </summary>
        private void UpdateClubLists()
        {
            Cursor = Cursors.WaitCursor;
            var clubLst = m_pres.OnGetClubs();
            m_fscMgr.RefreshClubList(clubLst);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, clubLst, "Name");
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Club2Name, clubLst, "Name");
            Cursor = Cursors.Default;
        }

        #region Events

        /// <summary>
        /// Collects the checked people and closes the dialog. m_toAdd is emptied first, so a
        /// rejected attempt leaves it empty.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {            
            m_toAdd.Clear();
            var toAdd = m_gridMgr.GetSelectedRows();
            if (toAdd.Count == 0) 
            {
                UIUtil.ShowWarning(Strings.AddFencerForm_NoneChecked);
                return;
            }
            // The limit applies only when m_maxSel is positive and there is an event. For example,
            // with a limit of 3 and 4 rows checked, the visitor supplies the event-specific
            // warning and the dialog stays open.
            if (m_maxSel > 0 && toAdd.Count > m_maxSel && m_pres.Event != null)
            {
                UIUtil.ShowWarning(m_pres.Event.AcceptVisitor(this) as string);
                return;
            }
            foreach (var row in toAdd)
            {
                var per = (Person)row.Tag;
                m_toAdd.Add(per);
            }

            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void butNew_Click(object sender, EventArgs e)
        {
            m_pres.OnNewPerson();
        }

        /// <summary>
        /// The row goes to the presenter as context; UpdatePersonAfterEdit later casts its arg back
        /// to DataGridViewRow.
        /// </summary>
        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            var per = (Person)row.Tag;
            m_pres.OnEditPerson(per, row);
        }

        #endregion

        #region IEventVisitor implementation

        /// <summary>
        /// Builds the over-limit warning for an individual event: a formatted message holding the
        /// limit (for example 3) unless the limit is exactly 1.
        /// </summary>
        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            if (m_maxSel != 1)
            {
                return string.Format(Strings.AddFencerForm_AddManyToEvent, m_maxSel);
            }

            return Strings.AddFencerForm_AddOneToEvent;
        }

        /// <summary>
        /// Same as the individual case, but with the team wording.
        /// </summary>
        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            if (m_maxSel != 1)
            {
                return string.Format(Strings.AddFencerForm_AddManyToTeam, m_maxSel);
            }
            return Strings.AddFencerForm_AddOneToTeam;
        }

        #endregion

        #region IAddFencerView

        /// <summary>
        /// Shows the edit dialog for a person id and disposes it afterwards. id is overwritten with
        /// the dialog's EditedPersonID whatever the result, and true is returned only for OK.
        /// </summary>
        public bool EditPersonDetails(ref long id)
        {
            var dlg = new EditPersonForm(m_pres.UnitOfWork, id, m_pres.Authority, m_pres.Tournament);
            using (dlg)
            {
                DialogResult result = dlg.ShowDialog();
                id = dlg.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// A newly created person is added already checked, then re-sorted and highlighted so it
        /// stands out.
        /// </summary>
        public void AddPersonToGrid(Person per)
        {
            // this person may have a new club or division assigned that we should be aware of
            UpdateClubLists();

            // add the person to the grid and make sure it is visible
            var row = PersonToGridRow(per);
            m_gridMgr.SetCellValue(row, GridColumnID.Select, true);
            gridFencers.Rows.Add(row);
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();
            row.Selected = true;
        }

        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            // the person may have a new club or division assigned 
            // that we should be aware of
            UpdateClubLists();

            // Refreshes the edited row in place from the updated person, then re-sorts and
            // highlights it.
            var row = (DataGridViewRow)arg;
            m_gridUtil.RefreshFencerRow(m_pres.Event, m_pres, row, m_gridMgr, per);
            m_gridMgr.ReSortGrid();
            gridFencers.ClearSelection();
            row.Selected = true;
        }

        #endregion

        #region Members

        private AddFencerPresenter m_pres;
        private FencerSearchControlManager m_fscMgr;
        private GridManager m_gridMgr;
        private FencerGridUtil m_gridUtil;
        
        /// <summary>
        /// Most rows allowed to be added; zero or less means no limit in butAdd_Click.
        /// </summary>
        private int m_maxSel;
        private List<Person> m_toAdd = new List<Person>();

        private FencingClub m_startClub;
        private Division m_startDiv;
        private Country m_startCountry;

        private List<Person> m_preLoadPeople;

        /// <summary>
        /// Static, so every instance of this form shares one layout. Entries are column names with
        /// /1 for shown and /0 for hidden.
        /// </summary>
        [FTPreference("DisplayedColumns", "AddFencerForm")]
        static string s_persistedCols = kDefaultDisplayedCols;

        private const string kDefaultDisplayedCols = "Select/1,Edit/1,LastName/1,Suffix/0,FirstName/1,MiddleName/0,NickName/0,ClubName/1,Club2Name/0,Division/1,Region/0,Country/0,WeaponRating/1,BirthDate/1,Gender/0";

        #endregion

        /// <summary>
        /// Saving on close lets the next instance, through InitGrid, reopen with the user's column
        /// layout.
        /// </summary>
        private void AddFencerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        /// <summary>
        /// Hides the club, division and region columns and shows country by plain text replacement,
        /// for example "Division/1" becomes "Division/0". An entry missing from the string is left
        /// as is, and the change takes effect the next time a form builds its grid.
        /// </summary>
        public static void ApplyFIESettings()
        {
            //reset the displayed columns   
            s_persistedCols = s_persistedCols.Replace("ClubName/1", "ClubName/0");
            s_persistedCols = s_persistedCols.Replace("Club2Name/1", "Club2Name/0");
            s_persistedCols = s_persistedCols.Replace("Division/1", "Division/0");
            s_persistedCols = s_persistedCols.Replace("Region/1", "Region/0");
            s_persistedCols = s_persistedCols.Replace("Country/0", "Country/1");
        }
    }
}
