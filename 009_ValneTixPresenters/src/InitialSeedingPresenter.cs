using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Presenter for viewing and adjusting the initial seeding of an event, which is held by the
    /// event's registration round.
    /// </summary>
    public class InitialSeedingPresenter : UowPresenter
    {
        private FencingEvent m_event;
        private bool m_bStartingEvent;
        private bool m_bAllowManualOrdering;

        public InitialSeedingPresenter(IUnitOfWork uow, bool bStartingEvent, FencingEvent ev)
            : base(uow)
        {
            m_event = ev;
            m_bStartingEvent = bStartingEvent;
        }

        public FencingEvent Event
        {
            get { return m_event; }
        }

        /// <summary>
        /// Set when the seeding is shown as the event starts, rather than looked at beforehand.
        /// </summary>
        public bool StartingEvent
        {
            get { return m_bStartingEvent; }
        }

        /// <summary>
        /// With manual ordering any competitor may be moved; otherwise the seeding rules decide.
        /// </summary>
        public bool AllowManualOrdering
        {
            set { m_bAllowManualOrdering = value; }
        }

        /// <summary>
        /// The competitors in the order of their initial seeds.
        /// </summary>
        public IEnumerable<Competitor> SeededCompetitors
        {
            get { return RegRound.SeededCompetitors; }
        }

        /// <summary>
        /// Saves the event, with the seeds its registration round now holds.
        /// </summary>
        public void SaveSeeding()
        {
            UnitOfWork.BeginTransaction();
            GetRepository<IEventRepository>().Persist(UnitOfWork, m_event);
            UnitOfWork.EndTransaction();
        }

        /// <summary>
        /// Drops any manual change and seeds the event again by its seeding rules.
        /// </summary>
        public IEnumerable<Competitor> OnReseed()
        {
            m_event.DidManualSeedChange = false;
            m_event.DoInitialSeeding(true, m_event.Type == EventType.Individual);
            return RegRound.SeededCompetitors;
        }

        /// <summary>
        /// Seeds the competitors in the given order and saves the event.
        /// </summary>
        public void OnAcceptChanges(List<Competitor> competitors, bool bManualAdjust)
        {
            RegRound.SetInitialSeeding(competitors);
            m_event.DidManualSeedChange = bManualAdjust;
            SaveSeeding();
        }

        public bool CanMoveCompetitorUp(Competitor sel, Competitor above)
        {
            return m_bAllowManualOrdering || m_event.SeedStrategy.CanMoveCompetitorUp(sel, above);
        }

        public bool CanMoveCompetitorDown(Competitor sel, Competitor below)
        {
            return m_bAllowManualOrdering || m_event.SeedStrategy.CanMoveCompetitorDown(sel, below);
        }

        private RegRound RegRound
        {
            get { return (RegRound)m_event.Rounds.First(); }
        }
    }
}
