/*
 * Lists the seeding strategies and declares a contract for comparing two competitors.
 */
namespace ValneTix.Model.Core
{
    public enum SeedStrategyType
    {
        SeedByRating,
        SeedByRank,
        SeedByRankWithinRating,
        SeedByRankWithinRatingYear,
        SeedByRankAndRating,
        SeedByTwoRanks,
        SeedByTwoRanksAndRating,
        SeedByTeamPoints,
        SeedByUsfaTeamFormula,
        SeedByTeamRanks,
        SeedByTeamRankComputedFromOtherEvent,
        SeedByTopTwoMaleAndFemale,
        SeedByTopThreeRankedOnTeam,
        SeedByTopSixWeaponOtherEvents,
        SeedByRankAndAge,
        SeedByTopVetInEachAge,
        SeedByRatingAndAge,
        SeedByTopTwoVetsOnTeam
    }

    public interface ISeedComparison
    {
        /// <summary>
        /// This matches the Comparison&lt;Competitor&gt; delegate shape, so an implementation's
        /// method group can be passed where that delegate is expected, for example to List.Sort.
        /// </summary>
        int Compare(Competitor x, Competitor y);
    }
}
