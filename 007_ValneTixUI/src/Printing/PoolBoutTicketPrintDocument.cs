/*
 * Prints a scorer's ticket for every bout of a pool, eight to a page in two columns of four. The
 * constructor takes the pool's ordered bouts once. OnBeginPrint resets the page counter. Each
 * OnPrintPage call maps its eight slots to bout indexes, draws the existing ones with DrawTicket,
 * and advances the counter until NumPages pages are out. The collate flag only changes how slots
 * map to bouts.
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
    /// Bout tickets of a pool, eight to a page, one per bout in bout order, for the scorers to
    /// fill in. Collated, the tickets run in order down each page; otherwise they are spread so
    /// that the cut stacks of the pages come out in bout order.
    /// </summary>
    internal class PoolBoutTicketPrintDocument : PrintDocument
    {
        private const int kPerPage = 8;

        private readonly PoolData m_pool;
        private readonly bool m_bCollate;
        /// <summary>
        /// Taken once from GetOrderedBouts; position in this list is the bout number minus one.
        /// </summary>
        private readonly List<Tuple<PoolBout, PoolBoutPair>> m_bouts;
        private bool m_bPreview;
        /// <summary>
        /// Zero-based page being printed; ticket indexes and HasMorePages both depend on it.
        /// </summary>
        private int m_pageNum;

        public PoolBoutTicketPrintDocument(PoolData pool, bool bCollate)
        {
            m_pool = pool;
            m_bCollate = bCollate;
            m_bouts = pool.GetOrderedBouts().ToList();
            DocumentName = Strings.PoolBoutTicketPrintDocument_PoolBoutTicketPrintDocument_Pool_Bout_Tickets;
        }

        private int NumPages
        {
            // Ceiling division with a floor of one, so a pool with no bouts still prints one empty
            // page. Example: 15 bouts give (15 + 7) / 8 = 2 pages.
            get { return Math.Max(1, (m_bouts.Count + kPerPage - 1) / kPerPage); }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // Reset so a second print or preview of the same document starts again from the first
            // bout.
            m_pageNum = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            float w = page.Width / 2;
            // Four rows of tickets per page, since each row holds two.
            float h = page.Height / (kPerPage / 2);
            // Used to turn the 1-based competitor numbers of a bout pair into names.
            List<Competitor> comps = m_pool.AllCompetitors.ToList();

            for (int slot = 0; slot < kPerPage; slot++)
            {
                // Example with 15 bouts and 2 pages. Collated, page 1 gets bouts 8 to 14. Not
                // collated, page 0 gets 0, 2, 4 … 14 and page 1 gets 1, 3 … 13. Page 1's last slot
                // maps to 15, which is skipped, so the stacks cut from the same slot of each page
                // read in bout order.
                int index = m_bCollate ? m_pageNum * kPerPage + slot : slot * NumPages + m_pageNum;
                // Slots past the last bout stay empty.
                if (index >= m_bouts.Count)
                    continue;

                // slot % 2 picks the column and slot / 2 the row. Each ticket is inset 4 on every
                // side inside its cell.
                RectangleF ticket = new RectangleF(page.Left + (slot % 2) * w + 4, page.Top + (slot / 2) * h + 4, w - 8, h - 8);
                DrawTicket(gfx, ticket, index, m_bouts[index], comps);
            }

            m_pageNum++;
            e.HasMorePages = m_pageNum < NumPages;
        }

        private void DrawTicket(Graphics gfx, RectangleF rect, int index, Tuple<PoolBout, PoolBoutPair> bout, List<Competitor> comps)
        {
            // Dashed outline for cutting the tickets apart.
            gfx.DrawRectangle(FTPens.ThinDashedPen, rect.X, rect.Y, rect.Width, rect.Height);
            Font font = FTFonts.GetSansSerifFont(10);
            Font boldFont = FTFonts.GetSansSerifFont(11, true);
            float line = boldFont.GetHeight(gfx) + 6;
            float y = rect.Top + 6;

            string title = string.Format(Strings.PoolBoutTicketPrintDocument_Round___0___Pool___1_, m_pool.ParentRound.RoundNum, m_pool.PoolNum);
            gfx.DrawString(title, font, Brushes.Black, new RectangleF(rect.Left + 6, y, rect.Width - 12, line));
            // Shows the 1-based bout number and the competitor pair, right-aligned on the same
            // line as the round and pool title.
            gfx.DrawString(Strings.PoolBoutTicketPrintDocument_Bout__ + (index + 1) + "   (" + bout.Item2 + ")", boldFont, Brushes.Black,
                new RectangleF(rect.Left + 6, y, rect.Width - 12, line), FTStringAlign.Right);
            y += line + 4;

            int[] nums = { bout.Item2.CompetitorNum1, bout.Item2.CompetitorNum2 };
            float boxW = 50;
            foreach (int num in nums)
            {
                // A number past the end of the competitor list prints alone, without a name.
                string name = num <= comps.Count ? num + "  " + NameBuilder.BuildName(comps[num - 1], true) : num.ToString();
                PrintUtil.DrawStringInBox(gfx, name, boldFont, new RectangleF(rect.Left + 6, y, rect.Width - 18 - boxW, line + 8), FTStringAlign.CenterY, FTPens.ThinBlackPen);
                // Heavy empty box to the right of each name, for that competitor's score.
                gfx.DrawRectangle(FTPens.FatBlackPen, rect.Right - 6 - boxW, y, boxW, line + 8);
                y += line + 14;
            }

            // The blanks are inserted into the localized format to give lines for the score and
            // the winner.
            gfx.DrawString(string.Format(Strings.PoolBoutTicketPrintDocument_Score___0___Winner___1_, "______", "______________"), font, Brushes.Black,
                new RectangleF(rect.Left + 6, y, rect.Width - 12, line));
            y += line + 4;
            gfx.DrawString(Strings.General_Referee + " ________________________", font, Brushes.Black, new RectangleF(rect.Left + 6, y, rect.Width - 12, line));
        }
    }
}
