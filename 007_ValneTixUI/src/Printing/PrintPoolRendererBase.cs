/*
 * Draws pool score sheet pages for the pool print document. Before each page the document calls
 * Initialize to set the graphics and the page bounds. It then calls one of the four Draw methods,
 * each of which returns the index of the next bout to print and the total bout count, so the
 * document knows whether a continuation page is needed. First pages draw the header, the grid and
 * as much bout order as fits in the area the subclass gives. Continuation pages draw a short
 * header and continue the bout order from the given index across the whole page. Subclasses supply
 * the layout areas, column count, titles and signatures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Draws the parts of a pool sheet that both orientations share: the header, the pool grid
    /// with names, affiliations and score boxes (and totals columns), and the bout order. The
    /// orientations decide where the bout order goes and how many columns it takes.
    /// </summary>
    internal abstract class PrintPoolRendererBase : IPrintPoolRenderer
    {
        protected readonly PoolPrintDocument m_doc;
        /// <summary>
        /// Set by Initialize for the current page; every Draw method depends on it and on m_bounds.
        /// </summary>
        protected Graphics m_gfx;
        protected RectangleF m_bounds;

        protected static readonly Font s_titleFont = FTFonts.GetSansSerifFont(14, true);
        protected static readonly Font s_textFont = FTFonts.GetSansSerifFont(10);
        protected static readonly Font s_boldFont = FTFonts.GetSansSerifFont(10, true);
        protected static readonly Font s_smallFont = FTFonts.GetSansSerifFont(8);
        protected static readonly Font s_boxFont = FTFonts.GetSansSerifFont(12, true);

        /// <summary>
        /// Largest side of a grid box; boxes shrink below this when the pool is wide.
        /// </summary>
        protected const float kRowHeight = 32f;
        /// <summary>
        /// Height of one bout order line, also used for the margins kept at the page bottom.
        /// </summary>
        protected const float kBoutLineHeight = 18f;

        /// <summary>
        /// One competitor line of the grid.
        /// </summary>
        protected class SheetRow
        {
            public string Name = "";
            public string Affil = "";
            public string Extra = "";
            /// <summary>
            /// Marks a competitor listed in the pool's WDX competitors; DrawGrid prints the name in
            /// a different font style.
            /// </summary>
            public bool Out;
        }

        protected PrintPoolRendererBase(PoolPrintDocument doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// The area left for the bout order on the first page, below or beside the grid.
        /// </summary>
        protected abstract RectangleF GetFirstPageBoutArea(RectangleF gridArea, float gridBottom);

        /// <summary>
        /// The area the grid is drawn in on the first page.
        /// </summary>
        protected abstract RectangleF GetGridArea(float top);

        /// <summary>
        /// Number of columns the bout order is spread across.
        /// </summary>
        protected abstract int NumBoutColumns { get; }

        protected abstract string BoutOrderTitle { get; }

        /// <summary>
        /// Receives the wheelchair flag from the event; its result appears in parentheses in the
        /// first-page bout order title.
        /// </summary>
        protected abstract string BoutOrderTypeName(BoutOrder order, bool bWheelchair);

        /// <summary>
        /// Called with a y two bout lines above the bottom of the page.
        /// </summary>
        protected abstract void DrawSignatures(float y);

        public void Initialize(PrintPageEventArgs ppea, bool bPreview)
        {
            m_gfx = ppea.Graphics;
            m_bounds = PrintUtil.GetPageRectangle(ppea, bPreview);
        }

        public (int, int) DrawFirstPage(PoolData pool, string tournName, string eventName, string eventDate, string eventCode)
        {
            FencingEvent ev = pool.ParentRound.ParentEvent;
            List<string> right = new List<string>();
            right.Add(Strings.PrintPoolRendererBase_RoundNum + " " + pool.ParentRound.RoundNum);
            right.Add(Strings.PrintPoolRendererBase_PoolNum + " " + pool.PoolNum);
            string strip = Strings.PrintPoolRendererBase_StripNum + " " + (pool.StripNum ?? "");
            if (pool.ScheduledTime.HasValue)
                strip += "   " + pool.ScheduledTime.Value.ToShortTimeString();
            right.Add(strip);
            List<Referee> refs = pool.AllReferees.Where(r => r != null).ToList();
            if (refs.Count > 0)
                right.Add((refs.Count > 1 ? Strings.PrintPoolRendererBase_Referees : Strings.PrintPoolRendererBase_Referee) + " " +
                          string.Join(", ", refs.Select(r => NameBuilder.BuildName(r, false))));
            if (pool.QuickID > 0)
                right.Add(Strings.PrintPoolRendererBase_PoolIDNum + " " + pool.QuickID);

            float y = DrawHeader(new[] { tournName, eventName, eventDate }, eventCode, right);

            List<Competitor> comps = pool.AllCompetitors.ToList();
            HashSet<Competitor> outComps = new HashSet<Competitor>(pool.WDXCompetitors);
            List<SheetRow> rows = comps.Select(c => MakeRow(c, outComps.Contains(c))).ToList();

            // Row i holds competitor i's score against competitor j. Entries stay null on the
            // diagonal and where no completed bout exists; DrawGrid prints null as empty.
            string[,] scores = new string[comps.Count, comps.Count];
            for (int i = 0; i < comps.Count; i++)
            {
                for (int j = 0; j < comps.Count; j++)
                {
                    if (i == j)
                        continue;
                    PoolBout bout = pool.GetBout(comps[i], comps[j]);
                    if (bout != null && bout.Completed)
                        scores[i, j] = bout.GetScore(comps[i]).VDScore;
                }
            }

            // Stays null until every score is in. Each entry joins V, TS, TR, Ind and Pl with '|'
            // so that DrawGrid can split it by totals column index.
            string[] results = null;
            if (pool.HasAllScores)
            {
                results = new string[comps.Count];
                for (int i = 0; i < comps.Count; i++)
                {
                    PoolResult res = pool.GetResult(comps[i]);
                    if (res != null)
                        results[i] = string.Join("|", res.Victories, res.TouchesScored, res.TouchesReceived,
                            res.TouchesScored - res.TouchesReceived, res.Place);
                }
            }

            RectangleF gridArea = GetGridArea(y);
            float gridBottom = DrawGrid(gridArea, rows, scores, results);

            List<string> bouts = BuildBoutLines(pool);
            bool bWheelchair = ev.Wheelchair != WheelchairCategory.None;
            string title = BoutOrderTitle + " (" + BoutOrderTypeName(pool.BoutOrder, bWheelchair) + ")";
            // With bouts turned off, next equals the bout count, which tells the document that
            // nothing is left for further pages.
            int next = m_doc.PrintBouts ? DrawBouts(GetFirstPageBoutArea(gridArea, gridBottom), title, bouts, 0) : bouts.Count;
            DrawSignatures(m_bounds.Bottom - kBoutLineHeight * 2);
            return (next, bouts.Count);
        }

        public (int, int) DrawBlankFirstPage(BlankPoolSheetOptions bpOpts)
        {
            float y = DrawHeader(new[] { Strings.PrintPoolRendererBase_Event + " ______________________________", "", "" }, null,
                new[] { Strings.PrintPoolRendererBase_RoundNum + " ____", Strings.PrintPoolRendererBase_PoolNum + " ____",
                        Strings.PrintPoolRendererBase_StripNum + " ____", Strings.PrintPoolRendererBase_Referee + " ________________" });

            // Rows with empty strings, so the blank grid has empty name and affiliation boxes.
            List<SheetRow> rows = Enumerable.Range(0, bpOpts.PoolSize).Select(i => new SheetRow()).ToList();
            RectangleF gridArea = GetGridArea(y);
            // An all-null score matrix and null results give a grid of empty boxes.
            float gridBottom = DrawGrid(gridArea, rows, new string[bpOpts.PoolSize, bpOpts.PoolSize], null);

            List<string> bouts = BuildBlankBoutLines(bpOpts.PoolSize);
            // The title has no bout order type here, since a blank sheet has no pool to take one
            // from.
            int next = DrawBouts(GetFirstPageBoutArea(gridArea, gridBottom), BoutOrderTitle, bouts, 0);
            DrawSignatures(m_bounds.Bottom - kBoutLineHeight * 2);
            return (next, bouts.Count);
        }

        public (int, int) DrawBoutOrderPage(PoolData pool, int startBoutIndex, int pageNum, string eventName)
        {
            float y = DrawHeader(new[] { eventName, "", "" }, null,
                new[] { Strings.PrintPoolRendererBase_PoolNum + " " + pool.PoolNum, "" + pageNum });
            List<string> bouts = BuildBoutLines(pool);
            // Continuation pages give the bout order the full width below the header.
            int next = DrawBouts(new RectangleF(m_bounds.Left, y, m_bounds.Width, m_bounds.Bottom - y), BoutOrderTitle, bouts, startBoutIndex);
            return (next, bouts.Count);
        }

        public (int, int) DrawBlankBoutOrderPage(BlankPoolSheetOptions bpOpts, int startBoutIndex, int pageNum)
        {
            float y = DrawHeader(new[] { Strings.PrintPoolRendererBase_Event + " ______________________________", "", "" }, null,
                new[] { Strings.PrintPoolRendererBase_PoolNum + " ____", "" + pageNum });
            List<string> bouts = BuildBlankBoutLines(bpOpts.PoolSize);
            int next = DrawBouts(new RectangleF(m_bounds.Left, y, m_bounds.Width, m_bounds.Bottom - y), BoutOrderTitle, bouts, startBoutIndex);
            return (next, bouts.Count);
        }

        #region Pieces

        /// <summary>
        /// Tournament, event and date on the left, the pool's details on the right; returns the y
        /// below them.
        /// </summary>
        protected float DrawHeader(string[] left, string eventCode, IList<string> right)
        {
            float x = m_bounds.Left;
            float y = m_bounds.Top;
            float half = m_bounds.Width / 2;
            float lineHeight = s_textFont.GetHeight(m_gfx) + 2;

            // The first left entry is printed in the title font; later empty entries are skipped,
            // so the blank sheet's empty entries take no space.
            m_gfx.DrawString(left[0] ?? "", s_titleFont, Brushes.Black, new RectangleF(x, y, half, s_titleFont.GetHeight(m_gfx) + 2));
            float yl = y + s_titleFont.GetHeight(m_gfx) + 2;
            for (int i = 1; i < left.Length; i++)
            {
                if (string.IsNullOrEmpty(left[i]))
                    continue;
                m_gfx.DrawString(left[i], s_boldFont, Brushes.Black, new RectangleF(x, yl, half, lineHeight));
                yl += lineHeight;
            }
            if (!string.IsNullOrEmpty(eventCode))
            {
                m_gfx.DrawString(eventCode, s_textFont, Brushes.Black, new RectangleF(x, yl, half, lineHeight));
                yl += lineHeight;
            }

            float yr = y;
            foreach (string s in right)
            {
                m_gfx.DrawString(s ?? "", s_boldFont, Brushes.Black, new RectangleF(x + half, yr, half, lineHeight), FTStringAlign.Right);
                yr += lineHeight;
            }

            // Starts below whichever column of the header ended lower, then draws a rule and
            // leaves 10 points under it.
            y = Math.Max(yl, yr) + 4;
            m_gfx.DrawLine(FTPens.FatBlackPen, m_bounds.Left, y, m_bounds.Right, y);
            return y + 10;
        }

        /// <summary>
        /// The grid: a name column, the position numbers, one box per opponent (the diagonal
        /// blacked out) and, if wanted, the totals columns V, TS, TR, Ind and Pl. Returns the y
        /// below the grid.
        /// </summary>
        protected float DrawGrid(RectangleF area, List<SheetRow> rows, string[,] scores, string[] results)
        {
            int n = rows.Count;
            string[] totals = m_doc.PrintTotalsCols ? new[] { "V", "TS", "TR", "Ind", "Pl" } : new string[0];
            // Opponent boxes and totals share 55% of the width, capped at kRowHeight. Math.Max
            // keeps the divisor at least 1 when there are no rows and no totals. Example: width
            // 500, six competitors and five totals give min(32, 275 / 11) = 25.
            float box = Math.Min(kRowHeight, (area.Width * 0.55f) / Math.Max(1, n + totals.Length));
            float numWidth = 20f;
            // The name column takes the rest, less 8; those 8 points are the gap drawn before the
            // totals columns.
            float nameWidth = area.Width - numWidth - box * (n + totals.Length) - 8;
            float x0 = area.Left;
            float y = area.Top;

            // Column titles: the positions over the score boxes, then the totals
            float xBoxes = x0 + nameWidth + numWidth;
            for (int j = 0; j < n; j++)
                m_gfx.DrawString((j + 1).ToString(), s_boldFont, Brushes.Black, new RectangleF(xBoxes + j * box, y, box, 16), FTStringAlign.CenterXY);
            for (int t = 0; t < totals.Length; t++)
                m_gfx.DrawString(totals[t], s_boldFont, Brushes.Black, new RectangleF(xBoxes + (n + t) * box + 8, y, box, 16), FTStringAlign.CenterXY);
            // 18 points for the column title row.
            y += 18;

            float nameLine = s_textFont.GetHeight(m_gfx);
            for (int i = 0; i < n; i++)
            {
                SheetRow row = rows[i];
                RectangleF nameRect = new RectangleF(x0, y, nameWidth, box);
                m_gfx.DrawRectangle(FTPens.ThinBlackPen, nameRect.X, nameRect.Y, nameRect.Width, nameRect.Height);
                // Competitors marked out use a different font style; the others use bold.
                Font nameFont = row.Out ? FTFonts.GetSansSerifFont(10, false, false, false, true) : s_boldFont;
                m_gfx.DrawString(row.Name + (row.Extra.Length > 0 ? "  " + row.Extra : ""), nameFont, Brushes.Black,
                    new RectangleF(x0 + 2, y + 1, nameWidth - 4, nameLine));
                // The affiliation goes on a second, smaller line inside the same box, under the
                // name.
                if (row.Affil.Length > 0)
                    m_gfx.DrawString(row.Affil, s_smallFont, Brushes.Black, new RectangleF(x0 + 2, y + nameLine, nameWidth - 4, box - nameLine));

                RectangleF numRect = new RectangleF(x0 + nameWidth, y, numWidth, box);
                PrintUtil.DrawStringInBox(m_gfx, (i + 1).ToString(), s_boldFont, numRect, FTStringAlign.CenterXY, FTPens.ThinBlackPen);

                for (int j = 0; j < n; j++)
                {
                    RectangleF cell = new RectangleF(xBoxes + j * box, y, box, box);
                    if (i == j)
                        m_gfx.FillRectangle(Brushes.Black, cell);
                    else
                        PrintUtil.DrawStringInBox(m_gfx, scores[i, j] ?? "", s_boxFont, cell, FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                }

                // A competitor without a result gets empty totals boxes; res[t] follows the order
                // of the totals headings.
                string[] res = results != null && results[i] != null ? results[i].Split('|') : null;
                for (int t = 0; t < totals.Length; t++)
                {
                    RectangleF cell = new RectangleF(xBoxes + (n + t) * box + 8, y, box, box);
                    PrintUtil.DrawStringInBox(m_gfx, res != null ? res[t] : "", s_textFont, cell, FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                }
                y += box;
            }
            // Returns the y 12 points below the last row; the subclass uses it to place the bout
            // order.
            return y + 12;
        }

        /// <summary>
        /// Draws the bout order from startIndex in numbered lines, down the columns of the area;
        /// returns the index of the first bout that did not fit.
        /// </summary>
        protected int DrawBouts(RectangleF area, string title, List<string> bouts, int startIndex)
        {
            // An area under three lines high or 100 wide draws nothing and returns startIndex
            // unchanged, so all remaining bouts are left for later pages.
            if (area.Height < kBoutLineHeight * 3 || area.Width < 100)
                return startIndex;

            m_gfx.DrawString(title, s_boldFont, Brushes.Black, area.Left, area.Top);
            float top = area.Top + kBoutLineHeight + 4;
            // Three lines stay free at the bottom of the area, and the title takes one line plus
            // 4.
            float bottom = area.Bottom - kBoutLineHeight * 3;
            int numCols = NumBoutColumns;
            float colWidth = area.Width / numCols;
            // At least one line per column. Example: top 300 and bottom 900 give (900 - 300) / 18
            // = 33 lines per column.
            int perCol = Math.Max(1, (int)((bottom - top) / kBoutLineHeight));

            int index = startIndex;
            for (int col = 0; col < numCols && index < bouts.Count; col++)
            {
                float y = top;
                // Fills each column top to bottom before moving to the next one on the right.
                for (int k = 0; k < perCol && index < bouts.Count; k++, index++)
                {
                    float x = area.Left + col * colWidth;
                    m_gfx.DrawString(bouts[index], s_textFont, Brushes.Black, new RectangleF(x, y, colWidth - 8, kBoutLineHeight), FTStringAlign.CenterY);
                    y += kBoutLineHeight;
                }
            }
            // Equals bouts.Count when every remaining bout fitted.
            return index;
        }

        #endregion

        #region Data

        private SheetRow MakeRow(Competitor c, bool bOut)
        {
            SheetRow row = new SheetRow();
            row.Name = NameBuilder.BuildName(c, true);
            row.Out = bOut;

            Individual ind = c as Individual;
            // Full club names are used only for individuals and are built from the fencer rather
            // than the competitor.
            if (m_doc.PrintClubs && m_doc.PrintFullClubNames && ind != null)
                row.Affil = AffiliationBuilder.Build(ind.Fencer, false, false, true, m_doc.PrintDivisions, m_doc.PrintCountries);
            else
                row.Affil = AffiliationBuilder.Build(c, false, m_doc.PrintClubs, m_doc.PrintDivisions, m_doc.PrintCountries);

            List<string> extra = new List<string>();
            // Rating and handedness apply only to individual competitors; the rating is added only
            // when one is set for the event.
            if (m_doc.PrintRatings && ind != null && ind.RatingInEvent != null)
                extra.Add(ind.RatingInEvent.ToString());
            if (m_doc.PrintHandedness && ind != null)
                extra.Add(ind.Fencer.IsLeftHanded ? Strings.General_Left : Strings.General_Right);
            row.Extra = string.Join(" ", extra);
            return row;
        }

        /// <summary>
        /// "1-2  SMITH John - DOE Jane" lines in the order of the pool's bout order.
        /// </summary>
        private List<string> BuildBoutLines(PoolData pool)
        {
            List<Competitor> comps = pool.AllCompetitors.ToList();
            List<string> lines = new List<string>();
            int boutNum = 1;
            foreach (Tuple<PoolBout, PoolBoutPair> tb in pool.GetOrderedBouts())
            {
                PoolBoutPair pair = tb.Item2;
                // Pair numbers are 1-based positions in the competitor list; a number past its end
                // gives an empty name.
                string n1 = pair.CompetitorNum1 <= comps.Count ? NameBuilder.BuildName(comps[pair.CompetitorNum1 - 1], false) : "";
                string n2 = pair.CompetitorNum2 <= comps.Count ? NameBuilder.BuildName(comps[pair.CompetitorNum2 - 1], false) : "";
                // Bout numbers are optional here, while blank sheets always number their lines.
                string num = m_doc.PrintBoutNums ? boutNum + ".  " : "";
                lines.Add(num + pair + "   " + n1 + " - " + n2);
                boutNum++;
            }
            return lines;
        }

        private List<string> BuildBlankBoutLines(int poolSize)
        {
            // A blank sheet uses the standard bout order for its size, with blank lines for the
            // names.
            BoutOrder order = PoolBoutOrders.GetStandardBoutOrder(poolSize);
            List<string> lines = new List<string>();
            int boutNum = 1;
            foreach (PoolBoutPair pair in order.Bouts)
                lines.Add(boutNum++ + ".  " + pair + "   ____________ - ____________");
            return lines;
        }

        #endregion
    }
}
