/*
 * Lists competitors in a tournament's individual events who left a round through medical
 * withdrawal, failure to appear or black-card exclusion. Each such competitor gets one row per
 * round and reason. Team events are skipped. Each row is built by AddRow from the competitor's
 * first event fencer. AddRow uses the event's authority for the member number and the country
 * recorded for that event.
 */
using System;
using System.Linq;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;

namespace ValneTix.UI.Reports
{
  class WDXCompetitorReport : TabularReport
  {
    public WDXCompetitorReport(Tournament t) :
        base(Strings.WDXCompetitorReport_Withdrawn___No_Show___Abandonded_Competitor_List,
        null, t)
    {
      AddStringColumn(Strings.TournamentCompetitorReport_Name);
      AddStringColumn(Strings.TournamentCompetitorReport_MemberNum);
      AddStringColumn(Strings.TournamentCompetitorReport_Country);
      AddStringColumn(Strings.WDXCompetitorReport_Event);
      AddStringColumn(Strings.WDXCompetitorReport_Round);
      AddStringColumn(Strings.WDXCompetitorReport_Reason);

      foreach (FencingEvent ev in t.Events)
      {
        string eventName = EventNameBuilder.Build(ev);

        // Only individual events are scanned, where the first event fencer stands for the
        // competitor.
        if (ev.Type == EventType.Individual)
        {
          foreach (Round round in ev.Rounds)
          {
            foreach (Competitor comp in round.MedicalWithdrawals)
              AddRow(comp.EventFencers.First(), ev.Authority, Strings.WDXCompetitorReport_Medical_withdrawal__Abandon_, eventName, round);
            foreach (Competitor comp in round.NoShowScratches)
              AddRow(comp.EventFencers.First(), ev.Authority, Strings.WDXCompetitorReport_Failed_to_appear__Forfeit_, eventName, round);
            foreach (Competitor comp in round.BlackCardExclusions)
              AddRow(comp.EventFencers.First(), ev.Authority, Strings.WDXCompetitorReport_Black_Card__Excluded_, eventName, round);
          }
        }
      }

      // Rows are added in event, round and reason order; the table then sorts initially on the
      // first column, the name.
      m_bSortable = true;
      m_initialSortCol = 0;
      m_bShowRowNumbers = true;
    }

    private void AddRow(EventFencer ef, Authority auth, string reason, string eventName, Round r)
    {
      string name = NameBuilder.MakeLongName(ef.Fencer);

      // The membership is looked up under the event's authority, and a missing one leaves the cell
      // empty.
      Membership m = ef.Fencer.GetMembership(auth);
      string memberNum = (m == null ? "" : m.MemberNum);

      // The country shown is the one recorded for this event, not taken from the person directly.
      string country = (ef.CountryInEvent == null ? "" : ef.CountryInEvent.Abbreviation);

      string rname = RoundNameBuilder.Build(r);

      AddRowData(new object[] { name, memberNum, country, eventName, rname, reason });
    }
  }
}
