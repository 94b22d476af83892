namespace ValneTix.Model.Core
{
    using System;

    /// <summary>   Compares fencers based on primary rank, with tie-breakers of rating, rating year, age and name. </summary>
    public class SeedComparisonPrimaryPointRank : ISeedComparison
    {
        /// <summary>   Compare the ranks of two competitors, using a cascade of tie-breaking rules to break ties. </summary>
        /// <remarks> Works only for individual events, enforced by passing s_sortSteps to SeedBehavior<IndivdualEvent,IndividualEventFencer>. </remarks>
        public int Compare(Competitor x, Competitor y)
        {
            var fx = (Individual)x;
            var fy = (Individual)y;

            // Scaled by 10000 so fractional ranks keep four decimals, e.g. 2.5 becomes 25000.
            var ix = (int)(fx.PrimaryRankInEvent * 10000f);
            if (ix == 0)
            {
                // treat unranked fencer as worst
                ix = int.MaxValue;
            }

            var iy = (int)(fy.PrimaryRankInEvent * 10000f);
            if (iy == 0)
            {
                iy = int.MaxValue;
            }

            // Only equal scaled ranks fall through to the tie-breaks; the earlier steps only
            // replace the values compared at the end.
            if (ix == iy)
            {
                // Tie break #1 is higher rating
                var niceRatingX = fx.RatingInEvent == null ? 0 : fx.RatingInEvent.Rank;
                var niceRatingY = fy.RatingInEvent == null ? 0 : fy.RatingInEvent.Rank;

                // Tie break #2 is more recent rating achievement
                if(niceRatingX == niceRatingY)
                {
                    // The ratings tie, so the compared values become rating years and a later year
                    // wins.
                    niceRatingX = fx.RatingInEvent == null ? 0 : fx.RatingInEvent.Year;
                    niceRatingY = fy.RatingInEvent == null ? 0 : fy.RatingInEvent.Year;
                }

                // Tie break #3 is Age for Veteran events
                if ((niceRatingX == niceRatingY) && fx.ParentEvent.AgeLimit != null && fx.ParentEvent.AgeLimit.IsVeteran)
                {
                    var x1 = fx.Fencer.BirthDate ?? DateTime.MinValue;
                    var y1 = fy.Fencer.BirthDate ?? DateTime.MinValue;
                    // For veteran events a birth date decides every remaining tie, older first.
                    return x1.CompareTo(y1);
                }

                // Tie break #4 is alphabetical order (if event uses FIE rules)
                if (fx.ParentEvent.Authority.UseFIERules && niceRatingX == niceRatingY)
                {
                    var strx = fx.Fencer.LastName;
                    var stry = fy.Fencer.LastName;

                    // If either last name is empty, the name step is skipped and the tied values
                    // are compared instead.
                    if (!string.IsNullOrEmpty(strx) && !string.IsNullOrEmpty(stry))
                    {
                        return string.Compare(strx, stry, System.StringComparison.CurrentCultureIgnoreCase);
                    }
                }

                return niceRatingY - niceRatingX;
            }

            // Lower rank first; both unranked gives 0 because MaxValue minus MaxValue is 0.
            return ix - iy;
        }
    }
}
