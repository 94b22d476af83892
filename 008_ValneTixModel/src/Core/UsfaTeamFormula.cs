using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>   UFSA team ranking formula </summary>
    public static class UsfaTeamFormula
    {
        /// <summary>
        /// Sums the three highest fencer scores, e.g. 700, 600, 500 and 200 give 1800.
        /// </summary>
        public static int ComputeTeamPoints(Team t)
        {
            var fencerScores = new List<int>();
            foreach(var ef in t.EventFencers)
            {
                // The float rank is truncated to int, so 2.5 counts as rank 2.
                fencerScores.Add(ComputeFencerPoints(ef.RatingInEvent,(int)ef.PrimaryRankInEvent, t.ParentEvent.DateAndTime.Year));
            }

            fencerScores.Sort();
            fencerScores.Reverse();
            if (fencerScores.Count > 3)
            {
                fencerScores = fencerScores.Take(3).ToList();
            }

            return fencerScores.Sum();
        }

        public static int ComputeFencerPoints(WeaponRating r, int rank, int eventYear)
        {
            // Any letter other than A to E scores the base 100.
            var eLetter = LetterRatingFactory.GetLetterFromRating(r);
            int score;

            if (eLetter == 'A')
            {
                score = 670;
            }
            else if (eLetter == 'B')
            {
                score = 570;
            }
            else if (eLetter == 'C')
            {
                score = 470;
            }
            else if (eLetter == 'D')
            {
                score = 370;
            }
            else if (eLetter == 'E')
            {
                score = 270;
            }
            else
            {
                score = 100;
            }

            // Reduce score by 10 for each full year without a new rating (Unrated does not reduce)
            if (eLetter != 'U')
            {
                // E.g. a B rating from three years before the event gives 570 - 30 = 540.
                var diff = eventYear - r.Year;
                if (diff > 0)
                {
                    score = score - 10 * diff;
                }
            }

            // Add the rank bonus if fencer ranked 
            if (rank > 0)
            {
                // The top 32 ranked fencers get 133 less their rank; everyone ranked after that gets 50 points.
                if (rank <= 32)
                {
                    // Rank 1 adds 132 and rank 32 adds 101; ranks past 32 add a flat 50.
                    score = score + 133 - rank;
                }
                else
                {
                    score = score + 50;
                }
            }

            return score;
        }
    }
}
