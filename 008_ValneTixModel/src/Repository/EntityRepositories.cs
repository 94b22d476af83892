/*
 * Declares one empty repository interface per entity type, each fixing the type argument of
 * IRepository<T>, so callers can ask for the repository of a given entity by interface name alone.
 * Team encounters and team matches get a separate interface for each variant rather than one
 * shared interface.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.Repository
{
    // Repositories that add nothing to IRepository<T>; the data layer implements them per entity.
    public interface IEventRepository : IRepository<FencingEvent> { }
    public interface IRoundRepository : IRepository<Round> { }
    public interface IRegRoundRepository : IRepository<RegRound> { }
    public interface IPoolRoundRepository : IRepository<PoolRound> { }
    public interface IElimRoundRepository : IRepository<EliminationRound> { }
    public interface IResultsRoundRepository : IRepository<ResultsRound> { }
    public interface IElimTreeRepository : IRepository<EliminationTree> { }
    public interface IEventFencerRepository : IRepository<EventFencer> { }
    public interface IRefereeRepository : IRepository<Referee> { }
    public interface IBoutActionRepository : IRepository<BoutAction> { }
    public interface IFeedRepository : IRepository<Feed> { }
    public interface ITeamEncounterRepository : IRepository<TeamEncounter> { }
    /// <summary>
    /// The encounter variants below each bind a distinct concrete type.
    /// </summary>
    public interface IMixedGenderTeamEncounterRepository : IRepository<MixedGenderTeamEncounter> { }
    public interface IDiscreteBoutTeamEncounterRepository : IRepository<DiscreteBoutTeamEncounter> { }
    public interface ISixWeaponTeamEncounterRepository : IRepository<SixWeaponTeamEncounter> { }
    public interface IVetTeamEncounterRepository : IRepository<VetTeamEncounter> { }
    public interface IParaMixedTeamEncounterRepository : IRepository<ParaMixedTeamEncounter> { }
    public interface IParaRelayTeamEncounterRepository : IRepository<ParaRelayTeamEncounter> { }
    public interface ITeamMatchRepository : IRepository<TeamMatch> { }
    /// <summary>
    /// The MG, DB and SW interfaces take MixedGenderTeamMatch, DiscreteBoutTeamMatch and
    /// SixWeaponTeamMatch as their entity types.
    /// </summary>
    public interface IMGTeamMatchRepository : IRepository<MixedGenderTeamMatch> { }
    public interface IDBTeamMatchRepository : IRepository<DiscreteBoutTeamMatch> { }
    public interface ISWTeamMatchRepository : IRepository<SixWeaponTeamMatch> { }
    public interface IVetTeamMatchRepository : IRepository<VetTeamMatch> { }
    public interface IParaMixedTeamMatchRepository : IRepository<ParaMixedTeamMatch> { }
    public interface IParaRelayTeamMatchRepository : IRepository<ParaRelayTeamMatch> { }
    /// <summary>
    /// Its entity type is ABCTeamResultsSet, with Results plural, unlike the interface name.
    /// </summary>
    public interface IABCTeamResultSetRepository : IRepository<ABCTeamResultsSet> { }
}
