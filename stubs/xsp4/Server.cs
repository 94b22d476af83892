// Stand-in for the server front of Debian's xsp4 (Mono.WebServer.XSP.Server): the packaged one stops at start-up on
// Mono 6.8, whose Mono.Security no longer holds the TLS types its listener is built on. This one serves one ASP.NET
// application from --root on --address:--port through System.Web.Hosting, taking the requests with HttpListener.
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace Mono.WebServer.XSP
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            string root = ".", address = "0.0.0.0", port = "8080";
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--root": root = args[++i]; break;
                    case "--address": address = args[++i]; break;
                    case "--port": port = args[++i]; break;
                    case "--nonstop": nonstop = true; break;
                }
            }
            root = Path.GetFullPath(root);
            string prefix = String.Format("http://{0}:{1}/", address == "0.0.0.0" ? "+" : address, port);

            ApplicationHostProxy host = (ApplicationHostProxy)ApplicationHost.CreateApplicationHost(typeof(ApplicationHostProxy), "/", root);
            host.Start(prefix);
            Console.WriteLine("Listening on {0}, root directory {1}", prefix, root);
            if (nonstop)
                Thread.Sleep(Timeout.Infinite);
            Console.WriteLine("Hit Return to stop the server.");
            Console.ReadLine();
        }
    }
}
