namespace ValneTix.Model.Core
{
    /// <summary>   Compares fencers based on secondary rank, with no tie-breakers. </summary>
    public class SeedComparisonSecondaryPointRank : ISeedComparison
    {
        /// <summary>   Compare the secondary point ranks of fencers in an event. </summary>
        /// <remarks> Works only for individual events, enforced by passing s_sortSteps to SeedBehavior<IndivdualEvent,IndividualEventFencer>, </remarks>
        public int Compare(Competitor x, Competitor y)
        {
            var fx = (Individual) x;
            var fy = (Individual) y;

            // Same scaling and unranked handling as the primary rank, with no further tie-breaks.
            var ix = (int)(fx.SecondaryRankInEvent * 10000f);
            if (ix == 0)
            {
                // treat unranked fencer as worst
                ix = int.MaxValue;
            }

            var iy = (int)(fy.SecondaryRankInEvent * 10000f);
            if (iy == 0)
            {
                iy = int.MaxValue;
            }

            return ix - iy;
        }
    }
}
