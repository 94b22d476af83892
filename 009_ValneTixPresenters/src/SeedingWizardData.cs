/*
 * Holds a set of seeding options as settable properties, with individual settings first and team
 * settings after, each given a default in the constructor.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class SeedingWizardData
    {
        /// <summary>
        /// Defaults turn on custom seeding by rating and rank, and team rank alone; no rule, point
        /// lists or source events are set, and nobody is protected.
        /// </summary>
        public SeedingWizardData()
        {
            CustomSeeding = true;
            Rule = null;
            UseRating = true;
            UseRank = true;

            PrimaryPoints = null;
            SecondaryPoints = null;

            NumProtected = 0;

            UseTeamRank = true;
            UseTeamPoints = false;
            UseTeamUsfaPoints = false;

            UseGenderRanks = false;

            UseResultsFromEvent = null;
            UseResultsFromEvent2 = null;

            UseTop3Ranked = false;
            UseSixWeapon = false;
            UseVetTeamSeeding = false;
        }

        // Individual

        public bool CustomSeeding { get; set; }

        public SeedingRule Rule { get; set; }

        public bool UseRating { get; set; }

        public bool UseRank { get; set; }

        /// <summary>
        /// Starts at zero, and nothing here sets a bound on it.
        /// </summary>
        public int NumProtected { get; set; }

        public PointList PrimaryPoints { get; set; }

        public PointList SecondaryPoints { get; set; }

        // Team

        public bool UseTeamRank { get; set; }

        public bool UseTeamPoints { get; set; }

        public bool UseTeamUsfaPoints { get; set; }

        public bool UseGenderRanks { get; set; }

        /// <summary>
        /// Both event references start null until a caller assigns one.
        /// </summary>
        public FencingEvent UseResultsFromEvent { get; set; }

        public FencingEvent UseResultsFromEvent2 { get; set; }

        public bool UseTop3Ranked { get; set; }

        public bool UseSixWeapon { get; set; }

        public bool UseVetTeamSeeding { get; set; }
    }
}
