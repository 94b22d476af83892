using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using log4net;
using ValneTix.Common;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Raised for each file while updates install; fileNum counts from 1.
    /// </summary>
    public delegate void UpdateStatusFunc(int fileNum, int totalNumFiles);

    /// <summary>
    /// Looks on the update server for newer rule and transform files and installs them into the
    /// AppData override folders, where PathManager prefers the newer copy. The server lists the
    /// files of each program version in files.txt, one "folder|name|version" line each; the
    /// folder "Program" stands for the program itself, which needs an installer run.
    /// </summary>
    public class AppUpdater
    {
        private const string kUpdateUrl = "http://update.valnetix.example/";
        private static readonly ILog s_log = LogManager.GetLogger(typeof(AppUpdater));

        private readonly Version m_appVer;
        private readonly List<string[]> m_files = new List<string[]>();
        private string m_appDataPath;

        public event UpdateStatusFunc UpdateStatus;

        public AppUpdater(Version appVer)
        {
            m_appVer = appVer;
        }

        public int NumFilesToUpdate
        {
            get { return m_files.Count; }
        }

        public bool NeedExeUpdate { get; private set; }

        /// <summary>
        /// Any failure (no network, no server) is logged and leaves nothing to update.
        /// </summary>
        public void CheckForUpdates(string appDataPath)
        {
            m_appDataPath = appDataPath;
            m_files.Clear();
            NeedExeUpdate = false;
            try
            {
                string list;
                using (WebClient wc = new WebClient())
                    list = wc.DownloadString(VersionUrl + "files.txt");

                foreach (string line in list.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = line.Split('|');
                    if (parts.Length != 3)
                        continue;
                    Version ver = new Version(parts[2]);
                    if (parts[0] == "Program")
                        NeedExeUpdate |= ver > m_appVer;
                    else if (parts[0] == "Data" && ver > FileUtil.GetXmlFileVersion(PathManager.LocateDataFile(parts[1])))
                        m_files.Add(parts);
                    else if (parts[0] == "Transform" && ver > FileUtil.GetXsltFileVersion(PathManager.LocateTransformFile(parts[1])))
                        m_files.Add(parts);
                }
            }
            catch (Exception ex)
            {
                s_log.InfoFormat("Update check failed: {0}", ex.Message);
                m_files.Clear();
                NeedExeUpdate = false;
            }
        }

        /// <summary>
        /// Downloads the newer files; a failure is thrown to the caller.
        /// </summary>
        public void InstallUpdates()
        {
            using (WebClient wc = new WebClient())
            {
                for (int i = 0; i < m_files.Count; i++)
                {
                    string dir = Path.Combine(m_appDataPath, m_files[i][0]);
                    Directory.CreateDirectory(dir);
                    wc.DownloadFile(VersionUrl + m_files[i][0] + "/" + m_files[i][1], Path.Combine(dir, m_files[i][1]));
                    UpdateStatus?.Invoke(i + 1, m_files.Count);
                }
            }
        }

        private string VersionUrl
        {
            get { return kUpdateUrl + m_appVer.Major + "." + m_appVer.Minor + "/"; }
        }
    }
}
