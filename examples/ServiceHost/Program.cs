using System;
using System.IO;
using System.Threading;
using Microsoft.Owin.Hosting;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Forms;

namespace ServiceHost
{
    /// <summary>
    /// Example host for trying the web service without the desktop program (which starts it only
    /// under a valid licence): opens the local database as the desktop does in local mode, loads a
    /// tournament file and serves the Web API on a loopback URL until Ctrl+C.
    /// Usage: ServiceHost.exe tournament-file [url] [database-folder]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: ServiceHost.exe tournament-file [url] [database-folder]");
                return 1;
            }
            string tournFile = Path.GetFullPath(args[0]);
            string url = args.Length > 1 ? args[1] : "http://localhost:50711/";

            PathManager.Initialize(AppDomain.CurrentDomain.BaseDirectory, typeof(Program).Assembly.GetName().Version);
            if (args.Length > 2)
            {
                PathManager.AppDataPath = Path.GetFullPath(args[2]);
                Directory.CreateDirectory(PathManager.AppDataPath);
            }
            // The licence as the desktop program's AppInitializer loads it (no file: a trial).
            ClientLicenseManager.Initialize(PathManager.AppDataPath, "4.0");

            IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
            var db = (MemoryDatabase)IoC.Resolve<IUnitOfWorkFactory>();
            db.InitDatabase(PathManager.AppDataPath);
            DatabaseDefaults.Update();
            AuthDataFactory.Initialize();

            using (var uow = db.CreateUnitOfWork())
            {
                long tournID = new XmlTournamentFileManager("4.0").LoadTournament(tournFile, false, false, false, false, null, uow);
                // 0 is nothing loaded: with no one to ask, fencers or clubs of the file that only
                // resemble ones the database folder already holds abandon the load.
                if (tournID == 0)
                {
                    Console.Error.WriteLine("Not loaded: {0} has fencers or clubs like ones already in {1}; use another database folder.", tournFile, PathManager.AppDataPath);
                    return 1;
                }
                Console.WriteLine("Loaded tournament {0} from {1}", tournID, tournFile);
            }

            var options = new StartOptions();
            options.Urls.Add(url);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            using (WebApp.Start<WSConfig>(options))
            {
                Console.WriteLine("Serving on {0}; Ctrl+C stops.", url);
                stop.WaitOne();
            }
            return 0;
        }
    }
}
