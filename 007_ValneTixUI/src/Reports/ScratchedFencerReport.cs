/*
 * Lists the competitors scratched from each event of a tournament, one row per scratched entry,
 * walking the events in tournament order. Each row gives the name, member number, country and
 * event. A person scratched from two events appears in two rows.
 */
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The competitors scratched from the events of a tournament, event by event.
    /// </summary>
    internal class ScratchedFencerReport : TabularReport
    {
        public ScratchedFencerReport(Tournament t)
            : base(Strings.ScratchedFencerReport_ScratchedFencerList, null, t)
        {
            AddStringColumn(Strings.TournamentCompetitorReport_Name);
            AddStringColumn(Strings.TournamentCompetitorReport_MemberNum);
            AddStringColumn(Strings.TournamentCompetitorReport_Country);
            AddStringColumn(Strings.WDXCompetitorReport_Event);

            foreach (FencingEvent ev in t.Events)
            {
                string eventName = EventNameBuilder.Build(ev);
                foreach (Competitor c in ev.ScratchedCompetitors)
                {
                    // Only individuals carry a membership, so a scratched team gets an empty
                    // member number.
                    Individual ind = c as Individual;
                    string memberNum = ind != null && ind.Membership != null ? ind.Membership.MemberNum : "";
                    AddRowData(NameBuilder.BuildName(c, true), memberNum, c.Country == null ? "" : c.Country.Abbreviation, eventName);
                }
            }

            m_bSortable = true;
            // The table opens sorted by the name column.
            m_initialSortCol = 0;
            m_bShowRowNumbers = true;
        }
    }
}
