using System.Drawing;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// How one cell of an ORIS table row is drawn.
    /// </summary>
    internal class ORISTableCellFormat
    {
        public ORISTableCellFormat(bool bBold, StringFormat align)
        {
            Bold = bBold;
            Align = align;
        }

        public bool Bold { get; private set; }
        public StringFormat Align { get; private set; }
    }
}
