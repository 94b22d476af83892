using System;
using System.Collections.Generic;
using ValneTix.Model.Repository;

namespace ValneTix.Model.DBSync
{
  /// <summary>
  /// T is expected to be an enum of syncable fields. Each field gets exactly one mode entry.
  /// </summary>
  public class ObjectSynchronizer<T>
  {
    /// <summary>
    /// Constructor when we don't have a mode set: set everything to the default mode
    /// </summary>
    protected ObjectSynchronizer(IUnitOfWork uow, ObjectSyncMode defaultMode)
    {
      this.m_uow = uow;
      foreach (T syncField in Enum.GetValues(typeof(T)))
      {
        m_syncModes.Add(syncField, defaultMode);
      }
    }
    /// <summary>
    /// Constructor when we have persistent modes set: only set unspecified modes
    /// </summary>
    protected ObjectSynchronizer(IUnitOfWork uow, Dictionary<T,ObjectSyncMode> oldModes, ObjectSyncMode defaultMode)
    {
      this.m_uow = uow;
      foreach (T syncField in Enum.GetValues(typeof(T)))
      {
        // oldModes must hold every enum value, or the indexer throws KeyNotFoundException.
        ObjectSyncMode mode = oldModes[syncField];
        // Fields stored as ManualUnlessInternalUnknown are replaced by the caller's default, and
        // every other stored mode is kept.
        if (mode == ObjectSyncMode.ManualUnlessInternalUnknown)
          m_syncModes.Add(syncField, defaultMode);
        else
          m_syncModes.Add(syncField, mode);
      }
    }

    public void SetSyncMode(T f, ObjectSyncMode syncMode)
    {
      // The indexer adds a mode if it is missing and overwrites one that is already set.
      m_syncModes[f] = syncMode;
    }

    protected IUnitOfWork m_uow;
    protected Dictionary<T, ObjectSyncMode> m_syncModes = new Dictionary<T, ObjectSyncMode>();
  }
}
