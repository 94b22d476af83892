/*
 * Writes a result message for one pool bout: a Periods block with running and per-period scores,
 * then one Result element per competitor. Create stores the bout, an optional forced status and
 * the bout's 1-based position among the pool's ordered bouts. The overridden status, description,
 * extended-info and athlete-entry hooks read these fields, so Create must run first. Two periods
 * are handled: period 1 is regular time, and period 2 is reported as overtime both in the period
 * list and in the extended infos.
 */
using ValneTix;
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class DT_POOL_RESULT : ODFMessage
    {
        private PoolBout m_bout;
        /// <summary>
        /// The 1-based position of the bout in the pool, used in the RSC and as UnitNum.
        /// </summary>
        private int m_boutNum;
        /// <summary>
        /// When non-empty, this replaces the computed status in GetResultStatus.
        /// </summary>
        private string m_forcedStatus;

        public DT_POOL_RESULT(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }

        public void Create(PoolBout bout, string forcedStatus = null)
        {
            m_bout = bout;
            m_forcedStatus = forcedStatus;
            List<PoolBout> bouts = bout.Pool.GetOrderedBouts().Select(b => b.Item1).ToList();
            // IndexOf gives -1 when the bout is not in the ordered list, which makes the number 0.
            m_boutNum = bouts.IndexOf(bout) + 1;

            FencingEvent ev = bout.ParentRound.ParentEvent;
            string rsc = RSCBuilder.Build(ev, ODFPhase.Pools, bout.Pool.PoolNum, m_boutNum);
            BeginMessage(ODFDocumentType.DT_RESULT, rsc, ev.DateAndTime, "");

            BeginCompetition();
            WriteExtendedInfos(ev, bout.Pool.StripNum);

            m_writer.WriteStartElement("Periods");
            m_writer.WriteAttributeString("Home", GetParticipantID(bout.Competitor1));
            m_writer.WriteAttributeString("Away", GetParticipantID(bout.Competitor2));
            // Period elements are written only for completed bouts; an unfinished bout gets an
            // empty Periods element carrying just Home and Away.
            if (bout.Completed)
            {
                int prevScore1 = 0;
                int prevScore2 = 0;
                for (int i = 1; i <= 2; ++i)
                {
                    m_writer.WriteStartElement("Period");
                    m_writer.WriteAttributeString("Code", i == 2 ? "OT" : "P" + i);
                    int f1score = m_bout.GetLastScoreInPeriod(i, bout.Competitor1, prevScore1);
                    int f2score = m_bout.GetLastScoreInPeriod(i, bout.Competitor2, prevScore2);
                    m_writer.WriteAttributeString("HomeScore", f1score.ToString());
                    m_writer.WriteAttributeString("AwayScore", f2score.ToString());

                    if (m_bout.BoutActions.Any(a => a.Period == i))
                    {
                        // Period points are the difference from the previous period's total, e.g.
                        // 3-2 after P1 and 5-2 after OT gives 2-0 for OT. A period with no actions
                        // gets a dash instead.
                        int f1periodScore = f1score - prevScore1;
                        int f2periodScore = f2score - prevScore2;
                        m_writer.WriteAttributeString("HomePeriodScore", f1periodScore.ToString());
                        m_writer.WriteAttributeString("AwayPeriodScore", f2periodScore.ToString());
                        string lastAction = m_bout.GetLastScorerInPeriod(i);
                        // LAST_TOUCH is written only when GetLastScorerInPeriod returns a
                        // non-empty value.
                        if(lastAction != "")
                        {
                            m_writer.WriteStartElement("ExtendedPeriods");
                            m_writer.WriteStartElement("ExtendedPeriod");
                            m_writer.WriteAttributeString("Type", "EP");
                            m_writer.WriteAttributeString("Code", "LAST_TOUCH");
                            m_writer.WriteAttributeString("Value", lastAction);
                            m_writer.WriteEndElement();
                            m_writer.WriteEndElement();
                        }
                    }
                    else
                    {
                        m_writer.WriteAttributeString("HomePeriodScore", "-");
                        m_writer.WriteAttributeString("AwayPeriodScore", "-");
                    }
                    m_writer.WriteEndElement();

                    prevScore1 = f1score;
                    prevScore2 = f2score;
                }
            }
            m_writer.WriteEndElement();

            // Results follow Periods, home competitor first.
            WriteResult(1);
            WriteResult(2);

            EndCompetition();
            EndMessage();
        }

        protected override string GetResultStatus()
        {
            string resultStatus = "START_LIST";
            // A forced status overrides everything else. Otherwise a completed pool bout is
            // OFFICIAL with no verification check, a bout with any action is LIVE, and a bout with
            // none is START_LIST.
            if (!string.IsNullOrEmpty(m_forcedStatus))
            {
                resultStatus = m_forcedStatus;
            }
            else if (m_bout.Completed)
            {
                resultStatus = "OFFICIAL";
            }
            else if (m_bout.BoutActions.Any())
            {
                resultStatus = "LIVE";
            }
            return resultStatus;
        }

        protected override void WriteCustomSportDescription()
        {
            // E.g. pool 3, bout 7 gives "Pool #3, Bout #7", cut to 40 characters.
            string boutName = string.Format("Pool #{0}, Bout #{1}", m_bout.Pool.PoolNum, m_boutNum);
            m_writer.WriteAttributeString("SubEventName", boutName.ClampLength(40));
            m_writer.WriteAttributeString("UnitNum", m_boutNum.ToString());
        }

        protected override void WriteCustomExtendedInfos()
        {
            // StartDate
            if (m_bout.StartTime.HasValue)
            {
                // StartDate appears only once the bout has a start time, but its value comes from
                // the pool's scheduled time and the event date. It is formatted with the sortable
                // "s" pattern.
                DateTime? startTimeLogical = GetStartTimeLogical(m_bout.Pool.ScheduledTime, m_bout.ParentRound.ParentEvent.DateAndTime.Date);
                if (startTimeLogical.HasValue)
                {
                    m_writer.WriteStartElement("UnitDateTime");
                    m_writer.WriteAttributeString("StartDate", startTimeLogical.Value.ToString("s"));
                    m_writer.WriteEndElement();
                }
            }

            // Period
            string period = null;
            // Completed bouts give E-FS. Otherwise the code is the period of the last ordered
            // action, with 2 shown as OT and other values as P plus the number. With no actions
            // nothing is written.
            if (m_bout.Completed) period = "E-FS";
            else if (m_bout.BoutActions.Any())
            {
                int p = m_bout.OrderedBoutActions.Last().Period;
                if (p == 2) period = "OT";
                else period = "P" + p;
            }
            if (period != null)
            {
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");
                m_writer.WriteAttributeString("Code", "PERIOD");
                m_writer.WriteAttributeString("Value", period);
                m_writer.WriteEndElement();
            }

            const int LAST_NORM_PERIOD = 2;
            int normTotal = 0;
            int otDuration = 0;
            // Period 1 counts as normal time and period 2 as overtime. Each gets a DURATION_IND
            // entry in m:ss form, e.g. 75 seconds as 1:15, and its Value is omitted when the
            // duration is 0.
            for (int i = 1; i <= LAST_NORM_PERIOD; ++i)
            {
                int duration = m_bout.GetPeriodDuration(i);
                if (i != LAST_NORM_PERIOD) normTotal += duration;
                else otDuration = duration;
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");
                m_writer.WriteAttributeString("Code", "DURATION_IND");
                m_writer.WriteAttributeString("Pos", i.ToString());
                if (duration > 0) m_writer.WriteAttributeString("Value", string.Format("{0}:{1:00}", duration / 60, duration % 60));
                m_writer.WriteEndElement();
            }
            // DURATION_NORMAL is always emitted, but with one normal period it equals period 1's
            // duration and drops its Value when that is 0.
            m_writer.WriteStartElement("ExtendedInfo");
            m_writer.WriteAttributeString("Type", "UI");
            m_writer.WriteAttributeString("Code", "DURATION_NORMAL");
            if (normTotal > 0) m_writer.WriteAttributeString("Value", string.Format("{0}:{1:00}", normTotal / 60, normTotal % 60));
            m_writer.WriteEndElement();
            // Overtime entries appear only when period 2 has a positive duration. TOSS follows
            // only for a nonzero priority: 1 gives A, and any other nonzero value gives B.
            if (otDuration > 0)
            {
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");
                m_writer.WriteAttributeString("Code", "OVERTIME");
                m_writer.WriteAttributeString("Value", "Y");
                m_writer.WriteEndElement();
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");
                m_writer.WriteAttributeString("Code", "DURATION_OVERTIME");
                m_writer.WriteAttributeString("Value", string.Format("{0}:{1:00}", otDuration / 60, otDuration % 60));
                m_writer.WriteEndElement();
                int priority = m_bout.GetPriority();
                if (priority != 0)
                {
                    m_writer.WriteStartElement("ExtendedInfo");
                    m_writer.WriteAttributeString("Type", "UI");
                    m_writer.WriteAttributeString("Code", "TOSS");
                    m_writer.WriteAttributeString("Value", priority == 1 ? "A" : "B");
                    m_writer.WriteEndElement();
                }
            }
            
            // WINNER_ID
            if (m_bout.Completed)
            {
                Competitor winner;
                // The winner is the first competitor if Score1 records a victory, otherwise the
                // second; Score2 is not checked.
                if (m_bout.Score1.Victory)
                {
                    winner = m_bout.Competitor1;
                }
                else
                {
                    winner = m_bout.Competitor2;
                }
                
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");
                m_writer.WriteAttributeString("Code", "WINNER_ID");
                m_writer.WriteAttributeString("Value", GetParticipantID(winner));
                m_writer.WriteEndElement();
            }
        }

        private void WriteResult(int compNum)
        {
            // compNum 1 selects the home competitor, and any other value selects the away one.
            Competitor comp = compNum == 1 ? m_bout.Competitor1 : m_bout.Competitor2;

            m_writer.WriteStartElement("Result");
            if (m_bout.Completed)
            {
                BoutScore score = compNum == 1 ? m_bout.Score1 : m_bout.Score2;
                m_writer.WriteAttributeString("Result", score.ToString());
                // WLT is L without a victory, V(T) for a victory with equal scores, and W
                // otherwise.
                m_writer.WriteAttributeString("WLT", score.Victory ? (m_bout.Score1.Score == m_bout.Score2.Score ? "V(T)" : "W") : "L");
            }
            else
            {
                // For an unfinished bout the latest live score is used; -1 means there is none,
                // and then Result is left out.
                int score = m_bout.GetLastLiveScore(comp);
                if (score != -1)
                {
                    m_writer.WriteAttributeString("Result", score.ToString());
                }
            }
            // Sort, start and start-sort order all equal the competitor number, 1 or 2.
            int pos = compNum;
            m_writer.WriteAttributeString("SortOrder", pos.ToString());
            m_writer.WriteAttributeString("StartOrder", pos.ToString());
            m_writer.WriteAttributeString("StartSortOrder", pos.ToString());
            m_writer.WriteAttributeString("ResultType", "POINTS");

            WriteCompetitor(comp, false, m_bout.ParentRound.ParentEvent);
            m_writer.WriteEndElement();
        }

        protected override void WriteAthleteEventUnitEntry(EventFencer fen)
        {
            Competitor comp = fen.ParentCompetitor;
            m_writer.WriteStartElement("EventUnitEntry");
            m_writer.WriteAttributeString("Type", "EUE");
            m_writer.WriteAttributeString("Code", "COLOUR");
            // The first competitor is GREEN and any other is RED; the seed is looked up for the
            // competitor in the bout's parent round.
            bool colour = (comp == m_bout.Competitor1);
            m_writer.WriteAttributeString("Value", colour ? "GREEN" : "RED");
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("EventUnitEntry");
            m_writer.WriteAttributeString("Type", "EUE");
            m_writer.WriteAttributeString("Code", "SEED");
            m_writer.WriteAttributeString("Value", m_bout.ParentRound.GetSeed(comp).Value.ToString());
            m_writer.WriteEndElement();
        }
    }
}
