/*
 * Writes a DT_RANKING message for one event and ranks every competitor not hidden. It uses final
 * results when the event is finished and the current round's results otherwise. Both paths number
 * the written rows consecutively in newOrder and pass any withdrawal reason to WriteResult, which
 * writes either an IRM code or a rank.
 */
namespace ValneTix.Model.Core.ODF
{
    public class DT_RANKING : ODFMessage
    {
        private FencingEvent m_event;

        public DT_RANKING(ODFSettings setttings)
            : base(setttings)
        {
        }

        public void Create(FencingEvent ev)
        {
            if (Settings == null)
                return;

            m_event = ev;
            
            var rsc = BuildRSC(m_event, ODFPhase.None);
            BeginMessage(ODFMessageType.DT_RANKING,rsc, ev.DateAndTime);

            BeginCompetition();
            WriteExtendedInfos(m_event, true, true, false);

            if (m_event.IsFinished)
            {
                var finals = m_event.GetFinalResults(GenderMix.Mixed);
                // Incremented only for rows actually written, so SortOrder has no gaps: if the
                // second final result is hidden, the third gets SortOrder 2.
                int newOrder = 1;
                foreach (var final in finals)
                {
                    if (final.Hide)
                        continue;
                    
                    WDXReason? wdx = null;
                    // Did-not-finish is checked before the black card, so an entry with both is
                    // reported as ScratchNoShow.
                    if (final.FinalPlace.DidNotFinish)
                        wdx = WDXReason.ScratchNoShow;
                    else if (final.BlackCarded)
                        wdx = ValneTix.WDXReason.Exclude;

                    WriteResult(final.Competitor, newOrder, final.FinalPlace.Value, wdx);
            
                    newOrder++;
                }
            }
            else
            {
                var results = m_event.CurrentRound.GetResultsSoFar();
                
                int newOrder = 1;

                foreach (var result in results)
                {
                    var comp = result.Item1;
                    var rank = result.Item2;
                    var wdx = result.Item3;
                    var scratch = result.Item4;

                    // Scratched competitors are left out of the ranking entirely, unlike other
                    // withdrawal reasons, which are still written with an IRM.
                    if (scratch)
                        continue;

                    WriteResult(comp, newOrder, rank.Value, wdx);

                    newOrder++;
                }
            }
            
            EndCompetition();
            EndMessage();
        }

        protected override void WriteCustomHeaderData()
        {
            // PARTIAL until the event is finished, then OFFICIAL.
            m_writer.WriteAttributeString("ResultStatus", m_event.IsFinished ? "OFFICIAL" : "PARTIAL");
        }
        
        private void WriteResult(Competitor c, int order, int rank, WDXReason? wdx)
        {
            m_writer.WriteStartElement("Result");

            // A withdrawal replaces Rank with an IRM code, and ScratchNoShow is written as DNF
            // here; a reason matching none of the three writes neither IRM nor Rank.
            if (wdx.HasValue)
            {
                if (wdx == ValneTix.WDXReason.MedicalWithdraw)
                    m_writer.WriteAttributeString("IRM", "MED");
                else if (wdx == ValneTix.WDXReason.ScratchNoShow)
                    m_writer.WriteAttributeString("IRM", "DNF");
                else if (wdx == ValneTix.WDXReason.Exclude)
                    m_writer.WriteAttributeString("IRM", "EXC");
            }
            else
            {
                m_writer.WriteAttributeString("Rank", rank.ToString());
            }

            m_writer.WriteAttributeString("SortOrder", order.ToString());
            
            BeginCompetitor(c);
            EndCompetitor();

            m_writer.WriteEndElement();
        }
    }
}
