using System;
using System.Collections.Generic;

namespace ValneTix.Common
{
    /// <summary>
    /// Extension methods on framework types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Cuts the string to at most maxLength characters; null stays null.
        /// </summary>
        public static string ClampLength(this string s, int maxLength)
        {
            if (s == null || s.Length <= maxLength) return s;
            return s.Substring(0, maxLength);
        }

        /// <summary>
        /// The same time with seconds and fractions set to zero.
        /// </summary>
        public static DateTime DropSeconds(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0, dt.Kind);
        }

        public static DateTime ClampDate(this DateTime dt)
        {
            return DateTimeUtil.ClampDate(dt);
        }

        /// <summary>
        /// Shuffles the list in place and returns it.
        /// </summary>
        public static List<T> Randomize<T>(this List<T> list)
        {
            lock (s_random)
            {
                for (int i = list.Count - 1; i > 0; i--)
                {
                    int j = s_random.Next(i + 1);
                    T tmp = list[i];
                    list[i] = list[j];
                    list[j] = tmp;
                }
            }
            return list;
        }

        private static readonly Random s_random = new Random();
    }
}
