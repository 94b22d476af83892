/*
 * Scoring presenter for a para mixed team match. The base class receives the view, unit of work
 * and score setter, while this subclass keeps the match at its concrete type and supplies how it
 * is saved.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class ParaMixedTeamMatchScorePresenter : TeamMatchScorePresenterBase
    {
        private ParaMixedTeamMatch m_teamMatch;

        public ParaMixedTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, ParaMixedTeamMatch match, ITeamScoreSetter ss)
            : base(view, existingUOW, match, ss)
        {
            m_teamMatch = match;
        }

        public ParaMixedTeamMatch TypedMatch
        {
            get { return m_teamMatch; }
        }

        /// <summary>
        /// Saves through the para mixed repository inside one transaction on the shared unit of
        /// work.
        /// </summary>
        protected override void PersistMatch()
        {
            IParaMixedTeamMatchRepository matchRepo = GetRepository<IParaMixedTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            matchRepo.Persist(UnitOfWork, m_teamMatch);
            UnitOfWork.EndTransaction();
        }
    }
}
