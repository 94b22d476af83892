/*
 * Ranks countries from the medal counts that MedalsByCountryReport.CountMedals returns already
 * ordered by golds, silvers and bronzes, so rank is only derived here, not sorted.
 */
using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Countries ranked by the medals won in a tournament (golds, then silvers, then bronzes);
    /// countries with the same count share a rank.
    /// </summary>
    internal class CountryRankingReport : TabularReport
    {
        public CountryRankingReport(Tournament t)
            : base(Strings.CountryRankingReport_Ranking_of_Countries, null, t)
        {
            AddNumericColumn(Strings.CountryRankingReport_Rank);
            AddStringColumn(Strings.MedalsByCountryReport_Country);
            AddNumericColumn(Strings.MedalsByCountryReport_Gold);
            AddNumericColumn(Strings.MedalsByCountryReport_Silver);
            AddNumericColumn(Strings.MedalsByCountryReport_Bronze);
            AddNumericColumn(Strings.CountryRankingReport_Medals);

            List<KeyValuePair<string, int[]>> counts = MedalsByCountryReport.CountMedals(t);
            int rank = 0;
            for (int i = 0; i < counts.Count; i++)
            {
                int[] c = counts[i].Value;
                // A row starts a new rank, its 1-based position, only when some medal count
                // differs from the row above; equal rows keep the rank. For counts (2,1,0),
                // (2,1,0), (1,0,0) the ranks are 1, 1, 3.
                if (i == 0 || c[0] != counts[i - 1].Value[0] || c[1] != counts[i - 1].Value[1] || c[2] != counts[i - 1].Value[2])
                    rank = i + 1;
                AddRowData(rank, counts[i].Key, c[0], c[1], c[2], c[0] + c[1] + c[2]);
            }
        }
    }
}
