/*
 * Keeps RegRound objects in memory, registers RegRound with MemoryMasterRepository as a remapping
 * to Round, and saves a round by persisting its event's tournament.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitlyAttribute]
    internal class MemoryRegRoundRepository : MemoryRepositoryBase<RegRound>, IRegRoundRepository
    {
        /// <summary>
        /// A static constructor runs once, before the first instance is created, so the remapping
        /// is registered before any Persist call.
        /// </summary>
        static MemoryRegRoundRepository()
        {
            MemoryMasterRepository.RegisterTypeRemapping(typeof(RegRound), typeof(Round));
        }

        public override void Persist(IUnitOfWork uow, RegRound obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            tournamentRepository.Persist(uow, obj.ParentEvent.ParentTournament);
        }
    }
}
