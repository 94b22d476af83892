namespace ValneTix.Model.Core
{
    /// <summary>
    /// Higher rating rank sorts first; a missing rating counts as 0, the lowest.
    /// </summary>
    public class SeedComparisonRatingRank : ISeedComparison
    {
        /// <summary>
        /// Compare the rating ranks between two fencers.
        /// </summary>
        /// <remarks> Works only for individual events.  This is enforced by passing s_sortSteps to SeedBehavior<IndivdualEvent,IndividualEventFencer>, </remarks>
        public int Compare(Competitor x, Competitor y)
        {
            var ix = (Individual) x;
            var iy = (Individual)y;
            var xval = ix.RatingInEvent == null ? 0 : ix.RatingInEvent.Rank;
            var yval = iy.RatingInEvent == null ? 0 : iy.RatingInEvent.Rank;

            // Subtracting y from x gives descending order, e.g. rank 5 against 3 yields -2, so x
            // comes first.
            return yval - xval;
        }
    }
}
