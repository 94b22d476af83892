/*
 * Prints competitors as tags in a two-by-five grid, filling each page row by row. OnBeginPrint
 * records whether this is a preview and resets the m_next cursor. Each OnPrintPage call then takes
 * up to ten competitors from the list and sets HasMorePages while any are left. Each tag gets a
 * dashed border, the name, the affiliation, a line with seed and hand, and the event name along
 * its bottom edge.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Call room bag tags, ten to a page: each with the competitor's name, affiliation, seed,
    /// hand and the event.
    /// </summary>
    internal class BagTagPrintDocument : PrintDocument
    {
        /// <summary>
        /// With kRows this gives 2 × 5 = 10 tags per page.
        /// </summary>
        private const int kCols = 2;
        private const int kRows = 5;

        private readonly EliminationRound m_round;
        private readonly List<Competitor> m_comps;
        private bool m_bPreview;
        /// <summary>
        /// Index of the next competitor to print. It carries over from page to page and is reset in
        /// OnBeginPrint, so printing again after a preview starts from the first competitor.
        /// </summary>
        private int m_next;

        public BagTagPrintDocument(EliminationRound er, List<Competitor> comps)
        {
            m_round = er;
            m_comps = comps;
            DocumentName = Strings.BagTagPrintDocument_Call_Room_Bag_Tags;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // The preview flag changes the rectangle PrintUtil.GetPageRectangle returns.
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_next = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            float w = page.Width / kCols;
            float h = page.Height / kRows;
            string eventName = EventNameBuilder.Build(m_round.ParentEvent);

            for (int r = 0; r < kRows && m_next < m_comps.Count; r++)
            {
                for (int c = 0; c < kCols && m_next < m_comps.Count; c++)
                {
                    Competitor comp = m_comps[m_next++];
                    // Each cell is inset by 4 on every side so neighbouring dashed borders stay
                    // apart. A page 700 wide gives w = 350 and a tag 342 wide.
                    RectangleF tag = new RectangleF(page.Left + c * w + 4, page.Top + r * h + 4, w - 8, h - 8);
                    gfx.DrawRectangle(FTPens.ThinDashedPen, tag.X, tag.Y, tag.Width, tag.Height);

                    float y = tag.Top + 6;
                    PrintUtil.DrawStringInRect(gfx, false, NameBuilder.BuildName(comp, true), new RectangleF(tag.Left + 6, y, tag.Width - 12, 40), 20, true, false, FTStringAlign.CenterXY);
                    y += 42;
                    gfx.DrawString(AffiliationBuilder.Build(comp, false), FTFonts.GetSansSerifFont(11), Brushes.Black, new RectangleF(tag.Left + 6, y, tag.Width - 12, 20), FTStringAlign.CenterX);
                    y += 24;

                    Seed seed = m_round.GetSeed(comp);
                    // A seed value of zero or less prints no seed text at all.
                    string seedText = seed.Value > 0 ? Strings.General_Seed + " " + seed : "";
                    Individual ind = comp as Individual;
                    // Only an Individual has a fencing hand, so team tags leave that slot empty.
                    string hand = ind == null ? "" : Strings.BagTagPrintDocument_OnPrintPage_Hand_ + " " + (ind.Fencer.IsLeftHanded ? Strings.General_Left : Strings.General_Right);
                    gfx.DrawString(seedText, FTFonts.GetSansSerifFont(11, true), Brushes.Black, new RectangleF(tag.Left + 6, y, tag.Width / 2, 20));
                    gfx.DrawString(hand, FTFonts.GetSansSerifFont(11, true), Brushes.Black, new RectangleF(tag.Left + tag.Width / 2, y, tag.Width / 2 - 6, 20), FTStringAlign.Right);

                    gfx.DrawString(eventName, FTFonts.GetSansSerifFont(9), Brushes.Black, new RectangleF(tag.Left + 6, tag.Bottom - 20, tag.Width - 12, 16), FTStringAlign.CenterX);
                }
            }
            // Both loops stop once the list runs out, so the last page may be partly filled. For
            // 23 competitors the pages hold 10, 10 and 3. An empty list prints one blank page and
            // then stops.
            e.HasMorePages = m_next < m_comps.Count;
        }
    }
}
