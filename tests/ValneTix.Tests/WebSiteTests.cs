/*
 * Starts the web site under mono's xsp4 host on a free loopback port and checks its status page
 * and log page over HTTP. The host process is polled until it answers, and is killed afterwards if
 * still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace ValneTix.Tests
{
    /// <summary>
    /// Starts FTWeb as the README does (mono stubs/xsp4/.../xsp4.exe --root 011_FTWeb) on a free loopback port.
    /// </summary>
    public class WebSiteTests
    {
        [Fact]
        public async Task StatusPageShowsVersionsAndDatabaseErrorAndLogAnswers()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until a parent contains the web site folder;
            // that parent becomes the working directory.
            while (!Directory.Exists(Path.Combine(root, "011_FTWeb")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string xspDir = Path.Combine(root, "stubs", "xsp4", "bin", "Debug", "net48");

            // Binding to port 0 lets the system choose a free port; the listener is stopped at
            // once so xsp4 can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var psi = new ProcessStartInfo("mono", String.Format("\"{0}\" --root 011_FTWeb --address 127.0.0.1 --port {1} --nonstop", Path.Combine(xspDir, "xsp4.exe"), port))
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // MONO_PATH lets mono resolve the host's assemblies from its own build folder.
            psi.EnvironmentVariables["MONO_PATH"] = xspDir;
            using (var server = Process.Start(psi))
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
            {
                server.OutputDataReceived += (s, e) => { };
                server.ErrorDataReceived += (s, e) => { };
                // Reading both redirected streams asynchronously keeps the pipes drained, so the
                // server cannot stall on a full output buffer.
                server.BeginOutputReadLine();
                server.BeginErrorReadLine();
                try
                {
                    string url = "http://127.0.0.1:" + port + "/";
                    HttpResponseMessage index = null;
                    // Up to 60 attempts with 500 ms pauses after refused connections, about 30
                    // seconds for the server to start.
                    for (int i = 0; index == null && i < 60; i++)
                    {
                        // Fails at once if the host died instead of waiting out the retries.
                        Assert.False(server.HasExited, "xsp4 exited");
                        try { index = await client.GetAsync(url); }
                        catch (HttpRequestException) { await Task.Delay(500); }
                    }
                    Assert.NotNull(index);
                    Assert.Equal(HttpStatusCode.OK, index.StatusCode);
                    string html = await index.Content.ReadAsStringAsync();
                    Assert.Matches(@"Web services version</td><td>\d+\.\d+", html);
                    Assert.Matches(@"API version</td><td>\d+\.\d+", html);
                    // With no database reachable, the status page reports offline and the
                    // initialization error.
                    Assert.Contains("Offline", html);
                    Assert.Contains("An error occurred while initializing the database", html);

                    Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(url + "ViewLog")).StatusCode);
                }
                finally
                {
                    // The host runs with --nonstop, so it is killed here rather than left running.
                    if (!server.HasExited)
                        server.Kill();
                }
            }
        }
    }
}
