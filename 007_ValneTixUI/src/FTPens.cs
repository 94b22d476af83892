using System.Drawing;
using System.Drawing.Drawing2D;

namespace ValneTix.UI
{
    /// <summary>
    /// Shared pens for drawn and printed documents; callers must not dispose them.
    /// </summary>
    internal static class FTPens
    {
        public static readonly Pen ThinBlackPen = new Pen(Color.Black, 1F);
        public static readonly Pen FatBlackPen = new Pen(Color.Black, 2F);
        public static readonly Pen ThinDashedPen = new Pen(Color.Black, 1F) { DashStyle = DashStyle.Dash };
        public static readonly Pen ThinGrayDashedPen = new Pen(Color.Gray, 1F) { DashStyle = DashStyle.Dash };
    }
}
