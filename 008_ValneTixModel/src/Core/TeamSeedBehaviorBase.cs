using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{

    public abstract class TeamSeedBehaviorBase : ISeedBehavior
    {
        /// <summary>
        /// Perform a complete seeding.  
        /// </summary>
        /// <remarks>
        /// Teams are sorted by the SortSteps, ties are optionally randomized, and seeds are assigned in order.
        /// </remarks>
        public void PerformSeeding(FencingEvent ev, SeedStrategy stratData, IEnumerable<Competitor> comps, bool bRandomize, IDictionary<Competitor, Seed> compSeeds)
        {
            var compList = comps.Cast<Team>().ToList();
            var sorter = new MergeSorter<Team>();
            sorter.Sort(compList, MultiStepComparer);

            if (bRandomize)
            {
                RandomizeEqualTeams(compList);
            }

            // Earlier entries are discarded, so the dictionary holds only these teams.
            compSeeds.Clear();
            int seedValue = 1;
            foreach(var c in compList)
            {
                compSeeds.Add(c, new Seed(seedValue));
                ++seedValue;
            }
        }

        /// <summary>
        /// Queries whether the competitor may be moved up past the one above.
        /// </summary>
        public bool CanMoveCompetitorUp(Competitor sel, Competitor above)
        {
            var fsel = (Team)sel;
            var fabove = (Team)above;

            var result = MultiStepComparer(fsel, fabove);
            return result == 0;
        }

        /// <summary>
        /// Queries whether the competitor may be moved down past the one below.
        /// </summary>
        public bool CanMoveCompetitorDown(Competitor sel, Competitor below)
        {
            var fsel = (Team)sel;
            var fbelow = (Team)below;

            var result = MultiStepComparer(fsel, fbelow);
            return result == 0;
        }

        /// <summary>
        /// The first step that tells two teams apart decides; 0 means equal on all steps.
        /// </summary>
        private int MultiStepComparer(Competitor x, Competitor y)
        {
            foreach(var step in SortSteps)
            {
                var compareResult = step.Compare(x,y);

                // returns if sorts are different
                if (compareResult != 0)
                {
                    return compareResult;
                }
            }

            return 0;
        }

        protected abstract IEnumerable<ISeedComparison> SortSteps { get; }
        protected abstract void RandomizeEqualTeams(List<Team> compList);
    }
}
