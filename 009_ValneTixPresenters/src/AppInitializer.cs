using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ValneTix.Presenters
{
	/// <summary>
	/// Called by the application main startup to
	/// perform the initialization logic for the application.
	/// </summary>
	public class AppInitializer
	{
		#region Statics

		/// <summary>
		/// These flags stay false until Initialize picks a server database; they are never reset
		/// afterwards.
		/// </summary>
		private static bool s_bUseServer = false;
		private static bool s_bCheckInMode = false;
		private static readonly ILog m_log = LogManager.GetLogger(typeof(AppInitializer));

		/// <summary>
		/// Read from preferences; the server clock check clamps it to 1..60 seconds before using
		/// it.
		/// </summary>
		[FTPreferenceAttribute("Startup", "STMDS")]
		private static int ServerMaxTimeDeltaSeconds = 10;

		/// <summary>
		/// Gets whether the application is currently connected to a server database.
		/// </summary>
		public static bool UseServer
		{
			get { return s_bUseServer; }
		}

		/// <summary>
		/// Gets whether the application was launched in Check-In mode.
		/// </summary>
		public static bool CheckInMode
		{
			get { return s_bCheckInMode; }
		}

		#endregion


		#region Initialize

		/// <summary>
		/// Main initialization function for the application.
		/// </summary>
		/// <param name="app">The interface to the main application.</param>
		/// <param name="cmdLineFile">Specified full paths to a database file to open, or null.</param>
		/// <returns>True if initialized successfully, False if want to exit application.</returns>
		public bool Initialize(IMainApp app, string appLicenseVer, string cmdLineFile, out bool bNeedExeUpdate)
		{
			Assembly thisAssm = Assembly.GetExecutingAssembly();
			Version assmVer = thisAssm.GetName().Version;
			String sAppPath = Path.GetDirectoryName(thisAssm.Location);
			// PathManager must be set up first, because AppDataPath feeds the log lines, the write
			// test, licensing, preferences and updates below.
			PathManager.Initialize(sAppPath, assmVer);

			m_log.InfoFormat("ValneTix Runtime Log");
			m_log.InfoFormat("Created: {0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
			m_log.InfoFormat("Startup path: {0}", sAppPath);
			m_log.InfoFormat("AppData path: {0}", PathManager.AppDataPath);
			m_log.InfoFormat("Version: {0}.{1}", assmVer.Major, assmVer.Minor);
			m_log.InfoFormat("Build: {0:D4}", assmVer.Revision);
			m_log.InfoFormat("OS ver: {0}", WinVer.GetWindowsVersion());

			// Check whether we can write to the user data area.  If not, this can indicate
			// that the app was installed to a user folder on a RDP server, or on a PC that
			// a user accessible via terminal services.  We could have the user run the app
			// again with Admin privilege to fix the permissions.
			if (!EnsureAppdataWriteable())
			{
				app.ShowAppDataNotWriteable();
			}

			// Get display scaling factor.
			float fDpi = app.SetDPI();
			m_log.InfoFormat("Screen DPI: {0}", fDpi);

			// Load license information.
			ClientLicenseManager.Initialize(PathManager.AppDataPath, appLicenseVer);
			m_log.InfoFormat("LicenseVersion: {0}", ClientLicenseManager.Instance.AppVersion);
			m_log.InfoFormat("License ID: {0}", ClientLicenseManager.Instance.ID);
			if (!ClientLicenseManager.Instance.IsExpired)
				m_log.InfoFormat("License days remaining: {0}", ClientLicenseManager.Instance.DaysRemaining);
			if (ClientLicenseManager.Instance.GamesVersion)
				m_log.InfoFormat("Games Mode: Enabled");

			// Load preference file.  Will create a new one if doesn't exist.
			bool bLoadPreferences = false;
			string sPrefFile = Path.Combine(PathManager.AppDataPath, "ValneTix4.cfg");
			// Any failure to load the preference file, missing or unreadable, counts as no
			// preferences and triggers the defaults prompt.
			try
			{
				Preferences.Load(sPrefFile);
				bLoadPreferences = true;
			}
			catch
			{
			}

			// Prompt for defaults if no preference file exists.
			if (!bLoadPreferences)
				app.ShowStartupDefaultSelection();

			// Setup language.
			CultureManager.SetCulture(app.Language);

			// Show license dialog.  This may be useful to provide in case the user wants
			// to give the serial number to test a promo/contest.
			app.ShowLicense();

			// Check for application updates.
			bNeedExeUpdate = CheckForUpdates(app, assmVer);

			// Show login dialog - user picks which database to open.
			string sServerPath = string.Empty;
			string sAdminName = string.Empty;
            string sAdminPW = string.Empty;
			// A command-line file skips the login dialog, so sServerPath stays empty and the
			// in-memory database branch runs.
			if (string.IsNullOrEmpty(cmdLineFile) &&
				!app.ShowLoginSplash(!ClientLicenseManager.Instance.IsValidAndUnexpired,
								out sServerPath, out sAdminName, out sAdminPW, NHDatabase.TestConnection))
			{
				// User cancelled login dialog; exit app.
				return false;
			}

			if (!string.IsNullOrEmpty(sServerPath))
			{
				// If a database on a server has been picked, use the NHDatabase from now on.
				s_bUseServer = true;
				// Every server login except the "FTUser" account runs in Check-In mode, which also
				// skips the database defaults update.
				s_bCheckInMode = sAdminName != "FTUser";
				app.ShowSplash();

				// Inject NHDatabase into Repository.
				IoC.Register<NHDatabase, IUnitOfWorkFactory>(true);

				// Connect to database.
				NHDatabase db = IoC.Resolve<IUnitOfWorkFactory>() as NHDatabase;
				db.InitDatabase(sServerPath + "\\VALNETIX", sAdminName, sAdminPW);

				// Make sure database has a license and that it has the right version.
				// This will throw an exception if they don't match up or some conflict.
				db.ValidateDatabaseVersion();

				// Load and test the license string; just to make sure it hasn't been tampered
				// with or anything.
				ServerLicenseManager slm = new ServerLicenseManager(appLicenseVer);
				// Errors are told apart: no license string, a valid but expired license, or any
				// other validation failure.
				if (string.IsNullOrEmpty(db.RawLicense))
					throw new FTException(FTErrorCode.Database_NoServerLicense);
				if (!slm.ValidateRawLicense(db.RawLicense))
				{
					if (slm.IsValid && slm.IsExpired)
						throw new FTException(FTErrorCode.Database_ExpiredServerLicense);
					else
						throw new FTException(FTErrorCode.Database_InvalidServerLicense);
				}
				else
				{
					// Get server's time; make sure it's relatively close to the
					// client's time.
					DateTime? dtSrv = db.GetServerTime();
					// If the server gives no time, the clock check is skipped and startup
					// continues.
					if (dtSrv != null)
					{
						m_log.InfoFormat("Server time: {0}", dtSrv);
						m_log.InfoFormat("Client time: {0}", DateTime.Now);

						TimeSpan span = DateTime.Now - dtSrv.Value;
						// Clamp the preference to 1..60 seconds: 0 becomes 1, 90 becomes 60, and
						// the default 10 stays. With 10, a 12-second skew either way stops
						// startup.
						int maxDelta = ServerMaxTimeDeltaSeconds;
						if (maxDelta < 1)
							maxDelta = 1;
						if (maxDelta > 60)
							maxDelta = 60;
						if (Math.Abs(span.TotalSeconds) > maxDelta)
						{
							// The time differs too much; warn the user.
							app.WarnTimeDifference(maxDelta);
							// Returning false exits the app, the same as cancelling the login
							// dialog.
							return false;
						}
					}
				}
			}
			else
			{
				s_bUseServer = false;
				s_bCheckInMode = false;
				app.ShowSplash();

				// Initialize in-memory database.
				IoC.Register<MemoryDatabase, IUnitOfWorkFactory>(true);
				(IoC.Resolve<IUnitOfWorkFactory>() as MemoryDatabase).InitDatabase(PathManager.AppDataPath);
			}

            // Update database defaults no matter what; this may have changed due to a new release,
            // adding new rules/defaults.
            if (!s_bCheckInMode)
			    DatabaseDefaults.Update();

			// Initialize auth data classes.
			AuthDataFactory.Initialize();

			// Load supporting files.
			LoadRuleFiles();

			// Close splash, cause we're done initializing!
			app.HideSplash();

			return true;
		}

		#endregion


		#region CheckForUpdates

		/// <summary>
		/// Updates install only if the user accepts. NeedExeUpdate is returned either way and
		/// reaches the caller through bNeedExeUpdate.
		/// </summary>
		private static bool CheckForUpdates(IMainApp app, Version appVer)
		{
			AppUpdater updater = new AppUpdater(appVer);

			// Check server for updates.
			updater.CheckForUpdates(PathManager.AppDataPath);

			// Update app if updates found.  Shadow copies will also be grabbed if only they are updated.
			// If application files have been updated, this will return true and we just exit.
			if (updater.NumFilesToUpdate > 0 && app.ShowUpdateNeeded(updater.NumFilesToUpdate))
				app.InstallUpdates(updater);

			return updater.NeedExeUpdate;
		}

		#endregion


		#region Load Rules

		/// <summary>
		/// Make sure all supporting XML files are present and load them.
		/// </summary>
		private static void LoadRuleFiles()
		{
			// Load qualification rules file.
			String sQualRulesPath = PathManager.LocateDataFile("UsfaQualRules.xml");
			// Each rules file is logged and rethrown as an FTException with its own error code,
			// wrapping the original error. A failure stops the remaining files from loading.
			try
			{
				QualificationRules.Initialize(sQualRulesPath);
			}
			catch (Exception ex)
			{
				m_log.Error("Unable to load USFA qualifier rules file: \\n" + ex.Message);
				throw new FTException(FTErrorCode.Error_UsfaQualRules, ex);
			}

			// Load event classification chart file.
			String sEventChartPath = PathManager.LocateDataFile("EventClassificationChart.xml");
			try
			{
				EventClassificationChart.Initialize(sEventChartPath);
			}
			catch (Exception ex)
			{
				m_log.Error("Unable to load event classification chart file: \\n" + ex.Message);
				throw new FTException(FTErrorCode.Error_EventClassChart, ex);
			}

			// Load seeding rules file.
			String sSeedingRulesPath = PathManager.LocateDataFile("SeedingRules.xml");
			try
			{
				SeedingRules.Initialize(sSeedingRulesPath);
			}
			catch (Exception ex)
			{
				m_log.Error("Unable to load seeding rules file: \\n" + ex.Message);
				throw new FTException(FTErrorCode.Error_SeedingRules, ex);
			}

			// Load event templates file.
			String sEventTemplatesPath = PathManager.LocateDataFile("EventTemplates.xml");
			try
			{
				EventTemplates.Initialize(sEventTemplatesPath);
			}
			catch (Exception ex)
			{
				m_log.Error("Unable to load event templates file: \\n" + ex.Message);
				throw new FTException(FTErrorCode.Error_EventTemplates, ex);
			}
		}

		#endregion


		#region EnsureAppdataWriteable

		/// <summary>
		/// Checks whether the main user data directory
		/// is writable by the current user/process.
		/// </summary>
		/// <returns>True if a test file could be written.</returns>
		private static bool EnsureAppdataWriteable()
		{
			// The result reflects only the write test. The permission update below runs after the
			// test, so an elevated run can still return false.
			bool bSuccess = true;

			// Check whether current process is running with admin privilege.
			var identity = WindowsIdentity.GetCurrent();
			var principal = new WindowsPrincipal(identity);
			bool bIsElevated = principal.IsInRole(WindowsBuiltInRole.Administrator);
			m_log.InfoFormat("Is Elevated: {0}", bIsElevated);

			string sFilePath = Path.Combine(PathManager.AppDataPath, "test.txt");
			try
			{
				// Try to write a test file.
				File.WriteAllText(sFilePath, "Write test");
				m_log.Info("AppData write test succeeded.");
			}
			catch (Exception ex)
			{
				bSuccess = false;
				m_log.InfoFormat("AppData write test failed: {0}", ex.Message);
			}

			// Try to delete the test file.
			try
			{
				// Delete is attempted even when the write failed; any error here is ignored.
				File.Delete(sFilePath);
			}
			catch
			{
			}

			// If running elevated, update the folder permissions.
			if (bIsElevated)
			{
				try
				{
					DirectorySecurity sec = Directory.GetAccessControl(PathManager.AppDataPath);
					var worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
					// Grant Everyone (the world SID) read, write and delete on the folder,
					// inherited by subfolders and files. A failure is only logged.
					sec.AddAccessRule(new FileSystemAccessRule(worldSid,
						FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData |
						FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes |
						FileSystemRights.ExecuteFile | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes |
						FileSystemRights.Delete | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize,
						InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
					Directory.SetAccessControl(PathManager.AppDataPath, sec);
					m_log.Info("Updated AppData permissions");
				}
                catch (Exception ex)
				{
					m_log.InfoFormat("Unable to update AppData permissions: {0}", ex.Message);
				}
			}

			return bSuccess;
		}

		#endregion
	}
}
