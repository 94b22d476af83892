using System;
using System.Collections.Generic;
using System.Linq;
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
    /// The referees of the tournament: add them from the referee database, import them from CSV
    /// or FIE XML files, edit their ratings, remove those not in use and hand out PINs.
    /// </summary>
    internal class TournRefereeListForm : FTForm, ITournRefListView, ILocalizable
    {
        private TournRefereeListPresenter m_pres;
        private GridManager m_gridMgr;
        private RefereeGridUtil m_gridUtil;

        /// <summary>
        /// This setting is shared by every instance of the form. Each entry is a column ID followed
        /// by /1 or /0.
        /// </summary>
        [FTPreference("DisplayedColumns", "TournRefereeListForm")]
        private static string s_persistedCols = "Edit/1,LastName/1,FirstName/1,ClubName/0,Division/1,Country/1,FoilRefRating/1,EpeeRefRating/1,SaberRefRating/1,MemberNum/1,RefExpOrError/1";

        public TournRefereeListForm(long tournID)
        {
            // The presenter must exist before anything else, because Auth, the grid helper and the
            // title all read from it.
            m_pres = new TournRefereeListPresenter(null, this, tournID);
            SetPresenter(m_pres);
            m_gridUtil = new RefereeGridUtil(m_pres.AuthData);

            InitializeComponent();
            FontFixer.FixFonts(this);
            this.Text = Strings.TournRefereeListForm_TournamentReferees + " - " + m_pres.Tournament.Name;
        }

        private Authority Auth
        {
            get { return m_pres.Tournament.Authority; }
        }

        private void TournRefereeListForm_Load(object sender, EventArgs e)
        {
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridRefs, true, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            gridRefs.CellValidating += gridRefs_CellValidating;
            gridRefs.CellValueChanged += gridRefs_CellValueChanged;
            m_gridMgr.RowButtonClicked += OnRowButtonClicked;

            m_gridMgr.AddButtonColumn(GridColumnID.Edit, "Edit", true);
            m_gridMgr.AddTextColumn(GridColumnID.LastName, Strings.GridColumnHeader_LastName, Strings.GridColumnDesc_LastName);
            m_gridMgr.AddTextColumn(GridColumnID.FirstName, Strings.GridColumnHeader_FirstName, Strings.GridColumnDesc_FirstName);
            m_gridMgr.SetColumnRequired(GridColumnID.LastName);
            m_gridMgr.SetColumnRequired(GridColumnID.FirstName);
            m_gridMgr.SetColumnSorter(GridColumnID.LastName, new AlphaGridColumnSorter());
            m_gridMgr.SetSortColumn(GridColumnID.LastName);
            m_gridMgr.AddComboBoxColumn(GridColumnID.ClubName, Strings.GridColumnHeader_PrimaryClubName, Strings.GridColumnDesc_PrimaryClub);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.ClubName, m_pres.OnGetClubs(), "Name");
            IEnumerable<Division> divs = m_pres.OnGetDivisions(Auth);
            // The division column is added only when the authority has divisions.
            if (divs.Any())
            {
                m_gridMgr.AddComboBoxColumn(GridColumnID.Division, Auth.Abbreviation + " " + Strings.GridColumnHeader_Division, Auth.Abbreviation + " " + Strings.GridColumnDesc_Division);
                m_gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divs, "Name");
            }
            m_gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");

            // The leading empty entry sets a rating back to "no rating".
            List<string> ratings = new List<string>();
            ratings.Add("");
            // The leading "" means every column offers a blank rating. Each column gets its own
            // array copy.
            ratings.AddRange(m_pres.AuthData.RefRatingFactory.RankStrings);
            m_gridMgr.AddComboBoxColumn(GridColumnID.FoilRefRating, ratings.ToArray(), Strings.General_Foil, Strings.GridColumnDesc_FoilRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.EpeeRefRating, ratings.ToArray(), Strings.General_Epee, Strings.GridColumnDesc_EpeeRefRating);
            m_gridMgr.AddComboBoxColumn(GridColumnID.SaberRefRating, ratings.ToArray(), Strings.General_Saber, Strings.GridColumnDesc_SaberRefRating);
            foreach (GridColumnID id in new[] { GridColumnID.FoilRefRating, GridColumnID.EpeeRefRating, GridColumnID.SaberRefRating })
                m_gridMgr.SetColumnSorter(id, new RefRatingGridColumnSorter(m_pres, m_pres.AuthData.RefRatingFactory, Auth.Abbreviation));

            m_gridMgr.AddTextColumn(GridColumnID.MemberNum, Auth.Abbreviation + " " + Strings.GridColumnHeader_MemberNum, Auth.Abbreviation + " " + Strings.GridColumnDesc_MemberNum);
            m_gridMgr.SetColumnReadOnly(GridColumnID.MemberNum, true);
            m_gridMgr.AddTextColumn(GridColumnID.RefExpOrError, Strings.TournRefereeListForm_Status, Strings.TournRefereeListForm_Active_or_Inactive_Status);
            m_gridMgr.SetColumnReadOnly(GridColumnID.RefExpOrError, true);

            // When the saved layout cannot be applied, the current layout replaces it, so the next
            // save starts from a valid state.
            if (!m_gridMgr.LoadColumns(s_persistedCols))
                s_persistedCols = m_gridMgr.SaveColumns();

            // Rows are added in one batch and sorted once, instead of being sorted row by row.
            gridRefs.Rows.AddRange(m_pres.Tournament.Referees.Select(r => RefToGridRow(r)).ToArray());
            m_gridMgr.ReSortGrid();
            gridRefs.ClearSelection();
            UpdateCount();

            // Check-in mode blocks roster changes. PINs and printing stay available.
            if (AppInitializer.CheckInMode)
            {
                butAdd.Enabled = false;
                butImport.Enabled = false;
                butImportXml.Enabled = false;
                butRemove.Enabled = false;
            }
        }

        private DataGridViewRow RefToGridRow(Referee r)
        {
            DataGridViewRow row = m_gridMgr.CreateRow(r);
            RefreshRow(row, r);
            return row;
        }

        private void RefreshRow(DataGridViewRow row, Referee r)
        {
            m_gridUtil.RefreshRefereeRow(m_pres, row, m_gridMgr, r.Person);
            Membership mem = r.Person.GetMembership(Auth);
            m_gridMgr.SetCellValue(row, GridColumnID.MemberNum, mem == null ? "" : mem.MemberNum);
            // The status shows Active when eligible. Otherwise it shows the referee's own error,
            // or the generic Ineligible text when there is none.
            m_gridMgr.SetCellValue(row, GridColumnID.RefExpOrError, r.IsEligible ? Strings.TournRefereeListForm_Active
                : (string.IsNullOrEmpty(r.RefereeError) ? Strings.TournRefereeListForm_Ineligible : r.RefereeError));
        }

        private void UpdateCount()
        {
            lblCount.Text = string.Format(Strings.TournRefereeListForm_NumRefs, gridRefs.Rows.Count);
        }

        private void gridRefs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridRefs, e.RowIndex, e.ColumnIndex);
            // There is nothing to validate when GetCell finds no cell for these indexes.
            if (cell == null)
                return;
            // Column tags hold GridColumnID values and row tags hold the Referee.
            GridColumnID id = (GridColumnID)gridRefs.Columns[e.ColumnIndex].Tag;
            // Setting Cancel to true keeps the user in the cell until the value passes.
            e.Cancel = m_gridUtil.OnCellValidating(m_pres, cell, id, e.FormattedValue, ((Referee)gridRefs.Rows[e.RowIndex].Tag).Person);
        }

        private void gridRefs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridRefs, e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            GridColumnID id = (GridColumnID)gridRefs.Columns[e.ColumnIndex].Tag;
            Referee r = (Referee)gridRefs.Rows[e.RowIndex].Tag;
            // The referee is stored only when the change handler reports something to persist.
            if (m_gridUtil.OnCellValueChanged(m_pres, cell, m_gridMgr, id, r.Person, null, m_pres.Tournament))
                m_pres.PersistReferee(r);
        }

        private void OnRowButtonClicked(DataGridViewRow row, GridColumnID colID)
        {
            // The row travels as the opaque argument and comes back in UpdatePersonAfterEdit.
            m_pres.OnEditPerson(((Referee)row.Tag).Person, row);
        }

        #region Buttons

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (AddRefereeForm dlg = new AddRefereeForm(m_pres.UnitOfWork, m_pres.Tournament))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    m_pres.OnAddReferees(dlg.RefereesToAdd);
            }
        }

        private void butImport_Click(object sender, EventArgs e)
        {
            using (ImportRefereeWizard wizard = new ImportRefereeWizard(m_pres.UnitOfWork, Auth))
            {
                // ToList makes the wizard run once. Without it, Any() and the loop in
                // UpdateAfterRefereesAdded could each enumerate a lazy sequence.
                IEnumerable<Referee> added = wizard.Run(m_pres.Tournament).ToList();
                if (added.Any())
                {
                    // Changes are saved before the rows are shown.
                    m_pres.OnSaveChanges();
                    UpdateAfterRefereesAdded(added);
                }
            }
        }

        private void butImportXml_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "XML (*.xml)|*.xml";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                List<ExternalClub> clubs = new List<ExternalClub>();
                Weapon? fileWeapon;
                // The call fills clubs. A null result ends the import with no further dialog.
                List<ExternalPerson> people = m_pres.OnLoadFIEXml(dlg.FileName, clubs, out fileWeapon);
                if (people == null)
                    return;
                using (ImportFIEPersonForm sel = new ImportFIEPersonForm(people, true, clubs))
                {
                    if (sel.ShowDialog() == DialogResult.OK)
                        m_pres.OnImportFIEReferees(sel.SelectedPeople, clubs);
                }
            }
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            if (gridRefs.SelectedRows.Count == 0)
            {
                UIUtil.ShowWarning(Strings.TournRefereeListForm_Please_select_the_referee_that_you_want_to_remove_);
                return;
            }
            // The snapshot is needed because removing rows changes SelectedRows during the loop.
            foreach (DataGridViewRow row in gridRefs.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                Referee r = (Referee)row.Tag;
                // A referee in use in any event stays on the list.
                if (m_pres.OnRemoveReferee(r))
                    gridRefs.Rows.Remove(row);
                else
                    UIUtil.ShowWarning(string.Format(Strings.TournRefereeListForm_RefInUse, NameBuilder.MakeLongName(r.Person)));
            }
            // The count is updated even when some referees were refused.
            UpdateCount();
        }

        private void butPins_Click(object sender, EventArgs e)
        {
            List<Referee> refs = m_gridMgr.GetSelectedRows().Select(r => (Referee)r.Tag).ToList();
            // With no selection, PINs cover every referee in the tournament.
            if (!refs.Any())
                refs = m_pres.Tournament.Referees.ToList();
            using (RefereePINForm dlg = new RefereePINForm(m_pres, refs))
            {
                dlg.ShowDialog();
            }
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            ReportHeader header = Report.GetTournamentReportHeader(Strings.TournRefereeListForm_TournamentReferees, null, m_pres.Tournament);
            PrintUtil.PrintReportGrid(header, gridRefs, 1, null, false, false, null);
        }

        private void TournRefereeListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The layout is saved on close into the shared static, so the next instance reopens
            // with it.
            s_persistedCols = m_gridMgr.SaveColumns();
        }

        #endregion

        #region ITournRefListView

        public void UpdateAfterRefereesAdded(IEnumerable<Referee> addedRefs)
        {
            // Only the new rows end up selected, so the user can see what was added.
            gridRefs.ClearSelection();
            foreach (Referee r in addedRefs)
            {
                DataGridViewRow row = RefToGridRow(r);
                gridRefs.Rows.Add(row);
                row.Selected = true;
            }
            // Sorting happens after the rows are selected, so the selection moves with them.
            m_gridMgr.ReSortGrid();
            UpdateCount();
        }

        public bool WarnRefereeAlreadyInTournament(Person fencer)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.TournRefereeListForm_AlreadyReffing, NameBuilder.MakeLongName(fencer)),
                Strings.TournRefereeListForm_TournamentReferees, false);
        }

        public Authority SelectXmlImportAuthority(IEnumerable<Authority> authList, Authority fileAuth)
        {
            // The authority named in the file is offered first; Cancel gives null.
            using (Form dlg = new Form())
            using (ComboBox cb = new ComboBox())
            using (Button ok = new Button())
            using (Button cancel = new Button())
            {
                dlg.Text = Strings.AddMembershipForm_Membership_authority;
                dlg.ClientSize = new System.Drawing.Size(300, 80);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.Location = new System.Drawing.Point(12, 12);
                cb.Width = 276;
                cb.Items.AddRange(authList.ToArray());
                // When fileAuth is not in the list the selection stays at -1, and the first entry
                // is used instead. An empty list leaves nothing selected, and OK then returns
                // null.
                cb.SelectedItem = fileAuth;
                if (cb.SelectedIndex < 0 && cb.Items.Count > 0)
                    cb.SelectedIndex = 0;
                ok.Text = Strings.Button_OK;
                ok.DialogResult = DialogResult.OK;
                ok.Location = new System.Drawing.Point(132, 46);
                cancel.Text = Strings.Button_Cancel;
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Location = new System.Drawing.Point(213, 46);
                dlg.Controls.AddRange(new Control[] { cb, ok, cancel });
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                return dlg.ShowDialog(this) == DialogResult.OK ? cb.SelectedItem as Authority : null;
            }
        }

        public bool EditPersonDetails(ref long id)
        {
            using (EditPersonForm dlg = new EditPersonForm(m_pres.UnitOfWork, id, Auth, m_pres.Tournament))
            {
                DialogResult result = dlg.ShowDialog();
                // The ID is written back whatever the dialog result, so the caller always sees
                // EditedPersonID.
                id = dlg.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            // This is the row passed from OnRowButtonClicked.
            DataGridViewRow row = (DataGridViewRow)arg;
            RefreshRow(row, (Referee)row.Tag);
            // The sort is redone because the edit may have changed the sort key.
            m_gridMgr.ReSortGrid();
        }

        #endregion

        #region IFIEXmlImportResponder

        /// <summary>
        /// All four import callbacks are handed to this shared dialog helper.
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

        private Label lblCount;
        private DataGridView gridRefs;
        private Button butAdd, butImport, butImportXml, butRemove, butPins, butPrint, butClose;

        private void InitializeComponent()
        {
            this.lblCount = new Label();
            this.gridRefs = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).BeginInit();
            this.SuspendLayout();
            this.lblCount.Location = new System.Drawing.Point(12, 12);
            this.lblCount.Size = new System.Drawing.Size(400, 20);
            this.gridRefs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridRefs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridRefs.Location = new System.Drawing.Point(12, 36);
            this.gridRefs.Name = "gridRefs";
            this.gridRefs.Size = new System.Drawing.Size(856, 420);
            this.butAdd = BottomButton(Strings.RefereeDatabaseForm_NewButton, 0, this.butAdd_Click);
            this.butImport = BottomButton(Strings.Button_Import, 1, this.butImport_Click);
            this.butImportXml = BottomButton(Strings.RegRoundControl_Import_FIE_XML, 2, this.butImportXml_Click);
            this.butRemove = BottomButton(Strings.Button_Delete, 3, this.butRemove_Click);
            this.butPins = BottomButton(Strings.RefereePINsPrintDocument_Referee_PINs, 4, this.butPins_Click);
            this.butPrint = BottomButton(Strings.Button_Print, 5, this.butPrint_Click);
            this.butClose = BottomButton(Strings.Button_Close, 7, null);
            this.butClose.DialogResult = DialogResult.OK;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(880, 500);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.gridRefs);
            this.MinimizeBox = false;
            this.Name = "TournRefereeListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.TournRefereeListForm_FormClosing);
            this.Load += new EventHandler(this.TournRefereeListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Buttons sit in 108 px slots: 104 px wide with a 4 px gap. For example, pos 3 gives x =
        /// 12 + 324 = 336. Each button is added to Controls here.
        /// </summary>
        private Button BottomButton(string text, int pos, EventHandler click)
        {
            Button but = new Button();
            but.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            but.Location = new System.Drawing.Point(12 + pos * 108, 464);
            but.Size = new System.Drawing.Size(104, 25);
            but.Text = text;
            if (click != null)
                but.Click += click;
            this.Controls.Add(but);
            return but;
        }

        #endregion
    }
}
