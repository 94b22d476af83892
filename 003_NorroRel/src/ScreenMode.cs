/*
 * Integer codes for screen pane layouts: one pane, or two or three panes stacked or side by side.
 */
namespace NorroRel
{
    static class ScreenMode
    {
        public const int SinglePane = 0;
        public const int TwoStacked = 1;
        public const int TwoSideBySide = 2;
        public const int ThreeStacked = 3;
        public const int ThreeSideBySide = 4;
    }
}
