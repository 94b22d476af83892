/*
 * Writes a play-by-play message for one elimination bout, with one Action element for each score
 * or card event. Create stores the bout in m_bout, opens the message and competition, and walks
 * the ordered actions. It keeps the last written action as a baseline, so each element records
 * what changed since the previous one. GetResultStatus and WriteCustomSportDescription read
 * m_bout, so Create must set it before those hooks run.
 */
using ValneTix;
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Repository;
using System;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class DT_PLAY_BY_PLAY : ODFMessage
    {
        /// <summary>
        /// Set at the start of Create and read by the overridden status and description hooks.
        /// </summary>
        private EliminationBout m_bout;

        public DT_PLAY_BY_PLAY(IUnitOfWork uow, Tournament t) : base(uow, t)
        {
        }

        public bool Create(EliminationBout bout)
        {
            m_bout = bout;
            // BoutStarted entries are dropped before the emptiness check, so a bout that has only
            // been started makes Create return false without writing anything.
            var actions = bout.OrderedBoutActions.Where(a => a.Action != "BoutStarted").ToList();
            if (!actions.Any()) return false;

            FencingEvent ev = bout.ParentRound.ParentEvent;
            string rsc = RSCBuilder.Build(ev, GetElimPhase(bout), GetElimBoutSequenceNum(bout), 0);
            BeginMessage(ODFDocumentType.DT_PLAY_BY_PLAY, rsc, ev.DateAndTime, "ACTION");

            BeginCompetition();
            WriteExtendedInfos(ev, bout.StripNum);

            m_writer.WriteStartElement("Actions");
            m_writer.WriteAttributeString("Home", GetParticipantID(bout.Competitor1));
            m_writer.WriteAttributeString("Away", GetParticipantID(bout.Competitor2));

            // A synthetic baseline action for this bout, so the first real action's scores and
            // card counts are compared against the values given to this constructor.
            BoutAction prev = new BoutAction(bout, 0, bout.Competitor1, bout.Competitor2, 0, 1, 0, "", 0, 0, 0, 0, 0, 0, 0, 0);
            foreach (var a in actions)
            {
                // Skips an action that repeats the ActionIndex of the last written one, and skips
                // bout-ending, period-change and priority entries. Skipped actions never become
                // prev, so the next comparison is still against the last action that produced an
                // element.
                if (a.ActionIndex == prev.ActionIndex || a.Action == "EndingBout" || a.Action == "PeriodChanged" || a.Action == "PrioritySet") continue;
                m_writer.WriteStartElement("Action");
                m_writer.WriteAttributeString("Id", a.ID.ToString());
                    string period = (ev.IsTeam ? "R" : "P") + a.Period;
                    // Overtime is period 10 for team events and period 4 for individual ones; any
                    // other period becomes R or P plus its number, e.g. P2 or R7.
                    if ((ev.IsTeam && a.Period == 10 || !ev.IsTeam && a.Period == 4)) period = "OT";
                    m_writer.WriteAttributeString("Period", period);
                m_writer.WriteAttributeString("Order", a.ActionIndex.ToString());
                // Minutes and zero-padded seconds, e.g. 185 seconds gives 3:05.
                m_writer.WriteAttributeString("When", string.Format("{0}:{1:00}", a.SecondsRemaining / 60, a.SecondsRemaining % 60));

                int scoreForFencer1 = a.GetScoreForCompetitor(bout.Competitor1);
                int scoreForFencer2 = a.GetScoreForCompetitor(bout.Competitor2);
                    bool changeForFencer1 = scoreForFencer1 != prev.GetScoreForCompetitor(bout.Competitor1);
                    bool changeForFencer2 = scoreForFencer2 != prev.GetScoreForCompetitor(bout.Competitor2);

                m_writer.WriteAttributeString("ScoreH", scoreForFencer1.ToString());
                m_writer.WriteAttributeString("ScoreA", scoreForFencer2.ToString());

                // Cards
                    string f1Action = "";
                    // Each fencer gets at most one card code, by priority yellow, then red, then
                    // P-card. A P-card count of 1, 2 or 3 maps to P-y, P-r or P-b, and any other
                    // count leaves the code empty.
                    if (a.GetNumYellowCardsForCompetitor(bout.Competitor1) != prev.GetNumYellowCardsForCompetitor(bout.Competitor1)) f1Action = "YC";
                    else if (a.GetNumRedCardsForCompetitor(bout.Competitor1) != prev.GetNumRedCardsForCompetitor(bout.Competitor1)) f1Action = "RC";
                    else if (a.GetNumPCardsForCompetitor(bout.Competitor1) != prev.GetNumPCardsForCompetitor(bout.Competitor1))
                {
                    int num = a.GetNumPCardsForCompetitor(bout.Competitor1);
                    if (num == 1) f1Action = "P-y";
                    else if (num == 2) f1Action = "P-r";
                    else if (num == 3) f1Action = "P-b";
                }

                    string f2Action = "";
                    if (a.GetNumYellowCardsForCompetitor(bout.Competitor2) != prev.GetNumYellowCardsForCompetitor(bout.Competitor2)) f2Action = "YC";
                    else if (a.GetNumRedCardsForCompetitor(bout.Competitor2) != prev.GetNumRedCardsForCompetitor(bout.Competitor2)) f2Action = "RC";
                    else if (a.GetNumPCardsForCompetitor(bout.Competitor2) != prev.GetNumPCardsForCompetitor(bout.Competitor2))
                {
                    int num = a.GetNumPCardsForCompetitor(bout.Competitor2);
                    if (num == 1) f2Action = "P-y";
                    else if (num == 2) f2Action = "P-r";
                    else if (num == 3) f2Action = "P-b";
                }

                // When both fencers received a card in the same action, the first competitor's
                // code is written.
                if (!string.IsNullOrEmpty(f1Action)) m_writer.WriteAttributeString("Action", f1Action);
                else if (!string.IsNullOrEmpty(f2Action)) m_writer.WriteAttributeString("Action", f2Action);

                    // A competitor is written when their score or card changed. In a team match
                    // the fencer comes from the encounter for this period, where Period 1 is
                    // encounter index 0, and the first competitor is matched against the
                    // right-hand fencer first.
                    if (!string.IsNullOrEmpty(f1Action) || changeForFencer1)
                {
                    if (!bout.HasTeamMatch) WriteCompetitor(bout.Competitor1, false, ev);
                    else
                    {
                        ITeamEncounter e = bout.TeamMatch.GetEncounter(a.Period - 1);
                        if (bout.Competitor1.EventFencers.Contains(e.FencerRight)) WriteTeamActionCompetitor(e.FencerRight);
                        else WriteTeamActionCompetitor(e.FencerLeft);
                    }
                }
                // Mirrors the block above, but the second competitor is matched against the
                // left-hand fencer first.
                if (!string.IsNullOrEmpty(f2Action) || changeForFencer2)
                {
                    if (!bout.HasTeamMatch) WriteCompetitor(bout.Competitor2, false, ev);
                    else
                    {
                        ITeamEncounter e = bout.TeamMatch.GetEncounter(a.Period - 1);
                        if (bout.Competitor2.EventFencers.Contains(e.FencerLeft)) WriteTeamActionCompetitor(e.FencerLeft);
                        else WriteTeamActionCompetitor(e.FencerRight);
                    }
                }

                prev = a;
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();

            EndCompetition();
            EndMessage();
            return true;
        }

        protected override string GetResultStatus()
        {
            string type = "START_LIST";
            // A completed bout is OFFICIAL only once its scores are verified. An unfinished bout
            // with any action, BoutStarted included, is LIVE.
            if (m_bout.Completed) type = m_bout.ScoresVerified ? "OFFICIAL" : "UNOFFICIAL";
            else if (m_bout.BoutActions.Any()) type = "LIVE";
            return type;
        }

        protected override void WriteCustomSportDescription()
        {
            m_writer.WriteAttributeString("SubEventName", GetElimBoutName(m_bout).ClampLength(40));
            m_writer.WriteAttributeString("UnitNum", (m_bout.BoutIndex + 1).ToString());
        }
    }
}
