using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI
{
    internal static class FTPens
    {
    }
}
