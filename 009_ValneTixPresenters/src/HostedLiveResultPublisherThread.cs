using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Net;
using log4net;
using ValneTix.Common;
using ValneTix.Model.LiveResults;
using ValneTix.Model.Core;


namespace ValneTix.Presenters
{
  /// <summary>
  /// Thread for publishing data to HostedLiveResults
  /// </summary>
  class HostedLiveResultPublisherThread : FTWorkerThread
  {
    #region Data Members
    private ILog m_log = LogManager.GetLogger(typeof(HostedLiveResultPublisherThread));     // logging
    private long m_tournID;                                                       // tournID to publish
    private Version m_ftVersion;                                                  // FTLive tool version
    private bool m_bPublishAll;                                                   // true if publish all
    private ILiveResultDataSerializer m_serializer;                               // data serializer instance
    private string m_bPublishError;                                               // collect errors
    private HttpStatusCode m_bLastError;                                          // HTTP response code from FTLive
    private Action<string, HttpStatusCode> m_completeFunc;                        // Method to call when the thread is complete
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public HostedLiveResultPublisherThread(long tournID, Version ftVer, bool bPublishAll, ILiveResultDataSerializer ser, Action<string, HttpStatusCode> completeFunc)
    {
      m_tournID = tournID;
      m_ftVersion = ftVer;
      m_bPublishAll = bPublishAll;
      m_serializer = ser;
      m_completeFunc = completeFunc;
    }
    #endregion

    #region FTWorkerThread Overrides

    /// <summary>
    /// Initialize the thread, no wait
    /// </summary>
    /// <param name="stateInfo"></param>
    /// <returns></returns>
    protected override bool OnThreadStartup(object stateInfo)
    {
      return true;
    }

    /// <summary>
    /// Always return false, we just want to run once
    /// </summary>
    /// <param name="stateInfo"></param>
    /// <returns></returns>
    protected override bool OnThreadUpdate(object stateInfo)
    {
      // One timestamp and one GUID tag the whole run, so every type posted in it shares them, both
      // in the posts and in the log lines.
      var publishTime = DateTime.UtcNow;                                          // timestamp
      var publishGuid = Guid.NewGuid();                                           // guid for this publish
      try
      {
        var collector = new HostedLiveResultDataCollector( m_tournID, m_ftVersion, m_bPublishAll );  // the collector
        List<HLRPublishItemList> itemList;
        using (collector)
        {
          m_bPublishError = "";         
          itemList = collector.Collect();                                         // get the list of things to publish
          if (itemList.Any())                                                     // do we have anything to publish?
          {
            m_log.Info($"[{publishGuid:D}] Beginning publish of {itemList.Count} types: {string.Join(",", itemList.OrderBy(i => i.Priority).Select(i => i.Type))}");
            // Lower Priority values are posted first. The first failure stops the loop, and the
            // later types are not posted.
            foreach (var item in itemList.OrderBy(i => i.Priority))               // publish in priority order
            {
              // A null return means success. Any string is the error text, and m_bLastError
              // receives the HTTP status.
              var lastError = m_serializer.PostHLRData(item.Type, item.Items.ToArray(), 
                publishTime, publishGuid, out m_bLastError); // post it
              if (lastError == null)
              {
                m_log.Info($"[{publishGuid:D}] Published {item.Items.Count} {item.Type}");
              }
              else                                                                // proper error
              {
                m_bPublishError = lastError;
                // On 403 the loop stops without writing an error file.
                if (m_bLastError == HttpStatusCode.Forbidden)
                  break;                                                          // auth error probably means this will fail for all types
                WriteErrorData(publishTime, publishGuid.ToString("D"), lastError, itemList);
                break;
              }
            }
          }
        }
        // Any error blocks every LastPublish update, even for types that posted before the
        // failure, so the next collect offers them again.
        if (itemList.Any() && string.IsNullOrEmpty(m_bPublishError))              // don't update if the publish failed
        {
          var updater = new HostedLiveResultObjectUpdater();                      // the updater thing
          using (updater)
          {
            updater.UpdateLastPublishedTimes(itemList);                           // fix LastPublish property on objects
          }
        }
      } 
      catch (Exception e)
      {
        // Exceptions are logged and swallowed so the thread still ends and OnThreadShutdown still
        // reports back.
        m_log.Warn("Ignoring Exception during HLR publish", e);
        if (string.IsNullOrEmpty(m_bPublishError))
          m_bPublishError = string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message;
      }
      // Returning false ends the thread after this single pass.
      return false;
    }

    /// <summary>
    /// Cleanup
    /// </summary>
    /// <param name="stateInfo"></param>
    protected override void OnThreadShutdown(object stateInfo)
    {
      // Hands the error text and status to the manager. An empty error string means success.
      if (m_completeFunc != null)
      {
        m_completeFunc(m_bPublishError, m_bLastError);
      }
    }
    #endregion

    #region Protected and Private Methods
    /// <summary>
    /// Write error data to a log file if upload fails
    /// </summary>
    private void WriteErrorData(DateTime pubTime, string pubGuid, string err, List<HLRPublishItemList> toPublish)
    {
      try
      {
        // The file is named by the publish GUID. It lists every type in the run, including types
        // already posted, with their full serialized items. A write failure only logs a warning.
        var filePath = Path.Combine(PathManager.AppDataPath, "Logs", $"PublishError_{pubGuid}.log");
        using (var sw = new StreamWriter(filePath))
        {
          sw.WriteLine("HLR Publish Error Log");
          sw.WriteLine($"Publish Guid: {pubGuid}");
          sw.WriteLine($"Publish Time: {pubTime:s} (UTC)");
          sw.WriteLine($"FTLive error: {err}");
          sw.WriteLine();
          foreach (var lst in toPublish.OrderBy(i => i.Priority))
          {
            sw.WriteLine($"Publishing {lst.Items.Count} objects of type {lst.Type} (priority {lst.Priority})");
          }
          sw.WriteLine();
          foreach (var lst in toPublish.OrderBy(i => i.Priority))
          {
            sw.WriteLine($"-------- {lst.Type} (priority {lst.Priority})");
            sw.WriteLine($"{m_serializer.SerializeObjectList(lst.Items.ToArray(), true)}");
            sw.WriteLine();
          }
        }
      }
      catch (Exception e)
      {
        m_log.Warn("Unable to save HLR publish error file:" + e.Message);
      }
    }

    #endregion
  }
}
