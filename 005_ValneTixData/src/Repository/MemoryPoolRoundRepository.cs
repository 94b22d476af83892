using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// PoolRounds are saved through the tournament like rounds.
    /// </summary>
    [UsedImplicitlyAttribute]
    internal class MemoryPoolRoundRepository : MemoryRepositoryBase<PoolRound>, IPoolRoundRepository
    {
        /// <summary>
        /// Maps PoolRound onto Round's store, so both share one dictionary and one ID counter.
        /// </summary>
        static MemoryPoolRoundRepository()
        {
            MemoryMasterRepository.RegisterTypeRemapping(typeof(PoolRound), typeof(Round));
        }

        public override void Persist(IUnitOfWork uow, PoolRound obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            tournamentRepository.Persist(uow, obj.ParentEvent.ParentTournament);
        }
    }
}
