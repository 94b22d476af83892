/*
 * Persists a team match by walking up its parent chain (bout, round, event) to the tournament and
 * handing that tournament to the resolved ITournamentRepository, rather than storing the match
 * itself.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitlyAttribute]
    internal class MemoryVetTeamMatchRepository : MemoryRepositoryBase<VetTeamMatch>, IVetTeamMatchRepository
    {
        public override void Persist(IUnitOfWork uow, VetTeamMatch obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            tournamentRepository.Persist(uow, obj.ParentBout.ParentRound.ParentEvent.ParentTournament);
        }
    }
}
