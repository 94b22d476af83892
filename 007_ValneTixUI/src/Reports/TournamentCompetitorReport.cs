/*
 * Collects, for each person entered in any event of the tournament, the codes of the events they
 * appear in. It then writes one row per person, ordered by long name, with membership number and
 * status, clubs, division, country and the event list. People are reached through each
 * competitor's EventFencers, so members of team entries are gathered the same way.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Everyone entered in the individual events of a tournament, once each: membership number
    /// and whether it is current, affiliations and the events entered.
    /// </summary>
    internal class TournamentCompetitorReport : TabularReport
    {
        public TournamentCompetitorReport(Tournament t)
            : base(Strings.TournamentCompetitorReport_Title, null, t)
        {
            AddStringColumn(Strings.TournamentCompetitorReport_Name);
            AddStringColumn(Strings.TournamentCompetitorReport_MemberNum);
            AddStringColumn(Strings.TournamentCompetitorReport_MemStatus);
            AddStringColumn(Strings.TournamentCompetitorReport_Clubs);
            AddStringColumn(Strings.TournamentCompetitorReport_Division);
            AddStringColumn(Strings.TournamentCompetitorReport_Country);
            AddStringColumn(Strings.TournamentCompetitorReport_Events);

            // Keyed by person, so someone in three events gets one row listing three codes in
            // event order.
            Dictionary<Person, List<string>> events = new Dictionary<Person, List<string>>();
            foreach (FencingEvent ev in t.Events)
            {
                foreach (EventFencer ef in ev.AllCompetitors.SelectMany(c => c.EventFencers))
                {
                    if (!events.ContainsKey(ef.Fencer))
                        events[ef.Fencer] = new List<string>();
                    events[ef.Fencer].Add(EventNameBuilder.BuildEventCode(ev, true));
                }
            }

            foreach (KeyValuePair<Person, List<string>> kv in events.OrderBy(kv => NameBuilder.MakeLongName(kv.Key)))
            {
                Person p = kv.Key;
                Membership m = p.GetMembership(t.Authority);
                // Empty without a membership; Expired only when an expiration date is set and
                // earlier than the tournament's start; Current otherwise, including when no
                // expiration date is set.
                string status = m == null ? "" : (m.ExpirationDate.HasValue && m.ExpirationDate.Value < t.StartDate
                    ? Strings.TournamentCompetitorReport_Expired : Strings.TournamentCompetitorReport_Current);
                // Clubs, division and country come from the person's own record, not from any one
                // entry.
                AddRowData(NameBuilder.MakeLongName(p), m == null ? "" : m.MemberNum, status,
                    AffiliationBuilder.Build(p.Club1, p.Club2, null, null, false),
                    p.Division == null ? "" : p.Division.Abbreviation, p.Country == null ? "" : p.Country.Abbreviation,
                    string.Join(", ", kv.Value));
            }

            m_bSortable = true;
            m_initialSortCol = 0;
            m_bShowRowNumbers = true;
        }
    }
}
