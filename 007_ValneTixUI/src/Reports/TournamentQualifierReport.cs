/*
 * For every finished qualifier event, lists the competitors who earned a qualification or were
 * already prequalified, with club, place and what they qualified for. Events that are unfinished
 * or not qualifiers add no rows.
 */
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The qualifications earned in the finished qualifier events of a tournament: one row per
    /// competitor who qualified, with the event, place, clubs and what was earned.
    /// </summary>
    internal class TournamentQualifierReport : TabularReport
    {
        public TournamentQualifierReport(Tournament t)
            : base(Strings.TournamentQualifierReport_Tournament_Qualification_Summary, null, t)
        {
            AddStringColumn(Strings.General_Name);
            AddStringColumn(Strings.TournamentQualifierReport_Club_s_);
            AddStringColumn(Strings.General_Event);
            AddStringColumn(Strings.General_Place);
            AddStringColumn(Strings.TournamentQualifierReport_Qualified_For);
            AddStringColumn(Strings.TournamentQualifierReport_Earned_Points);

            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished && e.IsQualifier))
            {
                string eventName = EventNameBuilder.Build(ev);
                // Prequalified competitors are listed even when they did not earn a qualification
                // in this event.
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed).Where(r => r.EarnedQualification || r.Competitor.PreQualified))
                {
                    string clubs = AffiliationBuilder.Build(fr.Club1, fr.Club2, null, null, false);
                    // The points cell stays empty when the text with points equals the text
                    // without, so the same words are not shown twice.
                    string points = fr.GetQualificationString(true);
                    // The place is written as text, in a string column.
                    AddRowData(NameBuilder.BuildName(fr.Competitor, true), clubs, eventName, fr.FinalPlace.ToString(),
                        fr.GetQualificationString(false), points == fr.GetQualificationString(false) ? "" : points);
                }
            }

            m_bSortable = true;
            m_bShowRowNumbers = true;
        }
    }
}
