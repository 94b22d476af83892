/*
 * Decides which events of one tournament to publish as live results and when, and hands the actual
 * transfer to a background publisher thread. User preferences are static fields shared by every
 * manager. Per-event state (the published ID list, last publish time and last snapshot size)
 * decides whether an event has changed. PublishResults either collects hosted data for
 * HostedLiveResultPublisherThread, or writes XML snapshots and an index into a new temp folder for
 * LiveResultPublisherThread, which transforms them to HTML, uploads them through the transport and
 * deletes them. Both threads end by calling OnUploadComplete, which frees the single static thread
 * slot and sets CurState. An error there also clears the change tracking, so the next publish
 * sends everything again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

using ValneTix.Common;
using ValneTix.Model.Core;

using log4net;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// Manages the generation and transfer of live results from the rest of the program
    /// to some external source (generally a website).
    /// </summary>
    /// <remarks>This class only takes care of the work in the middle layer of the live results
    /// "stack" (as far as layers go between the GUI and network/file system, the main code
    /// being <see cref="ValneTix.Model.Core.Tournament"/>).</remarks>
    public class LiveResultManager
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(LiveResultManager));

        /// <summary>
        /// The live-result options below are static, so a change affects every manager instance at
        /// once.
        /// </summary>
        [FTPreference("LiveResults")]
        public static int LiveResultsUpdateMinutes = 5;
        [FTPreference("LiveResults")]
        public static bool DeleteTempFiles = true;
        [FTPreference("LiveResults")]
        public static bool IncludeIndex = true;
        [FTPreference("LiveResults")]
        public static bool IncludeNav = true;
        [FTPreference("LiveResults")]
        public static bool IncludeTempPoolResults = false;
        [FTPreference("LiveResults")]
        public static bool ShowClubs = true;
        [FTPreference("LiveResults")]
        public static bool ShowDivs = true;
        [FTPreference("LiveResults")]
        public static bool ShowCountries = true;
        [FTPreference("LiveResults")]
        public static bool ShowStrips = true;
        [FTPreference("LiveResults")]
        public static bool ShowTimes = true;
        [FTPreference("LiveResults")]
        public static bool ShowRefs = true;
        [FTPreference("LiveResults")]
        public static string LogoFile = "";
        [FTPreference("LiveResults")]
        public static bool UseFtp = true;
        [FTPreference("LiveResults")]
        public static string LiveStrips = "";

        /// <summary>
        /// Only stored and returned by TournamentID; the Tournament itself is passed into
        /// PublishResults.
        /// </summary>
        private long m_tournID;
        private bool m_bEnabled;
        /// <summary>
        /// Event IDs chosen for publishing; SetEventPublished keeps it free of duplicates and
        /// UpdateEventList drops IDs no longer in the tournament.
        /// </summary>
        private List<long> m_publishedEventIDs = new List<long>();
        private LiveResultsState m_curState = LiveResultsState.Idle;
        /// <summary>
        /// UTC time each event's snapshot was last queued for upload, compared against the event's
        /// LastChange in the non-server path.
        /// </summary>
        private Dictionary<long, DateTime> m_lastPublished = new Dictionary<long, DateTime>();
        /// <summary>
        /// Byte length of each event's last queued snapshot, compared in the server path to detect
        /// changes.
        /// </summary>
        private Dictionary<long, long> m_lastFileSize = new Dictionary<long, long>();
        private ILiveResultTransport m_transport;
        /// <summary>
        /// Static, so only one upload can run across all managers; PublishResults skips while it is
        /// non-null and OnUploadComplete clears it.
        /// </summary>
        private static FTWorkerThread s_lrThread = null;
        private string m_lastError = string.Empty;
        /// <summary>
        /// Consumed and cleared by the next PublishResults that actually starts a thread.
        /// </summary>
        private bool m_bForceNextPub;
        private HostedLiveResultManager m_hlrManager = new HostedLiveResultManager();

        public LiveResultManager(long tournID)
        {
            m_tournID = tournID;

            // The transport follows UseFtp as it stands at construction; changing the preference
            // later does not affect an existing manager unless Transport is set.
            if (UseFtp)
            {
                m_transport = new FtpTransport();
            }
            else
            {
                m_transport = new FileShareTransport();
            }
        }

        #region Properties

        /// <summary>
        /// The ID of the tournament that this manager handles live results for
        /// </summary>
        public long TournamentID { get { return m_tournID; } }
        /// <summary>
        /// Whether this manager is active and managing live results transfer.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }
        /// <summary>
        /// The transport mechanism that move LR data to the remote recipient.
        /// </summary>
        public ILiveResultTransport Transport
        {
            get { return m_transport; }
            set { m_transport = value; }
        }
        /// <summary>
        /// The last error that occurred while generating/transferring live results.
        /// </summary>
        public string LastError
        {
            get { return m_lastError; }
            set { m_lastError = value; }
        }
        /// <summary>
        /// The current state of this result manager.
        /// </summary>
        public LiveResultsState CurState { get { return m_curState; } }

        #endregion

        /// <summary>
        /// Replaces the next automated publish operation with a forced one.
        /// </summary>
        /// <remarks>This means the next result publish will automatically publish events,
        /// regardless of whether they have changed.
        /// The presence of this method is a hack, as the GUI layer (where it is called) does
        /// not have access to/visibility into the timer-based automatic publish mechanism.
        /// </remarks>
        public void SetForceNextPublish()
        {
            m_bForceNextPub = true;
        }

        /// <summary>
        /// Returns whether the given event is included in result publish operations.
        /// </summary>
        /// <param name="ev">The event in question.</param>
        /// <returns>True if the event is published; false otherwise.</returns>
        public bool IsEventPublished(FencingEvent ev)
        {
            // A null event is treated as unpublished.
            if (ev == null) { return false; }

            return m_publishedEventIDs.Contains(ev.ID);
        }
        /// <summary>
        /// Sets whether the given event is included in result publish operations.
        /// </summary>
        /// <param name="ev">The event in question.</param>
        /// <param name="bPublish">True if the event is published; false otherwise.</param>
        public void SetEventPublished(FencingEvent ev, bool bPublish)
        {
            // A null event is ignored; publishing an already published event, or unpublishing an
            // absent one, changes nothing.
            if (ev == null) { return; }

            if (bPublish)
            {
                if (!m_publishedEventIDs.Contains(ev.ID))
                {
                    m_publishedEventIDs.Add(ev.ID);
                }
            }
            else if (m_publishedEventIDs.Contains(ev.ID))
            {
                m_publishedEventIDs.Remove(ev.ID);
            }
        }

        /// <summary>
        /// Starts one background publish of all selected events, or returns early when disabled,
        /// when an upload is already running, when no published events remain, or when the temp
        /// folder cannot be created.
        /// </summary>
        public void PublishResults(Tournament t, Version ftVer, ILiveResultDataSerializer ser,
                                   bool bUsingServer)
        {
            // LastError is cleared even when publishing is disabled or skipped.
            m_lastError = string.Empty;
            if (!m_bEnabled) { return; }
            if (s_lrThread != null)
            {
                s_log.Info("Upload in progress, skipping this publish.");
                return;
            }

            // Stale IDs are pruned before the emptiness check, so a list holding only deleted
            // events counts as empty.
            UpdateEventList(t);
            if (!m_publishedEventIDs.Any()) { return; }
  
            if (ser.Hosted)
            {
                // The hosted path also receives the force flag and does its own data collection.
                var data = m_hlrManager.CollectHostedData(t, ftVer, ser.CompNameBuilder,
                                                          m_bForceNextPub);
                s_lrThread = new HostedLiveResultPublisherThread
                    (this, ser, data, new Action<bool>(OnUploadComplete));
            }
            else
            {
                string tempFolder;
                try
                {
                    // A random folder name under the system temp path keeps each publish's files
                    // apart; LiveResultPublisherThread deletes it afterwards when DeleteTempFiles
                    // is set.
                    tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(tempFolder);
                    s_log.InfoFormat("Created temporary folder: {0}", tempFolder);
                }
                catch (Exception ex)
                {
                    m_lastError = string.Format("Unable to create temporary folder: {0}",
                                                ex.Message);
                    s_log.Error(m_lastError);
                    return;
                }

                // setting the current culture here so all the date formatting in
                // the serialization thread will use the correct culture
                var oldCult = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureManager.CurrentCulture;

                // Snapshots come first, so CreateIndex sees the publish times that CreateSnapshots
                // has just recorded.
                List<string> snapshotFiles = CreateSnapshots(t, tempFolder, ftVer, ser,
                                                             bUsingServer);
                string indexFile = null;
                if (IncludeIndex)
                {
                    indexFile = CreateIndex(t, tempFolder, ftVer, ser);
                }

                Thread.CurrentThread.CurrentCulture = oldCult;

                // m_bForceNextPub is passed as the thread's bIncludeJsCssFiles argument, so the
                // script, style and image support files are copied and uploaded only on a forced
                // publish.
                s_lrThread = new LiveResultPublisherThread
                    (this, tempFolder, indexFile, snapshotFiles, m_bForceNextPub, m_transport,
                     new Action<bool>(OnUploadComplete));
            }

            s_lrThread.Startup();
            m_curState = LiveResultsState.Uploading;
            // The force flag is cleared only after a thread has started; the early returns above
            // leave it set for the next attempt.
            m_bForceNextPub = false;
        }

        /// <summary>
        /// Called through the Action passed to both publisher threads when they shut down.
        /// </summary>
        private void OnUploadComplete(bool bError)
        {
            // clear s_lrThread so a new one can be started again
            s_lrThread = null;
            if (bError)
            {
                // Forgetting every size and time makes the next CreateSnapshots treat every event
                // as never published, so everything is resent after a failed upload.
                m_lastFileSize.Clear();
                m_lastPublished.Clear();
                m_curState = LiveResultsState.Error;
            }
            else
            {
                m_curState = LiveResultsState.Idle;
            }
        }

        /// <summary>
        /// Serializes an index of the published events ordered by start time, passing along the
        /// last publish times; returns the file path, or null after recording the error in
        /// m_lastError.
        /// </summary>
        private string CreateIndex(Tournament t, string tempFolder, Version ftVer,
                                   ILiveResultDataSerializer ser)
        {
            var events = t.Events.Where(e => m_publishedEventIDs.Contains(e.ID)).OrderBy(e => e.DateAndTime).ToList();
            string retVal;
            try
            {
                retVal = ser.SerializeIndex(t, events, m_lastPublished, tempFolder, ftVer);
                s_log.InfoFormat("Created result index file {0}", retVal);
            }
            catch(Exception ex)
            {
                m_lastError = string.Format("Error while creating index file: {0}", 
                                            ex.Message);
                s_log.Error(m_lastError, ex);
                retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Writes a snapshot for each published event that needs publishing and returns their
        /// paths, recording the size and UTC time of each one. An event is published when forced,
        /// when it has never been published, or when it has changed. In the server path a change
        /// means a snapshot of a different byte length; in the other path it means a LastChange
        /// later than the last publish. For example, an event last published at 10:00 whose
        /// LastChange is 10:05 is published in the non-server path.
        /// </summary>
        private List<string> CreateSnapshots(Tournament t, string tempFolder, Version ftVer,
                                             ILiveResultDataSerializer ser, bool bUsingServer)
        {
            IAuthorityData authData = null;
            List<string> snapshots = new List<string>();
            foreach (long evID in m_publishedEventIDs)
            {
                DateTime lastPub = DateTime.MinValue;
                // Starts from the force flag; an event with no recorded publish time is always
                // published.
                bool bPublish = m_bForceNextPub;
                if (m_lastPublished.ContainsKey(evID))
                {
                    lastPub = m_lastPublished[evID];
                }
                else { bPublish = true; }

                var ev = t.GetEvent(evID);
                // IDs the tournament no longer has are skipped.
                if (ev == null) { continue; }

                if (authData == null)
                {
                    // The authority data is looked up once, from the first event found, and reused
                    // for every later event.
                    authData = AuthDataFactory.GetAuthData(ev.ParentTournament.Authority);
                }

                string snapshotFile = null;
                if (bUsingServer)
                {
                    if (!m_lastFileSize.ContainsKey(ev.ID))
                    {
                        bPublish = true;
                        s_log.InfoFormat("Event ID {0} has no recorded file size, need to publish",
                                         ev.ID);
                    }
                    else
                    {
                        // With a known previous size, a snapshot is written just to compare its
                        // byte length; when the size matches, the file is deleted further down.
                        snapshotFile = CreateSnapshot(ev, tempFolder, ftVer, authData.HasDivisions, ser);
                        if (snapshotFile != null)
                        {
                            var fi = new FileInfo(snapshotFile);
                            if (fi.Length != m_lastFileSize[ev.ID])
                            {
                                bPublish = true;
                                s_log.InfoFormat("Event ID {0} file sizes differ, need to publish", 
                                                 ev.ID);
                            }
                        }
                    }
                }
                else // save bandwidth/server resources by checking LastChanged param)
                {
                    bPublish |= ev.LastChange > lastPub;
                    s_log.InfoFormat("Event ID {0} changed since last publish, need to publish", 
                                     ev.ID);
                }

                if (bPublish)
                {
                    // A snapshot already written for the size comparison is reused rather than
                    // written twice.
                    if (snapshotFile == null)
                    {
                        snapshotFile = CreateSnapshot(ev, tempFolder, ftVer, authData.HasDivisions,
                                                      ser);
                    }

                    // A failed snapshot is not queued and leaves the event's tracking unchanged.
                    if (snapshotFile != null)
                    {
                        snapshots.Add(snapshotFile);
                        var fi = new FileInfo(snapshotFile);
                        m_lastFileSize[ev.ID] = fi.Length;
                        m_lastPublished[ev.ID] = DateTime.UtcNow;
                    }
                }
                else
                {
                    s_log.InfoFormat("Event ID {0} hasn't changed, not publishing", ev.ID);
                    if (snapshotFile != null)
                    {
                        // Deleting an unused comparison snapshot is best effort; any exception is
                        // swallowed.
                        try
                        {
                            File.Delete(snapshotFile);
                        }
                        catch { }
                    }
                }
            }

            return snapshots;
        }

        /// <summary>
        /// Serializes one event with the current display preferences; divisions are shown only when
        /// the authority has them and ShowDivs is on. Returns null and sets m_lastError on failure.
        /// </summary>
        private string CreateSnapshot(FencingEvent ev, string tempFolder, Version ftVer,
                                      bool bHasDivs, ILiveResultDataSerializer ser)
        {
            string resFile;
            try
            {
                resFile = ser.SerializeEvent(ev, tempFolder, ftVer, ShowClubs,
                                             bHasDivs && ShowDivs, ShowCountries, ShowStrips,
                                             ShowTimes, IncludeTempPoolResults);
                s_log.InfoFormat("Created event snapshot file {0}", resFile);
            }
            catch(Exception ex)
            {
                m_lastError = string.Format("Error while creating snapshot file: {0}", 
                                            ex.Message);
                s_log.Error(m_lastError, ex);
                resFile = null;
            }

            return resFile;
        }

        private void UpdateEventList(Tournament t)
        {
            // IDs are collected first and removed afterwards, because removing from a List while
            // enumerating it with foreach throws InvalidOperationException.
            var toRemove = new List<long>();
            foreach (long id in m_publishedEventIDs)
            {
                // SingleOrDefault throws if two tournament events share an ID.
                var ev = t.Events.SingleOrDefault(e => e.ID == id);
                if (ev == null)
                {
                    toRemove.Add(id);
                }
            }

            toRemove.ForEach(fev => m_publishedEventIDs.Remove(fev));
        }

        /// <summary>
        /// Applies the appropriate live result settings for the FIE.
        /// </summary>
        public static void ApplyFIESettings()
        {
            // Writes the static preferences, so every manager is affected, and the FTP and display
            // options not listed keep their values.
            ShowClubs = false;
            ShowDivs = false;
            ShowCountries = true;
            IncludeTempPoolResults = true;
        }
    }

    /// <summary>
    /// Represents the state of a <see cref="ValneTix.Model.LiveResults.LiveResultManager"/>.
    /// </summary>
    public enum LiveResultsState
    {
        /// <summary>
        /// Idle is the initial state, and again after a successful upload; Uploading is set once a
        /// thread starts; Error follows a failed upload until the next successful one.
        /// </summary>
        Idle,
        Uploading,
        Error
    }

    /// <summary>
    /// This class handles the work of publishing live results in a thread.
    /// </summary>
    /// <remarks>This class only takes care of the bottom layer of the LR stack.
    /// It is separate from LiveResultsMiddle because the top-level publish multiple event
    /// snapshots in one thread.</remarks>
    internal class LiveResultPublisherThread : FTWorkerThread
    {
        ILog m_log = LogManager.GetLogger(typeof(LiveResultPublisherThread));

        private LiveResultManager m_lrMgr;
        private string m_tempFolder;
        private string m_indexFile;
        private List<string> m_snapshotFiles;
        private List<string> m_filesToDelete;
        private List<string> m_filesToTransfer;
        private ILiveResultTransport m_transport;
        private bool m_bIncludeJsCssFiles;
        private bool m_bPublishError;
        private Action<bool> m_completeFunc;

        public LiveResultPublisherThread(LiveResultManager lrMgr, string tempFolder,
                                  string indexFile, List<string> snapshotFiles,
                                  bool bIncludeJsCssFiles, ILiveResultTransport transport,
                                  Action<bool> completeFunc)
        {
            m_lrMgr = lrMgr;
            m_tempFolder = tempFolder;
            m_indexFile = indexFile;
            m_snapshotFiles = snapshotFiles;
            m_transport = transport;
            m_bIncludeJsCssFiles = bIncludeJsCssFiles;
            m_completeFunc = completeFunc;

            // Snapshot and index files are scheduled for deletion up front; HTML and copied
            // support files are added as they are created. The logo is uploaded but never deleted
            // because it lives outside the temp folder.
            m_filesToDelete = new List<string>();
            m_filesToDelete.AddRange(snapshotFiles);
            m_filesToDelete.Add(indexFile);

            m_filesToTransfer = new List<string>();
        }

        /// <summary>
        /// Builds every HTML file and opens the transport session; returning false here stops the
        /// publish after the transform or session failure has been recorded.
        /// </summary>
        protected override bool OnThreadStartup(object stateInfo)
        {
            m_bPublishError = false;
            m_log.Debug(string.Format("Started thread ID {0}",
                                      Thread.CurrentThread.ManagedThreadId));

            if (!CreateHtmlFiles()) { return false; }
            m_log.Debug(string.Format("Upload file creation complete on thread ID {0}",
                                      Thread.CurrentThread.ManagedThreadId));

            bool bKeepGoing = true;
            // A session is opened only when there is something to send.
            if (m_filesToTransfer.Any())
            {
                try
                {
                    m_transport.BeginSession();
                }
                catch (Exception ex)
                {
                    m_bPublishError = true;
                    bKeepGoing = false;

                    string msg = string.Format("Error initializing upload: {0}",
                                               ex.Message);
                    m_log.Error(msg);
                    m_lrMgr.LastError = msg;
                }
            }

            return bKeepGoing;
        }

        protected override bool OnThreadUpdate(object stateInfo)
        {
            // XML sources are never uploaded; only the generated HTML, the logo and the support
            // files are sent.
            var toTransfer = from f in m_filesToTransfer
                             where Path.GetExtension(f) != ".xml"
                             select f;
            foreach (string s in toTransfer.ToList())
            {
                try
                {
                    m_transport.SendFile(s);
                    m_log.InfoFormat("Published result file {0}", s);
                }
                catch(Exception ex)
                {
                    m_bPublishError = true;
                    string msg = string.Format("Error while uploading result file {0}: {1}",
                                               s, ex.Message);
                    m_log.Error(msg);
                    m_lrMgr.LastError = msg;
                    // The first failed upload abandons the remaining files.
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the session, deletes the temporary files and folder when DeleteTempFiles is set,
        /// and always reports the outcome through m_completeFunc.
        /// </summary>
        protected override void OnThreadShutdown(object stateInfo)
        {
            try
            {
                m_transport.EndSession();
            }
            catch(Exception ex)
            {
                string msg = string.Format("Error shutting down upload: {0}", ex.Message);
                m_log.Error(msg);
                m_lrMgr.LastError = msg;
            }

            try
            {
                if (LiveResultManager.DeleteTempFiles)
                {
                    foreach (string s in m_filesToDelete)
                    {
                        if (File.Exists(s))
                        {
                            File.Delete(s);
                            m_log.InfoFormat("Deleted temporary file: {0}", s);
                        }
                    }

                    // Directory.Delete without the recursive flag requires the folder to be empty,
                    // so every file written into it has to be listed in m_filesToDelete.
                    Directory.Delete(m_tempFolder);
                    m_log.InfoFormat("Deleted temporary folder: {0}", m_tempFolder);
                }
                else
                {
                    m_log.InfoFormat("Did not delete LiveResults files located in {0}...", m_tempFolder);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Unable to delete temporary files/folder: {0}",
                                           ex.Message);
                m_log.Error(msg);
            }
            finally
            {
                // Runs in finally, so the manager is told about completion and its static thread
                // slot is freed even when cleanup throws.
                if (m_completeFunc != null)
                {
                    m_completeFunc(m_bPublishError);
                }
            }
        }

        private bool CreateHtmlFiles()
        {
            // These values are handed to both XSLT transforms as stylesheet parameters.
            var extraParameters = new Dictionary<string, string>();
            extraParameters.Add("createTime", DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString());
            extraParameters.Add("langCode", CultureManager.CurrentCulture.Name);
            extraParameters.Add("langFile", PathManager.LocateDataFile("Text_" +
                                             CultureManager.CurrentCulture.Name + ".xml"));
            if (LiveResultManager.IncludeNav)
            {
                extraParameters.Add("navButtons", "true");
            }

            // add logo image paths
            if (!string.IsNullOrEmpty(LiveResultManager.LogoFile)
                && File.Exists(LiveResultManager.LogoFile))
            {
                // Only the file name is passed, because the logo itself is uploaded alongside the
                // pages.
                extraParameters.Add("logoFile", Path.GetFileName(LiveResultManager.LogoFile));
                m_filesToTransfer.Add(LiveResultManager.LogoFile);
            }

            if (!string.IsNullOrEmpty(m_indexFile))
            {
                try
                {
                    // ChangeExtension swaps the extension, e.g. "index.xml" becomes "index.htm" in
                    // the same folder.
                    string htmlFile = Path.ChangeExtension(m_indexFile, "htm");
                    XslTransformer.Transform(m_indexFile, htmlFile,
                                             "LiveResultsIndex.xslt", extraParameters);
                    m_filesToTransfer.Add(htmlFile);
                    m_filesToDelete.Add(htmlFile);
                    m_log.InfoFormat("Created index html file {0}", htmlFile);
                }
                catch(Exception ex)
                {
                    m_bPublishError = true;
                    string msg = string.Format("Error while transforming index file: {0}", ex.Message);
                    m_log.Error(msg);
                    m_lrMgr.LastError = msg;

                    return false;
                }
            }

            // Any transform failure stops the whole publish by returning false, leaving later
            // snapshots untransformed.
            foreach (string xmlFile in m_snapshotFiles)
            {
                try
                {
                    string htmlFile = Path.ChangeExtension(xmlFile, "htm");
                    XslTransformer.Transform(xmlFile, htmlFile, "LiveResultsEvent.xslt",
                                             extraParameters);
                    m_filesToTransfer.Add(htmlFile);
                    m_filesToDelete.Add(htmlFile);
                    m_log.InfoFormat("Created result html file {0}", htmlFile);
                }
                catch(Exception ex)
                {
                    m_bPublishError = true;
                    string msg = string.Format("Error while transforming result file {0}",
                                               ex.Message);
                    m_log.Error(msg);
                    m_lrMgr.LastError = msg;

                    return false;
                }
            }

            if (m_bIncludeJsCssFiles)
            {
                string[] requiredFiles = { "FTStyles.css", "jquery-1.6.2.min.js",
                                             "jquery-ui-1.8.16.custom.min.js",
                                             "jquery-ui-1.8.16.custom.css",
                                             "ui-bg_inset-hard_100_fcfdfd_1x100.png",
                                             "ui-bg_inset-hard_100_f5f8f9_1x100.png",
                                             "ui-bg_glass_75_d0e5f5_1x400.png",
                                             "ui-bg_glass_85_dfeffc_1x400.png",
                                             "ui-bg_flat_55_3a4f63_40x100.png",
                                             "CheckIn.png", "Scratch.png", "ftlogo.png",
                                             "ftmlogo.png", "BeldaZo.png", "BeldaZo.css" };

                // Each support file is copied into the temp folder, overwriting any earlier copy.
                // A failed copy marks the publish as failed but does not stop the remaining copies
                // or the upload.
                foreach (string s in requiredFiles)
                {
                    string f = PathManager.LocateDataFile("LiveResults/" + s);
                    string destFile = Path.Combine(m_tempFolder, s);
                    try
                    {
                        File.Copy(f, destFile, true);

                        // Clear the read-only bit on the file or else FTP will bomb!
                        File.SetAttributes(destFile,
                            File.GetAttributes(destFile) & ~FileAttributes.ReadOnly);

                        m_filesToTransfer.Add(destFile);
                        m_filesToDelete.Add(destFile);
                        m_log.Info("Copied result support file " + f);
                    }
                    catch (Exception ex)
                    {
                        m_bPublishError = true;
                        string msg = string.Format("Error while copying result support file: {0}", ex.Message);
                        m_log.Error(msg);
                        m_lrMgr.LastError = msg;
                    }
                }
            }

            return true;
        }
    }
}
