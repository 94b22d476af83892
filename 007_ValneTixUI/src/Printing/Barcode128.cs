using System.Drawing;
using System.Drawing.Drawing2D;
using ZXing.OneD;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Draws Code 128 barcodes on printed forms (bout and match IDs, check-in tickets), so that a
    /// scanner types the coded text into the program. ZXing does the encoding.
    /// </summary>
    internal static class Barcode128
    {
        /// <summary>
        /// Draws the number in a box of the given size at (x, y). A vertical barcode runs down
        /// the page: it takes height across and width down.
        /// </summary>
        public static void DrawBarcode128(Graphics g, float x, float y, float height, float width, bool bHorizontal, int value)
        {
            if (bHorizontal)
            {
                DrawBarcode128(g, x, y, width, height, value.ToString());
                return;
            }

            GraphicsState state = g.Save();
            g.TranslateTransform(x + height, y);
            g.RotateTransform(90);
            DrawBarcode128(g, 0, 0, width, height, value.ToString());
            g.Restore(state);
        }

        /// <summary>
        /// Draws the text as a horizontal barcode filling the box, without quiet zones.
        /// </summary>
        public static void DrawBarcode128(Graphics g, float x, float y, float width, float height, string code)
        {
            bool[] modules = new Code128Writer().encode(code);
            float moduleWidth = width / modules.Length;
            int i = 0;
            while (i < modules.Length)
            {
                if (!modules[i])
                {
                    ++i;
                    continue;
                }
                // One rectangle per bar, however many modules wide, so no gaps show between them.
                int start = i;
                while (i < modules.Length && modules[i])
                    ++i;
                g.FillRectangle(Brushes.Black, x + start * moduleWidth, y, (i - start) * moduleWidth, height);
            }
        }
    }
}
