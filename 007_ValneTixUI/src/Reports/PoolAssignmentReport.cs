/*
 * Lists every competitor of a pool round with the country, pool number, strip and scheduled time
 * of their pool. The rows are built pool by pool, and the table is sortable.
 */
using System;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Where each competitor of a pool round fences: pool, strip and time, sorted by name.
    /// </summary>
    internal class PoolAssignmentReport : TabularReport
    {
        public PoolAssignmentReport(PoolRound round)
            : base(Strings.PoolAssignmentReport_Title, null, round.ParentEvent)
        {
            AddStringColumn(Strings.PoolAssignmentReport_Name);
            AddStringColumn(Strings.PoolAssignmentReport_Country);
            AddNumericColumn(Strings.PoolAssignmentReport_PoolNum);
            AddStringColumn(Strings.PoolAssignmentReport_StripNum);
            AddStringColumn(Strings.PoolAssignmentReport_Time);

            foreach (PoolData pool in round.Pools)
            {
                // A pool with no scheduled time shows an empty time cell; a missing strip shows
                // empty as well.
                string time = pool.ScheduledTime.HasValue ? pool.ScheduledTime.Value.ToShortTimeString() : "";
                // The same name text is used for sorting and for the Name cell, so the order
                // within a pool matches what is shown.
                foreach (Competitor c in pool.AllCompetitors.OrderBy(c => NameBuilder.BuildName(c, true)))
                {
                    AddRowData(NameBuilder.BuildName(c, true), c.Country == null ? "" : c.Country.Abbreviation,
                        pool.PoolNum, pool.StripNum ?? "", time);
                }
            }

            m_bSortable = true;
            // Column 0, set as the initial sort column, is the competitor's name.
            m_initialSortCol = 0;
        }
    }
}
