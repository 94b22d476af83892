/*
 * Builds schedule messages that list a tournament's daily sessions and its competition units.
 * Create writes one Session element per calendar day, then walks every round of each day's events
 * in time order through the IRoundVisitor methods. The CreateUpdate methods write smaller update
 * messages for one event, one pool or one elimination bout. Every Unit element goes through
 * WriteUnitData, which chooses the status, shifts times by the configured timezone offset and
 * writes the start list. Each public method brackets its output as BeginMessage, BeginCompetition,
 * units, EndCompetition, EndMessage. ElimBoutChangeTracker gathers change flags per elimination
 * bout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public class DT_SCHEDULE : ODFMessage, IRoundVisitor
    {
        public DT_SCHEDULE(IUnitOfWork uow, Tournament t)
            : base(uow, t)
        {
        }

        /// <summary>
        /// Writes the full schedule. All sessions are written before any unit, so every Session
        /// element comes ahead of the Unit elements that refer to it by code.
        /// </summary>
        public void Create()
        {
            // The message-level code is built with no event, phase None and zero numbers, unlike
            // the per-unit codes built in WriteUnitData.
            var rsc = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_SCHEDULE, rsc, null, "");
            BeginCompetition();

            // The day count includes both ends, so an event running from one day to the next gives
            // 2. If EndDate falls before StartDate, the count is zero or less and no sessions are
            // written.
            int numDays = (Tournament.EndDate.Date - Tournament.StartDate.Date).Days + 1;
            for (int i = 1; i <= numDays; i++)
            {
                var date = Tournament.StartDate.Date.AddDays(i - 1);

                // Takes the earliest event on this day. Its time of day becomes the session start.
                FencingEvent firstEvent = Tournament.Events.Where(e => e.DateAndTime.Date == date).
                    OrderBy(e => e.DateAndTime).ToList().FirstOrDefault();

                // If no event falls on this day, the session defaults to 09:00. Otherwise it keeps
                // the first event's hour and minute and drops the seconds.
                DateTime sessionStartTime = new DateTime(date.Year, date.Month, date.Day, 9, 0, 0);
                if (firstEvent != null)
                    sessionStartTime = new DateTime(date.Year, date.Month, date.Day, firstEvent.DateAndTime.Hour, firstEvent.DateAndTime.Minute, 0);

                m_writer.WriteStartElement("Session");
                // Session codes are numbered by day index, giving FEN01, FEN02 and so on.
                // DateToSessionCode derives the same code for each unit, so units link to the
                // session for their day.
                m_writer.WriteAttributeString("SessionCode", $"FEN{i:00}");

                // Local time is turned into output time by subtracting TZOffsetMins. With an
                // offset of 120, a 09:00 start is written as 07:00. The "s" format gives a
                // sortable date and time with no offset suffix.
                m_writer.WriteAttributeString("StartDate", sessionStartTime.Subtract(
                    new TimeSpan(0, 0, Tournament.ODFSettings.TZOffsetMins, 0)).ToString("s"));

                // Every session ends at 21:00 on its own day, whatever events run that day.
                var sessionEndTime = new DateTime(sessionStartTime.Year, sessionStartTime.Month, sessionStartTime.Day, 21, 0, 0);
                m_writer.WriteAttributeString("EndDate", sessionEndTime.Subtract(
                    new TimeSpan(0, 0, Tournament.ODFSettings.TZOffsetMins, 0)).ToString("s"));
                m_writer.WriteAttributeString("Venue", Tournament.ODFSettings.VenueCode);
                m_writer.WriteAttributeString("VenueName", Tournament.ODFSettings.VenueName.ClampLength(25));

                m_writer.WriteStartElement("SessionName");
                m_writer.WriteAttributeString("Language", "ENG");
                m_writer.WriteAttributeString("Value", $"Fencing Session {i:00}");
                m_writer.WriteEndElement();

                m_writer.WriteEndElement();  //  <Session>
            }

            // This second pass runs after all sessions are written. For each day it visits the
            // rounds of that day's events in start-time order.
            for (int i = 1; i <= numDays; i++)
            {
                var date = Tournament.StartDate.Date.AddDays(i - 1);

                foreach (var t in Tournament.Events.Where(e => e.DateAndTime.Date == date).OrderBy(e => e.DateAndTime).ToList())
                {
                    foreach (var r in t.Rounds)
                    {
                        // The flags true and false are what the Visit methods read as args[0] and
                        // args[1]. They turn on the preliminary schedule from registration rounds
                        // and leave out bye placeholder units.
                        r.AcceptVisitor(this, true, false);
                    }
                }
            }

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes an update message stamped with the event's date and time for all of its rounds.
        /// Both flags are true, so pool rounds add two bye pools and elimination rounds add
        /// placeholder bye units.
        /// </summary>
        public void CreateUpdate(FencingEvent ev)
        {
            var rsc = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_SCHEDULE_UPDATE, rsc, ev.DateAndTime, "");
            BeginCompetition();

            foreach (var r in ev.Rounds)
            {
                r.AcceptVisitor(this, true, true);
            }

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes one Unit per pool bout, numbered from 1 in GetOrderedBouts order. Each bout uses
        /// the pool number as sequence and its bout number as the fourth code part, lasts 5
        /// minutes, shares the pool's start time and hides its start date.
        /// </summary>
        public void CreateUpdateWithBouts(PoolData pool, bool bNew)
        {
            FencingEvent parent = pool.ParentRound.ParentEvent;

            var rsc = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_SCHEDULE_UPDATE, rsc, pool.ParentRound.ParentEvent.DateAndTime, "");
            BeginCompetition();

            DateTime? poolStartTime = GetStartTimeLogical(pool.ScheduledTime, parent.DateAndTime.Date);
            int boutNum = 1;
            foreach (var bout in pool.GetOrderedBouts())
            {
                var poolBout = bout.Item1;
                var comps = new[] { poolBout.Competitor1, poolBout.Competitor2 };
                WriteUnitData(parent, ODFPhase.Pools, pool.PoolNum, boutNum, poolBout.Completed, false, false, poolStartTime,
                    5, pool.StripNum, bNew, null, "Pool " + pool.PoolNum + " Bout " + boutNum, comps, forcedStatus: null, bHideStart: true);
                boutNum++;
            }

            // Only once every score is in, and only for an existing pool, is the pool-level unit
            // added as well. It has bout number 0, is marked FINISHED and lists the pool's active
            // competitors.
            if (pool.HasAllScores && !bNew)
            {
                WriteUnitData(parent, ODFPhase.Pools, pool.PoolNum, 0, true, false, false, poolStartTime,
                    5, pool.StripNum, false, null, "Pool " + pool.PoolNum, pool.ActiveCompetitors, null, bHideStart: true);
            }

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes only the pool-level unit, marked FINISHED. No competitors are passed, so the unit
        /// has no StartList.
        /// </summary>
        public void CreateUpdatePoolOnly(PoolData pool)
        {
            FencingEvent parent = pool.ParentRound.ParentEvent;

            var rsc = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_SCHEDULE_UPDATE, rsc, pool.ParentRound.ParentEvent.DateAndTime, "");
            BeginCompetition();

            DateTime? poolStartTime = GetStartTimeLogical(pool.ScheduledTime, parent.DateAndTime.Date);
            WriteUnitData(parent, ODFPhase.Pools, pool.PoolNum, 0, true, false, false, poolStartTime,
                    5, pool.StripNum, false, null, "Pool " + pool.PoolNum, null, null, bHideStart: true);

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes an update for one elimination bout. The forcedStatus argument, when not empty,
        /// replaces the status WriteUnitData derives.
        /// </summary>
        public void CreateUpdate(EliminationBout bout, bool bNew, string forcedStatus = null)
        {
            FencingEvent parent = bout.ParentRound.ParentEvent;

            var rsc = RSCBuilder.Build(null, ODFPhase.None, 0, 0);
            BeginMessage(ODFDocumentType.DT_SCHEDULE_UPDATE, rsc, parent.DateAndTime, "");
            BeginCompetition();

            string medalCode = null;
            // A table of 4 holds the semifinals and gets medal code "3". A table of 2 gets "1".
            // Any other size writes no Medal attribute.
            if (bout.ParentTable.TableSize == 4)
                medalCode = "3";
            if (bout.ParentTable.TableSize == 2)
                medalCode = "1";

            DateTime? startTime = GetStartTimeLogical(bout.StartTime, parent.DateAndTime.Date);
            var competitors = new List<Competitor> { bout.Competitor1, bout.Competitor2 };
            // A bout counts as running once it has any bout action, and as a bye if either side is
            // a bye. Each bout is given 15 minutes.
            WriteUnitData(parent, GetElimPhase(bout), GetElimBoutSequenceNum(bout), 0,
                bout.Completed, bout.BoutActions.Any(), bout.BottomBye || bout.TopBye, startTime, 15, bout.StripNum, bNew,
                medalCode, GetElimBoutName(bout), competitors, forcedStatus);

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes one Unit element. The status is chosen in this order, with the last match
        /// winning: SCHEDULED, then RUNNING, then FINISHED, then UNSCHEDULED for a bye, then
        /// forcedStatus. So a finished bye is written as UNSCHEDULED.
        /// </summary>
        private void WriteUnitData(FencingEvent ev, ODFPhase phase, int seqNum, int poolBoutNum, bool bFinished, bool bRunning,
            bool bBye, DateTime? startTime, int minutes, string stripNum, bool bNew, string medal, string unitName,
            IEnumerable<Competitor> comps, string forcedStatus = null, bool bHideStart = false)
        {

            string status = "SCHEDULED";
            if (bRunning)
                status = "RUNNING";
            if (bFinished)
                status = "FINISHED";
            if (bBye)
            {
                status = "UNSCHEDULED";
                // A bye with no start time is given the current local time, so its date attributes
                // are still written.
                if (!startTime.HasValue)
                    startTime = DateTime.Now;
            }
            if (!string.IsNullOrEmpty(forcedStatus))
                status = forcedStatus;

            m_writer.WriteStartElement("Unit");
            m_writer.WriteAttributeString("Code", RSCBuilder.Build(ev, phase, seqNum, poolBoutNum));
            m_writer.WriteAttributeString("PhaseType", "3");
            m_writer.WriteAttributeString("ScheduleStatus", status);
            m_writer.WriteAttributeString("UnitNum", $"{seqNum}");

            // When there is no start time, StartDate, ActualStartDate and EndDate are all left
            // out. When there is one, ActualStartDate repeats StartDate, and EndDate adds the
            // given minutes, so 0 minutes gives an EndDate equal to StartDate.
            if (startTime != null)
            {
                var endTz = startTime.Value.Subtract(new TimeSpan(0, 0, Tournament.ODFSettings.TZOffsetMins, 0));
                m_writer.WriteAttributeString("StartDate", endTz.ToString("s"));
                m_writer.WriteAttributeString("ActualStartDate", endTz.ToString("s"));
                m_writer.WriteAttributeString("EndDate", endTz.AddMinutes(minutes).ToString("s"));
            }

            m_writer.WriteAttributeString("HideStartDate", bHideStart ? "Y" : "N");
            m_writer.WriteAttributeString("HideEndDate", "Y");
            m_writer.WriteAttributeString("Order", $"{seqNum}");
            m_writer.WriteAttributeString("Venue", Tournament.ODFSettings.VenueCode);
            m_writer.WriteAttributeString("Location", StripToLocationCode(stripNum));
            m_writer.WriteAttributeString("SessionCode", DateToSessionCode(ev));
            // "N" marks a new unit and "U" an update to an existing one.
            m_writer.WriteAttributeString("ModificationIndicator", bNew ? "N" : "U");

            // A null or empty medal writes no Medal attribute, so callers passing "" get the same
            // result as null.
            if (!string.IsNullOrEmpty(medal))
                m_writer.WriteAttributeString("Medal", medal);

            m_writer.WriteStartElement("ItemName");
            m_writer.WriteAttributeString("Language", "ENG");
            m_writer.WriteAttributeString("Value", unitName.ClampLength(40));
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("VenueDescription");
            m_writer.WriteAttributeString("VenueName", Tournament.ODFSettings.VenueName.ClampLength(25));
            m_writer.WriteAttributeString("LocationName", StripToLocationName(stripNum));
            m_writer.WriteEndElement();

            // A null competitor list writes no StartList. An empty list writes an empty StartList.
            if (comps != null)
            {
                m_writer.WriteStartElement("StartList");

                var numComps = 1;
                foreach (var c in comps)
                {
                    m_writer.WriteStartElement("Start");
                    // StartOrder and SortOrder both hold the competitor's 1-based position in the
                    // list passed in.
                    m_writer.WriteAttributeString("StartOrder", numComps.ToString());
                    m_writer.WriteAttributeString("SortOrder", numComps.ToString());
                    WriteCompetitor(c, bBye, ev, null, null);
                    m_writer.WriteEndElement();

                    ++numComps;
                }

                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement(); //  <Unit>
        }

        /// <summary>
        /// Returns the session code for an event's day, counted from the tournament's start date.
        /// An event on the third day gives FEN03. Events dated before the start are clamped to
        /// FEN01.
        /// </summary>
        private string DateToSessionCode(FencingEvent ev)
        {
            var diff = ev.DateAndTime.Date - ev.ParentTournament.StartDate.Date;
            int days = diff.Days + 1;
            if (days < 1)
                days = 1;
            var sessionString = $"FEN{days:00}";
            return sessionString;
        }

        /// <summary>
        /// Writes the preliminary schedule from the event's planned timetable. It runs only when
        /// args[0] is true and the event is not finished. The schedule line at position n takes its
        /// phase from label n of the list for team or individual events.
        /// </summary>
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            if (!(bool)args[0])
                return null;

            var ev = rr.ParentEvent;
            if (ev.IsFinished)
                return null;

            string[] schedStrings;
            if (ev.IsTeam)
            {
                schedStrings = new[]
                {
                    "T64", "T32", "T16", "T1-8",  "T9-16",  "Semifinals", "T5-8", "T9-12",  "T13-16", "Gold", "Bronze", "Pl. 5-8", "Pl. 9-16",
                };
            }
            else
            {
                // "T512" has no case in the switch below, so a schedule line at that position
                // writes no units.
                schedStrings = new[]
                {
                    "Pool flight 1", "Pool flight 2", "Pool flight 3",
                    "T512", "T256", "T128", "T64", "T32", "T16", "T8", "Semifinals", "Final"
                };
            }

            var sched = ev.GetPrelimSchedule();
            var schedPos = 0;

            //  Rounds
            foreach (var line in sched)
            {
                DateTime dtStart;
                DateTime dtEnd;
                // A line whose start or end time fails to parse writes nothing. schedPos still
                // advances, so later lines keep their labels.
                if (DateTime.TryParse(line.StartTime, out dtStart)
                    && DateTime.TryParse(line.EndTime, out dtEnd))
                {
                    string phaseString = "";
                    int phaseStart = 0;
                    int links = 0;

                    int numUnits = 0;
                    string medal = null;

                    ODFPhase phase = ODFPhase.None;
                    switch (schedStrings[schedPos])
                    {
                        case "Pool flight 1":
                        case "Pool flight 2":
                        case "Pool flight 3":
                            phase = ODFPhase.Pools;
                            phaseString = "Pools";
                            // Pools are sized at 7: the count is rounded up, so 50 competitors
                            // give (50+6)/7 = 8 pools. Each pool-flight line writes the full set
                            // of pools again at its own start time.
                            numUnits = (ev.AbsentAndCheckedInCompetitors.Count() + 6) / 7;
                            links = 0;
                            phaseStart = 0;
                            break;
                        case "T256":
                            phase = ODFPhase.Table256;
                            phaseString = "Table of 256";
                            phaseStart = 256;
                            break;
                        case "T128":
                            phase = ODFPhase.Table128;
                            phaseString = "Table of 128";
                            phaseStart = 128;
                            break;
                        case "T64":
                            phase = ODFPhase.Table64;
                            phaseString = "Table of 64";
                            phaseStart = 64;
                            break;
                        case "T32":
                            phase = ODFPhase.Table32;
                            phaseString = "Table of 32";
                            phaseStart = 32;
                            break;
                        case "T16":
                            phase = ODFPhase.Table16;
                            phaseString = "Table of 16";
                            phaseStart = 16;
                            break;
                        case "T1-8":  //  Teams
                        case "T8":  //  Indiv
                            phase = ODFPhase.Table8;
                            phaseString = "Table of 8";
                            phaseStart = 8;
                            break;
                        case "T9-16":
                            phase = ODFPhase.Table9to16;
                            phaseString = "Classifications 9-16";
                            // phaseStart is twice the number of bout units written for the phase.
                            // For Classifications 9-16, 8 gives 4 units.
                            phaseStart = 8;
                            break;
                        case "Semifinals":
                            phase = ODFPhase.Semifinal;
                            phaseString = "Semifinal";
                            phaseStart = 4;
                            if (!ev.IsTeam)
                                medal = "3";
                            break;
                        case "T5-8":
                            phase = ODFPhase.Table5to8;
                            phaseString = "Classifications 5-8";
                            phaseStart = 4;
                            break;
                        case "T9-12":
                            phase = ODFPhase.Table9to12;
                            phaseString = "Classifications 9-12";
                            phaseStart = 4;
                            break;
                        case "T13-16":
                            phase = ODFPhase.Table13to16;
                            phaseString = "Classifications 13-16";
                            phaseStart = 4;
                            break;
                        case "Gold":
                        case "Final":
                            phaseString = "Gold Medal Match";
                            phase = ODFPhase.Final;
                            phaseStart = 2;
                            // For the Final phase, links is the first sequence number. Gold gives
                            // unit 1, Bronze unit 2, Placement 5-8 units 3 and 4, and Placement
                            // 9-16 units 5 to 8. This keeps their codes apart.
                            links = 1;
                            medal = "1";
                            break;
                        case "Bronze":
                            phaseString = "Bronze Medal Match";
                            phase = ODFPhase.Final;
                            phaseStart = 2;
                            links = 2;
                            medal = "3";
                            break;
                        case "Pl. 5-8":
                            phase = ODFPhase.Final;
                            phaseString = "Placement 5-8";
                            phaseStart = 4;
                            links = 3;
                            break;
                        case "Pl. 9-16":
                            phase = ODFPhase.Final;
                            phaseString = "Placement 9-16";
                            phaseStart = 8;
                            links = 5;
                            break;
                    }

                    if (phase != ODFPhase.None)
                    {
                        var dtStartLogical = GetStartTimeLogical(dtStart, ev.DateAndTime.Date);
                        var dtEndLogical = GetStartTimeLogical(dtEnd, ev.DateAndTime.Date);
                        if (phase == ODFPhase.Pools)
                        {
                            // Pool units last 60 minutes for sabre and 120 otherwise, all start at
                            // the flight's time and are marked new.
                            for (int i = 1; i <= numUnits; i++)
                                WriteUnitData(ev, phase, i, 0, false, false, false, dtStartLogical, ev.Weapon == Weapon.Saber ? 60 : 120, null, true, null, "Pool " + i, null, null);
                        }
                        else
                        {
                            if (phase != ODFPhase.Final)
                            {
                                // For phases other than Final, first a phase-level unit is written
                                // with sequence 0, since links is 0 here. It spans from the line's
                                // start to its end, or 0 minutes if either time is missing.
                                WriteUnitData(ev, phase, links, 0, false, false, false, dtStartLogical,
                                    dtEndLogical == null || dtStartLogical == null ? 0 : (int)(dtEndLogical - dtStartLogical).Value.TotalMinutes,
                                    null, true, null, phaseString, null, null);
                            }
                            // Then phaseStart/2 bout units follow, numbered from 1, or from links
                            // for Final. A Table of 32 gives 16 units lasting 60 minutes for teams
                            // or 20 for individuals.
                            for (var ii = 0; ii < phaseStart / 2; ii++)
                                WriteUnitData(ev, phase, ii + (phase == ODFPhase.Final ? links : 1), 0, false, false, false, dtStartLogical, ev.IsTeam ? 60 : 20, null, true, medal, phaseString, null, null);
                        }
                    }
                }

                schedPos++;
            }

            return null;
        }

        /// <summary>
        /// Writes one unit per pool, skipping rounds still in setup. A pool counts as finished once
        /// it has all its scores, and its start list holds its active competitors.
        /// </summary>
        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            if (pr.IsSetupMode)
                return null;

            // args must hold at least two values. The second decides whether bye pools are added.
            bool bWriteByeBouts = (bool)args[1];

            DateTime? poolStartTime = null;
            

            FencingEvent ev = pr.ParentEvent;
            int minutes = ev.Weapon == Weapon.Saber ? 60 : 120;

            foreach (var p in pr.Pools)
            {
                DateTime? t = GetStartTimeLogical(p.ScheduledTime, ev.DateAndTime.Date);
                // After the loop this holds the last pool's start time, which the bye pools reuse.
                poolStartTime = t;
                WriteUnitData(ev, ODFPhase.Pools, p.PoolNum, 0, p.HasAllScores, false, false, t, minutes, p.StripNum, false, null, "Pool " + p.PoolNum, p.ActiveCompetitors, null);
            }

            if (bWriteByeBouts)
            {
                // The two bye pools are numbered right after the real ones, so 6 pools give 7 and
                // 8. They are UNSCHEDULED, with an empty strip and no start list.
                int poolNum = pr.Pools.Count() + 1;
                WriteUnitData(ev, ODFPhase.Pools, poolNum, 0, false, false, true, poolStartTime, minutes, "", false, null, "Pool " + poolNum, null, null);
                ++poolNum;
                WriteUnitData(ev, ODFPhase.Pools, poolNum, 0, false, false, true, poolStartTime, minutes, "", false, null, "Pool " + poolNum, null, null);
            }


            return null;
        }

        /// <summary>
        /// Skips rounds that are in setup or held. Otherwise it writes every bout in every tree and
        /// table.
        /// </summary>
        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            if (er.IsSetupMode || er.IsHeld)
                return null;
            if ((args.Length > 1 && (bool)args[1]))
            {
                // The placeholder size is twice the first tree's TreeSize, so a TreeSize of 16
                // gives 16 bye units named "Table of 32". They have no start time, so
                // WriteUnitData stamps them with the current time.
                var size = er.Trees.First().TreeSize * 2;
                for (int i = 1; i <= size / 2; i++)
                    WriteUnitData(er.ParentEvent, ODFMessage.TableSizeToPhase(size), i, 0, false, false, true, null, 0, "", false, "", "Table of " + size, null, null);
            }

            foreach (var tree in er.Trees)
            {
                foreach (var table in tree.Tables)
                {
                    foreach (var bout in table.Bouts)
                    {
                        // The medal codes, running and bye rules match CreateUpdate for a single
                        // bout. Here units are always written as updates and no status is forced.
                        string medalCode = null;
                        if (bout.ParentTable.TableSize == 4)
                            medalCode = "3";
                        if (bout.ParentTable.TableSize == 2)
                            medalCode = "1";
                        DateTime? startTime = GetStartTimeLogical(bout.StartTime, er.ParentEvent.DateAndTime.Date);
                        var competitors = new List<Competitor> { bout.Competitor1, bout.Competitor2 };
                        WriteUnitData(er.ParentEvent, ODFMessage.GetElimPhase(bout), GetElimBoutSequenceNum(bout), 0,
                            bout.Completed, bout.BoutActions.Any(), (bout.TopBye || bout.BottomBye), startTime, 15, bout.StripNum, false,
                            medalCode, GetElimBoutName(bout), competitors);
                    }
                }
            }


            return null;
        }

        /// <summary>
        /// Results rounds add nothing to the schedule.
        /// </summary>
        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
    }

    /// <summary>
    /// Collects change flags per elimination bout. Repeated reports for the same bout are OR-ed
    /// together, so a flag stays set until Clear. Changes exposes the live dictionary, not a copy.
    /// </summary>
    public class ElimBoutChangeTracker
    {
        private Dictionary<EliminationBout, ElimBoutChange> m_changes = new Dictionary<EliminationBout, ElimBoutChange>();

        public IEnumerable<KeyValuePair<EliminationBout, ElimBoutChange>> Changes
        {
            get { return m_changes; }
        }

        public void Clear()
        {
            m_changes.Clear();
        }

        public void AddChange(EliminationBout bout, bool bChangedSchedule, bool bChangedParticipants, bool bChangedScore, bool bFinishedBout)
        {
            // The first report for a bout creates its entry with every flag false.
            if (!m_changes.ContainsKey(bout))
                m_changes.Add(bout, new ElimBoutChange());

            var ch = m_changes[bout];
            ch.ChangedSchedule |= bChangedSchedule;
            ch.ChangedParticipants |= bChangedParticipants;
            ch.ChangedScore |= bChangedScore;
            ch.FinishedBout |= bFinishedBout;
        }
    }

    public class ElimBoutChange
    {
        public bool ChangedSchedule { get; set; }
        public bool ChangedParticipants { get; set; }
        public bool ChangedScore { get; set; }
        public bool FinishedBout { get; set; }
    }
}
