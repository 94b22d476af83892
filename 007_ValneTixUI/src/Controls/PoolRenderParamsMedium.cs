/*
 * Fixed pixel sizes and fonts for drawing pools at the medium preset. Every value sits at or
 * between the small and large presets, and PoolTitleFont makes the same 18-point call in all
 * three. ToString supplies the localized preset name.
 */
using IP = ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Render parameters when rendering pools at "Medium" size
    /// </summary>
    class PoolRenderParamsMedium : IPoolRenderParams
    {
        public override string ToString()
        {
            return IP.Strings.PoolSize_Medium;
        }

        public int MinNameWidth { get { return 125; } }

        public int NameHeight { get { return 16; } }

        public int Line2Height { get { return 10; } }

        public int NumWidth { get { return 26; } }

        public int NumHeight { get { return 26; } }

        public int BoxWidth { get { return 27; } }

        public int BoxHeight { get { return 26; } }

        /// <summary>
        /// This is 44 against the regular BoxWidth of 27, which leaves room for the wider score
        /// boxes used in larger pools.
        /// </summary>
        public int BoxWidthWide { get { return 44; } }

        public int BoxGapX { get { return 8; } }

        public int BoxGapY { get { return 8; } }

        public int GridResultGapX { get { return 16; } }

        public int EditWidth { get { return 25; } }

        public int EditHeight { get { return 20; } }

        /// <summary>
        /// EditDX and EditDY match the small preset's values of 1 and 4.
        /// </summary>
        public int EditDX { get { return 1; } }

        public int EditDY { get { return 4; } }

        public System.Drawing.Font WithdrawFont { get { return FTFonts.GetSansSerifFont(12, false, false, true); } }

        public System.Drawing.Font TextFont { get { return FTFonts.GetSansSerifFont(12); } }

        public System.Drawing.Font BoxFont { get { return FTFonts.GetSansSerifFont(14, true); } }

        /// <summary>
        /// Four points below BoxFont's 14, a larger drop than the large preset's two.
        /// </summary>
        public System.Drawing.Font BoxFontSmall { get { return FTFonts.GetSansSerifFont(10, true); } }

        public System.Drawing.Font PoolTitleFont { get { return FTFonts.GetSansSerifFont(18, true); } }

        public System.Drawing.Font Line2Font { get { return FTFonts.GetSansSerifFont(9); } }
    }
}
