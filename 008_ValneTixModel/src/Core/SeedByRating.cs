namespace ValneTix.Model.Core
{
    using System.Collections.Generic;

    /// <summary>   Dervied SeedBehavior class for simple seeding by rating. </summary>
    public class SeedByRating : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        protected override IEnumerable<ISeedComparison> SortSteps 
        { 
            // Seeding without a ranking list; the rating year breaks equal ratings.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Rank of the rating comes first, then the more recent year.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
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
