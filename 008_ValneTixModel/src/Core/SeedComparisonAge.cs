using System;

namespace ValneTix.Model.Core
{
    /// <summary>   Compares fencers based on their age, either oldest or youngest higher. </summary>
    public class SeedComparisonAge : ISeedComparison
    {
        /// <summary>   Constructor. </summary>
        /// <param name="bOldestFirst"> True to make the oldest seed #1. </param>
        public SeedComparisonAge(bool bOldestFirst)
        {
            // True sorts earlier birth dates first, false sorts later ones first.
            m_bOldestFirst = bOldestFirst;
        }

        /// <summary>   Compare the ages of fencers in an event. </summary>
        /// <remarks> Works only for individual events, enforced by passing s_sortSteps to SeedBehavior<IndivdualEvent,IndividualEventFencer>, </remarks>
        public int Compare(Competitor x, Competitor y)
        {
            var fx = (Individual)x;
            var fy = (Individual)y;

            // two missing birthdates are equal; a single missing birthdate is treated as the latest possible date
            if (!fx.Fencer.BirthDate.HasValue)
            {
                if (!fy.Fencer.BirthDate.HasValue)
                {
                    return 0;
                }
            }

            // With one date missing, DateTime.MaxValue makes that fencer the youngest.
            var bdatex = fx.Fencer.BirthDate.HasValue ? fx.Fencer.BirthDate.Value : DateTime.MaxValue;
            var bdatey = fy.Fencer.BirthDate.HasValue ? fy.Fencer.BirthDate.Value : DateTime.MaxValue;

            // Earlier date first when oldest first; the other branch mirrors the order.
            if (m_bOldestFirst)
            {
                if (bdatex > bdatey)
                {
                    return 1;
                }
                if (bdatex < bdatey)
                {
                    return -1;
                }
            }
            else
            {
                if (bdatex > bdatey)
                {
                    return -1;
                }
                if (bdatex < bdatey)
                {
                    return 1;
                }
            }

            return 0;
        }

        private bool m_bOldestFirst;
    }
}
