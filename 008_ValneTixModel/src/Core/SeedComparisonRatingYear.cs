using System;

namespace ValneTix.Model.Core
{
    /// <summary>   Compares fencers based on the year their current rating was achieved. </summary>
    public class SeedComparisonRatingYear : ISeedComparison
    {
        /// <summary>   Compare the rating years of two fencers. </summary>
        /// <remarks> Works only for individual events, enforced by passing s_sortSteps to SeedBehavior<IndivdualEvent,IndividualEventFencer>, </remarks>
        public int Compare(Competitor x, Competitor y)
        {
            // The casts throw if any competitor is a team.
            var eventFencerX = (Individual)x;
            var eventFencerY = (Individual)y;
            var xval = eventFencerX.RatingInEvent == null ? 0 : eventFencerX.RatingInEvent.Year;
            var yval = eventFencerY.RatingInEvent == null ? 0 : eventFencerY.RatingInEvent.Year;

            // FIE WCH and Congress rules dictate that we break ties with oldest fencer getting top seed.
            // WCHs and congresses are the only event in the USFA DB that have both a FIE authority and
            // an age limit set. FIE authority will prevail for those events, because FIE rules override
            // any USFA rules for many things (like this). We target the 2017 rules here (March 2017),
            // but will continue to review this.
            //
            // FIE WCH rule: "Senior Men and Women and for Junior Veteran Men and Women all Competitors in 
            // the pool will be seeded on their points for the season. In the case of a tie, the older 
            // athlete shall have the higher ranking."
            // https://static.fie.org/uploads/29/141843-2.12.1XXCongresses%20and%20World%20Championships.pdf
            //
            // FIE Congress rule: "all Competitors will be seeded by their point ranking.  In the case of a 
            // tie, the older Competitor shall have the higher ranking."
            // https://static.fie.org/uploads/12/137180-2.11.29%20Age%20Group%20Veterans.pdf
            if (eventFencerX.ParentBaseEvent.Authority.Abbreviation == "FIE" && 
                eventFencerX.ParentBaseEvent.FIEEventType == FIEEventType.WorldChampionships &&
                eventFencerX.ParentEvent.AgeLimit != null &&
                eventFencerX.ParentEvent.AgeLimit.IsVeteran &&
                xval == yval)
            {
                // Reverse the sort for age
                var xdate = eventFencerX.Fencer.BirthDate ?? DateTime.MinValue;
                // A missing birth date counts as the earliest date, so that fencer sorts as the
                // oldest.
                var ydate = eventFencerY.Fencer.BirthDate ?? DateTime.MinValue;
                // The older fencer sorts first when rating years are equal in this veteran world
                // championship case.
                return xdate.CompareTo(ydate);
            }

            // More recent rating year first; no rating counts as year 0 and goes last.
            return yval - xval;
        }
    }
}
