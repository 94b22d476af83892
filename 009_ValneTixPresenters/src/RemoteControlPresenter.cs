using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Edits remote monitor configurations in memory and writes additions and removals together in
  /// SaveChanges.
  /// </summary>
  public class RemoteControlPresenter : UowPresenter
  {
    private List<RemoteMonitorConfig> m_rmConfigs;
    private List<RemoteMonitorConfig> m_removedConfigs;

    public RemoteControlPresenter(IUnitOfWork uow) : base(uow)
    {
      var rmRepo = GetRepository<IRemoteMonitorConfigRepository>();
      m_rmConfigs = rmRepo.GetAllUnsorted(uow).ToList();
      m_removedConfigs = new List<RemoteMonitorConfig>();
    }

    /// <summary>
    /// Returns the list of remote configs
    /// </summary>
    public IEnumerable<RemoteMonitorConfig> RemoteMonitorConfigs
    {
      get
      {
        return m_rmConfigs;
      }
    }

    /// <summary>
    /// Gets the list of scoreboard feeds
    /// </summary>
    public List<Feed> GetFeeds()
    {
      var feedRepo = GetRepository<IFeedRepository>();
      return feedRepo.GetAllUnsorted(UnitOfWork).ToList();
    }

    /// <summary>
    /// Gets the feed with the specified identifier
    /// </summary>
    public Feed GetFeed(long id)
    {
      var feedRepo = GetRepository<IFeedRepository>();
      return feedRepo.GetOrNull(UnitOfWork, id);
    }

    /// <summary>
    /// Adds a remote monitor configuration
    /// </summary>
    public void AddConfig(RemoteMonitorConfig config)
    {
      m_rmConfigs.Add(config);
    }

    /// <summary>
    /// Removes a remote monitor configuration
    /// </summary>
    public void RemoveConfig(RemoteMonitorConfig config)
    {
      m_rmConfigs.Remove(config);
      // A removed config is remembered so it can be deleted on save. Removing one that was never
      // stored still queues a delete for it.
      m_removedConfigs.Add(config);
    }
    
    /// <summary>
    /// Persists all the changes back to the database.  Call this 
    /// method after you add or delete remote monitor configurations.
    /// </summary>
    public void SaveChanges()
    {
      var rmRepo = GetRepository<IRemoteMonitorConfigRepository>();
      UnitOfWork.BeginTransaction();

      // Persist everything we need to keep
      foreach (var config in m_rmConfigs)
      {
        rmRepo.Persist(UnitOfWork, config);
      }

      // Deletes come after the persists; a config that was removed and then added again is kept.
      // The removed list is never cleared, so a second save repeats
      // the deletes.
      foreach (var config in m_removedConfigs)
      {
        if (m_rmConfigs.Contains(config))
          continue;
        rmRepo.Delete(UnitOfWork, config);
      }

      UnitOfWork.EndTransaction();
    }
  }
}
