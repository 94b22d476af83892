/*
 * Lists the absent competitors of each event that has not started and is scheduled within 15
 * minutes either side of now. Each row also shows the competitor's club, division and country. The
 * whole table is built in the constructor from one reading of DateTime.Now, so it reflects the
 * moment the report is created.
 */
using System;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    class AbsentCompetitorsAroundTimeReport : TabularReport
    {
        public AbsentCompetitorsAroundTimeReport(Tournament t) : base(Strings.AbsentCompetitorsAroundTimeReport_Absent_Competitors, null, t)
        {
            AddStringColumn(Strings.General_Event);
            AddStringColumn(Strings.General_Name);
            AddStringColumn(Strings.General_Club);
            AddStringColumn(Strings.General_Division);
            AddStringColumn(Strings.General_Country);

            var now = DateTime.Now;
            // Both bounds are exclusive, so an event set exactly 15 minutes ago or ahead is left
            // out.
            var past15 = now.Subtract(new TimeSpan(0, 15, 0));
            var next15 = now.Add(new TimeSpan(0, 15, 0));

            foreach (var ev in t.Events.Where(e => !e.IsStarted && e.DateAndTime > past15 && e.DateAndTime < next15).ToList())
            {
                var name = EventNameBuilder.Build(ev);
                // Within each event, rows are ordered by the same built name that fills the name
                // column.
                foreach (var c in ev.AbsentCompetitors.OrderBy(cc => NameBuilder.BuildName(cc, true)))
                {
                    // A missing club, division or country gives an empty cell.
                    object[] row = { name, NameBuilder.BuildName(c, true), c.Club1?.Name ?? "", c.Division?.Name ?? "", c.Country?.Abbreviation ?? "" };
                    AddRowData(row);
                }
            }
        }
    }
}
