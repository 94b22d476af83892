using System.Collections.Concurrent;
using System.IO.Ports;
using System.Web.Http;
using System.Windows.Forms;
using log4net;
using Microsoft.Owin.Hosting;
using Owin;

using ValneTix;
using ValneTix.Common;
using ValneTix.Presenters;
using ZXing;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms {
	internal partial class MainWindow : Form, IMainView, IExportFIEResultsResponder, IUsfaXmlImportResponder, IResetDatabaseResponder, IImportFREDTournResponder, ILocalizable {
		/// <summary>
		/// One logger shared by all MainWindow instances; log4net names it after the MainWindow
		/// type, so logging config can target this window.
		/// </summary>
		private static readonly ILog m_log = LogManager.GetLogger(typeof(MainWindow));
	}
}
