/*
 * Team encounters use the base class's behaviour as it is, with no member overridden.
 */
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitlyAttribute]
    internal class MemoryTeamEncounterRepository : MemoryRepositoryBase<TeamEncounter>, ITeamEncounterRepository
    {
    }
}
