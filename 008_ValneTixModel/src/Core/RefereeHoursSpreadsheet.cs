/*
 * Builds an Excel workbook of referee hours, one worksheet per calendar day. As a round visitor,
 * it walks pool and elimination rounds of started events and records, per day and referee, the
 * earliest start, the latest end and the events worked. Create collects all of this into m_usage
 * first, then writes the sheets. Registration and results rounds contribute nothing.
 */
using ValneTix.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core
{
    public class RefereeHoursSpreadsheet : XlsFile, IRoundVisitor
    {
        public RefereeHoursSpreadsheet()
        {
            this.Company = "Example Scoring, LLC";
            this.Subject = "Referee Daily Hours Report";
        }

        /// <summary>
        /// Visiting must finish before writing, because each sheet reads the fully merged m_usage.
        /// </summary>
        public void Create(Tournament t)
        {
            DateTime stopPoint = t.EndDate.Date.AddDays(1);
            for (DateTime startDate = t.StartDate.Date; startDate.Date < stopPoint.Date; startDate = startDate.Date.AddDays(1))
            {
                // Rounds in setup mode are skipped. Every visit merges into m_usage, where the
                // earliest start, the latest end and the distinct events win, so visiting a round
                // again adds nothing new.
                foreach (FencingEvent e in t.Events.Where(e => e.IsStarted))
                {
                    foreach (Round r in e.Rounds)
                    {
                        if (!r.IsSetupMode)
                            r.AcceptVisitor(this);
                    }
                }
            }

            // If no referee was recorded, no worksheet is created.
            if (m_usage.Any() == false)
            {
                return;
            }

            // m_usage is a SortedDictionary, so days come out in date order. dayNum counts only
            // dates with usage, so "Day 2" is the second such date, not necessarily the
            // tournament's second day.
            int dayNum = 1;
            foreach (DateTime date in m_usage.Keys)
            {
                this.CreateWorksheet("Day " + dayNum.ToString(), true);
                int len = this.CreateHeader();
                var refUsage = this.m_usage[date];
                // Row 1 holds the header, so referees start at row 2, ordered by last name and
                // then first name.
                List<Referee> refs = refUsage.Keys.OrderBy(r => r.Person.LastName).ThenBy(r => r.Person.FirstName).ToList();
                int row = 2;
                foreach (var r in refs)
                {
                    // Column 1 gets the last name plus any suffix. Column 2 gets the first name
                    // plus any middle name.
                    string tmp = r.Person.LastName;
                    if (!string.IsNullOrEmpty(r.Person.Suffix))
                        tmp += " " + r.Person.Suffix;
                    this.SetCellValue(1, row, tmp);
                    tmp = r.Person.FirstName;
                    if (!string.IsNullOrEmpty(r.Person.MiddleName))
                        tmp += " " + r.Person.MiddleName;
                    this.SetCellValue(2, row, tmp);
                    this.SetCellValue(3, row, r.Division == null ? "" : r.Division.Abbreviation);
                    this.SetCellValue(4, row, r.Country == null ? "" : r.Country.Abbreviation);
                    // The member number comes from the membership with the tournament's authority;
                    // a missing membership or number leaves the cell blank.
                    Membership ms = r.Person.GetMembership(t.Authority);
                    if (ms != null)
                        this.SetCellValue(5, row, ms.MemberNum ?? "");
                    else
                        this.SetCellValue(5, row, "");
                    this.SetCellValue(6, row, refUsage[r].StartTime == null ? "" : refUsage[r].StartTime.Value.ToShortTimeString());
                    this.SetCellValue(7, row, refUsage[r].EndTime == null ? "" : refUsage[r].EndTime.Value.ToShortTimeString());
                    this.SetCellValue(8, row, refUsage[r].Events);
                    row += 1;
                }

                // Columns are 1-based, so this resizes columns 1 through the header count.
                for (int i = 0; i < len; i++)
                    this.ResizeColumn(i + 1);

                dayNum += 1;
            }
        }

        /// <summary>
        /// Accumulates one referee's day: an earliest start, a latest end and a list of distinct
        /// events, kept in the order they were first added.
        /// </summary>
        private class RefUseData
        {
            public DateTime? StartTime { get; private set; }

            public DateTime? EndTime { get; private set; }

            public string Events
            {
                // Codes are joined with spaces in the order the events were first added.
                get { return string.Join(" ", m_events.Select(e => this.BuildEventCode(e)).ToList()); }
            }

            public void SetStartTime(DateTime? dt)
            {
                if (dt != null)
                {
                    // The first non-null time is always taken. After that, an earlier time
                    // replaces it only if its hour is above 6. So with 9:00 stored, 6:30 is
                    // ignored, but 7:15 replaces it.
                    if (StartTime == null || (dt < StartTime && dt.Value.Hour > 6))
                        StartTime = dt;
                }
            }

            public void SetEndTime(DateTime? dt)
            {
                if (dt != null)
                {
                    // The end only ever moves later, and null is ignored.
                    if (EndTime == null || dt > EndTime)
                        EndTime = dt;
                }
            }

            public void AddEvent(FencingEvent ev)
            {
                if (!m_events.Contains(ev))
                    m_events.Add(ev);
            }

            private string BuildEventCode(FencingEvent ev)
            {
                // Events under the USFA authority use the event's own code. All others get a code
                // built here.
                if (ev.Authority.Abbreviation == "USFA")
                    return ev.GetUsfaEventCode();

                StringBuilder str = new StringBuilder();
                string AYA = string.Empty;
                if (ev.AgeLimit != null)
                {
                    AYA = ev.AgeLimit.Abbreviation;
                    // The SR age prefix is dropped for individual events but kept for team events.
                    // A senior team men's foil becomes "SRTMF", while a senior individual women's
                    // epee becomes "WE".
                    if (ev.AgeLimit.Abbreviation == "SR" && ev.Type == EventType.Individual)
                        AYA = string.Empty;
                }

                if (AYA.Length > 0)
                    str.Append(AYA);
                if (ev.Wheelchair != WheelchairCategory.None)
                    str.Append("CHR");
                if (ev.Type == EventType.Team)
                    str.Append("T");
                if (ev.GenderMix == GenderMix.Mens)
                    str.Append("M");
                else if (ev.GenderMix == GenderMix.Womens)
                    str.Append("W");
                else
                    str.Append("X");
                // Six-weapon teams get "3W" in place of a weapon letter. A weapon outside the
                // three listed cases adds nothing.
                if (ev.TeamType == TeamType.SixWeapon)
                {
                    str.Append("3W");
                }
                else
                {
                    switch (ev.Weapon)
                    {
                        case Weapon.Foil:
                            str.Append("F");
                            break;
                        case Weapon.Epee:
                            str.Append("E");
                            break;
                        case Weapon.Saber:
                            str.Append("S");
                            break;
                    }
                }

                return str.ToString();
            }

            private List<FencingEvent> m_events = new List<FencingEvent>();
        }

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            foreach (PoolData pool in pr.Pools)
            {
                // A pool without a scheduled time uses the round's start.
                DateTime start = pool.ScheduledTime.HasValue ? pool.ScheduledTime.Value : pr.StartTime;
                if (pool.Referee1 != null)
                {
                    // The start is filed under the start's date and the end under the round's end
                    // date. When those dates differ, the referee gets two day entries, each
                    // holding only one of the times. The end is the round's end, not the pool's.
                    this.GetRefUseData(pool.Referee1, start.Date, pr.ParentEvent).SetStartTime(start);
                    this.GetRefUseData(pool.Referee1, pr.EndTime.Date, pr.ParentEvent).SetEndTime(pr.EndTime);
                }

                if (pool.Referee2 != null)
                {
                    this.GetRefUseData(pool.Referee2, start.Date, pr.ParentEvent).SetStartTime(start);
                    this.GetRefUseData(pool.Referee2, pr.EndTime.Date, pr.ParentEvent).SetEndTime(pr.EndTime);
                }
            }

            return null;
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            foreach (EliminationTree tree in er.Trees)
            {
                foreach (TreeTable tab in tree.Tables)
                {
                    foreach (EliminationBout bout in tab.Bouts)
                    {
                        // Only completed bouts count. The start falls back to the round start, and
                        // the end is recorded only when the bout has a finish time.
                        if (bout.Completed)
                        {
                            DateTime start = bout.StartTime.HasValue ? bout.StartTime.Value : er.StartTime;
                            foreach (Referee r in bout.AllReferees)
                            {
                                this.GetRefUseData(r, start.Date, er.ParentEvent).SetStartTime(start);
                                if (bout.FinishTime != null)
                                    this.GetRefUseData(r, bout.FinishTime.Value.Date, er.ParentEvent).SetEndTime(bout.FinishTime.Value);
                            }
                        }
                    }
                }
            }

            return null;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Creates the day and referee entries on first use, keyed by the date part only. It also
        /// registers the event on every call, so a start-only or end-only update still lists the
        /// event.
        /// </summary>
        private RefUseData GetRefUseData(Referee r, DateTime date, FencingEvent ev)
        {
            if (this.m_usage.ContainsKey(date.Date) == false)
                this.m_usage[date.Date] = new Dictionary<Referee, RefUseData>();
            var dict = this.m_usage[date.Date];
            if (dict.ContainsKey(r) == false)
                dict[r] = new RefUseData();
            RefUseData data = dict[r];
            data.AddEvent(ev);
            return data;
        }

        /// <summary>
        /// Writes the header into row 1 and returns the column count that Create uses for resizing.
        /// </summary>
        private int CreateHeader()
        {
            string[] cols = { "Last", "First", "Division", "Country", "Member#", "Start Time", "End Time", "Events" };
            for (int i = 0; i < cols.Length; i++)
                this.SetCellValue(i + 1, 1, cols[i]);

            return cols.Length;
        }

        /// <summary>
        /// Maps day to referee to accumulated data. Both visit methods fill it, and Create reads
        /// it.
        /// </summary>
        private SortedDictionary<DateTime, Dictionary<Referee, RefUseData>> m_usage = new SortedDictionary<DateTime, Dictionary<Referee, RefUseData>>();
    }
}
