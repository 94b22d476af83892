/*
 * Checks the NorroRel client's no-show renderer and feed manager against a loopback HTTP endpoint.
 * Internal types are reached by name through reflection on the NorroRel assembly. FreePort picks
 * an unused loopback port, and ServiceClient.Initialize points the client at it before any
 * request. One test serves a single JSON competitor list and checks the requested path and
 * rendered HTML; the other points the client at a port where nothing listens.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using ValneTix.Api.v1;
using ValneTix.Common;
using Xunit;

namespace ValneTix.Tests
{
    public class NorroRelTests
    {
        static readonly Assembly s_norroRel = typeof(NorroRel.EventHeader).Assembly;

        static int FreePort()
        {
            // Port 0 lets the system assign a free port, which is read back before the listener
            // stops.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // ServiceClient and the renderers are internal to the program: reached by name.
        static object Call(string type, string method, object target, params object[] args)
        {
            // A null target invokes a static method.
            return s_norroRel.GetType(type).GetMethod(method).Invoke(target, args);
        }

        static object NewFeedManager(WebBrowser browser)
        {
            var t = s_norroRel.GetType("NorroRel.ClientFeedManager");
            // Built with an empty event header, the given browser (possibly null) and two null
            // arguments.
            var cfm = Activator.CreateInstance(t, new NorroRel.EventHeader(), browser, null, null);
            t.GetProperty("Language").SetValue(cfm, "en-US");
            return cfm;
        }

        [Fact]
        public void NoShowRendererListsOnlyAbsentCompetitorsOfTheEvent()
        {
            // The renderers read Transform\ from the working directory; the build copies it beside the tests.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            PathManager.AppDataPath = Path.GetTempPath();

            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            string body = JsonConvert.SerializeObject(new[]
            {
                new Competitor { Name = "Zeller Anna", CheckInStatus = "Absent", CountryAbbr = "AUT" },
                new Competitor { Name = "Brun Carla", CheckInStatus = "Present", CountryAbbr = "FRA" },
            });
            string requested = null;
            // Serves exactly one request, recording its path and answering with the JSON body.
            Task.Run(() =>
            {
                var ctx = listener.GetContext();
                requested = ctx.Request.Url.AbsolutePath;
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            });
            try
            {
                Call("NorroRel.ServiceClient", "Initialize", null, "127.0.0.1:" + port);
                var feed = new Feed { DisplayOptions = FeedDisplayOption.ShowCountries };
                var fev = new FeedEvent { EventID = 7 };
                var renderer = Activator.CreateInstance(s_norroRel.GetType("NorroRel.Rendering.NoShowRenderer"));
                // Renders at 1280 by 700 with a feed manager that has no browser.
                var html = (string)Call("NorroRel.Rendering.NoShowRenderer", "RenderHtml", renderer,
                    feed, fev, NewFeedManager(null), 1280, 700);

                // The event ID 7 from the feed event goes into the API path.
                Assert.Equal("/FTWeb/api/v1/events/7/competitors", requested);
                Assert.Contains("Zeller Anna", html);
                Assert.Contains("AUT", html);
                // Only the absent competitor is listed, and ShowCountries adds the country code.
                Assert.DoesNotContain("Brun Carla", html);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void FeedManagerTakesTheConnectErrorPageWhenNothingListens()
        {
            // Mono's WebBrowser has no engine and keeps no page, so the test reads the API version the
            // manager cached: "ERROR" is what makes it build the "Unable to connect" page.
            Call("NorroRel.ServiceClient", "Initialize", null, "127.0.0.1:" + FreePort());
            var cfm = NewFeedManager(new WebBrowser());

            // The feed ID is passed as a long.
            Call("NorroRel.ClientFeedManager", "SetFeed", cfm, 1L);

            var apiVer = cfm.GetType().GetField("m_apiVer", BindingFlags.NonPublic | BindingFlags.Instance);
            // The manager caches "ERROR" as the API version when the connection fails.
            Assert.Equal("ERROR", apiVer.GetValue(cfm));
        }
    }
}
