using System.Collections.Generic;
using System.Drawing;

namespace ValneTix.UI
{
    /// <summary>
    /// Fonts used for drawing and printing. Each size and style is made once and shared, so
    /// callers must not dispose them.
    /// </summary>
    internal static class FTFonts
    {
        private static readonly Dictionary<string, Font> s_fonts = new Dictionary<string, Font>();

        public static Font GetSansSerifFont(float size, bool bold = false, bool italic = false, bool underline = false, bool strikeout = false)
        {
            FontStyle style = FontStyle.Regular;
            if (bold) style |= FontStyle.Bold;
            if (italic) style |= FontStyle.Italic;
            if (underline) style |= FontStyle.Underline;
            if (strikeout) style |= FontStyle.Strikeout;

            string key = size + "/" + (int)style;
            lock (s_fonts)
            {
                Font f;
                if (!s_fonts.TryGetValue(key, out f))
                {
                    f = new Font(FontFamily.GenericSansSerif, size, style, GraphicsUnit.Point);
                    s_fonts[key] = f;
                }
                return f;
            }
        }
    }
}
