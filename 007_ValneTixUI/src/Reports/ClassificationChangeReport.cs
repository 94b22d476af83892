/*
 * Builds a sortable, row-numbered table of rating changes from the final results of each finished
 * individual event, in the order the tournament lists its events.
 */
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Lists, for the finished individual events of a tournament, each fencer whose classification
    /// changed with the event: the rating held before and the rating earned.
    /// </summary>
    internal class ClassificationChangeReport : TabularReport
    {
        public ClassificationChangeReport(Tournament t)
            : base(Strings.ClassificationChangeReport_Rating_Change_Report, null, t)
        {
            AddStringColumn(Strings.ClassificationChangeReport_Name_of_Fencer);
            AddStringColumn(Strings.GridColumnHeader_MemberNum);
            AddStringColumn(Strings.General_Event);
            AddStringColumn(Strings.General_Place);
            AddStringColumn(Strings.GridColumnHeader_Rating);
            AddStringColumn(Strings.GridColumnHeader_Earned);

            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished && !e.IsTeam))
            {
                string eventName = EventNameBuilder.Build(ev);
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed))
                {
                    // Ratings are compared as text; a missing rating becomes an empty string.
                    string oldRating = fr.OldRating == null ? "" : fr.OldRating.ToString();
                    string newRating = fr.NewRating == null ? "" : fr.NewRating.ToString();
                    // A result is listed only when a new rating exists and its text differs from
                    // the old one. A fencer with no former rating who earns one is listed with an
                    // empty Rating cell. A fencer who keeps the same rating is left out.
                    if (fr.NewRating == null || newRating == oldRating)
                        continue;

                    Individual ind = fr.Competitor as Individual;
                    // Only an individual with a membership has a number; other competitors get an
                    // empty cell.
                    string memberNum = ind != null && ind.Membership != null ? ind.Membership.MemberNum : "";
                    AddRowData(NameBuilder.BuildName(fr.Competitor, true), memberNum, eventName, fr.FinalPlace.ToString(), oldRating, newRating);
                }
            }

            m_bSortable = true;
            m_bShowRowNumbers = true;
        }
    }
}
