using IP = ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Determining how the rendered DE tree appears on the screen or paper
    /// </summary>
    interface IElimTreeRenderParams
    {
        int TableWidth { get; }   // Displayed width of a table

        int LineHeight { get; } // Line height, names and affils

        int NameDrop { get; } // Name drop off the top of the top table
        /// <summary>
        /// Both drops are measured from the top of the top table.
        /// </summary>
        int AffilNameDrop { get; } // Affil name drop off the top of the top table

        int ButtonWidth { get; } // Displayed width of score button e.g. "6" button or "DNS" button
        int ButtonHeight { get; } // Displayed height of score button

        int ButtonGapX { get; } // Horizontal separation between score buttons
        int ButtonGapY { get; } // Vertical

        /// <summary>
        /// This is added on top of the table's own height.
        /// </summary>
        int TableSpacingY { get; } // Additional displayed gap in Y between this and the next table

        System.Drawing.Font NameFont { get; } // Name rows
        System.Drawing.Font AffilFont { get; } // Affil rows
        System.Drawing.Font RefereeNameFont { get; } // Referee name rows
        System.Drawing.Font ConflictRefereeNameFont { get; } // Conflicting referee name rows
        System.Drawing.Font BoutNumFont { get; } // Bout identfication row

        /// <summary>
        /// The title row height is fixed separately from LineHeight.
        /// </summary>
        int TableTitleHeight { get; } // Height of table title row

        System.Drawing.Font TableTitleFont { get; } // Table title banner at top of sheet
    }
}
