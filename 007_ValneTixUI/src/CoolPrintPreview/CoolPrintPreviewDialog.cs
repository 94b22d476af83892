using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace CoolPrintPreview
{
    internal class CoolPrintPreviewDialog : Form
    {
    }
}
