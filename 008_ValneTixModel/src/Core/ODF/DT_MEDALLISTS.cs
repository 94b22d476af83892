/*
 * Writes a DT_MEDALLISTS message with the top three places of one event. Once the event is
 * finished the places come from its final results, and before that from the current round's
 * interim results. Both paths filter the candidates and pass each remaining one to WriteMedal,
 * which relies on m_event having been set by Create.
 */
namespace ValneTix.Model.Core.ODF
{
    public class DT_MEDALLISTS : ODFMessage
    {
        private FencingEvent m_event;

        public DT_MEDALLISTS(ODFSettings setttings)
            : base(setttings)
        {
        }

        public void Create(FencingEvent ev)
        {
            if (Settings == null)
                return;

            // Stored before writing starts because WriteCustomHeaderData and WriteMedal both read
            // it.
            m_event = ev;
            
            var evcode = BuildRSC(ev, ODFPhase.None);
            BeginMessage(ODFMessageType.DT_MEDALLISTS,evcode, ev.DateAndTime);

            // Medal units use the Medals phase code, while the message itself uses the phase-less
            // code above.
            var rsc = BuildRSC(ev, ODFPhase.Medals);

            BeginCompetition();
            WriteExtendedInfos(ev, true, true, false);

            if (ev.IsFinished)
            {
                var finals = ev.GetFinalResults(GenderMix.Mixed);
                foreach(var final in finals)
                {
                    // Hidden and black-carded entries never receive a medal, and places outside 1
                    // to 3 are dropped; tied places each get their own element, e.g. two entries
                    // at place 3 give two ME_BRONZE medals.
                    if (final.Hide)
                        continue;
                    
                    if (final.BlackCarded)
                        continue;
                    
                    if (final.FinalPlace.Value < 1)
                        continue;

                    if (final.FinalPlace.Value > 3)
                        continue;
                    
                    WriteMedal(final.Competitor,final.FinalPlace.Value, rsc);
                }
            }
            else
            {
                var results = ev.CurrentRound.GetResultsSoFar();
                foreach (var result in results)
                {
                    var comp = result.Item1;
                    var rank = result.Item2;
                    var wdx = result.Item3;
                    var scratch = result.Item4;

                    // Scratched and excluded competitors are dropped, but other withdrawal reasons
                    // still qualify when the rank is 1 to 3.
                    if (scratch)
                        continue;

                    if (wdx.HasValue && wdx.Value == ValneTix.WDXReason.Exclude)
                        continue;
                    
                    if (rank.Value < 1 || rank.Value > 3)
                        continue;
                    
                    WriteMedal(comp, rank.Value, rsc);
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
        
        private void WriteMedal(Competitor comp, int place, string rsc)
        {
            string medalCode;

            // Place 1 is gold and 2 is silver; any other value falls to bronze, which relies on
            // callers passing only 1 to 3.
            if (place == 1)
                medalCode = "ME_GOLD"; 
            else if (place == 2)
                medalCode = "ME_SILVER";
            else
                medalCode= "ME_BRONZE";

            m_writer.WriteStartElement("Medal");
            m_writer.WriteAttributeString("Code",medalCode);
            m_writer.WriteAttributeString("Unit", rsc);
            m_writer.WriteAttributeString("Date",m_event.DateAndTime.ToString("yyyy-MM-dd"));
            BeginCompetitor(comp);
            EndCompetitor();
            
            m_writer.WriteEndElement();
        }
    }
}
