/*
 * Groups the individual-event entries of a tournament by person and writes one row per person, in
 * long-name order. Each row shows the events entered, the sum of the event fees paid and the
 * registration fee paid, which comes from the tournament. Team events are skipped, so team entries
 * and their fees are not in this report.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// What each competitor of a tournament has paid: the events entered (scratched ones marked),
    /// the event fees paid and the registration fee paid.
    /// </summary>
    internal class TournamentFinancialReport : TabularReport
    {
        public TournamentFinancialReport(Tournament t)
            : base(Strings.TournamentFinancialReport_Title, null, t)
        {
            AddStringColumn(Strings.TournamentFinancialReport_Competitor);
            AddStringColumn(Strings.TournamentFinancialReport_Events);
            AddCurrencyColumn(Strings.TournamentFinancialReport_EventPaid);
            AddCurrencyColumn(Strings.TournamentFinancialReport_RegPaid);

            Dictionary<Person, List<Competitor>> entries = new Dictionary<Person, List<Competitor>>();
            // OfType keeps only Individual competitors, whose Fencer is the grouping key.
            foreach (Individual ind in t.Events.Where(e => !e.IsTeam).SelectMany(e => e.AllCompetitors).OfType<Individual>())
            {
                if (!entries.ContainsKey(ind.Fencer))
                    entries[ind.Fencer] = new List<Competitor>();
                entries[ind.Fencer].Add(ind);
            }

            foreach (KeyValuePair<Person, List<Competitor>> kv in entries.OrderBy(kv => NameBuilder.MakeLongName(kv.Key)))
            {
                // Scratched entries stay in the list and in the fee sum, marked by the scratched
                // suffix.
                string events = string.Join(", ", kv.Value.Select(c => EventNameBuilder.BuildEventCode(c.ParentBaseEvent, true) +
                    (c.CheckInState == CheckInState.Scratched ? Strings.TournamentFinancialReport__Scratched : "")));
                // Event fees are summed over the person's entries, e.g. 30 and 25 give 55, and the
                // registration fee is looked up once per person.
                AddRowData(NameBuilder.MakeLongName(kv.Key), events, kv.Value.Sum(c => c.EventFeePaid), t.GetRegFeePaid(kv.Key));
            }

            m_bSortable = true;
            m_initialSortCol = 0;
            m_bShowRowNumbers = true;
        }
    }
}
