/*
 * Lists each visible final result of the tournament's finished events that are marked as fenced
 * today or finished on today's date. It gives one row per result, in event order.
 */
using System;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The final results of the events of a tournament that were fenced today.
    /// </summary>
    internal class DailyResultsReport : TabularReport
    {
        public DailyResultsReport(Tournament t)
            : base(Strings.DailyResultsReport_Daily_Results_Report, null, t)
        {
            AddStringColumn(Strings.TournamentResultsReport_Event);
            AddNumericColumn(Strings.TournamentResultsReport_Place);
            AddStringColumn(Strings.TournamentResultsReport_Name);
            AddStringColumn(Strings.DailyResultsReport_Member_);
            AddStringColumn(Strings.TournamentResultsReport_Clubs);
            AddStringColumn(Strings.TournamentResultsReport_Division);
            AddStringColumn(Strings.TournamentResultsReport_Country);

            // Taken once, so every event is compared with the same date.
            DateTime today = DateTime.Today;
            // An event that finished today counts even if it is not marked as fenced today; an
            // event with no finish time needs the IsFencedToday flag.
            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished && (e.IsFencedToday || (e.FinishTime.HasValue && e.FinishTime.Value.Date == today))))
            {
                string eventName = EventNameBuilder.Build(ev);
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide))
                {
                    Individual ind = fr.Competitor as Individual;
                    string memberNum = ind != null && ind.Membership != null ? ind.Membership.MemberNum : "";
                    // The clubs cell joins the first and second club through AffiliationBuilder,
                    // with no division or country; a missing division or country gives an empty
                    // cell.
                    AddRowData(eventName, fr.FinalPlace.Value, NameBuilder.BuildName(fr.Competitor, true), memberNum,
                        AffiliationBuilder.Build(fr.Club1, fr.Club2, null, null, false),
                        fr.Division == null ? "" : fr.Division.Abbreviation, fr.Country == null ? "" : fr.Country.Abbreviation);
                }
            }
        }
    }
}
