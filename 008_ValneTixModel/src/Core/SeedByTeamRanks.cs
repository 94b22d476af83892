/*
 * Seeds team events by team rank using a single sort step, and can shuffle teams that share a rank
 * after sorting.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class SeedByTeamRanks : TeamSeedBehaviorBase
    {
        protected override IEnumerable<ISeedComparison> SortSteps 
        { 
            get { return s_sortSteps; }
        }

        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonTeamRank()
        };
        protected override void RandomizeEqualTeams(List<Team> compList)
        {
            if (compList.Count < 2)
            {
                return;
            }

            // Relies on the sorted order so that equal ranks sit together; each run is measured
            // against its first team. Teams with rank 0 sort last and form one shuffled run. For
            // example, ranks 1, 3, 3, 0, 0 give runs of 1, 2 and 2.
            int pos = 0;
            while (pos < compList.Count)
            {
                var compFirst = compList[pos];
                int count = 1;

                for (int ix = pos + 1; ix < compList.Count; ++ix)
                {
                    var compNext = compList[ix];
                    if (Math.Abs(compFirst.TeamRank - compNext.TeamRank) > 0.0001f)
                    {
                        break;
                    }
                    ++count;
                }

                CompetitorListUtil.RandomizeRange(compList, pos, count);

                pos += count;
            }

        }
    }
}
