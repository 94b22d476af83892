/*
 * Shrinks control fonts on high-DPI screens. ScreenDPI must be set first, which DpiTestForm's Load
 * does, and then FixFonts rescales a form's leaf controls.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NorroRel
{
    internal static class FontFixer
    {
        public static float ScreenDPI
        { get; set; }

        public static void FixFonts(Control c)
        {
            if (ScreenDPI > 97)
            {
                SetFonts(c);
            }
        }

        private static void SetFonts(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (c.Controls.Count > 0)
                {
                    SetFonts(c);
                }
                else
                {
                    // Only controls without children are changed. For example, a 12 pt font at 120
                    // DPI becomes 12 * 96 / 120 = 9.6 pt.
                    c.Font = new Font(c.Font.FontFamily, (c.Font.SizeInPoints * 96f) / ScreenDPI);
                }
            }
        }
    }
}
