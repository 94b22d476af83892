/*
 * Gives the portrait layout to the pool renderer base: the grid spans the full width, the bout
 * order goes under the grid's drawn bottom in two columns, and the signature blanks split the page
 * into halves. The overrides read the base's bounds, graphics and fonts, and DrawSignatures is the
 * only one that draws.
 */
using System.Drawing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Portrait pool sheet: the grid across the page, the bout order below it in two columns and
    /// the referee's and scorekeeper's signature lines at the foot.
    /// </summary>
    internal class PrintPoolRendererPortrait : PrintPoolRendererBase
    {
        public PrintPoolRendererPortrait(PoolPrintDocument doc)
            : base(doc)
        {
        }

        protected override RectangleF GetGridArea(float top)
        {
            // The grid spans the full width of the bounds, from top down to their bottom edge.
            return new RectangleF(m_bounds.Left, top, m_bounds.Width, m_bounds.Bottom - top);
        }

        protected override RectangleF GetFirstPageBoutArea(RectangleF gridArea, float gridBottom)
        {
            // The bout area starts at gridBottom, where the grid was actually drawn, not at
            // gridArea.Bottom, which here is the bottom of the bounds.
            return new RectangleF(m_bounds.Left, gridBottom, m_bounds.Width, m_bounds.Bottom - gridBottom);
        }

        protected override int NumBoutColumns
        {
            get { return 2; }
        }

        protected override string BoutOrderTitle
        {
            get { return Strings.PrintPoolRendererPortrait_BoutOrder; }
        }

        protected override string BoutOrderTypeName(BoutOrder order, bool bWheelchair)
        {
            if (bWheelchair)
                return Strings.PrintPoolRendererPortrait_Wheelchair;
            // A wheelchair pool takes precedence over the order type, and a null order counts as
            // standard.
            return order != null && order.IsTeammateOrder ? Strings.PrintPoolRendererPortrait_Teammate : Strings.PrintPoolRendererPortrait_Standard;
        }

        protected override void DrawSignatures(float y)
        {
            // The referee blank goes on the left half and the scorekeeper blank starts at the
            // middle; for example, bounds 700 wide put the scorekeeper at Left + 350.
            float half = m_bounds.Width / 2;
            // The bold heading sits one bout-line height above y, so the blanks themselves line up
            // at y.
            m_gfx.DrawString(Strings.PrintPoolRendererPortrait_Signatures, s_boldFont, Brushes.Black, m_bounds.Left, y - kBoutLineHeight);
            m_gfx.DrawString(Strings.PrintPoolRendererPortrait_Referee + " ______________________", s_textFont, Brushes.Black, m_bounds.Left, y);
            m_gfx.DrawString(Strings.PrintPoolRendererPortrait_Scorekeeper + " ______________________", s_textFont, Brushes.Black, m_bounds.Left + half, y);
        }
    }
}
