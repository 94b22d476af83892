using System.Drawing;

namespace ValneTix.UI
{
    /// <summary>
    /// Shared string formats for drawing text in a rectangle. Names give the alignment that is not
    /// the default top-left one: X is horizontal centring, Y vertical centring.
    /// </summary>
    internal static class FTStringAlign
    {
        public static readonly StringFormat CenterX = Make(StringAlignment.Center, StringAlignment.Near);
        public static readonly StringFormat CenterY = Make(StringAlignment.Near, StringAlignment.Center);
        public static readonly StringFormat CenterXY = Make(StringAlignment.Center, StringAlignment.Center);
        public static readonly StringFormat Right = Make(StringAlignment.Far, StringAlignment.Near);
        public static readonly StringFormat RightCenterY = Make(StringAlignment.Far, StringAlignment.Center);
        public static readonly StringFormat Bottom = Make(StringAlignment.Near, StringAlignment.Far);
        public static readonly StringFormat BottomRight = Make(StringAlignment.Far, StringAlignment.Far);

        private static StringFormat Make(StringAlignment horz, StringAlignment vert)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = horz;
            sf.LineAlignment = vert;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            return sf;
        }
    }
}
