/*
 * Fixed pixel sizes and fonts for drawing pools at the small preset. Every value is at or below
 * the other two presets. Each font getter calls FTFonts.GetSansSerifFont on every read, and
 * ToString supplies the localized preset name.
 */
using IP = ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Render parameters when rendering pools at "small" size
    /// </summary>
    class PoolRenderParamsSmall : IPoolRenderParams
    {
        public override string ToString()
        {
            return IP.Strings.PoolSize_Small;
        }

        public int MinNameWidth { get { return 100; } }

        public int NameHeight { get { return 14; } }

        public int Line2Height { get { return 8; } }

        public int NumWidth { get { return 22; } }

        public int NumHeight { get { return 22; } }

        public int BoxWidth { get { return 23; } }

        public int BoxHeight { get { return 22; } }

        /// <summary>
        /// This is 36 against BoxWidth 23, for the wider score boxes.
        /// </summary>
        public int BoxWidthWide { get { return 36; } }

        /// <summary>
        /// Gaps of 4 in both directions, less than half of the large preset's 10.
        /// </summary>
        public int BoxGapX { get { return 4; } }

        public int BoxGapY { get { return 4; } }

        public int GridResultGapX { get { return 8; } }

        /// <summary>
        /// Stays two pixels under BoxWidth 23.
        /// </summary>
        public int EditWidth { get { return 21; } }

        public int EditHeight { get { return 16; } }

        public int EditDX { get { return 1; } }

        public int EditDY { get { return 4; } }

        public System.Drawing.Font WithdrawFont { get { return FTFonts.GetSansSerifFont(9, false, false, true); } }

        public System.Drawing.Font TextFont { get { return FTFonts.GetSansSerifFont(9); } }

        public System.Drawing.Font BoxFont { get { return FTFonts.GetSansSerifFont(10, true); } }

        public System.Drawing.Font BoxFontSmall { get { return FTFonts.GetSansSerifFont(8, true); } }

        public System.Drawing.Font PoolTitleFont { get { return FTFonts.GetSansSerifFont(18, true); } }

        /// <summary>
        /// At 6 points this is the smallest font in any of the three presets.
        /// </summary>
        public System.Drawing.Font Line2Font { get { return FTFonts.GetSansSerifFont(6); } }
    }
}
