/*
 * After a hosted results publish, writes each item's returned publish time back onto the stored
 * object it came from. UpdateLastPublishedTimes walks a fixed list of object kinds, and each kind
 * is matched to its item list by type string. UpdateObjects sets LastPublish through IPublishable.
 * UpdateChildObjects sets a named property on a parent object by reflection, and seeding uses this
 * path to store its time on Round. Lists whose type is not requested are ignored, and items
 * without PublishedAt are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.LiveResults;
using System.Reflection;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Updates local objects' LastPublishOnHLR values after publish
  /// </summary>
  public class HostedLiveResultObjectUpdater : UowPresenter
  {
    /// <summary>
    /// Update LastPublish on objects published
    /// </summary>
    public void UpdateLastPublishedTimes(List<HLRPublishItemList> toPublish)
    {
      UpdateObjects<ITournamentRepository, Tournament>(toPublish, HLR_DTOTypes.kTournament);
      UpdateObjects<IEventRepository, FencingEvent>(toPublish, HLR_DTOTypes.kEvent);
      UpdateObjects<ICompetitorRepository, Competitor>(toPublish, HLR_DTOTypes.kCompetitor);
      UpdateObjects<IEventFencerRepository, EventFencer>(toPublish, HLR_DTOTypes.kEventFencer);
      UpdateObjects<IRoundRepository, Round>(toPublish, HLR_DTOTypes.kRound);
      // Seeding items carry Round IDs, so the time is stored in the Round's SeedingLastPublish
      // property instead of LastPublish.
      UpdateChildObjects<IRoundRepository, Round>(toPublish, HLR_DTOTypes.kSeeding, "SeedingLastPublish");
      UpdateObjects<IPoolRepository, PoolData>(toPublish, HLR_DTOTypes.kPool);
      UpdateObjects<IPoolBoutRepository, PoolBout>(toPublish, HLR_DTOTypes.kPoolBout);
      UpdateObjects<IElimTreeRepository, EliminationTree>(toPublish, HLR_DTOTypes.kElimTree);
      UpdateObjects<IElimBoutRepository, EliminationBout>(toPublish, HLR_DTOTypes.kElimBout);
      UpdateObjects<IRefereeRepository, Referee>(toPublish, HLR_DTOTypes.kReferee);
      UpdateObjects<ITeamEncounterRepository, TeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      // Every team encounter repository gets the same kTeamEncounter item list. Items that a
      // repository's lookup does not yield as IPublishable come back null and are skipped there.
      UpdateObjects<IMixedGenderTeamEncounterRepository, MixedGenderTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<IDiscreteBoutTeamEncounterRepository, DiscreteBoutTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<ISixWeaponTeamEncounterRepository, SixWeaponTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<IVetTeamEncounterRepository, VetTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<IParaRelayTeamEncounterRepository, ParaRelayTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<IParaMixedTeamEncounterRepository, ParaMixedTeamEncounter>(toPublish, HLR_DTOTypes.kTeamEncounter);
      UpdateObjects<IABCTeamResultSetRepository, ABCTeamResultsSet>(toPublish, HLR_DTOTypes.kResultSet);
    }

    private static log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(HostedLiveResultObjectUpdater));

    private void UpdateObjects<R,T>(List<HLRPublishItemList> toPublish, string type)
      where R : IRepository<T>
      where T : FTEntity
    {
      // SingleOrDefault throws if two lists share one type string. It returns null, ending the
      // method, when no list has that type.
      var itemList = toPublish.SingleOrDefault(i => i.Type == type);
      if (itemList == null)
        return; // nothing to do
      var updated = itemList.Items.Where(o => o.PublishedAt.HasValue)
        .ToList();
      if (updated.Any())
      {
        var repo = GetRepository<R>();
        s_log.Debug(string.Format("Update {0} objects of type {1}...", updated.Count, type));
        // A single transaction covers every update for this type, and it is opened only when at
        // least one item has a publish time.
        UnitOfWork.BeginTransaction();
        foreach (var o in updated)
        {
          if (o.PublishedAt.HasValue)
          {
            // Objects that are missing or do not implement IPublishable come out null here and are
            // silently skipped.
            var obj = repo.GetOrNull(UnitOfWork, o.SourceObject.ID) as IPublishable;
            if (obj != null)
            {
              obj.LastPublish = o.PublishedAt.Value;
              if (type == HLR_DTOTypes.kEvent)
              {
                var fe = obj as FencingEvent;
                // Clears the one-shot force flag so that the next publish of this event is no
                // longer forced.
                fe.ForcePublishNext = false;
              }
              // Without the server the new time is set only on the loaded object and is not
              // persisted.
              if (AppInitializer.UseServer)
                repo.Persist(UnitOfWork, (T)obj);
            }
          }
        }
        UnitOfWork.EndTransaction();
      }
    }
    private void UpdateChildObjects<R, P>(List<HLRPublishItemList> toPublish, string type, string lastPubField)
      where R : IRepository<P>
      where P : FTEntity
    {
      var itemList = toPublish.SingleOrDefault(i => i.Type == type);
      if (itemList == null)
        return; // nothing to do
      var updated = itemList.Items.Where(o => o.PublishedAt.HasValue)
        .ToList();
      if (updated.Any())
      {
        var repo = GetRepository<R>();
        foreach (var o in updated)
        {
          if (o.PublishedAt.HasValue)
          {
            // The ID of each item names the parent object whose property receives the time.
            P parentObject = repo.GetOrNull(UnitOfWork, o.SourceObject.ID);
            if (parentObject != null)
            {
              Type childType = parentObject.GetType();
              // The property is looked up by name on the object's runtime type, so a subclass
              // property with that name is also found.
              var lastPubField1 = childType.GetProperty(lastPubField);
              if (lastPubField1 != null)
              {
                lastPubField1.SetValue(parentObject, o.PublishedAt.Value);
                // Unlike UpdateObjects, each parent is persisted in its own transaction, and this
                // happens whether or not the server is in use.
                UnitOfWork.BeginTransaction();
                repo.Persist(UnitOfWork, parentObject);
                UnitOfWork.EndTransaction();
              }
              else
              {
                s_log.Warn(string.Format("PropertyInfo for type={0} ({1}) id={2} not found, skipping", type, childType, o.SourceObject.ID));
              }
            }
            else
            {
              s_log.Warn(string.Format("Object type={0} id={1} not found, skipping", type, o.SourceObject.ID));
            }
          }
        }
      }
    }
  }
}
