/*
 * Writes the standings of one pool as a DT_POOL_STANDING message. Each competitor in the pool gets
 * one Result with its pool position and withdrawal code, statistics once every score is in, and an
 * Opponent entry for every bout against another pool member. m_pool is set first in Create and is
 * also read by the header, sport-description and extended-info overrides. The status and progress
 * counts in the message move from a start list to official as bouts are scored.
 */
using System.Linq;

namespace ValneTix.Model.Core.ODF
{
    public class DT_POOL_STANDING : ODFMessage
    {
        /// <summary>
        /// Pool being written; read by the override hooks as well as by Create.
        /// </summary>
        private PoolData m_pool;

        public DT_POOL_STANDING(ODFSettings setttings)
            : base(setttings)
        {
        }

        public void Create(PoolData pool)
        {
            if (Settings == null)
                return;

            m_pool = pool;

            var event_ = pool.ParentRound.ParentEvent;
            // Unit code for this event's pool phase, qualified by the pool number.
            var rsc = BuildRSC(event_, ODFPhase.Pools, pool.PoolNum);
            
            BeginMessage(ODFMessageType.DT_POOL_STANDING, rsc, event_.DateAndTime);
            BeginCompetition();
            WriteExtendedInfos(event_, true, false, false);

            foreach(var comp in pool.AllCompetitors)
            {
                m_writer.WriteStartElement("Result");
                // SortOrder is the competitor's position within the pool, not its rank.
                m_writer.WriteAttributeString("SortOrder", m_pool.GetCompetitorPosition(comp).ToString());
                
                var wdx = m_pool.ParentRound.GetWDXReason(comp);
                
                // Only medical withdrawal, scratch/no-show and exclusion map to an IRM code, as
                // MED, DNS and EXC.
                if (wdx.HasValue)
                {
                    if (wdx == ValneTix.WDXReason.MedicalWithdraw)
                        m_writer.WriteAttributeString("IRM", "MED");
                    else if (wdx == ValneTix.WDXReason.ScratchNoShow)
                        m_writer.WriteAttributeString("IRM", "DNS");
                    else if (wdx == ValneTix.WDXReason.Exclude)
                        m_writer.WriteAttributeString("IRM", "EXC");
                }

                // Statistics appear only when the whole pool is scored, and only for competitors
                // without a withdrawal reason; until then Rank and the counts are absent.
                if (m_pool.HasAllScores && !wdx.HasValue)
                {
                    var result = m_pool.GetResult(comp);

                    m_writer.WriteAttributeString("Rank", result.Place.ToString());
                    m_writer.WriteAttributeString("Won", result.Victories.ToString());
                    m_writer.WriteAttributeString("Played", result.BoutsFenced.ToString());
                    m_writer.WriteAttributeString("For", result.TouchesScored.ToString());
                    m_writer.WriteAttributeString("Against", result.TouchesReceived.ToString());
                    m_writer.WriteAttributeString("Diff", result.Indicator.ToString());
                    // Formatted with two decimals using the invariant culture's number format.
                    m_writer.WriteAttributeString("Ratio", result.WinPercentage.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                }
                
                // The POOL extended result repeats the pool number on every row.
                m_writer.WriteStartElement("ExtendedResults");
                m_writer.WriteStartElement("ExtendedResult");
                m_writer.WriteAttributeString("Type", "ER");
                m_writer.WriteAttributeString("Code", "POOL");
                m_writer.WriteAttributeString("Value", m_pool.PoolNum.ToString());
                m_writer.WriteEndElement();
                m_writer.WriteEndElement();
                
                // Opponent elements are written between BeginCompetitor and EndCompetitor so that
                // they nest inside the competitor element.
                BeginCompetitor(comp);
                
                foreach (var comp2 in pool.AllCompetitors)
                {
                    if (comp2 == comp)
                        continue;
                    
                    var bout = m_pool.GetBout(comp, comp2);
                    // Pairs with no bout in this pool produce no Opponent entry.
                    if (bout == null) 
                        continue;

                    // First throws if comp2 has no EventFencers, so every pool member needs at
                    // least one; a missing membership or country falls back to an empty string.
                    var fe = comp2.EventFencers.First();
                    var mem = fe.Fencer.GetMembership(comp2.ParentBaseEvent.Authority);
                    var compMemberNum = mem?.MemberNum ?? "";
                    var compCountryAbbrev = comp2.Country?.Abbreviation ?? "";

                    // One-based position of this bout in the pool's bout order, e.g. the fifth
                    // ordered bout gives 5; a bout absent from GetOrderedBouts makes IndexOf
                    // return -1, which gives 0.
                    var unitOrder = m_pool.GetOrderedBouts().Select(b => b.Item1).ToList().IndexOf(bout) + 1;

                    m_writer.WriteStartElement("Opponent");
                    m_writer.WriteAttributeString("Type", "A");
                    m_writer.WriteAttributeString("Code", compMemberNum);
                    m_writer.WriteAttributeString("Pos", m_pool.GetCompetitorPosition(comp2).ToString());
                    m_writer.WriteAttributeString("Organisation", compCountryAbbrev);
                    m_writer.WriteAttributeString("Date", event_.DateAndTime.ToString("yyyy-MM-dd"));
                    m_writer.WriteAttributeString("Unit",BuildRSC(event_,ODFPhase.Pools, pool.PoolNum, unitOrder));
                    // The score is read from comp's side of the bout, not the opponent's.
                    m_writer.WriteAttributeString("Result", bout.GetScore(comp).VDScore);

                    WriteCompetitorComposition(comp2);
                    
                    m_writer.WriteEndElement();
                }
                
                EndCompetitor();
                
                m_writer.WriteEndElement();
            }

            EndCompetition();
            
            EndMessage();
        }
        
        protected override void WriteCustomHeaderData()
        {
            string resultStatus;
            // No scores gives START_LIST, all scores give OFFICIAL, and anything in between gives
            // INTERMEDIATE.
            if (!m_pool.HasAnyScores)
                resultStatus = "START_LIST";
            else if (m_pool.HasAllScores)
                resultStatus = "OFFICIAL";
            else
                resultStatus = "INTERMEDIATE";
                
            m_writer.WriteAttributeString("ResultStatus", resultStatus);
        }

        protected override void WriteCustomSportDescription(string evName)
        {
            m_writer.WriteAttributeString("SubEventName", evName);
        }

        protected override void WriteCustomExtendedInfos()
        {
            // Progress counts bouts, e.g. 15 completed out of 21 writes UnitsTotal 21 and
            // UnitsComplete 15.
            int completedBouts = m_pool.Bouts.Count(b => b.Completed);
            int totalBouts = m_pool.Bouts.Count();

            m_writer.WriteStartElement("Progress");
            m_writer.WriteAttributeString("UnitsTotal", totalBouts.ToString());
            m_writer.WriteAttributeString("UnitsComplete", completedBouts.ToString());
            m_writer.WriteEndElement();
        }
    }
}
