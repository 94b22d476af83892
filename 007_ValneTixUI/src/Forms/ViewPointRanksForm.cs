/*
 * Shows and edits the fencer ranks stored in a tournament's point lists, one list and one
 * weapon/gender pair at a time. The constructor builds the grid columns through the grid manager
 * and fills the two combo boxes. Changing either combo, or finishing an import, calls
 * SelectPointList, which clears the grid and refills it from the presenter. Rank edits in the grid
 * go back to the presenter cell by cell. During the XML import, the presenter calls back into the
 * form through the responder interface, which shows a dialog for each person sync, club sync or
 * match choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.Model.CsvImport;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Controls;
using ValneTix.Common;
using ValneTix.UI.Reports;
using System.Linq;

namespace ValneTix.UI.Forms
{
    class ViewPointRanksForm : FTForm, IFIEXmlImportResponder, ILocalizable
    {
        /// <summary>
        /// Presenter that supplies lists, ranks, the authority and the tournament, and receives
        /// rank edits and saves; it is created before InitializeComponent so that SetPresenter has
        /// it from the start.
        /// </summary>
        ViewPointRanksPresenter m_pres;
        /// <summary>
        /// Wraps gridFencers so that columns and cells are addressed by GridColumnID rather than by
        /// position.
        /// </summary>
        GridManager m_gridMgr;

        /// <summary>
        /// Setting cbWeapon.SelectedIndex below fires cbWeapon_SelectedIndexChanged before
        /// m_gridMgr exists; this does no harm only because no point list is selected yet, so
        /// SelectPointList clears the grid and returns before it touches the grid manager.
        /// </summary>
        public ViewPointRanksForm(IUnitOfWork uow, long tournID)
        {
            m_pres = new ViewPointRanksPresenter(uow, tournID, this);
            SetPresenter(m_pres);
            InitializeComponent();
            FontFixer.FixFonts(this);
            // Items are PointList objects, so SelectedItem can be cast back to PointList
            // throughout the form.
            cbLists.Items.AddRange(m_pres.PointLists.ToArray());
            // The order of these nine entries matters: GetSelectedWeapon decodes the selected
            // index as three gender groups of foil, epee and saber.
            cbWeapon.Items.Add(Strings.General_MensFoil);
            cbWeapon.Items.Add(Strings.General_MensEpee);
            cbWeapon.Items.Add(Strings.General_MensSaber);
            cbWeapon.Items.Add(Strings.General_WomensFoil);
            cbWeapon.Items.Add(Strings.General_WomensEpee);
            cbWeapon.Items.Add(Strings.General_WomensSaber);
            cbWeapon.Items.Add(Strings.General_MixedFoil);
            cbWeapon.Items.Add(Strings.General_MixedEpee);
            cbWeapon.Items.Add(Strings.General_MixedSaber);
            cbWeapon.SelectedIndex = 0;

            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridFencers, 
                false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
            // Subscribed only after the grid is set up, so the rank edits this handler sees come
            // from the grid as it is built.
            gridFencers.CellValueChanged += new DataGridViewCellEventHandler(gridFencers_CellValueChanged);
           
            // Add columns in the order we want them
            m_gridMgr.AddRankPointsColumn(GridColumnID.Rank1, 
                true, Strings.GridColumnHeader_Rank, Strings.GridColumnHeader_Rank);
            m_gridMgr.AddTextColumn(GridColumnID.FullName, 
                Strings.GridColumnHeader_FencerName, Strings.GridColumnHeader_FencerName);
            m_gridMgr.SetColumnReadOnly(GridColumnID.FullName, true);
            // Only one of the two birth columns is ever added, chosen by the user preference.
            if (UIPreferences.BirthYearsOnly)
            {
                m_gridMgr.AddIntColumn(GridColumnID.BirthYear, true,
                    Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
                m_gridMgr.SetColumnReadOnly(GridColumnID.BirthYear, true);
            }
            else
            {
                m_gridMgr.AddDateColumn(GridColumnID.BirthDate, null,
                    Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
                m_gridMgr.SetColumnReadOnly(GridColumnID.BirthDate, true);
            }
            // The club column is left out when the authority uses FIE rules; RankValToRow still
            // sets the club cell in either case.
            if (!m_pres.Authority.UseFIERules)
            {
                m_gridMgr.AddTextColumn(GridColumnID.ClubName,
                    Strings.GridColumnDesc_ClubName, Strings.GridColumnDesc_ClubName);
                m_gridMgr.SetColumnReadOnly(GridColumnID.ClubName, true);
            }
            if (m_pres.HasDivisions)
            {
                // Header and description both carry the authority's abbreviation in front of the
                // localized text.
                m_gridMgr.AddTextColumn(GridColumnID.Division,
                    m_pres.Authority.Abbreviation + " " + Strings.GridColumnHeader_Division,
                    m_pres.Authority.Abbreviation + " " + Strings.GridColumnDesc_Division);
                m_gridMgr.SetColumnReadOnly(GridColumnID.Division, true);
            }
            m_gridMgr.AddTextColumn(GridColumnID.Country,
                Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            m_gridMgr.SetColumnReadOnly(GridColumnID.Country, true);

            // Setting the index fires cbLists_SelectedIndexChanged, which already fills the grid,
            // so the following call fills it a second time. The index is only set when the
            // tournament has point lists.
            if (cbLists.Items.Count > 0)
                cbLists.SelectedIndex = 0;
            SelectPointList();

            butExportAll.Visible = false;

            // In check-in mode, creating lists and importing CSV are disabled, but rank edits,
            // adding fencers and XML import stay available.
            if (AppInitializer.CheckInMode)
            {
                butNewList.Enabled = false;
                butImportCsv.Enabled = false;
            }
        }

        /// <summary>
        /// Forwards a rank edit to the presenter: it uses the column tag to find the column and the
        /// row tag to find the RankValue.
        /// </summary>
        void gridFencers_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridFencers, e.RowIndex, e.ColumnIndex);
            // Returns without action whenever GetCell gives null.
            if (cell == null) return;
            DataGridViewRow row = gridFencers.Rows[e.RowIndex];

            GridColumnID colID = (GridColumnID)gridFencers.Columns[e.ColumnIndex].Tag;
            RankValue rv = (RankValue)row.Tag;

            if (colID == GridColumnID.Rank1)
            {
                // Only a float value is passed on, so any other value type in the rank cell is
                // ignored.
                if (cell.Value is float)
                {
                    float rank = (float)cell.Value;
                    m_pres.OnSetWeaponRanking(rv, rank);
                }
            }
        }

        /// <summary>
        /// Lets the user pick fencers and adds a grid row for each new one, using the current list,
        /// weapon and a rank of 0; this method itself makes no presenter call.
        /// </summary>
        private void butAdd_Click(object sender, EventArgs e)
        {
            PointList selList = cbLists.SelectedItem as PointList;
            if (selList == null) return;

            GenderMix gender;
            Weapon weapon = GetSelectedWeapon(out gender);

            // Show the all-fencers form so that the user can pick a fencer
            var authData = AuthDataFactory.GetAuthData(m_pres.Authority);
            AddFencerForm form = new AddFencerForm(m_pres.UnitOfWork, m_pres.Authority,
                m_pres.Tournament.ID, 0, authData);
            using (form)
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                foreach (Person per in form.FencersToAdd)
                {
                    // Make sure the person is not already included
                    bool alreadyAdded = false;
                    // Linear scan of the rows, comparing each row's RankValue.Fencer with ==
                    // against the picked person; a match skips that person.
                    foreach (DataGridViewRow row in gridFencers.Rows)
                    {
                        RankValue rv = (RankValue)row.Tag;
                        if (rv.Fencer == per)
                        {
                            alreadyAdded = true;
                            break;
                        }
                    }
                    if (!alreadyAdded)
                    {
                        RankValue newRv = new RankValue(per, weapon, selList, 0);
                        DataGridViewRow newRow = RankValToRow(newRv);
                        m_gridMgr.AddNewRow(newRow);
                    }
                }
            }
        }

        private void cbLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectPointList();
        }

        /// <summary>
        /// After saving the new list, selecting it in the combo fires cbLists_SelectedIndexChanged,
        /// which reloads the grid for that list.
        /// </summary>
        private void butNewList_Click(object sender, EventArgs e)
        {
            EditPointListForm form = new EditPointListForm(
                m_pres.UnitOfWork, m_pres.Tournament, null);
            using (form)
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                PointList pl = form.EditedPointList;

                m_pres.Tournament.AddPointList(pl);
                // The list is saved before it is added to the combo, so the combo never shows a
                // list that SaveChanges has not yet been called for.
                m_pres.SaveChanges();

                cbLists.Items.Add(pl);
                cbLists.SelectedItem = pl;
            }
        }

        private void cbWeapon_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectPointList();
        }

        /// <summary>
        /// Saves only when the wizard reports success, but reloads the grid whatever the outcome.
        /// </summary>
        private void butImportCsv_Click(object sender, EventArgs e)
        {
            PointList selList = cbLists.SelectedItem as PointList;
            if (selList == null) return;

            GenderMix gender;
            Weapon weapon = GetSelectedWeapon(out gender);

            using (ImportPointRanksWizard wizard = new ImportPointRanksWizard(
                m_pres.UnitOfWork, m_pres.Authority, selList, weapon, gender))
            {
                if (wizard.Run())
                {
                    m_pres.SaveChanges();
                }
            }

            SelectPointList();
        }

        /// <summary>
        /// Asks the user to confirm, picks a file and hands it to the presenter; the grid is
        /// reloaded afterwards in every path that gets past the prompt and the file dialog,
        /// including failures.
        /// </summary>
        private void butImportXml_Click(object sender, EventArgs e)
        {
            PointList selList = cbLists.SelectedItem as PointList;
            if (selList == null) return;

            GenderMix gender;
            Weapon weapon = GetSelectedWeapon(out gender);

            if (!UIUtil.ShowYesNoPrompt(string.Format(Strings.ViewPointRanksForm_ConfirmImportXml,
                EventNameBuilder.BuildGenderName(gender), 
                EventNameBuilder.BuildWeaponName(weapon, TeamType.None),
                selList.Name),
                Strings.ViewPointRanksForm_ImportFromXML, true))
                return;

            if (openXmlFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // The presenter may call the responder methods below during this call, so dialogs
                // can appear while the wait cursor is set.
                int numImported = m_pres.OnLoadFIEXml(openXmlFileDialog.FileName, weapon, selList);
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                // A result of -1 suppresses the count message; any other value, including 0, is
                // reported.
                if (numImported != -1)
                {
                    UIUtil.ShowInfo(string.Format(Strings.ViewPointRanksForm_NumImported, numImported),
                            Strings.ViewPointRanksForm_Import_Complete);
                }
            }
            catch (FTValidationException validationEx)
            {
                // Each path resets the cursor itself, because the reset after the import call is
                // skipped when it throws.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                UIUtil.ShowError(validationEx.ErrorCode, "ImportFIE");
            }
            catch (Exception)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                // Any other exception is reported with the Unknown code under the same context
                // string.
                UIUtil.ShowError(FTErrorCode.Unknown, "ImportFIE");
            }

            SelectPointList();
        }

        private void butExport_Click(object sender, EventArgs e)
        {
            // The report title combines the visible text of both combos, so it describes whatever
            // is selected at the moment of export.
            ReportHeader hdr = Report.GetTournamentReportHeader(
                    string.Format(Strings.ViewPointRanksForm_PointRanks,
                        cbLists.Text, cbWeapon.Text),
                    null, m_pres.Tournament);
            m_gridMgr.Save(hdr, null, null);
        }

        /// <summary>
        /// Writes one CSV with a fixed header and one line per row from the presenter; the save
        /// dialog can replace the default file name through the ref argument, and nothing is
        /// written if it returns false.
        /// </summary>
        private void butExportAll_Click(object sender, EventArgs e)
        {
            string fileName = @"USFA_Ranks_Export.csv";
            if (UIUtil.ShowSaveReportDialog(false, false, ref fileName))
            {
                CsvFile csv = new CsvFile();
                // Disposing the CsvFile ends the save started by BeginSave.
                using (csv)
                {
                    csv.BeginSave(fileName);
                    string[] headers = new string[] { "MemberNum", "Rank", "Name", 
                         "List Name", "List Gender", "List Weapon"};
                    csv.WriteHeader(headers);

                    foreach (var row in m_pres.GetAllUsfaRanks())
                    {
                        csv.WriteRow(row);
                    }
                }
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // Builds the same title as butExport_Click and passes 1 as the second Print argument.
            ReportHeader hdr = Report.GetTournamentReportHeader(
                    string.Format(Strings.ViewPointRanksForm_PointRanks,
                        cbLists.Text, cbWeapon.Text),
                    null, m_pres.Tournament);
            m_gridMgr.Print(hdr, 1);
        }

        /// <summary>
        /// Rebuilds the grid from scratch for the selected list and weapon/gender; with no list
        /// selected it leaves the grid empty.
        /// </summary>
        private void SelectPointList()
        {
            gridFencers.Rows.Clear();

            PointList pl = cbLists.SelectedItem as PointList;
            if (pl == null) return;

            GenderMix gender;
            Weapon weapon = GetSelectedWeapon(out gender);

            // Add the fencer rows in sorted order
            foreach (RankValue rv in m_pres.GetFencerRanks(pl, weapon, gender))
            {
                DataGridViewRow dataRow = RankValToRow(rv);
                m_gridMgr.AddNewRow(dataRow);
            }

            m_gridMgr.ResizeColumnsToContents();
        }

        /// <summary>
        /// Creates a row tagged with the RankValue, which the edit handler and the duplicate check
        /// in butAdd_Click read back.
        /// </summary>
        private DataGridViewRow RankValToRow(RankValue rv)
        {
            // Create a new row in the grid
            DataGridViewRow row = m_gridMgr.CreateRow(rv);

            // Create the cells in the new row
            m_gridMgr.SetCellValue<float>(row, GridColumnID.Rank1, rv.Value);
            m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.MakeLongName(rv.Fencer));
            // Both birth cells and the club cell are set whether or not their columns were added,
            // while the division cell below is guarded by the same HasDivisions test the
            // constructor uses.
            m_gridMgr.SetCellValue(row, GridColumnID.BirthDate, rv.Fencer.BirthDate);
            m_gridMgr.SetCellValue(row, GridColumnID.BirthYear, rv.Fencer.BirthYear);
            m_gridMgr.SetCellValue<string>(row, GridColumnID.ClubName, 
                (rv.Fencer.Club1 == null) ? "" : rv.Fencer.Club1.Name);
            if (m_pres.HasDivisions)
            {
                m_gridMgr.SetCellValue<string>(row, GridColumnID.Division,
                    rv.Fencer.Division == null ? "" : rv.Fencer.Division.Abbreviation);
            }
            m_gridMgr.SetCellValue<string>(row, GridColumnID.Country,
                (rv.Fencer.Country == null) ? "" : rv.Fencer.Country.Abbreviation);
            return row;
        }

        /// <summary>
        /// Splits the combo index into gender by range and weapon by position within a group of
        /// three; for example index 4 is below 6 but not below 3, so Womens, and case 4 gives Epee.
        /// </summary>
        private Weapon GetSelectedWeapon(out GenderMix gender)
        {
            int weapIndex = cbWeapon.SelectedIndex;
            if (weapIndex < 3)
                gender = GenderMix.Mens;
            else if (weapIndex < 6)
                gender = GenderMix.Womens;
            else
                gender = GenderMix.Mixed;

            switch (cbWeapon.SelectedIndex)
            {
                case 1: case 4: case 7:
                    return Weapon.Epee;
                case 2: case 5: case 8:
                    return Weapon.Saber;
            }
            // Indices 0, 3 and 6 fall through to Foil, as does an index of -1, which the range
            // test also treats as Mens.
            return Weapon.Foil;
        }
        
        
        #region IFIEXmlImportResponder interface
        /// <summary>
        /// Synchronize a person record
        /// </summary>
        /// <param name="ftPer">Person in our system</param>
        /// <param name="extPer">Person in the external system</param>
        /// <param name="fieldsToSync">Fields that can be synchronized</param>
        /// <returns>True to stop synchronization entirely</returns>
        public bool SynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer,
            IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync,
            IDictionary<long, FencingClub> clubMap)
        {
            // The form is disposed on every return path by the using block.
            SyncPersonForm syncForm = new SyncPersonForm(uow, ftPer, extPer, 
                fieldsToSync, perSync, clubMap);
            using (syncForm)
            {
                // When there is nothing to sync, no dialog is shown and synchronization continues.
                if (syncForm.NoFieldsToSync)
                    return false;
                // Any result other than Cancel lets synchronization continue.
                if (syncForm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Synchronize a club record
        /// </summary>
        /// <param name="ftClub">Club in our system</param>
        /// <param name="extClub">Club in the external system</param>
        /// <param name="fieldsToSync">Fields that can be synchronized</param>
        /// <returns>True to stop synchronization entirely</returns>
        public bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub,
            IEnumerable<ClubSyncFields> fieldsToSync)
        {
            SyncClubForm syncForm = new SyncClubForm(uow, ftClub, extClub, fieldsToSync);
            using (syncForm)
            {
                // Any result other than Cancel returns false, so synchronization continues.
                if (syncForm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pick similar people between the 2 systems
        /// </summary>
        /// <param name="matchList">List of similar fencers pairs</param>
        /// <param name="clubMap">Club map</param>
        /// <returns>Matched pairs of people - external to FenceTime</returns>
        public Dictionary<ExternalPerson, Person> MatchSimilarPeople(
            Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
        {
            MatchSimilarPeopleForm matchForm = new MatchSimilarPeopleForm(
                matchList, clubMap);
            using (matchForm)
            {
                // Cancel returns null instead of an empty dictionary, so callers must treat null
                // as the user backing out.
                if (matchForm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return matchForm.MatchedPeople;
            }
        }

        /// <summary>
        /// Pick similar clubs between the 2 systems
        /// </summary>
        /// <param name="matchList">List of similar club pairs</param>
        /// <returns>Matched pairs of clubs - external to FenceTime</returns>
        public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(
            Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            MatchSimilarClubsForm matchForm = new MatchSimilarClubsForm(
                matchList, false);
            using (matchForm)
            {
                // As with people, Cancel gives null and any other result returns the form's
                // matches.
                if (matchForm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return matchForm.MatchedClubs;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it exists; the base class
            // then handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With no control box, the OK button, which is also the accept button for Enter, is the
        /// form's own way to close, and it returns DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPointRanksForm));
            this.butOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbLists = new System.Windows.Forms.ComboBox();
            this.gridFencers = new System.Windows.Forms.DataGridView();
            this.butImportCsv = new System.Windows.Forms.Button();
            this.cbWeapon = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.butNewList = new System.Windows.Forms.Button();
            this.butExport = new System.Windows.Forms.Button();
            this.butPrint = new System.Windows.Forms.Button();
            this.butAdd = new System.Windows.Forms.Button();
            this.butExportAll = new System.Windows.Forms.Button();
            this.butImportXml = new System.Windows.Forms.Button();
            this.openXmlFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.gridFencers)).BeginInit();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbLists
            // 
            resources.ApplyResources(this.cbLists, "cbLists");
            this.cbLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLists.FormattingEnabled = true;
            this.cbLists.Name = "cbLists";
            this.cbLists.SelectedIndexChanged += new System.EventHandler(this.cbLists_SelectedIndexChanged);
            // 
            // gridFencers
            // 
            resources.ApplyResources(this.gridFencers, "gridFencers");
            this.gridFencers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridFencers.Name = "gridFencers";
            // 
            // butImportCsv
            // 
            resources.ApplyResources(this.butImportCsv, "butImportCsv");
            this.butImportCsv.Name = "butImportCsv";
            this.butImportCsv.UseVisualStyleBackColor = true;
            this.butImportCsv.Click += new System.EventHandler(this.butImportCsv_Click);
            // 
            // cbWeapon
            // 
            resources.ApplyResources(this.cbWeapon, "cbWeapon");
            this.cbWeapon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWeapon.FormattingEnabled = true;
            this.cbWeapon.Name = "cbWeapon";
            this.cbWeapon.SelectedIndexChanged += new System.EventHandler(this.cbWeapon_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // butNewList
            // 
            resources.ApplyResources(this.butNewList, "butNewList");
            this.butNewList.Name = "butNewList";
            this.butNewList.UseVisualStyleBackColor = true;
            this.butNewList.Click += new System.EventHandler(this.butNewList_Click);
            // 
            // butExport
            // 
            resources.ApplyResources(this.butExport, "butExport");
            this.butExport.Name = "butExport";
            this.butExport.UseVisualStyleBackColor = true;
            this.butExport.Click += new System.EventHandler(this.butExport_Click);
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butAdd
            // 
            resources.ApplyResources(this.butAdd, "butAdd");
            this.butAdd.Name = "butAdd";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butExportAll
            // 
            resources.ApplyResources(this.butExportAll, "butExportAll");
            this.butExportAll.Name = "butExportAll";
            this.butExportAll.UseVisualStyleBackColor = true;
            this.butExportAll.Click += new System.EventHandler(this.butExportAll_Click);
            // 
            // butImportXml
            // 
            resources.ApplyResources(this.butImportXml, "butImportXml");
            this.butImportXml.Name = "butImportXml";
            this.butImportXml.UseVisualStyleBackColor = true;
            this.butImportXml.Click += new System.EventHandler(this.butImportXml_Click);
            // 
            // openXmlFileDialog
            // 
            this.openXmlFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.openXmlFileDialog, "openXmlFileDialog");
            // 
            // ViewPointRanksForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butImportXml);
            this.Controls.Add(this.butExportAll);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butExport);
            this.Controls.Add(this.butNewList);
            this.Controls.Add(this.cbWeapon);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.butImportCsv);
            this.Controls.Add(this.gridFencers);
            this.Controls.Add(this.cbLists);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butOk);
            this.Name = "ViewPointRanksForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridFencers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbLists;
        private System.Windows.Forms.DataGridView gridFencers;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button butImportCsv;
        private System.Windows.Forms.ComboBox cbWeapon;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button butNewList;
        private System.Windows.Forms.Button butExport;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.Button butExportAll;
        private System.Windows.Forms.Button butImportXml;
        private System.Windows.Forms.OpenFileDialog openXmlFileDialog;

        #endregion

    }
}
