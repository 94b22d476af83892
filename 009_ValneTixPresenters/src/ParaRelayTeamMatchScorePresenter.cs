/*
 * Scoring presenter for a para relay team match. The base class receives the view, unit of work
 * and score setter, while this subclass keeps the match at its concrete type and supplies how it
 * is saved.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class ParaRelayTeamMatchScorePresenter : TeamMatchScorePresenterBase
    {
        private ParaRelayTeamMatch m_teamMatch;

        public ParaRelayTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, ParaRelayTeamMatch match, ITeamScoreSetter ss)
            : base(view, existingUOW, match, ss)
        {
            m_teamMatch = match;
        }

        public ParaRelayTeamMatch TypedMatch
        {
            get { return m_teamMatch; }
        }

        /// <summary>
        /// Saves through the para relay repository inside one transaction on the shared unit of
        /// work.
        /// </summary>
        protected override void PersistMatch()
        {
            IParaRelayTeamMatchRepository matchRepo = GetRepository<IParaRelayTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            matchRepo.Persist(UnitOfWork, m_teamMatch);
            UnitOfWork.EndTransaction();
        }
    }
}
