/*
 * Holds two process-wide settings: a common application data folder named per version, and whether
 * ODF logging is on. Initialize computes and creates the folder only while the path is empty, but
 * it sets the logging flag on every call.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;

namespace ValneTix.Service
{
    public static class ServiceSettings
    {
        private static string s_appDataPath  = "";
        private static bool   s_bLogOdf      = true;
        private static readonly ILog s_log   = LogManager.GetLogger(typeof (ServiceSettings));

        public static void Initialize(bool bLogOdf)
        {
            if (string.IsNullOrEmpty(s_appDataPath))
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                // Only the major and minor version numbers are used, so assembly version 3.2.5
                // gives a folder ending in "ValneTix v3.2 Web Services".
                s_appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $"ValneTix v{version.Major}.{version.Minor} Web Services");

                // Attempt to create the path if it doesn't exist.
                try
                {
                    if (!Directory.Exists(s_appDataPath))
                    {
                        Directory.CreateDirectory(s_appDataPath);
                    }
                    s_log.InfoFormat("ServerAppData path: {0}", s_appDataPath);
                }
                catch (Exception ex)
                {
                    s_log.WarnFormat("Error accessing AppData folder: {0}\n{1}", s_appDataPath, ex.Message);
                    // On failure the path is reset to empty, so AppDataPath reports no folder and
                    // the next Initialize call tries again.
                    s_appDataPath = "";
                }
            }
            s_bLogOdf = bLogOdf;
        }
        
        public static string AppDataPath
        {
            get { return s_appDataPath; }
        }

        public static bool LogODF
        {
            get { return s_bLogOdf; }
        }
    }
}
