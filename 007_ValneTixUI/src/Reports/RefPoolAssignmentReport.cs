/*
 * Lists every referee assigned to the pools of a pool round with the country, pool number, strip
 * and scheduled time of the pool. The rows are built pool by pool in round order.
 */
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Where each referee of a pool round works: pool, strip and time, sorted by name.
    /// </summary>
    internal class RefPoolAssignmentReport : TabularReport
    {
        public RefPoolAssignmentReport(PoolRound round)
            : base(Strings.RefPoolAssignmentReport_Title, null, round.ParentEvent)
        {
            AddStringColumn(Strings.RefPoolAssignmentReport_Name);
            AddStringColumn(Strings.RefPoolAssignmentReport_Country);
            AddNumericColumn(Strings.RefPoolAssignmentReport_PoolNum);
            AddStringColumn(Strings.RefPoolAssignmentReport_StripNum);
            AddStringColumn(Strings.RefPoolAssignmentReport_Time);

            foreach (PoolData pool in round.Pools)
            {
                string time = pool.ScheduledTime.HasValue ? pool.ScheduledTime.Value.ToShortTimeString() : "";
                // Empty referee slots are skipped, and a referee on several pools gets one row for
                // each.
                foreach (Referee r in pool.AllReferees.Where(r => r != null))
                {
                    AddRowData(NameBuilder.BuildName(r, true), r.Country == null ? "" : r.Country.Abbreviation,
                        pool.PoolNum, pool.StripNum ?? "", time);
                }
            }

            m_bSortable = true;
            // Within a pool, rows are added in the order AllReferees gives, not by name. Column 0,
            // set here as the initial sort column, is the name.
            m_initialSortCol = 0;
        }
    }
}
