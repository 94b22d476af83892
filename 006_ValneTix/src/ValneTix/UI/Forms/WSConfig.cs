using System.Web.Http;
using Owin;
using ValneTix.Service;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Startup class of the web host the desktop program runs for the referee and scoreboard
    /// devices (WebApp.Start&lt;WSConfig&gt;).
    /// </summary>
    public class WSConfig
    {
        public void Configuration(IAppBuilder app)
        {
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            app.UseWebApi(config);
        }
    }
}
