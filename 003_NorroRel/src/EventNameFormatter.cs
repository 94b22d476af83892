using System;
using System.Text.RegularExpressions;

namespace NorroRel
{
    /// <summary>
    /// Fills the event name format string with its six parts. Parts that are empty leave no gap,
    /// e.g. "{0} {1} {2} {4} {3} {5}" with only gender and weapon gives "Women's Epee".
    /// </summary>
    public static class EventNameFormatter
    {
        public static string Format(string fmt, string level, string age, string para, string teams, string gender, string weapon)
        {
            string name = String.Format(fmt, level, age, para, teams, gender, weapon);
            return Regex.Replace(name, @"\s+", " ").Trim();
        }
    }
}
