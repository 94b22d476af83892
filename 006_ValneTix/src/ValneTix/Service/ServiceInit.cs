using System;
using System.Diagnostics;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;

namespace ValneTix.Service
{
    /// <summary>
    /// Process-wide, run-once setup. General initialization and the version check are tracked
    /// separately, so a later call can still do the check.
    /// </summary>
    public static class ServiceInit
    {
        private static bool s_bInit = false;
        private static bool s_bVerChecked = false;
        private static Version s_dbVer = null;
        static private Version s_apiVer = new Version(4, 7, 0);        

        public static void Initialize(string serverName, string password, bool bCheckVersions, string serverRoot, bool bLogOdf)
        {
            // Returns early only when both are done. Calls made without bCheckVersions keep
            // running the steps below until a version check succeeds.
            if(s_bInit && s_bVerChecked)
                return;

            try
            {
                // Any exception from registration is ignored, and the resolve below proceeds.
                IoC.Register<NHDatabase, IUnitOfWorkFactory>(true);
            }
            catch
            { }
            
            // Initialize the NHibernate database
            var nhFactory = (NHDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            if(!s_bInit)
            {
                var sw = new Stopwatch();
                sw.Start();
                try
                {
                    // If this throws, s_bInit stays false, so the next call retries the database
                    // setup. The finally block still logs the timing and reads the version.
                    nhFactory.InitDatabase(serverName + "\\VALNETIX", "FTUser", password);
                }
                finally
                {
                    sw.Stop();
                    LogManager.GetLogger(typeof(ServiceInit)).InfoFormat("DB Init: {0} ms", sw.ElapsedMilliseconds);
                    s_dbVer = nhFactory.DatabaseVersion;
                }
            }

            // The database must be initialized before validation. A mismatch throws before
            // s_bVerChecked is set, and before s_bInit is set on a first call.
            if (bCheckVersions)
            {
                // Validate the database version - will throw an exception if it does not match
                nhFactory.ValidateDatabaseVersion();
                s_bVerChecked = true;
            }

            // Don't need to repeat general initialization if done for ServerLock
            if(!s_bInit)
            {
                // Load client authentication data
                AuthDataFactory.Initialize();

                // With an empty serverRoot, event templates are not loaded.
                if (!string.IsNullOrEmpty(serverRoot))
                {
                    EventTemplates.Initialize(System.IO.Path.Combine(serverRoot, "EventTemplates.xml"));
                }

                ClientLicenseManager.InitializeService();
                // bLogOdf takes effect only on the first successful general initialization; values
                // from later calls are ignored.
                ServiceSettings.Initialize(bLogOdf);
            }

            // Set last, so an exception in any step above makes the next call redo all of general
            // initialization.
            s_bInit = true;
        }

        /// <summary>
        /// Version of the currently installed NH database. Will be null until initialized.
        /// </summary>
        public static Version InstalledDBVersion
        {
            get { return s_dbVer; }
        }

        /// <summary>
        /// Version of the currently possible NH database as defined in the assembly.
        /// </summary>
        public static Version CurrentDBVersion
        {
            get { return NHDatabase.CurrentVersion; }
        }

        /// <summary>
        /// Currently supported version of WebServices API.
        /// </summary>
        public static Version CurrentApiVersion
        {
            get { return s_apiVer; }
        }
    }
}
