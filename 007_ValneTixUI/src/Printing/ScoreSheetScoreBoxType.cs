namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Control score boxes in blank print out - collapsed leaves room to draw pass/fail box
    /// </summary>
    enum ScoreSheetScoreBoxType
    {
        /// <summary>
        /// Expanded gives the full score box; Collapsed leaves room for a pass/fail box.
        /// </summary>
        Expanded = 0,
        Collapsed = 1
    }
}
