/*
 * Holds a start and end time string kept as "start^end". Missing parts become empty, so "9:00"
 * yields start "9:00", end "", and ToString returns "9:00^".
 */
using System;

namespace ValneTix.Model.Core
{
    public class PrelimScheduleItem
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }

        public PrelimScheduleItem(string serialized)
        {
            StartTime = "";
            EndTime = "";

            if (!String.IsNullOrEmpty(serialized))
            {
                var items = serialized.Split('^');
                if (items.Length > 0)
                    StartTime = items[0];
                if (items.Length > 1)
                    EndTime = items[1];
            }
        }

        public override string ToString()
        {
            return StartTime + "^" + EndTime;
        }
    }
}
