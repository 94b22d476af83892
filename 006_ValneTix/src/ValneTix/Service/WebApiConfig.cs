/*
 * Maps attribute-routed controllers and adds AuthenticationHandler to the message pipeline, so
 * non-XML requests must pass its X-ApiKey check before reaching a controller. It also keeps
 * exception details out of error responses.
 */
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Routing;

namespace ValneTix.Service
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.MapHttpAttributeRoutes();

            config.MessageHandlers.Add(new AuthenticationHandler());
            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Never;
        }
    }
}
