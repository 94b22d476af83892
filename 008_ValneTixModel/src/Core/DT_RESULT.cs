/*
 * Writes an ODF result message for one elimination bout between two competitors. Create stores the
 * bout and an optional forced status, opens the message under a code built from the event, the
 * elimination phase and the bout sequence, then writes officials, per-period scores for individual
 * events, and one Result element per competitor before closing. The protected overrides supply the
 * bout-specific parts of the message: status, sport description, extended infos, event unit
 * entries and athlete extended results. They all read m_bout and m_forcedStatus, so they only work
 * once Create has stored them. Scores are treated as cumulative totals taken from the bout's
 * action history, and each period or encounter score is the difference between consecutive totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Data (score and related information) for a bout between 2 fencers
    /// </summary>
    public class DT_RESULT : ODFMessage
    {
        /// <summary>
        /// The bout being reported. Create sets it and every override reads it, so it is null until
        /// Create runs.
        /// </summary>
        private EliminationBout m_bout;
        /// <summary>
        /// When non-empty, this string replaces the computed status in GetResultStatus. Null or
        /// empty means the status is derived from the bout.
        /// </summary>
        private string m_forcedStatus;

        /// <summary>
        /// Only passes the unit of work and tournament to the base class; no bout is attached until
        /// Create is called.
        /// </summary>
        public DT_RESULT(Repository.IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }


        /// <summary>
        /// Each element started here is closed in reverse order, ending with EndCompetition then
        /// EndMessage, so any element inserted between these steps must keep the nesting balanced.
        /// </summary>
        public void Create(EliminationBout bout, string forcedStatus = null)
        {
            m_bout = bout;
            m_forcedStatus = forcedStatus;
            // The parent event supplies the resource code, the message date and the team flag that
            // decides whether periods are written.
            FencingEvent e = bout.ParentRound.ParentEvent;
            string rsc = RSCBuilder.Build(e, GetElimPhase(bout), GetElimBoutSequenceNum(bout), 0);
            // The message is dated with the event's DateAndTime, not the bout's own start time;
            // the bout start time only appears in UnitDateTime.
            BeginMessage(ODFDocumentType.DT_RESULT, rsc, e.DateAndTime, "");
            BeginCompetition();

            // The strip number is passed to the base extended-info writer alongside the event.
            WriteExtendedInfos(e, bout.StripNum);
            // Officials
            if (m_bout.AllReferees.Any())
            {
                // Each referee slot gets a fixed function code and order. WriteOfficial skips null
                // slots, so orders can have gaps: with only Referee1 and Referee3 present, the
                // output holds Orders 1 and 3.
                m_writer.WriteStartElement("Officials");
                WriteOfficial(m_bout.Referee1, "RE", 1);
                WriteOfficial(m_bout.Referee2, "VR", 2);
                WriteOfficial(m_bout.Referee3, "AR", 3);
                WriteOfficial(m_bout.Referee4, "AR", 4);
                m_writer.WriteEndElement();
            }

            // Periods
            if (!e.IsTeam)
            {
                // Periods are written only for individual events. Team bouts report per-encounter
                // scores inside each Result instead.
                m_writer.WriteStartElement("Periods");
                // Home is always Competitor1 and Away is Competitor2, matching the order in which
                // WriteResult(1) and WriteResult(2) are written.
                m_writer.WriteAttributeString("Home", GetParticipantID(bout.Competitor1));
                m_writer.WriteAttributeString("Away", GetParticipantID(bout.Competitor2));

                // These carry each competitor's cumulative score from one period to the next.
                int prevScore1 = 0, prevScore2 = 0;
                // Four periods are written: P1, P2 and P3, and a fourth coded OT.
                for (int period = 1; period <= 4; ++period)
                {
                    m_writer.WriteStartElement("Period");
                    m_writer.WriteAttributeString("Code", period == 4 ? "OT" : ("P" + period));
                    // The previous cumulative score is passed along with the period. The result is
                    // used as a cumulative total, since the period score below subtracts the
                    // previous total from it.
                    int score1 = m_bout.GetLastScoreInPeriod(period, bout.Competitor1, prevScore1);
                    int score2 = m_bout.GetLastScoreInPeriod(period, bout.Competitor2, prevScore2);
                    m_writer.WriteAttributeString("HomeScore", score1.ToString());
                    m_writer.WriteAttributeString("AwayScore", score2.ToString());
                    // HomeScore and AwayScore are written for every period, but period scores only
                    // when the bout has actions in that period. For example, totals of 3-2 after
                    // P1 and 8-5 after P2 give P2 period scores of 5 and 3.
                    if (m_bout.BoutActions.Any(a => a.Period == period))
                    {
                        int periodScore1 = score1 - prevScore1;
                        int periodScore2 = score2 - prevScore2;
                        m_writer.WriteAttributeString("HomePeriodScore", periodScore1.ToString());
                        m_writer.WriteAttributeString("AwayPeriodScore", periodScore2.ToString());
                        // An empty string means no last scorer was found, and then no LAST_TOUCH
                        // extension is written.
                        string lastFencer = m_bout.GetLastScorerInPeriod(period);
                        if (lastFencer != "")
                        {
                            m_writer.WriteStartElement("ExtendedPeriods");
                            m_writer.WriteStartElement("ExtendedPeriod");
                            m_writer.WriteAttributeString("Type", "EP");   // Odf standard
                            m_writer.WriteAttributeString("Code", "LAST_TOUCH");
                            m_writer.WriteAttributeString("Value", lastFencer);
                            m_writer.WriteEndElement();
                            m_writer.WriteEndElement(); // End of ExtendedPeriods
                        }
                    }
                    else
                    {
                        // A dash marks a period with no recorded actions.
                        m_writer.WriteAttributeString("HomePeriodScore", "-");
                        m_writer.WriteAttributeString("AwayPeriodScore", "-");
                    }
                    m_writer.WriteEndElement();

                    // The previous totals advance even for periods without actions, so the next
                    // period's difference is measured from the latest cumulative score.
                    prevScore1 = score1;
                    prevScore2 = score2;
                }

                m_writer.WriteEndElement();
            }

            // Results
            WriteResult(1);
            // Competitor 1's Result is written before competitor 2's; WriteResult also uses this
            // number as the sort and start order.
            WriteResult(2);

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Precedence is: forced status first, then a completed bout (OFFICIAL if its scores are
        /// verified, otherwise UNOFFICIAL), then LIVE once any action exists, and otherwise
        /// START_LIST. For example, a completed but unverified bout reports UNOFFICIAL.
        /// </summary>
        protected override string GetResultStatus()
        {
            string status = "START_LIST";

            // IsNullOrEmpty means an empty forced status counts as not forced.
            if (!string.IsNullOrEmpty(m_forcedStatus))
            {
                status = m_forcedStatus;
            }
            else if (m_bout.Completed)
            {
                if (m_bout.ScoresVerified)
                {
                    status = "OFFICIAL";
                }
                else
                {
                    status = "UNOFFICIAL";
                }
            }
            else if (m_bout.BoutActions.Any())
            {
                status = "LIVE";
            }

            return status;
        }

        protected override void WriteCustomSportDescription()
        {
            // The bout name is clamped to 40 characters. UnitNum is one-based, so BoutIndex 0 is
            // written as 1.
            m_writer.WriteAttributeString("SubEventName", GetElimBoutName(m_bout).ClampLength(40));
            m_writer.WriteAttributeString("UnitNum", (m_bout.BoutIndex + 1).ToString());
        }

        protected override void WriteCustomExtendedInfos()
        {
            // UnitDateTime is written only when the bout has a start time and GetStartTimeLogical,
            // given the event's date, returns a value. The "s" format gives the sortable
            // yyyy-MM-ddTHH:mm:ss form.
            if (m_bout.StartTime != null)
            {
                DateTime? startTime = GetStartTimeLogical(m_bout.StartTime, m_bout.ParentRound.ParentEvent.DateAndTime.Date);
                if (startTime != null)
                {
                    m_writer.WriteStartElement("UnitDateTime");
                    m_writer.WriteAttributeString("StartDate", startTime.Value.ToString("s"));
                    m_writer.WriteEndElement();
                }
            }

            // bout status (period)
            string activityCode = null;
            // A completed bout reports E-FS. Otherwise the period of the last ordered action
            // decides the code: period 10 for team matches or period 4 for individual bouts gives
            // OT, and any other period gives P plus the number (individual) or R plus the number
            // (team). For example, an individual bout last scored in period 2 gives P2. A bout
            // that is not completed and has no actions gets no PERIOD element.
            if (m_bout.Completed)
            {
                activityCode = "E-FS";
            }
            else if (m_bout.BoutActions.Any())
            {
                int lastPeriod = m_bout.OrderedBoutActions.Last().Period;
                if ((m_bout.TeamMatch != null && lastPeriod == 10) || (m_bout.TeamMatch == null && lastPeriod == 4))
                {
                    activityCode = "OT";
                }
                else
                {
                    activityCode = (m_bout.TeamMatch == null ? "P" : "R") + lastPeriod;
                }
            }
            if (activityCode != null)
            {
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");    // User code extension
                m_writer.WriteAttributeString("Code", "PERIOD");
                m_writer.WriteAttributeString("Value", activityCode);
                m_writer.WriteEndElement();
            }

            // team fencer alignments
            if (m_bout.TeamMatch != null)
            {
                // One COMP entry is written per encounter, positioned by EncounterNum. Extension A
                // holds the right-side fencer and B the left-side fencer; Value is omitted when
                // that side has no fencer.
                foreach (TeamEncounter enc in m_bout.TeamMatch.Encounters)
                {
                    m_writer.WriteStartElement("ExtendedInfo");
                    m_writer.WriteAttributeString("Type", "UI");    // User code extension
                    m_writer.WriteAttributeString("Code", "COMP");
                    m_writer.WriteAttributeString("Pos", enc.EncounterNum.ToString());
                    m_writer.WriteStartElement("Extension");
                    m_writer.WriteAttributeString("Code", "A");
                    if (enc.FencerRight != null)
                        m_writer.WriteAttributeString("Value", GetParticipantID(enc.FencerRight.Fencer));
                    m_writer.WriteEndElement();
                    m_writer.WriteStartElement("Extension");
                    m_writer.WriteAttributeString("Code", "B");
                    if (enc.FencerLeft != null)
                        m_writer.WriteAttributeString("Value", GetParticipantID(enc.FencerLeft.Fencer));
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                }
            }

            // bout durations
            int numPeriods = (m_bout.TeamMatch != null) ? 10 : 4;
            int regTime = 0, otTime = 0;
            for (int period = 1; period <= numPeriods; ++period)
            {
                int periodDuration = m_bout.GetPeriodDuration(period);
                if (period != numPeriods)
                    regTime += periodDuration;
                else
                    otTime = periodDuration;

                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");    // User code extension
                m_writer.WriteAttributeString("Code", "DURATION_IND");
                m_writer.WriteAttributeString("Pos", period.ToString());
                // A DURATION_IND element is written for every period, but Value only for positive
                // durations, formatted as minutes:seconds, so 125 seconds becomes 2:05.
                if (periodDuration > 0)
                    m_writer.WriteAttributeString("Value", $"{periodDuration / 60}:{(periodDuration % 60):00}");
                m_writer.WriteEndElement();
            }

            m_writer.WriteStartElement("ExtendedInfo");
            m_writer.WriteAttributeString("Type", "UI");    // User code extension
            m_writer.WriteAttributeString("Code", "DURATION_NORMAL");
            // DURATION_NORMAL is always present; its Value is omitted when no regular time was
            // recorded.
            if (regTime > 0)
                m_writer.WriteAttributeString("Value", $"{regTime / 60}:{(regTime % 60):00}");
            m_writer.WriteEndElement();

            // OVERTIME, DURATION_OVERTIME and TOSS are written only when the last period has a
            // positive duration.
            if (otTime > 0)
            {
                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");    // User code extension
                m_writer.WriteAttributeString("Code", "OVERTIME");
                m_writer.WriteAttributeString("Value", "Y");
                m_writer.WriteEndElement();

                m_writer.WriteStartElement("ExtendedInfo");
                m_writer.WriteAttributeString("Type", "UI");    // User code extension
                m_writer.WriteAttributeString("Code", "DURATION_OVERTIME");
                m_writer.WriteAttributeString("Value", $"{otTime / 60}:{(otTime % 60):00}");
                m_writer.WriteEndElement();

                // A priority of 1 maps to A and any other non-zero value maps to B; 0 writes no
                // TOSS element.
                int priority = m_bout.GetPriority();
                if (priority != 0)
                {
                    m_writer.WriteStartElement("ExtendedInfo");
                    m_writer.WriteAttributeString("Type", "UI");    // User code extension
                    m_writer.WriteAttributeString("Code", "TOSS");
                    m_writer.WriteAttributeString("Value", priority == 1 ? "A" : "B");
                    m_writer.WriteEndElement();
                }
            }

            // Winning participant ID
            {
                bool tie;
                // WINNER_ID is written only when GetWinner returns a competitor.
                Competitor winner = m_bout.GetWinner(out tie);
                if (winner != null)
                {
                    m_writer.WriteStartElement("ExtendedInfo");
                    m_writer.WriteAttributeString("Type", "UI");    // User code extension
                    m_writer.WriteAttributeString("Code", "WINNER_ID");
                    m_writer.WriteAttributeString("Value", GetParticipantID(winner));
                    m_writer.WriteEndElement();
                }
            }
        }


        /// <summary>
        /// A null referee writes nothing. IFId is added only when the person has a membership for
        /// the event's authority with a non-empty member number.
        /// </summary>
        private void WriteOfficial(Referee r, string func, int order)
        {
            if (r == null)
                return;

            Person p = r.Person;

            m_writer.WriteStartElement("Official");
            m_writer.WriteAttributeString("Code", GetParticipantID(p));
            m_writer.WriteAttributeString("Function", func);
            m_writer.WriteAttributeString("Order", order.ToString());
            m_writer.WriteStartElement("Description");
            m_writer.WriteAttributeString("GivenName", p.FirstName);
            m_writer.WriteAttributeString("FamilyName", p.LastName);
            // Gender is M when IsMale is true and F otherwise.
            m_writer.WriteAttributeString("Gender", p.IsMale ? "M" : "F");
            m_writer.WriteAttributeString("Organisation", GetOrganisation(r));
            Membership mem = p.GetMembership(m_bout.ParentRound.ParentEvent.Authority);
            if (mem != null && !string.IsNullOrEmpty(mem.MemberNum))
                m_writer.WriteAttributeString("IFId", mem.MemberNum);
            m_writer.WriteEndElement();
            m_writer.WriteEndElement(); // Official
        }

        /// <summary>
        /// compNum 1 selects Competitor1 against Competitor2, and any other value selects
        /// Competitor2 against Competitor1. Withdrawal state for both sides is asked of the round
        /// that owns the bout's table tree.
        /// </summary>
        private void WriteResult(int compNum)
        {
            Competitor comp = (compNum == 1) ? m_bout.Competitor1 : m_bout.Competitor2;
            Competitor oppComp = (compNum == 1) ? m_bout.Competitor2 : m_bout.Competitor1;
            EliminationRound parentRound = m_bout.ParentTable.ParentTree.ParentRound;
            WDXReason? wdx = parentRound.IsWDXInBout(m_bout, comp);
            WDXReason? oppWdx = parentRound.IsWDXInBout(m_bout, oppComp);

            m_writer.WriteStartElement("Result");

            bool parResultNeeded = false;

            // There are four cases. If neither side withdrew and the bout is completed, the score
            // and WLT are written. If neither withdrew and the bout is still running, the live
            // score is written. If only the opponent withdrew, this side gets W with no score. If
            // this side withdrew, it gets L.
            if (wdx == null)
            {
                if (oppWdx == null)
                {
                    if (m_bout.Completed)
                    {
                        BoutScore sc = (compNum == 1) ? m_bout.Score1 : m_bout.Score2;
                        m_writer.WriteAttributeString("Result", sc.ToString());
                        // A victory with equal scores is written as V(T), any other victory as W,
                        // and a non-victory as L. For example, 15-14 gives W, and a 10-10 score
                        // flagged as a victory gives V(T).
                        m_writer.WriteAttributeString("WLT", sc.Victory ? (m_bout.Score1.Score == m_bout.Score2.Score) ? "V(T)" : "W" : "L");
                    }
                    else
                    {
                        // A live score of -1 means none is available, and the Result attribute is
                        // then omitted.
                        int score = m_bout.GetLastLiveScore(comp);
                        if (score != -1)
                            m_writer.WriteAttributeString("Result", score.ToString());
                    }
                }
                else
                {
                    // Winner because of opponent's WDX (incomplete bout)
                    m_writer.WriteAttributeString("WLT", "W");
                }
            }
            else
            {
                // Only exclusion, medical withdrawal and scratch/no-show produce an IRM and the "IRM"
                // result type. Other withdrawal reasons still lose, with ResultType POINTS.
                if (wdx.Value == WDXReason.Exclude)
                {
                    parResultNeeded = true;
                    m_writer.WriteAttributeString("IRM", "EXC");
                }
                else if (wdx.Value == WDXReason.MedicalWithdraw)
                {
                    parResultNeeded = true;
                    m_writer.WriteAttributeString("IRM", "MED");
                }
                else if (wdx.Value == WDXReason.ScratchNoShow)
                {
                    parResultNeeded = true;
                    m_writer.WriteAttributeString("IRM", "DNS");
                }
                // L is written for every withdrawal reason, including those that set no IRM.
                m_writer.WriteAttributeString("WLT", "L");
            }

            // SortOrder, StartOrder and StartSortOrder all equal the competitor number, 1 or 2.
            int order = compNum;
            m_writer.WriteAttributeString("SortOrder", order.ToString());
            m_writer.WriteAttributeString("StartOrder", order.ToString());
            m_writer.WriteAttributeString("StartSortOrder", order.ToString());
            // ResultType is IRM only after one of the three IRM-producing reasons above; every
            // other case is POINTS.
            m_writer.WriteAttributeString("ResultType", parResultNeeded ? "IRM" : "POINTS");

            m_writer.WriteStartElement("ExtendedResults");

            if (m_bout.TeamMatch != null)    // report all encounters, including those where lead changes
            {
                // Order 1 takes the right-side encounter score and order 2 the left, matching COMP
                // A = right. A score of -1 falls back to the live score of period iEnc+1 if that
                // period has actions; otherwise the loop stops. For example, with encounters 1 to
                // 3 scored, 4 in progress and 5 untouched, encounters 1 to 4 are written.
                for (int iEnc = 0; iEnc < m_bout.NumTeamEncounters; ++iEnc)
                {
                    ITeamEncounter enc = m_bout.TeamMatch.GetEncounter(iEnc);
                    int encScore = (order == 1) ? enc.ScoreRight : enc.ScoreLeft;
                    if (encScore == -1)
                    {
                        if (m_bout.BoutActions.Where((a) => a.Period == iEnc + 1).ToList().Any())
                            encScore = m_bout.GetLastScoreInPeriod(enc.EncounterNum, comp, 0);
                        else
                            break;
                    }
                    m_writer.WriteStartElement("ExtendedResult");
                    m_writer.WriteAttributeString("Type", "ER");   // UI User code extension not used, since not specified in ODF_EXPORT
                    m_writer.WriteAttributeString("Code", "BOUT");
                    m_writer.WriteAttributeString("Pos", enc.EncounterNum.ToString());
                    m_writer.WriteStartElement("Extension");
                    m_writer.WriteAttributeString("Code", "TEAM_SCORE");
                    m_writer.WriteAttributeString("Value", encScore.ToString());
                    m_writer.WriteEndElement();
                    m_writer.WriteEndElement();
                }
            }

            // card info
            m_writer.WriteStartElement("ExtendedResult");
            m_writer.WriteAttributeString("Type", "ER");   // User code extension          
            m_writer.WriteAttributeString("Code", "YC_NUM");
            m_writer.WriteAttributeString("Pos", "COMPETITOR");
            m_writer.WriteAttributeString("Value", m_bout.GetNumYellowCards(comp).ToString());
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("ExtendedResult");
            m_writer.WriteAttributeString("Type", "ER");   // User code extension
            m_writer.WriteAttributeString("Code", "RC_NUM");
            m_writer.WriteAttributeString("Pos", "COMPETITOR");
            m_writer.WriteAttributeString("Value", m_bout.GetNumRedCards(comp).ToString());
            m_writer.WriteEndElement();
            m_writer.WriteStartElement("ExtendedResult");
            m_writer.WriteAttributeString("Type", "ER");   // User code extension
            m_writer.WriteAttributeString("Code", "BC_NUM");
            m_writer.WriteAttributeString("Pos", "COMPETITOR");
            m_writer.WriteAttributeString("Value", wdx.GetValueOrDefault() == WDXReason.Exclude ? "1" : "0");
            m_writer.WriteEndElement();


            m_writer.WriteEndElement(); // ExtendedResults

            // The competitor block is written inside Result, before Result is closed.
            WriteCompetitor(comp, false, parentRound.ParentEvent, null, null);
            m_writer.WriteEndElement(); // Result
        }


        protected override void WriteCompetitiorEventUnitEntry(Competitor comp)
        {
            // Only team competitors get COLOUR and SEED here; individual competitors get them per
            // athlete. Competitor1 is GREEN unless LeftySwapped flips it. The seed's Value is read
            // directly, so the competitor must have a seed in the parent round.
            if (comp.ParentBaseEvent.IsTeam)
            {
                m_writer.WriteStartElement("EventUnitEntry");
                m_writer.WriteAttributeString("Type", "EUE");
                m_writer.WriteAttributeString("Code", "COLOUR");
                bool isGreen = (comp == m_bout.Competitor1);
                if (m_bout.LeftySwapped)
                    isGreen = !isGreen;
                m_writer.WriteAttributeString("Value", isGreen ? "GREEN" : "RED");
                m_writer.WriteEndElement();
                m_writer.WriteStartElement("EventUnitEntry");
                m_writer.WriteAttributeString("Type", "EUE");
                m_writer.WriteAttributeString("Code", "SEED");
                m_writer.WriteAttributeString("Value", m_bout.ParentRound.GetSeed(comp).Value.ToString());
                m_writer.WriteEndElement();
            }
        }

        protected override void WriteAthleteEventUnitEntry(EventFencer fen)
        {
            Competitor comp = fen.ParentCompetitor;
            if (comp.IsTeam)
            {
                // A non-zero position from the team match becomes SEQ_NUMBER, and a position of 0
                // marks the fencer as a substitute. Individual fencers instead get the same COLOUR
                // and SEED entries as team competitors, with the same seed requirement.
                int subOrder = m_bout.TeamMatch.GetFencerPosition(fen);
                if (subOrder != 0)
                {
                    m_writer.WriteStartElement("EventUnitEntry");
                    m_writer.WriteAttributeString("Type", "EUE");
                    m_writer.WriteAttributeString("Code", "SEQ_NUMBER");
                    m_writer.WriteAttributeString("Value", subOrder.ToString());
                    m_writer.WriteEndElement();
                }
                else
                {
                    m_writer.WriteStartElement("EventUnitEntry");
                    m_writer.WriteAttributeString("Type", "EUE");   // Core, as opposed to User code extension UI
                    m_writer.WriteAttributeString("Code", "SUBSTITUTE");
                    m_writer.WriteAttributeString("Value", "S");
                    m_writer.WriteEndElement();
                }
            }
            else
            {
                m_writer.WriteStartElement("EventUnitEntry");
                m_writer.WriteAttributeString("Type", "EUE");   // Core, as opposed to User code extension UI
                m_writer.WriteAttributeString("Code", "COLOUR");
                bool isGreen = (comp == m_bout.Competitor1);
                if (m_bout.LeftySwapped)
                    isGreen = !isGreen;
                m_writer.WriteAttributeString("Value", isGreen ? "GREEN" : "RED");
                m_writer.WriteEndElement();

                m_writer.WriteStartElement("EventUnitEntry");
                m_writer.WriteAttributeString("Type", "EUE");   // Core, as opposed to User code extension UI
                m_writer.WriteAttributeString("Code", "SEED");
                m_writer.WriteAttributeString("Value", m_bout.ParentRound.GetSeed(comp).Value.ToString());
                m_writer.WriteEndElement();
            }
        }

        protected override void WriteAthleteExtendedResults(EventFencer fen)
        {
            // These results are written only for team fencers who appear on either side of at
            // least one encounter.
            if (fen.ParentCompetitor.IsTeam && m_bout.TeamMatch.Encounters.Any((e) => e.FencerLeft == fen || e.FencerRight == fen))
            {
                m_writer.WriteStartElement("ExtendedResults");

                int bases = 0;
                foreach (TeamEncounter enc in m_bout.TeamMatch.Encounters)
                {
                    if (enc.FencerLeft == fen || enc.FencerRight == fen)
                    {
                        int fenScore = (enc.FencerLeft == fen) ? enc.ScoreLeft : enc.ScoreRight;
                        // The loop stops at the first of this fencer's encounters that has no
                        // score and no actions in its period, so later encounters are skipped.
                        if (fenScore == -1 && m_bout.BoutActions.All((ba) => ba.Period != enc.EncounterNum))
                            break;

                        int prevRunningScore = 0, runningScore = 0;
                        if (m_bout.BoutActions.Any())
                        {
                            // Running scores are the team's cumulative totals at the end of the
                            // previous encounter and of this one. Encounter 1 starts from 0, and
                            // without any actions both totals stay 0. For example, totals of 10
                            // then 15 give SCORE 5 and Value 15.
                            prevRunningScore = (enc.EncounterNum == 1) ? 0 : m_bout.GetLastScoreInPeriod(enc.EncounterNum - 1, fen.ParentCompetitor, 0);
                            runningScore = m_bout.GetLastScoreInPeriod(enc.EncounterNum, fen.ParentCompetitor, prevRunningScore);
                        }
                        // The accumulated differences give the touches the team scored across this
                        // fencer's encounters, which are written as MEMBER_SCORE_CUMU.
                        bases += (runningScore - prevRunningScore);

                        int oppScore = (enc.FencerLeft == fen) ? enc.ScoreRight : enc.ScoreLeft;
                        m_writer.WriteStartElement("ExtendedResult");
                        m_writer.WriteAttributeString("Type", "ER");   // UI User code extension not used, since not specified in ODF_EXPORT
                        m_writer.WriteAttributeString("Code", "BOUT");
                        m_writer.WriteAttributeString("Pos", enc.EncounterNum.ToString());
                        m_writer.WriteAttributeString("Value", runningScore.ToString());

                        int numPCards = m_bout.GetNumPCardsInPeriod(fen.ParentCompetitor, enc.EncounterNum);
                        if (numPCards > 0)
                        {
                            // One P-card gives P-y, two give P-r and three give P-b; any other
                            // positive count keeps P-y.
                            string cardType = "P-y";
                            if (numPCards == 2) cardType = "P-r";
                            else if (numPCards == 3) cardType = "P-b";
                            m_writer.WriteStartElement("Extension");
                            m_writer.WriteAttributeString("Code", "CARD");
                            m_writer.WriteAttributeString("Value", cardType);
                            m_writer.WriteEndElement();
                        }

                        m_writer.WriteStartElement("Extension");
                        m_writer.WriteAttributeString("Code", "SCORE");
                        m_writer.WriteAttributeString("Value", (runningScore - prevRunningScore).ToString());
                        m_writer.WriteEndElement();

                        // WLT is written only when both encounter scores are known, with -1
                        // meaning unknown. It compares this fencer's encounter score against the
                        // opponent's.
                        if (fenScore != -1 && oppScore != -1)
                        {
                            m_writer.WriteStartElement("Extension");
                            m_writer.WriteAttributeString("Code", "WLT");
                            m_writer.WriteAttributeString("Value", fenScore > oppScore ? "W" : fenScore < oppScore ? "L" : "T");
                            m_writer.WriteEndElement();
                        }

                        m_writer.WriteEndElement(); // Bout

                        // && binds tighter than ||, so REPLACED is written when the fencer is on a
                        // side flagged as an alternate. It is emitted as a sibling after the BOUT
                        // entry.
                        if ((enc.FencerLeft == fen) && enc.IsAltLeft || (enc.FencerRight == fen) && enc.IsAltRight)
                        {
                            m_writer.WriteStartElement("ExtendedResult");
                            m_writer.WriteAttributeString("Type", "ER");   // User code extension
                            m_writer.WriteAttributeString("Code", "REPLACED");
                            m_writer.WriteAttributeString("Value", "Y");
                            m_writer.WriteEndElement();
                        }
                    }
                }
                // SEQ_NUMBER and MEMBER_SCORE_CUMU are written once per fencer, after all of the
                // fencer's encounters.
                int subOrder = m_bout.TeamMatch.GetFencerPosition(fen);

                m_writer.WriteStartElement("ExtendedResult");
                m_writer.WriteAttributeString("Type", "ER");   // User code extension
                m_writer.WriteAttributeString("Code", "SEQ_NUMBER");
                m_writer.WriteAttributeString("Value", subOrder.ToString());
                m_writer.WriteEndElement();

                m_writer.WriteStartElement("ExtendedResult");
                m_writer.WriteAttributeString("Type", "ER");   // User code extension
                m_writer.WriteAttributeString("Code", "MEMBER_SCORE_CUMU");
                m_writer.WriteAttributeString("Value", bases.ToString());
                m_writer.WriteEndElement();

                m_writer.WriteEndElement(); // ExtendedResults
            }
        }
    }
}
