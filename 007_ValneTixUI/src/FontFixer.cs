using System.Drawing;
using System.Windows.Forms;

namespace ValneTix.UI
{
    /// <summary>
    /// Scales designer font sizes back to 96-dpi sizes on screens set to a higher DPI.
    /// </summary>
    internal static class FontFixer
    {
        public static float ScreenDPI
        { get; set; }

        public static void FixFonts(Control c)
        {
            // ScreenDPI stays 0 until set, so nothing changes before that, and 96-dpi screens keep
            // their designer sizes.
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
                    c.Font = new Font(c.Font.FontFamily, (c.Font.SizeInPoints * 96f) / ScreenDPI);
                }
            }
        }
    }
}
