/*
 * Merges the competitors of a source individual event into a destination event by visiting both
 * events. It then marks the destination as mixed gender, reseeds it and cancels the source through
 * the tournament. The destination's qualification rule is cleared unless a rule exists whose name
 * contains "(via RYC)". The source visit drives the copy, and each fencer is added through a
 * second visit to the destination.
 */
namespace ValneTix.Model.Core
{
    using Repository;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EventCombiner : IEventVisitor
    {
        private readonly Tournament m_tournament;
        private readonly FencingEvent m_srcEvent;
        private readonly FencingEvent m_destEvent;
        private readonly bool m_bIncludeScratched;

        public EventCombiner(Tournament t, FencingEvent src, FencingEvent dest, bool bIncludeScratched)
        {
            m_tournament = t;
            m_srcEvent = src;
            m_destEvent = dest;
            m_bIncludeScratched = bIncludeScratched;
        }

        public void CombineEvents(IUnitOfWork uow)
        {
            // A one-element array holding null makes the source visit take the copy branch,
            // because args[0] is not a Person.
            m_srcEvent.AcceptVisitor(this, new object[1]);
            m_destEvent.GenderMix = GenderMix.Mixed;
            QualificationRule qr = QualificationRules.GetRule(m_destEvent.QualRuleID);
            if (qr == null || qr.Name.Contains("(via RYC)") == false)
                m_destEvent.QualRuleID = 0;
            m_destEvent.DoInitialSeeding(true, true);
            m_tournament.CancelEvent(m_srcEvent, uow);
        }

        public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
        {
            if (args[0] is Person)
                return ev.AddFencer((Person)args[0], (CheckInState)args[1]);

            // Destination fencers are listed once before copying, so anyone already there is
            // skipped. Each destination competitor is identified by its first event fencer.
            IEnumerable<Person> fencers = m_destEvent.AllCompetitors.Select(c => c.EventFencers.First().Fencer).ToList();
            foreach (Individual ind in ev.AllCompetitors)
            {
                if (m_bIncludeScratched == true || ind.CheckInState != CheckInState.Scratched)
                {
                    if (!fencers.Contains(ind.Fencer))
                    {
                        Individual newInd = (Individual)m_destEvent.AcceptVisitor(this, ind.Fencer, ind.CheckInState);
                        newInd.EventFeePaid = ind.EventFeePaid;
                        newInd.MaskNum = ind.MaskNum;
                    }
                }
            }
            return null;
        }

        public object VisitTeamEvent(TeamEvent ev, params object[] args)
        {
            // A team source copies no one, but CombineEvents still reseeds the destination and
            // cancels the source.
            return null;
        }
    }
}
