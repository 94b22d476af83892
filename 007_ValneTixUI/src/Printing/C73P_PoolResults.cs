/*
 * Builds the pool result table for every pool of a round. Each pool gets a bold title row, a
 * referees row when it has any referees, and one row per competitor. The column layout follows the
 * largest pool. It is computed for the widths passed to the base constructor and again for the
 * rows and headers, so every pool shares the same columns. Smaller pools leave their extra bout
 * columns empty. PrintPageContent draws the header, numbering the bout columns 1 to that size,
 * then the rows above the legend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// ORIS C73P: the results of the pools of a round. For each pool a line with its number,
    /// piste and referees, then each fencer with the bout scores against the others, victories,
    /// touches given and received, indicator and rank in the pool.
    /// </summary>
    internal class C73P_PoolResults : ORISTabularPrintDocument
    {
        private readonly PoolRound m_round;
        private readonly int m_maxSize;

        public C73P_PoolResults(PoolRound pr)
            : base(Strings.C73P_PoolResults, "C73P", RSCBuilder.Build(pr.ParentEvent, ODFPhase.Pools), "1.0",
                   pr.ParentEvent.ParentTournament, pr.ParentEvent, null, ColumnWidths(MaxPoolSize(pr)), true)
        {
            m_round = pr;
            // Computed again here because the base constructor call cannot store into this field.
            // It gives the same value as the one used for the widths.
            m_maxSize = MaxPoolSize(pr);
        }

        private static int MaxPoolSize(PoolRound pr)
        {
            // DefaultIfEmpty and Math.Max keep the size at least 1 when there are no pools or only
            // empty ones, so the table always has one bout column.
            return Math.Max(1, pr.Pools.Select(p => p.AllCompetitors.Count()).DefaultIfEmpty(1).Max());
        }

        private static float[] ColumnWidths(int size)
        {
            // The fixed columns are name, country and position in pool. Then come one 30-wide
            // column per bout and five totals columns. A size of 7 gives 3 + 7 + 5 = 15 columns.
            List<float> widths = new List<float> { 220f, 60f, 24f };
            widths.AddRange(Enumerable.Repeat(30f, size));
            widths.AddRange(new[] { 30f, 30f, 30f, 36f, 36f });
            return widths.ToArray();
        }

        protected override void GenerateReportData()
        {
            ClearRows();
            AddLegendItem("V", Strings.C73P_NumberOfVictories);
            AddLegendItem("TS", Strings.C73P_GivenTouches);
            AddLegendItem("TR", Strings.C73P_ReceivedTouches);
            AddLegendItem("Ind", Strings.C73P_Difference);

            // Must match the count ColumnWidths produces, or rows and headers would not line up.
            int numCols = 3 + m_maxSize + 5;
            foreach (PoolData pool in m_round.Pools)
            {
                string[] title = new string[numCols];
                // Only the first cell of the title row is set. A pool with no strip shows an empty
                // strip number.
                title[0] = string.Format(Strings.General_PoolNum, pool.PoolNum) + "   " + Strings.General_Strip + " " + (pool.StripNum ?? "");
                AddRow(new ORISTableRowData { ColumnData = title, Bold = true, LeadingGap = true });
                List<Referee> refs = pool.AllReferees.Where(r => r != null).ToList();
                if (refs.Count > 0)
                {
                    string[] refRow = new string[numCols];
                    refRow[0] = Strings.C73P_Referees + " " + string.Join(", ", refs.Select(r => NameBuilder.BuildName(r, false) +
                        (r.Country == null ? "" : " " + r.Country.Abbreviation)));
                    AddRow(new ORISTableRowData { ColumnData = refRow });
                }

                List<Competitor> comps = pool.AllCompetitors.ToList();
                for (int i = 0; i < comps.Count; i++)
                {
                    string[] cols = new string[numCols];
                    cols[0] = NameBuilder.BuildName(comps[i], true);
                    cols[1] = comps[i].Country == null ? "" : comps[i].Country.Abbreviation;
                    cols[2] = (i + 1).ToString();
                    for (int j = 0; j < comps.Count; j++)
                    {
                        // The diagonal cell, a fencer against themself, stays empty. So do cells
                        // whose bout is missing or not completed.
                        PoolBout bout = i == j ? null : pool.GetBout(comps[i], comps[j]);
                        cols[3 + j] = bout != null && bout.Completed ? bout.GetScore(comps[i]).VDScore : "";
                    }
                    // Totals appear only once every bout in the pool has a score. Until then the V
                    // to rank cells stay empty.
                    PoolResult res = pool.HasAllScores ? pool.GetResult(comps[i]) : null;
                    if (res != null)
                    {
                        // Totals start after all m_maxSize bout columns, not after this pool's
                        // size, so they line up across pools. With a maximum of 7 and a pool of 6,
                        // bouts fill columns 3–8, column 9 stays empty and totals begin at 10.
                        int k = 3 + m_maxSize;
                        cols[k] = res.Victories.ToString();
                        cols[k + 1] = res.TouchesScored.ToString();
                        cols[k + 2] = res.TouchesReceived.ToString();
                        // The indicator is touches scored minus touches received. For example, 20
                        // scored and 15 received gives 5.
                        cols[k + 3] = (res.TouchesScored - res.TouchesReceived).ToString();
                        cols[k + 4] = res.Place.ToString();
                    }
                    AddRow(new ORISTableRowData { ColumnData = cols });
                }
            }
        }

        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum)
        {
            List<string> headers = new List<string> { Strings.General_Name, GetCountryOrCountryRegion(), "" };
            // The bout columns are numbered by pool position, which matches the position number
            // written in column 2 of each row.
            headers.AddRange(Enumerable.Range(1, m_maxSize).Select(i => i.ToString()));
            headers.AddRange(new[] { "V", "TS", "TR", "Ind", Strings.C73P_RankInPool });

            float y = RenderTitle(gfx, bounds);
            y = DrawTableHeader(gfx, bounds.Left, y, bounds.Width, 2, headers.ToArray());
            return DrawTableRows(gfx, bounds.Left + 2f, y + 4f, bounds.Bottom - GetLegendHeight());
        }
    }
}
