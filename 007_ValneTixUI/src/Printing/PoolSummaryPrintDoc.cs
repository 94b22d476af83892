/*
 * Prints a summary of all pools of a round, packing as many pools as fit onto each page.
 * OnBeginPrint takes a snapshot of the round's pools and resets the next-pool index. Each
 * OnPrintPage call draws the header, with the round number and a corrected subtitle when asked
 * for. It then draws pools in order while PoolHeight says the next one fits, and leaves the rest
 * for later pages. DrawPool lays out a title line, column headings and a row per competitor, with
 * an optional score grid and totals, plus a status column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Summary of all pools of a round, as many pools to a page as fit: each pool's strip and
    /// referees and its competitors with their affiliation, and for the results of the pools the
    /// bout scores, victories, indicators and places. Withdrawn, excluded and absent competitors
    /// are marked.
    /// </summary>
    internal class PoolSummaryPrintDoc : PrintDocument
    {
        private readonly PoolRound m_round;
        /// <summary>
        /// Adds the score grid and the totals columns, and picks the document title.
        /// </summary>
        private readonly bool m_bScores;
        /// <summary>
        /// Adds the corrected subtitle to the header.
        /// </summary>
        private readonly bool m_bCorrected;
        /// <summary>
        /// Passed to the affiliation text of each competitor row.
        /// </summary>
        private readonly bool m_bShowDivs;
        private List<PoolData> m_pools;
        private bool m_bPreview;
        /// <summary>
        /// Index of the first pool not yet printed; it carries over from one page to the next.
        /// </summary>
        private int m_nextPool;

        public PoolSummaryPrintDoc(PoolRound pr, bool bScores, bool bCorrected, bool bShowDivs)
        {
            m_round = pr;
            m_bScores = bScores;
            m_bCorrected = bCorrected;
            m_bShowDivs = bShowDivs;
            DocumentName = bScores ? Strings.PoolSummaryPrintDoc_Results_of_the_Pools : Strings.PoolSummaryPrintDoc_PoolScores;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // Taken at the start of each run, so the pool count stays fixed while pages are
            // printed.
            m_pools = m_round.Pools.ToList();
            m_nextPool = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);

            ReportHeader hdr = Report.GetEventReportHeader(DocumentName, null, m_round.ParentEvent);
            hdr.AddLine(Strings.PoolSummaryPrintDoc_RoundNum, m_round.RoundNum.ToString());
            if (m_bCorrected)
                hdr.Title2 = Strings.General_Corrected;
            // Every page repeats the full header.
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, page.Left, page.Top, page.Right, true, true);

            bool bFirst = true;
            while (m_nextPool < m_pools.Count)
            {
                PoolData pool = m_pools[m_nextPool];
                float height = PoolHeight(gfx, pool);
                // The first pool on a page is drawn even if it is taller than the page, so each
                // page prints at least one pool and printing always ends.
                if (!bFirst && y + height > page.Bottom)
                    break;
                // Leaves a 14-point gap before the next pool.
                y = DrawPool(gfx, pool, page, y) + 14;
                bFirst = false;
                m_nextPool++;
            }
            e.HasMorePages = m_nextPool < m_pools.Count;
        }

        /// <summary>
        /// Shared by PoolHeight and DrawPool, so the fitting test and the drawing use the same row
        /// height.
        /// </summary>
        private static float RowHeight(Graphics gfx)
        {
            return FTFonts.GetSansSerifFont(9).GetHeight(gfx) + 6;
        }

        private float PoolHeight(Graphics gfx, PoolData pool)
        {
            // Counts one row per competitor plus the title row and the heading row, plus 4.
            // Example: 7 competitors with 20-point rows give 20 × 9 + 4 = 184.
            return RowHeight(gfx) * (pool.AllCompetitors.Count() + 2) + 4;
        }

        private float DrawPool(Graphics gfx, PoolData pool, RectangleF page, float y)
        {
            Font font = FTFonts.GetSansSerifFont(9);
            Font boldFont = FTFonts.GetSansSerifFont(9, true);
            float rowHeight = RowHeight(gfx);

            string title = string.Format(Strings.General_PoolNum, pool.PoolNum) + "    " + Strings.PoolSummaryPrintDoc_StripNum + " " + (pool.StripNum ?? "");
            if (pool.ScheduledTime.HasValue)
                title += "    " + pool.ScheduledTime.Value.ToShortTimeString();
            // Empty referee slots are dropped; the title shows referees only when at least one is
            // assigned.
            List<Referee> refs = pool.AllReferees.Where(r => r != null).ToList();
            if (refs.Count > 0)
                title += "    " + Strings.PoolSummaryPrintDoc_Referees + " " + string.Join(", ", refs.Select(r => NameBuilder.BuildName(r, false) + " " + AffiliationBuilder.Build(r, true, true, false, false, true)));
            gfx.DrawString(title, boldFont, Brushes.Black, new RectangleF(page.Left, y, page.Width, rowHeight), FTStringAlign.CenterY);
            y += rowHeight;

            List<Competitor> comps = pool.AllCompetitors.ToList();
            int n = comps.Count;
            // The n opponent boxes and the 5 totals share at most 45% of the width, capped at 28
            // each. Example: width 700 and n = 7 give min(28, 315 / 12) = 26.25.
            float box = m_bScores ? Math.Min(28, page.Width * 0.45f / (n + 5)) : 0;
            float statusWidth = 80;
            // What is left after the 24-point number column, the boxes and the status column is
            // split 55/45 between name and affiliation.
            float nameWidth = (page.Width - 24 - box * (m_bScores ? n + 5 : 0) - statusWidth) * 0.55f;
            float affilWidth = (page.Width - 24 - box * (m_bScores ? n + 5 : 0) - statusWidth) * 0.45f;
            float xAffil = page.Left + 24 + nameWidth;
            float xBoxes = xAffil + affilWidth;
            // Without scores the box width is zero, so the status column follows the affiliation
            // directly.
            float xStatus = xBoxes + box * (m_bScores ? n + 5 : 0);

            gfx.DrawString(Strings.PoolSummaryPrintDoc_Name, boldFont, Brushes.Black, new RectangleF(page.Left + 24, y, nameWidth, rowHeight), FTStringAlign.CenterY);
            gfx.DrawString(Strings.PoolSummaryPrintDoc_Affiliation, boldFont, Brushes.Black, new RectangleF(xAffil, y, affilWidth, rowHeight), FTStringAlign.CenterY);
            if (m_bScores)
            {
                // Headings for victories, touches scored, touches received, indicator and place,
                // in the same order as vals below.
                string[] totals = { "V", "TS", "TR", "Ind", "Pl" };
                for (int j = 0; j < n; j++)
                    gfx.DrawString((j + 1).ToString(), boldFont, Brushes.Black, new RectangleF(xBoxes + j * box, y, box, rowHeight), FTStringAlign.CenterXY);
                for (int t = 0; t < totals.Length; t++)
                    gfx.DrawString(totals[t], boldFont, Brushes.Black, new RectangleF(xBoxes + (n + t) * box, y, box, rowHeight), FTStringAlign.CenterXY);
            }
            y += rowHeight;

            HashSet<Competitor> withdrawn = new HashSet<Competitor>(pool.MedicalWithdrawnCompetitors);
            HashSet<Competitor> excluded = new HashSet<Competitor>(pool.BlackCardExcludedCompetitors);
            HashSet<Competitor> noShows = new HashSet<Competitor>(pool.NoShowScratches);
            for (int i = 0; i < n; i++)
            {
                Competitor c = comps[i];
                gfx.DrawString((i + 1).ToString(), boldFont, Brushes.Black, new RectangleF(page.Left, y, 22, rowHeight), FTStringAlign.CenterXY);
                gfx.DrawString(NameBuilder.BuildName(c, true), font, Brushes.Black, new RectangleF(page.Left + 24, y, nameWidth, rowHeight), FTStringAlign.CenterY);
                gfx.DrawString(AffiliationBuilder.Build(c, false, true, m_bShowDivs, true), font, Brushes.Black, new RectangleF(xAffil, y, affilWidth, rowHeight), FTStringAlign.CenterY);

                if (m_bScores)
                {
                    for (int j = 0; j < n; j++)
                    {
                        RectangleF cell = new RectangleF(xBoxes + j * box, y, box, rowHeight);
                        // The diagonal, a competitor against itself, is filled gray.
                        if (i == j)
                        {
                            gfx.FillRectangle(Brushes.Gray, cell);
                            continue;
                        }
                        PoolBout bout = pool.GetBout(c, comps[j]);
                        // The score is read from this row's competitor; bouts not found or not
                        // completed leave the box empty.
                        string score = bout != null && bout.Completed ? bout.GetScore(c).VDScore : "";
                        PrintUtil.DrawStringInBox(gfx, score, font, cell, FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                    }
                    // Totals appear only once the pool has all its scores; the indicator is
                    // computed here as scored minus received.
                    PoolResult res = pool.HasAllScores ? pool.GetResult(c) : null;
                    string[] vals = res == null ? new[] { "", "", "", "", "" } : new[] { res.Victories.ToString(), res.TouchesScored.ToString(),
                        res.TouchesReceived.ToString(), (res.TouchesScored - res.TouchesReceived).ToString(), res.Place.ToString() };
                    for (int t = 0; t < vals.Length; t++)
                        PrintUtil.DrawStringInBox(gfx, vals[t], font, new RectangleF(xBoxes + (n + t) * box, y, box, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                }

                // If a competitor is in more than one set, withdrawn wins over excluded, and
                // excluded over no-show.
                string status = withdrawn.Contains(c) ? Strings.PoolSummaryPrintDoc_Withdrawn
                    : excluded.Contains(c) ? Strings.PoolSummaryPrintDoc_Excluded
                    : noShows.Contains(c) ? Strings.PoolSummaryPrintDoc_NoShow : "";
                gfx.DrawString(status, font, Brushes.Black, new RectangleF(xStatus + 4, y, statusWidth - 4, rowHeight), FTStringAlign.CenterY);
                y += rowHeight;
            }
            // Returns the y below the last row; OnPrintPage adds the gap between pools.
            return y;
        }
    }
}
