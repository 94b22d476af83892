/*
 * Tests the web API from end to end, in two ways. ServiceHostFixture builds an in-process host: it
 * points app data at a temp folder, sets up the in-memory database through IoC, loads
 * SampleTournament.ftx, and serves WSConfig on a free loopback port, and every ServiceTests test
 * shares that one fixture and its data through HTTP calls with an X-ApiKey header.
 * ServiceHostProgramTests instead start the ServiceHost executable under mono as a separate
 * process on a new data folder. They read its first output lines to know it is ready, then call it
 * over HTTP or through the generated client API.
 */
using System;
using System.Diagnostics;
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
        /// <summary>
        /// A new GUID in the folder name gives each fixture its own folder, and Dispose deletes it
        /// afterwards.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ValneTix.ServiceTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Disposing the object returned by WebApp.Start stops the listener.
        /// </summary>
        private readonly IDisposable m_host;

        public ServiceHostFixture()
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            // AppDataPath is set after Initialize, and the license manager and the database both
            // read it afterwards, so all data goes into the temp folder.
            PathManager.Initialize(exeDir, typeof(ServiceHostFixture).Assembly.GetName().Version);
            PathManager.AppDataPath = m_folder;
            Directory.CreateDirectory(m_folder);
            ClientLicenseManager.Initialize(PathManager.AppDataPath, "4.0");

            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            // The cast works only if the IUnitOfWorkFactory registration resolves to a
            // MemoryDatabase.
            var db = (MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            db.InitDatabase(PathManager.AppDataPath);
            // The in-memory store is static: drop what earlier tests loaded, as a new process would.
            IoC.Resolve<ITournamentRepository>().ResetAll();
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();
            // SampleTournament.ftx is read from the test output folder, next to the test binaries.
            using (var uow = db.CreateUnitOfWork())
                new XmlTournamentFileManager("4.0").LoadTournament(Path.Combine(exeDir, "SampleTournament.ftx"), false, false, false, false, null, uow);

            // Binding to port 0 makes the OS choose a free port; the probe is stopped so that OWIN
            // can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var options = new StartOptions();
            options.Urls.Add(url);
            m_host = WebApp.Start<WSConfig>(options);
            // The trailing slash is needed: new Uri(BaseUri, path) keeps api/v1/, whereas without
            // the slash it would replace the v1 segment.
            BaseUri = new Uri(url + "api/v1/");
        }

        public Uri BaseUri { get; }

        /// <summary>
        /// A null apiKey leaves the header out. Each call uses a new HttpClient and blocks on
        /// Result.
        /// </summary>
        public HttpResponseMessage Send(HttpMethod method, string path, string apiKey = "aaaaaaaa-aaaa-9000-0000-000000000000", string json = null)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(method, new Uri(BaseUri, path));
                if (apiKey != null)
                    request.Headers.Add("X-ApiKey", apiKey);
                if (json != null)
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                // The response is returned whatever its status code, so callers can assert 403 or
                // 404 themselves.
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
            // JToken.Parse accepts any JSON value, so a bare string or boolean body parses as well
            // as an object.
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        public void Dispose()
        {
            m_host.Dispose();
            // An IOException during cleanup is ignored, so a file that is still locked does not
            // fail teardown; any other exception still propagates.
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Classes in the LocalDatabase collection never run in parallel with each other.
    /// </summary>
    [Collection("LocalDatabase")]
    public class ServiceTests : IClassFixture<ServiceHostFixture>
    {
        /// <summary>
        /// All tests in this class share one fixture, so they see each other's writes: one test
        /// scores the first pool bout, and the refusal test works on bouts[1].
        /// </summary>
        private readonly ServiceHostFixture m_svc;

        public ServiceTests(ServiceHostFixture svc)
        {
            m_svc = svc;
        }

        [Fact]
        public void ServesStatusTournamentsEventsPoolsAndFeed()
        {
            // The status body is a JSON string, so the cast reads "OK" directly.
            Assert.Equal("OK", (string)m_svc.Get("serverstatus"));

            // Single also checks that the sample holds exactly one tournament, and the calls below
            // check for one event, one feed event and one pool.
            var tourn = m_svc.Get("tournaments").Single();
            Assert.Equal("Service Host Open", (string)tourn["Name"]);
            var ev = m_svc.Get("tournaments/" + tourn["ID"] + "/events").Single();
            Assert.Equal("Epee", (string)ev["Weapon"]);

            var feed = m_svc.Get("feeds/" + tourn["Feeds"].Single()["ID"]);
            Assert.Equal("Main hall", (string)feed["Name"]);
            var feedEvent = feed["Events"].Single();
            Assert.Equal((long)ev["ID"], (long)feedEvent["EventID"]);

            var pool = m_svc.Get("rounds/" + feedEvent["RoundID"] + "/pools").Single();
            // The names are compared in order, so the pool must list its competitors in this
            // order.
            Assert.Equal(new[] { "ALPHA Anna", "BRAVO Ben", "CHARLIE Cara", "DELTA Dan", "ECHO Eva", "FOXTROT Finn" },
                pool["Competitors"].Select(c => (string)c["Name"]));
        }

        [Fact]
        public void PostedPoolBoutScoreIsReadBack()
        {
            string boutsPath = PoolBoutsPath();
            var bout = m_svc.Get(boutsPath).First();
            // The right fencer wins 5 to 3, so the read-back shows the right side as V5 and the
            // left side as D3.
            string score = string.Format("{{\"IsPoolBout\":true,\"WinnerCompetitorID\":{0},\"WinnerScore\":5,\"LoserCompetitorID\":{1},\"LoserScore\":3}}",
                bout["RightFencer"]["CompetitorID"], bout["LeftFencer"]["CompetitorID"]);

            var response = m_svc.Send(HttpMethod.Post, "bouts/" + bout["BoutID"], json: score);
            // The POST answers with a bare JSON boolean.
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
            // The outsider is the first left fencer, across all bouts, who is in neither slot of
            // this bout; a pool of six always has one.
            long outsider = bouts.Select(b => (long)b["LeftFencer"]["CompetitorID"]).First(id => !inBout.Contains(id));
            // The winner is in the bout but the named loser is not.
            string score = string.Format("{{\"IsPoolBout\":true,\"WinnerCompetitorID\":{0},\"WinnerScore\":5,\"LoserCompetitorID\":{1},\"LoserScore\":3}}",
                inBout[0], outsider);

            var response = m_svc.Send(HttpMethod.Post, "bouts/" + bout["BoutID"], json: score);
            // The service answers false, and the bout stays incomplete with an empty left score.
            Assert.False((bool)ServiceHostFixture.Body(response));

            var readBack = m_svc.Get(boutsPath).Single(b => (long)b["BoutID"] == (long)bout["BoutID"]);
            Assert.False((bool)readBack["IsCompleted"]);
            Assert.Equal("", (string)readBack["LeftScore"]);
        }

        [Fact]
        public void RequestWithoutValidApiKeyIsForbidden()
        {
            // Both a missing key and a key the service does not recognise are refused with 403.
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
            // Follows tournament, then feed, then feed event, then round, then its single pool, to
            // build the bouts path.
            var feedEvent = m_svc.Get("tournaments").Single()["Feeds"].Single()["Events"].Single();
            return "pools/" + m_svc.Get("rounds/" + feedEvent["RoundID"] + "/pools").Single()["ID"] + "/bouts";
        }
    }

    /// <summary>
    /// examples/ServiceHost itself, run as the README says, each time on a new database folder.
    /// </summary>
    public class ServiceHostProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own database folder.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ValneTix.ServiceHost." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        // Starts the host on a free port; url is where it serves, once its output says so.
        private Process Host(string file, out string url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until it reaches a folder that contains
            // examples.
            while (!Directory.Exists(Path.Combine(root, "examples")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // The arguments are the host executable, the tournament file, the URL and the data
            // folder, with the paths quoted. Output is redirected so the test can read it.
            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" {2} \"{3}\"",
                Path.Combine(root, "examples", "ServiceHost", "bin", "Debug", "net48", "ServiceHost.exe"), file, url, m_folder))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            return Process.Start(psi);
        }

        private static string Sample(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        [Fact]
        public void EliminationBoutScorePostedAnswersOkAndIsReadBack()
        {
            using (Process host = Host(Sample("SampleElimination.ftx"), out string url))
            using (var client = new HttpClient { BaseAddress = new Uri(url + "api/v1/") })
            {
                try
                {
                    // ReadLine blocks until the host prints; the first line confirms the load and
                    // the second that it is serving, and only then are requests sent.
                    Assert.StartsWith("Loaded tournament 1", host.StandardOutput.ReadLine());
                    Assert.StartsWith("Serving", host.StandardOutput.ReadLine());
                    client.DefaultRequestHeaders.Add("X-ApiKey", "aaaaaaaa-aaaa-9000-0000-000000000000");
                    var bout = JToken.Parse(client.GetStringAsync("bouts/1").Result);
                    // The bottom competitor wins 15 to 11 over the top competitor.
                    string score = string.Format("{{\"IsPoolBout\":false,\"WinnerCompetitorID\":{0},\"WinnerScore\":15,\"LoserCompetitorID\":{1},\"LoserScore\":11}}",
                        bout["BottomCompetitor"]["ID"], bout["TopCompetitor"]["ID"]);

                    var response = client.PostAsync("bouts/1", new StringContent(score, Encoding.UTF8, "application/json")).Result;
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    var readBack = JToken.Parse(client.GetStringAsync("bouts/1").Result);
                    // The score reads winner first, 15 - 11, and Winner is the bottom competitor.
                    Assert.Equal("15 - 11", (string)readBack["Score"]);
                    Assert.Equal((long)bout["BottomCompetitor"]["ID"], (long)readBack["Winner"]["ID"]);
                }
                finally
                {
                    // The host is killed in finally, so it does not outlive a failed assertion.
                    host.Kill();
                }
            }
        }

        [Fact]
        public void TodaysUnfencedEliminationBoutsLeaveOutAFencedBout()
        {
            // The folder must exist before the rewritten file is written into it.
            Directory.CreateDirectory(m_folder);
            string today = Path.Combine(m_folder, "today.ftx");
            // Every DateTime element that starts with the sample's date is moved to today, so bout
            // 1 counts as today's.
            File.WriteAllText(today, File.ReadAllText(Sample("SampleElimination.ftx"))
                .Replace("<DateTime>2026-02-07T", "<DateTime>" + DateTime.Today.ToString("yyyy-MM-dd") + "T"));
            using (Process host = Host(today, out string url))
            {
                try
                {
                    Assert.StartsWith("Loaded tournament 1", host.StandardOutput.ReadLine());
                    Assert.StartsWith("Serving", host.StandardOutput.ReadLine());
                    // The same key, this time passed through the client API factory instead of a
                    // raw header.
                    var api = ValneTix.Api.SelbeNoFactory.GetServiceV1(url, "aaaaaaaa-aaaa-9000-0000-000000000000");
                    Assert.Contains(1L, api.GetTodayUnfencedEliminationBouts(1).Select(b => b.BoutID));
                    var bout = api.GetEliminationBout(1);
                    Assert.True(api.SetElimBoutScores(1, bout.BottomCompetitor.ID, bout.TopCompetitor.ID, 15, 11));

                    // Once scored, bout 1 is no longer unfenced and drops out of the list.
                    Assert.DoesNotContain(1L, api.GetTodayUnfencedEliminationBouts(1).Select(b => b.BoutID));
                }
                finally
                {
                    host.Kill();
                }
            }
        }

        [Fact]
        public void TournamentWhoseFencerOnlyResemblesOneOfTheFolderIsNotLoadedAndTheHostSaysSo()
        {
            // The first run loads the sample, so the folder's database now holds its fencers; the
            // host is killed once the load line appears.
            using (Process first = Host(Sample("SampleTournament.ftx"), out string _))
            {
                Assert.StartsWith("Loaded tournament 1", first.StandardOutput.ReadLine());
                first.Kill();
            }
            // Another ALPHA: the loader would ask whether she is Anna, but the host has no one to ask.
            string other = Path.Combine(m_folder, "other.ftx");
            // Only the first name changes; the surname stays the same.
            File.WriteAllText(other, File.ReadAllText(Sample("SampleTournament.ftx")).Replace("<FirstName>Anna<", "<FirstName>Ada<"));
            using (Process second = Host(other, out string _))
            {
                // Waits up to 30 seconds and kills a host that is still running, so the assertion
                // below reports it instead of the test hanging.
                bool exited = second.WaitForExit(30000);
                if (!exited)
                    second.Kill();
                Assert.True(exited, "the host went on serving nothing");
                // A refused load ends the process with exit code 1 and an error output that starts
                // with Not loaded.
                Assert.Equal(1, second.ExitCode);
                Assert.StartsWith("Not loaded", second.StandardError.ReadToEnd());
            }
        }
    }
}
