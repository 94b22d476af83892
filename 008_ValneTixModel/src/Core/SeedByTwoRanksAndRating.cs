using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>   Dervied SeedBehavior class for seeding by two rank lists and rating. </summary>
    public class SeedByTwoRanksAndRating : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        protected override IEnumerable<ISeedComparison> SortSteps 
        {
            // Rating is consulted only after both point lists tie.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Four steps in order: primary rank, secondary rank, rating, rating year.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonPrimaryPointRank(), 
            new SeedComparisonSecondaryPointRank(),
            new SeedComparisonRatingRank(), 
            new SeedComparisonRatingYear(),
        };

        /// <summary>   Gets a value indicating whether the seeding uses ratings. </summary>
        protected override bool UsesRating
        {
            get { return true; }
        }

        /// <summary>   Gets a value indicating whether the seeding uses age. </summary>
        protected override bool UsesAge
        {
            get { return false; }
        }
    }
}
