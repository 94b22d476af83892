/*
 * Resolves the folders the application reads from and writes to, held in static fields that stay
 * "." until Initialize runs. Initialize creates a My Tournaments folder under the user's documents
 * and a versioned folder with Data and Transform subfolders under common application data. It
 * falls back to the exe path when either folder cannot be used. Each Locate method returns the
 * copy beside the exe unless the application-data folder holds a file of the same name. In that
 * case the one FileUtil reports as newer wins, and ties go to the application-data copy.
 */
using System;
using System.IO;
using System.Reflection;

namespace ValneTix.Common
{
    public static class PathManager
    {
        public static void Initialize(string exePath, Version appVer)
        {
            // Changing the process's current directory also changes where relative paths resolve,
            // including the default preferences path and the paths in SetTestPaths.
            Directory.SetCurrentDirectory(exePath);

            // Get the "My Tournaments" path.
            try
            {
                m_myTournPath = Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                    "My Tournaments");
                if (!Directory.Exists(m_myTournPath))
                    Directory.CreateDirectory(m_myTournPath);
            }
            catch (Exception ex)
            {
                // The logged path is the combined My Tournaments path if it was built before the
                // failure, otherwise the previous value.
                m_log.WarnFormat("Error accessing My Tournaments folder: {0}\n{1}", MyTournamentsPath, ex.Message);

                // Default it to the exe path
                m_myTournPath = exePath;
            }

            // Find (and create if needed) our app data path
            m_appDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                string.Format("ValneTix v{0}.{1}", appVer.Major, appVer.Minor));

            // The folder name carries only the major and minor version, so 2.3.1 gives "ValneTix
            // v2.3" and builds within one minor release share it.
            try
            {
                if (!Directory.Exists(m_appDataPath))
                    Directory.CreateDirectory(m_appDataPath);

                // Make sure our data and transform folders exist as well.
                string dataPath = Path.Combine(m_appDataPath, "Data");
                if (!Directory.Exists(dataPath))
                    Directory.CreateDirectory(dataPath);

                string transPath = Path.Combine(m_appDataPath, "Transform");
                if (!Directory.Exists(transPath))
                    Directory.CreateDirectory(transPath);
            }
            catch (Exception ex)
            {
                m_log.WarnFormat("Error accessing AppData folder: {0}\n{1}", AppDataPath, ex.Message);

                // Default it to the exe path
                m_appDataPath = exePath;
            }

            // These exe-relative paths are set after both fallbacks, so they do not depend on
            // whether the user folders could be created.
            m_exePath = exePath;
            m_dataFilePath = Path.Combine(exePath, "Data");
            m_transformPath = Path.Combine(exePath, "Transform");
            // The help folder is the exe folder's parent: an exe path of C:\App\bin gives C:\App.
            m_helpPath = Path.GetFullPath(exePath + "\\..");
        }

        public static string ExePath
        {
            get { return m_exePath; }
        }

        public static string MyTournamentsPath
        {
            get { return m_myTournPath; }
        }

        public static string AppDataPath
        {
            get { return m_appDataPath; }
            // Stored as given, unlike HelpPath, whose setter expands the value to a full path.
            set { m_appDataPath = value; }
        }

        public static string HelpPath
        {
            get { return m_helpPath; }
            set { m_helpPath = Path.GetFullPath(value); }
        }

        /// <summary>
        /// Attempts to find a data file relative to the current exe (or specific directory). If not found, it then
        /// performs the same search in the user's AppData path.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string LocateDataFile(string filename)
        {
            // Returned when no override exists, whether or not this file is present.
            string alwaysUsedPath = Path.Combine(m_dataFilePath, filename);
            string overridePath = Path.Combine(m_appDataPath, "Data");
            if (Directory.Exists(overridePath))
            {
                string overrideFile = Path.Combine(overridePath, filename);
                if (File.Exists(overrideFile))
                    return SelectNewerXmlFile(alwaysUsedPath, overrideFile);
            }

            return alwaysUsedPath;
        }

        public static string LocateTransformFile(string filename)
        {
            string alwaysUsedPath = Path.Combine(m_transformPath, filename);
            string overridePath = Path.Combine(m_appDataPath, "Transform");
            if (Directory.Exists(overridePath))
            {
                string overrideFile = Path.Combine(overridePath, filename);
                if (File.Exists(overrideFile))
                    return SelectNewerXsltFile(alwaysUsedPath, overrideFile);
            }

            return alwaysUsedPath;
        }

        public static string LocateSchemaFile(string filename)
        {
            // Schemas share the Transform folders with the XSLT files and differ only in how the
            // version is read.
            string alwaysUsedPath = Path.Combine(m_transformPath, filename);
            string overridePath = Path.Combine(m_appDataPath, "Transform");
            if (Directory.Exists(overridePath))
            {
                string overrideFile = Path.Combine(overridePath, filename);
                if (File.Exists(overrideFile))
                    return SelectNewerXsdFile(alwaysUsedPath, overrideFile);
            }

            return alwaysUsedPath;
        }

        /// <summary>
        /// Select the XML file with the more recent version
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private static string SelectNewerXmlFile(string file1, string file2)
        {
            Version v1 = FileUtil.GetXmlFileVersion(file1);
            Version v2 = FileUtil.GetXmlFileVersion(file2);
            // Strictly greater keeps file1, so a tie goes to file2, which is the app-data copy as
            // passed by LocateDataFile.
            if (v1 > v2)
                return file1;
            else
                return file2;
        }

        /// <summary>
        /// Select the XSLT file with the more recent version
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private static string SelectNewerXsltFile(string file1, string file2)
        {
            // Same tie rule as SelectNewerXmlFile, with each version read as XSLT.
            Version v1 = FileUtil.GetXsltFileVersion(file1);
            Version v2 = FileUtil.GetXsltFileVersion(file2);
            if (v1 > v2)
                return file1;
            else
                return file2;
        }

        /// <summary>
        /// Select the XML schema file with the more recent version
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private static string SelectNewerXsdFile(string file1, string file2)
        {
            Version v1 = FileUtil.GetXsdFileVersion(file1);
            Version v2 = FileUtil.GetXsdFileVersion(file2);
            if (v1 > v2)
                return file1;
            else
                return file2;
        }

        // Use this for unit testing under MSTEST.
        public static void SetTestPaths()
        {
            // Resolved from the current directory, four levels up. Only the data, transform and
            // help paths change, so the app-data override folder stays ".\Data" unless Initialize
            // ran.
            m_dataFilePath = Path.GetFullPath(@"..\..\..\..\Data");
            m_transformPath = Path.GetFullPath(@"..\..\..\..\Transform");
            m_helpPath = Path.GetFullPath(@"..\..\..\..\Docs\UsersGuide");
        }

        private static string m_exePath = ".";
        private static string m_myTournPath = ".";
        private static string m_appDataPath = ".";
        private static string m_dataFilePath = ".";
        private static string m_transformPath = ".";
        private static string m_helpPath = ".";
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
