/*
 * Keeps Round objects in memory, but saves a round by persisting the tournament its event belongs
 * to.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    internal class MemoryRoundRepository : MemoryRepositoryBase<Round>, IRoundRepository
    {
        public override void Persist(IUnitOfWork uow, Round obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            // A round with no event, or an event with no tournament, throws
            // NullReferenceException.
            tournamentRepository.Persist(uow, obj.ParentEvent.ParentTournament);
        }
    }
}
