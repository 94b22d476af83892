using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>   Dervied SeedBehavior class for seeding by two rank lists. </summary>
    public class SeedByTwoRanks : IndividualSeedBehaviorBase
    {
        /// <summary>  Gets the steps used to sort a set of competitors by some aptitude. </summary>
        protected override IEnumerable<ISeedComparison> SortSteps 
        {
            // Secondary rank settles only ties left after the primary rank and its tie-breaks.
            get { return s_sortSteps; }
        }

        /// <summary>
        /// Primary point list first, then the secondary list.
        /// </summary>
        static private ISeedComparison[] s_sortSteps = new ISeedComparison[]
        {
            new SeedComparisonPrimaryPointRank(), 
            new SeedComparisonSecondaryPointRank()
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
