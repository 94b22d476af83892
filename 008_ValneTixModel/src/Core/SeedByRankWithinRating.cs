namespace ValneTix.Model.Core
{
    using System.Collections.Generic;

    /// <summary>   Dervied SeedBehavior class for seeding by rating and rank. </summary>
    public class SeedByRankWithinRating : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        /// <value> The sort steps. </value>
        protected override IEnumerable<ISeedComparison> SortSteps 
        {
            // Rating is the outer key and rank orders fencers within the same rating.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Swapping the first two entries would make this the same as SeedByRankAndRating.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonRatingRank(), 
            new SeedComparisonPrimaryPointRank(), 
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
