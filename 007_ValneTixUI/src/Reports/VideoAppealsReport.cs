/*
 * Builds a per-referee table of video-appeal statistics for one event. For each referee the event
 * used, a fresh RefAppealStats is passed as the visitor argument to every round. Only elimination
 * rounds add counts; the other visit methods return null without touching it. After all rounds are
 * visited, the counts become row cells, followed by two derived ratios.
 */
using System.Collections.Generic;
using System.Linq;
using ValneTix.UI.Properties;
using ValneTix.Model.Core;

namespace ValneTix.UI.Reports
{
  class VideoAppealsReport : TabularReport, IRoundVisitor
  {
    public VideoAppealsReport(FencingEvent ev)
      : base(string.Format(Strings.VideoAppealsReport_Title, EventNameBuilder.Build(ev)),
      null,
      ev)
    {
      m_bSortable = false;
      AddStringColumn(Strings.RefereeUsageReport_Name);
      AddStringColumn(Strings.RefereeUsageReport_Country);
      AddStringColumn(Strings.VideoAppealsReport_T64_T8_bouts);
      AddStringColumn(Strings.VideoAppealsReport_medal_bouts);
      AddStringColumn(Strings.VideoAppealsReport_video_appeals);
      AddStringColumn(Strings.VideoAppealsReport_Ref_and_video_ref_agree);
      AddStringColumn(Strings.VideoAppealsReport_Ref_and_video_ref_disagree);
      AddStringColumn(Strings.VideoAppealsReport_Requests_per_bout);
      AddStringColumn(Strings.VideoAppealsReport_percent_in_agreement);

      BuildReport(ev);
    }

    private void BuildReport(FencingEvent ev)
    {
      foreach (Referee referee in ev.GetUsedReferees().OrderBy(r => NameBuilder.BuildName(r, true)).ToList())
      {
        // name, countries, num non-medal bouts, num medal bouts, num video appeals, num ref/vid ref agreements, num disagreements
        List<string> data = new List<string>();
        data.Add(NameBuilder.BuildName(referee, true));

        string countries = AffiliationBuilder.BuildRefereeCountries(referee, false);
        data.Add(countries);

        // One stats object per referee accumulates counts across all rounds, so it is created
        // before the round loop.
        RefAppealStats stats = new RefAppealStats(referee);

        foreach (Round r in ev.Rounds)
        {
          // The stats object arrives as args[0] in VisitEliminationRound.
          r.AcceptVisitor(this, stats);
        }

        data.Add(stats.NumNonMedalBouts.ToString());
        data.Add(stats.NumMedalBouts.ToString());
        data.Add(stats.NumAppeals.ToString());
        data.Add(stats.NumAgreements.ToString());
        data.Add(stats.NumDisagreements.ToString());

        // Medal and non-medal bouts together form the divisor for requests per bout.
        int numBouts = stats.NumNonMedalBouts + stats.NumMedalBouts;
        // For example, 3 appeals over 4 bouts gives 0.75, shown as "0.75". A referee with zero
        // counted bouts gets 0 instead of a division by zero.
        float requestsPer = (numBouts > 0 ? (float)stats.NumAppeals / (float)numBouts : 0f);
        data.Add(requestsPer.ToString("0.00"));

        // For example, 3 agreements out of 4 appeals gives 75.00%. With no appeals the value is
        // 0.00%.
        float percentInAgreement = (stats.NumAppeals > 0 ? 100 * (float)stats.NumAgreements / (float)stats.NumAppeals : 0f);
        data.Add(string.Format("{0:0.00}%", percentInAgreement));

        AddRowData(data.ToArray<object>());
      }
    }


    public object VisitRegRound(RegRound rr, params object[] args)
    { return null; }

    public object VisitPoolRound(PoolRound pr, params object[] args)
    { return null; }

    public object VisitEliminationRound(EliminationRound er, params object[] args)
    {
      // args[0] must be the RefAppealStats passed by BuildReport, or the cast throws.
      RefAppealStats refStats = (RefAppealStats)args[0];

      foreach (EliminationTree tree in er.Trees)
      {
        foreach (TreeTable table in tree.Tables)
        {
          foreach (EliminationBout bout in table.Bouts)
          {
            // Only bouts where this referee is Referee1 and a Referee2 is assigned are counted.
            // Bouts without a Referee2 add nothing, not even to the bout counts.
            if (bout.Referee1 == refStats.Referee && bout.Referee2 != null)
            {
              // Tables smaller than 8 in a tree that runs to first place count as medal bouts. For
              // example, tables of 4 and 2 there are medal bouts, while a table of 8 is not.
              if (table.TableSize < 8 && tree.IsDeTo1)
                refStats.NumMedalBouts++;
              else
                refStats.NumNonMedalBouts++;
              
              // A null appeal list counts the bout but adds no appeals.
              if (bout.VideoAppeals != null)
              {
                foreach (VideoAppeal appeal in bout.VideoAppeals)
                {
                  refStats.NumAppeals++;

                  // An appeal with differing opinions whose video opinion is NoEntry counts as an
                  // appeal but neither as an agreement nor a disagreement, so the two may not add
                  // up to the appeal total.
                  if (appeal.RefOpinion == appeal.VidOpinion)
                    refStats.NumAgreements++;
                  else if (appeal.VidOpinion != VideoOpinion.NoEntry)
                    refStats.NumDisagreements++;
                }
              }
            }
          }
        }
      }

      return null;
    }

    public object VisitResultsRound(ResultsRound rr, params object[] args)
    { return null; }


    // container class with info on an individual referee
    private class RefAppealStats
    {
      /// <summary>
      /// All counters start at zero. Referee selects which bouts VisitEliminationRound counts.
      /// </summary>
      public RefAppealStats(Referee r)
      { Referee = r; }

      public Referee Referee { get; private set; }
      public int NumNonMedalBouts { get; set; }
      public int NumMedalBouts { get; set; }
      public int NumAppeals { get; set; }
      public int NumAgreements { get; set; }
      public int NumDisagreements { get; set; }
    }
  }
}
