using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Form for adding referees to a tournament.
    /// </summary>
    internal partial class AddRefereeForm : FTForm, IAddRefereeView, IHasPersonGridView, ILocalizable
    {
        private AddRefereePresenter m_pres;
        /// <summary>Utilities to manage search inputs</summary>
        private RefereeSearchControlManager m_rscMgr;
        /// <summary>Utilities to manage referee grid</summary>
        private RefereeGridUtil m_gridUtil;
        /// <summary>Manager for search input and results grid UI</summary>
        private GridManager m_gridMgr;
        /// <summary>List of referees selected to be added to the tournament</summary>
        private List<Person> m_toAdd = new List<Person>();

        public AddRefereeForm(IUnitOfWork uow, Tournament t)
        {
            m_pres = new AddRefereePresenter(this, uow, t.ID);
            SetPresenter(m_pres);
            // Grid columns, ratings and divisions all depend on the tournament's authority. That
            // is why authData is built before any UI setup.
            IAuthorityData authData = AuthDataFactory.GetAuthData(t.Authority);
            m_gridUtil = new RefereeGridUtil(authData);
            // The presenter and the grid utility are created before the controls exist. Load
            // relies on both being present.
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        /// <summary>
        /// Setup for the form when it loads.
        /// </summary>
        /// <param name="sender">Event source - unused.</param>
        /// <param name="e">Event args - unused.</param>
        private void AddRefereeForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridRefs, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            // Drop down updates are no longer disabled anywhere, so this does not need to unsubscribed.
            gridRefs.CellValidating += gridRefs_CellValidating;
            gridRefs.CellValueChanged += gridRefs_CellValueChanged;
            m_gridMgr.RowButtonClicked += OnRowButtonClicked;
            // This needs to go before InitGrid so that the search column is created before the grid
            // attempts to load search columns.
            m_rscMgr = new RefereeSearchControlManager(txtFirstName, txtLastName, txtNickname, cbWeapon, cbRatingOp, cbRating, 
                    chCountry, cbDivision, cbClub, txtMemNum, butClear, butSearch, cbTop, m_gridUtil.AuthData, m_pres);
            m_rscMgr.Init(m_pres.OnGetClubs(), m_pres.OnGetDivisions(m_gridUtil.AuthData.AuthAbbr), m_pres.OnGetCountries(false));
            m_rscMgr.OnNewSearch += OnNewSearch;
            // Clear keeps only the checked rows, the same rule that a new search uses.
            m_rscMgr.OnClearSearch += ClearUncheckedGridRows;
            lblGridTitle.Text = Strings.AddRefereeForm_ClickSearch;
            InitGrid();
        }

        /// <summary>
        /// Set up the edit grid.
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
            // This needs the search control manager created in Load, so InitGrid must run after
            // it.
            UpdateClubLists();

            // The division column is only added if divisions are defined.
            IEnumerable<Division> divisions = m_pres.OnGetDivisions(m_gridUtil.AuthData.AuthAbbr);
            if (divisions.Any())
            {
                // The header carries the authority abbreviation, for example abbreviation plus a
                // space plus the localized division header.
                m_gridMgr.AddComboBoxColumn(GridColumnID.Division, m_gridUtil.AuthData.AuthAbbr + " " + Strings.GridColumnHeader_Division, m_gridUtil.AuthData.AuthAbbr + " " + Strings.GridColumnDesc_Division);
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divisions, "Name");
            }

            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");

            // The leading empty entry lets a rating cell be cleared. Without it, a referee who has
            // a rating could never be set back to none from the grid.
            List<string> ratings = new List<string> {""};
            ratings.AddRange(m_gridUtil.AuthData.RefRatingFactory.RankStrings);
            m_gridMgr.AddComboBoxColumn(GridColumnID.FoilRefRating, ratings.ToArray(), Strings.General_Foil, Strings.GridColumnDesc_FoilRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.EpeeRefRating, ratings.ToArray(), Strings.General_Epee, Strings.GridColumnDesc_EpeeRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.SaberRefRating, ratings.ToArray(), Strings.General_Saber, Strings.GridColumnDesc_SaberRefRating);
            m_gridMgr.SetColumnSorter(GridColumnID.FoilRefRating, new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));
            m_gridMgr.SetColumnSorter(GridColumnID.EpeeRefRating, new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));
            m_gridMgr.SetColumnSorter(GridColumnID.SaberRefRating, new RefRatingGridColumnSorter(m_pres, m_gridUtil.AuthData.RefRatingFactory, m_gridUtil.AuthData.AuthAbbr));

            // Load the columns. If this is the first time, choose defaults
            if (!m_gridMgr.LoadColumns(s_persistedCols))
            {
                m_gridMgr.SetColumnVisible(GridColumnID.Select, true);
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
                // The defaults are written back so that the static preference holds a complete
                // layout even if the form is closed abnormally.
                s_persistedCols = m_gridMgr.SaveColumns();
            }
        }

        /// <summary>
        /// A new referee search has been requested
        /// </summary>
        /// <param name="psc"></param>
        /// <param name="maxResults">Maximum number of search results the search should return</param>
        private void OnNewSearch(PersonSearchCriteria psc, int maxResults)
        {
            UpdateLoading(true);

            // The results are copied into a list so that people already checked in the grid can be
            // removed from it without changing what the presenter returned.
            List<Person> results = new List<Person>(m_pres.OnFindPeople(psc, maxResults));

            // The checked rows are reused as the start of the new row list. Checked referees
            // therefore survive every search, and new results are appended after them.
            List<DataGridViewRow> rows = m_gridMgr.GetSelectedRows();
            foreach (var row in rows)
            {
                // Row.Tag always holds the Person the row was created for (see PersonToGridRow).
                // Contains relies on Person equality to spot the duplicate.
                Person p = (Person)row.Tag;
                // Don't insert a row for someone who has been selected to add to the tournament
                if (results.Contains(p))
                    results.Remove(p);
            }

            // Clearing the grid only detaches the rows. The checked row objects are still held in
            // rows and are re-added below with their edits and check state intact.
            gridRefs.Rows.Clear();

            // Add the found referees to the grid
            foreach (Person p in results)
            {
                rows.Add(PersonToGridRow(p));
            }

            // All rows are added in one call and then re-sorted once. Adding them one at a time
            // would re-sort and redraw for every person.
            gridRefs.Rows.AddRange(rows.ToArray());
            m_gridMgr.ReSortGrid();
            // Without this, the grid would leave its default current-row highlight on the first
            // row after the reload.
            gridRefs.ClearSelection();

            UpdateLoading(false);
        }

        /// <summary>
        /// Converts person to a ffgrid row with all needed info
        /// </summary>
        /// <param name="per">Person to display</param>
        /// <returns>DataGridViewRow which represents the person</returns>
        private DataGridViewRow PersonToGridRow(Person per)
        {
            DataGridViewRow row = m_gridMgr.CreateRow(per);
            m_gridUtil.RefreshRefereeRow(m_pres, row, m_gridMgr, per);
            m_gridMgr.SetCellValue(row, GridColumnID.Select, false); // Whether the person is to be added to the tournament.
            return row;
        }

        /// <summary>
        /// Removes unselected rows from the grid
        /// </summary>
        private void ClearUncheckedGridRows()
        {
            // The selected rows are the only ones we want to keep
            List<DataGridViewRow> rows = m_gridMgr.GetSelectedRows();
            gridRefs.Rows.Clear();
            gridRefs.Rows.AddRange(rows.ToArray());
        }

        /// <summary>
        /// Validate the grid after cell editing
        /// </summary>
        /// <param name="sender">Grid that raised the event</param>
        /// <param name="e">Arguments which identify the edited cell</param>
        private void gridRefs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;

            if (grid == null)
                return;

            DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;

            DataGridViewRow row = grid.Rows[e.RowIndex];
            // Every column's Tag holds its GridColumnID, which is set when the GridManager creates
            // the column.
            GridColumnID colID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            Person per = (Person)row.Tag;
            // Setting Cancel to true keeps the cell in edit mode until the value is accepted by
            // the grid utility.
            e.Cancel = m_gridUtil.OnCellValidating(m_pres, cell, colID, e.FormattedValue, per);
        }

        /// <summary>
        /// Cell has been edited, update the person record
        /// </summary>
        /// <param name="sender">Grid that raised the event</param>
        /// <param name="e">Arguments to identify the edited cell</param>
        private void gridRefs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = sender as DataGridView;

            if (grid == null)
                return;

            DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;

            DataGridViewRow row = grid.Rows[e.RowIndex];
            GridColumnID colID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            Person per = (Person)row.Tag;
            // Edits are applied to the Person at once, but they are only saved through
            // OnSaveChanges when Add is clicked.
            m_gridUtil.OnCellValueChanged(m_pres, cell, m_gridMgr, colID, per, null, m_pres.Tournament);
        }

        public IEnumerable<Person> RefereesToAdd
        {
            get { return m_toAdd; }
        }

        /// <summary>
        /// Update the referee grid label text and mouse pointer while searching
        /// </summary>
        private void UpdateLoading(bool bLoading)
        {
            if (bLoading)
            {
                lblGridTitle.Text = Strings.AddRefereeForm_Searching;
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                // The row count includes the checked rows carried over from earlier searches. "No
                // matches" therefore appears only when nothing at all is listed.
                if (gridRefs.Rows.Count == 0)
                    lblGridTitle.Text = Strings.AddRefereeForm_NoMatches;
                else
                    lblGridTitle.Text = Strings.AddRefereeForm_Select;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Updates items in all club combo boxes to match db content.
        /// </summary>
        private void UpdateClubLists()
        {
            Cursor = Cursors.WaitCursor;

            IEnumerable<FencingClub> clubs = m_pres.OnGetClubs();

            m_rscMgr.RefreshClubList(clubs);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, clubs, "Name");
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Club2Name, clubs, "Name");

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// "Add to tournament" button clicked
        /// </summary>
        /// <param name="sender">Event source - unused.</param>
        /// <param name="e">Event Args - unused.</param>
        private void butAdd_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every click, so a second click after a warning cannot add the
            // same person twice.
            m_toAdd.Clear();
            List<DataGridViewRow> rows = m_gridMgr.GetSelectedRows();
            if (rows.Count == 0)
            {
                UIUtil.ShowWarning(Strings.AddFencerForm_NoneChecked);
            }
            else
            {
                foreach (var row in rows)
                {
                    Person p = (Person)row.Tag;
                    m_toAdd.Add(p);
                }
                // Pending grid edits are saved before the dialog closes with OK, so the caller
                // sees the saved people in RefereesToAdd.
                m_pres.OnSaveChanges();
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// "Add referee not in the list" button clicked
        /// </summary>
        /// <param name="sender">Event source - unused.</param>
        /// <param name="e">Event Args - unused.</param>
        private void butNew_Click(object sender, EventArgs e)
        {
            m_pres.OnNewPerson();
        }

        /// <summary>
        /// Edit button clicked on a grid row.
        /// </summary>
        /// <param name="row">Grid row.</param>
        /// <param name="colID">Always the edit column ID.</param>
        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            Person p = (Person)row.Tag;
            m_pres.OnEditPerson(p, row);
        }

        /// <summary>
        /// Request presenter to edit an existing referee/official.
        /// </summary>
        /// <param name="id">Input: ID of the person being edited.  Output: Updated ID (different if the person's name changed).</param>
        /// <returns>True if changes were saved.  False otherwise.</returns>
        public bool EditPersonDetails(ref long id)
        {
            using (EditPersonForm form = new EditPersonForm(m_pres.UnitOfWork, id, m_pres.Tournament.Authority, m_pres.Tournament))
            {
                DialogResult result = form.ShowDialog();
                // The ID is read back even when the edit is cancelled. If the name changed, the ID
                // may differ from the one passed in.
                id = form.EditedPersonID;
                return (result == DialogResult.OK);
            }
        }

        /// <summary>
        /// Add a newly-created person to the grid.  Cleans it up, marks it as "selected" and moves to the top of the grid
        /// to ensure people know it's there.
        /// </summary>
        /// <param name="per">New referee/official.</param>
        public void AddPersonToGrid(Person per)
        {
            UpdateClubLists();
            DataGridViewRow row = PersonToGridRow(per);
            // A newly created person is checked so that the next search or Clear keeps the row
            // instead of discarding it.
            m_gridMgr.SetCellValue(row, GridColumnID.Select, true);
            gridRefs.Rows.Add(row);
            m_gridMgr.ReSortGrid();

            // Show the new person in a prominent way
            gridRefs.ClearSelection();
            // ClearSelection above leaves only the new row highlighted, after the re-sort has
            // placed it by its sort order.
            row.Selected = true;
        }

        /// <summary>
        /// Update a person in the grid after it has been edited.
        /// </summary>
        /// <param name="per">Edited person.</param>
        /// <param name="arg">Object passed in the original Edit function.</param>
        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            UpdateClubLists();
            // arg is the row that OnRowButtonClicked passed to OnEditPerson, so the same row
            // object is refreshed in place.
            DataGridViewRow row = (DataGridViewRow)arg;
            m_gridUtil.RefreshRefereeRow(m_pres, row, m_gridMgr, per);
            // A name edit can change the sort position, so the grid is re-sorted after the
            // refresh.
            m_gridMgr.ReSortGrid();

            // Show the new person in a prominent way
            gridRefs.ClearSelection();
            row.Selected = true;
        }

        private void AddRefereeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The static field carries the layout to the next form instance. The FTPreference
            // attribute on it ties it to the stored "DisplayedColumns" preference.
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        /// <summary>
        /// When the FIE part of the system changes and may change whether columns are viewable,
        /// the persisted columns are subtly wrong.  Call this function to reset them.
        /// </summary>
        public static void ApplyFIESettings()
        {
            // Rewrites only these four flags in the persisted string and leaves every other entry
            // as it was. The clubs and division columns become hidden and country becomes shown.
            // "ClubName/1" is not a substring of "Club2Name/1", so each Replace touches only its
            // own column. A form that is already open keeps its columns until it next saves.
            s_persistedCols = s_persistedCols
                .Replace("ClubName/1", "ClubName/0")
                .Replace("Club2Name/1", "Club2Name/0")
                .Replace("Division/1", "Division/0")
                .Replace("Country/0", "Country/1");
        }
    }
}
