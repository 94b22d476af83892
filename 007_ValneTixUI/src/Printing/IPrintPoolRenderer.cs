/*
 * A contract for drawing a pool's printed sheets. A sheet can be filled from pool data or left
 * blank from sheet options. There is a first page and there are bout-order pages, and each page
 * method returns a pair of ints.
 */
using System.Drawing.Text;
using System.Drawing.Printing;

using FT = ValneTix;
using ValneTix.Model.Core;
using ValneTix.UI.Reports;
using ValneTix.UI.Controls;
using ValneTix.UI.Forms;

using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Private interface describing methods that a PrintPoolRenderer must implement
    /// </summary>
    interface IPrintPoolRenderer
    {
        /// <summary>
        /// Only this method takes the PrintPageEventArgs and the preview flag, and the draw methods
        /// receive neither.
        /// </summary>
        void Initialize(PrintPageEventArgs ppea, bool bPreview);

        (int, int) DrawFirstPage(PoolData pool, string tournName, string eventName, string eventDate, string eventCode);

        (int, int) DrawBlankFirstPage(BlankPoolSheetOptions bpOpts);

        (int, int) DrawBoutOrderPage(PoolData pool, int startBoutIndex, int pageNum, string eventName);

        (int, int) DrawBlankBoutOrderPage(BlankPoolSheetOptions bpOpts, int startBoutIndex, int pageNum);
    }
}
