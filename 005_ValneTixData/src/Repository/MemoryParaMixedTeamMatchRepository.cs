/*
 * Keeps ParaMixedTeamMatch objects in memory, but saves a match by persisting the tournament that
 * owns it instead of the match itself.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitlyAttribute]
    internal class MemoryParaMixedTeamMatchRepository : MemoryRepositoryBase<ParaMixedTeamMatch>, IParaMixedTeamMatchRepository
    {
        public override void Persist(IUnitOfWork uow, ParaMixedTeamMatch obj)
        {
            var tournamentRepository = IoC.Resolve<ITournamentRepository>();
            // The walk goes bout, round, event, tournament; a null parent anywhere throws
            // NullReferenceException.
            tournamentRepository.Persist(uow, obj.ParentBout.ParentRound.ParentEvent.ParentTournament);
        }
    }
}
