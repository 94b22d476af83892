/*
 * Builds one DT_MEDALLISTS_DISCIPLINE message for a whole tournament. Its Discipline element
 * counts the events and holds an Event child for each event that has medallists. WriteEvent first
 * gathers each event's medals into a list, using final results when the event is finished and the
 * current round's interim results otherwise, and writes the Event element only if that list is
 * non-empty.
 */
using System.Linq;

namespace ValneTix.Model.Core.ODF
{
    public class DT_MEDALLISTS_DISCIPLINE: ODFMessage
    {
        public DT_MEDALLISTS_DISCIPLINE(ODFSettings setttings)
            : base(setttings)
        {
        }

        public void Create( Tournament t)
        {
            if (Settings == null)
                return;

            // A null event yields the discipline-level code, which is reused as the Discipline
            // Code below.
            var rsc = BuildRSC(null, ODFPhase.None);
            // Dated with today's date rather than with any event's date.
            BeginMessage(ODFMessageType.DT_MEDALLISTS_DISCIPLINE,
                rsc,
                System.DateTime.Today);

            BeginCompetition();
            WriteExtendedInfos(null,true,false,false);

            m_writer.WriteStartElement("Discipline");
            m_writer.WriteAttributeString("Code", rsc);
            // TotalEvents counts every event, including events later left out for having no
            // medals; e.g. 5 events with 2 finished give TotalEvents 5 and FinishedEvents 2.
            m_writer.WriteAttributeString("TotalEvents",t.Events.Count().ToString());
            m_writer.WriteAttributeString("FinishedEvents", t.Events.Count(e=>e.IsFinished).ToString());
            
            foreach( var ev in t.Events)
            {
                WriteEvent(ev);
            }
            
            m_writer.WriteEndElement();
            
            EndCompetition();
            EndMessage();
        }

        private void WriteEvent(FencingEvent ev)
        {
            // Each entry pairs a competitor with its place, 1 to 3.
            var medals = new System.Collections.Generic.List<System.Tuple<Competitor, int>>();
            
            // finals avaialble if finished
            if (ev.IsFinished)
            {
                foreach (var finalResult in ev.GetFinalResults(GenderMix.Mixed))
                {
                    // Hidden or black-carded results and places outside 1 to 3 are skipped.
                    if (finalResult.Hide || finalResult.BlackCarded)
                        continue;

                    if (finalResult.FinalPlace.Value < 1)
                        continue;

                    if (finalResult.FinalPlace.Value > 3)
                        continue;

                    medals.Add(new System.Tuple<Competitor, int>(finalResult.Competitor, finalResult.FinalPlace.Value));
                }
            }
            else
            {
                foreach (var seed in ev.CurrentRound.GetResultsSoFar())
                {
                    var comp = seed.Item1;
                    var rank = seed.Item2;
                    var wdx = seed.Item3;
                    var isScratch = seed.Item4;

                    // Scratched and excluded entries are skipped; comparing a null reason with
                    // Exclude is false, so entries without a reason pass.
                    if (isScratch)
                        continue;

                    if (wdx == ValneTix.WDXReason.Exclude)
                        continue;

                    if (rank.Value < 1 || rank.Value > 3)
                        continue;

                    medals.Add(new System.Tuple<Competitor, int>(comp, rank.Value));
                }
            }

            // if we have medals, then add event
            if (medals.Any())
            {
                // The date goes on the Event because the Medal elements here carry no Unit or Date
                // of their own.
                m_writer.WriteStartElement("Event");
                m_writer.WriteAttributeString("Code", BuildRSC(ev, ODFPhase.None));
                m_writer.WriteAttributeString("EventName", BuildEventName(ev));
                m_writer.WriteAttributeString("Date", ev.DateAndTime.ToString("yyyy-MM-dd"));

                foreach (var medal in medals)
                {
                    // write each medal
                    string medalcode;
                    
                    // 1 maps to gold, 2 to silver and any other value to bronze; the filters above
                    // keep values within 1 to 3.
                    if (medal.Item2 == 1)
                        medalcode = "ME_GOLD";
                    else if (medal.Item2 == 2)
                        medalcode = "ME_SILVER";
                    else
                        medalcode = "ME_BRONZE";
                    
                    m_writer.WriteStartElement("Medal");
                    m_writer.WriteAttributeString("Code",medalcode);
                    
                    // write competitor information
                    BeginCompetitor(medal.Item1);
                    EndCompetitor();
                    
                    m_writer.WriteEndElement();
                }

                m_writer.WriteEndElement();
            }
        }
    }
}
