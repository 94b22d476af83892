/*
 * Scoring presenter for a mixed-gender team match. The base class receives the view, unit of work
 * and score setter, while this subclass keeps the match at its concrete type and supplies how it
 * is saved.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class MGTeamMatchScorePresenter : TeamMatchScorePresenterBase
    {
        private MixedGenderTeamMatch m_teamMatch;

        public MGTeamMatchScorePresenter(ITeamMatchView view, IUnitOfWork existingUOW, MixedGenderTeamMatch match, ITeamScoreSetter ss)
            : base(view, existingUOW, match, ss)
        {
            m_teamMatch = match;
        }

        public MixedGenderTeamMatch TypedMatch
        {
            get { return m_teamMatch; }
        }

        /// <summary>
        /// Saves through the mixed-gender repository inside one transaction on the shared unit of
        /// work.
        /// </summary>
        protected override void PersistMatch()
        {
            IMGTeamMatchRepository matchRepo = GetRepository<IMGTeamMatchRepository>();
            UnitOfWork.BeginTransaction();
            matchRepo.Persist(UnitOfWork, m_teamMatch);
            UnitOfWork.EndTransaction();
        }
    }
}
