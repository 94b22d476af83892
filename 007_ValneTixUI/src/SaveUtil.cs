using System;
using System.IO;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Helpers for naming the files a tournament is saved or exported to.
    /// </summary>
    internal static class SaveUtil
    {
        /// <summary>
        /// The tournament name followed by the month and year it starts, e.g. "Spring Open March
        /// 2024", with the characters a file name cannot hold replaced by '_'. No extension.
        /// </summary>
        public static string GetDefaultTournamentFilename(Tournament t)
        {
            string[] months =
            {
                Strings.SaveUtil_January, Strings.SaveUtil_February, Strings.SaveUtil_March, Strings.SaveUtil_April,
                Strings.SaveUtil_May, Strings.SaveUtil_June, Strings.SaveUtil_July, Strings.SaveUtil_August,
                Strings.SaveUtil_September, Strings.SaveUtil_October, Strings.SaveUtil_November, Strings.SaveUtil_Decemeber
            };

            string name = string.Format("{0} {1} {2}", t.Name, months[t.StartDate.Month - 1], t.StartDate.Year).Trim();
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
