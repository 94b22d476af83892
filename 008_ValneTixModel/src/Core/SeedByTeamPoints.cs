/*
 * Seeds team events by team points using a single sort step. After sorting, RandomizeEqualTeams
 * can shuffle runs of teams whose points match.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class SeedByTeamPoints : TeamSeedBehaviorBase
    {
        protected override IEnumerable<ISeedComparison> SortSteps 
        { 
            get { return s_sortSteps; }
        }

        protected override void RandomizeEqualTeams(List<Team> compList)
        {
            if (compList.Count < 2)
            {
                return;
            }

            // Walks the sorted list in runs of adjacent teams within 0.0001 points of the run's
            // first team and shuffles each run in place. For example, points 30, 30, 25 give a run
            // of two at position 0, then a run of one at position 2.
            int pos = 0;
            while (pos < compList.Count)
            {
                var compFirst = compList[pos];
                int count = 1;

                for (int ix = pos + 1; ix < compList.Count; ++ix)
                {
                    var compNext = compList[ix];
                    if (Math.Abs(compFirst.TeamPoints - compNext.TeamPoints) > 0.0001f)
                    {
                        break;
                    }
                    ++count;
                }

                CompetitorListUtil.RandomizeRange(compList, pos, count);

                pos += count;
            }

        }

        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonTeamPoints()
        };
    }
}
