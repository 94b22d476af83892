/*
 * Configures the web application at startup by logging a start banner, adding a global
 * error-handling filter, then registering Web API and MVC attribute routes. Each request whose URL
 * contains the API segment re-runs database initialization first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

using ValneTix.Service;
using log4net;

namespace FTWeb
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            ILog log = LogManager.GetLogger(typeof(WebApiApplication));
            log.Info("---------------------------------------------------------");
            log.InfoFormat("FTWeb application start at {0}", DateTime.Now);

            GlobalFilters.Filters.Add(new HandleErrorAttribute());

            GlobalConfiguration.Configure(config =>
            {
                WebApiConfig.Register(config);
                // Added before the attribute routes are mapped, so requests for .axd handlers are
                // ignored rather than routed to controllers.
                RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");  // Ignore web references

                RouteTable.Routes.MapMvcAttributeRoutes();

            });
        }

        protected void Application_BeginRequest()
        {
            // The whole URL is lowercased, so /api/ in any letter case, query string included,
            // triggers initialization with the site's physical root path.
            if (Request.Url.ToString().ToLower().Contains("/api/"))
            {
                DBInit.Initialize(true, Server.MapPath("~/"));
            }
        }

    }

}
