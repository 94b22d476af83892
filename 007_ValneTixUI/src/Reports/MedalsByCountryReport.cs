using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The medals won in the finished events of a tournament, counted by country: gold, silver,
    /// bronze and total, the most golds first.
    /// </summary>
    internal class MedalsByCountryReport : TabularReport
    {
        public MedalsByCountryReport(Tournament t)
            : base(Strings.MedalsByCountryReport_MedalCount, null, t)
        {
            AddStringColumn(Strings.MedalsByCountryReport_Country);
            AddNumericColumn(Strings.MedalsByCountryReport_Gold);
            AddNumericColumn(Strings.MedalsByCountryReport_Silver);
            AddNumericColumn(Strings.MedalsByCountryReport_Bronze);
            AddNumericColumn(Strings.MedalsByCountryReport_Total);

            foreach (KeyValuePair<string, int[]> kv in CountMedals(t))
                AddRowData(kv.Key, kv.Value[0], kv.Value[1], kv.Value[2], kv.Value.Sum());

            m_bSortable = true;
        }

        /// <summary>
        /// Gold, silver and bronze counts by country, ordered by golds, then silvers, then bronzes.
        /// </summary>
        public static List<KeyValuePair<string, int[]>> CountMedals(Tournament t)
        {
            Dictionary<string, int[]> counts = new Dictionary<string, int[]>();
            foreach (FencingEvent ev in t.Events.Where(e => e.IsFinished))
            {
                foreach (FinalResult fr in ev.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide && r.FinalPlace.Value >= 1 && r.FinalPlace.Value <= 3))
                {
                    string country = fr.Country == null ? "" : fr.Country.Abbreviation;
                    if (!counts.ContainsKey(country))
                        counts[country] = new int[3];
                    counts[country][fr.FinalPlace.Value - 1]++;
                }
            }
            return counts.OrderByDescending(kv => kv.Value[0]).ThenByDescending(kv => kv.Value[1]).ThenByDescending(kv => kv.Value[2])
                         .ThenBy(kv => kv.Key).ToList();
        }
    }
}
