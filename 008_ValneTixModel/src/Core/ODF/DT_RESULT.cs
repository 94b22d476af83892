/*
 * Writes the DT_RESULT message for a single elimination bout: its officials, then one Result for
 * each of the two competitors, top first. m_bout is set in Create and read by every override hook
 * and helper, so Create must set it before they run. The overrides add the bout number, its start
 * time, the winner's member number and each competitor's seed to the sections the base class
 * writes.
 */
using System.Linq;

namespace ValneTix.Model.Core.ODF
{
    public class DT_RESULT : ODFMessage
    {
        /// <summary>
        /// Bout being reported; assigned in Create before any writing.
        /// </summary>
        private EliminationBout m_bout;
                
        public DT_RESULT(ODFSettings setttings)
            : base(setttings)
        {
        }
        
        public void Create(EliminationBout bout)
        {
            if (Settings == null)
                return;

            m_bout = bout;
            var event_ = bout.ParentRound.ParentEvent;
            
            // Unit code from the bout's elimination phase and its one-based index.
            var rsc = BuildRSC(event_, GetElimPhase(bout), bout.BoutIndex+1 );
            BeginMessage(ODFMessageType.DT_RESULT, rsc, event_.DateAndTime);

            BeginCompetition();
            WriteExtendedInfos(event_, true, true, true);

            // Officials is written only when the bout has at least one referee; WriteOfficial
            // still skips each empty slot.
            if (m_bout.AllReferees.Any())
            {
                m_writer.WriteStartElement("Officials");
                // Slot 1 is RE, slot 2 is VR, slots 3 and 4 are both AR, and each uses its slot
                // number as Order.
                WriteOfficial(m_bout.Referee1, "RE", 1);
                WriteOfficial(m_bout.Referee2, "VR", 2);
                WriteOfficial(m_bout.Referee3, "AR", 3);
                WriteOfficial(m_bout.Referee4, "AR", 4);
                m_writer.WriteEndElement();
            }

            // The top competitor is written first, so its Result comes before the bottom one.
            WriteResult(1);
            WriteResult(2);

            EndCompetition();
            EndMessage();
        }

        protected override void WriteCustomHeaderData()
        {
            m_writer.WriteAttributeString("ResultStatus", "OFFICIAL");
        }

        protected override void WriteCustomSportDescription(string evName)
        {
            m_writer.WriteAttributeString("SubEventName",evName);
            // One-based bout number, e.g. BoutIndex 0 writes UnitNum 1.
            m_writer.WriteAttributeString("UnitNum",(m_bout.BoutIndex+1).ToString());
        }

        protected override  void WriteCustomExtendedInfos()
        {
            if (m_bout.StartTime != null)
            {
                m_writer.WriteStartElement("UnitDateTime");
                // "O" is the round-trip date and time format.
                m_writer.WriteAttributeString("StartDate",m_bout.StartTime.Value.ToString("O"));
                m_writer.WriteEndElement();
            }
            
            // WINNER_ID is written only when there is a winner and that winner's first fencer has
            // a non-empty member number for the event's authority.
            var winner = m_bout.GetWinner(out var fromCoinflip);
            
            if (winner != null)
            {
                var fe = winner.EventFencers.First();
                var mem = fe.Fencer.GetMembership(winner.ParentBaseEvent.Authority);
                var compMemberNum =   mem?.MemberNum;
                
                if (!string.IsNullOrEmpty(compMemberNum))
                {
                    m_writer.WriteStartElement("ExtendedInfo");
                    m_writer.WriteAttributeString("Type", "UI");
                    m_writer.WriteAttributeString("Code", "WINNER_ID");
                    m_writer.WriteAttributeString("Value", compMemberNum);
                    m_writer.WriteEndElement();
                }
            }
        }
        
        private void WriteOfficial(Referee r, string func, int order)
        {
            // Empty referee slots produce no Official element.
            if (r == null)
                return;
            
            var ref_ = r.Person; 
            var mem = ref_.GetMembership(m_bout.ParentRound.ParentEvent.Authority);
            // A missing membership or country leaves Code or Organisation empty.
            var code = mem?.MemberNum ?? "";
            var org = ref_.Country?.Abbreviation ?? "";

            m_writer.WriteStartElement("Official");
            m_writer.WriteAttributeString("Code", code);
            m_writer.WriteAttributeString("Function",func);
            m_writer.WriteAttributeString("Order",order.ToString());

            m_writer.WriteStartElement("Description");
            m_writer.WriteAttributeString("FamilyName",ref_.LastName);
            m_writer.WriteAttributeString("GivenName",ref_.FirstName);
            // Gender is M when IsMale is set and F otherwise.
            m_writer.WriteAttributeString("Gender",ref_.IsMale ? "M" : "F");
            m_writer.WriteAttributeString("Organisation",org);
            m_writer.WriteEndElement();
            
            m_writer.WriteEndElement();
        }
        
        private void WriteResult(int compNum)
        {
            // compNum 1 selects the top competitor and Score1; any other value selects the bottom
            // side.
            var comp = compNum == 1 ? m_bout.Competitor1 : m_bout.Competitor2;
            var compOpp = compNum == 1 ? m_bout.Competitor2 : m_bout.Competitor1;
            var score = compNum == 1 ? m_bout.Score1: m_bout.Score2;
            
            var elimRound = m_bout.ParentTable.ParentTree.ParentRound;

            // allowCompWdx is this competitor's withdrawal reason and compWdx is the opponent's.
            WDXReason? allowCompWdx = elimRound.IsWDXInBout(m_bout, comp);
            WDXReason? compWdx = elimRound.IsWDXInBout(m_bout, compOpp);
            
            m_writer.WriteStartElement("Result");
            
            // The score is written only when neither side withdrew.
            if (!allowCompWdx.HasValue && !compWdx.HasValue)
                m_writer.WriteAttributeString("Result", score.ToString());

            // Without a withdrawal, WLT follows score.Victory; a withdrawn competitor gets an IRM
            // code and is always marked L.
            if (!allowCompWdx.HasValue)
                m_writer.WriteAttributeString("WLT", score.Victory ? "W" : "L");
            else
            {
                if (allowCompWdx.Value == WDXReason.Exclude )
                    m_writer.WriteAttributeString("IRM", "EXC");
                else if (allowCompWdx.Value == WDXReason.MedicalWithdraw)
                    m_writer.WriteAttributeString("IRM", "MED");
                else if (allowCompWdx.Value == WDXReason.ScratchNoShow)
                    m_writer.WriteAttributeString("IRM", "DNS");

                m_writer.WriteAttributeString("WLT", "L");
            }

            // SortOrder, StartOrder and StartSortOrder all use compNum, so the top competitor is 1
            // and the bottom is 2.
            m_writer.WriteAttributeString("SortOrder", compNum.ToString());
            
            m_writer.WriteAttributeString("StartOrder", compNum.ToString());
            
            m_writer.WriteAttributeString("StartSortOrder", compNum.ToString());
            
            m_writer.WriteAttributeString("ResultType","POINTS");
            
            BeginCompetitor(comp);
            EndCompetitor();
            
            m_writer.WriteEndElement();
        }

        protected override void WriteCustomAthleteData(Competitor comp)
        {
            Seed seed;
            
            // Any competitor other than Competitor1 is given the bottom seed.
            if (m_bout.Competitor1 == comp)
                seed = m_bout.TopSeed;
            else
                seed = m_bout.BottomSeed;
            
            m_writer.WriteStartElement("EventUnitEntry");
            m_writer.WriteAttributeString("Type","EUE");
            m_writer.WriteAttributeString("Code","SEED");
            m_writer.WriteAttributeString("Value",seed.Value.ToString());
            m_writer.WriteEndElement();
        }
    }
}
