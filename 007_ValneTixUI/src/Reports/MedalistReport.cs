/*
 * Lists the medal winners of each finished event in the tournament's event order. It adds one row
 * per visible result placed first, second or third, with the medal named from the place.
 */
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The medallists of all finished events of a tournament: gold, silver and the bronzes.
    /// </summary>
    internal class MedalistReport : TabularReport
    {
        public MedalistReport(Tournament t)
            : base(Strings.MedalistReport_AllMedalists, null, t)
        {
            AddStringColumn(Strings.MedalistReport_Event);
            AddStringColumn(Strings.MedalistReport_Medal);
            AddStringColumn(Strings.MedalistReport_Name);
            AddStringColumn(Strings.MedalistReport_Clubs);
            AddStringColumn(Strings.MedalistReport_Division);
            AddStringColumn(Strings.MedalistReport_Country);

            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished))
            {
                string eventName = EventNameBuilder.Build(ev);
                // Every visible result in places 1 to 3 is listed, so an event with two third
                // places gives two bronze rows.
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide && r.FinalPlace.Value >= 1 && r.FinalPlace.Value <= 3))
                {
                    // Place 1 is gold and 2 is silver; the only other place let through, 3, is
                    // bronze.
                    string medal = fr.FinalPlace.Value == 1 ? Strings.MedalistReport_Gold
                        : fr.FinalPlace.Value == 2 ? Strings.MedalistReport_Silver : Strings.General_Bronze;
                    AddRowData(eventName, medal, NameBuilder.BuildName(fr.Competitor, true), AffiliationBuilder.Build(fr.Club1, fr.Club2, null, null, false),
                        fr.Division == null ? "" : fr.Division.Abbreviation, fr.Country == null ? "" : fr.Country.Abbreviation);
                }
            }
        }
    }
}
