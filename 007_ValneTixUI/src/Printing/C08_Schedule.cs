/*
 * Builds a printed daily schedule for the tournament by visiting every round of every event and
 * turning each registration round's preliminary schedule into rows. GenerateReportData collects
 * the entries that VisitRegRound returns through the round's AcceptVisitor call, while the other
 * visit methods return null and add nothing. Entries are grouped by calendar day and ordered by
 * start time within each day. Each entry becomes a four-column row holding the date, start, finish
 * and event text. PrintPageContent then draws the title, the column header and the rows that
 * GenerateReportData stored through AddRow.
 */
namespace ValneTix.UI.Printing {
    using ValneTix.Model.Core;
    using ValneTix.UI.Properties;
    using Graphics = System.Drawing.Graphics;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    internal class C08_Schedule : ORISTabularPrintDocument, IRoundVisitor {
        /// <summary>
        /// Passes the title, the report code "C08", the four column widths, the tournament and the
        /// optional revision time to the base document.
        /// </summary>
        public C08_Schedule(Tournament t, DateTime? revised = null)
            : base(Strings.C08_Schedule, "C08",
                  RSCBuilder.Build(), "1.0", t, null, revised, kColWidths) {
        }

        protected override void GenerateReportData() {
            ClearRows();

            List<ScheduleEntry> scheduleEntries = new List<ScheduleEntry>();

            foreach (FencingEvent e in m_tournament.Events) {
                foreach (Round r in e.Rounds) {
                    // The as-cast turns the null from pool, elimination and results visits into a
                    // skipped round, so only registration rounds contribute entries.
                    List<ScheduleEntry> es = r.AcceptVisitor(this) as List<ScheduleEntry>;
                    if (es != null) {
                        scheduleEntries.AddRange(es);
                    }
                }
            }

            // Each distinct calendar day, in ascending order, becomes one block of rows.
            foreach (DateTime day in scheduleEntries.Select(e => e.StartTime.Date).Distinct().OrderBy(e => e.Date).ToList()) {
                List<ScheduleEntry> dayEntries = scheduleEntries.Where(e => e.StartTime.Date == day.Date).ToList();
                bool firstRound = true;
                // Only the earliest entry of a day shows the date and sets LeadingGap, and later
                // entries leave the date column empty. For example, entries at 14:00 and 09:00 on
                // one day give the 09:00 row the date and the 14:00 row a blank.
                foreach (ScheduleEntry es in dayEntries.OrderBy(e => e.StartTime)) {
                    List<string> rowData = new List<string>();
                    ORISTableRowData tableRow = new ORISTableRowData();
                    if (firstRound) {
                        // The date is shown as abbreviated weekday, two-digit day and abbreviated
                        // month, upper-cased.
                        rowData.Add(es.StartTime.Date.ToString("ddd dd MMM").ToUpper());
                        tableRow.LeadingGap = true;
                        firstRound = false;
                    }
                    else {
                        rowData.Add("");
                    }
                    rowData.Add(es.StartTime.ToShortTimeString());
                    rowData.Add(es.EndTime.ToShortTimeString());
                    // The last column joins the event name and the phase text, giving for example
                    // "<event> - Table of 64".
                    rowData.Add(EventNameBuilder.Build(es.Event) + " - " + es.Description);

                    tableRow.ColumnData = rowData.ToArray();
                    AddRow(tableRow);
                }
            }
        }

        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum) {
            bounds = AdjustWidth(bounds, 600);

            // These four headers line up with the four strings in each row and the four widths in
            // kColWidths.
            string[] headerData = new string[] { Strings.General_Date, Strings.C08_StartTime, Strings.C08_EstimatedFinishTime, Strings.General_Event };

            float y = RenderTitle(gfx, bounds);
            y = DrawTableHeader(gfx, bounds.Left, y, bounds.Width, 2, headerData);
            // Leaves 4 units between the header and the first row, and the rows start 2 units in
            // from the left edge.
            y += 4;
            return DrawTableRows(gfx, bounds.Left + 2, y, bounds.Bottom);
        }
        /// <summary>
        /// One width for each column: date, start, finish and event.
        /// </summary>
        private static float[] kColWidths = { 100, 100, 150, 450 };

        /// <summary>
        /// Holds one scheduled phase of an event. StartTime decides both the day a row falls under
        /// and its place within that day.
        /// </summary>
        private class ScheduleEntry {
            public FencingEvent Event { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public string Description { get; set; }
        }

        public object VisitRegRound(RegRound rr, params object[] args) {
            FencingEvent e = rr.ParentEvent;
            string[] desc;
            // desc labels each schedule item by its position, using one sequence for team events
            // and another for individual events.
            if (e.IsTeam) {
                desc = new string[] { "T64", "T32", "T16", "T1-8", "T9-16", "Semifinals", "T5-8", "T9-12", "T13-16", "Gold", "Bronze", "Pl. 5-8", "Pl. 9-16" };
            }
            else {
                desc = new string[] { "Pool flight 1", "Pool flight 2", "Pool flight 3", "T512", "T256", "T128", "T64", "T32", "T16", "T8", "Semifinals", "Final" };
            }
            List<PrelimScheduleItem> schedItems = e.GetPrelimSchedule();
            List<ScheduleEntry> entries = new List<ScheduleEntry>();
            // Index into desc for the current schedule item.
            int i = 0;
            foreach (PrelimScheduleItem si in schedItems) {
                DateTime start;
                DateTime end;
                // An item is skipped unless both its start and end parse, but i still advances
                // below, so later items keep their labels.
                if (DateTime.TryParse(si.StartTime, out start) && DateTime.TryParse(si.EndTime, out end)) {
                    string descStr = "";
                    ODFPhase phase = ODFPhase.None;
                    // Some labels share an output. "T1-8" and "T8" both give Table of 8, and
                    // "Final" and "Gold" both give Gold Medal Match. All three pool flights become
                    // separate "Pools" entries.
                    switch (desc[i]) {
                        case "Pool flight 1":
                        case "Pool flight 2":
                        case "Pool flight 3":
                            phase = ODFPhase.Pools;
                            descStr = "Pools";
                            break;
                        case "T256":
                            phase = ODFPhase.Table256;
                            descStr = "Table of 256";
                            break;
                        case "T128":
                            phase = ODFPhase.Table128;
                            descStr = "Table of 128";
                            break;
                        case "T64":
                            phase = ODFPhase.Table64;
                            descStr = "Table of 64";
                            break;
                        case "T32":
                            phase = ODFPhase.Table32;
                            descStr = "Table of 32";
                            break;
                        case "T16":
                            phase = ODFPhase.Table16;
                            descStr = "Table of 16";
                            break;
                        case "T1-8":
                        case "T8":
                            phase = ODFPhase.Table8;
                            descStr = "Table of 8";
                            break;
                        case "Semifinals":
                            phase = ODFPhase.Semifinal;
                            descStr = "Semifinal";
                            break;
                        // Bronze and gold share the Final phase and differ only in their text.
                        case "Bronze":
                            descStr = "Bronze Medal Match";
                            phase = ODFPhase.Final;
                            break;
                        case "Final":
                        case "Gold":
                            descStr = "Gold Medal Match";
                            phase = ODFPhase.Final;
                            break;
                        case "Pl. 9-16":
                            descStr = "Classifications 9-16";
                            phase = ODFPhase.Table9to16;
                            break;
                        case "T9-16":
                            descStr = "Classifications 9-16";
                            phase = ODFPhase.Table9to16;
                            break;
                        case "T9-12":
                            descStr = "Classifications 9-12";
                            phase = ODFPhase.Table9to12;
                            break;
                        case "T13-16":
                            descStr = "Classifications 13-16";
                            phase = ODFPhase.Table13to16;
                            break;
                        case "Pl. 5-8":
                        case "T5-8":
                            phase = ODFPhase.Table5to8;
                            descStr = "Classifications 5-8";
                            break;
                    }

                    // Labels with no case above, such as "T512", keep None and never reach the
                    // report.
                    if (phase != ODFPhase.None) {
                        // Only the hour and minute of the parsed times are kept and placed on the
                        // event's date, with seconds set to zero. For example, a start parsed as
                        // 09:30:45 becomes 09:30:00 on the event's day.
                        ScheduleEntry se = new ScheduleEntry
                        {
                            Event = e,
                            Description = descStr,
                            StartTime = new DateTime(e.DateAndTime.Date.Year, e.DateAndTime.Date.Month, e.DateAndTime.Date.Day, start.Hour, start.Minute, 0),
                            EndTime = new DateTime(e.DateAndTime.Date.Year, e.DateAndTime.Date.Month, e.DateAndTime.Date.Day, end.Hour, end.Minute, 0)
                        };
                        entries.Add(se);
                    }
                }
                // Advancing for every item, whether parsed or not, keeps schedItems and desc
                // paired by position.
                i++;
            }


            // The list may be empty, and an empty list adds no rows.
            return entries;
        }

        /// <summary>
        /// Returning null keeps pool rounds out of the report, because their times already come
        /// from the registration round's schedule.
        /// </summary>
        public object VisitPoolRound(PoolRound pr, params object[] args) {
            return null;
        }

        /// <summary>
        /// Null here excludes elimination rounds in the same way.
        /// </summary>
        public object VisitEliminationRound(EliminationRound er, params object[] args) {
            return null;
        }

        /// <summary>
        /// Null here excludes results rounds in the same way.
        /// </summary>
        public object VisitResultsRound(ResultsRound rr, params object[] args) {
            return null;
        }
    }
}
