using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using ValneTix.Common;
using log4net;
using BeldaZo;

[assembly: log4net.Config.XmlConfigurator]

namespace NorroRel
{
	static class Program
	{
		#region Init

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			bool bConnectLocal = false;
			foreach (string sArg in args)
			{
				// Only "-local" (any case) is recognised. It skips the dialog and connects to
				// localhost.
				if (String.Compare(sArg, "-local", StringComparison.CurrentCultureIgnoreCase) == 0)
					bConnectLocal = true;
			}

			Mutex mutex = null;
			if (bConnectLocal)
			{
				// This will only succeed once - there is no way to run multiple local instances.
				// Do this test before showing the dialog box.
				bool bCreated;
				// The Global prefix makes the name machine-wide, so a second session is refused
				// too. The mutex is created already owned and is released in the finally block.
				mutex = new Mutex(true, @"Global\" + "NorroRelSingleInstanceMutex", out bCreated);
				if (!bCreated)
				{
					MessageBox.Show(Properties.Resources.Program_Another_instance_of_ValneTix_Remote_Monitor_is_already_running_, Properties.Resources.Program_ValneTix_Remote_Monitor);
					return;
				}
			}

			try
			{
				// This must come before SetCulture and the dialog, because it loads the
				// preferences that set Language and the dialog's saved choices.
				InitializeApp();

				if (String.IsNullOrEmpty(Language))
					Language = "en-US";
				CultureManager.SetCulture(Language);

                // Create shadow forms - Default to the second screen
                Screen screen = Screen.PrimaryScreen;
				// The default is the second screen when there is one. Local mode keeps this
				// default and always runs full screen.
				if (Screen.AllScreens.Length > 1)
					screen = Screen.AllScreens[1];

				// If the server wasn't explicit, ask the user
				string sServerName = null;
				bool bRunWindowed = false;
				if (!bConnectLocal)
				{
                    using (var f = new SelectServerForm())
                    {
                        // Cancel exits without connecting. The finally block still releases the
                        // mutex when one is held.
                        if (f.ShowDialog() == DialogResult.Cancel)
                            return;
                        sServerName = f.ServerName;
                        screen = f.SelectedScreen;
                        bRunWindowed = f.RunWindowed;
                    }
                }

                ServiceClient.Initialize(sServerName);
				Application.Run(new MainForm(screen, bRunWindowed));
			}
			finally
			{
                if (mutex != null)
                    mutex.ReleaseMutex();
            }
		}

        private static void InitializeApp()
        {
            // Initialize logging
            Assembly assy = Assembly.GetExecutingAssembly();
            Version version = assy.GetName().Version;

            // Get our executable installed path
            string exePath = Path.GetDirectoryName(assy.Location);

            // Make sure our AppData folder exists, if not, create it
            // Our version should always be two-part - just use the first two
            string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ValneTix v" + version.Major + "." + version.Minor + " Remote Monitor");
            try
            {
                if (!Directory.Exists(appDataPath))
                    Directory.CreateDirectory(appDataPath);
            }
            catch (Exception e)
            {
                m_log.WarnFormat("Error accessing AppData folder: {0}\n{1}", appDataPath, e.Message);
                // If the shared folder can't be created, preferences and flags go beside the
                // executable instead.
                appDataPath = exePath;
            }
            PathManager.AppDataPath = appDataPath;

            m_log.InfoFormat("-------------------------------------------------");
            m_log.InfoFormat("ValneTix Remote Monitor Runtime Log");
            m_log.InfoFormat("Created: {0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
            m_log.InfoFormat("Startup path: {0}", exePath);
            m_log.InfoFormat("AppData path: {0}", appDataPath);
            m_log.InfoFormat("Version {0}.{1}", version.Major, version.Minor);
            // D4 pads the revision. For example, 57 is logged as 0057.
            m_log.InfoFormat("Build: {0:D4}", version.Revision);
            m_log.InfoFormat("OS ver: {0}", WinVer.GetWindowsVersion());

            // Create and show a window that uses every font that we use and destroy it.
            // This will cause the font cache to be created before we do any real work,
            // making the startup much faster.
            // Also, this let's us determine the real DPI setting of the screen.
            using (DpiTestForm f = new DpiTestForm())
            {
                f.Show();
                f.Close();
            }
            m_log.InfoFormat("Screen DPI: {0}", FontFixer.ScreenDPI);

            if (appDataPath != null)
            {
                String sPrefsPath = Path.Combine(appDataPath, "NorroRel.cfg");
                try
                {
                    Preferences.Load(sPrefsPath);
                }
                catch (Exception e)
                {
                    // A failed load is only logged, and the preference fields keep their
                    // initialisers.
                    m_log.Error("Load preferences failed", e);
                }
            }

            // Create new resource paths in the new installation folder
            string localPath = Path.Combine(appDataPath, "Flags");
            try
            {
                if (!Directory.Exists(localPath))
                    Directory.CreateDirectory(localPath);
                BeldaZo.Flags.SaveAllSmallFlags(localPath);
                // localPath is reassigned here, so the warning below names whichever folder was
                // being handled when the failure happened.
                localPath = Path.Combine(appDataPath, "Flags", "Large");
                if (!Directory.Exists(localPath))
                    Directory.CreateDirectory(localPath);
                BeldaZo.Flags.SaveAllLargeFlags(localPath);
            }
            catch (Exception e)
            {
                // Flag images are optional at startup. Failure is logged and the app continues.
                m_log.WarnFormat("Error creating AppData\\Flags folder: {0}\n{1}", localPath, e.Message);
            }
        }

        #endregion

        #region Member vars and properties

        private static ILog m_log = LogManager.GetLogger(typeof(Program));

		[FTPreference("General", "Language")]
		public static String Language = "en-US";

		#endregion
	}
}
