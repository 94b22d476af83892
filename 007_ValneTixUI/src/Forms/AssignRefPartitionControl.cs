/*
 * A user control for assigning referees to one partition. It shows the assigned referees beside
 * the competitors in that partition, and colours orange any club, division or country cell that a
 * referee shares with a competitor. Initialize must run first because it creates both lists and
 * both grid managers. After that, the referee list changes only through AddReferee and
 * RemoveReferee, and each of them rebuilds the referee grid and then recomputes conflicts.
 * Double-clicking selected referees raises OnRemoveRefs, and the subscriber decides what happens
 * to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
public partial class AssignRefPartitionControl : UserControl
{
    public AssignRefPartitionControl()
    {
        // The designer controls must exist before FontFixer.FixFonts is given this control.
        InitializeComponent();
        FontFixer.FixFonts(this);
    }

    #region Properties
    /// <summary>
    /// The three show flags decide both which optional columns the grids get and which kinds of
    /// match RefreshConflicts checks. The competitors are copied into a new list and the referee
    /// list starts empty, so the referee grid and its count label begin at zero.
    /// </summary>
    public void Initialize(bool bShowClubs, bool bShowDivs, bool bShowCountries, Weapon w, IEnumerable<Competitor> comps)
    {
        m_bShowClubs = bShowClubs;
        m_bShowDivs = bShowDivs;
        m_bShowCountries = bShowCountries;
        m_weapon = w;
        m_referees = new List<Referee>();
        m_competitors = new List<Competitor>(comps);

        SetupRefGrid(bShowClubs, bShowDivs, bShowCountries);
        SetupCompetitorGrid(bShowClubs, bShowDivs, bShowCountries);
    }
    /// <summary>
    /// Holds the result of the last RefreshConflicts call. Conflicts are first computed on an
    /// AddReferee or RemoveReferee call, so this stays false after Initialize until one of those
    /// runs.
    /// </summary>
    public bool AnyConflicts
    {
        get { return m_bAnyConflicts; }
    }
    /// <summary>
    /// Returns the backing list itself rather than a copy, so it reflects every later AddReferee
    /// and RemoveReferee.
    /// </summary>
    public IEnumerable<Referee> Referees
    {
        get { return m_referees; }
    }
    public IEnumerable<Competitor> Competitors
    {
        get { return m_competitors; }
    }
    public List<Referee> SelectedReferees
    {
        get
        {
            // Casts each selected row's Tag to Referee, so it depends on every row being created
            // through m_refGridMgr.AddRow with its referee. The order follows the grid's
            // SelectedRows collection, not m_referees.
            List<Referee> refs = new List<Referee>();
            foreach (DataGridViewRow row in gridReferees.SelectedRows)
            {
                refs.Add((Referee)row.Tag);
            }
            return refs;
        }
    }
    /// <summary>
    /// Setter only. The new list affects the [A] and [B] name suffixes only at the next
    /// RefreshReferees, not at once. Null is allowed, because UpdateRefereeRow checks for it.
    /// </summary>
    public List<Referee> ARefs
    {
        set { m_aRefs = value; }
    }
    public List<Referee> BRefs
    {
        set { m_bRefs = value; }
    }
    #endregion

    #region Methods
    #region Referee Grid
    private void SetupRefGrid(bool bShowClubs, bool bShowDivs, bool bShowCountries)
    {
        m_refGridMgr = new GridManager();
        // The referee grid is always built with a full-name column and a rating column, and the
        // club, division and country columns are added only when their flags are set.
        m_refGridMgr.InitialzeGrid(gridReferees, true, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
        gridReferees.AllowUserToOrderColumns = false;
        // Multi-select lets one double-click pass several referees to OnRemoveRefs.
        gridReferees.MultiSelect = true;

        DataGridViewColumn refNameColumn = m_refGridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, Strings.GridColumnDesc_RefName);
        m_refGridMgr.SetColumnRequired(GridColumnID.FullName);
        m_refGridMgr.SetColumnReadOnly(GridColumnID.FullName, false);
        m_refGridMgr.SetColumnSorter(GridColumnID.FullName, new AlphaGridColumnSorter());

        DataGridViewColumn refRatingColumn = m_refGridMgr.AddTextColumn(GridColumnID.RefRating, Strings.GridColumnHeader_RefRating, Strings.GridColumnDesc_RefRating);
        m_refGridMgr.SetColumnReadOnly(GridColumnID.RefRating, false);

        DataGridViewColumn refClubColumn = null;
        if (bShowClubs)
        {
            refClubColumn = m_refGridMgr.AddTextColumn(GridColumnID.ClubName, Strings.GridColumnHeader_Club, Strings.GridColumnDesc_RefClub);
            m_refGridMgr.SetColumnReadOnly(GridColumnID.ClubName, false);
            m_refGridMgr.SetColumnSorter(GridColumnID.ClubName, new AlphaGridColumnSorter());
        }

        DataGridViewColumn refDivColumn = null;
        if (bShowDivs)
        {
            refDivColumn = m_refGridMgr.AddTextColumn(GridColumnID.Division, Strings.GridColumnHeader_Division, Strings.GridColumnDesc_RefDivision);
            m_refGridMgr.SetColumnReadOnly(GridColumnID.Division, false);
            m_refGridMgr.SetColumnSorter(GridColumnID.Division, new AlphaGridColumnSorter());
        }

        DataGridViewColumn refCountryColumn = null;
        if (bShowCountries)
        {
            refCountryColumn = m_refGridMgr.AddTextColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_RefCountry);
            m_refGridMgr.SetColumnReadOnly(GridColumnID.Country, false);
            m_refGridMgr.SetColumnSorter(GridColumnID.Country, new AlphaGridColumnSorter());
        }

        #region Set the column fill modes
        // Fill weights are relative to each other. For example, with only clubs shown the weights
        // are 30, 10 and 20, so the name column takes 30/60, half the width.
        refNameColumn.FillWeight = 30.0f;
        refNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        refRatingColumn.FillWeight = 10.0f;
        refRatingColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        if (refClubColumn != null)
        {
            refClubColumn.FillWeight = 20.0f;
            refClubColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        if (refDivColumn != null)
        {
            refDivColumn.FillWeight = 15.0f;
            refDivColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        if (refCountryColumn != null)
        {
            refCountryColumn.FillWeight = 15.0f;
            refCountryColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        #endregion

        m_refGridMgr.SetSortColumn(GridColumnID.FullName);
        // Right after Initialize the referee list is empty, so this leaves an empty grid and a
        // count of zero.
        RefreshReferees();
    }

    /// <summary>
    /// Update a referee grid row with values for the given referee
    /// </summary>
    /// <param name="row">the row to update (must be created already)</param>
    /// <param name="r">the referee to put in the row</param>
    private void UpdateRefereeRow(DataGridViewRow row, Referee r)
    {
        // The A list is checked first, so a referee that is in both lists is marked " [A]".
        string aOrB = "";
        if (m_aRefs != null && m_aRefs.Contains(r)) aOrB = " [A]";
        else if (m_bRefs != null && m_bRefs.Contains(r)) aOrB = " [B]";

        m_refGridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.BuildName(r, true) + aOrB);

        // When there is no rating the cell shows the unrated text. A rating from the tournament's
        // own authority is shown as is. Any other rating is prefixed with its authority's
        // abbreviation and a space.
        RefRating bestRR = r.GetBestRating(m_weapon, UIPreferences.OverrideRefRatingsFIE, UIPreferences.OverrideRefRatingsConfed);
        if (bestRR == null)
            m_refGridMgr.SetCellValue(row, GridColumnID.RefRating, Strings.General_Unrated);
        else if (bestRR.Authority.Abbreviation == r.ParentTournament.Authority.Abbreviation)
            m_refGridMgr.SetCellValue(row, GridColumnID.RefRating, bestRR.ToString());
        else
            m_refGridMgr.SetCellValue(row, GridColumnID.RefRating,
                bestRR.Authority.Abbreviation + " " + bestRR);

        // A missing club or division is shown as an empty cell.
        m_refGridMgr.SetCellValue(row, GridColumnID.ClubName, (r.Club1 == null) ? string.Empty : r.Club1.Abbreviation);
        m_refGridMgr.SetCellValue(row, GridColumnID.Division, (r.Division == null) ? string.Empty : r.Division.Abbreviation);
        m_refGridMgr.SetCellValue(row, GridColumnID.Country, AffiliationBuilder.BuildRefereeCountries(r, true));
    }

    /// <summary>
    /// Refresh the referee grid
    /// </summary>
    private void RefreshReferees()
    {
        // Every row is rebuilt from m_referees instead of being patched. This drops any orange
        // highlighting, so callers must run RefreshConflicts after this method, never before it.
        gridReferees.Rows.Clear();
        foreach (Referee r in m_referees)
        {
            DataGridViewRow newrow = m_refGridMgr.AddRow(r);
            UpdateRefereeRow(newrow, r);
        }
        // Rows are added in list order, so the grid has to be re-sorted on its sort column.
        m_refGridMgr.ReSortGrid();

        // Clearing the selection means a later double-click cannot act on rows that were selected
        // before the rebuild.
        gridReferees.ClearSelection();

        label4.Text = string.Format(Strings.AssignRefPartitionControl_NumReferees, m_referees.Count);
    }

    private void gridReferees_DoubleClick(object sender, EventArgs e)
    {
        // Nothing happens without a subscriber or a selection. The control never removes referees
        // here; that is left to the handler, for example by calling RemoveReferee.
        if (OnRemoveRefs == null)
            return;

        if (gridReferees.SelectedRows.Count == 0)
            return;

        OnRemoveRefs(SelectedReferees, this);
    }

    public void AddReferee(Referee r)
    {
        // A duplicate is ignored, but the grid is still rebuilt and conflicts are still
        // recomputed.
        if (!m_referees.Contains(r)) m_referees.Add(r);
        RefreshReferees();
        RefreshConflicts();
    }

    public void RemoveReferee(Referee r)
    {
        // A referee that is not in the list is ignored, and both refreshes still run.
        if (m_referees.Contains(r)) m_referees.Remove(r);
        RefreshReferees();
        RefreshConflicts();
    }
    #endregion

    #region Competitors Grid
    /// <summary>
    /// Setup the competitors grid.
    /// </summary>
    private void SetupCompetitorGrid(bool bShowClubs, bool bShowDivs, bool bShowCountries)
    {
        // Unlike the referee grid, this grid has no refresh method, so its rows are fixed once
        // Initialize has run.
        m_compGridMgr = new GridManager();
        m_compGridMgr.InitialzeGrid(gridComps, true, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
        gridComps.AllowUserToOrderColumns = false;

        DataGridViewColumn compNameColumn = m_compGridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, Strings.GridColumnDesc_Name);
        m_compGridMgr.SetColumnRequired(GridColumnID.FullName);
        m_compGridMgr.SetColumnReadOnly(GridColumnID.FullName, false);
        m_compGridMgr.SetColumnSorter(GridColumnID.FullName, new AlphaGridColumnSorter());

        DataGridViewColumn compClubColumn = null;
        if (bShowClubs)
        {
            compClubColumn = m_compGridMgr.AddTextColumn(GridColumnID.ClubName, Strings.GridColumnHeader_Club, Strings.GridColumnDesc_PriClubAbbr);
            m_compGridMgr.SetColumnReadOnly(GridColumnID.ClubName, false);
            m_compGridMgr.SetColumnSorter(GridColumnID.ClubName, new AlphaGridColumnSorter());
        }

        DataGridViewColumn compDivColumn = null;
        if (bShowDivs)
        {
            compDivColumn = m_compGridMgr.AddTextColumn(GridColumnID.Division, Strings.GridColumnHeader_Division, Strings.GridColumnDesc_Division);
            m_compGridMgr.SetColumnReadOnly(GridColumnID.Division, false);
            m_compGridMgr.SetColumnSorter(GridColumnID.Division, new AlphaGridColumnSorter());
        }

        DataGridViewColumn compCountryColumn = null;
        if (bShowCountries)
        {
            compCountryColumn = m_compGridMgr.AddTextColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
            m_compGridMgr.SetColumnReadOnly(GridColumnID.Country, false);
            m_compGridMgr.SetColumnSorter(GridColumnID.Country, new AlphaGridColumnSorter());
        }

        #region Set the column fill modes
        // The weights are 50, 20, 20 and 10. With all columns shown, the name column gets half the
        // width.
        compNameColumn.FillWeight = 50.0f;
        compNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        if (compClubColumn != null)
        {
            compClubColumn.FillWeight = 20.0f;
            compClubColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        if (compDivColumn != null)
        {
            compDivColumn.FillWeight = 20.0f;
            compDivColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        if (compCountryColumn != null)
        {
            compCountryColumn.FillWeight = 10.0f;
            compCountryColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        #endregion

        // Competitor Rows
        foreach (Competitor c in m_competitors)
        {
            // Only the competitor's primary Country is shown, while a referee's country cell is
            // built from up to four countries.
            DataGridViewRow newrow = m_compGridMgr.AddRow(c);
            m_compGridMgr.SetCellValue(newrow, GridColumnID.FullName, NameBuilder.BuildName(c, true));
            m_compGridMgr.SetCellValue(newrow, GridColumnID.ClubName, (c.Club1 == null) ? string.Empty : c.Club1.Abbreviation);
            m_compGridMgr.SetCellValue(newrow, GridColumnID.Division, (c.Division == null) ? string.Empty : c.Division.Abbreviation);
            m_compGridMgr.SetCellValue(newrow, GridColumnID.Country, (c.Country == null) ? string.Empty : c.Country.Abbreviation);
        }
    }

    /// <summary>
    /// First every club, division and country cell in both grids is reset to white, which clears
    /// highlights left from earlier referee sets. Then each referee is compared with each
    /// competitor, so the work grows with referees times competitors.
    /// </summary>
    private void RefreshConflicts()
    {
        foreach (DataGridViewRow refrow in gridReferees.Rows)
        {
            m_refGridMgr.SetCellBackgroundColor(refrow, GridColumnID.ClubName, Color.White);
            m_refGridMgr.SetCellBackgroundColor(refrow, GridColumnID.Division, Color.White);
            m_refGridMgr.SetCellBackgroundColor(refrow, GridColumnID.Country, Color.White);
        }
        foreach (DataGridViewRow compRow in gridComps.Rows)
        {
            m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.ClubName, Color.White);
            m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.Division, Color.White);
            m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.Country, Color.White);
        }

        m_bAnyConflicts = false;

        foreach (Referee r in m_referees)
        {
            // Rows are looked up through the grid managers because RefreshReferees re-sorts, so
            // the grid order may differ from m_referees.
            DataGridViewRow refRow = m_refGridMgr.GetRowFor<Referee>(r);

            foreach (Competitor c in m_competitors)
            {
                DataGridViewRow compRow = m_compGridMgr.GetRowFor<Competitor>(c);

                // Because the referee's club must be non-null, a referee and a competitor that
                // both have no club never count as a conflict. Only kinds of match whose column is
                // shown are checked or counted.
                if (m_bShowClubs && r.Club1 != null && r.Club1 == c.Club1)
                {
                    m_bAnyConflicts = true;
                    m_refGridMgr.SetCellBackgroundColor(refRow, GridColumnID.ClubName, Color.Orange);
                    m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.ClubName, Color.Orange);
                }

                if (m_bShowDivs && r.Division != null && r.Division == c.Division)
                {
                    m_bAnyConflicts = true;
                    m_refGridMgr.SetCellBackgroundColor(refRow, GridColumnID.Division, Color.Orange);
                    m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.Division, Color.Orange);
                }

                // Each of the referee's four country slots is compared with the competitor's
                // single Country. For example, if Country2 equals the competitor's Country, both
                // country cells turn orange and AnyConflicts becomes true.
                if (m_bShowCountries && (
                    (r.Country != null && r.Country == c.Country) ||
                    (r.Country2 != null && r.Country2 == c.Country) ||
                    (r.Country3 != null && r.Country3 == c.Country) ||
                    (r.Country4 != null && r.Country4 == c.Country)))
                {
                    m_bAnyConflicts = true;
                    m_refGridMgr.SetCellBackgroundColor(refRow, GridColumnID.Country, Color.Orange);
                    m_compGridMgr.SetCellBackgroundColor(compRow, GridColumnID.Country, Color.Orange);
                }
            }
        }
    }
    #endregion
    #endregion

    #region Data Members
    /// <summary>
    /// The control passes itself, so one handler can serve several partition controls and tell
    /// which one raised the event.
    /// </summary>
    public delegate void RemoveRefFunc(List<Referee> refs, AssignRefPartitionControl ctl);
    public event RemoveRefFunc OnRemoveRefs;

    private Weapon m_weapon = default;
    /// <summary>
    /// Null until Initialize, so AddReferee, RemoveReferee and Referees need Initialize to have run
    /// first.
    /// </summary>
    private List<Referee> m_referees = null;
    /// <summary>
    /// Start empty, but the ARefs and BRefs setters may replace them with any list, or with null.
    /// </summary>
    private List<Referee> m_aRefs = new List<Referee>();
    private List<Referee> m_bRefs = new List<Referee>();
    private List<Competitor> m_competitors = null;

    /// <summary>
    /// Set once by Initialize. They control both the optional columns and the conflict checks, so
    /// the two stay consistent.
    /// </summary>
    bool m_bShowClubs;
    bool m_bShowDivs;
    bool m_bShowCountries;

    bool m_bAnyConflicts = false;

    private GridManager m_refGridMgr = null;
    private GridManager m_compGridMgr = null;
    #endregion
}
}
