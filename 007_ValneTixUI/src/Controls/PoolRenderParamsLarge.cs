/*
 * Fixed pixel sizes and fonts for drawing pools at the large preset. Every size getter returns a
 * constant, and every font getter calls FTFonts.GetSansSerifFont each time it is read. ToString
 * returns the localized size name, so the object can act as its own display label.
 */
using IP = ValneTix.UI.Properties;

namespace ValneTix.UI.Controls
{
    /// <summary>
    /// Render parameters when rendering pools at "large" size
    /// </summary>
    class PoolRenderParamsLarge : IPoolRenderParams
    {
        public override string ToString()
        {
            return IP.Strings.PoolSize_Large;
        }

        public int MinNameWidth { get { return 150; } }

        public int NameHeight { get { return 20; } }

        public int Line2Height { get { return 12; } }

        /// <summary>
        /// Equal to NumHeight, so the pool number widget is a 32 by 32 square.
        /// </summary>
        public int NumWidth { get { return 32; } }

        public int NumHeight { get { return 32; } }

        public int BoxWidth { get { return 33; } }

        public int BoxHeight { get { return 32; } }

        /// <summary>
        /// This is 54 against the regular BoxWidth of 33, which leaves room for the wider score
        /// boxes used in pools of seven or more.
        /// </summary>
        public int BoxWidthWide { get { return 54; } }

        public int BoxGapX { get { return 10; } }

        public int BoxGapY { get { return 10; } }

        public int GridResultGapX { get { return 20; } }

        public int EditWidth { get { return 30; } }

        public int EditHeight { get { return 25; } }

        public int EditDX { get { return 2; } }

        public int EditDY { get { return 6; } }

        public System.Drawing.Font WithdrawFont { get { return FTFonts.GetSansSerifFont(14, false, false, true); } }

        public System.Drawing.Font TextFont { get { return FTFonts.GetSansSerifFont(14); } }

        public System.Drawing.Font BoxFont { get { return FTFonts.GetSansSerifFont(16, true); } }

        /// <summary>
        /// Two points below BoxFont's 16, for the numbers in the wider boxes.
        /// </summary>
        public System.Drawing.Font BoxFontSmall { get { return FTFonts.GetSansSerifFont(14, true); } }

        public System.Drawing.Font PoolTitleFont { get { return FTFonts.GetSansSerifFont(18, true); } }

        public System.Drawing.Font Line2Font { get { return FTFonts.GetSansSerifFont(10); } }
    }
}
