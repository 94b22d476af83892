using System.Linq;

using IP = ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Determining how big things appear in the rendered pool preview
    /// </summary>
    interface IPoolRenderParams
    {
        /// <summary>
        /// This is the minimum width; the name column may be drawn wider.
        /// </summary>
        int MinNameWidth { get; }   // Width of space allocated for names if normal, without edit boxes

        int NameHeight { get; }     // Displayed height of "normal" name row, firstname on left, lastname in middle

        int Line2Height { get; } // Second line height - affiliation and office

        int NumWidth { get; } // Displayed width of widget that shows pool number (in upper lefthand corner)
        int NumHeight { get; } // Displayed height of above widget

        int BoxWidth { get; } // Displayed width of a regular score edit box
        int BoxHeight { get; } // Displayed height of above

        /// <summary>
        /// Pools of size 7 and above switch both box width and font (see BoxFontSmall).
        /// </summary>
        int BoxWidthWide { get; } // Width of wider score edit box for pools of size 7+

        int BoxGapX { get; } // Separation between score edit boxes in the horizontal direction
        int BoxGapY { get; } // Separation between score edit boxes in the vertical direction

        int GridResultGapX { get; } // Gap between score grid and the leftmost result portion

        int EditWidth { get; } // Width of edit control that edits any of the name rows or the strip box
        int EditHeight { get; } // Height of above
        /// <summary>
        /// EditDX and EditDY place the edit box relative to the text origin, so the edited text
        /// lines up with the drawn text.
        /// </summary>
        int EditDX { get; } // Offset in X of edit control from nominal start of name text
        int EditDY { get; } // Offset in Y of edit control from nominal start of name text

        System.Drawing.Font WithdrawFont { get; } // Widthdrawn / black card line

        System.Drawing.Font TextFont { get; } // Name, affil, office rows, time, and referee row

        /// <summary>
        /// BoxFont and BoxFontSmall are chosen at the same size-7 threshold as BoxWidthWide.
        /// </summary>
        System.Drawing.Font BoxFont { get; } // Numbers in score boxes when size < 7
        System.Drawing.Font BoxFontSmall { get; } // Numbers in score boxes when size >= 7

        System.Drawing.Font PoolTitleFont { get; } // Pool title banner at top of sheet

        System.Drawing.Font Line2Font { get; } // Affil / office row
    }
}
