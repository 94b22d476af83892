/*
 * Counts how many competitors belong to each club, division or country, and derives per-pool
 * limits for a pool layout. Each counting method walks the competitor sequence once, skips null
 * competitors and null affiliations, and returns a dictionary that holds only keys seen at least
 * once. AffiliationStats turns a competitor count, and optionally a pool count, into the smallest
 * and largest number of competitors per pool.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public static class AffiliationCounter
    {
        /// <summary>
        /// Tabulate clubs.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<FencingClub, int> GetClubCounts(IEnumerable<Competitor> allComps, bool bIncludeClub2)
        {
            // Keys are matched by the dictionary's default equality for FencingClub.
            Dictionary<FencingClub, int> dict = new Dictionary<FencingClub, int>();

            foreach (Competitor comp in allComps)
            {
                if (comp == null)
                {
                    continue;
                }

                // club 1
                if (comp.Club1 != null)
                {
                    // A zero entry is added on first sight so the increment below always finds the
                    // key; three competitors in one club end at 3.
                    if (!dict.ContainsKey(comp.Club1))
                    {
                        dict.Add(comp.Club1, 0);
                    }
                    dict[comp.Club1]++;
                }

                // club 2
                if (bIncludeClub2)
                {
                    if (comp.Club2 != null)
                    {
                        // A second club equal to the first is skipped so one competitor never
                        // counts twice toward the same club; with both clubs set to X, the
                        // competitor adds 1 to X, not 2.
                        if (comp.Club1 != comp.Club2)
                        {
                            if (!dict.ContainsKey(comp.Club2))
                            {
                                dict.Add(comp.Club2, 0);
                            }
                            dict[comp.Club2]++;
                        }
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Tabulate divisions.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Division, int> GetDivisionCounts(IEnumerable<Competitor> allComps)
        {
            Dictionary<Division, int> dict = new Dictionary<Division, int>();

            foreach (Competitor comp in allComps)
            {
                if (comp == null)
                {
                    continue;
                }

                // division
                if (comp.Division != null)
                {
                    // Same pattern as the club tally: zero on first sight, then one increment per
                    // competitor.
                    if (!dict.ContainsKey(comp.Division))
                    {
                        dict.Add(comp.Division, 0);
                    }
                    dict[comp.Division]++; 
                }
            }

            return dict; 
        }

        /// <summary>
        /// Tabulate countries.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Country, int> GetCountryCounts(IEnumerable<Competitor> allComps)
        {
            Dictionary<Country, int> dict = new Dictionary<Country, int>();

            foreach (Competitor comp in allComps)
            {
                if (comp == null)
                {
                    continue;
                }

                // country
                if (comp.Country != null)
                {
                    // A competitor with no country is left out of the result rather than counted
                    // under a null key.
                    if (!dict.ContainsKey(comp.Country))
                    {
                        dict.Add(comp.Country, 0);
                    }
                    dict[comp.Country]++; 
                }
            }

            return dict; 
        }
    }

    /// <summary>
    /// Holds numeric affiliation facts about a custom pool layout.
    /// </summary>
    public class AffiliationStats
    {
        /// <summary>
        /// Single-pool form: the whole field may share the one pool, so the cap equals the
        /// competitor count.
        /// </summary>
        public AffiliationStats(int numComps)
        {
            // one pool by definition
            NumCompetitors = numComps;
            MinPerPool = 0;
            MaxPerPool = numComps;
        }

        public AffiliationStats(int numComps, int numPools, bool bSmartLayout)
        {
            NumCompetitors = numComps;

            if (bSmartLayout)
            {
                // Even split with the remainder rounded up: 10 competitors over 3 pools gives
                // quotient 3 and remainder 1, so MinPerPool is 3 and MaxPerPool is 4; 9 over 3
                // gives 3 and 3.
                int quotient = numComps / numPools;
                int up = quotient;
                if ((numComps % numPools) != 0)
                {
                    up = quotient + 1;
                }

                MinPerPool = quotient;
                MaxPerPool = up;
            }
            else
            {
                // Without the smart layout the cap is one per pool, whatever the counts.
                MinPerPool = 0;
                MaxPerPool = 1;
            }
        }

        public int NumCompetitors { get; private set; }

        public int MinPerPool { get; private set; }

        public int MaxPerPool { get; private set; }
    }
}
