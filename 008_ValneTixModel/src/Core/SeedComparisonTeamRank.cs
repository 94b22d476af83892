using System;

namespace ValneTix.Model.Core
{
    public class SeedComparisonTeamRank : ISeedComparison
    {
        /// <summary>
        /// Compare the rank of teams - lowest number is first
        /// </summary>
        public int Compare(Competitor x, Competitor y)
        {
            var tx = (Team)x;
            var ty = (Team)y;

            // note that lowest is first, not highest, which is the opposite from team points
            var ix = Math.Abs(tx.TeamRank - 0f) < 0.0001f ? float.MaxValue : tx.TeamRank;
            var iy = Math.Abs(ty.TeamRank - 0f) < 0.0001f ? float.MaxValue : ty.TeamRank;

            return ix.CompareTo(iy);
        }
    }
}
