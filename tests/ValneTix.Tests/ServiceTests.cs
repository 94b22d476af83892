using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Forms;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Starts the web service as examples/ServiceHost does: the local database in a temp folder,
    /// SampleTournament.ftx loaded, WSConfig served on a free loopback port.
    /// </summary>
    public sealed class ServiceHostFixture : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ValneTix.ServiceTests." + Guid.NewGuid().ToString("N"));
        private readonly IDisposable m_host;

        public ServiceHostFixture()
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            PathManager.Initialize(exeDir, typeof(ServiceHostFixture).Assembly.GetName().Version);
            PathManager.AppDataPath = m_folder;
            Directory.CreateDirectory(m_folder);

            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            var db = (MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            db.InitDatabase(PathManager.AppDataPath);
            // The in-memory store is static: drop what earlier tests loaded, as a new process would.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            using (var uow = db.CreateUnitOfWork())
                new XmlTournamentFileManager("4.0").LoadTournament(Path.Combine(exeDir, "SampleTournament.ftx"), false, false, false, false, null, uow);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var options = new StartOptions();
            options.Urls.Add(url);
            m_host = WebApp.Start<WSConfig>(options);
            BaseUri = new Uri(url + "api/v1/");
        }

        public Uri BaseUri { get; }

        public HttpResponseMessage Send(HttpMethod method, string path, string apiKey = "aaaaaaaa-aaaa-9000-0000-000000000000", string json = null)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(method, new Uri(BaseUri, path));
                if (apiKey != null)
                    request.Headers.Add("X-ApiKey", apiKey);
                if (json != null)
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                return client.SendAsync(request).Result;
            }
        }

        public JToken Get(string path)
        {
            var response = Send(HttpMethod.Get, path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Body(response);
        }

        public static JToken Body(HttpResponseMessage response)
        {
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        public void Dispose()
        {
            m_host.Dispose();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }
    }

    [Collection("LocalDatabase")]
    public class ServiceTests : IClassFixture<ServiceHostFixture>
    {
        private readonly ServiceHostFixture m_svc;

        public ServiceTests(ServiceHostFixture svc)
        {
            m_svc = svc;
        }

        [Fact]
        public void ServesStatusTournamentsEventsPoolsAndFeed()
        {
            Assert.Equal("OK", (string)m_svc.Get("serverstatus"));

            var tourn = m_svc.Get("tournaments").Single();
            Assert.Equal("Service Host Open", (string)tourn["Name"]);
            var ev = m_svc.Get("tournaments/" + tourn["ID"] + "/events").Single();
            Assert.Equal("Epee", (string)ev["Weapon"]);

            var feed = m_svc.Get("feeds/" + tourn["Feeds"].Single()["ID"]);
            Assert.Equal("Main hall", (string)feed["Name"]);
            var feedEvent = feed["Events"].Single();
            Assert.Equal((long)ev["ID"], (long)feedEvent["EventID"]);

            var pool = m_svc.Get("rounds/" + feedEvent["RoundID"] + "/pools").Single();
            Assert.Equal(new[] { "ALPHA Anna", "BRAVO Ben", "CHARLIE Cara", "DELTA Dan", "ECHO Eva", "FOXTROT Finn" },
                pool["Competitors"].Select(c => (string)c["Name"]));
        }

        [Fact]
        public void PostedPoolBoutScoreIsReadBack()
        {
            string boutsPath = PoolBoutsPath();
            var bout = m_svc.Get(boutsPath).First();
            string score = string.Format("{{\"IsPoolBout\":true,\"WinnerCompetitorID\":{0},\"WinnerScore\":5,\"LoserCompetitorID\":{1},\"LoserScore\":3}}",
                bout["RightFencer"]["CompetitorID"], bout["LeftFencer"]["CompetitorID"]);

            var response = m_svc.Send(HttpMethod.Post, "bouts/" + bout["BoutID"], json: score);
            Assert.True((bool)ServiceHostFixture.Body(response));

            var readBack = m_svc.Get(boutsPath).Single(b => (long)b["BoutID"] == (long)bout["BoutID"]);
            Assert.True((bool)readBack["IsCompleted"]);
            Assert.Equal("D3", (string)readBack["LeftScore"]);
            Assert.Equal("V5", (string)readBack["RightScore"]);
        }

        [Fact]
        public void ScoreNamingLoserOutsideBoutIsRefused()
        {
            string boutsPath = PoolBoutsPath();
            var bouts = m_svc.Get(boutsPath);
            var bout = bouts[1];
            var inBout = new[] { (long)bout["LeftFencer"]["CompetitorID"], (long)bout["RightFencer"]["CompetitorID"] };
            long outsider = bouts.Select(b => (long)b["LeftFencer"]["CompetitorID"]).First(id => !inBout.Contains(id));
            string score = string.Format("{{\"IsPoolBout\":true,\"WinnerCompetitorID\":{0},\"WinnerScore\":5,\"LoserCompetitorID\":{1},\"LoserScore\":3}}",
                inBout[0], outsider);

            var response = m_svc.Send(HttpMethod.Post, "bouts/" + bout["BoutID"], json: score);
            Assert.False((bool)ServiceHostFixture.Body(response));

            var readBack = m_svc.Get(boutsPath).Single(b => (long)b["BoutID"] == (long)bout["BoutID"]);
            Assert.False((bool)readBack["IsCompleted"]);
            Assert.Equal("", (string)readBack["LeftScore"]);
        }

        [Fact]
        public void RequestWithoutValidApiKeyIsForbidden()
        {
            Assert.Equal(HttpStatusCode.Forbidden, m_svc.Send(HttpMethod.Get, "serverstatus", apiKey: null).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, m_svc.Send(HttpMethod.Get, "serverstatus", apiKey: "bbbbbbbb-aaaa-9000-0000-000000000000").StatusCode);
        }

        [Fact]
        public void UnknownFeedIsNotFound()
        {
            Assert.Equal(HttpStatusCode.NotFound, m_svc.Send(HttpMethod.Get, "feeds/999999").StatusCode);
        }

        private string PoolBoutsPath()
        {
            var feedEvent = m_svc.Get("tournaments").Single()["Feeds"].Single()["Events"].Single();
            return "pools/" + m_svc.Get("rounds/" + feedEvent["RoundID"] + "/pools").Single()["ID"] + "/bouts";
        }
    }
}
