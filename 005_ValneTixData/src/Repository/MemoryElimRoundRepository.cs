using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// EliminationRounds are saved through the tournament like rounds.
    /// </summary>
    [UsedImplicitlyAttribute]
    internal class MemoryElimRoundRepository : MemoryRepositoryBase<EliminationRound>, IElimRoundRepository
    {
        /// <summary>
        /// Maps EliminationRound onto Round's store, so both share one dictionary and one ID counter.
        /// </summary>
        static MemoryElimRoundRepository()
        {
            MemoryMasterRepository.RegisterTypeRemapping(typeof(EliminationRound), typeof(Round));
        }

        public override void Persist(IUnitOfWork uow, EliminationRound obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            tournamentRepository.Persist(uow, obj.ParentEvent.ParentTournament);
        }
    }
}
