using ValneTix.Common;
using ValneTix.Presenters;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using JetBrains.Annotations;
using log4net;
using Microsoft.Owin.Hosting;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

[assembly: log4net.Config.XmlConfigurator]

namespace ValneTix.UI
{
    /// <summary>
    /// Launcher for ValneTix.exe application.
    /// </summary>
    [UsedImplicitly]
    public class AppMain
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            // The mutex is partly versioned - this is so that multiple versions of the app can run side by side during development
            var version = new Version(Application.ProductVersion);
            // Global\ prefix makes the name machine-wide, so a second copy in another session is
            // also refused. Only major and minor are used: version 4.2.1 gives
            // "Global\FT42SingleInstanceMutex", so builds differing only in build or revision
            // still block each other.
            string strMutex = string.Format(@"Global\FT{0}{1}SingleInstanceMutex", version.Major, version.Minor);
            bool createdNew;
            // The mutex variable is referenced again in the finally block, so it stays alive for
            // the whole run and keeps the name held until exit.
            var mutex = new Mutex(true, strMutex, out createdNew);
            if (!createdNew)
            {
                // The return path never owned the mutex, so it must not reach the ReleaseMutex
                // call below.
                MessageBox.Show(string.Format(Strings.AppMain_AnotherInstanceRunning, version.Major, version.Minor), Strings.General_ValneTix);
                return;
            }

            try
            {
                var app = new ValneTixApp();
                app.Run(args);
            }
            finally
            {
                // ReleaseMutex has to run on the thread that created the mutex; Run stays on this
                // STA thread, which keeps that true.
                mutex.ReleaseMutex();
            }
        }
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    internal class ValneTixApp : IMainApp
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof (ValneTixApp));

        /// <summary>
        /// Version sent to licence initialisation; it is separate from Application.ProductVersion,
        /// which only names the mutex.
        /// </summary>
        private const string kLicenseAppVersion = "4.0";

        // For simplistic pages like login, the splash screen is the one that's shown
        private Form m_splash;

        /// <summary>
        /// Startup method
        /// </summary>
        public void Run(string[] args)
        {
            ILog log = LogManager.GetLogger(typeof (ValneTixApp));
            log.Info("-------------------------------------------------");
            log.Info("Starting ValneTix");

            // Must come before any window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            // This is the mechanism that lets some exceptions through
            Application.ThreadException += Application_ThreadException;
            // Lets us at least do some cleanup on app shutdown
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Handle beta releases
            if (!CheckBetaVersion())
            {
                return;
            }

            // Empty string rather than null means "nothing to import"; only the first argument is
            // used and any others are ignored.
            string importFile = "";
            if (args.Length > 0)
            {
                importFile = args[0];
            }

            // Set before Initialize so model strings are available during startup.
            StringRepository.SetProvider(new ModelStrings());
            AppInitializer init = new AppInitializer();

            bool emailVerificationRequired;
            bool success;
            try
            {
                // Runs licence, update and login work, calling back into this object for dialogs,
                // so the IMainApp members can be invoked before any main window exists.
                success = init.Initialize(this, kLicenseAppVersion, importFile, out emailVerificationRequired);
            }
            catch (FTException ex)
            {
                s_log.Error("Startup error", ex);
                UIUtil.ShowError(ex, "Startup");
                return;
            }
            catch (Exception ex)
            {
                s_log.Error("Startup error", ex);
                UIUtil.ShowError(ex.Message, "Startup");
                return;
            }

            var requiredDlls = new string[]
                {
                    "ValneTix.Flags.dll"
                };

            foreach (string dll in requiredDlls)
            {
                // Checked after Initialize, so updates installed during startup can supply the
                // file before it is tested.
                if (!File.Exists(Path.Combine(PathManager.ExePath, dll)))
                {
                    // App is not installed correctly
                    UIUtil.ShowError(FTErrorCode.Error_MissingDLL, "Startup");
                    return;
                }
            }

            // On failure the main window is skipped, but preferences are still saved and the
            // monitor is still shut down below.
            if (success)
            {
                MainWindow window = new MainWindow(importFile, emailVerificationRequired);

                // Licence state is read after Initialize and before the window runs, so the web
                // host is only started for a valid, unexpired licence.
                if (ClientLicenseManager.Instance.IsValidAndUnexpired)
                {
                    // Setup the web host service for SWAYR
                    var opt = new StartOptions();
                    // The * host binds every interface on port 50711; on Windows this usually
                    // needs a URL ACL or admin rights, and failing that the start throws.
                    opt.Urls.Add("http://*:50711");

                    IDisposable webApp = null;
                    try
                    {
                        // A start failure is only logged, so the app still runs without the web
                        // service.
                        webApp = WebApp.Start<WSConfig>(opt);

                        // The local monitor connects to this host, so it starts once the host runs.
                        if (!AppInitializer.UseServer)
                            NorroRelProcess.Start();
                    }
                    catch (Exception ex)
                    {
                        s_log.Warn("Failed to start web host", ex);
                    }

                    // using with a null value is allowed and disposes nothing, so this covers the
                    // failed start too; the host stops when the main window closes.
                    using (webApp)
                    {
                        Application.Run(window);
                    }
                }
                else
                {
                    Application.Run(window);
                }
            }

            // Try to save preferences as we leave
            try
            {
                Preferences.Save();
            }
            catch
            { }

            // Shutdown the monitor process
            if (!AppInitializer.UseServer)
            {
                NorroRelProcess.Shutdown();
            }
        }

        private static bool CheckBetaVersion()
        {
            return true;
        }

        #region IMainApp Members

        public float SetDPI()
        {
            // using disposes the form even though it was already closed.
            DpiTestForm form = new DpiTestForm();
            using (form)
            {
                // Causes a lazy load of the font family common in FT code
                form.Show();
                form.Close();
            }

            // Should be available now
            return FontFixer.ScreenDPI;
        }

        public void ShowStartupDefaultSelection()
        {
            StartupDefaultsForm form = new StartupDefaultsForm();
            using (form)
            {
                form.ShowDialog();
            }
        }

        public void ShowLicense()
        {
            bool showTrialVersion = true;

            // No licence found leads to the trial form; a licence found but invalid shows the
            // error and then also falls through to the trial form.
            if (ClientLicenseManager.Instance.LicenseFound)
            {
                if (!ClientLicenseManager.Instance.IsValid)
                {
                    // Somehow it got changed. This is very bad as this means that 
                    // time-protected databases are available for unlimited time,
                    // because they are never marked with a valid license date.
                    UIUtil.ShowError(FTErrorCode.License_InvalidLicense, "License");
                }
                else
                {
                    showTrialVersion = false;
                    if (ClientLicenseManager.Instance.IsExpired)
                    {
                        // -1 tells the reminder the licence has already expired, unlike the 0 to
                        // 30 day count below.
                        using (RenewReminderForm reminder = new RenewReminderForm(-1))
                        {
                            if (reminder.ShowDialog() == DialogResult.OK)
                            {
                                using (EnterLicenseForm enterDlg = new EnterLicenseForm(ClientLicenseManager.Instance.ID, true))
                                {
                                    enterDlg.ShowDialog();
                                }
                            }
                        }
                    }
                    else
                    {
                        // See if we should remind them to renew
                        int numDaysLeft = ClientLicenseManager.Instance.DaysRemaining;
                        // Reminders cover the last 30 days, 0 included; a negative count with
                        // IsExpired false shows nothing.
                        if (numDaysLeft >= 0 && numDaysLeft <= 30)
                        {
                            // Time to ask them to activate a new code
                            using (RenewReminderForm reminder = new RenewReminderForm(numDaysLeft))
                            {
                                if (reminder.ShowDialog() == DialogResult.OK)
                                {
                                    using (EnterLicenseForm enterDlg = new EnterLicenseForm(ClientLicenseManager.Instance.ID, true))
                                    {
                                        enterDlg.ShowDialog();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (showTrialVersion)
            {
                TrialVersionForm trialForm = new TrialVersionForm();
                using (trialForm)
                {
                    trialForm.ShowDialog();
                }
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // This is set in main, and exits the entire app in this case
            FTExceptionHandler.HandleException(e.ExceptionObject as Exception, false, "DomainGeneral");
            // Exit only closes message loops; a non-UI thread exception will still end the process
            // once this handler returns.
            Application.Exit();
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // This handler is only reached for exceptions on the UI thread, so a rethrow here goes
            // up out of Application.Run.
            if (e.Exception is FTDatabaseException)
            {
                // Rethrow exceptions in this category. Say, for instance, you're getting a lock violation. This is not an error per say
                // as we have a failover for that situation in the code that needs to work. If you are unsure of this, look
                // at StandardDataDAL.SaveChanges, and the throw/rethrow exception being sent from SQLite.
                throw e.Exception;
            }

            FTExceptionHandler.HandleException(e.Exception, false, "AppGeneral");
            // Exit the app. Under Mono an Exit made inside a dialog's modal loop leaves the main
            // loop running, so the open dialogs are closed one at a time first, and the Exit is
            // posted on twice through the main window so that it runs once their loops have ended.
            var exitTimer = new System.Windows.Forms.Timer { Interval = 10 };
            exitTimer.Tick += (s, a) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dlg != null)
                {
                    dlg.Close();
                    return;
                }
                exitTimer.Stop();
                Form main = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (main == null)
                    Application.Exit();
                else
                    main.BeginInvoke(new Action(() => main.BeginInvoke(new Action(Application.Exit))));
            };
            exitTimer.Start();
        }

        public bool ShowLoginSplash(bool bCheckInOnly, out string serverName, out string userName, out string password, TestConnectionFunc func)
        {
            LoginForm form = new LoginForm(bCheckInOnly, func);
            using (form)
            {
                // Cancel gives empty strings rather than nulls, so callers can use the out values
                // without null checks. Other results count as success.
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    serverName = "";
                    userName = "";
                    password = "";
                    return false;
                }

                serverName = form.ServerName;
                userName = form.UserName;
                password = form.Password;
            }

            return true;
        }

        public void ShowSplash()
        {
            m_splash = new SplashScreen();
            m_splash.Show();
            // Forces an immediate paint, because the message loop may not be running yet while
            // startup work goes on.
            m_splash.Refresh();
        }

        public void HideSplash()
        {
            // Resets any wait cursor set during startup, even when no splash is open.
            Cursor.Current = Cursors.Default;
            if (m_splash != null)
            {
                m_splash.Close();
                // Clearing the field makes a second call a no-op.
                m_splash.Dispose();
                m_splash = null;
            }
        }

        public bool ShowUpdateNeeded(int numFilesToUpdate)
        {
            string msg;

            // Singular message for exactly one file; zero and other counts use the plural format.
            if (numFilesToUpdate == 1)
            {
                msg = Strings.ValneTixApp_OneUpdate;
            }
            else
            {
                msg = string.Format(Strings.ValneTixApp_MultiUpdates, numFilesToUpdate);
            }

            return UIUtil.ShowYesNoPrompt(msg, Strings.ValneTixApp_UpdateValneTix, false);
        }

        public void InstallUpdates(AppUpdater updater)
        {
            AppUpdateProgressDialog dlg = new AppUpdateProgressDialog(updater);
            using (dlg)
            {
                dlg.ShowDialog();

                // A non-null value means the update thread failed; the dialog is closed by then,
                // so success or failure is reported afterwards.
                if (dlg.ThreadException != null)
                {
                    UIUtil.ShowWarning(Strings.ValneTixApp_UpdateFailed);
                }
                else
                {
                    MessageBox.Show(Strings.ValneTixApp_UpdateSuccess, Strings.ValneTixApp_UpdateSuccessTitle);
                }
            }
        }

        public void ShowAppDataNotWriteable()
        {
            UIUtil.ShowWarning(Strings.ValneTixApp_FixFolderPermissions);
        }

        public void WarnTimeDifference(int maxSeconds)
        {
            UIUtil.ShowWarning(
                string.Format(Strings.ValneTixApp_ServerTimeDiff1, maxSeconds) + Environment.NewLine + Environment.NewLine +
                Strings.ValneTixApp_ServerTimeDiff2 + Environment.NewLine + Environment.NewLine +
                Strings.ValneTixApp_ServerTimeDiff3 + Environment.NewLine + Environment.NewLine +
                Strings.ValneTixApp_ServerTimeDiff4
                );
        }

        public string Language
        {
            get { return UIPreferences.Language; }
        }

        #endregion IMainApp Members
    }
}
