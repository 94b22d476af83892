/*
 * Loads one tournament through the presenter's unit of work and merges one of its events into
 * another. CombineEvents first has EventCombiner edit the loaded tournament in memory. It then
 * persists the whole tournament in one transaction on the same unit of work.
 */
using System.Linq;
using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class CombineEventsPresenter : UowPresenter
    {
        private Tournament m_tournament;

        public CombineEventsPresenter(long tournID)
        {
            ValneTix.Model.Repository.ITournamentRepository tournRepo = GetRepository<ValneTix.Model.Repository.ITournamentRepository>();
            m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
        }
        public IEnumerable<FencingEvent> UnstartedIndividualEvents
        {
            get 
            {
                // Offers only individual events that have not started, in display order. ToList
                // returns a snapshot rather than a live query over Events.
                return m_tournament.Events.Where(ev => !ev.IsStarted && ev.Type == EventType.Individual).OrderBy(ev => ev.DisplayIndex).ToList();
            }
        }
        public IEnumerable<FencingEvent> AllEvents
        {
            get 
            {
                return m_tournament.Events.ToList();
            }
        }
        public void CombineEvents(FencingEvent src, FencingEvent dest, bool bIncludeScratched)
        {
            var ec = new EventCombiner(m_tournament, src, dest, bIncludeScratched);
            ec.CombineEvents(UnitOfWork);

            ValneTix.Model.Repository.ITournamentRepository tournRepo = GetRepository<ValneTix.Model.Repository.ITournamentRepository>();
            UnitOfWork.BeginTransaction();
            tournRepo.Persist(UnitOfWork, m_tournament);
            UnitOfWork.EndTransaction();
        }
    }
}
