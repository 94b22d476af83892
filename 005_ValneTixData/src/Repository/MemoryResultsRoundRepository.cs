using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// ResultsRounds are saved through the tournament like rounds.
    /// </summary>
    [UsedImplicitlyAttribute]
    internal class MemoryResultsRoundRepository : MemoryRepositoryBase<ResultsRound>, IResultsRoundRepository
    {
        /// <summary>
        /// Maps ResultsRound onto Round's store, so both share one dictionary and one ID counter.
        /// </summary>
        static MemoryResultsRoundRepository()
        {
            MemoryMasterRepository.RegisterTypeRemapping(typeof(ResultsRound), typeof(Round));
        }

        public override void Persist(IUnitOfWork uow, ResultsRound obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            tournamentRepository.Persist(uow, obj.ParentEvent.ParentTournament);
        }
    }
}
