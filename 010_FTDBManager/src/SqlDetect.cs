/*
 * Reads facts about the local machine for a SQL Server setup: DetectInstance looks up installed
 * SQL instance names in the local machine registry, and CheckSectorSize runs fsutil to read a
 * drive's physical sector sizes and grades them as good, bad or unknown. Both methods catch every
 * exception, log it through the shared s_log logger and fall back to false or -1 instead of
 * throwing. SqlInstance holds a name, an edition and a parsed version for one instance.
 */
namespace FTDBManager
{
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Management;
using log4net;

    internal static class SqlDetect
    {
        /// <summary>
        /// Returns true when a value named exactly ftInstanceName (ordinal, case-sensitive) exists
        /// under the SQL instance-names key; a missing key, no match or any exception gives false.
        /// The machine name only appears in log lines.
        /// </summary>
        public static bool DetectInstance(string ftInstanceName)
        {
            try
            {
                string hostname = Environment.MachineName.ToUpperInvariant();

                // The view follows the OS bitness, not the process, so a 32-bit process on 64-bit
                // Windows still reads the 64-bit hive instead of the redirected 32-bit one.
                RegistryView regView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView))
                {
                    RegistryKey instances = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);
                    if (instances != null)
                    {
                        foreach (string valueName in instances.GetValueNames())
                        {
                            s_log.InfoFormat("Found SQL instance {0}\\{1}", hostname, valueName);
                            // Names are logged one by one until the first match, so names after a
                            // match are never logged.
                            if (valueName == ftInstanceName)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_log.Error("Failed to detect SQL instances: " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns 1 for good, 0 for bad, -1 for don't know
        /// </summary>
        public static int CheckSectorSize(string drive = "C:")
        {
            try
            {
                Process sectorCommand = new Process
                {
                    StartInfo =
                        {
                            UseShellExecute = false,
                            RedirectStandardOutput = true,
                            FileName = Path.Combine(Environment.SystemDirectory, "fsutil.exe"),
                            Arguments = "fsinfo sectorinfo " + drive
                        }
                };
                sectorCommand.Start();
                string result = sectorCommand.StandardOutput.ReadToEnd();
                sectorCommand.WaitForExit();

                // Becomes true once at least one matching line with a colon is parsed; if none is,
                // the output could not be read and the result is -1.
                bool valid = false;
                // Splitting on both characters leaves empty entries between CR and LF; they trim
                // to empty, match neither prefix and are skipped.
                foreach (string line in result.Split(new [] {'\r', '\n'}))
                {
                    string lineToTest = line.Trim();
                    if (lineToTest.StartsWith("PhysicalBytesPerSectorForAtomicity", StringComparison.OrdinalIgnoreCase) || lineToTest.StartsWith("PhysicalBytesPerSectorForPerformance", StringComparison.OrdinalIgnoreCase))
                    {
                        int index = lineToTest.IndexOf(':');
                        if (index != -1)
                        {
                            valid = true;
                            string key = lineToTest.Substring(0, index).Trim();
                            // A value that is not a whole number makes int.Parse throw, which
                            // lands in the catch and yields -1.
                            int value = int.Parse(lineToTest.Substring(index + 1).Trim());
                            s_log.InfoFormat("Sector check: {0} = {1}", key, value);
                            // For example 4096 passes and the loop goes on, while 8192 ends the
                            // check at once with 0, whatever the other lines say.
                            if (value > 4096)
                            {
                                // Sector size is too large - return right away
                                return 0;
                            }
                        }
                    }
                }

                return valid ? 1 : -1; // well there's something wrong with the test
            }
            catch (Exception e)
            {
                s_log.Error("Failed to get sector size: " + e.Message);
                return -1;
            }
        }



        #region Log4net Info

        private static ILog s_log = log4net.LogManager.GetLogger(typeof(SqlDetect));

        #endregion
    }

    internal class SqlInstance
    {
        public SqlInstance(string name, string edition, string version)
        {
            Name = name;
            Edition = edition;
            // new Version needs at least a major and a minor part, such as "16.0.1000.6"; a null
            // or malformed string throws here and no SqlInstance is built.
            Version = new Version(version);
        }

        public string Name { get; private set; }

        public string Edition { get; private set; }

        public Version Version { get; private set; }

    }
}
