/*
 * Builds a sortable table of competitors who are marked absent, or who checked in and were later
 * scratched. Each row shows the competitor's seed, pool, pool size, start time and strip from the
 * event's current round. Generate defines the columns, collects the matching competitors from the
 * checked-in list, and passes that list to the current round through the visitor interface. Only
 * the pool-round visit adds rows: registration, elimination and results rounds return null and add
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    class AbsentCompetitorReport : TabularReport, IRoundVisitor
    {
        /// <summary>
        /// Event whose checked-in competitors and current round feed Generate.
        /// </summary>
        private FencingEvent m_event;

        public AbsentCompetitorReport(FencingEvent ev) : base(Strings.AbsentCompetitorReport_Absent_and_Scratched_Competitors, null, ev)
        {
            m_event = ev;
            // Rows can be re-sorted by the user and start sorted on column 0, the name.
            m_bSortable = true;
            m_initialSortCol = 0;
        }

        /// <summary>
        /// Columns are added in the same order as the values in each row built by VisitPoolRound,
        /// so the two must change together.
        /// </summary>
        public void Generate()
        {
            AddStringColumn(Strings.General_Name);
            AddNumericColumn(Strings.General_Seed);
            AddStringColumn(Strings.General_Status);
            AddNumericColumn(Strings.General_Pool);
            AddNumericColumn(Strings.General_Size);
            AddStringColumn(Strings.General_Time);
            AddStringColumn(Strings.General_Strip);
            var comps = new List<Competitor>();
            foreach (var c in m_event.CheckedInCompetitors)
            {
                // Absent after the start qualifies whatever the earlier state was, while scratched
                // counts only if the competitor had been checked in.
                if (c.PostStartCheckInState == CheckInState.Absent ||
                    (c.CheckInState == CheckInState.CheckedIn && c.PostStartCheckInState == CheckInState.Scratched))
                    comps.Add(c);
            }
            // The list travels as the visitor's first argument, and VisitPoolRound casts args[0]
            // back to List<Competitor>.
            m_event.CurrentRound.AcceptVisitor(this, comps);
        }

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            var poolData = pr.GetPools();
            foreach (var c in (List<Competitor>) args[0])
            {
                // A competitor with no strip assignment in this round gets no row.
                var stripAssignment = pr.GetStripAssignment(c);
                if (stripAssignment != null)
                {
                    var name = NameBuilder.BuildName(c, true);
                    var seed = pr.GetSeed(c);
                    var status = c.PostStartCheckInState == CheckInState.Absent ? Strings.AbsentCompetitorReport_Absent : Strings.AbsentCompetitorReport_Scratched;
                    // The assignment tuple holds the strip in Item1, an optional start time in
                    // Item2 and the pool number in Item3.
                    var strip = stripAssignment.Item1;
                    var poolNum = stripAssignment.Item3;
                    var time = stripAssignment.Item2.HasValue ? stripAssignment.Item2.Value.ToShortTimeString() : "";
                    // Pool numbers are 1-based, so pool 3 reads index 2. A number outside the list
                    // gives null, and the size cell then shows 0.
                    var pd = poolData.ElementAtOrDefault(poolNum - 1);
                    // Pool size counts only the pool's active competitors, not everyone assigned
                    // to it.
                    object[] row = { name, seed.Value, status, poolNum, pd != null ? pd.ActiveCompetitors.Count() : 0, /*pool size*/ time, strip };
                    AddRowData(row);
                }
            }
            
            return null;
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            return null;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
    }
}
