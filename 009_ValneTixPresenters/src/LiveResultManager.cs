using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using log4net;
using System.IO;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.LiveResults;

namespace ValneTix.Presenters
{
  /// <summary>
  /// Manager class for tournament live results. States are:
  /// Idle -- Nothing going on
  /// Uploading -- publish is in progress
  /// </summary>
  public class LiveResultManager
  {
    #region Static, Settings

    /// <summary>The logger</summary>
    private static readonly ILog s_log = LogManager.GetLogger(typeof(LiveResultManager));

    /// <summary>
    /// Update the index file only every X minutes [0-default setting in LiveResultDataSerializer]
    /// </summary>
    [FTPreference("LiveResults")]
    public static int LiveResultsUpdateMinutes = 1;
    /// <summary>Delete temporary copies of uploaded files.</summary>
    [FTPreference("LiveResults")]
    public static bool DeleteTempFiles = true;
    /// <summary>If TRUE create and upload the index file.</summary>
    [FTPreference("LiveResults")]
    public static bool IncludeIndex = true;
    /// <summary>If TRUE include nav controls, otherwise just the event table snapshot.</summary>
    [FTPreference("LiveResults")]
    public static bool IncludeNav = true;
    /// <summary>Logo file to use.</summary>
    [FTPreference("LiveResults")]
    public static string LogoFile = "";
    /// <summary>If TRUE upload with FTP.</summary>
    [FTPreference("LiveResults")]
    public static bool UseFtp = false;
    /// <summary>If TRUE copy to the file system.</summary>
    [FTPreference("LiveResults")]
    public static bool UseFileSystem = false;
    /// <summary>If TRUE upload to FTLive.net.</summary>
    [FTPreference("LiveResults")]
    public static bool UseFTLive = true;
    /// <summary>Upload token for FTLive.net.</summary>
    [FTPreference("LiveResults")]
    public static string FTLiveToken = "";
    /// <summary>If not empty use this URL field in upload metadata.</summary>
    [FTPreference("LiveResults")]
    public static string AltUrl = "";                   
    /// <summary>Default tournament City for uploads.</summary>
    [FTPreference("LiveResults")]
    public static string DefaultCity = "";
    /// <summary>Default tournament State for uploads.</summary>
    [FTPreference("LiveResults")]
    public static string DefaultState = "";
    /// <summary>Default tournament Country for uploads.</summary>
    [FTPreference("LiveResults")]
    public static string DefaultCountry = "";

    /// <summary>
    /// These are static, so only one upload of each kind runs across all manager instances. The
    /// completion callbacks clear them.
    /// </summary>
    private static LiveResultPublisherThread s_lrThread = null;
    private static HostedLiveResultPublisherThread s_hlrThread = null;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor for the live results manager
    /// </summary>
    /// <param name="tournID">Tournament to publish</param>
    public LiveResultManager(long tournID)
    {
      // Transports are fixed from the preferences at construction. Later preference changes take
      // effect only through a new manager or the Transports setter.
      m_tournID = tournID;
      if (UseFtp)
        m_transports.Add(new FtpTransport());
      if (UseFileSystem)
        m_transports.Add(new FileShareTransport());
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Returns the tournament object instance being managed
    /// </summary>
    public long TournamentID
    {
      get { return m_tournID; }
    }


    /// <summary>
    /// Returns the state of the thing. True if t selected, false if not.
    /// </summary>
    public bool Enabled
    {
      get { return m_bEnabled; }
      set { m_bEnabled = value; }
    }

    /// <summary>
    /// Returns a list of transport objects used to publish
    /// </summary>
    public List<ILiveResultTransport> Transports
    {
      get { return m_transports; }
      set { m_transports = value; }
    }

    /// <summary>
    /// Returns the last error description.  Or empty string if no error.
    /// </summary>
    public string LastError
    {
      set { m_lastError = value; }
      get { return m_lastError; }
    }

    /// <summary>
    /// Returns the current state of the live results manager
    /// </summary>
    public LiveResultsState CurState
    {
      get { return m_curState; }
    }

    /// <summary>
    /// Set to TRUE to force a publish of all snapshots once
    /// </summary>
    public bool ForceNextPublishHtml
    {
      get { return m_bForceNextPubHtml; }
      set { m_bForceNextPubHtml = value; }
    }
    /// <summary>
    /// Set to TRUE to force a publish of all hosted result objects once
    /// </summary>
    public bool ForceNextPublishHLR
    {
      get { return m_bForceNextPubHLR; }
      set { m_bForceNextPubHLR = value; }
    }

    #endregion

    #region Public and Private Methods

    /// <summary>
    /// Publish the list of given tournament events
    /// </summary>
    /// <param name="t">Tournament of events</param>
    public void PublishFtpFileResults(Tournament t, Version ftVer, ILiveResultDataSerializer ser, bool bUsingServer)
    {
      // LastError is reset even when the publish is then skipped because the manager is disabled
      // or busy.
      m_lastError = string.Empty;
      if (!m_bEnabled)
        return;
      // A request made while the previous upload is still running is dropped, not queued.
      if (s_lrThread != null)
      {
        s_log.Info("FLR upload in progress, skipping this publish.");
        return;
      }
      // create a temp folder to work in
      string tempFolder;
      try
      {
        // A random folder per publish keeps each run's files apart. The files are left in place
        // for the upload thread.
        tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(tempFolder);
        s_log.DebugFormat("Created temporary folder: {0}", tempFolder);
      }
      catch(Exception e)
      {
        m_lastError = string.Format("Unable to create temporary folder: {0}", e.Message);
        s_log.Error(m_lastError);
        return;
      }
      /*
       * Serialization will parse numbers, so set to the application culture 
       * for consistent results for all tables
       */
      var oldCulture = Thread.CurrentThread.CurrentCulture;
      Thread.CurrentThread.CurrentCulture = CultureManager.CurrentCulture;
      /*
       * Create this tournaments's snapshot files, ignoring
       * events whose published flag is false or which have no change since
       * their last publish date.
       */
      var snapshotFileNames = CreateSnapshots(t, tempFolder, ftVer, ser, bUsingServer);
      // create the tournament index
      string indexFileName = null;
      if (IncludeIndex)
        indexFileName = CreateIndex(t, tempFolder, ftVer, ser);
      // reset culture
      Thread.CurrentThread.CurrentCulture = oldCulture;
      /*
       * Upload all snapshot files (and the index file - if it exists) in the 
       * background.
       */
      s_lrThread = new LiveResultPublisherThread(tempFolder, indexFileName, snapshotFileNames, m_bForceNextPubHtml, 
                                                        m_transports, OnFtpFileUploadComplete);
      // The thread receives the current HTML force flag. Unlike the hosted path, the flag is not
      // cleared here.
      s_lrThread.Startup();
      // set state to Publishing
      m_curState = LiveResultsState.Uploading;
    }

    /// <summary>
    /// Publish to HostedLiveResults
    /// </summary>
    public void PublishHostedResults(long tournID, Version ftVer, ILiveResultDataSerializer ser)
    {
      m_lastError = string.Empty;
      if (!m_bEnabled)
        return;
      if (s_hlrThread != null)
      {
        s_log.Info("HLR upload in progress, skipping this publish.");
        return;
      }
      s_hlrThread = new HostedLiveResultPublisherThread(tournID, ftVer, m_bForceNextPubHLR, ser,
                                                        OnHLRUploadComplete);
      // The force flag is one-shot. It is consumed as soon as a publish starts and is set again
      // only by OnHLRUploadComplete after a server-side error.
      m_bForceNextPubHLR = false;
      s_hlrThread.Startup();
      m_curState = LiveResultsState.Uploading;
    }

    /// <summary>
    /// Callback from snapshot publisher thread 
    /// </summary>
    private void OnFtpFileUploadComplete(string errStr)
    {
      // Clearing the reference first lets the next publish start once this callback has run.
      s_lrThread = null;
      if (!string.IsNullOrEmpty(errStr))
      {
        // Forgetting sizes and times makes every event look new, so the next run rebuilds and
        // uploads every snapshot.
        m_lastFileSize.Clear();
        m_lastPublished.Clear();
        LastError = errStr;
        m_curState = LiveResultsState.Error;
      }
      else
      {
        m_curState = LiveResultsState.Idle;
      }
    }
    private void OnHLRUploadComplete(string errStr, HttpStatusCode errCode)
    {
      s_hlrThread = null;
      if (!string.IsNullOrEmpty(errStr))
      {
        // This also clears the snapshot publish times, so the next file publish resends every
        // event.
        m_lastPublished.Clear();
        LastError = errStr;
        // Status 400 or above, except 418, forces a full resend next time. Lower codes and 418
        // keep incremental publishing.
        if (errCode >= HttpStatusCode.BadRequest && errCode != (HttpStatusCode)418)
        {
          /*
           * Some sort of server-side error occurred.  Next publish attempt, we should 
           * default to publish all objects to (hopefully) repair the data
           */
          m_bForceNextPubHLR = true;
          s_log.InfoFormat("HLR publish returned error {0}, next publish will force publish all.", errCode);
        }
        else
        {
          s_log.InfoFormat("HLR publish returned error {0}, next publish will NOT force publish all.", errCode);
        }
        m_curState = LiveResultsState.Error;
      }
      else
      {
        m_curState = LiveResultsState.Idle;
      }
    }

    /// <summary>
    /// Create an index file with the given events
    /// </summary>
    private string CreateIndex(Tournament t, string tempFolder, Version ftVer, ILiveResultDataSerializer ser)
    {
      // The index covers only events marked for live results, ordered by date and time, and is
      // given the known last publish times.
      var events = t.Events.Where(e => e.PublishOnLiveResults).OrderBy(e => e.DateAndTime).ToList();
      string filePath;
      try
      {
        filePath = ser.SerializeIndex(t, events, m_lastPublished, tempFolder, ftVer);
        s_log.DebugFormat("Created result index file {0}", filePath);
      } 
      catch (Exception e)
      {
        // A failure yields null, so the upload goes ahead with snapshots only.
        m_lastError = string.Format("Error while creating index file: {0}", e.Message);
        s_log.Error(m_lastError, e);
        filePath = null;
      }
      return filePath;
    }

    /// <summary>
    /// For each event, create a snapshot file.  Skip an event if not published
    /// or has no data to publish.
    /// </summary>
    /// <returns>List of successfully created snapshot files</returns>
    private List<string> CreateSnapshots(Tournament t, string tempFolder, Version ftVer, ILiveResultDataSerializer ser, bool bUsingServer)
    {
      // for each fencing event
      IAuthorityData authData = null;
      var snapshotFileNames = new List<string>();
      foreach (var ev in t.Events.Where(e => e.PublishOnLiveResults))
      {
        // An event never published by this manager keeps MinValue and is always forced.
        var lastPubTime = DateTime.MinValue;
        var forceCurrentFile = m_bForceNextPubHtml;
        if (m_lastPublished.ContainsKey(ev.ID))
        {
          lastPubTime = m_lastPublished[ev.ID];
        }
        else
        {
          forceCurrentFile = true;
        }
        // First, see if this event is the same as the last publish
        if (authData == null)
        {
          // Authority data comes from the first event's tournament and is reused for every event.
          authData = AuthDataFactory.GetAuthData(ev.ParentTournament.Authority);
        }
        string tmpFileName = null;
        bool hasChanged = false;
        // With a server, change is detected by comparing the new snapshot's size with the last
        // uploaded size, so an edit that keeps the same size goes unnoticed. Without a server,
        // LastChangeForSave is compared with the local publish time.
        if (bUsingServer)
        {
          if (!m_lastFileSize.ContainsKey(ev.ID))
          {
            // no existing file
            hasChanged = true;
            s_log.DebugFormat("Event ID {0} has no recorded file size, need to publish", ev.ID);
          }
          else
          {
            // check size of temp file
            tmpFileName = CreateSnapshot(ev, tempFolder, ftVer, authData.HasDivisions, ser);
            // A null snapshot from a serialization failure counts as unchanged here.
            if (tmpFileName != null && new FileInfo(tmpFileName).Length != m_lastFileSize[ev.ID])
            {
              // change in size
              hasChanged = true;
              s_log.DebugFormat("Event ID {0} file sizes differ, need to publish", ev.ID);
            }
          }
        }
        else
        {
          // compare last change date to last save date - this relies on pure UTC on both client machines.. can't trust this very long-term
          hasChanged = ev.LastChangeForSave > lastPubTime;
          s_log.DebugFormat("Event ID {0} changed since last publish, need to publish", ev.ID);
        }
        if (forceCurrentFile || hasChanged)
        {
          // it has changed, so create the snapshot file
          if (tmpFileName == null)
          {
            // might have created above when calculating the file size, don't redo that work 
            tmpFileName = CreateSnapshot(ev, tempFolder, ftVer, authData.HasDivisions, ser);
          }
          // When serialization fails, neither size nor time is recorded, so the event is tried
          // again next run.
          if (tmpFileName != null)
          {
            // add it to the list
            snapshotFileNames.Add(tmpFileName);
            // The stored time is when the snapshot was built, not when its upload finished. The
            // non-server comparison uses this time.
            var fileInfo = new FileInfo((tmpFileName));
            // set last file size
            m_lastFileSize[ev.ID] = fileInfo.Length;
            // and save the last publish time!
            m_lastPublished[ev.ID] = DateTime.UtcNow;
          }
        }
        else
        {
          // snapshot file hasn't changed, delete tempfile
          s_log.DebugFormat("Event ID {0} hasn't changed, not publishing", ev.ID);
          if (tmpFileName != null)
          {
            try
            {
              File.Delete(tmpFileName);
            }
            catch
            {
              // just ignore, we tried
            }
          }
        }
      }
      return snapshotFileNames;
    }

    /// <summary>
    /// Create a single snapshot file
    /// </summary>
    private string CreateSnapshot(FencingEvent ev, string tempFolder, Version ftVer, bool bHasDivs, ILiveResultDataSerializer ser)
    {
      string filePath;
      try
      { 
        // Each flag is one bit of the tournament's live-result settings, for example 1, 2, 4 and
        // so on up to 32. Bit 2 applies only when the authority has divisions.
        filePath = ser.SerializeEvent(ev, tempFolder, ftVer,
          LiveResultsSettings.IsSet(ev.ParentTournament, 1),
          bHasDivs && LiveResultsSettings.IsSet(ev.ParentTournament, 2),
          LiveResultsSettings.IsSet(ev.ParentTournament, 4),
          LiveResultsSettings.IsSet(ev.ParentTournament, 8),
          LiveResultsSettings.IsSet(ev.ParentTournament, 16),
          LiveResultsSettings.IsSet(ev.ParentTournament, 32));
        s_log.DebugFormat("Created event snapshot file {0}", filePath);
      }
      catch (Exception e)
      {
        // Each failure overwrites m_lastError, so only the last error message remains.
        m_lastError = string.Format("Error while creating snapshot file: {0}", e.Message);
        s_log.Error(m_lastError, e);
        filePath = null;
      }
      return filePath;
    }
    #endregion

    #region Private Members
    private long m_tournID = 0;                                       // tournamentID
    private bool m_bEnabled = false;                                  // true if enabled
    private LiveResultsState m_curState = LiveResultsState.Idle;     // current state
    private bool m_bForceNextPubHtml = false;                                 // true if we need to force-publish next time
    private bool m_bForceNextPubHLR = false;                                  // true if we need to force-publish next time
    
    private List<ILiveResultTransport> m_transports = new List<ILiveResultTransport>();// transports to use
    private Dictionary<long, DateTime> m_lastPublished = new Dictionary<long, DateTime>();// last publish dates for fencing events
    /// <summary>
    /// Sizes are recorded only for snapshots that were built, whether or not their upload later
    /// succeeds.
    /// </summary>
    private Dictionary<long, long> m_lastFileSize = new Dictionary<long, long>();     // most recent file sizes for comparison, don't upload if no change
    private string m_lastError = string.Empty;                        // last error message or empty string
    #endregion
  }
}
