using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

using log4net;

namespace BeldaZo
{
    /// <summary>
    /// This class is used to access national flags for ValneTix
    ///
    /// </summary>
    public static class Flags
    {
        /// <summary>
        /// Returns a small flag image
        /// </summary>
        /// <param name="abbr">The abbreviation for the country</param>
        /// <returns>An Bitmap Image object</returns>
        public static Image GetSmallFlag(string abbr)
        {
            if (string.IsNullOrEmpty(abbr))
                return null;

            abbr = abbr.ToUpper();
            if (abbr == "LIB")
                abbr = "LBN";
            if (abbr == "SIN")
                abbr = "SGP";
            if (abbr == "TÜR")
                abbr = "TUR";

            if (m_smallFlagCache.ContainsKey(abbr))
                return m_smallFlagCache[abbr];

            // A missing resource yields null, and that null is cached too, so later calls for the
            // same code skip the resource lookup and return null.
            Image flag = GetFromResources(string.Format("BeldaZo.Small.{0}.png", abbr));
            m_smallFlagCache.Add(abbr, flag);

            return flag;
        }

        /// <summary>
        /// Returns a large flag image
        /// </summary>
        /// <param name="abbr">The abbreviation for the country</param>
        /// <returns>An Bitmap Image object</returns>
        public static Image GetLargeFlag(string abbr)
        {
            if (string.IsNullOrEmpty(abbr))
                return null;

            abbr = abbr.ToUpper();
            if (abbr == "LIB")
                abbr = "LBN";
            if (abbr == "SIN")
                abbr = "SGP";
            if (abbr == "TÜR")
                abbr = "TUR";
            // Both "_AIN" and "AIN_" fold into "AIN", which GetLargeFlagNames always lists even
            // when no large AIN resource is embedded.
            if (abbr == "_AIN" || abbr == "AIN_")
                abbr = "AIN";

            // Aliases are resolved before the cache lookup, so "lib", "LIB" and "LBN" all share
            // one cached image.
            if (m_largeFlagCache.ContainsKey(abbr))
                return m_largeFlagCache[abbr];

            Image flag = GetFromResources(string.Format("BeldaZo.Large.{0}.png", abbr));
            m_largeFlagCache.Add(abbr, flag);

            return flag;
        }

        /// <summary>
        /// Returns a flag image and saves it to a PNG file
        /// </summary>
        /// <param name="abbr">The abbraviation for the country</param>
        /// <param name="path">The directory where the file should be saved</param>
        /// <param name="bLarge">Should we get the large flag or the small flag</param>
        /// <returns>The full path to the file that was saved</returns>
        public static string SaveToFile(string abbr, string path, bool bLarge)
        {
            try
            {
                Image flag = bLarge ? GetLargeFlag(abbr) : GetSmallFlag(abbr);
                if (flag == null)
                    return null;
                // The alias rules are repeated here because the file name uses the caller's code,
                // not the one the getter resolved; e.g. "sin" is saved as "SGP.png", but "lbn"
                // stays "lbn.png".
                if (abbr.ToUpper() == "LIB")
                    abbr = "LBN";
                if (abbr.ToUpper() == "SIN")
                    abbr = "SGP";
                if (abbr.ToUpper() == "TÜR")
                    abbr = "TUR";
                // This test is case-sensitive, unlike the ones above, so "_ain" keeps its own file
                // name.
                if (abbr == "_AIN" || abbr == "AIN_")
                    abbr = "AIN";
                string file = Path.Combine(path, abbr + ".png");
                // The saved image is the cached instance, not a copy, so the file holds the same
                // pixels every later caller receives.
                flag.Save(file, ImageFormat.Png);
                return file;
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to save flag " + abbr, ex);
            }

            // Null is returned for an empty code, a missing flag, or any failure while saving,
            // which is logged.
            return null;
        }

        /// <summary>
        /// Saves ALL the small flags to the given directory
        /// </summary>
        /// <param name="path">The directory to store the files</param>
        public static void SaveAllSmallFlags(string path)
        {
            string[] resNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string entry in resNames)
            {
                if (entry.Contains("BeldaZo.Small."))
                {
                    // Replace strips every occurrence of ".png", not only the suffix, so a name
                    // containing it elsewhere is altered too.
                    string abbr = entry.Replace("BeldaZo.Small.", "").Replace(".png", "");
                    try
                    {
                        // SaveToFile already catches and logs its own exceptions, so this handler
                        // sees little.
                        Flags.SaveToFile(abbr, path, false);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("Unable to save flag " + abbr, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Saves ALL the large flags to the given directory
        /// </summary>
        /// <param name="path">The directory to store the files</param>
        public static void SaveAllLargeFlags(string path)
        {
            string[] resNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string entry in resNames)
            {
                if (entry.Contains("BeldaZo.Large."))
                {
                    string abbr = entry.Replace("BeldaZo.Large.", "").Replace(".png", "");
                    try
                    {
                        Flags.SaveToFile(abbr, path, true);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("Unable to save flag " + abbr, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the names of all the large flags we know about
        /// </summary>
        /// <returns>The country abbreviations of the large flags</returns>
        public static string[] GetLargeFlagNames()
        {
            string[] resNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            List<string> names = new List<string>();
            foreach (string entry in resNames)
            {
                if (entry.Contains("BeldaZo.Large."))
                {
                    string abbr = entry.Replace("BeldaZo.Large.", "").Replace(".png", "");
                    names.Add(abbr);
                }
            }

            // AIN is added even without a matching resource, so GetLargeFlag may return null for a
            // name listed here.
            if (!names.Contains("AIN"))
                names.Add("AIN");

            return names.ToArray();
        }

        /// <summary>
        /// Gets the flag from resources
        /// </summary>
        /// <param name="resourceName">The name of the entry in the assembly</param>
        /// <returns>null if none is found</returns>
        private static Image GetFromResources(string resourceName)
        {
            try
            {
                // The stream is disposed right after decoding; the decoded image is copied so the
                // returned Bitmap does not depend on the stream when SaveToFile saves it later.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    // A null stream means no resource by that name exists; this is reported as
                    // null without logging.
                    if (stream != null)
                        using (Bitmap decoded = new Bitmap(stream))
                            return new Bitmap(decoded);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to find resource " + resourceName, ex);
            }

            return null;
        }

        // Storage for our flags - used for caching
        static Dictionary<string, Image> m_smallFlagCache = new Dictionary<string, Image>();
        /// <summary>
        /// These dictionaries are plain static fields with no locking, and entries are never
        /// removed, so each image lives for the whole process.
        /// </summary>
        static Dictionary<string, Image> m_largeFlagCache = new Dictionary<string, Image>();

        /// <summary>
        /// Our log (for when things go wrong)
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(typeof(Flags));
    }
}
