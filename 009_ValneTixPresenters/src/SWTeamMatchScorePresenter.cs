/*
 * Scoring presenter for a six-weapon team match. The base class receives the view, unit of work
 * and score setter, while this subclass keeps the match at its concrete type and supplies how it
 * is saved.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class SWTeamMatchScorePresenter : TeamMatchScorePresenterBase
    {
        private SixWeaponTeamMatch m_teamMatch;

        public SWTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, SixWeaponTeamMatch match, ITeamScoreSetter ss)
            : base(view, existingUOW, match, ss)
        {
            m_teamMatch = match;
        }

        public SixWeaponTeamMatch TypedMatch
        {
            get { return m_teamMatch; }
        }

        /// <summary>
        /// Saves through the six-weapon repository inside one transaction on the shared unit of
        /// work.
        /// </summary>
        protected override void PersistMatch()
        {
            ISWTeamMatchRepository matchRepo = GetRepository<ISWTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            matchRepo.Persist(UnitOfWork, m_teamMatch);
            UnitOfWork.EndTransaction();
        }
    }
}
