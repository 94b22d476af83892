using System;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A class containing only static functions used for getting an event format.
    /// </summary>
    public static class EventFormats
    {
        /// <summary>
        /// Returns an appropriate ID for an event, based on its type, team type, age group,
        /// and the statuses of several toggle switches.
        /// </summary>
        /// <param name="etype">Type of event (indiv or team)</param>
        /// <param name="ttype">The type of team event (corresponds to event type)</param>
        /// <param name="age">Age limit for the event, or null if no limit</param>
        /// <param name="numComps">Number of competitors expected in the event</param>
        /// <param name="bIWAS">True if the event uses a wheelchair</param>
        /// <param name="chairCategory">If using a wheelchair, the category of wheelchair</param>
        /// <returns>The ID of an appropriate event format</returns>
        public static string GetDefaultFormat(FIEEventType etype, TeamType ttype, AgeLimit age,
            int numComps, bool bIWAS, WheelchairCategory chairCategory)
        {
            // Individual events are resolved entirely inside this block; every path in it returns.
            if (ttype == TeamType.None)
            {
                switch (etype)
                {
                    case FIEEventType.WorldCup:
                        if (bIWAS)
                        {
                            // In wheelchair events category C always gets the plain pool/DE
                            // format, whatever the age.
                            if (chairCategory == WheelchairCategory.C)
                                return "POOL_DE";

                            // A null age is treated the same as senior.
                            return (age == null || age.Abbreviation == "SR") ? "IWAS_SR_WC" : "POOL_DE";
                        }
                        return (age == null || age.Abbreviation == "SR") ? "SR_WC" : "POOL_DE_CUT7080";

                    case FIEEventType.Satellite:
                        if (bIWAS)
                        {
                            return (chairCategory == WheelchairCategory.C) ? "POOL_DE" : "POOL_DE_CUT80";
                        }
                        return "POOL_DE_CUT7080";

                    case FIEEventType.GrandPrix: return "SR_GP";

                    case FIEEventType.WorldChampionships:
                        if (bIWAS)
                        {
                            if (chairCategory == WheelchairCategory.C)
                                return "POOL_DE";

                            return (age == null || age.Abbreviation == "SR") ? "IWAS_SR_WC" : "POOL_DE";
                        }
                        // Veteran non-senior world championships skip the 70/80 cut that other
                        // non-senior ages get.
                        return (age == null || age.Abbreviation == "SR") ? "SR_WC" :
                            ((age.IsVeteran) ? "POOL_DE" : "POOL_DE_CUT7080");

                    case FIEEventType.ZonalChampionships:
                        if (bIWAS)
                        {
                            if (chairCategory == WheelchairCategory.C)
                                return "POOL_DE";

                            return (age == null || age.Abbreviation == "SR") ? "POOL_DE_CUT7080" : "POOL_DE";
                        }
                        return "POOL_DE_CUT7080";

                    case FIEEventType.OlympicGames: return "DE_FO3";

                    case FIEEventType.AsianCadetCircuit:
                        // Boundaries are inclusive: 30 entries gives the APF format, 31 to 50 the
                        // two-pool format, and 51 or more a single pool round.
                        if (numComps <= 30)
                            return "POOLPOOL_APF_CUT8090_NOFO3";
                        if (numComps <= 50)
                            return "POOLPOOL_DE_CUT8090";
                        return "POOL_DE_CUT8090";

                    case FIEEventType.EuropeanCadetCircuit:
                        return "POOL_DE_CUT7080";

                    case FIEEventType.EuropeanU23Circuit:
                        return "POOL_DE_CUT7080";

                    case FIEEventType.EuropeanU14Circuit:
                        return "POOL_DE_CUT7080";
                }
                // Individual event types without a case here fall back to plain pool then DE.
                return "POOL_DE";
            }

            // Team wheelchair events take this format before any team type or entry count check.
            if (bIWAS)
                return "DE_APF16";

            if (ttype == TeamType.DiscreteBout)
                return "POOL_APF";

            if (ttype == TeamType.VetWorlds)
            {
                // The thresholds are checked from the largest down: 16 or more gives the 16 pool,
                // 8 to 15 the 8 pool, and fewer than 8 the plain pool.
                if (numComps >= 16)
                    return "POOL_16_DE_FO3";
                if (numComps >= 8)
                    return "POOL_8_DE_FO3";
                return "POOL_DE_FO3";
            }

            // This applies only to team types not matched above, such as ABC, which never reach
            // the ABC check for veteran world championships.
            if (age != null && age.IsVeteran && etype == FIEEventType.WorldChampionships)
            {
                // Thresholds are exclusive: 10 or more teams gives SPF16, 6 to 9 gives SPF8, and 5
                // or fewer gives DE with the third place bout fenced off.
                if (numComps > 9)
                    return "DE_SPF16";
                if (numComps > 5)
                    return "DE_SPF8";
                return "DE_FO3";
            }

            if (ttype == TeamType.ABC)
                return "POOL_ONLY";

            // Olympics do DE only
            if (etype == FIEEventType.OlympicGames)
                return "DE_FO3";

            // This is the default team event format we've been using.
            return "DE_APF16";
        }
    }
}
