using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The team-event side of the competitor list: one row per team, with its name, club,
    /// affiliations, captain, members and team points or rank. Teams are added and edited in the
    /// team editor; roster imports come from CSV files or school team files.
    /// </summary>
    class CompetitorListFormTeamLogic : ICompetitorsListFormLogic
    {
        ICompetitorListView m_view;
        CompetitorListPresenter m_pres;
        MembershipChecker m_memCheck;
        IAuthorityData m_authData;

        /// <summary>
        /// Persisted as a comma-separated list of "ColumnName/visible" tokens, where 1 is shown and 0
        /// is hidden.
        /// </summary>
        [FTPreference("DisplayedColumns", "TeamCompForm")]
        static string s_persistedCols = "Edit/1,CheckIn/1,CheckMem/1,RegPaid/0,EventPaid/0,TeamName/1,ClubName/1,Division/1,Country/0," +
            "TeamCaptain/0,TeamMembers/1,TeamPoints/1,TeamRank/1,RegNotes/1";

        public CompetitorListFormTeamLogic(ICompetitorListView view, CompetitorListPresenter pres, IAuthorityData authData)
        {
            m_view = view;
            m_pres = pres;
            m_authData = authData;
            m_memCheck = new MembershipChecker(m_pres.UnitOfWork, m_pres.Tournament.Authority, false);
        }

        /// <summary>
        /// Exact, case-sensitive match on the authority abbreviation. Any other authority never
        /// shows the membership check.
        /// </summary>
        public bool IsMemCheckAvailable { get { return m_authData.AuthAbbr == "USFA" || m_authData.AuthAbbr == "CFF"; } }

        /// <summary>
        /// Throws InvalidCastException when the current event is not a TeamEvent.
        /// </summary>
        TeamEvent Event { get { return (TeamEvent)m_pres.CurEvent; } }

        public void SetupGrid(GridManager gridMgr)
        {
            gridMgr.AddTextColumn(GridColumnID.TeamName, Strings.GridColumnHeader_TeamName, Strings.GridColumnDesc_TeamName);
            gridMgr.SetColumnRequired(GridColumnID.TeamName);
            gridMgr.SetColumnSorter(GridColumnID.TeamName, new AlphaGridColumnSorter());
            gridMgr.SetSortColumn(GridColumnID.TeamName);
            gridMgr.AddComboBoxColumn(GridColumnID.ClubName, Strings.GridColumnHeader_TeamClub, Strings.GridColumnDesc_TeamClub);

            // The division column is only added when the authority has divisions.
            IEnumerable<Division> divisions = m_pres.OnGetDivisions(m_authData.AuthAbbr);
            if (divisions.Any())
            {
                gridMgr.AddComboBoxColumn(GridColumnID.Division, m_authData.AuthAbbr + " " + Strings.GridColumnHeader_Division, m_authData.AuthAbbr + " " + Strings.GridColumnDesc_Division);
                gridMgr.SetComboBoxColumnItems(GridColumnID.Division, divisions, "Name");
            }
            gridMgr.AddComboBoxColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            gridMgr.SetComboBoxColumnItems(GridColumnID.Country, m_pres.OnGetCountries(true), "Abbreviation");
            gridMgr.AddTextColumn(GridColumnID.TeamCaptain, Strings.GridColumnHeader_TeamCaptain, Strings.GridColumnDesc_TeamCaptain);
            gridMgr.AddTextColumn(GridColumnID.TeamMembers, Strings.GridColumnHeader_TeamMembers, Strings.GridColumnDesc_TeamMembers);
            gridMgr.SetColumnReadOnly(GridColumnID.TeamMembers, true);
            gridMgr.AddRankPointsColumn(GridColumnID.TeamPoints, true, Strings.GridColumnHeader_TeamPoints, Strings.GridColumnDesc_TeamPoints);
            gridMgr.SetColumnSorter(GridColumnID.TeamPoints, new NumericGridColumnSorter(false));
            gridMgr.AddRankPointsColumn(GridColumnID.TeamRank, true, Strings.GridColumnHeader_TeamRank, Strings.GridColumnDesc_TeamRank);
            gridMgr.SetColumnSorter(GridColumnID.TeamRank, new NumericGridColumnSorter(false));
            gridMgr.AddTextColumn(GridColumnID.RegNotes, Strings.GridColumnHeader_Notes, Strings.GridColumnDesc_Notes);

            // A persisted layout that LoadColumns rejects is replaced by the grid's current
            // layout, so the rejected string is not kept.
            if (!gridMgr.LoadColumns(s_persistedCols))
                s_persistedCols = gridMgr.SaveColumns();
            // Comes after LoadColumns so the persisted layout cannot hide the membership column
            // for these authorities.
            if (IsMemCheckAvailable)
                gridMgr.SetColumnVisible(GridColumnID.CheckMem, true);
        }

        /// <summary>
        /// This method only ever disables columns; nothing here enables them again.
        /// </summary>
        public void UpdateGridColumns(GridManager gridMgr, FencingEvent ev)
        {
            // Points and rank are only editable when the seeding uses them.
            if (!ev.SeedStrategy.UsesTeamPoints)
                gridMgr.SetColumnDisabled(GridColumnID.TeamPoints);
            if (!ev.SeedStrategy.UsesTeamRank)
                gridMgr.SetColumnDisabled(GridColumnID.TeamRank);
        }

        public DataGridViewRow CompetitorToGridRow(GridManager gridMgr, Competitor c)
        {
            // Could be a leftover individual
            if (!c.IsTeam)
                return null;

            DataGridViewRow row = gridMgr.CreateRow(c);
            SetGridCells(row, gridMgr);
            return row;
        }

        public void RefreshGridRow(DataGridViewRow row, GridManager gridMgr)
        {
            // The team is refreshed from the presenter before its cells are read.
            m_pres.OnRefreshTeam((Team)row.Tag);
            SetGridCells(row, gridMgr);
        }

        void SetGridCells(DataGridViewRow row, GridManager gridMgr)
        {
            Team t = (Team)row.Tag;
            FencingEvent ev = m_pres.CurEvent;

            // A club new to the list must be among the combo items before the cell is set.
            if (t.Club1 != null && !gridMgr.DoesComboColContain(GridColumnID.ClubName, t.Club1))
                m_view.UpdateClubLists();

            // Once a started event allows check-in after the start, the post-start state is shown
            // instead of the original one.
            gridMgr.SetCellValue(row, GridColumnID.CheckIn, ev.PostStartCheckIn && ev.IsStarted ? t.PostStartCheckInState : t.CheckInState);
            gridMgr.SetCellValue(row, GridColumnID.RegPaid, m_pres.OnGetRegFeePaid(t));
            gridMgr.SetCellValue(row, GridColumnID.EventPaid, t.EventFeePaid);
            gridMgr.SetCellValue(row, GridColumnID.TeamName, t.Name);
            gridMgr.SetCellValue(row, GridColumnID.ClubName, t.Club1);
            gridMgr.SetCellValue(row, GridColumnID.Division, t.Division);
            gridMgr.SetCellValue(row, GridColumnID.Country, t.Country);
            gridMgr.SetCellValue(row, GridColumnID.TeamCaptain, t.Captain);
            // Members appear as short names joined by ", ", so three members give three names
            // separated by commas. The column is read-only because this text has no setter.
            gridMgr.SetCellValue(row, GridColumnID.TeamMembers, string.Join(", ", t.GetAllPeople(true).Select(p => NameBuilder.MakeShortName(p))));
            gridMgr.SetCellValue(row, GridColumnID.TeamPoints, t.TeamPoints);
            gridMgr.SetCellValue(row, GridColumnID.TeamRank, t.TeamRank);
            gridMgr.SetCellValue(row, GridColumnID.RegNotes, m_pres.OnGetRegNotes(t));
        }

        public bool GridCellValidating(DataGridViewCell cell, GridColumnID colNum, object formattedVal, Competitor c)
        {
            // Returning true keeps the cell in edit mode, so a bad name is never committed.
            if (colNum == GridColumnID.TeamName)
            {
                try
                {
                    // An invalid name is reported as an FTValidationException. A value that is not
                    // a string reaches the presenter as null.
                    m_pres.OnValidateTeamName(formattedVal as string, (Team)c);
                }
                catch (FTValidationException fte)
                {
                    UIUtil.ShowValidationError(fte);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the edited column maps to a team field and the value was applied.
        /// </summary>
        public bool GridCellValueChanged(Competitor c, DataGridViewCell cell, GridManager mgr, GridColumnID colNum)
        {
            Team t = (Team)c;
            switch (colNum)
            {
                case GridColumnID.TeamName:
                    new EditTeamHelper(Event, t).SetTeamName(cell.FormattedValue as string);
                    break;
                case GridColumnID.ClubName:
                    t.SetClub(cell.Value as FencingClub);
                    break;
                case GridColumnID.Division:
                    t.SetDivision(cell.Value as Division);
                    break;
                case GridColumnID.Country:
                    t.SetCountry(cell.Value as Country);
                    break;
                case GridColumnID.TeamCaptain:
                    t.Captain = cell.FormattedValue as string;
                    break;
                // A non-float value, such as a cleared cell, leaves the team unchanged. It returns
                // false, so no participant update is sent.
                case GridColumnID.TeamPoints:
                    if (!(cell.Value is float))
                        return false;
                    t.TeamPoints = (float)cell.Value;
                    // Points feed the seeding, so the event is queued for reseeding.
                    ReseedManager.Instance.AddEvent(Event);
                    break;
                case GridColumnID.TeamRank:
                    if (!(cell.Value is float))
                        return false;
                    t.TeamRank = (float)cell.Value;
                    ReseedManager.Instance.AddEvent(Event);
                    break;
                default:
                    return false;
            }
            // Runs only after a column's change was applied; every false return skips it.
            ODFActionManager.UpdateTeamParticipant(m_pres.UnitOfWork, t, false);
            return true;
        }

        // New team
        public void AddCompetitors()
        {
            // A null team opens the editor for a new team, which is only added when the dialog
            // returns OK.
            using (EditTeamForm dlg = new EditTeamForm(m_pres.UnitOfWork, null, Event, m_pres.Tournament.ID))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    m_pres.OnAddTeam(dlg.Team);
            }
        }

        public bool ImportCompetitors()
        {
            using (ImportEventRegWizard wizard = new ImportEventRegWizard(m_pres.UnitOfWork, m_pres.CurEvent))
            {
                return wizard.Run();
            }
        }

        /// <summary>
        /// Team rosters come from the school team files, which the roster form opens itself, so
        /// no file name is needed.
        /// </summary>
        public bool ImportFIEXmlCompetitors(string fname)
        {
            // Null divisions are dropped before the list reaches the roster form.
            List<Division> divs = m_pres.OnGetDivisions(m_authData.AuthAbbr).Where(d => d != null).ToList();
            using (ImportTeamRostersForm dlg = new ImportTeamRostersForm(divs, Event))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                m_pres.OnImportTeamRosters(dlg.TeamsToAdd, Event);
            }
            return true;
        }

        public void PrintTeamForms()
        {
            using (PrintTeamTrackingForm dlg = new PrintTeamTrackingForm(Event, false))
            {
                dlg.ShowDialog();
            }
        }

        public void PrintMobileTeamForms()
        {
            using (PrintTeamTrackingForm dlg = new PrintTeamTrackingForm(Event, true))
            {
                dlg.ShowDialog();
            }
        }

        public void ShowTeamFencerList()
        {
            List<string> lines = new List<string>();
            // Teams are listed by name. Each member is indented four spaces, with their sex in
            // parentheses.
            foreach (Team t in Event.AllTeams.OrderBy(tt => tt.Name))
            {
                lines.Add(t.Name);
                foreach (Person p in t.GetAllPeople(true))
                    lines.Add("    " + NameBuilder.MakeLongName(p) + " (" + (p.IsMale ? Strings.CompetitorListFormTeamLogic_Male : Strings.CompetitorListFormTeamLogic_Female) + ")");
            }
            ReportHeader header = Report.GetEventReportHeader(Strings.GridColumnHeader_TeamMembers, null, Event);
            using (StringListForm dlg = new StringListForm(header, lines))
            {
                dlg.ShowDialog();
            }
        }

        public void EditCompetitor(DataGridViewRow row)
        {
            m_pres.OnEditTeam((Team)row.Tag, row);
        }

        public void UpdateCompetitorRowAfterEdit(DataGridViewRow row, GridManager gridMgr)
        {
            m_pres.OnRefreshTeam((Team)row.Tag);
            SetGridCells(row, gridMgr);
            gridMgr.ReSortGrid();
            row.DataGridView.ClearSelection();
            row.Selected = true;
        }

        /// <summary>
        /// Checks the membership of each member of the team.
        /// </summary>
        public void CheckMembership(DataGridViewRow row)
        {
            WebMembershipResponder webResponder = new WebMembershipResponder();
            Cursor.Current = Cursors.WaitCursor;
            if (m_memCheck.IsServiceOnline(webResponder))
            {
                Team t = (Team)row.Tag;
                m_memCheck.ClearLog();
                if (CheckTeam(t, webResponder))
                    m_pres.OnAfterMemCheckTeam(t, row);
            }
            Cursor.Current = Cursors.Default;
            // The sync log is shown even when the service was offline and nothing was checked.
            webResponder.ShowSyncLog(m_memCheck.Log, m_pres.CurEvent, null, false);
        }

        public bool CheckAllMemberships(IEnumerable<DataGridViewRow> rows)
        {
            bool bWasChanged = false;
            WebMembershipResponder webResponder = new WebMembershipResponder();
            Cursor.Current = Cursors.WaitCursor;
            if (m_memCheck.IsServiceOnline(webResponder))
            {
                m_memCheck.ClearLog();
                List<Team> teams = rows.Select(r => (Team)r.Tag).ToList();
                // The prompt gets the total member count across all teams; three teams of four
                // give 12.
                if (!webResponder.ConfirmMemCheck(false, teams.Sum(t => t.NumMembers)))
                    return false;

                WaitDialog wait = new WaitDialog();
                wait.ShowWithMessage(Strings.CompetitorListFormTeamLogic_Please_wait___);
                foreach (Team t in teams)
                {
                    wait.UpdateMessage(string.Format(Strings.CompetitorListFormTeamLogic_Checking__0____, t.Name));
                    if (CheckTeam(t, webResponder))
                    {
                        // Only teams whose membership data changed are snapshotted and reported as
                        // changed.
                        t.Snapshot(false);
                        bWasChanged = true;
                    }
                }
                wait.Close();
            }
            Cursor.Current = Cursors.Default;
            webResponder.ShowSyncLog(m_memCheck.Log, m_pres.CurEvent, null, false);
            return bWasChanged;
        }

        bool CheckTeam(Team t, WebMembershipResponder webResponder)
        {
            bool bChanged = false;
            foreach (Person p in t.GetAllPeople(false))
            {
                bool bSkip;
                string errorMsg;
                if (m_memCheck.CheckMembership(p, webResponder, out bSkip, out errorMsg))
                    bChanged = true;
                // A skip stops checking the rest of this team, but changes already made still
                // count.
                if (bSkip)
                    break;
            }
            return bChanged;
        }

        public void RefreshNCAAClubs(IEnumerable<DataGridViewRow> rows)
        {
            // Every row's team is snapshotted first, then all changes are saved in one call.
            foreach (DataGridViewRow row in rows)
                ((Team)row.Tag).Snapshot(false);
            m_pres.OnSaveChanges();
        }

        public void PersistColumns(GridManager gridMgr)
        {
            s_persistedCols = gridMgr.SaveColumns();
        }

        public PrintDocument GetPrintDocument(GridManager gridMgr, ReportHeader header, int fontSize, bool bLandscape,
                                              bool bGridlines, bool bShadeAltLines)
        {
            // The grid receives UseFIERules, while the document receives its negation.
            return new SignInGridPrintDocument(header, new SignInPrintGrid(gridMgr.Grid, m_pres.CurEvent.Authority.UseFIERules),
                                               fontSize, !m_pres.CurEvent.Authority.UseFIERules)
            {
                PrintLandscape = bLandscape,
                PrintGridlines = bGridlines,
                ShadeAltLines = bShadeAltLines
            };
        }
    }
}
