/*
 * Loads school team rosters for a team event, either from one XML file or from a team CSV file
 * plus an athlete CSV file, and lets the user pick which teams to import. The import button checks
 * the paths, clears the old list and fills m_teams through the loaders; on the CSV tab the team
 * file must be read before the athlete file, because athletes are attached to teams that already
 * exist. lbTeams shows m_teams item for item, and the review dialogs and the OK button set the
 * Import flag on those same team objects. After the dialog closes with OK, TeamsToAdd returns the
 * teams still flagged, and the paths used are kept in static fields for the next time the form
 * opens.
 */
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.CsvImport;
using ValneTix.Model.DBSync;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ValneTix.UI.Forms
  {
  // ==========================================================================
  //
  // ImportTeamRostersForm
  //
  // ==========================================================================

  public partial class ImportTeamRostersForm : Form, ILocalizable
    {
    /// <summary>
    /// Item i of lbTeams is the team at index i of this list, and butOk_Click and
    /// lbTeams_DoubleClick both rely on that match.
    /// </summary>
    private List<ImportedSchoolTeam> m_teams = new List<ImportedSchoolTeam>();
    /// <summary>
    /// Unmatched or duplicate athlete messages are gathered here while rows are read, so they can
    /// be shown together at the end of LoadAthleteCSV.
    /// </summary>
    private List<string> m_athleteErrors = new List<string>();
    /// <summary>
    /// These fields are static, so every instance of the form shares the paths last confirmed with
    /// OK, and they fill the text boxes when a new form opens.
    /// </summary>
    private static string s_xmlFolderPath = "";
    private static string s_teamFolderPath = "";
    private static string s_athleteFolderPath = "";
    Model.Core.TeamEvent m_event;
    List<Model.Core.Division> m_divs;
    /// <summary>
    /// Set from the team CSV header row; when it is true, an abbreviation column sits between the
    /// school and division columns and moves every later column one place to the right.
    /// </summary>
    bool m_bHasAbbr;

    /// <summary>
    /// divs is used to check division abbreviations and is passed to the review dialog; ev supplies
    /// the weapon, the gender mix and the seeding strategy.
    /// </summary>
    public ImportTeamRostersForm(List<Model.Core.Division> divs, Model.Core.TeamEvent ev)
      {
      m_divs = divs;
      m_event = ev;
      InitializeComponent();
      FontFixer.FixFonts(this);

      lblNumImported.Text = "";
      // Review and OK stay disabled until an import produces teams.
      butOk.Enabled = false;
      butReview.Enabled = false;
      // With the checkbox hidden, the user cannot turn on test data, so imports from this form
      // read the chosen files.
      chkTestData.Visible = false;
      txtXmlPath.Text = s_xmlFolderPath;
      txtTeamPath.Text = s_teamFolderPath;
      txtAthletePath.Text = s_athleteFolderPath;
      }

    /// <summary>
    /// Filters on Import, which butOk_Click sets from the check boxes, so this is meant to be read
    /// after the dialog closes with OK.
    /// </summary>
    public List<ImportedSchoolTeam> TeamsToAdd
      {
      get { return m_teams.Where(t => t.Import).ToList(); }
      }

    // ========================================================================
    //   Event Handlers
    // ========================================================================

    void RefreshTeamList()
      {
      // Every team is re-added checked according to its Import flag; only the OK button copies the
      // check states into Import.
      lbTeams.Items.Clear();
      foreach (ImportedSchoolTeam team in m_teams)
        lbTeams.Items.Add(team, team.Import);
      }

    void butBrowseXml_Click(object sender, EventArgs e)
      {
      if (openFileDialogXml.ShowDialog() != DialogResult.OK)
        return;

      txtXmlPath.Text = openFileDialogXml.FileName;
      }

    void butBrowseTeams_Click(object sender, EventArgs e)
      {
      if (openFileDialogTeam.ShowDialog() != DialogResult.OK)
        return;

      txtTeamPath.Text = openFileDialogTeam.FileName;
      }

    void butBrowseAthletes_Click(object sender, EventArgs e)
      {
      if (openFileDialogAthlete.ShowDialog() != DialogResult.OK)
        return;

      txtAthletePath.Text = openFileDialogAthlete.FileName;
      }

    void butImportTeams_Click(object sender, EventArgs e)
      {
      // The tab that is showing decides the source: the XML tab reads one file, and the CSV tab
      // reads a team file and then an athlete file.
      var bXml = (tabControlFileType.SelectedTab == tabPageXml);

      // The paths are checked before anything is cleared, so a bad path leaves the previous import
      // and its list unchanged.
      if (!chkTestData.Checked)
        {
        if (bXml)
          {
          if (!File.Exists(txtXmlPath.Text))
            {
            UIUtil.ShowWarning(UI.Properties.Strings.ImportTeamRostersForm_The_specified_XML_file_does_not_exist_or_cannot_be_accessed_);
            return;
            }
          }
        else
          {
          if (!File.Exists(txtTeamPath.Text))
            {
            UIUtil.ShowWarning(UI.Properties.Strings.ImportTeamRostersForm_The_specified_team_file_does_not_exist_or_cannot_be_accessed_);
            return;
            }
          if (!File.Exists(txtAthletePath.Text))
            {
            UIUtil.ShowWarning(UI.Properties.Strings.ImportTeamRostersForm_The_specified_athlete_file_does_not_exist_or_cannot_be_accessed_);
            return;
            }
          }
        }
      // A new import replaces the earlier one rather than adding to it.
      m_teams.Clear();
      lblNumImported.Text = "";
      butReview.Enabled = false;
      butOk.Enabled = false;

      if (chkTestData.Checked)
        {
        const int NUM_TEST_SCHOOLS = 12;
        for (int iT = 0; iT < NUM_TEST_SCHOOLS; iT++)
          {
          ImportedSchoolTeam iTeam = CreateTestTeam(iT + 1);
          m_teams.Add(iTeam);
          }
        }
      else
        {
        // If loading throws, the message is shown and any teams added before the failure stay in
        // the list; a failure in LoadTeamCSV also means the athlete file is never read.
        try
          {
          if (bXml)
            LoadTeamXML();
          else
            {
            LoadTeamCSV();
            LoadAthleteCSV();
            }
          }
        catch (Exception ex)
          {
          UIUtil.ShowError(ex.Message, "ImportTeamRoster");
          }
        }

      RefreshTeamList();
      // The count includes every loaded team, whether or not it is flagged for import.
      lblNumImported.Text = string.Format(UI.Properties.Strings.ImportTeamRostersForm__0__teams_imported_, m_teams.Count);
      butReview.Enabled = m_teams.Any();
      // OK is enabled only when at least one loaded team has Import set.
      butOk.Enabled = m_teams.Any(t => t.Import);
      }

    private void lbTeams_Format(object sender, ListControlConvertEventArgs e)
      {
      // Builds the text shown for each row: a team "School 3" with division "n" and 12 points
      // appears as "School 3 (N), 12 pts", and without a division as "School 3, 12 pts".
      var team = e.ListItem as ImportedSchoolTeam;
      if (team != null)
        {
        string div = team.DivDistrict;
        if (string.IsNullOrEmpty(div))
          e.Value = string.Format("{0}, {1} pts", team.SchoolName, team.SeedingPoints);
        else
          e.Value = string.Format("{0} ({1}), {2} pts", team.SchoolName, div.ToUpper(), team.SeedingPoints);
        }
      }

    private void lbTeams_DoubleClick(object sender, EventArgs e)
      {
      // Ignores a double-click on empty space, where the index is -1, and any index past the end
      // of the team list.
      if ((lbTeams.SelectedIndex < 0) || (lbTeams.SelectedIndex > m_teams.Count - 1))
        return;

      // Opens the review dialog at the clicked team with the same m_teams list; afterwards
      // RefreshTeamList rebuilds the check marks from each Import flag, which replaces any checks
      // toggled in the list but not yet confirmed with OK.
      var form = new ReviewImportedTeamsForm(m_divs, m_teams, lbTeams.SelectedIndex, m_event.SeedStrategy.UsesTeamPoints);
      using (form)
        {
        form.ShowDialog();
        butOk.Enabled = m_teams.Any(t => t.Import);
        RefreshTeamList();
        }
      }

    void butReview_Click(object sender, EventArgs e)
      {
      if (m_teams.Count == 0)
        return;

      var form = new ReviewImportedTeamsForm(m_divs, m_teams, 0, m_event.SeedStrategy.UsesTeamPoints);
      using (form)
        {
        form.ShowDialog();
        butOk.Enabled = m_teams.Any(t => t.Import);
        RefreshTeamList();
        }
      }
    /// <summary>
    /// Copies the check states by position, which lines up with m_teams only because
    /// RefreshTeamList adds the items in m_teams order; it then saves the paths for the next time
    /// the form opens.
    /// </summary>
    void butOk_Click(object sender, EventArgs e)
      {
      for (int i = 0; i < lbTeams.Items.Count; i++)
        m_teams[i].Import = lbTeams.GetItemChecked(i);

      s_xmlFolderPath = txtXmlPath.Text;
      s_teamFolderPath = txtTeamPath.Text;
      s_athleteFolderPath = txtAthletePath.Text;
      }


    //
    // Helper Functions
    // 
    private void LoadTeamCSV()
      {
      var csv = new CsvFile();
      using (csv)
        {
        // The header row is read first to find out whether an ABBREVIATION column is present, so
        // that the column map built below matches the file.
        var headers = csv.GetColumnHeaders(txtTeamPath.Text, ',');
        m_bHasAbbr = headers.Contains("ABBREVIATION");

        // With an abbreviation column the map is 0 school, 1 abbreviation, 2 division, 3 coach, 4
        // foil, 5 epee, 6 saber; without it, each column after the school moves down by one.
        int iCol = 0;
        var cols = new Dictionary<int, string>();
        cols.Add(iCol++, "CLUB/SCHOOL");
        if (m_bHasAbbr)
          cols.Add(iCol++, "ABBREVIATION");
        cols.Add(iCol++, "DIV/DISTRICT");
        cols.Add(iCol++, "COACH");
        cols.Add(iCol++, "FOILPOINTS");
        cols.Add(iCol++, "EPEEPOINTS");
        cols.Add(iCol++, "SABERPOINTS");

        csv.Load(txtTeamPath.Text, OnReadTeamCsvLine, ',', cols);
        }

      // Sorting by school name happens here, before LoadAthleteCSV runs; athletes are matched to
      // teams by name, so the new order does not affect that matching.
      m_teams = m_teams.OrderBy(t => t.SchoolName).ToList();
      }

    /// <summary>
    /// Handles one team row and returns true for every row, including rows that are skipped.
    /// </summary>
    private bool OnReadTeamCsvLine(IList<string> fields, long lineNum)
      {
      int iCol = 0;
      string schoolName = fields[iCol++];
      string schoolAbbr = null;
      if (m_bHasAbbr)
        {
        schoolAbbr = fields[iCol++];
        }

      string divAbbr = fields[iCol++];
      string coach = fields[iCol++];
      bool bSkipTeam = false;

      // An empty division is accepted; a non-empty one must match a division abbreviation after it
      // is upper-cased, and otherwise an error is shown for that row and the team is skipped.
      if (!string.IsNullOrEmpty(divAbbr))
        {
        divAbbr = divAbbr.ToUpper();
        var division = (from d in m_divs
                        where (d != null) && (d.Abbreviation == divAbbr)
                        select d).FirstOrDefault();
        if (division == null)
          {
          UIUtil.ShowError(string.Format(UI.Properties.Strings.ImportTeamRostersForm_Invalid_division_district___0___for_team__1___skipping_team, divAbbr, schoolName), "ImportTeamRoster");
          bSkipTeam = true;
          }
        }

      if (!bSkipTeam)
        {
        // could be foilPoints, epeePoints, or saberPoints.
        int iDataOffset = 0;
        if (m_event.Weapon == Weapon.Foil)
          iDataOffset = iCol;
        else if (m_event.Weapon == Weapon.Epee)
          iDataOffset = iCol + 1;
        else
          iDataOffset = iCol + 2;

        // A team whose points are not an integer, or are negative, is dropped without any message.
        if (int.TryParse(fields[iDataOffset], out int seedPoints))
          {
          if (seedPoints >= 0)
            {
            var team = new ImportedSchoolTeam(schoolName, schoolAbbr, divAbbr, coach, seedPoints);
            m_teams.Add(team);
            }
          }
        }
      return true;
      }

    private void LoadAthleteCSV()
      {
      var cols = new Dictionary<int, string>();
      cols.Add(0, "CLUB/SCHOOL");
      cols.Add(1, "LASTNAME");
      cols.Add(2, "FIRSTNAME");

      // Cleared here so that messages from an earlier import are not shown again.
      m_athleteErrors.Clear();

      var csv = new CsvFile();
      using (csv)
        csv.Load(txtAthletePath.Text, OnReadAthleteCsvLine, ',', cols);

      if (m_athleteErrors.Any())
        UIUtil.ShowStringListForm(UI.Properties.Strings.ImportTeamRostersForm_Import_Errors, m_athleteErrors, true, false);
      }

    /// <summary>
    /// Matches the row to the first team whose school name is equal ignoring case; the names are
    /// passed through FixCase before the exact, case-sensitive duplicate check.
    /// </summary>
    private bool OnReadAthleteCsvLine(IList<string> fields, long lineNum)
      {
      string school = fields[0];
      string lname = fields[1];
      string fname = fields[2];

      // Find the team this athlete is on.
      var team = m_teams.FirstOrDefault(t => (string.Compare(t.SchoolName, school, StringComparison.OrdinalIgnoreCase) == 0));
      if (team == null)
        m_athleteErrors.Add(string.Format(UI.Properties.Strings.ImportTeamRostersForm_Can_t_find_matching_team___0___for__1___2___skipping, school, fname, lname));
      else
        {
        lname = ExternalPerson.FixCase(lname);
        fname = ExternalPerson.FixCase(fname);

        // The CSV file has no hand column, so every athlete from it gets false for the left-hand
        // flag that the XML loader takes from its hand attribute.
        if (team.Fencers.Any(f => ((f.LastName == lname) && (f.FirstName == fname))))
          m_athleteErrors.Add(string.Format(UI.Properties.Strings.ImportTeamRostersForm_Duplicate_fencer__0___1__on_team__2___skipping, fname, lname, school));
        else
          team.Fencers.Add(new ImportedSchoolFencer(lname, fname, false));
        }
      return true;
      }

    private void LoadTeamXML()
      {
      // The points attribute is chosen by weapon, and any weapon other than foil or epee uses
      // saberPoints; when the attribute is missing, the points default to 0.
      string pointsAttr;
      if (m_event.Weapon == Weapon.Foil)
        pointsAttr = "foilPoints";
      else if (m_event.Weapon == Weapon.Epee)
        pointsAttr = "epeePoints";
      else
        pointsAttr = "saberPoints";

      // The namespace is emptied for these reads and restored in the finally block, even when
      // loading the file throws.
      XmlUtil.FTNamespace = "";
      try
        {
      var doc = XDocument.Load(txtXmlPath.Text);

      var root = XmlUtil.GetElement(doc, "SchoolRosters");
      var teams = root.Elements("SchoolRoster");
      foreach (var xteam in teams)
        {
        string schoolName = XmlUtil.GetString(xteam, "name", true);
        string schoolAbbr = XmlUtil.GetOptionalString(xteam, "abbr", null, true);
        string divAbbr = XmlUtil.GetOptionalString(xteam, "divAbbr", null, true);
        string coach = XmlUtil.GetOptionalString(xteam, "coach", null, true);
        string gender = XmlUtil.GetString(xteam, "gender", true);
        int seedPoints = XmlUtil.GetOptionalInt(xteam, pointsAttr, 0, true);

        // Leaves out teams marked "F" in a men's event and teams marked "M" in a women's event;
        // every other combination is kept.
        if (!((m_event.GenderMix == GenderMix.Mens) && (gender == "F") ||
              (m_event.GenderMix == GenderMix.Womens) && (gender == "M")))
          {
          if (!string.IsNullOrEmpty(divAbbr))
            {
            divAbbr = divAbbr.ToUpper();
            var division = (from d in m_divs
                            where (d != null) && (d.Abbreviation == divAbbr)
                            select d).FirstOrDefault();
            if (division == null)
              {
              UIUtil.ShowError(string.Format(UI.Properties.Strings.ImportTeamRostersForm_Invalid_division_district___0___for_team__1___skipping_team, divAbbr, schoolName), "ImportTeamRoster");
              // Skipping the team here also skips all of that team's athletes.
              continue;
              }
            }

          var team = new ImportedSchoolTeam(schoolName, schoolAbbr, divAbbr, coach, seedPoints);
          m_teams.Add(team);

          var xfencers = xteam.Elements("Athlete");
          foreach (var xfencer in xfencers)
            {
            string fname = XmlUtil.GetString(xfencer, "firstName", true);
            string lname = XmlUtil.GetString(xfencer, "lastName", true);
            // The value is lower-cased, so "Left" and "L" both count as left-handed; any other
            // value, including the default "right", does not.
            string hand = XmlUtil.GetOptionalString(xfencer, "hand", "right", true).ToLower();

            lname = ExternalPerson.FixCase(lname);
            fname = ExternalPerson.FixCase(fname);

            if (team.Fencers.Any(f => f.LastName == lname && f.FirstName == fname))
              m_athleteErrors.Add(string.Format(UI.Properties.Strings.ImportTeamRostersForm_Duplicate_fencer__0___1__on_team__2___skipping, fname, lname, team.SchoolName));
            else
              team.Fencers.Add(new ImportedSchoolFencer(lname, fname, (hand == "left") || (hand == "l")));
            }
          }
        }

      // The sort stays inside the try block so that the finally block still restores the namespace
      // afterwards.
      m_teams = m_teams.OrderBy(t => t.SchoolName).ToList();
        }
      finally
        {
        XmlUtil.RestoreNamespace();
        }
      }

    /// <summary>
    /// Builds a test team numbered teamNum with random points, a random division and a random
    /// number of fencers; for example, the second fencer on team 3 is named "Fencer 3.2".
    /// </summary>
    private ImportedSchoolTeam CreateTestTeam(int teamNum)
      {
      int pts = RandomNumber.Next(25);
      int iDiv = RandomNumber.Next(m_divs.Count - 1) + 1;

      var team = new ImportedSchoolTeam("School " + teamNum.ToString(), "HS" + teamNum.ToString(), m_divs[iDiv].Abbreviation.ToUpper(), "School #" + teamNum.ToString() + " Coach", pts);
      int cFencers = RandomNumber.Next(16) + 1;
      for (int i = 0; i < cFencers; i++)
        {
        team.Fencers.Add(new ImportedSchoolFencer(string.Format("Fencer {0}.{1}", teamNum, i + 1), "Test", false));
        }
      return team;
      }
    }
  }
