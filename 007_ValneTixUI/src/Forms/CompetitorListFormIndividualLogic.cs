/*
 * Provides the individual-competitor behaviour behind a competitor list form. It defines the grid
 * columns, fills each row from the Individual stored in the row's Tag, checks and applies cell
 * edits through the presenter, and runs the add, import, edit, membership-check and print actions.
 * SetupGrid must run before rows are built, because it creates the columns and hooks the
 * visibility-change handler; UpdateGridColumns then adjusts the rank and pre-qualified columns for
 * a given event. Column layout lives in one static string shared by every instance: SetupGrid
 * loads it, PersistColumns writes it and ApplyFIESettings rewrites it. The team-form and team-list
 * methods do nothing.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
   class CompetitorListFormIndividualLogic : ICompetitorsListFormLogic
   {
      ICompetitorListView m_view;
      CompetitorListPresenter m_pres;
      /// <summary>
      /// Created once in the constructor and shared by CheckMembership and CheckAllMemberships, so
      /// each run clears its log before checking and shows that log afterwards.
      /// </summary>
      MembershipChecker m_memCheck;
      IAuthorityData m_authData;
      FencerGridUtil m_gridUtil;
      /// <summary>
      /// Layout string of comma-separated "ColumnName/flag" entries, where 1 means visible and 0
      /// means hidden. Because it is static, a layout saved by one form instance is what the next
      /// instance loads, and ApplyFIESettings edits these exact tokens.
      /// </summary>
      [FTPreference("DisplayedColumns", "IndCompForm")]
         static string s_persistedCols = "Edit/1,CheckIn/1,CheckMem/1,RegPaid/0,EventPaid/0,AlreadyFenced/0,"+
            "MaskNumber/0,LastName/1,Suffix/0,FirstName/1,MiddleName/0,NickName/0,"+
            "ClubName/1,ClubAbbr/0,Club2Name/0,Club2Abbr/0,Division/1,Region/0,Country/0,"+
            "Rank1/1,Rank2/1,BirthDate/1,BDVerified/1,Gender/0,Handedness/0,MemberNum/1,MemberCurrent/1,PreQual/1,RegNotes/1";

      public CompetitorListFormIndividualLogic(ICompetitorListView view, CompetitorListPresenter pres, IAuthorityData authData)
      {
         m_view = view;
         m_pres = pres;
         m_authData = authData;
         m_gridUtil = new FencerGridUtil( authData);
         // Reads m_pres.Tournament at construction, so the presenter must already have its
         // tournament and unit of work when this object is created.
         m_memCheck = new MembershipChecker( m_pres.UnitOfWork, m_pres.Tournament.Authority, false);
      }
      /// <summary>
      /// The authority abbreviation must match one of the two literals exactly, since string ==
      /// compares case-sensitively.
      /// </summary>
      public bool IsMemCheckAvailable {get { return m_authData.AuthAbbr == "USFA" || m_authData.AuthAbbr=="CFF"; }}

      public void SetupGrid( GridManager gridMgr)
      {
         // AlreadyFenced is read-only because its text is computed from the presenter in
         // SetGridCells and OnColumnOrderOrVisibilityChange, never typed in.
         gridMgr.AddTextColumn( GridColumnID.AlreadyFenced, Strings.GridColumnHeader_AlreadyFenced, Strings.GridColumnDesc_AlreadyFenced);
         gridMgr.SetColumnReadOnly( GridColumnID.AlreadyFenced, true);
         gridMgr.AddTextColumn( GridColumnID.MaskNumber, Strings.GridColumnHeader_MaskNum, Strings.GridColumnDesc_MaskNum);
         gridMgr.AddTextColumn( GridColumnID.LastName, Strings.GridColumnHeader_LastName, Strings.GridColumnDesc_LastName);
         gridMgr.AddTextColumn( GridColumnID.Suffix, Strings.GridColumnHeader_Suffix, Strings.GridColumnDesc_Suffix);
         gridMgr.AddTextColumn( GridColumnID.FirstName, Strings.GridColumnHeader_FirstName, Strings.GridColumnDesc_FirstName);
         gridMgr.AddTextColumn( GridColumnID.MiddleName, Strings.GridColumnHeader_MiddleName, Strings.GridColumnDesc_MiddleName);
         gridMgr.AddTextColumn( GridColumnID.NickName, Strings.GridColumnHeader_NickName, Strings.GridColumnDesc_NickName);
         // Both name columns are required, and rows start sorted alphabetically by last name.
         gridMgr.SetColumnRequired( GridColumnID.LastName);
         gridMgr.SetColumnRequired( GridColumnID.FirstName);
         gridMgr.SetColumnSorter( GridColumnID.LastName, new AlphaGridColumnSorter());
         gridMgr.SetSortColumn( GridColumnID.LastName);

         gridMgr.AddComboBoxColumn( GridColumnID.ClubName, Strings.GridColumnHeader_PrimaryClubName, Strings.GridColumnDesc_PrimaryClub);
         gridMgr.AddTextColumn( GridColumnID.ClubAbbr, Strings.GridColumnHeader_PriClubAbbr, Strings.GridColumnDesc_PriClubAbbr);
         // The abbreviation columns are read-only, so only code writes their values; users edit
         // the club through the combo-box name columns.
         gridMgr.SetColumnReadOnly( GridColumnID.ClubAbbr, true);
         gridMgr.AddComboBoxColumn( GridColumnID.Club2Name, Strings.GridColumnHeader_SecondaryClubName, Strings.GridColumnDesc_SecondaryClub);
         gridMgr.AddTextColumn( GridColumnID.Club2Abbr, Strings.GridColumnHeader_SecClubAbbr, Strings.GridColumnDesc_SecClubAbbr);
         gridMgr.SetColumnReadOnly( GridColumnID.Club2Abbr, true);

         IEnumerable<Division> divisions = m_pres.OnGetDivisions( m_authData.AuthAbbr);
         // Division is added only when the authority has divisions, and Region only within that
         // branch for "USFA". Otherwise these columns are absent, even though the layout string
         // and the fallback block below still name them.
         if( divisions.Any())
         {
            gridMgr.AddComboBoxColumn( GridColumnID.Division, m_authData.AuthAbbr+" "+Strings.GridColumnHeader_Division, m_authData.AuthAbbr+" "+Strings.GridColumnDesc_Division);
            gridMgr.SetComboBoxColumnItems( GridColumnID.Division, divisions, "Name");
            if( m_authData.AuthAbbr == "USFA")
            {
               gridMgr.AddComboBoxColumn( GridColumnID.Region, Strings.GridColumnHeader_Region, Strings.GridColumnDesc_Region);
               gridMgr.SetComboBoxColumnItems( GridColumnID.Region, Region.Regions, "Name");
            }
         }
         // The country header and description switch together on the tournament's UseCountryRegion
         // flag; the items show the Abbreviation property of each country.
         gridMgr.AddComboBoxColumn( GridColumnID.Country, m_pres.CurEvent.ParentTournament.UseCountryRegion ? Strings.GridColumnHeader_CountryRegion : Strings.GridColumnHeader_Country, 
                                                          m_pres.CurEvent.ParentTournament.UseCountryRegion ? Strings.GridColumnDesc_CountryRegion : Strings.GridColumnDesc_Country);
         gridMgr.SetComboBoxColumnItems( GridColumnID.Country, m_pres.OnGetCountries( true), "Abbreviation");
         // No rating column exists when the authority has no rating factory, so its sorter is also
         // registered only in this branch.
         if( m_authData.WeaponRatingFactory != null)
         {
            gridMgr.AddWeaponRatingColumn( GridColumnID.WeaponRating, default(Weapon), m_authData.WeaponRatingFactory, m_pres, Strings.GridColumnHeader_Rating, Strings.GridColumnDesc_Rating);
            gridMgr.SetColumnSorter( GridColumnID.WeaponRating, new WeaponRatingGridColumnSorter( m_pres, m_authData.WeaponRatingFactory));
         }
         gridMgr.AddRankPointsColumn( GridColumnID.Rank1, true, Strings.GridColumnHeader_Rank, Strings.GridColumnDesc_PrimaryRank);
         gridMgr.SetColumnSorter( GridColumnID.Rank1, new NumericGridColumnSorter( false));
         gridMgr.AddRankPointsColumn( GridColumnID.Rank2, true, Strings.GridColumnHeader_Rank2, Strings.GridColumnDesc_SecondaryRank);
         gridMgr.SetColumnSorter( GridColumnID.Rank2, new NumericGridColumnSorter( false));
         // Exactly one birth column is created, depending on the preference: BirthYear as an int
         // column or BirthDate as a date column. The fallback block below sets both visible.
         if( UIPreferences.BirthYearsOnly)
         {
            gridMgr.AddIntColumn( GridColumnID.BirthYear, true, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
         }
         else
         {
            gridMgr.AddDateColumn( GridColumnID.BirthDate, null, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
         }
         gridMgr.AddBoolColumn( GridColumnID.BDVerified, Strings.GridColumnHeader_Verified, Strings.GridColumnDesc_Verified);
         gridMgr.AddComboBoxColumn( GridColumnID.Gender, PersonGridUtil.kGenderStrings, Strings.GridColumnHeader_Gender, Strings.GridColumnDesc_Gender);
         gridMgr.AddComboBoxColumn( GridColumnID.Handedness, PersonGridUtil.kHandStrings, Strings.GridColumnHeader_Hand, Strings.GridColumnDesc_Hand);
         gridMgr.AddMembershipColumn( GridColumnID.MemberNum, m_pres.OnGetAuthAbbrs(), Strings.GridColumnHeader_MemberNum, Strings.GridColumnDesc_MemberNum);
         gridMgr.AddTextColumn( GridColumnID.MemberCurrent, Strings.GridColumnHeader_MemCurrent, Strings.GridColumnDesc_MemCurrent);
         gridMgr.SetColumnReadOnly( GridColumnID.MemberCurrent, true);
         gridMgr.AddBoolColumn( GridColumnID.PreQual, Strings.GridColumnHeader_Qualified, Strings.GridColumnDesc_PreQualified);
         gridMgr.AddTextColumn( GridColumnID.RegNotes, Strings.GridColumnHeader_Notes, Strings.GridColumnDesc_Notes);

         // When the persisted string cannot be loaded, the hard-coded visibility below is applied
         // and then saved back, so the next SetupGrid call loads successfully.
         if( !gridMgr.LoadColumns( s_persistedCols))
         {
            gridMgr.SetColumnVisible( GridColumnID.Edit, true);
            gridMgr.SetColumnVisible( GridColumnID.CheckIn, true);
            gridMgr.SetColumnVisible( GridColumnID.RegPaid, false);
            gridMgr.SetColumnVisible( GridColumnID.EventPaid, false);
            gridMgr.SetColumnVisible( GridColumnID.LastName, true);
            gridMgr.SetColumnVisible( GridColumnID.Suffix, false);
            gridMgr.SetColumnVisible( GridColumnID.MaskNumber, false);
            gridMgr.SetColumnVisible( GridColumnID.FirstName, true);
            gridMgr.SetColumnVisible( GridColumnID.MiddleName, false);
            gridMgr.SetColumnVisible( GridColumnID.NickName, false);
            gridMgr.SetColumnVisible( GridColumnID.ClubName, true);
            gridMgr.SetColumnVisible( GridColumnID.ClubAbbr, false);
            gridMgr.SetColumnVisible( GridColumnID.Club2Name, false);
            gridMgr.SetColumnVisible(GridColumnID.Club2Abbr, false);
            gridMgr.SetColumnVisible(GridColumnID.Division, true);
            gridMgr.SetColumnVisible(GridColumnID.Region, false);
            gridMgr.SetColumnVisible(GridColumnID.Country, false);
            gridMgr.SetColumnVisible(GridColumnID.WeaponRating, true);
            gridMgr.SetColumnVisible(GridColumnID.Rank1, true);
            gridMgr.SetColumnVisible(GridColumnID.Rank2, true);
            gridMgr.SetColumnVisible(GridColumnID.BirthYear, true);
            gridMgr.SetColumnVisible(GridColumnID.BirthDate, true);
            gridMgr.SetColumnVisible(GridColumnID.BDVerified, true);
            gridMgr.SetColumnVisible(GridColumnID.Gender, false);
            gridMgr.SetColumnVisible(GridColumnID.Handedness, false);
            gridMgr.SetColumnVisible(GridColumnID.MemberNum, true);
            gridMgr.SetColumnVisible(GridColumnID.CheckMem, true);
            gridMgr.SetColumnVisible(GridColumnID.MemberCurrent, true);
            gridMgr.SetColumnVisible(GridColumnID.AlreadyFenced, true);
            gridMgr.SetColumnVisible(GridColumnID.PreQual, true);
            gridMgr.SetColumnVisible(GridColumnID.RegNotes, true);

            s_persistedCols = gridMgr.SaveColumns();
         }
         // Runs after loading, so a persisted hidden CheckMem column is forced visible for
         // authorities that support membership checks; it is not hidden for other authorities.
         if( IsMemCheckAvailable)
            gridMgr.SetColumnVisible( GridColumnID.CheckMem, true);

         // Each call to SetupGrid adds another subscription, so calling it twice on one
         // GridManager runs the handler twice per change.
         gridMgr.OnColumnOrderOrVisibilityChange += OnColumnOrderOrVisibilityChange;

      }
      public void UpdateGridColumns( GridManager gridMgr, FencingEvent ev)
      {
         // Without a primary point list, Rank1 is disabled instead of retitled; Rank2 is handled
         // the same way with the secondary list.
         if( ev.SeedStrategy.PrimaryPointList == null)
         {
            gridMgr.SetColumnDisabled( GridColumnID.Rank1); 
         }
         else
         {
            gridMgr.SetColumnTitle( GridColumnID.Rank1, Strings.CompetitorListFormIndividualLogic_Rank);
         }
         if( ev.SeedStrategy.SecondaryPointList == null)
         {
            gridMgr.SetColumnDisabled( GridColumnID.Rank2); 
         }
         else
         {
            gridMgr.SetColumnTitle( GridColumnID.Rank2, Strings.CompetitorListFormIndividualLogic_Rank_2);
         }

         // PreQual is required only for a qualifier event that is not points-based. For example,
         // IsQualifier true and IsPointsQualifier false make it required, and any non-qualifier
         // disables it.
         if( ! ev.IsQualifier || ev.IsPointsQualifier)
            gridMgr.SetColumnDisabled( GridColumnID.PreQual);
         else
            gridMgr.SetColumnRequired( GridColumnID.PreQual);
      }
      /// <summary>
      /// Returns null for a team competitor, so callers must accept a missing row.
      /// </summary>
      public DataGridViewRow CompetitorToGridRow( GridManager gridMgr, Competitor c)
      {
         //
         // Could be a leftover team
         if( c.IsTeam)
            return null;
         
         // SetGridCells reads the competitor back from row.Tag as an Individual, so CreateRow must
         // store c there.
         DataGridViewRow row = gridMgr.CreateRow( c);
         SetGridCells( row, gridMgr);
         return row;
      }
      /// <summary>
      /// Reloads the Individual through the presenter before rewriting the cells, so the row shows
      /// fresh data rather than the cached object state.
      /// </summary>
      public void RefreshGridRow( DataGridViewRow row, GridManager gridMgr)
      {
         Individual ind = (Individual) row.Tag;
         m_pres.OnRefreshIndividual( ind);
         SetGridCells( row, gridMgr);
      }
      /// <summary>
      /// Fills every column of one row: the person columns come through m_gridUtil, then the
      /// event-specific columns (mask, check-in, fees, qualification, notes, membership) are
      /// written here.
      /// </summary>
      void SetGridCells( DataGridViewRow row, GridManager gridMgr)
      {
         //
         // Get the data
         Individual ind = (Individual) row.Tag;

         // If the fencer's club is not yet in the club combo lists, the view rebuilds them before
         // RefreshFencerRow writes the club cells; otherwise the combo cells would hold values
         // missing from their lists.
         if( m_gridUtil.DoesClubColNeedUpdate( gridMgr, ind.Fencer))
            m_view.UpdateClubLists();

         m_gridUtil.RefreshFencerRow( m_pres.CurEvent, m_pres, row, gridMgr, ind.Fencer);

         gridMgr.SetCellValue( row, GridColumnID.MaskNumber, ind.MaskNum);
         // After the event has started with post-start check-in enabled, the column shows
         // PostStartCheckInState; in every other case it shows the normal CheckInState.
         gridMgr.SetCellValue( row, GridColumnID.CheckIn, m_pres.CurEvent.PostStartCheckIn && m_pres.CurEvent.IsStarted ? ind.PostStartCheckInState : ind.CheckInState);
         gridMgr.SetCellValue( row, GridColumnID.RegPaid, m_pres.OnGetRegFeePaid(ind)); 
         gridMgr.SetCellValue( row, GridColumnID.EventPaid, ind.EventFeePaid); 
         gridMgr.SetCellValue( row, GridColumnID.PreQual, ind.PreQualified);
         gridMgr.SetCellValue( row, GridColumnID.RegNotes, m_pres.OnGetRegNotes( ind));

         // A missing membership shows as an empty string, not null.
         gridMgr.SetCellValue( row, GridColumnID.MemberNum, ind.Membership==null ? "" : ind.Membership.ToString());
         // Membership is judged current at the event's date and time, not at today's date. The
         // cell shows the "current" text or stays blank.
         bool bCurrent = (ind.Membership!=null && ind.Membership.IsCurrent( m_pres.CurEvent.DateAndTime, m_pres.CurEvent));
         gridMgr.SetCellValue( row, GridColumnID.MemberCurrent, bCurrent ? Strings.CompetitorListForm_MembershipCurrent : "");

         // The already-fenced lookup runs only while the column is visible. When the column is
         // later shown, OnColumnOrderOrVisibilityChange fills it for all rows.
         if( gridMgr.IsColumnVisible( GridColumnID.AlreadyFenced))
         {
            bool bFenced = m_pres.CheckIfAlreadyFenced( ind.Fencer);
            gridMgr.SetCellValue( row, GridColumnID.AlreadyFenced, bFenced ? Strings.General_Yes : Strings.General_No);
         }

      }
      /// <summary>
      /// Ignores reordering. Only making AlreadyFenced visible triggers work, which recomputes the
      /// yes/no text for every grid row; hiding it leaves the old values in place.
      /// </summary>
      void OnColumnOrderOrVisibilityChange( GridManager gridMgr, DataGridViewColumn col, bool bOrderChanged)
      {
         if( bOrderChanged)
            return;

         if( (GridColumnID) col.Tag == GridColumnID.AlreadyFenced && col.Visible)
         {
            foreach( DataGridViewRow row in gridMgr.Grid.Rows)
            {
               Individual ind = (Individual) row.Tag;
               bool bFenced = m_pres.CheckIfAlreadyFenced( ind.Fencer);
               gridMgr.SetCellValue( row, GridColumnID.AlreadyFenced, bFenced ? Strings.General_Yes : Strings.General_No);
            }
         }

      }
      /// <summary>
      /// Returns true right after showing a membership-number validation error. For every other
      /// outcome, the result of m_gridUtil.OnCellValidating is passed through, including a
      /// MemberNum that passes the presenter's check.
      /// </summary>
      public bool GridCellValidating( DataGridViewCell cell, GridColumnID colNum, object formattedVal, Competitor c)
      {
         Individual ind = (Individual) c;

         if( colNum == GridColumnID.MemberNum)
         {
            // Uses EditedFormattedValue, the pending text in the editor, because the cell's
            // committed value is not updated yet while validating.
            string sVal = cell.EditedFormattedValue as string;
            try
            {
               m_pres.ValidateMemberNum( ind, sVal);
            } catch( FTValidationException fte)
            {
               UIUtil.ShowValidationError(fte);
               return true;
            }
         }
         return m_gridUtil.OnCellValidating( m_pres, cell, colNum, formattedVal, ind.Fencer);
      }
      /// <summary>
      /// Applies an edited cell to the Individual. MemberNum and MaskNumber are handled here; all
      /// other columns go to m_gridUtil. Returns false only when m_gridUtil reports the change was
      /// not applied.
      /// </summary>
      public bool GridCellValueChanged( Competitor c, DataGridViewCell cell, GridManager mgr, GridColumnID colNum)
      {
         Individual ind = (Individual) c;

         if( colNum == GridColumnID.MemberNum)
         {
            // After the membership is set, MemberCurrent on the same row is recomputed, because a
            // new number can change whether the membership is current at the event date.
            string sVal = cell.FormattedValue as string;
            m_pres.OnSetMembership( ind, sVal);
            bool bCurrent = (ind.Membership!=null && ind.Membership.IsCurrent( m_pres.CurEvent.DateAndTime, m_pres.CurEvent));
            mgr.SetCellValue( cell.DataGridView.Rows[cell.RowIndex], GridColumnID.MemberCurrent, bCurrent ? Strings.CompetitorListForm_MembershipCurrent : "");
            return true;
         }
         else if( colNum == GridColumnID.MaskNumber)
         {
            string sVal = cell.FormattedValue as string;
            // The mask number is written straight to the Individual; neither this branch nor the
            // MemberNum branch calls ODFActionManager.UpdateParticipant.
            ind.MaskNum = sVal;
            return true;
         }
         else
         {
            // The ODF participant update below uses c.EventFencers.First(), which throws
            // InvalidOperationException if the competitor has no event fencers.
            if( ! m_gridUtil.OnCellValueChanged( m_pres, cell, mgr, colNum, ind.Fencer, m_pres.CurEvent, m_pres.Tournament))
               return false;

            // Not necessary to notify for things like check-in state
            if( colNum != GridColumnID.CheckIn)
               ODFActionManager.UpdateParticipant( m_pres.UnitOfWork, c.EventFencers.First(), false);

            return true;
         }
      }
      // New competitor
      public void AddCompetitors()
      {
         // The dialog is disposed by the using block. Fencers are added only when it closes with
         // OK, so cancelling adds nothing.
         using( AddFencerForm dialog = new AddFencerForm( m_pres.UnitOfWork, m_pres.CurEvent, 
                                                          m_pres.Tournament.ID, 0, m_authData, null, null, null, null))
         {
            if( dialog.ShowDialog() == DialogResult.OK)
               m_pres.OnAddFencers( dialog.FencersToAdd);
         }
      }
      public bool ImportCompetitors()
      {
         // Returns the wizard's own result; the wizard is disposed once Run finishes.
         using( ImportEventRegWizard wizard = new ImportEventRegWizard( m_pres.UnitOfWork, m_pres.CurEvent))
         {
            return wizard.Run();
         }
      }
      /// <summary>
      /// Returns false only when the file yields no people or the user cancels the selection. Any
      /// exception is shown to the user and then true is returned.
      /// </summary>
      public bool ImportFIEXmlCompetitors( string fname)
      {
         try
         {
            // OnLoadFIEXml fills this list as it reads the file, and the same list is passed on to
            // the import, so clubs found in the file travel with the selected people.
            List<ExternalClub> extraClubs = new List<ExternalClub>();
            List<ExternalPerson> people = m_pres.OnLoadFIEXml( fname, extraClubs);
            if( people == null)
               return false;
            //
            // Ask the user to select from the file
            ImportFIEPersonForm dialog = new ImportFIEPersonForm( people, false, null); 
            using( dialog)
            {
               if( dialog.ShowDialog() == DialogResult.Cancel)
                  return false;
               //
               // Save to DB
               m_pres.OnImportFIEFencers( dialog.SelectedPeople, extraClubs);
            }
         }
         catch( FTValidationException fte)
         {
            // A validation exception shows its own error code; any other exception falls to the
            // generic FIE import error in the next handler.
            UIUtil.ShowError( fte.ErrorCode, "ImportFIE");
         }
         catch( System.Exception)
         {
            UIUtil.ShowError( FTErrorCode.FIE_ImportError, "ImportFIE");
         }
         return true;
      }
      /// <summary>
      /// Snapshots each row's Individual with false, then saves once through the presenter after
      /// the loop rather than once per row.
      /// </summary>
      public void RefreshNCAAClubs( IEnumerable<DataGridViewRow> rows)
      {
         foreach( DataGridViewRow row in rows)
         {
            Individual ind = (Individual) row.Tag;
            ind.Snapshot( false);
         }
         m_pres.OnSaveChanges();
      }
      public void PrintTeamForms() {}
      public void PrintMobileTeamForms() { }
      public void ShowTeamFencerList() {}

      public void EditCompetitor( DataGridViewRow row)
      {
         Individual ind = (Individual) row.Tag;
         // The ODF participant update runs only when the edit dialog reports a change, and it uses
         // the first entry of EventFencers.
         if( m_pres.OnEditPerson( ind.Fencer, row))
            ODFActionManager.UpdateParticipant( m_pres.UnitOfWork, ind.EventFencers.First(), false);
      }
      /// <summary>
      /// Finishes an edit: the presenter completes it, the person columns are refreshed, and the
      /// grid is re-sorted because a changed name can move the row. The row is then selected again
      /// so it stays highlighted at its new position.
      /// </summary>
      public void UpdateCompetitorRowAfterEdit( DataGridViewRow row, GridManager gridMgr)
      {
         Individual ind = (Individual) row.Tag;
         Person p = ind.Fencer;

         m_pres.OnEditCompetitorComplete( ind, true);
         m_gridUtil.RefreshFencerRow( m_pres.CurEvent, m_pres, row, gridMgr, p);

         gridMgr.ReSortGrid();

         row.DataGridView.ClearSelection();
         row.Selected = true;
      }
      /// <summary>
      /// Checks one fencer against the online membership service. When the check reports success,
      /// the club lists and the edited person's row are refreshed.
      /// </summary>
      public void CheckMembership( DataGridViewRow row)
      {
         WebMembershipResponder webResponder = new WebMembershipResponder();
         Cursor.Current = Cursors.WaitCursor;
         if( m_memCheck.IsServiceOnline( webResponder))
         {
            Individual ind = (Individual) row.Tag;
            m_memCheck.ClearLog();
            bool bSkip;
            string errorMsg;
            if( m_memCheck.CheckMembership( ind.Fencer, webResponder, out bSkip, out errorMsg))
            {
               // Something worked, need to refresh the screen
               m_view.UpdateClubLists();
               m_view.UpdatePersonAfterEdit( ind.Fencer, row);
            }
         }
         // The cursor is reset and the log is shown even when the service is offline. In that case
         // ClearLog was not called, so the log holds whatever the checker already had.
         Cursor.Current = Cursors.Default;
         webResponder.ShowSyncLog( m_memCheck.Log, m_pres.CurEvent, null, false);
      }
      /// <summary>
      /// Returns true when at least one individual changed and was snapshotted. No save call is
      /// made here, unlike RefreshNCAAClubs.
      /// </summary>
      public bool CheckAllMemberships( IEnumerable<DataGridViewRow> rows)
      {
         bool bWasChanged = false;
         WebMembershipResponder webResponder = new WebMembershipResponder();
         Cursor.Current = Cursors.WaitCursor;
         if( m_memCheck.IsServiceOnline( webResponder))
         {
            m_memCheck.ClearLog();
            // rows is counted here for the confirmation and enumerated again in the loop below, so
            // it must yield the same rows twice.
            if( ! webResponder.ConfirmMemCheck( false, rows.Count()))
               return false;

            WaitDialog wait = new WaitDialog();
            wait.ShowWithMessage( Strings.CompetitorListFormIndividualLogic_Please_wait___); 
            Cursor.Current = Cursors.WaitCursor;
            
            foreach( DataGridViewRow row in rows)
            {
               Individual ind = (Individual) row.Tag;
               wait.UpdateMessage( string.Format( Strings.CompetitorListFormIndividualLogic_Checking__0____, NameBuilder.MakeLongName(ind.Fencer)));
               bool bSkip;
               string errorMsg;
               bool bCheck = m_memCheck.CheckMembership( ind.Fencer, webResponder, out bSkip, out errorMsg);
               // A skip result stops the whole batch, so fencers after that row are not checked;
               // changes already snapshotted are kept.
               if( bSkip) // Cancel/abort
                  break;
               if( bCheck)
               {
                  // Only fencers whose check reported a change are snapshotted, and they set the
                  // returned flag.
                  ind.Snapshot( false);
                  bWasChanged = true;
               }
            }
            wait.Close();
         }
         Cursor.Current = Cursors.Default;
         webResponder.ShowSyncLog( m_memCheck.Log, m_pres.CurEvent, null, false);
         return bWasChanged;
      }
      public void PersistColumns( GridManager gridMgr)
      {
         // Stores the current column order and visibility in the shared static string, so later
         // SetupGrid calls in any instance load this layout.
         s_persistedCols = gridMgr.SaveColumns();
      }
      public PrintDocument GetPrintDocument( GridManager gridMgr, ReportHeader header, int fontSize, bool bLandscape, 
                                             bool bGridlines, bool bShadeAltLines)
      {
         // The FIE flag from the event's authority goes to the print grid, and its negation is the
         // fourth constructor argument. The layout options are then set through the object
         // initializer.
         return new SignInGridPrintDocument( header, new SignInPrintGrid( gridMgr.Grid, m_pres.CurEvent.Authority.UseFIERules), 
                                             fontSize, !m_pres.CurEvent.Authority.UseFIERules)
            {PrintLandscape=bLandscape, 
             PrintGridlines=bGridlines, 
             ShadeAltLines=bShadeAltLines};
      }


      public static void ApplyFIESettings()
      {
         // Rewrites exact tokens in the shared layout: the club, division, region,
         // membership-check, membership-current, verified and already-fenced columns are hidden
         // and Country is shown. With the default string, "ClubName/1" becomes "ClubName/0" and
         // "Country/0" becomes "Country/1". Tokens that are already hidden stay as they are, and
         // the change applies only to later SetupGrid calls.
         s_persistedCols = s_persistedCols.Replace( "ClubName/1", "ClubName/0")
                                          .Replace( "ClubAbbr/1", "ClubAbbr/0")
                                          .Replace( "Club2Name/1", "Club2Name/0")
                                          .Replace( "Club2Abbr/1", "Club2Abbr/0")
                                          .Replace( "Division/1", "Division/0")
                                          .Replace( "Region/1", "Region/0")
                                          .Replace( "Country/0", "Country/1")
                                          .Replace( "CheckMem/1", "CheckMem/0")
                                          .Replace( "MemberCurrent/1", "MemberCurrent/0")
                                          .Replace( "BDVerified/1", "BDVerified/0")
                                          .Replace( "AlreadyFenced/1", "AlreadyFenced/0");
      }
   }
}
