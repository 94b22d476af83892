/*
 * Builds a tabular report of referee work across a tournament, in one of two layouts chosen by the
 * constructor flag. The constructor first walks the pool and elimination rounds of every event and
 * records one tuple per referee assignment. It then adds the columns for the chosen layout and
 * fills the rows from that list. In activity mode each assignment becomes a row. In usage mode
 * each referee of the tournament gets one row, with counts drawn from the same list. MemberNum
 * supplies the membership number under the tournament's authority.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// How the referees of a tournament were used. The usage report counts for each referee the
    /// pools and bouts refereed and assisted; the activity report lists every pool and bout each
    /// referee worked, with the event, date and round.
    /// </summary>
    internal class RefereeUsageReport : TabularReport
    {
        public RefereeUsageReport(Tournament t, bool bActivity)
            : base(bActivity ? Strings.RefereeUsageReport_RefereeActivityReport : Strings.RefereeUsageReport_RefereeUsageReport, null, t)
        {
            // (referee, event, round, pool or table, as main referee)
            List<(Referee, FencingEvent, Round, string, bool)> uses = new List<(Referee, FencingEvent, Round, string, bool)>();
            foreach (FencingEvent ev in t.Events)
            {
                foreach (Round r in ev.Rounds)
                {
                    // Rounds of any other kind add no uses.
                    if (r is PoolRound pr)
                    {
                        foreach (PoolData pool in pr.Pools)
                        {
                            string poolNum = string.Format(Strings.General_PoolNum, pool.PoolNum);
                            // Referee1 is recorded as the main referee and Referee2 as an assist;
                            // empty slots are skipped, so an unstaffed pool produces no uses.
                            if (pool.Referee1 != null)
                                uses.Add((pool.Referee1, ev, r, poolNum, true));
                            if (pool.Referee2 != null)
                                uses.Add((pool.Referee2, ev, r, poolNum, false));
                        }
                    }
                    else if (r is EliminationRound er)
                    {
                        // Flattens every tree's tables into their bouts, so each bout of the round
                        // is visited exactly once.
                        foreach (EliminationBout b in er.Trees.SelectMany(tr => tr.Tables).SelectMany(tt => tt.Bouts))
                        {
                            // The label is the table's long name without finals notation plus a
                            // 1-based bout number, e.g. BoutIndex 2 gives the table name followed
                            // by " - 3".
                            string boutName = TreeTableNameBuilder.BuildLongName(b.ParentTable, false) + " - " + (b.BoutIndex + 1);
                            if (b.Referee1 != null)
                                uses.Add((b.Referee1, ev, r, boutName, true));
                            // Referee2 to Referee4 all count as assists, and each non-null one
                            // adds its own use for the bout.
                            foreach (Referee assist in new[] { b.Referee2, b.Referee3, b.Referee4 }.Where(x => x != null))
                                uses.Add((assist, ev, r, boutName, false));
                        }
                    }
                }
            }

            AddStringColumn(Strings.RefereeUsageReport_Name);
            AddStringColumn(Strings.RefereeUsageReport_MemberNum);
            if (bActivity)
            {
                AddStringColumn(Strings.RefereeUsageReport_Event);
                AddStringColumn(Strings.RefereeUsageReport_EventDate);
                AddNumericColumn(Strings.RefereeUsageReport_RoundNum);
                AddStringColumn(Strings.RefereeUsageReport_PoolNum);
                AddStringColumn(Strings.RefereeUsageReport_AssistCount);
                // OrderBy is stable, so one referee's rows keep the collection order: event, then
                // round, then pool or bout.
                foreach (var u in uses.OrderBy(u => NameBuilder.BuildName(u.Item1, true)))
                {
                    // Main-referee rows leave the last cell empty and assist rows show the
                    // General_Assist text, so that column marks each row rather than counting.
                    AddRowData(NameBuilder.BuildName(u.Item1, true), MemberNum(u.Item1, t), EventNameBuilder.Build(u.Item2),
                        EventDateBuilder.BuildShortDate(u.Item2, false), u.Item3.RoundNum, u.Item4, u.Item5 ? "" : Strings.General_Assist);
                }
            }
            else
            {
                AddStringColumn(Strings.RefereeUsageReport_RefRating);
                AddStringColumn(Strings.RefereeUsageReport_Division);
                AddStringColumn(Strings.RefereeUsageReport_Country);
                AddNumericColumn(Strings.RefereeUsageReport_RefCount);
                AddNumericColumn(Strings.RefereeUsageReport_AssistCount);
                // The loop runs over the tournament's referees rather than the use list, so a
                // referee who worked nothing still gets a row with zero counts.
                foreach (Referee r in t.Referees.OrderBy(r => NameBuilder.BuildName(r, true)))
                {
                    // Only the ratings that are set are joined with spaces; a referee with none
                    // gets an empty cell.
                    string ratings = string.Join(" ", new[] { r.FoilRating, r.EpeeRating, r.SaberRating }.Where(x => x != null).Select(x => x.ToString()));
                    // Each count scans the whole use list by referee reference, e.g. main referee
                    // of one pool and assist in two bouts gives 1 and 2.
                    AddRowData(NameBuilder.BuildName(r, true), MemberNum(r, t), ratings, r.Division == null ? "" : r.Division.Abbreviation,
                        r.Country == null ? "" : r.Country.Abbreviation, uses.Count(u => u.Item1 == r && u.Item5), uses.Count(u => u.Item1 == r && !u.Item5));
                }
            }

            m_bSortable = true;
            m_bShowRowNumbers = true;
        }

        private static string MemberNum(Referee r, Tournament t)
        {
            // Without a membership under the tournament's authority the cell is empty.
            Membership m = r.Person.GetMembership(t.Authority);
            return m == null ? "" : m.MemberNum;
        }
    }
}
