/*
 * Writes one row per visible final result of each finished event, with the event name first, so
 * the whole tournament's results form a single sortable table. Results marked Hide are left out,
 * and unfinished events add nothing.
 */
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The final results of every finished event of a tournament, event by event in place order.
    /// </summary>
    internal class TournamentResultsReport : TabularReport
    {
        public TournamentResultsReport(Tournament t)
            : base(Strings.TournamentResultsReport_Title, null, t)
        {
            AddStringColumn(Strings.TournamentResultsReport_Event);
            // The place is a numeric column, so sorting on it orders by number, not by text.
            AddNumericColumn(Strings.TournamentResultsReport_Place);
            AddStringColumn(Strings.TournamentResultsReport_Name);
            AddStringColumn(Strings.TournamentResultsReport_MemberNum);
            AddStringColumn(Strings.TournamentResultsReport_Born);
            AddStringColumn(Strings.TournamentResultsReport_Clubs);
            AddStringColumn(Strings.TournamentResultsReport_Division);
            AddStringColumn(Strings.TournamentResultsReport_Country);

            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished))
            {
                string eventName = EventNameBuilder.Build(ev);
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide))
                {
                    // Team results have no membership or birth year, so those cells stay empty.
                    Individual ind = fr.Competitor as Individual;
                    string memberNum = ind != null && ind.Membership != null ? ind.Membership.MemberNum : "";
                    // A birth year of zero or less is treated as unknown and left blank.
                    string born = ind != null && ind.Fencer.BirthYear > 0 ? ind.Fencer.BirthYear.ToString() : "";
                    AddRowData(eventName, fr.FinalPlace.Value, NameBuilder.BuildName(fr.Competitor, true), memberNum, born,
                        AffiliationBuilder.Build(fr.Club1, fr.Club2, null, null, false),
                        fr.Division == null ? "" : fr.Division.Abbreviation, fr.Country == null ? "" : fr.Country.Abbreviation);
                }
            }

            m_bSortable = true;
        }
    }
}
