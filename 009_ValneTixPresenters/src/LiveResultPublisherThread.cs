/*
 * Turns the snapshot XML files and the index file into HTML with XSLT, then uploads the results
 * through every transport. OnThreadStartup builds the files in m_filesToTransfer and opens a
 * session on each transport. OnThreadUpdate makes one pass that sends each non-XML file.
 * OnThreadShutdown closes the sessions, removes the temporary files when
 * LiveResultManager.DeleteTempFiles allows it, and passes m_bPublishError to the completion
 * callback. Each failure overwrites m_bPublishError, so only the last error reaches the callback;
 * an empty string means none was recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;
using ValneTix.Model.LiveResults;
using ValneTix.Common;


namespace ValneTix.Presenters
{
    // The LiveResultPublisherThread is a one-shot worker thread that handles the overall publishing process:
    // - Generates the XSLT-transformed HTML files from the temporary XML files
    // - Publishes the files using the list of ILiveResultTransport interfaces provided in the List<ILiveResultTransport>

    // The actual upload mechanics are handled by the transport class.

    class LiveResultPublisherThread : FTWorkerThread
    {
        string m_tempFolder;
        string m_indexFile;
        bool m_bIncludeJsCssFiles;
        List<string> m_snapshotFiles;
        /// <summary>
        /// Starts as the snapshot XMLs plus the index file; CreateHtmlFiles adds each generated
        /// .htm and each copied support file. The logo is never added, so the source logo is left
        /// in place.
        /// </summary>
        List<string> m_filesToDelete;
        /// <summary>
        /// Filled only by CreateHtmlFiles; it can hold the logo, the .htm files and the support
        /// files.
        /// </summary>
        List<string> m_filesToTransfer;
        List<ILiveResultTransport> m_transports;
        string m_bPublishError;

        private static readonly ILog m_log = LogManager.GetLogger(typeof(LiveResultPublisherThread));

        private Action<string> m_completeFunc;

        public LiveResultPublisherThread(string tempFolder, string indexFile, List<string> snapshotFiles, bool bIncludeJsCssFiles, List<ILiveResultTransport> transports, Action<string> completeFunc)
        {
            m_tempFolder = tempFolder;
            m_indexFile = indexFile;
            m_snapshotFiles = snapshotFiles;
            m_transports = transports;
            m_bIncludeJsCssFiles = bIncludeJsCssFiles;
            m_completeFunc = completeFunc;

            // Build a list of all files to delete
            m_filesToDelete = new List<string>();
            m_filesToDelete.AddRange(m_snapshotFiles);
            // Added even when indexFile is null or empty; the File.Exists check at shutdown
            // returns false for such entries, so they are skipped.
            m_filesToDelete.Add(indexFile);

            m_filesToTransfer = new List<string>();
        }

        protected override bool OnThreadStartup(object stateInfo)
        {
            // Reset here so the callback receives "" unless some later step records an error.
            m_bPublishError = "";

            m_log.Debug(string.Format("Started thread ID {0}", Thread.CurrentThread.ManagedThreadId));

            // A transform failure stops startup before any transport session is opened.
            if (!CreateHtmlFiles())
            {
                return false;
            }

            m_log.Debug(string.Format("Upload file creation complete on thread ID {0}", Thread.CurrentThread.ManagedThreadId));

            bool retval = true;

            // Exit if there are no files to transfer
            if (!m_filesToTransfer.Any())
            {
                return true;
            }

            // Initialize transports
            foreach (var transport in m_transports)
            {
                // One transport failing to start does not stop the others from starting, but
                // startup then returns false.
                try
                {
                    transport.BeginSession();
                }
                catch (Exception ex)
                {
                    retval = false;
                    var err = string.Format("Error initializing upload: {0}", ex.Message);
                    m_log.Error(err);
                    m_bPublishError = err;
                }
            }

            return retval;
        }

        /// <summary>
        /// Causes the worker thread to do its work. 
        /// </summary>
        protected override bool OnThreadUpdate(object stateInfo)
        {
            // ToList takes a copy of the list before sending. The .xml filter leaves out any XML
            // file that ends up in the transfer list, such as an XML logo.
            foreach (var file in m_filesToTransfer.Where(f => Path.GetExtension(f) != ".xml").ToList())
            {
                foreach (var transport in m_transports)
                {
                    try
                    {
                        transport.SendFile(file);
                        m_log.DebugFormat("Published result file {0}", file);
                    }
                    catch (Exception ex)
                    {
                        var err = string.Format("Error while uploading result file {0}: {1}", file, ex.Message);
                        m_log.Error(err);
                        m_bPublishError = err;
                        // Got an error, don't try again
                        break;
                    }
                }
            }

            // Returns false after a single pass over the files.
            return false;
        }

        protected override void OnThreadShutdown(object stateInfo)
        {
            // Close the transports
            foreach (var transport in m_transports)
            {
                try
                {
                    // A failure here is recorded, and the remaining transports are still closed.
                    transport.EndSession();
                }
                catch (Exception ex)
                {
                    var err = string.Format("Error shutting down upload: {0}", ex.Message);
                    m_log.Error(err);
                    m_bPublishError = err;
                }
            }

            // Delete the temporary directory and all files in it
            try
            {
                // When this setting is off, the files and the folder are left on disk and only a
                // log line is written.
                if (LiveResultManager.DeleteTempFiles)
                {
                    foreach (var file in m_filesToDelete)
                    {
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                            m_log.DebugFormat("Deleted temporary file: {0}", file);
                        }
                    }

                    // Don't forget to delete this directory too!
                    Directory.Delete(m_tempFolder);
                    m_log.DebugFormat("Deleted temporary folder: {0}", m_tempFolder);
                }
                else
                {
                    m_log.DebugFormat("Did not delete LiveResults files located in {0}...", m_tempFolder);
                }
            }
            catch (Exception ex)
            {
                var err = string.Format("Unable to delete temporary files/folder: {0}", ex.Message);
                m_log.Error(err);
            }
            finally
            {
                if (m_completeFunc != null)
                {
                    // Runs in finally, so the callback fires even when cleanup throws.
                    m_completeFunc(m_bPublishError);
                }
            }
        }

        private bool CreateHtmlFiles()
        {
            // Build the Xslt argument list
            var args = new Dictionary<string, string>()
            {
                { "createTime", DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToShortTimeString()},
                { "langCode", CultureManager.CurrentCulture.Name},
                { "langFile", PathManager.LocateDataFile(@"Text_" + CultureManager.CurrentCulture.Name + ".xml") }
            };

            if (LiveResultManager.IncludeNav)
            {
                args.Add("navButtons", "true");
            }

            if (!string.IsNullOrEmpty(LiveResultManager.LogoFile) && File.Exists(LiveResultManager.LogoFile))
            {
                // The stylesheet gets only the bare file name. The full path goes into the upload
                // list, so the logo is sent beside the HTML.
                args.Add("logoFile", Path.GetFileName(LiveResultManager.LogoFile));
                m_filesToTransfer.Add(LiveResultManager.LogoFile);
            }

            // Create the Html files
            if (!string.IsNullOrEmpty(m_indexFile))
            {
                try
                {
                    // Path.ChangeExtension adds the dot, so "C:\tmp\index.xml" becomes
                    // "C:\tmp\index.htm" in the same folder.
                    string htmlIndex = Path.ChangeExtension(m_indexFile, "htm");
                    XslTransformer.Transform(m_indexFile, htmlIndex, "LiveResultsIndex.xslt", args);
                    m_filesToTransfer.Add(htmlIndex);
                    m_filesToDelete.Add(htmlIndex);
                    m_log.DebugFormat("Created index html file {0}", htmlIndex);
                }
                catch (Exception ex)
                {
                    var err = string.Format("Error while transforming index file: {0}", ex.Message);
                    m_log.Error(err);
                    m_bPublishError = err;
                    return false;
                }
            }

            // Every snapshot uses the event stylesheet with the same args. The first failure
            // aborts the whole run, and the .htm files already built stay listed for deletion.
            foreach (var xmlFile in m_snapshotFiles)
            {
                try
                {
                    string htmlFile = Path.ChangeExtension(xmlFile, "htm");
                    XslTransformer.Transform(xmlFile, htmlFile, "LiveResultsEvent.xslt", args);
                    m_filesToTransfer.Add(htmlFile);
                    m_filesToDelete.Add(htmlFile);
                    m_log.DebugFormat("Created result html file {0}", htmlFile);
                }
                catch (Exception ex)
                {
                    var err = string.Format("Error while transforming result file {0}", ex.Message);
                    m_log.Error(err);
                    m_bPublishError = err;
                    return false;
                }
            }

            // If this is the first time, copy the required JS/CSS files
            // The name of these files are expected to be static in the template
            if (m_bIncludeJsCssFiles)
            {
                // These names are fixed, and each one is looked up under the LiveResults data
                // folder.
                string[] reqFiles =
                    {"jquery-ui-1.8.16.custom.min.css", "BeldaZo.min.css", "FTStyles.min.css", "ft.min.js", "jquery-1.6.2.min.js", "jquery-ui-1.8.16.custom.min.js",
                "BeldaZo.png", "CheckIn.png", "Scratch.png", "ftlogo.png"};
                foreach (var jsCss in reqFiles)
                {
                    string file = PathManager.LocateDataFile("LiveResults/" + jsCss);
                    string dest = Path.Combine(m_tempFolder, jsCss);
                    try
                    {
                        File.Copy(file, dest, true);
                        // Clears a read-only flag the copy may carry over, so a later overwrite
                        // and the delete at shutdown can succeed.
                        File.SetAttributes(dest, File.GetAttributes(dest) & ~FileAttributes.ReadOnly);
                        m_filesToTransfer.Add(dest);
                        m_filesToDelete.Add(dest);
                        m_log.Debug("Copied result support file " + file);
                    }
                    catch (Exception ex)
                    {
                        // A failed support copy is recorded but does not abort: that file is
                        // skipped and the method still returns true.
                        var err = string.Format("Error while copying result support file: {0}", ex.Message);
                        m_log.Error(err);
                        m_bPublishError = err;
                    }
                }
            }

            return true;
        }
    }
}
