// Stand-in for Microsoft.AspNet.WebApi.Owin's Owin.WebApiAppBuilderExtensions (not served here):
// UseWebApi hands the HttpConfiguration to System.Web.Http's HttpServer, which the host calls.
using System.Web.Http;

namespace Owin
{
    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration)
        {
            return builder.Use(new HttpServer(configuration));
        }
    }
}
