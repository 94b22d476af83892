/*
 * Accumulates readable lines describing changes to a running event. Each line is recorded through
 * one of the Log methods, which format a localized line and set the report's change kind. Referee
 * changes choose an added, deleted or changed wording depending on which of the old and new
 * referees are null. Reason starts as an empty array and is filled by the report form, and Changes
 * hands out a copy of the lines in the order they were logged.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Collects the lines of one change to a running event that FIE rules ask to be reported,
    /// with its kind and the reasons the user gives (FIEChangeReportForm). The caller adds the
    /// accepted report to the event.
    /// </summary>
    internal class FIEChangeReport
    {
        private readonly FencingEvent m_event;
        /// <summary>
        /// Lines in logging order; only Log adds to this list.
        /// </summary>
        private readonly List<string> m_changes = new List<string>();

        public FIEChangeReport(FencingEvent ev)
        {
            m_event = ev;
            // An empty array, so Reason is never null before the form sets it.
            Reason = new string[0];
        }

        public FencingEvent Event { get { return m_event; } }

        /// <summary>
        /// Kind of the most recent change logged; each Log call overwrites it.
        /// </summary>
        public DTChangeType ChangeType { get; private set; }

        /// <summary>
        /// A new array on each read, so callers cannot alter the stored lines.
        /// </summary>
        public string[] Changes { get { return m_changes.ToArray(); } }

        /// <summary>
        /// Set by the report form from the reasons the user picks.
        /// </summary>
        public string[] Reason { get; set; }

        private void Log(DTChangeType type, string line)
        {
            ChangeType = type;
            m_changes.Add(line);
        }

        private static string RefName(Referee r)
        {
            // A missing referee is written as the localized none text.
            return r == null ? Strings.General_NoneParens : NameBuilder.BuildName(r, true);
        }

        private void LogRefereeChange(string place, Referee oldRef, Referee newRef)
        {
            // No old referee means one was added and no new one means one was removed; otherwise
            // both names are written.
            if (oldRef == null)
                Log(DTChangeType.RefereeChange, string.Format(Strings.FIEChangeReport_RefereeAdded, place, RefName(newRef)));
            else if (newRef == null)
                Log(DTChangeType.RefereeChange, string.Format(Strings.FIEChangeReport_RefereeDeleted, place, RefName(oldRef)));
            else
                Log(DTChangeType.RefereeChange, string.Format(Strings.FIEChangeReport_RefereeChanged, place, RefName(oldRef), RefName(newRef)));
        }

        public void LogElimRefereeChange(Referee oldRef, Referee newRef, bool bVideo, string stage, int boutNum)
        {
            string place = string.Format(Strings.FIEChangeReport__0__bout___1_, stage, boutNum);
            // Video referees get a suffix so the line shows which referee slot changed.
            if (bVideo)
                place += " (" + Strings.General_Video + ")";
            LogRefereeChange(place, oldRef, newRef);
        }

        public void LogElimFinalsRefereeChange(string boutCode, Referee oldRef, Referee newRef, bool bVideo, bool bAssist)
        {
            string place = boutCode;
            // Video takes precedence, so a slot flagged as both video and assist gets only the
            // video suffix.
            if (bVideo)
                place += " (" + Strings.General_Video + ")";
            else if (bAssist)
                place += " (" + Strings.General_Assist + ")";
            LogRefereeChange(place, oldRef, newRef);
        }

        public void LogPoolRefereeChange(int poolNum, Referee oldRef, Referee newRef)
        {
            LogRefereeChange(string.Format(Strings.FIEChangeReport_PoolNum, poolNum), oldRef, newRef);
        }

        public void LogElimRefRedraw(bool bVideo, string stage)
        {
            // The wording depends on whether the video or the primary referees were redrawn.
            Log(DTChangeType.RedrewReferees, bVideo ? string.Format(Strings.FIEChangeReport_Redrew_video_referees, stage)
                : string.Format(Strings.FIEChangeReport_Redrew_primary_referees_in_the__0_, stage));
        }

        public void LogElimRefClear(string stage)
        {
            Log(DTChangeType.ClearedReferees, string.Format(Strings.FIEChangeReport_Cleared_all_assigned_referees_in_the__0_, stage));
        }

        public void LogCancelElimRefDraw(string stage)
        {
            Log(DTChangeType.CancelRefDraw, string.Format(Strings.FIEChangeReport_Cancelled_referee_draw_for_the__0_, stage));
        }

        public void LogUnfinishEvent(FencingEvent ev)
        {
            Log(DTChangeType.UnfinishEvent, string.Format(Strings.FIEChangeReport_UnfinishedEvent, EventNameBuilder.Build(ev)));
        }

        public void LogAbortRound(Round r)
        {
            Log(DTChangeType.AbortRound, string.Format(Strings.FIEChangeReport_AbortedRound, RoundNameBuilder.Build(r)));
        }

        public void LogMoveFencer(Competitor c, int srcPoolNum, int destPoolNum)
        {
            Log(DTChangeType.MovePoolCompetitor, string.Format(Strings.FIEChangeReport_MoveFencer, NameBuilder.BuildName(c, true), srcPoolNum, destPoolNum));
        }

        public void LogSwapCompetitors(Competitor c1, Competitor c2, string table)
        {
            Log(DTChangeType.MoveDECompetitor, string.Format(Strings.FIEChangeReport_SwapDECompetitors, NameBuilder.BuildName(c1, true), NameBuilder.BuildName(c2, true), table));
        }
    }
}
