using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Presenter for the list of tournaments in the local database: show, hide and delete them.
    /// </summary>
    public class TournamentDatabasePresenter : UowPresenter
    {
        public TournamentDatabasePresenter(IUnitOfWork existingUOW)
            : base(existingUOW)
        {
        }

        /// <summary>
        /// All tournaments when bShowHidden is set, otherwise only those not hidden.
        /// </summary>
        public IEnumerable<Tournament> GetTournaments(bool bShowHidden)
        {
            ITournamentRepository repo = GetRepository<ITournamentRepository>();
            if (bShowHidden)
                return repo.GetAllUnsorted(UnitOfWork);
            return repo.GetByHideState(UnitOfWork, false);
        }

        public void SetHidden(Tournament t, bool bHidden)
        {
            t.Hidden = bHidden;

            UnitOfWork.BeginTransaction();
            GetRepository<ITournamentRepository>().Persist(UnitOfWork, t);
            UnitOfWork.EndTransaction();
        }

        public void DeleteTournament(Tournament t)
        {
            UnitOfWork.BeginTransaction();
            GetRepository<ITournamentRepository>().Delete(UnitOfWork, t);
            UnitOfWork.EndTransaction();
        }
    }
}
