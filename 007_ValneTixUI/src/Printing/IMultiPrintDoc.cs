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
    /// A printable document that can take part in a multi-document print job,
    /// receiving the begin-print, page-settings and print-page steps in turn.
    /// </summary>
    internal interface IMultiPrintDoc
    {
        /// <summary>
        /// The three calls mirror the PrintDocument BeginPrint, QueryPageSettings and PrintPage
        /// steps. Each document receives them in that order.
        /// </summary>
        void MultiDocBeginPrint(PrintEventArgs e);
        void MultiDocPrePrintPage(QueryPageSettingsEventArgs ev);
        void MultiDocPrintPage(PrintPageEventArgs ev);
    }
}
