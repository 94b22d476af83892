using System;
using Microsoft.Win32;

//
// This class is used to determine the windows version.
//

namespace ValneTix.Common
{
    /// <summary>
    /// This static class is used to determine the windows version
    /// </summary>
    public static class WinVer
    {
        /// <summary>
        /// Get the running windows version.
        /// </summary>
        /// <returns></returns>
        public static string GetWindowsVersion()
        {
            // Every value below is read from this one registry key; a missing value falls back to
            // an empty string.
            String ProductName = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";

            // Build number = CurrentBuildNumber.UBR
            string productName = Registry.GetValue(ProductName, "ProductName", "").ToString();
            // On systems without these values the result has blank parts, e.g. "Build ." when both
            // build values are absent.
            string productDisplayVersion = Registry.GetValue(ProductName, "DisplayVersion", "").ToString();
            // Reports the bitness of the operating system, not of this process.
            string productBits = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            string productBuildNumber = Registry.GetValue(ProductName, "CurrentBuildNumber", "").ToString();
            string productBuildRevision = Registry.GetValue(ProductName, "UBR", "").ToString();

            return String.Format("{0} {1} {2} Build {3}.{4}",
                                 productName,
                                 productBits,
                                 productDisplayVersion,
                                 productBuildNumber,
                                 productBuildRevision);
        }
    }
}
