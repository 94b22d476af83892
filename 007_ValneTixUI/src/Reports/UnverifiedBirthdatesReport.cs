/*
 * Lists fencers with unverified birthdates across every event of a tournament, each person once.
 * Each row holds the name, the membership number under the tournament's authority and the birth
 * year. The constructor collects the fencers into m_fencers before calling BuildReport, which only
 * turns that list into rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;

namespace ValneTix.UI.Reports
{
  class UnverifiedBirthdatesReport : TabularReport
  {
    public UnverifiedBirthdatesReport(Tournament t) :
        base(Strings.UnverifiedBirthdatesReport_Fencers_with_Unverified_Birthdates,
             null, t)
    {
      foreach (FencingEvent ev in t.Events)
      {
        // Started events look only at checked-in competitors, while events not yet started also
        // include absent ones.
        foreach (Competitor comp in ev.IsStarted ? ev.CheckedInCompetitors : ev.AbsentAndCheckedInCompetitors)
        {
          foreach (EventFencer ef in comp.EventFencers)
          {
            if (!ef.Fencer.BirthdateVerified && !m_fencers.Contains(ef.Fencer))
              m_fencers.Add(ef.Fencer);
          }
        }
      }

      m_bSortable = true;
      m_initialSortCol = 0;
      m_bShowRowNumbers = true;

      BuildReport(t.Authority);
    }


    private void BuildReport(Authority auth)
    {
      AddStringColumn(Strings.TournamentCompetitorReport_Name);
      AddStringColumn(Strings.TournamentCompetitorReport_MemberNum);
      AddStringColumn(Strings.UnverifiedBirthdatesReport_Birth_Year);

      foreach (Person p in m_fencers)
      {
        string name = NameBuilder.MakeLongName(p);

        Membership m = p.GetMembership(auth);
        string memberNum = (m == null ? "" : m.MemberNum);

        // A birth year of 0 is shown as the localized unknown text rather than as "0".
        AddRowData(new object[] { name, memberNum, (p.BirthYear == 0 ? Strings.General_Unknown : p.BirthYear.ToString()) });
      }
    }


    /// <summary>
    /// Filled by the constructor without duplicates and read by BuildReport.
    /// </summary>
    private List<Person> m_fencers = new List<Person>();
  }
}
