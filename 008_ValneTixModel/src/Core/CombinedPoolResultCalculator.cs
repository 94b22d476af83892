using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Combines the results from 2 pools (e.g. Ranked and
    /// unranked groups) into one set of results.
    /// </summary>
    public static class CombinedPoolResultCalculator
    {
        /// <summary>
        /// Combines the PoolResult sets from the unranked and ranked pools using the
        /// standard "Barrage" algorithm.
        /// 
        /// Victories, Matches Fenced, Touches Scored, Touches Received 
        /// are each summed together between the 2 sets.
        /// </summary>
        /// <param name="r1Results">Ranked pool results.</param>
        /// <param name="r2Results">Unranked pool results.</param>
        /// <returns>The combined results.</returns>
        public static IEnumerable<PoolResult> CombineResults(
            IEnumerable<PoolResult> r1Results, IEnumerable<PoolResult> r2Results)
        {
            // For each competitor in the unranked set, the ranked set is scanned for the same
            // competitor. The cost is quadratic in the field size.
            List<PoolResult> output = new List<PoolResult>();
            foreach (PoolResult unrankedResult in r2Results)
            {
                foreach (PoolResult rankedResult in r1Results)
                {
                    // Competitors are matched by reference equality or an overridden ==. A
                    // competitor found in only one of the two sets is left out of the output.
                    if (rankedResult.Competitor == unrankedResult.Competitor)
                    {
                        // The combined result keeps the ranked pool as its Pool.
                        PoolResult newResult = new PoolResult(
                            rankedResult.Pool, rankedResult.Competitor);
                        newResult.Victories
                            = rankedResult.Victories + unrankedResult.Victories;
                        newResult.BoutsFenced
                            = rankedResult.BoutsFenced + unrankedResult.BoutsFenced;
                        newResult.TouchesScored
                            = rankedResult.TouchesScored + unrankedResult.TouchesScored;
                        newResult.TouchesReceived
                            = rankedResult.TouchesReceived + unrankedResult.TouchesReceived;
                        output.Add(newResult);
                        // Only the first ranked entry for a competitor is used; any later
                        // duplicate is ignored.
                        break;
                    }
                }
            }

            // The final order comes from PoolResult's own comparison.
            output.Sort();
            return output;
        }
    }
}
