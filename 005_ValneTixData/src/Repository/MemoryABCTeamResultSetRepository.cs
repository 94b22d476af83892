/*
 * Keeps ABC team result sets in memory; saving one is handed to the tournament repository, which
 * is resolved from IoC on each call.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitlyAttribute]
    internal class MemoryABCTeamResultSetRepository : MemoryRepositoryBase<ABCTeamResultsSet>, IABCTeamResultSetRepository
    {
        /// <summary>
        /// The result set is saved by saving its tournament.
        /// </summary>
        public override void Persist(IUnitOfWork uow, ABCTeamResultsSet obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            // The whole parent tournament is passed, so everything else it holds is saved in the
            // same call as this set.
            tournamentRepository.Persist(uow, obj.ParentTournament);
        }
    }
}
