/*
 * Main window of the tournament program. It implements IMainView and the responder interfaces so
 * that MainWindowPresenter can drive it. Menu, toolbar and label clicks become presenter commands
 * through a CommandMap keyed by tag strings. The presenter then calls back into the methods here
 * to ask for files, confirmations and event choices, to open dialogs and reports, and to redraw
 * the tournament header, the day filter, the event list and the selected event tab. The
 * presenter's load and save events update the remembered last file and the autosave clock. Four
 * timers drive the periodic work (autosave, live result publishing, status bar text, and a
 * keep-alive used in games mode), and the five top menus recompute their enabled and visible items
 * each time they drop down.
 */
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Web.Http;
using System.Windows.Forms;
using log4net;
using Microsoft.Owin.Hosting;
using Owin;

using ValneTix;
using ValneTix.Common;
using ValneTix.Presenters;
using ZXing;
using ValneTix.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using ValneTix.UI.LiveResults;

namespace ValneTix.UI.Forms {
	internal partial class MainWindow : Form, IMainView, IExportFIEResultsResponder, IUsfaXmlImportResponder, IResetDatabaseResponder, IImportFREDTournResponder, ILocalizable {
		/// <summary>
		/// Shared logger for load, save, database and browser failures; each handler below logs the
		/// exception before it shows its own error box.
		/// </summary>
		private static readonly ILog m_log = LogManager.GetLogger(typeof(MainWindow));

		/// <summary>
		/// Opened through OpenWebsite by the matching Help command; a failure to start the browser
		/// is logged and shown, never thrown to the caller.
		/// </summary>
		private const string kFTWebsite = "http://www.valnetix.example";
		private const string kFTLWebsite = "https://www.results-live.example";
		/// <summary>
		/// mnuToolsReqFTLKey_Click appends the license ID from ClientLicenseManager to this prefix,
		/// so the request names this installation.
		/// </summary>
		private const string kFTLKeyUrl = "https://www.results-live.example/access/key?id=";
		private const string kFredWebsite = "http://www.askfred.net";

		/// <summary>
		/// Kept for the window's whole life. MainWindow_Load checks it before the last-tournament
		/// preference, and GetCommandLineFilename hands it to the presenter, so a file named on the
		/// command line wins over reopening the last one.
		/// </summary>
		private readonly string m_importFile;
		/// <summary>
		/// Read only in MainWindow_Load, where it adds a line to the log; the window shows nothing
		/// else for it.
		/// </summary>
		private readonly bool m_bNeedExeUpdate;
		/// <summary>
		/// Built in the constructor with this window as its view. Most commands run through it, and
		/// it calls back into the IMainView and responder methods further down.
		/// </summary>
		private readonly MainWindowPresenter m_pres;
		/// <summary>
		/// Maps tag strings to handlers. It is constructed with null and filled by InitCommandMap.
		/// Control clicks through ProcessControlEvent and direct InvokeCommand calls both look
		/// handlers up here.
		/// </summary>
		private readonly CommandMap m_commandMap;
		/// <summary>
		/// Caption taken right after InitializeComponent, before any tournament name or trial note
		/// is added. Both UpdateView methods rebuild the title from it, so repeated redraws do not
		/// keep appending text.
		/// </summary>
		private readonly string m_baseTitle;
		/// <summary>
		/// One wait dialog shared by the saving and membership-check progress displays. It is
		/// created lazily and set back to null once closed and disposed, so the next Show call
		/// builds a fresh one.
		/// </summary>
		private WaitDialog m_waitDlg;
		/// <summary>
		/// Start of the current autosave period. It is reset on every load and every save,
		/// including autosaves, so autosaveTimer_Tick measures the time since the tournament was
		/// last written or opened.
		/// </summary>
		private DateTime m_lastSave = DateTime.Now;
		/// <summary>
		/// Copied from the loaded tournament in UpdateViewWithTournament and cleared in
		/// UpdateViewNoTournament. It decides whether kaTimer runs and whether the ODF status label
		/// is shown.
		/// </summary>
		private bool m_bGamesMode;

		/// <summary>
		/// Set by the dual-screen command; the check-in screens show the confirmation on the
		/// second screen when it is on.
		/// </summary>
		public static bool DualScreenCheckIn { get; private set; }

		/// <summary>
		/// importFile is a tournament file named on the command line, or empty; bNeedExeUpdate
		/// says the update check found a newer program.
		/// </summary>
		public MainWindow(string importFile, bool bNeedExeUpdate)
		{
			m_importFile = importFile;
			m_bNeedExeUpdate = bNeedExeUpdate;

			InitializeComponent();
			FontFixer.FixFonts(this);
			m_baseTitle = Text;

			// The four events are subscribed straight after the presenter is built and before
			// MainWindow_Load can trigger a load. The very first load therefore already updates
			// the remembered file and the autosave clock.
			m_pres = new MainWindowPresenter(this, FTVersion);
			m_pres.OnTournamentFileLoaded += OnTournamentFileLoaded;
			m_pres.OnTournamentFileLoadFailed += OnTournamentFileLoadFailed;
			m_pres.OnTournamentFileSaved += OnTournamentFileSaved;
			m_pres.OnTournamentFileSaveFailed += OnTournamentFileSaveFailed;

			// The feed and remote monitor commands have no item in the designer.
			mnuTools.DropDownItems.Insert(mnuTools.DropDownItems.IndexOf(mnuToolsSep),
				new ToolStripMenuItem("Scoreboard feeds...", null, OnControlCommand) { Tag = "ManageFeeds" });
			// Both items go in just before mnuToolsSep, the feeds item first. Their Tag strings
			// are the keys InitCommandMap registers. Because they have no field,
			// mnuTools_DropDownOpening finds them by Tag.
			mnuTools.DropDownItems.Insert(mnuTools.DropDownItems.IndexOf(mnuToolsSep),
				new ToolStripMenuItem("Remote monitors...", null, OnControlCommand) { Tag = "RemoteMonitors" });

			// InitCommandMap reads m_pres, so it has to run after the presenter is assigned above.
			m_commandMap = new CommandMap(null);
			InitCommandMap();

			// The title box carries the EditTourn tag, but the designer wires no click to it.
			foreach (Control c in new Control[] { titleBox, lblLocation, lblAuth, lblTournName, lblDates, lblVenue })
				c.Click += OnControlCommand;
		}

		/// <summary>
		/// Binds each tag to a parameterless bool method. Most go straight to the presenter, while
		/// DualScreen and RemoteMonitors are handled in this window. UpdateView and HideCompleted
		/// share UpdateMainViewCommand, so ticking the hide box only redraws the list, and
		/// UpdateViewWithTournament applies the filter.
		/// </summary>
		private void InitCommandMap()
		{
			MainWindowPresenter p = m_pres;
			m_commandMap.Register("NewTourn", p.NewTournamentCommand);
			m_commandMap.Register("NewFredTourn", p.NewFredTournamentCommand);
			m_commandMap.Register("NewUsfaTourn", p.NewUsfaTournamentCommand);
			m_commandMap.Register("NewFIETourn", p.NewFIETournamentCommand);
			m_commandMap.Register("LoadTourn", p.LoadTournamentCommand);
			m_commandMap.Register("CloseTourn", p.CloseTournamentCommand);
			m_commandMap.Register("SaveTourn", p.SaveTournamentCommand);
			m_commandMap.Register("SaveTournAs", p.SaveTournamentAsCommand);
			m_commandMap.Register("ExportToFred", p.ExportToFREDCommand);
			m_commandMap.Register("ExportToUsfa", p.ExportUsfaResultsCommand);
			m_commandMap.Register("ExportToFIE", p.ExportToFIECommand);
			m_commandMap.Register("CloseApp", p.ExitAppCommand);
			m_commandMap.Register("FinishTourn", p.FinishTournamentCommand);
			m_commandMap.Register("FencerDB", p.ViewFencerDatabaseCommand);
			m_commandMap.Register("ClubDB", p.ViewClubDatabaseCommand);
			m_commandMap.Register("RefereeDB", p.ViewRefereeDatabaseCommand);
			m_commandMap.Register("DualScreen", ToggleDualScreen);
			m_commandMap.Register("ManageFeeds", p.ManageFeedsCommand);
			m_commandMap.Register("RemoteMonitors", ShowRemoteMonitors);
			m_commandMap.Register("LiveResults", p.ConfigLiveResultsCommand);
			m_commandMap.Register("ODFSettings", p.ConfigureODFSettingsCommand);
			m_commandMap.Register("EventSched", p.EventScheduleReportCommand);
			m_commandMap.Register("CompReport", p.TournamentCompetitorReportCommand);
			m_commandMap.Register("ScratchedFencerList", p.ScratchedFencerReportCommand);
			m_commandMap.Register("WDXReport", p.WDXCompetitorReportCommand);
			m_commandMap.Register("CheckInLog", p.CheckInLogCommand);
			m_commandMap.Register("CrossoverReport", p.CrossoverReportCommand);
			m_commandMap.Register("EntryChecklist", p.EntryChecklistCommand);
			m_commandMap.Register("ResultsReport", p.TournamentResultsReportCommand);
			m_commandMap.Register("MedalistReport", p.MedalistReportCommand);
			m_commandMap.Register("MedalsBy", p.MedalsByCommand);
			m_commandMap.Register("CountryRank", p.CountryRankCommand);
			m_commandMap.Register("Statistics", p.StatisticsCommand);
			m_commandMap.Register("NationsGrandPrix", p.NationsGrandPrixReportCommand);
			m_commandMap.Register("FinReport", p.FinancialReportCommand);
			m_commandMap.Register("RefUsageReport", p.SaveAllRefereeReportsCommand);
			m_commandMap.Register("RefHoursReport", p.CreateRefereeHoursReportCommand);
			m_commandMap.Register("TrainersReport", p.CreateTrainersReportCommand);
			m_commandMap.Register("DTChangeReports", p.DTChangeReportsCommand);
			m_commandMap.Register("OfficialComms", p.OfficialCommunicationsCommand);
			m_commandMap.Register("BDVerifiedReport", p.UnverifiedBirthdatesReportCommand);
			m_commandMap.Register("FencerChangeReport", p.FencerChangeReportCommand);
			m_commandMap.Register("DailyResultsReport", p.DailyResultsReportCommand);
			m_commandMap.Register("RatingsReport", p.ClassificationChangeReportCommand);
			m_commandMap.Register("QualReport", p.CreateTournQualReportCommand);
			m_commandMap.Register("LPJSReport", p.CreateLPJSReportCommand);
			m_commandMap.Register("ParaEntriesByNation", p.ParaEntriesByNationCommand);
			m_commandMap.Register("BulkRYC", p.BulkRYCCommand);
			m_commandMap.Register("BulkSYC", p.BulkSYCCommand);
			m_commandMap.Register("BulkRJCC", p.BulkRJCCCommand);
			m_commandMap.Register("BulkROC", p.BulkROCCommand);
			m_commandMap.Register("BulkIRC", p.BulkIRCCommand);
			m_commandMap.Register("SetupJOs", p.SetupJOQualsCommand);
			m_commandMap.Register("SetupY14", p.SetupY14QualsCommand);
			m_commandMap.Register("SetupCombD2D3", p.SetupCombinedD2D3QualsCommand);
			m_commandMap.Register("SetupSepD2D3", p.SetupSeparateD2D3QualsCommand);
			m_commandMap.Register("CheckAllMems", p.CheckAllMembershipsCommand);
			m_commandMap.Register("BlankForms", p.PrintBlankFormsCommand);
			m_commandMap.Register("EventSigns", p.PrintEventSignsCommand);
			m_commandMap.Register("SendODF", p.SendODFMessagesCommand);
			m_commandMap.Register("ResetDB", p.ResetDatabaseCommand);
			m_commandMap.Register("MoveDB", p.MoveDatabaseCommand);
			m_commandMap.Register("Prefs", p.EditPreferencesCommand);
			m_commandMap.Register("UsersGuide", p.UserGuideCommand);
			m_commandMap.Register("ClassChart", p.UsfaClassChartCommand);
			m_commandMap.Register("AgeChart", p.AgeChartCommand);
			m_commandMap.Register("FTWebsite", p.FTWebsiteCommand);
			m_commandMap.Register("FTLWebsite", p.FTLWebsiteCommand);
			m_commandMap.Register("FredWebsite", p.FredWebsiteCommand);
			m_commandMap.Register("LicenseInfo", p.LicenseInfoCommand);
			m_commandMap.Register("RegKey", p.EnterRegKeyCommand);
			m_commandMap.Register("About", p.AboutCommand);
			m_commandMap.Register("EnterBoutID", p.QuickIDCommand);
			m_commandMap.Register("UpdateView", p.UpdateMainViewCommand);
			m_commandMap.Register("EditTourn", p.EditTournamentDetailsCommand);
			m_commandMap.Register("ShowEvent", p.ShowEventCommand);
			m_commandMap.Register("HideCompleted", p.UpdateMainViewCommand);
			m_commandMap.Register("ReimportComps", p.ReImportCompsCommand);
			m_commandMap.Register("ImportNotes", p.ImportNotesCommand);
			m_commandMap.Register("ImportEvents", p.ImportEventsCommand);
			m_commandMap.Register("CombineEvents", p.CombineEventsCommand);
			m_commandMap.Register("ImportRanks", p.ViewPointRanksCommand);
			m_commandMap.Register("TournRefs", p.TournamentRefereesCommand);
			m_commandMap.Register("CancelEvent", p.CancelEventCommand);
			m_commandMap.Register("OrgEvents", p.OrganizeEventsCommand);
			m_commandMap.Register("NewEvent", p.NewEventCommand);
		}

		/// <summary>
		/// The sender itself goes to the command map, so the handler that runs depends on what
		/// ProcessControlEvent reads from that control. The title labels hooked in the constructor
		/// also land here.
		/// </summary>
		private void OnControlCommand(object sender, EventArgs e)
		{
			m_commandMap.ProcessControlEvent(sender);
		}

		/// <summary>
		/// Releases the designer's component container (timers, notify icon and the like) before
		/// the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each caller gets a fresh unit of work from the IoC container and wraps it in using. No
		/// database session outlives the dialog or tab refresh that opened it.
		/// </summary>
		private static IUnitOfWork CreateUnitOfWork()
		{
			return IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();
		}

		#region Form and control events

		/// <summary>
		/// Runs once when the form first loads: it tries the initial tournament and then starts the
		/// background timers.
		/// </summary>
		private void MainWindow_Load(object sender, EventArgs e)
		{
			if (m_bNeedExeUpdate)
				m_log.Info("A newer program version is available on the update server.");

			// A command-line file takes precedence, and the reopen-last preference is tried only
			// when none was given. If neither loads anything, UpdateMainViewCommand draws the
			// no-tournament view.
			bool bLoaded = false;
			if (!string.IsNullOrEmpty(m_importFile))
				bLoaded = m_pres.LoadCommandLineTournamentCommand();
			else if (UIPreferences.LoadLastTournamentAtStart)
				bLoaded = m_pres.LoadLastTournamentCommand();
			if (!bLoaded)
				m_pres.UpdateMainViewCommand();

			// Timers start only after the first load attempt has returned. kaTimer follows
			// m_bGamesMode, which UpdateViewWithTournament has already set if a tournament was
			// loaded.
			autosaveTimer.Enabled = true;
			liveResultsTimer.Enabled = true;
			kaTimer.Enabled = m_bGamesMode;
		}

		/// <summary>
		/// While live results are published, the user must confirm quitting first; the prompt's
		/// default answer is No.
		/// </summary>
		private void MainWindow_Closing(object sender, CancelEventArgs e)
		{
			if (m_pres.AreLiveResultsEnabled &&
				!UIUtil.ShowYesNoPrompt(Strings.MainWindow_Live_results_are_being_published___Are_you_sure_you_want_to_quit_, Strings.MainWindow_Exit_ValneTix, false))
			{
				e.Cancel = true;
				return;
			}

			// CloseTournamentCommand returning false keeps the window open. Choosing Cancel in
			// ConfirmCloseTournamentFile is one way it does so.
			if (!m_pres.CloseTournamentCommand())
				e.Cancel = true;
		}

		/// <summary>
		/// Other stations change the shared database while this window is in the background.
		/// </summary>
		private void MainWindow_Activated(object sender, EventArgs e)
		{
			// Only in server mode with a tournament loaded is the view re-read on activation; a
			// local file cannot change behind the window's back.
			if (AppInitializer.UseServer && m_pres.IsTournamentLoaded)
				m_pres.UpdateMainViewCommand();
		}

		/// <summary>
		/// Nothing is held while the window is in the background.
		/// </summary>
		private void MainWindow_Deactivate(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Saves the open tournament file every AutosaveMinutes; a tournament never saved to a
		/// file is left to the user, so autosave asks no questions.
		/// </summary>
		private void autosaveTimer_Tick(object sender, EventArgs e)
		{
			// Autosave is off when AutosaveMinutes is zero or negative, in server mode (where the
			// Save commands are disabled too), and when nothing is loaded.
			if (UIPreferences.AutosaveMinutes <= 0 || AppInitializer.UseServer || !m_pres.IsTournamentLoaded)
				return;
			string file = m_pres.TournamentFile;
			// A tournament with no file yet, or whose file name ends in "ftx", is not autosaved
			// here.
			if (string.IsNullOrEmpty(file) || file.EndsWith("ftx", StringComparison.Ordinal))
				return;
			// Example: with AutosaveMinutes = 10 and the last save 7 minutes ago, the tick
			// returns; at 11 minutes it saves. The timer's own interval only sets how often this
			// check runs.
			if (DateTime.Now - m_lastSave < TimeSpan.FromMinutes(UIPreferences.AutosaveMinutes))
				return;

			// m_lastSave is reset whatever SaveTournamentCommand returns, so a save that failed is
			// tried again one full period later rather than on every tick.
			m_pres.SaveTournamentCommand();
			m_lastSave = DateTime.Now;
		}

		/// <summary>
		/// Publishes live results on a period set by the user. The interval is recomputed on each
		/// tick, so a new setting applies from the next tick on.
		/// </summary>
		private void liveResultsTimer_Tick(object sender, EventArgs e)
		{
			// The live results dialog sets the period in minutes.
			liveResultsTimer.Interval = Math.Max(1, LiveResultManager.LiveResultsUpdateMinutes) * 60000;
			// When UpdateLiveResultManager returns false, no serializer runs and
			// UpdateWasHeldFlags is not called either.
			if (!m_pres.UpdateLiveResultManager())
				return;

			// The running assembly's version goes into each published data set.
			Version ver = typeof(MainWindow).Assembly.GetName().Version;
			// The FTP and file-system outputs share one serializer and are marked done together,
			// while the hosted target uses its own. Both can run on one tick, and the held flags
			// are updated only after every enabled target has been written.
			if (LiveResultManager.UseFtp || LiveResultManager.UseFileSystem)
			{
				m_pres.PublishLiveResults(ver, new LiveResultDataSerializer());
				m_pres.MarkHtmlLiveResultsPublishDone();
			}
			if (LiveResultManager.UseFTLive)
				m_pres.PublishLiveResults(ver, new HostedLiveResultsDataSerializer());
			m_pres.UpdateWasHeldFlags();
		}

		private void kaTimer_Tick(object sender, EventArgs e)
		{
			// Runs only while kaTimer is enabled, which tracks m_bGamesMode.
			m_pres.SendODFKeepAlive();
		}

		private void statusTimer_Tick(object sender, EventArgs e)
		{
			// The label is shown only while live results are enabled. Its text is the state, plus
			// the last publish error when one is recorded.
			statPublish.Visible = m_pres.AreLiveResultsEnabled;
			if (statPublish.Visible)
			{
				string err = m_pres.LiveResultsLastError;
				statPublish.Text = Strings.MainWindow_LiveResults + ": " + m_pres.LiveResultsState +
					(string.IsNullOrEmpty(err) ? "" : " - " + Strings.MainWindow_PublishError + " " + err);
			}
			// The ODF label follows games mode on each tick, so it appears or disappears within
			// one status period of a tournament change.
			statPublishODF.Visible = m_bGamesMode;
		}

		private void statPublish_DoubleClick(object sender, EventArgs e)
		{
			// Going through the map runs the same presenter command as the View menu entry.
			m_commandMap.InvokeCommand("LiveResults");
		}

		private void statPublishODF_DoubleClick(object sender, EventArgs e)
		{
			m_commandMap.InvokeCommand("ODFSettings");
		}

		private void notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			// Show comes first so a hidden window becomes visible, a minimized one is then
			// restored, and Activate brings it to the front.
			Show();
			if (WindowState == FormWindowState.Minimized)
				WindowState = FormWindowState.Normal;
			Activate();
		}

		private void mnuFile_DropDownOpening(object sender, EventArgs e)
		{
			// Rebuilt on each opening from the current mode, so nothing has to update these items
			// when a tournament loads or closes.
			bool bLoaded = m_pres.IsTournamentLoaded;
			// Check-in mode stands for the reduced station; it blocks creating tournaments and
			// every export.
			bool bFull = !AppInitializer.CheckInMode;
			mnuFileNew.Enabled = bFull;
			// Creating from the two import sources is blocked in server mode, while the plain and
			// FIE new commands stay available there.
			mnuFileNewFred.Enabled = bFull && !AppInitializer.UseServer;
			mnuFileNewUsfa.Enabled = bFull && !AppInitializer.UseServer;
			mnuFileNewFIE.Enabled = bFull;
			mnuFileClose.Enabled = bLoaded;
			// Save and Save As work on a local file, so server mode disables them, as it disables
			// the toolbar Save button in UpdateViewWithTournament.
			mnuFileSave.Enabled = bLoaded && !AppInitializer.UseServer;
			mnuFileSaveAs.Enabled = bLoaded && !AppInitializer.UseServer;
			mnuFileExportFred.Enabled = bLoaded && bFull;
			// Visible and Enabled are set separately: an export hidden for this tournament still
			// gets its enabled state, and shows it once it becomes visible.
			mnuFileExportFred.Visible = m_pres.ShowFred;
			mnuFileExportUsfa.Enabled = bLoaded && bFull;
			mnuFileExportFIE.Enabled = bLoaded && bFull;
			// This also undoes SetUIForFIETournament's forced Visible = true whenever the current
			// tournament does not use FIE rules.
			mnuFileExportFIE.Visible = m_pres.TournUsesFIERules;
		}

		private void mnuView_DropDownOpening(object sender, EventArgs e)
		{
			bool bLoaded = m_pres.IsTournamentLoaded;
			// End-of-tournament tasks need a loaded tournament and a full station, not check-in
			// mode.
			mnuViewEndTournTasks.Enabled = bLoaded && !AppInitializer.CheckInMode;
			// Re-read here because ToggleDualScreen may have been run from the toolbar since the
			// menu last opened.
			mnuViewDualScreen.Checked = DualScreenCheckIn;
			// Live results need a tournament and a license that is valid and unexpired.
			mnuViewLiveResults.Enabled = bLoaded && ClientLicenseManager.Instance.IsValidAndUnexpired;
			// ODF settings exist only in games mode.
			mnuViewODFSettings.Visible = m_pres.IsGamesMode;
		}

		private void mnuReports_DropDownOpening(object sender, EventArgs e)
		{
			bool bLoaded = m_pres.IsTournamentLoaded;
			// Every report first takes its enabled state from whether a tournament is loaded; the
			// lines below then set only visibility.
			foreach (ToolStripItem item in mnuReports.DropDownItems)
				item.Enabled = bLoaded;
			// Ordinal match against one exact abbreviation; a null or differently cased
			// abbreviation hides the items that depend on it.
			bool bUsfa = m_pres.TournAuthAbbr == "USFA";
			mnuReportsUsfaSep.Visible = bUsfa;
			mnuReportsRatings.Visible = bUsfa;
			// The qualifier report also needs at least one qualifier event in the tournament.
			mnuReportsQual.Visible = bUsfa && m_pres.AnyQualifierEvents;
			mnuReportsLPJS.Visible = m_pres.IsLPJSAuth;
			mnuReportsFieChanges.Visible = m_pres.TournUsesFIERules;
			mnuReportsComms.Visible = m_pres.IsGamesMode;
			mnuReportsParaEntries.Visible = m_pres.TournUsesFIERules;
		}

		private void mnuTools_DropDownOpening(object sender, EventArgs e)
		{
			bool bLoaded = m_pres.IsTournamentLoaded;
			bool bFull = !AppInitializer.CheckInMode;
			mnuToolsBulk.Enabled = bLoaded && bFull;
			// The bulk submenu shows only for the same authority abbreviation used in the Reports
			// menu, and is enabled only for a full station with a tournament loaded.
			mnuToolsBulk.Visible = m_pres.TournAuthAbbr == "USFA";
			mnuToolsPrintSigns.Enabled = bLoaded;
			mnuToolsReqFTLKey.Enabled = ClientLicenseManager.Instance.IsValidAndUnexpired;
			mnuToolsSendODF.Visible = m_pres.IsGamesMode;
			// Resetting or moving the database is for the local database only, so both are
			// disabled in server mode.
			mnuToolsResetDatabase.Enabled = !AppInitializer.UseServer;
			mnuToolsMoveDatabase.Enabled = !AppInitializer.UseServer;
			// The two items inserted in the constructor have no field, so they are found by Tag
			// and need a loaded tournament.
			foreach (ToolStripItem item in mnuTools.DropDownItems)
				if ("ManageFeeds".Equals(item.Tag) || "RemoteMonitors".Equals(item.Tag))
					item.Enabled = bLoaded;
		}

		private void mnuHelp_DropDownOpening(object sender, EventArgs e)
		{
			// A registration key cannot be entered in server mode.
			mnuHelpEnterKey.Enabled = !AppInitializer.UseServer;
		}

		private void mnuToolsReqFTLKey_Click(object sender, EventArgs e)
		{
			try
			{
				// Starts the system handler for the built address; any exception is logged and
				// shown instead of propagating.
				Process.Start(kFTLKeyUrl + ClientLicenseManager.Instance.ID);
			}
			catch (Exception ex)
			{
				m_log.Warn("Unable to open the live results site", ex);
				UIUtil.ShowError(Strings.MainWindow_UnableToAccessFTLiveWebsite, "Website");
			}
		}

		private void mnuHelpLogFolder_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the application data folder with the system's folder handler. On failure
				// the error box shows the path and the exception message.
				Process.Start(PathManager.AppDataPath);
			}
			catch (Exception ex)
			{
				m_log.Warn("Unable to open the log folder", ex);
				UIUtil.ShowError(PathManager.AppDataPath + "\n\n" + ex.Message, "LogFolder");
			}
		}

		private void tsTxtBoutID_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Enter runs the command; other keys just edit the box. GetQuickID reads and
			// clears the box's text.
			if (e.KeyCode == Keys.Enter)
				m_commandMap.InvokeCommand("EnterBoutID");
		}

		private void cbShowEventDate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the day is ignored while no tournament is loaded; the list only exists with
			// one.
			if (m_pres.IsTournamentLoaded)
				m_pres.UpdateMainViewCommand();
		}

		/// <summary>
		/// The first item is the "all days" text; the others are dates.
		/// </summary>
		private void cbShowEventDate_Format(object sender, ListControlConvertEventArgs e)
		{
			// Items that are not a DateTime, such as the all-days text, keep their default
			// display.
			if (e.ListItem is DateTime)
				e.Value = ((DateTime)e.ListItem).ToLongDateString();
		}

		private void lbEvents_Format(object sender, ListControlConvertEventArgs e)
		{
			// Events show the name from EventNameBuilder; other items keep their default text.
			FencingEvent ev = e.ListItem as FencingEvent;
			if (ev != null)
				e.Value = EventNameBuilder.Build(ev);
		}

		private void chkHideCompleted_CheckedChanged(object sender, EventArgs e)
		{
			// HideCompleted maps to UpdateMainViewCommand, and UpdateViewWithTournament reads
			// chkHideCompleted.Checked when it rebuilds the list.
			m_commandMap.ProcessControlEvent(sender);
		}

		private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Switching tabs re-reads that event from the database, since it may have changed
			// while its tab was in the background. Non-event content gives null and is ignored.
			RefreshEventTab(tabControlMain.SelectedContent as EventControl);
		}

		/// <summary>
		/// Runs the remote control dialog against its own unit of work, which stays open for the
		/// whole dialog; always reports success to the command map.
		/// </summary>
		private bool ShowRemoteMonitors()
		{
			using (IUnitOfWork uow = CreateUnitOfWork())
			using (RemoteControlForm dlg = new RemoteControlForm(uow))
				dlg.ShowDialog(this);
			return true;
		}

		private bool ToggleDualScreen()
		{
			// The static flag is read by the check-in screens; the menu check and the toolbar
			// button are updated here so both show the new state at once.
			DualScreenCheckIn = !DualScreenCheckIn;
			mnuViewDualScreen.Checked = DualScreenCheckIn;
			tsButDualScreen.Checked = DualScreenCheckIn;
			return true;
		}

		/// <summary>
		/// Remembers the file so GetLastTournament can offer it at the next start, and starts a
		/// fresh autosave period.
		/// </summary>
		private void OnTournamentFileLoaded(string fname)
		{
			UIPreferences.LastTournamentFile = fname;
			m_lastSave = DateTime.Now;
		}

		private void OnTournamentFileSaved(string fname)
		{
			UIPreferences.LastTournamentFile = fname;
			m_lastSave = DateTime.Now;
			// Save as (or a first save) changes the file the title names; a plain save or autosave leaves the view alone.
			if (!Text.EndsWith("[" + Path.GetFileName(fname) + "]", StringComparison.Ordinal))
				m_pres.UpdateMainViewCommand();
		}

		private void OnTournamentFileLoadFailed(Exception ex)
		{
			m_log.Error("Unable to load tournament", ex);
			// Errors carrying an FTErrorCode show their localized text; any other exception shows
			// its raw message.
			FTException fex = ex as FTException;
			string msg = fex != null ? ErrorCodeStrings.Get(fex.ErrorCode) : ex.Message;
			UIUtil.ShowError(Strings.MainWindow_UnableToLoadTourn + "\n\n" + msg, "LoadTournament");
		}

		private void OnTournamentFileSaveFailed(Exception ex)
		{
			m_log.Error("Unable to save tournament", ex);
			UIUtil.ShowError(Strings.MainWindow_UnableToSave + "\n\n" + ex.Message, "SaveTournament");
		}

		/// <summary>
		/// Shows the event in a tab's control as it is now in the database.
		/// </summary>
		private void RefreshEventTab(EventControl ctl)
		{
			// Nothing to do without a control or a loaded tournament.
			if (ctl == null || !m_pres.IsTournamentLoaded)
				return;
			using (IUnitOfWork uow = CreateUnitOfWork())
			{
				Tournament t = m_pres.GetTournament(uow);
				// A missing tournament or event, for instance one deleted elsewhere, leaves the
				// control as it was.
				FencingEvent ev = t == null ? null : t.GetEvent(ctl.EventID);
				if (ev != null)
					ctl.UpdateView(uow, ev);
			}
		}

		#endregion

		#region IMainView: the main view

		/// <summary>
		/// Brings every part of the window back to its empty state; called by the presenter
		/// whenever no tournament is open.
		/// </summary>
		public void UpdateViewNoTournament()
		{
			// The trial suffix follows the license on every redraw, so entering a key and
			// redrawing removes it.
			Text = m_baseTitle + (ClientLicenseManager.Instance.IsValidAndUnexpired ? "" : " - " + Strings.General_TrialVersion);
			tabControlMain.CloseAllTabs();
			lbEvents.Items.Clear();
			lbEvents.ResetState();
			cbShowEventDate.Items.Clear();
			lblTournName.Text = lblDates.Text = lblVenue.Text = lblLocation.Text = lblAuth.Text = "";
			panelEvent.Visible = false;
			panelTournament.Visible = true;
			tsButSave.Enabled = tsButFinishTourn.Enabled = false;
			// Leaving games mode also stops kaTimer at once, rather than waiting for the next
			// load.
			m_bGamesMode = false;
			kaTimer.Enabled = false;
		}

		/// <summary>
		/// Redraws the header, day filter, event list and selected tab from the tournament the
		/// presenter just read through uow.
		/// </summary>
		public void UpdateViewWithTournament(IUnitOfWork uow, Tournament t)
		{
			string file = m_pres.TournamentFile;
			// Title format, for example: base title, " - ", "Spring Open", " [Spring.dat]";
			// without a file the bracket part is omitted. OnTournamentFileSaved relies on this
			// bracketed ending.
			Text = m_baseTitle + (ClientLicenseManager.Instance.IsValidAndUnexpired ? "" : " - " + Strings.General_TrialVersion) +
				" - " + t.Name + (string.IsNullOrEmpty(file) ? "" : " [" + Path.GetFileName(file) + "]");
			if (AppInitializer.UseServer)
				UIPreferences.LastTournamentID = t.ID;
			lblTournName.Text = t.Name;
			// A single-day tournament shows its long date; otherwise the two short dates are
			// joined with " - ".
			lblDates.Text = t.StartDate.Date == t.EndDate.Date ? t.StartDate.ToLongDateString() :
				t.StartDate.ToShortDateString() + " - " + t.EndDate.ToShortDateString();
			lblVenue.Text = t.Venue;
			lblLocation.Text = t.FullLocation;
			lblAuth.Text = t.Authority == null ? "" : t.Authority.Name;
			panelTournament.Visible = false;
			panelEvent.Visible = true;
			tsButSave.Enabled = !AppInitializer.UseServer;
			tsButFinishTourn.Enabled = !AppInitializer.CheckInMode;
			// The reimport button shows only when the authority's abbreviation matches exactly; a
			// tournament without an authority hides it.
			butReimportComps.Visible = t.Authority != null && t.Authority.Abbreviation == "USFA";
			m_bGamesMode = t.GamesMode;
			kaTimer.Enabled = m_bGamesMode;

			// Materialized once so the day list, the event list and the tab check all use the same
			// snapshot.
			List<FencingEvent> events = t.Events.ToList();

			// The day filter: "all days" first, then each day that has an event.
			object selDay = cbShowEventDate.SelectedItem;
			List<object> days = new List<object> { Strings.MainWindow_All_days };
			// Example: events at D1 10:00, D1 14:00 and D2 give [all-days text, D1, D2]: times are
			// stripped, duplicates dropped, days sorted. Second days are not added here.
			days.AddRange(events.Select(ev => ev.DateAndTime.Date).Distinct().OrderBy(d => d).Cast<object>());
			cbShowEventDate.BeginUpdate();
			cbShowEventDate.Items.Clear();
			cbShowEventDate.Items.AddRange(days.ToArray());
			// List<object>.IndexOf uses Equals, so a boxed DateTime matches by value. If the
			// chosen day no longer has events, IndexOf gives -1 and the selection falls back to
			// all days.
			int selIndex = selDay == null ? 0 : days.IndexOf(selDay);
			// The handler is detached while the index is set. Its UpdateMainViewCommand call would
			// otherwise start another redraw from inside this one.
			cbShowEventDate.SelectedIndexChanged -= cbShowEventDate_SelectedIndexChanged;
			cbShowEventDate.SelectedIndex = selIndex < 0 ? 0 : selIndex;
			cbShowEventDate.SelectedIndexChanged += cbShowEventDate_SelectedIndexChanged;
			cbShowEventDate.EndUpdate();

			// Read before the list is cleared; 0 when nothing was selected.
			long selEventID = GetSelectedEvent();
			lbEvents.BeginUpdate();
			lbEvents.Items.Clear();
			lbEvents.ResetState();
			foreach (FencingEvent ev in events)
			{
				// Hidden-completed events are skipped first; then, with a day chosen, an event
				// stays if its first day or its optional second day equals that day.
				if (chkHideCompleted.Checked && ev.IsFinished)
					continue;
				if (cbShowEventDate.SelectedItem is DateTime &&
					ev.DateAndTime.Date != (DateTime)cbShowEventDate.SelectedItem &&
					(!ev.Day2DateAndTime.HasValue || ev.Day2DateAndTime.Value.Date != (DateTime)cbShowEventDate.SelectedItem))
					continue;
				// Each event's state is registered with the list before the event is added;
				// ResetState above cleared the previous entries.
				lbEvents.SetItemState(ev);
				int i = lbEvents.Items.Add(ev);
				// The earlier selection comes back by ID, so it survives reordering but not an
				// event filtered out by the day or completion settings.
				if (ev.ID == selEventID)
					lbEvents.SelectedIndex = i;
			}
			lbEvents.EndUpdate();
			lbEvents.ResizeHScroll();

			// Gets the full event list, not the filtered one, so tabs of events that are only
			// hidden by the filters stay open.
			tabControlMain.CloseMissingEvents(events.Select(ev => ev.ID).ToList());
			EventControl ctl = tabControlMain.SelectedContent as EventControl;
			if (ctl != null)
			{
				FencingEvent ev = t.GetEvent(ctl.EventID);
				if (ev != null)
				{
					// A rename or a gender or age change alters the tab's caption too.
					tabControlMain.SelectedTab.Text = EventNameBuilder.Build(ev);
					ctl.UpdateView(uow, ev);
				}
			}
		}

		public void AnnounceLostConnection()
		{
			// Exits straight after the box through Environment.Exit, so MainWindow_Closing and its
			// live-results and save prompts do not run.
			MessageBox.Show(this, Strings.FTExceptionHandler_ConnectionLost, Strings.General_ValneTix, MessageBoxButtons.OK, MessageBoxIcon.Error);
			ExitAppImmediately();
		}

		public void AnnounceTournamentDeleted()
		{
			MessageBox.Show(this, Strings.MainWindow_TournDeletedMsg, Strings.MainWindow_TournDeletedTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public void ShowError(FTErrorCode errCode)
		{
			UIUtil.ShowError(errCode, "MainWindow");
		}

		public void ShowError(string msg)
		{
			UIUtil.ShowError(msg, "MainWindow");
		}

		public void ShowDatabaseException(FTDatabaseException ex)
		{
			// A lost connection ends the program through AnnounceLostConnection; any other
			// database error is logged and its code shown.
			if (ex.ErrorCode == FTErrorCode.NHibernate_LostConnection)
			{
				AnnounceLostConnection();
				return;
			}
			m_log.Error("Database error", ex);
			UIUtil.ShowError(ErrorCodeStrings.Get(ex.ErrorCode), "Database");
		}

		public void ShowWaitCursor(bool bWait)
		{
			// Both are set: UseWaitCursor covers the form's controls, and Cursor.Current changes
			// the cursor at once for work done on the UI thread.
			UseWaitCursor = bWait;
			Cursor.Current = bWait ? Cursors.WaitCursor : Cursors.Default;
		}

		public void ShowUsfaImportExportErrors(IEnumerable<string> strs, bool bImport)
		{
			string title = bImport ? Strings.MainWindow_Reimport_failed_ : Strings.MainWindow_Export_USFA_Results_Errors;
			using (StringListForm dlg = new StringListForm(new ReportHeader(title, null, null), strs))
				dlg.ShowDialog(this);
		}

		public void ShowReimportImportUsfaXmlError(FTException fex)
		{
			UIUtil.ShowError(Strings.MainWindow_Reimport_failed_ + "\n" + ErrorCodeStrings.Get(fex.ErrorCode), "Reimport");
		}

		public void ShowSavingDialog(bool bShow)
		{
			if (bShow)
			{
				// The dialog is reused if one is already open, for instance from
				// ShowMemCheckAllDialog, and only its message changes.
				if (m_waitDlg == null)
					m_waitDlg = new WaitDialog();
				m_waitDlg.ShowWithMessage(Strings.MainWindow_SavingTournament);
			}
			else if (m_waitDlg != null)
			{
				// Close, dispose, then null, so a later show builds a new dialog rather than
				// touching a disposed one.
				m_waitDlg.Close();
				m_waitDlg.Dispose();
				m_waitDlg = null;
			}
		}

		public void SaveAfterRoundFinished()
		{
			// Saving after a round needs both the preference and file mode; server mode never
			// saves here.
			if (UIPreferences.SaveAfterRound && !AppInitializer.UseServer)
				m_pres.SaveTournamentCommand();
		}

		public void CloseTab(long eventID)
		{
			tabControlMain.CloseEventTab(eventID);
		}

		public void ShowExportComplete()
		{
			UIUtil.ShowInfo(Strings.MainWindow_Export_completed_successfully_, Strings.MainWindow_Success);
		}

		public void ShowUnableToExportToAskFred()
		{
			UIUtil.ShowWarning(Strings.MainWindow_You_cannot_export_this_tournament_to_AskFRED_because_it_was_not_created_in_AskFRED_);
		}

		public void ShowImportNotesResults(IEnumerable<string> strs)
		{
			using (StringListForm dlg = new StringListForm(new ReportHeader(Strings.MainWindow_Import_Notes_Results, null, null), strs))
				dlg.ShowDialog(this);
		}

		public void ExitApp()
		{
			Close();
		}

		public long GetSelectedEvent()
		{
			FencingEvent ev = lbEvents.SelectedItem as FencingEvent;
			// 0 stands for no selection; UpdateViewWithTournament compares this value with event
			// IDs when it restores the list selection.
			return ev == null ? 0 : ev.ID;
		}

		public void ShowEvent(long eventID)
		{
			FencingEvent ev = lbEvents.SelectedItem as FencingEvent;
			// The list's name is used only when the selected event is the one being opened;
			// otherwise the tab caption is the ID until the next redraw renames it.
			string title = ev != null && ev.ID == eventID ? EventNameBuilder.Build(ev) : eventID.ToString();
			EventControl created = null;
			// created is set only inside the factory, so it is non-null only when ShowEventTab ran
			// it; only a new tab gets its first fill from the database here.
			tabControlMain.ShowEventTab(eventID, title, () => created = new EventControl(eventID, this, m_pres, m_commandMap));
			if (created != null)
				RefreshEventTab(created);
		}

		public bool ConfirmCancelEvent(FencingEvent ev)
		{
			return UIUtil.ShowYesNoPrompt(string.Format(Strings.MainWindow_ConfirmCancel, EventNameBuilder.Build(ev)), Strings.MainWindow_CancelEvent, false);
		}

		public void WarnEventInUse(FencingEvent ev, IEnumerable<FencingEvent> usedBy)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The cancel warning lists each event that depends on this one, indented, followed by
			// the seeding advice.
			sb.AppendFormat(Strings.MainWindow_CantCancel, EventNameBuilder.Build(ev)).AppendLine();
			foreach (FencingEvent u in usedBy)
				sb.AppendLine("    " + EventNameBuilder.Build(u));
			sb.AppendLine().AppendLine(Strings.MainWindow_MustChangeSeeding);
			UIUtil.ShowWarning(sb.ToString());
		}

		public void SetUIForFIETournament()
		{
			// Forces both visible; the File menu recomputes the export item's visibility from
			// TournUsesFIERules each time it opens.
			butImportEvent.Visible = true;
			mnuFileExportFIE.Visible = true;
		}

		public void ShowNumEventsUpdated(int numUpdated)
		{
			UIUtil.ShowInfo(string.Format(Strings.MainWindow__0__events_updated_, numUpdated), Strings.MainWindow_Bulk_Operation);
		}

		public void ShowNoFinishedEvents()
		{
			UIUtil.ShowWarning(Strings.MainWindow_NoFinishedEvents);
		}

		public void ShowNoMemcheckEvents()
		{
			UIUtil.ShowWarning(Strings.MainWindow_NoMemcheckEvents);
		}

		public string FTVersion
		{
			get { return Application.ProductVersion; }
		}

		public string DefaultAuthAbbr
		{
			get { return UIPreferences.DefaultAuthAbbr; }
		}

		#endregion

		#region IMainView: files

		public bool ConfirmCloseTournamentFile()
		{
			// Yes saves and returns the save's result, No closes without saving, and Cancel
			// returns false so the caller keeps the tournament open.
			DialogResult res = MessageBox.Show(this, Strings.MainWindow_ConfirmSave, Strings.MainWindow_CloseTournament,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (res == DialogResult.Cancel)
				return false;
			if (res == DialogResult.Yes)
				return m_pres.SaveTournamentCommand();
			return true;
		}

		public long SelectDatabaseTournament(out bool bLoadFromFtx)
		{
			// OK returns the chosen ID. Retry returns 0 with bLoadFromFtx set, asking for a file
			// load instead. Any other result returns 0 with the flag false.
			bLoadFromFtx = false;
			using (TournamentDatabaseForm dlg = new TournamentDatabaseForm())
			{
				DialogResult res = dlg.ShowDialog(this);
				if (res == DialogResult.OK)
					return dlg.SelectedTournamentID;
				bLoadFromFtx = res == DialogResult.Retry;
			}
			return 0;
		}

		private string TournamentFolder
		{
			// An empty preference falls back to the standard tournaments folder, used as the start
			// folder of both file dialogs.
			get { return string.IsNullOrEmpty(UIPreferences.DefaultTournPath) ? PathManager.MyTournamentsPath : UIPreferences.DefaultTournPath; }
		}

		private string AskOpenFile(string filter, string title)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = filter;
				dlg.Title = title;
				dlg.InitialDirectory = TournamentFolder;
				// null means the user cancelled.
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
			}
		}

		private string AskSaveFile(string filter, string title, string fileName)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = filter;
				dlg.Title = title;
				dlg.InitialDirectory = TournamentFolder;
				// Each character that is not allowed in a file name splits the name, and the
				// pieces are joined with "_". Example: "A/B: Open" gives "A_B_ Open".
				dlg.FileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.FileName : null;
			}
		}

		public string GetLoadTournamentFilename()
		{
			return AskOpenFile(Strings.General_LoadTournFileMask, Strings.General_LoadTournFileTitle);
		}

		public string GetLoadFredTournamentFilename()
		{
			using (AskFredImportForm dlg = new AskFredImportForm())
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.Filename : null;
		}

		public string GetLoadUsfaTournamentFilename()
		{
			return AskOpenFile(Strings.MainWindow_USFA_Results_Files, Strings.MainWindow_LoadTournament);
		}

		public string GetCsvFile()
		{
			return AskOpenFile("CSV files (*.csv)|*.csv|All files (*.*)|*.*", Strings.MainWindow_Load_CSV_File);
		}

		public void GetLastTournament(out long tournID, out string ftxName)
		{
			tournID = UIPreferences.LastTournamentID;
			ftxName = UIPreferences.LastTournamentFile;
		}

		public string GetCommandLineFilename()
		{
			return m_importFile;
		}

		public string GetSaveFilename(Tournament t)
		{
			return AskSaveFile(Strings.General_SaveTournFileMask, Strings.General_SaveTournFileTitle, t.Name);
		}

		public string GetSpreadsheetFilename(string prefix, Tournament t)
		{
			// Suggested name is prefix + "_" + tournament name + ".xls", sanitized by AskSaveFile.
			return AskSaveFile(Strings.MainWindow_SpreadsheetFiles, Strings.MainWindow_SaveSpreadsheetFile, prefix + "_" + t.Name + ".xls");
		}

		public string GetUsfaXmlFilename(Tournament t)
		{
			return AskSaveFile(Strings.MainWindow_USFA_Results_Files, Strings.MainWindow_Save_USFA_Results_File, t.Name + ".xml");
		}

		public long ShowLoadTournProgressDialog(IUnitOfWork uow, ITournamentFileManager tournFileMgr, string tournFile,
			bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, bool bAcceptExternal)
		{
			// The dialog does the load with the given options; the uow and file manager belong to
			// the caller.
			using (LoadTournamentProgressDialog dlg = new LoadTournamentProgressDialog(uow, tournFileMgr, tournFile,
				bReseedEvents, bSortByDate, bFixNameCase, bIgnoreRefRatings, bAcceptExternal))
			{
				dlg.ShowDialog(this);
				// The presenter reports a failed load through its load-failed event.
				if (dlg.ThreadException != null)
					throw dlg.ThreadException;
				return dlg.LoadedTournID;
			}
		}

		public void DoExportToFred(IUnitOfWork uow, Tournament t)
		{
			using (AskFredExportForm dlg = new AskFredExportForm(uow, t))
				dlg.ShowDialog(this);
		}

		public void ShowExportedFIEFiles(IEnumerable<string> files)
		{
			using (StringListForm dlg = new StringListForm(new ReportHeader(Strings.MainWindow_XmlFilesCreated, null, null), files))
				dlg.ShowDialog(this);
		}

		public void CreateTrainersReport(Tournament t, IEnumerable<FencingEvent> eventsForXls, string fname)
		{
			TrainersReportSpreadsheet xls = new TrainersReportSpreadsheet();
			xls.Create(t, eventsForXls);
			xls.Save(fname);
		}

		public void CreateLPJSReport(Tournament t, IEnumerable<FencingEvent> events, string fname, string compID)
		{
			// The competition ID the user typed in GetLPJSCompID goes into the CSV; the tournament
			// argument is not used for it.
			new LPJSResultsReport(events, compID).SaveAsCSV(fname);
		}

		public string GetLPJSCompID()
		{
			using (InputDialog dlg = new InputDialog(Strings.MainWindow_EnterLPSCompID, Strings.MainWindow_LPJS_Competition_ID))
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.Value : null;
		}

		#endregion

		#region IMainView: event lists

		private IEnumerable<FencingEvent> SelectEvents(IEnumerable<FencingEvent> eventList, string instructions)
		{
			// The list is copied before it goes to the dialog. The result is the user's selection,
			// or null on cancel.
			using (SelectEventsForm dlg = new SelectEventsForm(eventList.ToList(), instructions, true, true, true, false))
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.SelectedEvents : null;
		}

		public IEnumerable<FencingEvent> SelectTrainersReportEvents(IEnumerable<FencingEvent> eventList)
		{
			return SelectEvents(eventList, Strings.MainWindow_EventsForTrainerReport);
		}

		public IEnumerable<FencingEvent> SelectLPJSReportEvents(IEnumerable<FencingEvent> eventList)
		{
			return SelectEvents(eventList, Strings.MainWindow_EventsForLPJSReport);
		}

		public IEnumerable<FencingEvent> SelectEventsForResults(IEnumerable<FencingEvent> eventList)
		{
			return SelectEvents(eventList, Strings.MainWindow_Select_the_events_to_include_in_the_results_for_USA_Fencing_);
		}

		/// <summary>
		/// Lists the events the bulk operation will change; all of them are taken or none.
		/// </summary>
		public IEnumerable<FencingEvent> SelectRegionalEvents(List<FencingEvent> events, string eventName)
		{
			using (StringListYesNoForm dlg = new StringListYesNoForm(Strings.MainWindow_Bulk_Operation,
				string.Format(Strings.MainWindow_The_following_events_will_be_set_to_comply_with_the_rules_for_, eventName),
				events.Select(ev => EventNameBuilder.Build(ev)), "", true, false, false))
			{
				// Yes returns the same list that was passed in, and anything else returns null;
				// the user cannot pick a subset here.
				return dlg.ShowDialog(this) == DialogResult.Yes ? events : null;
			}
		}

		public void ShowNoRegionalEventsFound(string eventType)
		{
			UIUtil.ShowWarning(string.Format(Strings.MainWindow_No_potential__0__events_found_, eventType));
		}

		public void ShowNoQualifierlEventsFound(string eventType)
		{
			UIUtil.ShowWarning(string.Format(Strings.MainWindow_No_potential__0__Qualifier_events_found_, eventType));
		}

		/// <summary>
		/// -1 when the user cancels or types no region number.
		/// </summary>
		public int SelectRegion()
		{
			using (InputDialog dlg = new InputDialog(Strings.General_Region, Strings.MainWindow_Regional_Event))
			{
				int region;
				// Cancel and text that is not an integer both give -1. A typed negative number is
				// returned as it is.
				if (dlg.ShowDialog(this) == DialogResult.OK && int.TryParse(dlg.Value, out region))
					return region;
			}
			return -1;
		}

		public bool ConfirmRegionalImport()
		{
			return UIUtil.ShowYesNoPrompt(Strings.MainWindow_ConfirmRegional, Strings.MainWindow_Regional_Events, false);
		}

		public bool ConfirmQualifierImport()
		{
			return UIUtil.ShowYesNoPrompt(Strings.MainWindow_ConfirmQualifier, Strings.MainWindow_Qualifier_Events, false);
		}

		public bool ComfirmCombinedD2D3Qual()
		{
			return UIUtil.ShowYesNoPrompt(Strings.MainWindow_ConfirmD23Combined, Strings.MainWindow_Qualifier_Event, false);
		}

		public void ShowCheckMembershipReminder()
		{
			UIUtil.ShowInfo(Strings.MainWindow_Reminder, Strings.General_ValneTix);
		}

		#endregion

		#region IMainView: other screens

		public void ShowFencerDatabase(long tournID, IUnitOfWork uow)
		{
			using (FencerDatabaseForm dlg = new FencerDatabaseForm(tournID, uow))
				dlg.ShowDialog(this);
		}

		public void ShowClubDatabase(long tournID)
		{
			using (ClubDatabaseForm dlg = new ClubDatabaseForm(tournID))
				dlg.ShowDialog(this);
		}

		public void ShowRefereeDatabase(long tournID)
		{
			using (RefereeDatabaseForm dlg = new RefereeDatabaseForm(tournID))
				dlg.ShowDialog(this);
		}

		public bool ShowResetDatabaseConfirm()
		{
			// The database cannot be reset while a tournament is open; the user is told to close
			// it and the reset is refused.
			if (m_pres.IsTournamentLoaded)
			{
				UIUtil.ShowWarning(Strings.MainWindow_CloseTournBeforeReset);
				return false;
			}
			using (ResetDatabaseForm dlg = new ResetDatabaseForm())
				return dlg.ShowDialog(this) == DialogResult.OK;
		}

		public void ShowMoveDatabaseWizard()
		{
			// After an import (or a failure that closed the database) the program must start again.
			if (new TransferDBWizard(this).Run())
				Close();
		}

		public bool EditTournamentDetails(ref long tournID, out string authAbbr)
		{
			// On cancel tournID keeps its incoming value and authAbbr stays null. On OK both come
			// from the dialog, so a new tournament hands its new ID back through the ref.
			authAbbr = null;
			using (EditTournamentForm dlg = new EditTournamentForm(tournID))
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;
				tournID = dlg.TournamentID;
				authAbbr = dlg.AuthorityAbbr;
				return true;
			}
		}

		public void ShowNewEventWizard()
		{
			// Each event dialog works on the presenter's current tournament ID rather than on a
			// passed tournament.
			using (NewEventWizard dlg = new NewEventWizard(m_pres.TournamentID))
				dlg.ShowDialog(this);
		}

		public void ShowImportFIEEvents()
		{
			using (ImportFIEEventForm dlg = new ImportFIEEventForm(m_pres.TournamentID))
				dlg.ShowDialog(this);
		}

		public void ShowOrganizeEvents()
		{
			using (OrganizeEventListForm dlg = new OrganizeEventListForm(m_pres.TournamentID))
				dlg.ShowDialog(this);
		}

		public void ShowCombineEvents()
		{
			using (CombineEventsForm dlg = new CombineEventsForm(m_pres.TournamentID))
				dlg.ShowDialog(this);
		}

		public void ShowManageFeeds() { using (FeedConfigForm dlg = new FeedConfigForm(m_pres.TournamentID)) dlg.ShowDialog(this); }

		public void ShowPointRanks(long tournID)
		{
			// The rankings dialog uses its own unit of work, which stays open while the dialog is
			// shown.
			using (IUnitOfWork uow = CreateUnitOfWork())
			using (ViewPointRanksForm dlg = new ViewPointRanksForm(uow, tournID))
				dlg.ShowDialog(this);
		}

		public void FinishTournament()
		{
			using (FinishTournForm dlg = new FinishTournForm(m_pres))
				dlg.ShowDialog(this);
		}

		public void EditTournamentReferees(long tournID)
		{
			using (TournRefereeListForm dlg = new TournRefereeListForm(tournID))
				dlg.ShowDialog(this);
		}

		public void ShowCheckInLog(long tournID)
		{
			using (CheckInLogForm dlg = new CheckInLogForm(tournID))
				dlg.ShowDialog(this);
		}

		public void WriteAllHtmlResults(Tournament t)
		{
			using (BulkReportExportForm dlg = new BulkReportExportForm(t, false))
				dlg.ShowDialog(this);
		}

		public void WriteAllFFFResults(Tournament t)
		{
			using (BulkReportExportForm dlg = new BulkReportExportForm(t, true))
				dlg.ShowDialog(this);
		}

		public void PrintEventSigns(Tournament t) { PrintUtil.PrintDocumentWithPreview(new EventSignPrintDocument(t)); }

		public IWebMembershipResponder GetMemCheckResponder()
		{
			return new WebMembershipResponder();
		}

		public void ShowMemCheckAllDialog(bool bShow)
		{
			// Uses the same m_waitDlg as the saving display, so a running save dialog is reused
			// with the checking message.
			if (bShow)
			{
				if (m_waitDlg == null)
					m_waitDlg = new WaitDialog();
				m_waitDlg.ShowWithMessage(Strings.MainWindow_Checking);
			}
			else
			{
				// Closing goes through ShowSavingDialog(false), which closes, disposes and clears
				// the shared dialog.
				ShowSavingDialog(false);
			}
		}

		public void UpdateMemCheckAllMessage(Person per)
		{
			// Adds the person's long name to the checking text while the dialog exists; with no
			// dialog the update is skipped.
			if (m_waitDlg != null)
				m_waitDlg.UpdateMessage(Strings.MainWindow_Checking + " " + NameBuilder.MakeLongName(per));
		}

		public ExportFIETournParams GetFIEExportInfo(IUnitOfWork uow, Tournament t, List<FencingEvent> finishedEvents)
		{
			using (ExportFIEResultsForm dlg = new ExportFIEResultsForm(t, finishedEvents))
				return dlg.ShowDialog(this) == DialogResult.OK ? dlg.ExportParams : null;
		}

		public void ShowClassificationChanges(Tournament t) { using (var dlg = new ClassificationChangeReportForm(new ClassificationChangeReport(t))) dlg.ShowDialog(this); }
		public void ShowTournResultsReport(Tournament t) { TabularReportForm.ShowReport(this, new TournamentResultsReport(t)); }
		public void ShowTournCompetitorsReport(Tournament t) { TabularReportForm.ShowReport(this, new TournamentCompetitorReport(t)); }
		public void ShowScratchedFencerReport(Tournament t) { TabularReportForm.ShowReport(this, new ScratchedFencerReport(t)); }
		public void ShowWDXCompetitorReport(Tournament t) { TabularReportForm.ShowReport(this, new WDXCompetitorReport(t)); }
		public void ShowTournFinancialReport(Tournament t) { TabularReportForm.ShowReport(this, new TournamentFinancialReport(t)); }
		public void ShowEventScheduleReport(Tournament t) { TabularReportForm.ShowReport(this, new EventScheduleReport(t)); }
		public void ShowPersonChangesReport(Tournament t)
		{
			// The tournament's recorded changes shown as a sync log; the fields share their names but for the gender.
			IEnumerable<SyncLogEntry> log = t.PersonChanges.Select(pc => new SyncLogEntry(NameBuilder.MakeLongName(pc.Person),
				pc.Field == PersonChangeField.Gender ? SyncLogField.IsMale : (SyncLogField)Enum.Parse(typeof(SyncLogField), pc.Field.ToString()),
				pc.OldVal, pc.NewVal, t.Authority.Abbreviation)).ToList();
			// The change list is built first with ToList, so the dialog gets a fixed list rather
			// than a deferred query.
			using (SyncLogDisplayForm dlg = new SyncLogDisplayForm(log, null, t, false, false))
				dlg.ShowDialog(this);
		}
		public void SaveAllRefereeReports(Tournament t)
		{
			using (var dlg = new FolderBrowserDialog())
			{
				// Cancelling the folder choice writes nothing.
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				// Two CSV files go into the chosen folder, one with the report's flag false and
				// one with it true, named from the two localized report titles.
				new RefereeUsageReport(t, false).SaveAsCSV(Path.Combine(dlg.SelectedPath, Strings.RefereeUsageReport_RefereeUsageReport + ".csv"));
				new RefereeUsageReport(t, true).SaveAsCSV(Path.Combine(dlg.SelectedPath, Strings.RefereeUsageReport_RefereeActivityReport + ".csv"));
			}
		}
		public void ShowMedalistReport(Tournament t) { TabularReportForm.ShowReport(this, new MedalistReport(t)); }
		public void ShowMedalsByReport(Tournament t) { TabularReportForm.ShowReport(this, new MedalsByCountryReport(t)); }
		public void ShowNationsGrandPrixReport(Tournament t) { TabularReportForm.ShowReport(this, new NationsGrandPrixReport(t)); }
		public void ShowCountryRankReport(Tournament t) { TabularReportForm.ShowReport(this, new CountryRankingReport(t)); }
		public void ShowStatisticsReport(Tournament t) { TabularReportForm.ShowReport(this, new StatisticsReport(t)); }
		public void ShowDTChangeReports(Tournament t)
		{
			using (ViewChangeReportsForm dlg = new ViewChangeReportsForm(t))
				dlg.ShowDialog(this);
		}
		public void CreateCrossoverReport(Tournament t, string fname)
		{
			CrossoverReportSpreadsheet xls = new CrossoverReportSpreadsheet();
			xls.Create(t);
			xls.Save(fname);
		}
		public void PrintEntryChecklists(Tournament t) { PrintUtil.PrintDocumentWithPreview(new EntryChecklistPrintDocument(t)); }
		public void ShowUnverifiedBirthdatesReport(Tournament t) { TabularReportForm.ShowReport(this, new UnverifiedBirthdatesReport(t)); }
		public void ShowDailyResultsReport(Tournament t) { TabularReportForm.ShowReport(this, new DailyResultsReport(t)); }

		public void ShowTournamentQualifierReport(Tournament t)
		{
			using (QualifierReportForm dlg = new QualifierReportForm(t))
				dlg.ShowDialog(this);
		}

		public bool ShowCommunications(Tournament t)
		{
			using (ViewCommunicationsForm dlg = new ViewCommunicationsForm(t))
				return dlg.ShowDialog(this) == DialogResult.OK;
		}

		public void ShowParaEntriesByNation(Tournament t)
		{
			PrintUtil.PrintDocumentWithPreview(new ParaEntriesByCountryPrintDocument(t));
		}

		public void PrintCheckInTickets(List<Competitor> allComps)
		{
			PrintUtil.PrintDocument(new CheckInTicketPrintDocument(allComps), false);
		}

		public void ConfigureLiveResults(LiveResultManager lrMgr)
		{
			using (LiveResultsConfigForm dlg = new LiveResultsConfigForm(lrMgr))
				dlg.ShowDialog(this);
		}

		public bool EditODFSettings(ODFSettings odf)
		{
			using (ODFSettingsForm dlg = new ODFSettingsForm(odf))
				return dlg.ShowDialog(this) == DialogResult.OK;
		}

		public void SendODFMessages(IUnitOfWork uow, Tournament t)
		{
			using (ODFMessageForm dlg = new ODFMessageForm(uow, t))
				dlg.ShowDialog(this);
		}

		public void PrintBlankForms()
		{
			using (PrintBlankFormsForm dlg = new PrintBlankFormsForm())
				dlg.ShowDialog(this);
		}

		public void ShowEditPreferences()
		{
			// The language is captured before the dialog so a change can be detected. The new
			// language needs a restart, so the user is only told; the view is still redrawn for
			// other settings.
			string lang = UIPreferences.Language;
			using (EditPrefsForm dlg = new EditPrefsForm())
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
			}
			if (lang != UIPreferences.Language)
				UIUtil.ShowInfo(Strings.MainWindow_ApplyLangChanges, Strings.MainWindow_ChangeLanguage);
			m_pres.UpdateMainViewCommand();
		}

		/// <summary>
		/// 0 when the box holds no bout number.
		/// </summary>
		public int GetQuickID()
		{
			int id;
			// The box is cleared before parsing, so the same text is never used twice. Example: "
			// 12 " gives 12. "0" or "abc" shows the warning and gives 0. An empty box gives 0 with
			// no warning.
			string text = tsTxtBoutID.Text.Trim();
			tsTxtBoutID.Text = "";
			if (int.TryParse(text, out id) && id > 0)
				return id;
			if (text.Length > 0)
				UIUtil.ShowWarning(Strings.QuickID_InvalidBoutNum);
			return 0;
		}

		public void EditElimBoutScore(IUnitOfWork uow, int quickID, Tournament t)
		{
			// The bout is looked up by its quick ID within this tournament only; no match shows a
			// warning and opens nothing.
			EliminationBout bout = IoC.Resolve<IElimBoutRepository>().GetByQuickID(uow, t.ID, quickID);
			if (bout == null)
			{
				UIUtil.ShowWarning(Strings.QuickID_NotFound);
				return;
			}
			using (EditElimBoutScoreForm dlg = new EditElimBoutScoreForm(uow, t, bout.ID, this))
				dlg.ShowDialog(this);
			// Redrawn after the dialog closes so the list and the open tab show the new score.
			m_pres.UpdateMainViewCommand();
		}

		public bool EditABCTeamMatch(ABCTeamMatch abc, PoolData pool)
		{
			// The dialog gets the ABC match of every bout in the pool, alongside the one being
			// edited.
			using (EditABCTeamMatchForm dlg = new EditABCTeamMatchForm(abc, pool.Bouts.Select(b => b.ABCTeamMatch).ToList()))
				return dlg.ShowDialog(this) == DialogResult.OK;
		}

		public void ShowPool(IUnitOfWork uow, PoolData pd)
		{
			// Opens or selects the event's tab first. The selected content is then that event's
			// control, and the pool's round and number pick the pool tab inside it.
			ShowEvent(pd.ParentRound.ParentEvent.ID);
			EventControl ctl = tabControlMain.SelectedContent as EventControl;
			if (ctl != null)
				ctl.ShowPoolRoundTab(pd.ParentRound.ID, pd.PoolNum);
		}

		public void ShowLicenseInfo()
		{
			using (LicenseInfoForm dlg = new LicenseInfoForm())
				dlg.ShowDialog(this);
		}

		public void ShowEnterRegKey()
		{
			using (EnterLicenseForm dlg = new EnterLicenseForm(ClientLicenseManager.Instance.ID, false))
				dlg.ShowDialog(this);
			// Redrawn so the title's trial suffix follows the license state after a key is
			// entered.
			m_pres.UpdateMainViewCommand();
		}

		public void ShowAboutBox()
		{
			using (AboutBox dlg = new AboutBox())
				dlg.ShowDialog(this);
		}

		private void OpenWebsite(string url, string errMsg)
		{
			try
			{
				// Starts the system handler for the address or file path. ShowUserGuide passes a
				// local PDF path through here too.
				Process.Start(url);
			}
			catch (Exception ex)
			{
				m_log.Warn("Unable to open " + url, ex);
				UIUtil.ShowError(errMsg, "Website");
			}
		}

		public void ShowFTWebsite() { OpenWebsite(kFTWebsite, Strings.MainWindow_UnableToAccessWebsite); }
		public void ShowFTLWebsite() { OpenWebsite(kFTLWebsite, Strings.MainWindow_UnableToAccessFTLiveWebsite); }
		public void ShowFredWebsite() { OpenWebsite(kFredWebsite, Strings.MainWindow_UnableToAccessFred); }

		public void ShowUserGuide()
		{
			string guide = Path.Combine(PathManager.HelpPath, "UsersGuide.pdf");
			// A missing guide gets its own warning before any handler is started.
			if (!File.Exists(guide))
			{
				UIUtil.ShowWarning(Strings.MainWindow_UsersGuideNotFound);
				return;
			}
			OpenWebsite(guide, Strings.MainWindow_UnableToLoadUsersGuide);
		}

		public void ShowUsfaClassChart()
		{
			string chart = Path.Combine(PathManager.HelpPath, "EventClassificationChart.html");
			if (!File.Exists(chart))
			{
				UIUtil.ShowWarning(Strings.MainWindow_Unable_to_find_the_USFA_Event_Classification_chart);
				return;
			}
			using (BrowserForm dlg = new BrowserForm(Strings.MainWindow_USA_Fencing_Event_Rating_Chart, chart))
				dlg.ShowDialog(this);
		}

		public void ShowAgeLimits(IEnumerable<AgeLimit> ageLimits, Authority auth)
		{
			// Each age by its name and the birth years it takes this season; no lower bound leaves the first year empty.
			IEnumerable<string> lines = ageLimits.Select(a => a.Name + " (" + a.Abbreviation + "): " +
				(a.MinYearAdj == 0 ? "" : a.GetMinBirthdate(DateTime.Today, 0).Year.ToString()) + " - " + a.GetMaxBirthdate(DateTime.Today, 0).Year);
			// The list is titled with the authority's name, or with the general age text when no
			// authority is given.
			using (StringListForm dlg = new StringListForm(new ReportHeader(auth == null ? Strings.General_Age : auth.Name, null, null), lines))
				dlg.ShowDialog(this);
		}

		#endregion

		#region Responders: USFA reimport, FRED import, database reset

		public void ShowReloadUsfaMismatch()
		{
			UIUtil.ShowWarning(Strings.MainWindow_ReloadUsfaMismatch);
		}

		public void ShowReloadUsfaSyncLog(IEnumerable<SyncLogEntry> log, Tournament t)
		{
			using (SyncLogDisplayForm dlg = new SyncLogDisplayForm(log, null, t, false, true))
				dlg.ShowDialog(this);
		}

		public string GetEventName(FencingEvent ev)
		{
			return EventNameBuilder.Build(ev);
		}

		public Dictionary<ExternalPerson, Person> MatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
		{
			using (MatchSimilarPeopleForm dlg = new MatchSimilarPeopleForm(matchList, clubMap))
				return dlg.ShowDialog(this) == DialogResult.Cancel ? null : dlg.MatchedPeople;
		}

		public Dictionary<ExternalClub, FencingClub> MatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
		{
			using (MatchSimilarClubsForm dlg = new MatchSimilarClubsForm(matchList, false))
				return dlg.ShowDialog(this) == DialogResult.Cancel ? null : dlg.MatchedClubs;
		}

		/// <summary>
		/// Asks which of the file's authorities the tournament runs under; null when cancelled.
		/// </summary>
		public string OnSelectAuthority(Dictionary<string, string> auths, string defAbbr)
		{
			using (InputDialog dlg = new InputDialog(Strings.MainWindow_What_authority_is_this_tournament_run_under_ + "\n" +
				string.Join(", ", auths.Keys), Strings.General_Authority))
			{
				dlg.Value = defAbbr;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return null;
				// Example: keys {"ABC", "XYZ"} and typed " abc " return "ABC" as stored. Typed "Q"
				// matches no key and falls back to defAbbr, as does OK with the default left
				// unchanged.
				string abbr = auths.Keys.FirstOrDefault(k => string.Equals(k, dlg.Value.Trim(), StringComparison.OrdinalIgnoreCase));
				return abbr ?? defAbbr;
			}
		}

		public string GetDefaultDivision()
		{
			return UIPreferences.DefaultDivisionAbbr;
		}

		public void ShowResetDatabaseSuccess()
		{
			UIUtil.ShowInfo(Strings.MainWindow_ResetDatabaseComplete, Strings.MainWindow_ResetDatabase);
		}

		public void ExitAppImmediately()
		{
			// Ends the process with exit code 0 at once, skipping the closing prompts that Close
			// would run.
			Environment.Exit(0);
		}

		#endregion

		#region Controls (built in InitializeComponent)

		/// <summary>
		/// The container Dispose releases; it holds the designer components such as the timers and
		/// the notify icon.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Checks on each tick whether an autosave is due; enabled in MainWindow_Load.
		/// </summary>
		private System.Windows.Forms.Timer autosaveTimer;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuFileNew;
		private System.Windows.Forms.ToolStripMenuItem mnuFileNewFred;
		private System.Windows.Forms.ToolStripMenuItem mnuFileNewUsfa;
		private System.Windows.Forms.ToolStripMenuItem mnuFileNewFIE;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuFileOpen;
		private System.Windows.Forms.ToolStripMenuItem mnuFileClose;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem mnuFileSave;
		private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuFileExportFred;
		private System.Windows.Forms.ToolStripMenuItem mnuFileExportUsfa;
		private System.Windows.Forms.ToolStripMenuItem mnuFileExportFIE;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem mnuFileExit;
		private System.Windows.Forms.ToolStripMenuItem mnuView;
		private System.Windows.Forms.ToolStripMenuItem mnuViewEndTournTasks;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem mnuViewFencerDB;
		private System.Windows.Forms.ToolStripMenuItem mnuViewClubDB;
		private System.Windows.Forms.ToolStripMenuItem mnuViewRefDB;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuViewDualScreen;
		private System.Windows.Forms.ToolStripMenuItem mnuViewLiveResults;
		private System.Windows.Forms.ToolStripMenuItem mnuViewODFSettings;
		private System.Windows.Forms.ToolStripMenuItem mnuReports;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsSchedule;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsCompList;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsScratchedList;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsWDX;
		private System.Windows.Forms.ToolStripMenuItem mnuReportCheckInLog;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsCrossover;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsEntryChecklist;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsResultSummary;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsMedalists;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsMedalsBy;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsCountryRank;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsStatistics;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsNationsGrandPrix;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsFinancial;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsRefUsage;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsRefHours;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsTrainer;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsFieChanges;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsComms;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsBirthdates;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsFencerChanges;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsDailyResults;
		private System.Windows.Forms.ToolStripSeparator mnuReportsUsfaSep;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsRatings;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsQual;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsLPJS;
		private System.Windows.Forms.ToolStripMenuItem mnuReportsParaEntries;
		private System.Windows.Forms.ToolStripMenuItem mnuTools;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulk;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkRYC;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkSYC;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkRJCC;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkROC;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkIRC;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkJOs;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkY14;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkCombD2D3;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkSepD2D3;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsBulkCheckAllMem;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsPrintBlankForms;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsPrintSigns;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsReqFTLKey;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsSendODF;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsResetDatabase;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsMoveDatabase;
		/// <summary>
		/// Anchor for the two Tools items added in the constructor, which are inserted just before
		/// it.
		/// </summary>
		private System.Windows.Forms.ToolStripSeparator mnuToolsSep;
		private System.Windows.Forms.ToolStripMenuItem mnuToolsPrefs;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpUsersGuide;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpClassChart;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpAgeChart;
		private System.Windows.Forms.ToolStripSeparator mnuHelpSep;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpFTWebsite;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpFTLive;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpFredWebsite;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpLicense;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpEnterKey;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpLogFolder;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsButSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripButton tsButFinishTourn;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton tsButFencerDB;
		private System.Windows.Forms.ToolStripButton tsButClubDB;
		private System.Windows.Forms.ToolStripButton tsButRefDB;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		/// <summary>
		/// Its checked state is set by ToggleDualScreen together with the View menu item.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsButDualScreen;
		private System.Windows.Forms.ToolStripButton tsButPublish;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel tsLblBoutID;
		/// <summary>
		/// Holds the typed bout number; GetQuickID reads and clears it.
		/// </summary>
		private System.Windows.Forms.ToolStripTextBox tsTxtBoutID;
		private System.Windows.Forms.ToolStripButton tsButBoutID;
		private System.Windows.Forms.ToolStripButton tsButRefresh;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		/// <summary>
		/// Enabled in MainWindow_Load; its interval is reset from the live results setting on each
		/// tick.
		/// </summary>
		private System.Windows.Forms.Timer liveResultsTimer;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statStatus;
		private System.Windows.Forms.ToolStripStatusLabel statusPadding;
		/// <summary>
		/// Visibility and text are rewritten by statusTimer_Tick; a double-click opens the live
		/// results settings.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel statPublish;
		private System.Windows.Forms.ToolStripStatusLabel statPublishODF;
		/// <summary>
		/// Its ticks refresh the live results and ODF labels in the status strip.
		/// </summary>
		private System.Windows.Forms.Timer statusTimer;
		private System.Windows.Forms.Panel panelMain;
		/// <summary>
		/// Holds one tab per opened event. UpdateViewWithTournament renames and refreshes the
		/// selected tab and closes tabs whose events are gone.
		/// </summary>
		private EventTabControl tabControlMain;
		private ValneTix.UI.Controls.PinPanel panelLeft;
		private System.Windows.Forms.Panel panelEvent;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Day filter, rebuilt on every redraw with the all-days text first and the sorted event
		/// days after it.
		/// </summary>
		private System.Windows.Forms.ComboBox cbShowEventDate;
		/// <summary>
		/// Its checked state is read during each redraw to leave out finished events.
		/// </summary>
		private System.Windows.Forms.CheckBox chkHideCompleted;
		private System.Windows.Forms.Panel panelTournTitle;
		private System.Windows.Forms.Button butEditTourn;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Rebuilt on every redraw with only the events that pass both filters; the earlier
		/// selection is restored by event ID.
		/// </summary>
		private ValneTix.UI.Controls.EventListBox lbEvents;
		/// <summary>
		/// The header box; its clicks and its labels' clicks go through OnControlCommand.
		/// </summary>
		private System.Windows.Forms.Panel titleBox;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblAuth;
		private System.Windows.Forms.Label lblTournName;
		private System.Windows.Forms.Label lblDates;
		private System.Windows.Forms.Label lblVenue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button butReimportComps;
		private System.Windows.Forms.Button butImportNotes;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button butImportEvent;
		private System.Windows.Forms.Button butCombine;
		private System.Windows.Forms.Button butRankings;
		private System.Windows.Forms.Button butReferees;
		private System.Windows.Forms.Button butCancelEvent;
		private System.Windows.Forms.Button butOrganizeEvents;
		private System.Windows.Forms.Button butNewEvent;
		/// <summary>
		/// Shown instead of panelEvent while no tournament is loaded; the two UpdateView methods
		/// switch between them.
		/// </summary>
		private System.Windows.Forms.Panel panelTournament;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button butNewTourn;
		private System.Windows.Forms.Button butLoad;
		private System.Windows.Forms.Button butFredTourn;
		private System.Windows.Forms.Button butNewUsfa;
		private System.Windows.Forms.Button butNewFIETourn;
		private System.Windows.Forms.OpenFileDialog openFredFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFredFileDialog;
		/// <summary>
		/// Sends the ODF keep-alive; enabled only while m_bGamesMode is set.
		/// </summary>
		private System.Windows.Forms.Timer kaTimer;

		#endregion
	}
}
