/*
 * Builds a sortable, row-numbered table of every distinct person on the non-scratched teams of a
 * team event, with rows ordered by last name. The constructor first fixes the columns. A division
 * column is added only when the authority data reports divisions, and a rank column only when the
 * event seeds from another event. It then fills the rows under the same conditions, so each cell
 * lines up with its column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;

namespace ValneTix.UI.Reports
{
  class TeamMemberReport : TabularReport
  {
    public TeamMemberReport(TeamEvent ev) :
        base(Strings.TeamMemberReport_Team_Fencers,
             "FE_FIE_0018", ev)
    {
      m_bSortable = true;
      m_bShowRowNumbers = true;
      m_initialSortCol = 0;

      IAuthorityData authData = AuthDataFactory.GetAuthData(ev.Authority);

      AddStringColumn(Strings.TeamMemberReport_Country);
      AddStringColumn(Strings.TeamMemberReport_Name);

      if (authData.HasDivisions)
        AddStringColumn(Strings.TeamMemberReport_Division);

      AddStringColumn(Strings.TeamMemberReport_Birthdate);

      IEnumerable<FinalResult> frs = null;
      IEnumerable<FinalResult> frs2 = null;

      // When a seeding event exists, its mixed-gender final results feed the rank column, together
      // with those of a second seeding event if one is set. Otherwise frs stays null, which later
      // suppresses the rank cell.
      if (ev.SeedStrategy.SeedFromEvent != null)
      {
        frs = ev.SeedStrategy.SeedFromEvent.GetFinalResults(GenderMix.Mixed);

        FencingEvent ev2 = ev.SeedStrategy.SeedFromEvent2;
        if (ev2 != null)
          frs2 = ev2.GetFinalResults(GenderMix.Mixed);

        AddStringColumn(Strings.General_Rank);
      }

      List<Person> members = new List<Person>();

      foreach (Team t in ev.AllTeams)
      {
        // Scratched teams are skipped entirely, so their members appear only if they also belong
        // to another team.
        if(t.CheckInState != CheckInState.Scratched)
        {
          foreach (Person p in t.GetAllPeople(true))
          {
            // A person on several teams is listed once.
            if (!members.Contains(p))
              members.Add(p);
          }
        }
      }

      foreach (Person p in members.OrderBy(f => f.LastName).ToList())
      {
        List<object> data = new List<object>();
        data.Add(p.Country == null ? "" : p.Country.Abbreviation);
        data.Add(NameBuilder.MakeLongName(p));

        if (authData.HasDivisions)
          data.Add(p.Division == null ? "" : p.Division.Abbreviation);

        data.Add(p.BirthDate == null ? "" : p.BirthDate.Value.ToShortDateString());

        // This uses the same condition that added the rank column, so the cell count matches the
        // column count.
        if (frs != null)
        {
          // frs2 may be null here when there is no second seeding event.
          float ranking = OtherEventResultTeamFormula.GetFencerRank(p, frs, frs2);
          data.Add(ranking.ToString());
        }

        AddRowData(data.ToArray());
      }
    }
  }
}
