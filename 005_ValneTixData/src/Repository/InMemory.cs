/*
 * In-memory repositories for the tournament model. Each repository's Persist resolves
 * ITournamentRepository through IoC, walks the object's parent links up to its owning Tournament,
 * and persists that tournament, so saving any child saves the whole tree. Lookups fetch the store
 * from the inherited GetDataStore and scan its values in order, returning the first match or null.
 * MemoryMasterRepository keeps process-wide static dictionaries of per-type stores and ID
 * counters, with optional type remapping so several types can share one store and one counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate;
using ValneTix.Common;

namespace ValneTix.Data.Repository
{
  /// <summary>
  /// The JetBrains attribute marks the type as used even with no direct code reference, so analysis
  /// does not flag these repository classes as unused.
  /// </summary>
  [UsedImplicitly]
  class MemoryABCTeamMatchRepository : MemoryRepositoryBase<ABCTeamMatch>, IABCTeamMatchRepository
  {
    /// <summary>
    /// The match itself is not stored here; the chain match → bout → round → event → tournament
    /// must be fully set, or a NullReferenceException is thrown.
    /// </summary>
    public override void Persist(IUnitOfWork uow, ABCTeamMatch obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentBout.ParentRound.ParentEvent.ParentTournament);
    }

    public ABCTeamMatch GetByQuickID(IUnitOfWork uow, long tournID, int quickID)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        // The foreach casts every value to ABCTeamMatch, so a store holding any other entity type
        // throws InvalidCastException.
        foreach (ABCTeamMatch x in ds.Values)
        {
          // Both QuickID and the owning tournament's ID must match, so an entry with the same
          // QuickID under another tournament is skipped.
          if (x.QuickID == quickID && x.ParentBout.ParentRound.ParentEvent.ParentTournament.ID == tournID)
            return x;
        }
      }

      // Reached when the store is null or nothing matched.
      return null;
    }
  }

  [UsedImplicitly]
  class MemoryElimTreeRepository : MemoryRepositoryBase<EliminationTree>, IElimTreeRepository
  {
    public override void Persist(IUnitOfWork uow, EliminationTree obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentRound.ParentEvent.ParentTournament);
    }
  }

  [UsedImplicitly]
  class MemoryEventFencerRepository : MemoryRepositoryBase<EventFencer>, IEventFencerRepository, ICompetitorVisitor
  {
    public override void Persist(IUnitOfWork uow, EventFencer obj)
    {
      // The unit of work travels as the visitor argument; VisitIndividual and VisitTeam read it
      // back from args[0].
      obj.ParentCompetitor.AcceptVisitor(this, uow);
    }

    public object VisitIndividual(Individual ind, params object[] args)
    {
      // args[0] must be the IUnitOfWork passed by Persist; an empty args array throws
      // IndexOutOfRangeException.
      IUnitOfWork uow = (IUnitOfWork)args[0];
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, ind.ParentEvent.ParentTournament);
      return null;
    }

    public object VisitTeam(Team t, params object[] args)
    {
      IUnitOfWork uow = (IUnitOfWork)args[0];
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, t.ParentEvent.ParentTournament);
      return null;
    }
  }

  [UsedImplicitly]
  class MemoryCompetitorRepository : MemoryRepositoryBase<Competitor>, ICompetitorRepository, ICompetitorVisitor
  {
    public Competitor GetByGuid(IUnitOfWork uow, string guid)
    {
      // A string that is not a valid Guid returns null without scanning the store.
      if (!Guid.TryParse(guid, out Guid g))
        return null;

      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (Competitor x in ds.Values)
        {
          if (x.Guid == g)
            return x;
        }
      }

      return null;
    }

    public override void Persist(IUnitOfWork uow, Competitor obj)
    {
      obj.AcceptVisitor(this, uow);
    }

    public object VisitIndividual(Individual ind, params object[] args)
    {
      IUnitOfWork uow = (IUnitOfWork)args[0];
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, ind.ParentEvent.ParentTournament);
      return null;
    }

    public object VisitTeam(Team t, params object[] args)
    {
      IUnitOfWork uow = (IUnitOfWork)args[0];
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, t.ParentEvent.ParentTournament);
      return null;
    }
  }

  [UsedImplicitly]
  class MemoryElimBoutRepository : MemoryRepositoryBase<EliminationBout>, IElimBoutRepository
  {
    public EliminationBout GetByQuickID(IUnitOfWork uow, long tournID, int quickID)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (EliminationBout x in ds.Values)
        {
          // Elimination bouts reach their tournament through table → tree → round → event, a
          // longer chain than pool or match lookups.
          if (x.QuickID == quickID && x.ParentTable.ParentTree.ParentRound.ParentEvent.ParentTournament.ID == tournID)
            return x;
        }
      }

      return null;
    }

    public EliminationBout GetByGuid(IUnitOfWork uow, string guid)
    {
      if (!Guid.TryParse(guid, out Guid g))
        return null;

      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (EliminationBout x in ds.Values)
        {
          if (x.Guid == g)
            return x;
        }
      }

      return null;
    }

    public override void Persist(IUnitOfWork uow, EliminationBout obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentTable.ParentTree.ParentRound.ParentEvent.ParentTournament);
    }
  }

  [UsedImplicitly]
  class MemoryEventRepository : MemoryRepositoryBase<FencingEvent>, IEventRepository
  {
    public override void Persist(IUnitOfWork uow, FencingEvent obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentTournament);
    }
  }

  [UsedImplicitly]
  class MemoryBoutActionRepository : MemoryRepositoryBase<BoutAction>, IBoutActionRepository
  {
    public override void Persist(IUnitOfWork uow, BoutAction obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentBout.ParentRound.ParentEvent.ParentTournament);
    }
  }

  [UsedImplicitly]
  class MemoryODFMessageVersionRepository : MemoryRepositoryBase<ODFMessageVersion>, IODFMessageVersionRepository
  {
    /// <summary>
    /// Returns an integer. If odf object present in tournament prior, returns ODFMessageVersion.MessageVer before incremented.
    /// If odf object at version 0, returns 0
    /// </summary>
    public int GetVersionNum(IUnitOfWork uow, ODFMessage odf)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (ODFMessageVersion v in ds.Values)
        {
          // A version record is keyed by six fields: tournament, competition code, RSC, document
          // type, subtype and source code.
          if (v.Tournament.ID == odf.Tournament.ID &&
            v.CompetitionCode == odf.Tournament.ODFSettings.CompCode &&
            v.RSC == odf.RSC &&
            v.DocumentType == odf.DocumentType &&
            v.DocumentSubtype == odf.DocumentSubtype &&
            v.Source == odf.Tournament.ODFSettings.SourceCode)
          {
            // Postfix increment returns the stored value and then raises it, so a record at 3
            // gives the caller 3 and holds 4 afterwards.
            return v.MessageVer++;
          }
        }

        // if it's not present, then create it and persist it with zero for documents.  That
        // way, the next time we export, the version number will be 1.
        ODFMessageVersion v2 = new ODFMessageVersion(odf);
        // Subtracting one on return gives the caller the value before this increment, matching
        // what the postfix branch above returns.
        v2.MessageVer++;
        // The new record is stored under the ODFMessageVersion type and also added to the
        // tournament, so the next export finds it in the scan above.
        PersistType(typeof(ODFMessageVersion), v2);
        // store in the tournament
        odf.Tournament.AddMessageVersion(v2);

        return v2.MessageVer - 1;
      }

      // With no store, 0 is returned and no record is created.
      return 0;
    }
  }

  [UsedImplicitly]
  class MemoryFeedRepository : MemoryRepositoryBase<Feed>, IFeedRepository
  {
    public override void Persist(IUnitOfWork uow, Feed obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentTournament);
    }

    /// <summary>
    /// Unlike the scanning lookups, this reads the dictionary by key.
    /// </summary>
    public override Feed GetByID(IUnitOfWork uow, long id)
    {
      // we need to strike out at the top of the tree because we already have a tournament that has a copy
      // of all the events in it.  So we can't call GetByID for the events, as that would create duplicates.
      Dictionary<long, FTEntity> ds = GetDataStore();
      if (ds == null || ds.Count == 0)
        return null;

      // The as cast yields null if the entry under that ID is not a Feed.
      return ds.ContainsKey(id) ? ds[id] as Feed : null;
    }
  }

  /// <summary>
  /// All state is static, so every repository in the process shares these stores; keys are always
  /// the remapped type.
  /// </summary>
  public static class MemoryMasterRepository
  {
    static Dictionary<Type, Dictionary<long, FTEntity>> s_masterDataStore = new Dictionary<Type, Dictionary<long, FTEntity>>();
    static Dictionary<Type, long> s_nextIDStore = new Dictionary<Type, long>();
    /// <summary>
    /// Maps a type to the type whose store and counter it uses instead.
    /// </summary>
    static Dictionary<Type, Type> s_remappedTypes = new Dictionary<Type, Type>();

    public static void RegisterTypeRemapping(Type typeFrom, Type typeTo)
    {
      // The first registration for a type wins; later ones for the same source type are ignored.
      if (!s_remappedTypes.ContainsKey(typeFrom))
        s_remappedTypes.Add(typeFrom, typeTo);
    }

    private static Type RemapType(Type t)
    {
      if (s_remappedTypes.ContainsKey(t))
        return s_remappedTypes[t];

      return t;
    }
    
    /// <summary>
    /// Creates the store on first request and starts that type's counter at 1, so the first
    /// GetNextID returns 1.
    /// </summary>
    public static Dictionary<long, FTEntity> GetDataStoreForType(Type t)
    {
      t = RemapType(t);
      if (!s_masterDataStore.ContainsKey(t))
      {
        s_masterDataStore.Add(t, new Dictionary<long, FTEntity>());
        s_nextIDStore.Add(t, 1);
      }

      return s_masterDataStore[t];
    }

    public static long GetNextID(Type t)
    {
      t = RemapType(t);
      // The dictionary indexer throws KeyNotFoundException unless GetDataStoreForType was called
      // first for this type or its remapped target.
      long rv = s_nextIDStore[t];
      s_nextIDStore[t]++;
      return rv;
    }

    public static void SetNextID(Type t, long id)
    {
      t = RemapType(t);
      // Only ever raises the counter: with counter 5, id 9 sets it to 10, while id 3 leaves it at
      // 5.
      if (s_nextIDStore[t] <= id)
        s_nextIDStore[t] = id + 1;
    }

    public static void ResetAll()
    {
      // Remappings in s_remappedTypes survive a reset; only stores and counters are cleared.
      s_masterDataStore.Clear();
      s_nextIDStore.Clear();
      // Forces a collection so the entities just released are reclaimed now.
      GC.Collect();
    }

    public static void DumpObjects()
    {
      Console.WriteLine("Master DataStore contains {0} types:", s_masterDataStore.Count);
      foreach (Type t in s_masterDataStore.Keys)
      {
        Dictionary<long, FTEntity> dataStore = s_masterDataStore[t];
        Console.WriteLine("Type {0}: {1} objects, nextID={2}", t, dataStore.Count, s_nextIDStore[t]);
        foreach (long id in dataStore.Keys)
          Console.WriteLine("  [{0}] {1}", id, dataStore[id]);
      }
    }
  }

  [UsedImplicitly]
  class MemoryPoolBoutRepository : MemoryRepositoryBase<PoolBout>, IPoolBoutRepository
  {
    public PoolBout GetByCompetitorIDs(IUnitOfWork uow, long poolID, long compID1, long compID2)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (PoolBout x in ds.Values)
        {
          // The competitor pair matches in either order, so (A, B) and (B, A) find the same bout.
          if (x.Pool.ID == poolID && x.Competitor1.ID == compID1 && x.Competitor2.ID == compID2)
            return x;
          else if (x.Pool.ID == poolID && x.Competitor1.ID == compID2 && x.Competitor2.ID == compID1)
            return x;
        }
      }

      return null;
    }

    public PoolBout GetByGuid(IUnitOfWork uow, string guid)
    {
      if (!Guid.TryParse(guid, out Guid g))
        return null;

      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (PoolBout x in ds.Values)
        {
          if (x.Guid == g)
            return x;
        }
      }

      return null;
    }

    public override void Persist(IUnitOfWork uow, PoolBout obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.Pool.ParentRound.ParentEvent.ParentTournament);
    }
  }

  [UsedImplicitly]
  class MemoryPoolRepository : MemoryRepositoryBase<PoolData>, IPoolRepository
  {
    public override void Persist(IUnitOfWork uow, PoolData obj)
    {
      IRepository<Tournament> tournRepository = IoC.Resolve<ITournamentRepository>();
      tournRepository.Persist(uow, obj.ParentRound.ParentEvent.ParentTournament);
    }

    public PoolData GetByQuickID(IUnitOfWork uow, long tournID, int quickID)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (PoolData x in ds.Values)
        {
          if (x.QuickID == quickID && x.ParentRound.ParentEvent.ParentTournament.ID == tournID)
            return x;
        }
      }

      return null;
    }

    /// <summary>
    /// Takes a Guid directly, so unlike the string overloads no parsing step can return null early.
    /// </summary>
    public PoolData GetByGuid(IUnitOfWork uow, Guid guid)
    {
      Dictionary<long, FTEntity> ds = GetDataStore();

      if (ds != null)
      {
        foreach (PoolData x in ds.Values)
        {
          if (x.Guid == guid)
            return x;
        }
      }

      return null;
    }
  }

  /// <summary>
  /// Adds nothing; all lookup and persist behavior comes from MemoryRepositoryBase&lt;Referee&gt;.
  /// </summary>
  [UsedImplicitly]
  class MemoryRefereeRepository : MemoryRepositoryBase<Referee>, IRefereeRepository
  {
  }
}
