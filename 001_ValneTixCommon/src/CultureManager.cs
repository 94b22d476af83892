using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace ValneTix.Common
{
    /// <summary>
    /// The language the program runs in, and the languages it has resources for.
    /// </summary>
    public static class CultureManager
    {
        public static CultureInfo CurrentCulture
        {
            get { return s_current ?? CultureInfo.CurrentUICulture; }
        }

        /// <summary>
        /// Sets the culture of the calling thread and the default for new threads.
        /// </summary>
        public static void SetCulture(string name)
        {
            s_current = new CultureInfo(name);
            Thread.CurrentThread.CurrentCulture = s_current;
            Thread.CurrentThread.CurrentUICulture = s_current;
            CultureInfo.DefaultThreadCurrentCulture = s_current;
            CultureInfo.DefaultThreadCurrentUICulture = s_current;
        }

        /// <summary>
        /// English, which the assemblies hold, plus every culture that has a satellite resource
        /// folder beside the program.
        /// </summary>
        public static IEnumerable<CultureInfo> GetAvailableCultures()
        {
            List<CultureInfo> cultures = new List<CultureInfo> { new CultureInfo(kDefaultCulture) };
            foreach (string dir in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (Directory.GetFiles(dir, "*.resources.dll").Length == 0)
                    continue;
                try
                {
                    CultureInfo ci = new CultureInfo(Path.GetFileName(dir));
                    if (!cultures.Contains(ci))
                        cultures.Add(ci);
                }
                catch (CultureNotFoundException)
                {
                }
            }
            return cultures;
        }

        private const string kDefaultCulture = "en-US";
        private static CultureInfo s_current;
    }
}
