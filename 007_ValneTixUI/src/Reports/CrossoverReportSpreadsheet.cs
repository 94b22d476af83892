/*
 * Builds a worksheet of event crossover counts, with a title at (1,1), each event's code as a
 * header along both axes, and the number of people shared by each pair of events where the two
 * headers meet. Each event's entries are gathered once, before any cell is written.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Spreadsheet of event attendance crossover: for every pair of events of a tournament the
    /// number of people entered in both, with each event's own entry count on the diagonal.
    /// </summary>
    internal class CrossoverReportSpreadsheet : XlsFile
    {
        public void Create(Tournament t)
        {
            CreateWorksheet("Crossover", true);
            string titleStyle = CreateStyle(true, false, false, false, false, false, false);
            string headerStyle = CreateStyle(true, true, false, true, false, false, false);

            SetCellValue(1, 1, Strings.CrossoverReportSpreadsheet_Event_Attendance_Crossover_Report + " - " + t.Name);
            SetCellStyle(1, 1, titleStyle);

            List<FencingEvent> events = t.Events.ToList();
            // A set per event, so a person who appears through several competitors of one event
            // counts once there.
            List<HashSet<Person>> entries = events.Select(e => new HashSet<Person>(e.AllCompetitors.SelectMany(c => c.EventFencers).Select(ef => ef.Fencer))).ToList();

            for (int i = 0; i < events.Count; i++)
            {
                string code = EventNameBuilder.BuildEventCode(events[i], true);
                SetCellValue(i + 2, 3, code);
                SetCellStyle(i + 2, 3, headerStyle);
                SetCellValue(1, i + 4, code);
                SetCellStyle(1, i + 4, headerStyle);
                // The counts are symmetric, and the diagonal is the event's own size: entries
                // {p1,p2} and {p2,p3} give 2 and 1.
                for (int j = 0; j < events.Count; j++)
                    SetCellValue(j + 2, i + 4, entries[i].Intersect(entries[j]).Count());
            }

            for (int c = 1; c <= events.Count + 1; c++)
                ResizeColumn(c);
        }
    }
}
