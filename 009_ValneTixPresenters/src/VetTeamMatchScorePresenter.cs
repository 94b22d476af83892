/*
 * Scoring presenter for a veterans team match. The base class receives the view, unit of work and
 * score setter, while this subclass keeps the match at its concrete type and supplies how it is
 * saved.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class VetTeamMatchScorePresenter : TeamMatchScorePresenterBase
    {
        private VetTeamMatch m_teamMatch;

        public VetTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, VetTeamMatch match, ITeamScoreSetter ss)
            : base(view, existingUOW, match, ss)
        {
            m_teamMatch = match;
        }

        public VetTeamMatch TypedMatch
        {
            get { return m_teamMatch; }
        }

        /// <summary>
        /// Saves through the veterans repository inside one transaction on the shared unit of work.
        /// </summary>
        protected override void PersistMatch()
        {
            IVetTeamMatchRepository matchRepo = GetRepository<IVetTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            matchRepo.Persist(UnitOfWork, m_teamMatch);
            UnitOfWork.EndTransaction();
        }
    }
}
