/*
 * Declares the generic repository contract, one repository per stored entity type, and the unit of
 * work they run in. Every method except IRepository.Remove and ITournamentRepository.ResetAll
 * takes an IUnitOfWork, so lookups, saves and deletes run in a context the caller supplies.
 * IUnitOfWork offers BeginTransaction, EndTransaction and, as an IDisposable, Dispose. The
 * specific repositories add lookups by name, abbreviation, member number, GUID, quick ID or
 * authority on top of the shared get, persist, delete and refresh calls.
 */
using System;
using System.Collections.Generic;

using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Model.Repository
{
    public interface ITournamentRepository : IRepository<Tournament>
    {
        /// <summary>
        /// Lookups by hide state, GUID and external ID return sequences, so a GUID lookup can yield
        /// zero or several tournaments rather than one.
        /// </summary>
        IEnumerable<Tournament> GetByHideState(IUnitOfWork uow, bool bHidden);
        IEnumerable<Tournament> GetByGuid(IUnitOfWork uow, Guid guid);
        IEnumerable<Tournament> GetByExternalID(IUnitOfWork uow, string idType, long id);

        IEnumerable<Tournament> GetNextByDate(IUnitOfWork uow, DateTime date);

        void ResetAll();
    }

    public interface IClubRepository : IRepository<FencingClub>
    {
        /// <summary>
        /// An overload of the inherited GetByID that also returns a bDupe flag through an out
        /// parameter.
        /// </summary>
        FencingClub GetByID(IUnitOfWork uow, long id, out bool bDupe);
        FencingClub GetByName(IUnitOfWork uow, string name);
        IEnumerable<FencingClub> GetAllAlphabetical(IUnitOfWork uow);

        IEnumerable<FencingClub> GetSimilarNames(IUnitOfWork uow, string name, long excludeID);
        IEnumerable<FencingClub> GetSimilarAbbrs(IUnitOfWork uow, string abbr, long excludeID);
        FencingClub GetByMemberNum(IUnitOfWork uow, string memNum);
        /// <summary>
        /// The two member-number overloads differ only in the out bDupe flag.
        /// </summary>
        FencingClub GetByMemberNum(IUnitOfWork uow, string memNum, out bool bDupe);
        FencingClub GetByFredID(IUnitOfWork uow, int fredID, out bool bDupe);

        IEnumerable<FencingClub> GetSimilarClubs(IUnitOfWork uow, string name, string abbr);

        /// <summary>
        /// Takes a source club and a target club, and the argument order decides which one is
        /// merged into the other.
        /// </summary>
        void MergeClubs(IUnitOfWork uow, FencingClub mergeFrom, FencingClub mergeTo);
    }

    public interface IPersonRepository : IRepository<Person>
    {
        Person GetByMemberNum(IUnitOfWork uow, string memNum);
        /// <summary>
        /// Adds an Authority to the member-number lookup, beside the overload that takes only the
        /// number.
        /// </summary>
        Person GetByMemberNum(IUnitOfWork uow, Authority auth, string memNum);
        IEnumerable<Person> GetSimilarByFirstLast(IUnitOfWork uow, string first, string last, long excludeID);
        IEnumerable<Person> GetSimilarByNickLast(IUnitOfWork uow, string nick, string last, long excludeID);
        IEnumerable<Person> GetByClub(IUnitOfWork uow, FencingClub fc);

        Person GetByFredID(IUnitOfWork uow, int fredID);
        Person GetByFIEID(IUnitOfWork uow, long fieID);

        IEnumerable<Person> GetByLastName(IUnitOfWork uow, string lname);

        IEnumerable<Person> Find(IUnitOfWork uow, PersonSearchCriteria psc, int maxResults);
    }

    /// <summary>
    /// The constraint makes the compiler require every entity type named in the repositories below
    /// to derive from FTEntity.
    /// </summary>
    public interface IRepository<T> where T : FTEntity
    {
        T GetByID(IUnitOfWork uow, long id);
        T GetOrNull(IUnitOfWork uow, long id);

        IEnumerable<T> GetAllUnsorted(IUnitOfWork uow);

        void Persist(IUnitOfWork uow, T obj);
        void Delete(IUnitOfWork uow, T obj);
        void Refresh(IUnitOfWork uow, T obj);

        /// <summary>
        /// The only member here without an IUnitOfWork parameter.
        /// </summary>
        void Remove(T obj);
    }

    public interface IPoolRepository : IRepository<PoolData>
    {
        PoolData GetByQuickID(IUnitOfWork uow, long tournID, int quickID);
        /// <summary>
        /// Pool GUID lookups take a System.Guid, while elimination bout, competitor and pool bout
        /// lookups take the GUID as a string.
        /// </summary>
        PoolData GetByGuid(IUnitOfWork uow, Guid guid);
    }

    public interface IElimBoutRepository : IRepository<EliminationBout>
    {
        EliminationBout GetByQuickID(IUnitOfWork uow, long tournID, int qid);
        EliminationBout GetByGuid(IUnitOfWork uow, string guid);
    }

    /// <summary>
    /// Because it is IDisposable, a unit of work can be scoped with a using statement; the two
    /// methods below open and close transactions within it.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        void BeginTransaction();
        void EndTransaction();

        Guid DatabaseID { get; }
    }

    public interface IAuthorityRepository : IRepository<Authority>
    {
        Authority GetByAbbr(IUnitOfWork uow, string abbr);
        IEnumerable<Authority> GetAllAlphabetical(IUnitOfWork uow);

        Authority GetByCountry(IUnitOfWork uow, Country c);
    }

    public interface ICountryRepository : IRepository<Country>
    {
        Country GetByName(IUnitOfWork uow, string name);
        Country GetByAbbr(IUnitOfWork uow, string abbr);
        IEnumerable<Country> GetAllAlphabetical(IUnitOfWork uow, bool bSortbyAbbr);
    }

    public interface IDivisionRepository : IRepository<Division>
    {
        Division GetByName(IUnitOfWork uow, Authority auth, string name);
        Division GetByAbbr(IUnitOfWork uow, Authority auth, string abbr);
        /// <summary>
        /// Unlike the name and abbreviation lookups, this takes no Authority, only a single string.
        /// </summary>
        Division GetByAuthDivStr(IUnitOfWork uow, string authDivStr);

        IEnumerable<Division> GetAll(IUnitOfWork uow, Authority auth);
    }

    public interface ICompetitorRepository : IRepository<Competitor>
    {
        Competitor GetByGuid(IUnitOfWork uow, string guid);
    }

    public interface IPointListRepository : IRepository<StandardPointList>
    {
        IEnumerable<StandardPointList> GetByAuthority(IUnitOfWork uow, Authority auth);
        StandardPointList GetByAbbr(IUnitOfWork uow, Authority auth, string abbr);
    }

    public interface IODFMessageVersionRepository : IRepository<ODFMessageVersion>
    {
        /// <summary>
        /// Returns a plain int version number for a message, not an ODFMessageVersion entity.
        /// </summary>
        int GetVersionNum(IUnitOfWork uow, ODFMessage odf);
    }

    public interface IPoolBoutRepository: IRepository<PoolBout>
    {
        /// <summary>
        /// Finds a bout by its pool ID and two competitor IDs.
        /// </summary>
        PoolBout GetByCompetitorIDs(IUnitOfWork uow, long poolID, long compID1, long compID2);
        PoolBout GetByGuid(IUnitOfWork uow, string guid);
    }

    public interface IRemoteMonitorConfigRepository : IRepository<RemoteMonitorConfig>
    {
        RemoteMonitorConfig GetByCode(IUnitOfWork uow, string code);
    }

    public interface IABCTeamMatchRepository : IRepository<ABCTeamMatch>
    {
        ABCTeamMatch GetByQuickID(IUnitOfWork uow, long tournID, int quickID);
    }

    public interface IAgeLimitRepository : IRepository<AgeLimit>
    {
        IEnumerable<AgeLimit> GetAll(IUnitOfWork uow, Authority auth);
        AgeLimit GetByAbbr(IUnitOfWork uow, Authority auth, string abbr);
    }

    public interface IAppSettingRepository : IRepository<AppSetting>
    {
        AppSetting GetByName(IUnitOfWork uow, string name);
    }
}
