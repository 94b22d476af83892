/*
 * Reads the database server name, password and a logging flag from appSettings and passes them to
 * the service layer's initializer; the version properties forward that layer's values.
 */
using System;
using System.Configuration;
using ValneTix.Service;

namespace FTWeb
{
    public static class DBInit
    {
        public static void Initialize(bool bCheckVersions, string serverRoot)
        {
            string   sDBServerName  =   ConfigurationManager.AppSettings["ServerName"];
            string   sFTDBPassword  =   ConfigurationManager.AppSettings["FTUserPassword"];

            bool     logODF;
            // A missing or unparsable LogODF setting leaves logODF false.
            bool.TryParse(ConfigurationManager.AppSettings["LogODF"], out logODF);
            ServiceInit.Initialize(sDBServerName, sFTDBPassword, bCheckVersions, serverRoot, logODF);
        }

        public static Version InstalledDBVersion
        {
            get { return ServiceInit.InstalledDBVersion; }
        }

        public static Version CurrentDBVersion
        {
            get { return ServiceInit.CurrentDBVersion; }
        }

    }
}
