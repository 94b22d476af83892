/*
 * Counts participation figures into a two-column table of label and number, then adds one row per
 * event with its entry count. People are gathered through each competitor's EventFencers, so team
 * members count as persons. A person entered in several events counts once in the people totals.
 * Entry totals instead count competitors, so a team is one entry.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Participation figures of a tournament: participants by gender and weapon, entries by kind
    /// of event, countries represented, and the number of entries in each event.
    /// </summary>
    internal class StatisticsReport : TabularReport
    {
        public StatisticsReport(Tournament t)
            : base(Strings.StatisticsReport_TournamentStatistics, null, t)
        {
            AddStringColumn(Strings.StatisticsReport_Statistic);
            AddNumericColumn(Strings.StatisticsReport_Number);

            List<FencingEvent> events = t.Events.ToList();
            // Distinct merges the same person across events, e.g. someone in foil and epee events
            // counts once in the total.
            List<Person> people = events.SelectMany(e => e.AllCompetitors).SelectMany(c => c.EventFencers).Select(ef => ef.Fencer).Distinct().ToList();
            // Counts distinct people per weapon, so one fencer in two foil events counts once for
            // foil; someone in two weapons counts in both, and the weapon rows can add up to more
            // than the total.
            int Weapon(Weapon w) => events.Where(e => e.Weapon == w).SelectMany(e => e.AllCompetitors).SelectMany(c => c.EventFencers)
                                          .Select(ef => ef.Fencer).Distinct().Count();
            List<FencingEvent> teamEvents = events.Where(e => e.IsTeam).ToList();

            AddRowData(Strings.StatisticsReport_TotalParticipants, people.Count);
            AddRowData(Strings.StatisticsReport_MaleParticipants, people.Count(p => p.IsMale));
            // Anyone not marked male is counted here, so the male and female rows always add up to
            // the total.
            AddRowData(Strings.StatisticsReport_FemaleParticipants, people.Count(p => !p.IsMale));
            AddRowData(Strings.StatisticsReport_FoilParticipants, Weapon(Model.Core.Weapon.Foil));
            AddRowData(Strings.StatisticsReport_EpeeParticipants, Weapon(Model.Core.Weapon.Epee));
            AddRowData(Strings.StatisticsReport_SaberParticipants, Weapon(Model.Core.Weapon.Saber));
            AddRowData(Strings.StatisticsReport_TotalEntries, events.Sum(e => e.AllCompetitors.Count()));
            AddRowData(Strings.StatisticsReport_TotalIndividualEntries, events.Where(e => !e.IsTeam).Sum(e => e.AllCompetitors.Count()));
            AddRowData(Strings.StatisticsReport_TotalTeamEntries, teamEvents.Sum(e => e.AllCompetitors.Count()));
            // Team events of any other gender mix count only in the total team entries.
            AddRowData(Strings.StatisticsReport_TotalMenTeams, teamEvents.Where(e => e.GenderMix == GenderMix.Mens).Sum(e => e.AllCompetitors.Count()));
            AddRowData(Strings.StatisticsReport_TotalWomenTeams, teamEvents.Where(e => e.GenderMix == GenderMix.Womens).Sum(e => e.AllCompetitors.Count()));
            // People with no country set are left out of the country count.
            AddRowData(Strings.StatisticsReport_NumCountries, people.Where(p => p.Country != null).Select(p => p.Country).Distinct().Count());

            foreach (FencingEvent ev in events)
                AddRowData(EventNameBuilder.Build(ev), ev.AllCompetitors.Count());
        }
    }
}
