/*
 * The nullable overload passes null through and otherwise uses the plain ClampDate; ClampYear
 * applies the same bounds by year only.
 */
using System;

namespace ValneTix.Common
{
    /// <summary>
    /// Keeps dates within the range the databases can store (SQL Server datetime).
    /// </summary>
    public static class DateTimeUtil
    {
        public static readonly DateTime MinDate = new DateTime(1753, 1, 1);
        /// <summary>
        /// MaxDate is midnight, so a later time on the last day clamps down to midnight.
        /// </summary>
        public static readonly DateTime MaxDate = new DateTime(9999, 12, 31);

        public static DateTime ClampDate(DateTime dt)
        {
            if (dt < MinDate) return MinDate;
            if (dt > MaxDate) return MaxDate;
            return dt;
        }

        public static DateTime? ClampDate(DateTime? dt)
        {
            if (!dt.HasValue) return null;
            return ClampDate(dt.Value);
        }

        public static int? ClampYear(int? year)
        {
            if (!year.HasValue) return null;
            // Example: 1700 becomes 1753 and 12000 becomes 9999; years between pass unchanged.
            return Math.Min(Math.Max(year.Value, MinDate.Year), MaxDate.Year);
        }
    }
}
