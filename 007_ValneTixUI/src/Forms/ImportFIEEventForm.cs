/*
 * Collects fencing events from FIE XML files chosen by the user, shows one editable grid row per
 * event, then hands the edited events to the presenter to add to the tournament. The constructor
 * creates the presenter and builds the lookup lists, the Load handler builds the grid columns from
 * those lists, and the Add button asks the presenter to import files before PopulateList adds rows
 * for new events. Each grid row's Tag is the same ImportEventInfo object held in the presenter's
 * Events, so removing an event must update both. The form also acts as the presenter's view,
 * showing warnings, the wait cursor and the person and club sync or match dialogs.
 */
namespace ValneTix.UI.Forms {
    using ValneTix.Common;
    using ValneTix.Model.Core;
    using ValneTix.Model.DBSync;
    using ValneTix.Model.Repository;
    using ValneTix.Presenters;
    using ValneTix.UI.Controls;
    using ValneTix.UI.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO;

    /// <summary>
    /// The form is both the presenter's view and its FIE XML import responder, so the presenter
    /// calls the public methods below during an import.
    /// </summary>
    public class ImportFIEEventForm : FTForm, IImportFIEEventView, IFIEXmlImportResponder, ILocalizable {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportFIEEventForm"/> class.
        /// </summary>
        public ImportFIEEventForm(long tournID) {
            // The presenter is created before anything else because the age limits and point lists
            // built further down are read from it.
            m_pres = new ImportFIEEventPresenter(tournID, this);
            SetPresenter(m_pres);

            InitializeComponent();

            FontFixer.FixFonts(this);

            // Each FIEEventType appears once, so the Single lookups in PopulateList and
            // GridCellValueChanged find exactly one item. FIEEventType.None is labelled as "Other"
            // and is the only type allowed when the tournament authority is not FIE or a
            // confederation.
            m_fieTypes = new List<ItemInList<FIEEventType>>();
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.WorldCup, Strings.FIEEventType_WorldCup));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.Satellite, Strings.FIEEventType_Satellite));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.GrandPrix, Strings.FIEEventType_GrandPrix));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.EuropeanCadetCircuit, Strings.FIEEventType_EuropeanCadetCircuit));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.EuropeanU23Circuit, Strings.FIEEventType_EuropeanU23Circuit));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.EuropeanU14Circuit, Strings.FIEEventType_EuropeanU14Circuit));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.AsianCadetCircuit, Strings.FIEEventType_AsianCadetCircuit));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.ZonalChampionships, Strings.FIEEventType_ZonalChampionships));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.WorldChampionships, Strings.FIEEventType_WorldChampionships));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.OlympicGames, Strings.FIEEventType_OlympicGames));
            m_fieTypes.Add(new ItemInList<FIEEventType>(FIEEventType.None, Strings.FIEEventType_Other));

            m_chairTypes = new List<ItemInList<WheelchairCategory>>();
            // WheelchairCategory.None is listed first so a non-wheelchair event has a matching
            // item to select.
            m_chairTypes.Add(new ItemInList<WheelchairCategory>(WheelchairCategory.None, Strings.General_None));
            m_chairTypes.Add(new ItemInList<WheelchairCategory>(WheelchairCategory.A, Strings.Wheelchair_CategoryA));
            m_chairTypes.Add(new ItemInList<WheelchairCategory>(WheelchairCategory.B, Strings.Wheelchair_CategoryB));
            m_chairTypes.Add(new ItemInList<WheelchairCategory>(WheelchairCategory.C, Strings.Wheelchair_CategoryC));
            m_chairTypes.Add(new ItemInList<WheelchairCategory>(WheelchairCategory.Combined, Strings.Wheelchair_Combined));

            m_genders = new List<ItemInList<GenderMix>>();
            m_genders.Add(new ItemInList<GenderMix>(GenderMix.Mens, EventNameBuilder.BuildGenderName(GenderMix.Mens)));
            m_genders.Add(new ItemInList<GenderMix>(GenderMix.Womens, EventNameBuilder.BuildGenderName(GenderMix.Womens)));
            m_genders.Add(new ItemInList<GenderMix>(GenderMix.Mixed, EventNameBuilder.BuildGenderName(GenderMix.Mixed)));

            m_weapons = new List<ItemInList<Weapon>>();
            m_weapons.Add(new ItemInList<Weapon>(Weapon.Foil, EventNameBuilder.BuildWeaponName(Weapon.Foil, TeamType.None)));
            m_weapons.Add(new ItemInList<Weapon>(Weapon.Epee, EventNameBuilder.BuildWeaponName(Weapon.Epee, TeamType.None)));
            m_weapons.Add(new ItemInList<Weapon>(Weapon.Saber, EventNameBuilder.BuildWeaponName(Weapon.Saber, TeamType.None)));

            // Age limits are kept as plain AgeLimit objects rather than ItemInList wrappers, so
            // the age column shows their ShortName and butOk_Click reads the cell as an AgeLimit
            // directly.
            m_ages = m_pres.GetAgeLimits();

            // One item per existing point list, followed by two items whose Value is null: the
            // team ranking entry and the new point list entry. Because both special items have a
            // null Value, the code tells them apart by comparing DisplayString with the team
            // ranking string.
            m_pointLists = new List<ItemInList<PointList>>();
            foreach(var p in m_pres.GetPointLists()) {
                m_pointLists.Add(new ItemInList<PointList>(p, p.Name));
            }
            m_pointLists.Add(new ItemInList<PointList>(null, Strings.ImportFIEEventForm_Team_Ranking));
            m_pointLists.Add(new ItemInList<PointList>(null, Strings.ImportFIEEventForm__New_point_list_));

            // The first item is a prompt string, not an ItemInList. Selecting it here raises
            // SelectedIndexChanged, but the handler ignores anything that is not an ItemInList, so
            // no rows are changed.
            cbType.Items.Add(Strings.ImportFIEEventForm_Set_all_event_types_to);
            cbType.SelectedIndex = 0;
            cbType.Items.AddRange(m_fieTypes.ToArray());
        }


        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Form"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control event handlers

        /// <summary>
        /// Handles the Load event of the form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ImportEventForm_Load(object sender, EventArgs args) {
            // The grid is built on Load rather than in the constructor. Fill weights are relative,
            // so FIEType (4) gets four times the width of ID (1). ID, Ind/Team and size are
            // read-only, and the other columns are combo boxes bound to the constructor's lists.
            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridEvents, false, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);
            m_gridMgr.AddTextColumn(GridColumnID.ID, "ID", string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ID, 1);
            m_gridMgr.SetColumnReadOnly(GridColumnID.ID, true);
            m_gridMgr.AddComboBoxColumn(GridColumnID.FIEType, Strings.ImportEventForm_Type, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.FIEType, m_fieTypes, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.FIEType, 4);
            m_gridMgr.AddTextColumn(GridColumnID.IndOrTeam, Strings.ImportFIEEventForm_IndTeam, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.IndOrTeam, 2);
            m_gridMgr.SetColumnReadOnly(GridColumnID.IndOrTeam, true);
            m_gridMgr.AddComboBoxColumn(GridColumnID.PointListName, Strings.ImportFIEEventForm_Ranking_Point_List, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.PointListName, m_pointLists, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.PointListName, 4);
            m_gridMgr.AddComboBoxColumn(GridColumnID.WheelchairType, Strings.ImportFIEEventForm_ChairCategory, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.WheelchairType, m_chairTypes, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.WheelchairType, 3);
            m_gridMgr.AddComboBoxColumn(GridColumnID.AgeLimit, Strings.General_Age, string.Empty);
            // Age items are AgeLimit objects, so ShortName is used as the display member instead
            // of DisplayString.
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.AgeLimit, m_ages, "ShortName");
            m_gridMgr.SetColumnFillWeight(GridColumnID.AgeLimit, 2);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Gender, Strings.General_Gender, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Gender, m_genders, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.Gender, 2);
            m_gridMgr.AddComboBoxColumn(GridColumnID.Weapon, Strings.General_Weapon, string.Empty);
            m_gridMgr.SetComboBoxColumnItems(GridColumnID.Weapon, m_weapons, "DisplayString");
            m_gridMgr.SetColumnFillWeight(GridColumnID.Weapon, 2);
            m_gridMgr.AddIntColumn(GridColumnID.NumComps, false, Strings.General_Size, string.Empty);
            m_gridMgr.SetColumnFillWeight(GridColumnID.NumComps, 1);
            m_gridMgr.SetColumnReadOnly(GridColumnID.NumComps, true);
            // Subscribed once all columns exist, because the handler casts each column's Tag to a
            // GridColumnID.
            gridEvents.CellValueChanged += new DataGridViewCellEventHandler(GridCellValueChanged);
        }

        /// <summary>
        /// Called after each import. An event gets a row only if no row already carries it as Tag,
        /// so importing more files appends rows and keeps earlier edits.
        /// </summary>
        private void PopulateList() {
            foreach(var iei in m_pres.Events) {
                DataGridViewRow row = FindRow(iei);
                if(row == null) {
                    // FindRow, butRemove_Click and butOk_Click all expect row.Tag to be the
                    // ImportEventInfo passed here.
                    row = m_gridMgr.CreateRow(iei);
                    m_gridMgr.SetCellValue(row, GridColumnID.ID, iei.ID);
                    // Single requires exactly one list item with the event's value.
                    m_gridMgr.SetCellValue(row, GridColumnID.FIEType, m_fieTypes.Single(x => x.Value == iei.FIEType));
                    m_gridMgr.SetCellValue(row, GridColumnID.IndOrTeam, iei.IsTeam ? Strings.General_Team : Strings.General_Individual);
                    if(iei.IsTeam) {
                        // Team events always start on the team ranking entry, whatever PointList
                        // the event holds.
                        m_gridMgr.SetCellValue(row, GridColumnID.PointListName, m_pointLists.Single(x => x.DisplayString == Strings.ImportFIEEventForm_Team_Ranking));
                    } else {
                        m_gridMgr.SetCellValue(row, GridColumnID.PointListName, m_pointLists.Single(x => x.Value == iei.PointList));
                    }
                    m_gridMgr.SetCellValue(row, GridColumnID.WheelchairType, m_chairTypes.Single(x => x.Value == iei.ChairCategory));
                    // The AgeLimit is stored as-is, matching the objects in m_ages.
                    m_gridMgr.SetCellValue(row, GridColumnID.AgeLimit, iei.Age);
                    m_gridMgr.SetCellValue(row, GridColumnID.Gender, m_genders.Single(x => x.Value == iei.Gender));
                    m_gridMgr.SetCellValue(row, GridColumnID.Weapon, m_weapons.Single(x => x.Value == iei.Weapon));
                    m_gridMgr.SetCellValue(row, GridColumnID.NumComps, iei.NumCompetitors);
                    gridEvents.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Compares Tag by reference, scanning every row. Returns null when no row holds the event.
        /// </summary>
        private DataGridViewRow FindRow(ImportEventInfo iei) {
            foreach(DataGridViewRow row in gridEvents.Rows) {
                if(row.Tag == iei)
                    return row;
            }
            return null;
        }

        /// <summary>
        /// Each Show method formats a localized message and shows it as a warning; the presenter
        /// decides when to call them.
        /// </summary>
        public void ShowInvalidFileError(string fname) {
            UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_InvalidXML, fname));
        }

        public void ShowAlreadyImportedError(string id) {
            UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_AlreadyInImportList, id));
        }

        public void ShowImportDataError(string fname, string msg) {
            UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_Error_importing_FIE_XML, fname, msg));
        }

        public void ShowAlreadyInTournamentError(string id) {
            UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_EventAlreadyInTourn, id));
        }

        public void ShowAuthMismatchError(string fname, string fileAuth, string tournAuth) {
            // Only the file name is shown, without its directory, unlike the other messages, which
            // show fname as passed.
            UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_AuthMismatch, Path.GetFileName(fname), fileAuth, tournAuth));
        }

        /// <summary>
        /// Shows or hides the wait cursor.
        /// </summary>
        /// <param name="bShow">if set to <c>true</c> [b show].</param>
        public void ShowWaitCursor(bool bShow) {
            // Setting Cursor.Current changes the cursor immediately.
            Cursor.Current = bShow ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// The wait cursor is hidden while the dialog is open. The result is true only when the
        /// user cancels the dialog. It is false when there are no fields to sync or the dialog
        /// closes any other way, and the wait cursor is turned back on only in the second case.
        /// </summary>
        public bool SynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap) {
            ShowWaitCursor(false);
            using(SyncPersonForm frm = new SyncPersonForm(uow, ftPer, extPer, fieldsToSync, perSync, clubMap)) {
                if(frm.NoFieldsToSync)
                    return false;
                if(frm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            ShowWaitCursor(true);
            return false;
        }

        /// <summary>
        /// Returns null on cancel; otherwise returns the form's map from each external person to
        /// the chosen local person.
        /// </summary>
        public Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap) {
            using(MatchSimilarPeopleForm frm = new MatchSimilarPeopleForm(matchList, clubMap)) {
                if(frm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return frm.MatchedPeople;
            }
        }

        /// <summary>
        /// Same contract as SynchronizePerson without the no-fields check: true on cancel, false
        /// otherwise.
        /// </summary>
        public bool SynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync) {
            ShowWaitCursor(false);
            using(SyncClubForm frm = new SyncClubForm(uow, ftClub, extClub, fieldsToSync)) {
                if(frm.ShowDialog() == DialogResult.Cancel)
                    return true;
            }
            ShowWaitCursor(true);
            return false;
        }

        /// <summary>
        /// Returns null on cancel; otherwise returns the form's map from each external club to the
        /// chosen local club.
        /// </summary>
        public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList) {
            using(MatchSimilarClubsForm frm = new MatchSimilarClubsForm(matchList, false)) {
                if(frm.ShowDialog() == DialogResult.Cancel)
                    return null;
                return frm.MatchedClubs;
            }
        }

        /// <summary>
        /// Shows an error when importing a file with ImportDataXmlFile.
        /// </summary>
        /// <param name="fex">The exception.</param>
        public void ShowImportFIEXmlError(FTException fex) {
            // The exception's error code is turned into a localized message and shown below the
            // generic XML load failure text.
            string msg = ErrorCodeStrings.Get(fex.ErrorCode);
            UIUtil.ShowError(Strings.RoundControl_UnableToLoadXML + "\n" + msg, "XML");
        }

        /// <summary>
        /// Handles the Click event of the butAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void butAdd_Click(object sender, EventArgs e) {
            // Multiselect is on, so FileNames may hold several paths. Cancelling the dialog leaves
            // both the presenter and the grid unchanged.
            if(openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            m_pres.ImportFiles(openFileDialog.FileNames);
            PopulateList();
        }

        /// <summary>
        /// Handles the Click event of the butRemove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void butRemove_Click(object sender, EventArgs e) {
            // Only the first selected row is removed. The presenter and the grid are updated
            // together so the Events list and the rows stay matched.
            if(gridEvents.SelectedRows.Count == 0)
                return;
            DataGridViewRow row = gridEvents.SelectedRows[0];
            m_pres.RemoveEvent((ImportEventInfo)row.Tag);
            gridEvents.Rows.Remove(row);
        }

        /// <summary>
        /// Handles the Format event of the cbType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ListControlConvertEventArgs"/> instance containing the event data.</param>
        private void cbType_Format(object sender, ListControlConvertEventArgs e) {
            // Event items are shown by DisplayString. The prompt string at index 0 is not an
            // ItemInList and keeps its default text.
            ItemInList<FIEEventType> ili = e.ListItem as ItemInList<FIEEventType>;
            if(ili != null) {
                e.Value = ili.DisplayString;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbType_SelectedIndexChanged(object sender, EventArgs e) {
            // Picking a type here applies it to every row. If the authority is not FIE or a
            // confederation, any type other than None is refused with a warning and no row
            // changes. The combo is then reset to the prompt; the event that reset raises sees a
            // string and does nothing, and the same type can be picked again later.
            ItemInList<FIEEventType> ili = cbType.SelectedItem as ItemInList<FIEEventType>;
            if(ili != null) {
                if(!m_pres.Tournament.Authority.IsFIEOrConfederation && ili.Value != FIEEventType.None) {
                    UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_WrongAuth, ili.DisplayString));
                } else {
                    foreach(DataGridViewRow row in gridEvents.Rows) {
                        m_gridMgr.SetCellValue(row, GridColumnID.FIEType, ili);
                    }
                }
                cbType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the CellValueChanged event of the gridEvents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Enforces two rules after an edit: the allowed FIE type for the tournament authority,
            // and the allowed point list for team and individual rows.
            DataGridView grid = sender as DataGridView;
            if(grid == null)
                return;
            DataGridViewCell cell = GridManager.GetCell(grid, e.RowIndex, e.ColumnIndex);
            if(cell == null)
                return;
            DataGridViewRow row = grid.Rows[e.RowIndex];
            GridColumnID columnID = (GridColumnID)grid.Columns[e.ColumnIndex].Tag;
            // For a non-FIE authority, any type other than None is reverted to None. If this reset
            // raises the event again, None passes the check, so the revert stops there.
            if(!m_pres.Tournament.Authority.IsFIEOrConfederation && columnID == GridColumnID.FIEType) {
                ItemInList<FIEEventType> ili = cell.Value as ItemInList<FIEEventType>;
                if(ili != null && ili.Value != FIEEventType.None) {
                    UIUtil.ShowWarning(string.Format(Strings.ImportFIEEventForm_WrongAuth, ili.DisplayString));
                    m_gridMgr.SetCellValue(row, GridColumnID.FIEType, m_fieTypes.Single(x => x.Value == FIEEventType.None));
                }
            }
            if(columnID == GridColumnID.PointListName) {
                ItemInList<PointList> ili = cell.Value as ItemInList<PointList>;
                if(ili != null) {
                    // Team rows may only use the team ranking entry. Any other choice is reverted
                    // to it with a warning.
                    if(((ImportEventInfo)row.Tag).IsTeam) {
                        if(ili.DisplayString != Strings.ImportFIEEventForm_Team_Ranking) {
                            UIUtil.ShowWarning(Strings.ImportFIEEventForm_Team_events_may_only_import_ranks_into_the_team_ranking_);
                            m_gridMgr.SetCellValue(row, GridColumnID.PointListName, m_pointLists.Single(x => x.DisplayString == Strings.ImportFIEEventForm_Team_Ranking));
                        }
                    } else {
                        // Individual rows may not use the team ranking entry.
                        if(ili.DisplayString == Strings.ImportFIEEventForm_Team_Ranking) {
                            UIUtil.ShowWarning(Strings.ImportFIEEventForm_The_team_ranking_option_is_only_valid_for_team_events_);
                            // Falls back to the first real point list in the list, or leaves the
                            // cell empty when there is none yet.
                            m_gridMgr.SetCellValue(row, GridColumnID.PointListName, m_pointLists.FirstOrDefault(x => x.Value != null));
                        } else if(ili.Value == null) {
                            // A null Value that is not the team ranking entry is the new point
                            // list entry, so the point list editor opens.
                            var newPl = EditNewPointList();
                            if(newPl == null) {
                                // The editor was cancelled, so the row falls back to the first
                                // real point list, or an empty cell if there is none.
                                m_gridMgr.SetCellValue(row, GridColumnID.PointListName, m_pointLists.FirstOrDefault(x => x.Value != null));
                            } else {
                                ItemInList<PointList> newIli = new ItemInList<PointList>(newPl, newPl.Name);
                                // The new list goes in at index 0, so it comes before older lists
                                // and the two special entries, and later FirstOrDefault fallbacks
                                // will pick it. The column items are reassigned so every row's
                                // dropdown offers it.
                                m_pointLists.Insert(0, newIli);
                                m_gridMgr.SetComboBoxColumnItems(GridColumnID.PointListName, m_pointLists, "DisplayString");
                                m_gridMgr.SetCellValue(row, GridColumnID.PointListName, newIli);
                            }
                        }
                    }
                }
            }
        }

        private PointList EditNewPointList() {
            // The editor works in the presenter's unit of work and tournament. The result is null
            // unless the dialog returns OK.
            using(EditPointListForm frm = new EditPointListForm(m_pres.UnitOfWork, m_pres.Tournament, null)) {
                if(frm.ShowDialog() != DialogResult.OK)
                    return null;
                return frm.EditedPointList;
            }
        }

        /// <summary>
        /// Handles the Click event of the butOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void butOk_Click(object sender, EventArgs e) {
            // Without a valid, unexpired license, the trial limits apply and the first one broken
            // aborts OK with a warning, leaving rows unchanged. For example, two events stop at
            // the first check, and one individual event with 20 competitors stops at the third.
            if(!ClientLicenseManager.Instance.IsValidAndUnexpired) {
                if(m_pres.Events.Count() > 1) {
                    UIUtil.ShowWarning(Strings.ErrorCodeStrings_You_can_only_have_one_event_per_tournament_in_the_trial_version_of_ValneTix_);
                    return;
                }
                if(m_pres.Events.Any(ev => ev.IsTeam)) {
                    UIUtil.ShowWarning(Strings.ErrorCodeStrings_Team_events_are_not_supported_in_the_trial_version_of_ValneTix_);
                    return;
                }
                if(m_pres.Events.Any(ev => ev.NumCompetitors > 16)) {
                    UIUtil.ShowWarning(Strings.ErrorCodeStrings_You_can_not_have_more_than_16_fencers_per_event_in_the_trial_version_of_ValneTix_);
                    return;
                }
            }
            // Copies every editable cell back into the row's ImportEventInfo before the presenter
            // adds the events, so grid edits take effect only here.
            foreach(DataGridViewRow row in gridEvents.Rows) {
                ImportEventInfo iei = (ImportEventInfo)row.Tag;
                iei.FIEType = m_gridMgr.GetCellValue<ItemInList<FIEEventType>>(row, GridColumnID.FIEType).Value;
                iei.ChairCategory = m_gridMgr.GetCellValue<ItemInList<WheelchairCategory>>(row, GridColumnID.WheelchairType).Value;
                iei.Age = m_gridMgr.GetCellValue<AgeLimit>(row, GridColumnID.AgeLimit);
                iei.Weapon = m_gridMgr.GetCellValue<ItemInList<Weapon>>(row, GridColumnID.Weapon).Value;
                iei.Gender = m_gridMgr.GetCellValue<ItemInList<GenderMix>>(row, GridColumnID.Gender).Value;
                ItemInList<PointList> plItem = m_gridMgr.GetCellValue<ItemInList<PointList>>(row, GridColumnID.PointListName);
                // An empty point list cell gives a null PointList. The team ranking and new point
                // list entries also carry a null Value, so team rows always end up with a null
                // PointList.
                iei.PointList = plItem != null ? plItem.Value : null;
            }
            // AddEvents returns the events that failed. These are removed from both the presenter
            // and the grid so they are not retried on the next OK.
            List<ImportEventInfo> iei_errored = m_pres.AddEvents();
            if(iei_errored.Any()) {
                foreach(var iei in iei_errored) {
                    m_pres.RemoveEvent(iei);
                    DataGridViewRow row = FindRow(iei);
                    if(row != null)
                        gridEvents.Rows.Remove(row);
                }
            }
            // The form closes with OK only when the presenter's Events is empty afterwards;
            // otherwise it stays open with the remaining rows. For example, if one of three events
            // fails, the failed one is removed and the form closes only if no events are left.
            if(!m_pres.Events.Any())
                DialogResult = DialogResult.OK;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout and text come from the form's resources. Cancel has DialogResult.Cancel and
        /// closes a modal dialog on its own, while OK has none, so closing on OK is decided in
        /// butOk_Click. ControlBox is off, so the buttons are the only way out. cbType is a
        /// DropDownList, so only its listed items can be picked.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportFIEEventForm));
            this.gridEvents = new DataGridView();
            this.label1 = new Label();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.butAdd = new Button();
            this.butRemove = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.cbType = new ComboBox();
            ((ISupportInitialize)(this.gridEvents)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEvents
            // 
            resources.ApplyResources(this.gridEvents, "gridEvents");
            this.gridEvents.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEvents.Name = "gridEvents";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butAdd
            // 
            resources.ApplyResources(this.butAdd, "butAdd");
            this.butAdd.Name = "butAdd";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new EventHandler(this.butAdd_Click);
            // 
            // butRemove
            // 
            resources.ApplyResources(this.butRemove, "butRemove");
            this.butRemove.Name = "butRemove";
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new EventHandler(this.butRemove_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.Multiselect = true;
            // 
            // cbType
            // 
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Name = "cbType";
            this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
            this.cbType.Format += new ListControlConvertEventHandler(this.cbType_Format);
            // 
            // ImportFIEEventForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.butRemove);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gridEvents);
            this.Name = "ImportFIEEventForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ImportEventForm_Load);
            ((ISupportInitialize)(this.gridEvents)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Member variables

        /// <summary>
        /// m_pres is set in the constructor and used throughout. m_gridMgr stays null until the
        /// Load handler runs, so PopulateList and the grid handlers depend on Load having run
        /// first.
        /// </summary>
        private ImportFIEEventPresenter m_pres;
        private GridManager m_gridMgr;
        /// <summary>
        /// The lookup lists are built once in the constructor and shared by the grid columns and
        /// cbType. Only m_pointLists grows, when a new point list is created from the grid.
        /// </summary>
        private List<ItemInList<FIEEventType>> m_fieTypes;
        private List<AgeLimit> m_ages;
        private List<ItemInList<PointList>> m_pointLists;
        private List<ItemInList<WheelchairCategory>> m_chairTypes;
        private List<ItemInList<GenderMix>> m_genders;
        private List<ItemInList<Weapon>> m_weapons;

        private IContainer components;
        private DataGridView gridEvents;
        private Label label1;
        private Button butOk;
        private Button butCancel;
        private Button butAdd;
        private Button butRemove;
        private OpenFileDialog openFileDialog;
        private ComboBox cbType;

        #endregion
    }
}
