using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>   Dervied SeedBehavior class for simple seeding by rank. </summary>
    public class SeedByRank : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        protected override IEnumerable<ISeedComparison> SortSteps 
        { 
            // Ranking only, so the rank comparer's own tie-breaks by rating, age and name settle
            // equal ranks.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Static and shared by every instance, so the comparers must not hold per-event state.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonPrimaryPointRank(), 
        };

        /// <summary>   Gets a value indicating whether the seeding uses ratings. </summary>
        protected override bool UsesRating
        {
            get { return false; }
        }

        /// <summary>   Gets a value indicating whether the seeding uses age. </summary>
        protected override bool UsesAge
        {
            get { return false; }
        }
    }
}
