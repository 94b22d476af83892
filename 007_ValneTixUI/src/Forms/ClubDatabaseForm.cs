/*
 * Shows one fencing authority's club database in an editable grid and sends every data operation
 * through a ClubDatabasePresenter, while implementing the view callbacks that presenter uses for
 * dialogs and row updates. The constructor builds the presenter and resolves the authority, Load
 * builds the grid's columns and hooks the cell handlers, and Shown fills the rows. An edit runs
 * through CellValidating, which checks it with the presenter and may show similar clubs for
 * confirmation, and then CellValueChanged, which copies the value into the row's FencingClub and
 * hands it to the presenter. Every handler reads a row's Tag as its FencingClub. Column layout
 * lives in the static s_persistedCols, which is read when the grid is built and written back on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.Common;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class ClubDatabaseForm : FTForm, IClubDatabaseView, ILocalizable
    {
        /// <summary>
        /// Resolved once in the constructor; its AuthAbbr picks the division list, names the
        /// division column, and is passed to the import wizard and the edit dialog.
        /// </summary>
        private IAuthorityData m_authData;
        /// <summary>
        /// Created in Load rather than the constructor, so it is null until the form has loaded;
        /// FormClosing depends on that having happened.
        /// </summary>
        private GridManager m_gridMgr;
        private ClubDatabasePresenter m_pres;

        /// <summary>
        /// Comma-separated "ColumnID/flag" entries, built from enum names, so the default reads
        /// "Edit/1,ClubName/1,..."; it is static, so every instance shares one layout and the value
        /// outlives each form.
        /// </summary>
        [FTPreference("DisplayedColumns", "ClubDatabaseForm")]
        private static string s_persistedCols =
            GridColumnID.Edit + "/1," +
            GridColumnID.ClubName + "/1," +
            GridColumnID.ClubAbbr + "/1," +
            GridColumnID.ClubDiv + "/1,"+
            GridColumnID.Country + "/1," +
            GridColumnID.ClubLocation + "/1," +
            GridColumnID.ClubMemberNum + "/1";

        /// <summary>
        /// The presenter is created first because it supplies both the tournament and the unit of
        /// work needed to find the authority.
        /// </summary>
        public ClubDatabaseForm(long tournID)
        {
            m_pres = new ClubDatabasePresenter(tournID, this);
            SetPresenter(m_pres);

            Authority auth;
            // With a tournament the club list follows its authority; without one the authority
            // comes from the default abbreviation in the user's preferences.
            if (m_pres.Tournament != null)
                auth = m_pres.Tournament.Authority;
            else
                auth = IoC.Resolve<IAuthorityRepository>().GetByAbbr(m_pres.UnitOfWork, UIPreferences.DefaultAuthAbbr);
            m_authData = AuthDataFactory.GetAuthData(auth);

            InitializeComponent();

            // Runs after InitializeComponent so the controls it works on already exist.
            FontFixer.FixFonts(this);

            Text = String.Format(Strings.ClubDatabaseForm_Club_Database__Authority, auth.Name);
        }
        
        /// <summary>
        /// Grid setup waits for Load so the designer controls are fully built; the cell handlers
        /// are attached here, not in the designer file.
        /// </summary>
        private void ClubDatabaseForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridClubs, true, false,
                GridManager.GridFontSize.Normal, GridColumnID.LastName);

            gridClubs.CellValidating  += gridClubs_CellValidating;
            gridClubs.CellValueChanged += gridClubs_CellValueChanged;

            m_gridMgr.RowButtonClicked += OnRowButtonClicked;

            InitGrid();

            // Check-in mode blocks the bulk operations; PopulateGrid re-evaluates only the merge
            // button and keeps it off in this mode too.
            if (AppInitializer.CheckInMode)
            {
                butImportClubs.Enabled = false;
                butMerge.Enabled = false;
                butDelete.Enabled = false;
            }
        }

        private void ClubDatabaseForm_Shown(object sender, EventArgs e)
        {
            // Display all other controls before populating the grid
            Refresh();      

            PopulateGrid();
        }

        /// <summary>
        /// Column order is fixed here; LoadColumns then applies the saved layout, and the defaults
        /// below are used only when that load reports failure.
        /// </summary>
        private void InitGrid()
        {
            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);

            m_gridMgr.AddTextColumn(GridColumnID.ClubName, Strings.GridColumnHeader_ClubName, Strings.GridColumnDesc_ClubName);

            m_gridMgr.AddTextColumn(GridColumnID.ClubAbbr, Strings.GridColumnHeader_ClubAbbr, Strings.GridColumnDesc_ClubAbbr);

            //add the authority's divisions for the clubs
            IEnumerable<Division> divs = m_pres.OnGetDivisionList(m_authData.AuthAbbr);
            // The division column is added only when the authority has at least one division;
            // otherwise clubs get no division column.
            if (divs.Any())
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.ClubDiv, m_authData.AuthAbbr + " " + Strings.GridColumnHeader_Division, m_authData.AuthAbbr + " " + Strings.GridColumnDesc_Division);
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubDiv, divs, "Name");
            }

            //add countries 
            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            var countries = m_pres.OnGetCountryList(false);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, countries, "Name");

            m_gridMgr.AddTextColumn(GridColumnID.ClubLocation, Strings.GridColumnHeader_ClubLocation, Strings.GridColumnDesc_ClubLocation);

            m_gridMgr.AddTextColumn(GridColumnID.ClubMemberNum, Strings.GridColumnHeader_MemberNum, Strings.GridColumnDesc_MemberNum);

            // Load last saved cols
            if (!m_gridMgr.LoadColumns(s_persistedCols))
            {
                // Else use these as defaults
                m_gridMgr.SetColumnVisible(GridColumnID.Edit, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubName, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubAbbr, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubDiv, true);
                m_gridMgr.SetColumnVisible(GridColumnID.Country, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubLocation, true);
                m_gridMgr.SetColumnVisible(GridColumnID.ClubMemberNum, true);

                // Late save them
                s_persistedCols = m_gridMgr.SaveColumns();
            }

            // before populating name is the the first and only sort
            m_gridMgr.SetSortColumn(GridColumnID.ClubName);
        }

        /// <summary>
        /// Rebuilds every row from the presenter's current club list, so it is also the refresh
        /// path after import and merge.
        /// </summary>
        private void PopulateGrid()
        {
            Cursor.Current = Cursors.WaitCursor;

            gridClubs.Rows.Clear();

            // create rows and populate grid in one call
            List<DataGridViewRow> rows = new List<DataGridViewRow>(m_pres.Clubs.Count());
            foreach (FencingClub fc in m_pres.Clubs)
                rows.Add(ClubToGridRow(fc));
            // Adding all rows in a single AddRange call avoids the grid redrawing once per club.
            gridClubs.Rows.AddRange(rows.ToArray());

            // re-sort the grid by the specified column
            m_gridMgr.ReSortGrid();
            // Clearing the selection leaves no row highlighted, so a following Delete click
            // removes nothing by accident.
            gridClubs.ClearSelection();

            UpdateCountString();

            Cursor.Current = Cursors.Default;

            // Merge needs at least one club, so an empty list disables it even outside check-in
            // mode.
            butMerge.Enabled = !AppInitializer.CheckInMode && m_pres.Clubs.Any();
        }

        /// <summary>
        /// Rows are built only here, and the handlers cast each row's Tag to FencingClub, so the
        /// row from CreateRow has to carry the club.
        /// </summary>
        private DataGridViewRow ClubToGridRow(FencingClub fc)
        {
            DataGridViewRow row = m_gridMgr.CreateRow(fc);
            RefreshClubRow(row, fc);
            return row;
        }

        /// <summary>
        /// Shared by new rows and by UpdateClub, so any column added to the grid must be filled
        /// here too.
        /// </summary>
        private void RefreshClubRow(DataGridViewRow row, FencingClub fc)
        {
            m_gridMgr.SetCellValue(row, GridColumnID.ClubName, fc.Name);
            m_gridMgr.SetCellValue(row, GridColumnID.ClubAbbr, fc.Abbreviation);
            m_gridMgr.SetCellValue(row, GridColumnID.ClubDiv, fc.Division);
            m_gridMgr.SetCellValue(row, GridColumnID.Country, fc.Country);
            m_gridMgr.SetCellValue(row, GridColumnID.ClubLocation, fc.Location);
            m_gridMgr.SetCellValue(row, GridColumnID.ClubMemberNum, fc.MemberNum);
        }

        /// <summary>
        /// Counts grid rows, not presenter clubs, so it stays right after butDelete_Click removes
        /// rows directly.
        /// </summary>
        private void UpdateCountString()
        {
            lblCount.Text = String.Format(Strings.ClubDatabaseForm_ClubCount, gridClubs.Rows.Count);
        }

        /// <summary>
        /// The bounds checks drop events for header or out-of-range indices before Rows or Columns
        /// are indexed.
        /// </summary>
        private void gridClubs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= gridClubs.Rows.Count)
                return;

            if (e.ColumnIndex < 0 || e.ColumnIndex >= gridClubs.Columns.Count)
                return;

            DataGridViewRow row = gridClubs.Rows[e.RowIndex];
            DataGridViewColumn col = gridClubs.Columns[e.ColumnIndex];
            DataGridViewCell cell = row.Cells[e.ColumnIndex];

            GridColumnID colID = (GridColumnID)col.Tag;
            // Do the validation generically now
            FencingClub fc = (FencingClub)row.Tag;

            switch (colID)
            {
            case GridColumnID.ClubName:
                {
                    // Name and abbreviation are checked only when the trimmed new text differs
                    // from the cell's current text; "Club A " trimmed equals "Club A", so no check
                    // runs and the edit is allowed.
                    string newName = ((string)e.FormattedValue).Trim();
                    string oldName = (string)cell.FormattedValue;
                    if (newName != oldName)
                    {
                        try { m_pres.ValidateClubName(newName); }
                        catch (FTValidationException ex)
                        {
                            UIUtil.ShowValidationError(ex);
                            e.Cancel = true;
                            // This break leaves the switch, skipping the similar-club check once
                            // validation has already failed.
                            break;
                        }

                        // Check for similar clubs with same name - and confirm
                        if (IsDuplicateNameOrAbbr(m_pres.OnGetSimilarClubsByName(newName, fc.ID)))
                            e.Cancel = true;
                    }
                    break;
                }
            case GridColumnID.ClubAbbr:
                {
                    string newAbbr = ((string)e.FormattedValue).Trim();
                    string oldAbbr = (string)cell.FormattedValue;
                    if (newAbbr != oldAbbr)
                    {
                        try { m_pres.ValidateClubAbbr(newAbbr); }
                        catch (FTValidationException ex)
                        {
                            UIUtil.ShowValidationError(ex);
                            e.Cancel = true;
                            break;
                        }

                        // Check for similar clubs with same abbr - and confirm
                        if (IsDuplicateNameOrAbbr(m_pres.OnGetSimilarClubsByAbbr(newAbbr, fc.ID)))
                            e.Cancel = true;
                    }
                    break;
                }
            // Unlike name and abbreviation, the member number is validated on every commit even
            // when unchanged, with the club ID passed for comparison.
            case GridColumnID.ClubMemberNum:
                {
                    string memNum = ((string)e.FormattedValue).Trim();
                    try { m_pres.ValidateMemberNum(memNum, fc.ID); }
                    catch (FTValidationException ex)
                    {
                        UIUtil.ShowValidationError(ex);
                        e.Cancel = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Runs only after validation passed, copying the committed value into the row's
        /// FencingClub and then passing it to the presenter.
        /// </summary>
        private void gridClubs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= gridClubs.Rows.Count)
                return;

            if (e.ColumnIndex < 0 || e.ColumnIndex >= gridClubs.Columns.Count)
                return;

            DataGridViewRow row = gridClubs.Rows[e.RowIndex];
            DataGridViewColumn col = gridClubs.Columns[e.ColumnIndex];
            DataGridViewCell cell = row.Cells[e.ColumnIndex];

            GridColumnID colID = (GridColumnID)col.Tag;
            FencingClub fc = (FencingClub)row.Tag;
            
            switch (colID)
            {
            case GridColumnID.ClubName:
                fc.Name = cell.FormattedValue as string;
                break;
            case GridColumnID.ClubAbbr:
                fc.Abbreviation = cell.FormattedValue as string;
                break;
            case GridColumnID.ClubDiv:
                // Combo columns store the bound object in Value, so the "as" casts give null for a
                // cell holding anything else, clearing the club's division or country.
                fc.Division = cell.Value as Division;
                break;
            case GridColumnID.Country:
                fc.Country = cell.Value as Country;
                break;
            case GridColumnID.ClubLocation:
                fc.Location = cell.FormattedValue as string;
                break;
            case GridColumnID.ClubMemberNum:
                fc.MemberNum = cell.FormattedValue as string;
                break;
            }

            // Reached for every in-range change, including columns not handled above.
            m_pres.OnAcceptClubChange(fc);
        }

        /// <summary>
        /// Returns true, meaning reject, only when similar clubs exist and the user cancels the
        /// dialog; any other dialog result accepts the value.
        /// </summary>
        private static bool IsDuplicateNameOrAbbr(IEnumerable<FencingClub> similarClubs)
        {
            if (!similarClubs.Any())
                return false;

            // uh oh, there is a similar club, confirm it
            using (SimilarClubForm sdlg = new SimilarClubForm(similarClubs))
            {
                if (sdlg.ShowDialog() == DialogResult.Cancel)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The presenter does the creation; this handler never touches the grid, so a new row
        /// appears only through AddClub.
        /// </summary>
        private void butNew_Click(object sender, EventArgs e)
        {
            m_pres.OnNewClub();
        }

        private void butImportClubs_Click(object sender, EventArgs e)
        {
            // Refuse if a tournament is open
            if (m_pres.TournamentID != 0)
            {
                MessageBox.Show(Strings.ClubDatabaseForm_CloseBeforeImport, Strings.ClubDatabaseForm_ImportTitle);
                return;
            }

            using (ImportClubsWizard icw = new ImportClubsWizard(m_pres.UnitOfWork, m_authData.AuthAbbr, UIPreferences.DefaultCountryAbbr))
            {
                icw.Run();
            }

            // The list is reloaded and the grid rebuilt whatever the wizard did, since nothing
            // here reports its result.
            m_pres.RefreshClubList();
            PopulateGrid();
        }

        private void butMerge_Click(object sender, EventArgs e)
        {
            // Refuse if a tournament is open
            if (m_pres.TournamentID != 0)
            {
                MessageBox.Show(Strings.ClubDatabaseForm_MergeCloseTourn, Strings.ClubDatabaseForm_Merge_Duplicate_Clubs);
                return;
            }

            // After the presenter's merge flow, which can call SelectMergeClubs, ConfirmMerge and
            // ShowMergeClubs, the full list is reloaded.
            m_pres.OnMergeClubs();
            m_pres.RefreshClubList();
            PopulateGrid();
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            // Each selected club is deleted from the database after its own confirmation.
            foreach (DataGridViewRow row in gridClubs.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                FencingClub fc = (FencingClub)row.Tag;
                // Declining the prompt skips only that club; later selected clubs still get their
                // own prompts.
                if (!UIUtil.ShowYesNoPrompt(String.Format(Strings.ClubDatabaseForm_DeleteClubConfirm, fc.Name), Strings.ClubDatabaseForm_DeleteClubTitle, false))
                    continue;
                m_pres.OnDeleteClub(fc);
                gridClubs.Rows.Remove(row);
            }
            UpdateCountString();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader headers = new ReportHeader(Strings.ClubDatabaseForm_ReportTitle, null, null);
            PrintUtil.PrintReportGrid(headers, gridClubs, 1, null, false, false, null);
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            ReportHeader headers = new ReportHeader(Strings.ClubDatabaseForm_ReportTitle, null, null);
            // The casts choose which Save overload the null writer arguments bind to.
            m_gridMgr.Save(headers, (HtmlFinalResultsWriter)null, (FFFWriter)null);
        }

        /// <summary>
        /// The Edit column is the only button column added here, so colID is not needed to decide
        /// the action.
        /// </summary>
        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            FencingClub fc = (FencingClub)row.Tag;

            m_pres.OnEditClub(fc);
        }

        private void ClubDatabaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the user's current column layout in the static field so later instances
            // reopen with it.
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        #region IClubDatabaseView implementation

        /// <summary>
        /// clubID goes in as the club to edit and comes back as EditedClubID, which is written even
        /// when the dialog is cancelled; only OK returns true.
        /// </summary>
        public bool EditClubDetails(ref long clubID)
        {
            using (EditClubForm dlg = new EditClubForm(m_pres.UnitOfWork, clubID, m_authData))
            {
                DialogResult res = dlg.ShowDialog();
                clubID = dlg.EditedClubID;
                return res == DialogResult.OK;
            }
        }

        /// <summary>
        /// The new row is selected only after re-sorting and clearing the selection, so it stays
        /// the sole selected row wherever the sort places it.
        /// </summary>
        public void AddClub(FencingClub fc)
        {
            DataGridViewRow row = ClubToGridRow(fc);

            // Add to grid, resort and clear other selections
            gridClubs.Rows.Add(row);
            m_gridMgr.ReSortGrid();
            gridClubs.ClearSelection();

            // select new row - do that here since grid must be resorted first
            row.Selected = true;

            UpdateCountString();
        }

        /// <summary>
        /// Finds the row whose Tag is this exact club object; if none matches, nothing changes.
        /// </summary>
        public void UpdateClub(FencingClub fc)
        {
            // find the row to update
            foreach (DataGridViewRow row in gridClubs.Rows)
            {
                if ((FencingClub)row.Tag == fc)
                {
                    // update row
                    RefreshClubRow(row, fc);

                    // resort grid and deselect selected row
                    m_gridMgr.ReSortGrid();
                    gridClubs.ClearSelection();

                    // re-select new row - do that here since grid must be rorted first
                    row.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null when the dialog is not accepted, otherwise a two-element array ordered
        /// source then target.
        /// </summary>
        public FencingClub [] SelectMergeClubs(List<FencingClub> allClubs)
        {
            using (SelectClubsToMergeForm dlg = new SelectClubsToMergeForm(allClubs))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;

                return new FencingClub [] { dlg.MergeFrom, dlg.MergeTo };
            }
        }

        public bool ConfirmMerge(FencingClub mergeFrom, FencingClub mergeTo)
        {
            String msg;
            // A null target picks the message that names only the source club.
            if (mergeTo == null)
                msg = String.Format(Strings.ClubDatabaseForm_ConfirmMergeUnattached, mergeFrom.Name);
            else
                msg = String.Format(Strings.ClubDatabaseForm_ConfirmMerge, mergeFrom.Name, mergeTo.Name);

            return UIUtil.ShowYesNoPrompt(msg, Strings.ClubDatabaseForm_Merge_Duplicate_Clubs, true);
        }

        public bool ShowMergeClubs(FencingClub mergeFrom, FencingClub mergeTo)
        {
            using (MergeClubForm dlg = new MergeClubForm(mergeFrom, mergeTo))
            {
                return dlg.ShowDialog() == DialogResult.OK;
            }
        }

        #endregion

        /// <summary>
        /// Edits the persisted text in place: "ClubDiv/1" becomes "Division/0" and "Country/0"
        /// becomes "Country/1"; on the default string only the first matches, since Country is
        /// already "/1". It affects a grid only if it runs before InitGrid reads the field.
        /// </summary>
        public static void ApplyFIESettings()
        {
            s_persistedCols = s_persistedCols.Replace("ClubDiv/1", "Division/0").Replace("Country/0", "Country/1");
        
        }
    }
}
