/*
 * Lays out the landscape pool sheet for the pool renderer base: it supplies the grid and
 * bout-order rectangles, the bout column count, the bout-order title and type names, and draws the
 * signature line. The overrides read the base's m_bounds, m_gfx and fonts; they return rectangles,
 * counts and strings, and only DrawSignatures draws anything.
 */
using System.Drawing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Landscape pool sheet: the grid on the left two thirds of the page, the bout order in one
    /// column to its right and the signature line under the grid.
    /// </summary>
    internal class PrintPoolRendererLandscape : PrintPoolRendererBase
    {
        public PrintPoolRendererLandscape(PoolPrintDocument doc)
            : base(doc)
        {
        }

        protected override RectangleF GetGridArea(float top)
        {
            // The grid gets 68% of the width from the left edge down to the bottom of the bounds;
            // for example, bounds 1000 wide give a grid 680 wide.
            return new RectangleF(m_bounds.Left, top, m_bounds.Width * 0.68f, m_bounds.Bottom - top);
        }

        protected override RectangleF GetFirstPageBoutArea(RectangleF gridArea, float gridBottom)
        {
            // The bout order starts at the grid's top, beside it rather than below it, and fills
            // the width left to the right of a 16-unit gap.
            float x = gridArea.Right + 16;
            return new RectangleF(x, gridArea.Top, m_bounds.Right - x, m_bounds.Bottom - gridArea.Top);
        }

        protected override int NumBoutColumns
        {
            get { return 1; }
        }

        protected override string BoutOrderTitle
        {
            get { return Strings.PrintPoolRendererLandscape_BoutOrder; }
        }

        protected override string BoutOrderTypeName(BoutOrder order, bool bWheelchair)
        {
            // A wheelchair pool takes precedence over the order type, and a null order reads as
            // standard.
            if (bWheelchair)
                return Strings.PrintPoolRendererLandscape_Wheelchair;
            return order != null && order.IsTeammateOrder ? Strings.PrintPoolRendererLandscape_Teammate : Strings.PrintPoolRendererLandscape_Standard;
        }

        protected override void DrawSignatures(float y)
        {
            // Everything sits on one line at the left edge at y: the heading, then the referee
            // blank and the second referee blank, each set off by three spaces.
            m_gfx.DrawString(Strings.PrintPoolRendererLandscape_Signatures + "   " + Strings.PrintPoolRendererBase_Referee + " ______________________   " +
                Strings.PrintPoolRendererBase_Referees2 + " ______________________", s_textFont, Brushes.Black, m_bounds.Left, y);
        }
    }
}
