/*
 * Serves the site's MVC pages: a status page that initializes the database and reports whether it
 * is usable, a page that shows the web log, and two pages that read tournaments and events through
 * a service client. Index turns any initialization failure into one message string. It then
 * compares the installed database version with the current one to pick a single error text or mark
 * the site online. The tournament and event actions each build their own client from matching
 * pairs of constants, so a change of address must be made in both.
 */
using ValneTix.Common;
using ValneTix.Service;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using log4net;
using ValneTix.Api;
using System.Collections.Generic;
using ValneTix.Api.v1;

namespace FTWeb.Controllers
{
    public class HomeController : Controller
    {
        private static ILog s_log = LogManager.GetLogger(typeof(HomeController));

        [Route()]
        public ActionResult Index()
        {
            // An empty value means initialization succeeded. If an FTException carries a code with
            // no mapped text, GetErrorString returns null, and the IsNullOrEmpty test below also
            // treats that as success.
            string sError = "";

            // Make sure the database is initialized and connected to active server, has correct password, etc.
            try
            {
                // Passes true so version checks run, and null as the server root, unlike the
                // per-request API initialization in the application class.
                DBInit.Initialize(true, null);
            }
            catch (FTException ex)
            {
                s_log.Error("Database init failed", ex);
                sError = ErrorCodeStrings.GetErrorString(ex.ErrorCode);
            }
            catch (Exception ex)
            {
                s_log.Error("Database init failed", ex);
                sError = ex.Message;
            }

            // Save version info for website
            Version  version    =   Assembly.GetAssembly(typeof(HomeController)).GetName().Version;
            // Shows the formatter's text followed by the revision; for example, if the formatter
            // returns 2.5 and the revision is 7, the result is 2.5.7.
            ViewBag.CurrentWSVersion =   String.Format("{0}.{1}", VersionFormatter.Format(version), version.Revision);
            ViewBag.CurrentAPIVersion =   ValneTix.Service.ServiceInit.CurrentApiVersion;
            ViewBag.CurrentDBVersion =  DBInit.CurrentDBVersion;
            ViewBag.InstalledDBVersion = DBInit.InstalledDBVersion;

            // Save any error messages
            ViewBag.ErrorMsg = "";
            ViewBag.IsOnline = false;

            // Only the first matching branch sets the message, in this order: an init error, an
            // unreadable installed version, an older database, then a newer one. IsOnline stays
            // false unless every check passes.
            if (!String.IsNullOrEmpty(sError))
                ViewBag.ErrorMsg = "An error occurred while initializing the database: " + sError;
            else if (DBInit.InstalledDBVersion == null)
                ViewBag.ErrorMsg = "Unable to determine the installed database version.  The server name and/or password in web.config may be incorrect.";
            else if (DBInit.InstalledDBVersion < DBInit.CurrentDBVersion)
                ViewBag.ErrorMsg = string.Format("The installed database needs to be upgraded to version {0} in order to work with this version of FTWeb.",
                    DBInit.CurrentDBVersion);
            else if (DBInit.InstalledDBVersion > DBInit.CurrentDBVersion)
                ViewBag.ErrorMsg = "The latest version of FTWeb must be installed to be compatible with the database.";
            else
                ViewBag.IsOnline = true;

            return View();
        }

        [Route("ViewLog")]
        public ActionResult ViewLog()
        {
            Version version = Assembly.GetAssembly(typeof(HomeController)).GetName().Version;
            string logFile  =   String.Format(
                @"C:\ProgramData\ValneTix v{0}.{1} Web Services\Logs\FTWeb.log",
                version.Major, version.Minor);
            string[]  logLines;
            try
            {
                logLines = System.IO.File.ReadAllLines(logFile);
            }
            catch
            {
                // Any read failure, such as a missing file or denied access, is replaced by one
                // message line so the view still has text to show.
                logLines = new string[1];
                logLines[0] = "Unable to access log file.";
            }
            ViewBag.LogLines =  logLines;

            return View();
        }

        [Route("Tournaments")]
        public ActionResult GetXmlFileTournList()
        {
            const string TEST_STRING1 = @"http://localhost/ftweb";
            const string TEST_STRING2 = "00000000-0000-0000-0000-000000000000";
            // A fresh client is created on every request from the two constants.
            ISelbeNoV1 ws = SelbeNoFactory.GetServiceV1(TEST_STRING1, TEST_STRING2);

            IEnumerable<Tournament> tournaments = ws.GetTournaments();

            // Drops tournaments whose authority abbreviation equals the fixed value. The filter is
            // deferred and runs only when the view enumerates it.
            ViewBag.Tournaments = tournaments.Where(t => t.AuthorityAbbr != "USFA");

            return View("XmlTournaments");
        }

        [Route("Events/{tid}")]
        public ActionResult XmlEvents(long tid)
        {
            const string TEST_STRING1 = @"http://localhost/ftweb";              // NOTE:  For outside development, put in the real URL to your FTWeb website here
            const string TEST_STRING2 = "00000000-0000-0000-0000-000000000000"; // NOTE:  For outside development, put in your unique client application ID here
            ISelbeNoV1 ws = SelbeNoFactory.GetServiceV1(TEST_STRING1, TEST_STRING2);

            IEnumerable<Event> events = ws.GetEvents(tid);

            // Orders events by registration close time, earliest first; this is also deferred
            // until the view enumerates it.
            ViewBag.Events = events.OrderBy(e => e.RegCloseTime);

            return View("XmlEvents");
        }
    }
}
