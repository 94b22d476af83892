using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>   Dervied SeedBehavior class for combined rank and rating seeding. </summary>
    public class SeedByRankAndRating : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        protected override IEnumerable<ISeedComparison> SortSteps 
        {
            // Rating steps decide only when primary rank, with its own rating tie-breaks, still
            // ties.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Order matters: rank first, then rating letter, then rating year.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonPrimaryPointRank(), 
            new SeedComparisonRatingRank(), 
            new SeedComparisonRatingYear(),
        };

        /// <summary>   Gets a value indicating whether the seeding uses ratings. </summary>
        /// <value> true if the seeding uses ratings, false if it does not. </value>
        protected override bool UsesRating
        {
            get { return true; }
        }

        /// <summary>   Gets a value indicating whether the seeding uses age. </summary>
        /// <value> true if the seeding uses age, false if it does not. </value>
        protected override bool UsesAge
        {
            get { return false; }
        }
    }
}
