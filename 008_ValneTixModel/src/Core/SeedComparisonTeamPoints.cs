namespace ValneTix.Model.Core
{
    public class SeedComparisonTeamPoints : ISeedComparison
    {
        /// <summary>
        /// Compare the points of teams, with the highest number of points being first
        /// </summary>
        public int Compare(Competitor x, Competitor y)
        {
            // Casting to Team throws for individual competitors.
            var tx = (Team)x;
            var ty = (Team)y;

            var ix = tx.TeamPoints;
            var iy = ty.TeamPoints;

            // reverse compare to enfore highest value first (note that this is the opposite from team rankings)
            return iy.CompareTo(ix);
        }
    }
}
