namespace ValneTix.UI.Forms {
	partial class MainWindow {
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.autosaveTimer = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileNewFred = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileNewUsfa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileNewFIE = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileExportFred = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileExportUsfa = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileExportFIE = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewEndTournTasks = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewFencerDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewClubDB = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewRefDB = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewDualScreen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewLiveResults = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewODFSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReports = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsSchedule = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsCompList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsScratchedList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsWDX = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportCheckInLog = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsCrossover = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsEntryChecklist = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuReportsResultSummary = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsMedalists = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsMedalsBy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsCountryRank = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsStatistics = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsNationsGrandPrix = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsFinancial = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuReportsRefUsage = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsRefHours = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsTrainer = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsFieChanges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsComms = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsBirthdates = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsFencerChanges = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsDailyResults = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsUsfaSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuReportsRatings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsQual = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsLPJS = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReportsParaEntries = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulk = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkRYC = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkSYC = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkRJCC = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkROC = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkIRC = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsBulkJOs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkY14 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkCombD2D3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsBulkSepD2D3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsBulkCheckAllMem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsPrintBlankForms = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsPrintSigns = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsReqFTLKey = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsSendODF = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsResetDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsMoveDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolsSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuToolsPrefs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpUsersGuide = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpClassChart = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpAgeChart = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpFTWebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpFTLive = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpFredWebsite = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpLicense = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpEnterKey = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelpLogFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsButSave = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.tsButFinishTourn = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsButFencerDB = new System.Windows.Forms.ToolStripButton();
			this.tsButClubDB = new System.Windows.Forms.ToolStripButton();
			this.tsButRefDB = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.tsButDualScreen = new System.Windows.Forms.ToolStripButton();
			this.tsButPublish = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsLblBoutID = new System.Windows.Forms.ToolStripLabel();
			this.tsTxtBoutID = new System.Windows.Forms.ToolStripTextBox();
			this.tsButBoutID = new System.Windows.Forms.ToolStripButton();
			this.tsButRefresh = new System.Windows.Forms.ToolStripButton();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.liveResultsTimer = new System.Windows.Forms.Timer(this.components);
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusPadding = new System.Windows.Forms.ToolStripStatusLabel();
			this.statPublish = new System.Windows.Forms.ToolStripStatusLabel();
			this.statPublishODF = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusTimer = new System.Windows.Forms.Timer(this.components);
			this.panelMain = new System.Windows.Forms.Panel();
			this.tabControlMain = new EventTabControl();
			this.panelLeft = new ValneTix.UI.Controls.PinPanel();
			this.panelEvent = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.cbShowEventDate = new System.Windows.Forms.ComboBox();
			this.chkHideCompleted = new System.Windows.Forms.CheckBox();
			this.panelTournTitle = new System.Windows.Forms.Panel();
			this.butEditTourn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lbEvents = new ValneTix.UI.Controls.EventListBox();
			this.titleBox = new System.Windows.Forms.Panel();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblAuth = new System.Windows.Forms.Label();
			this.lblTournName = new System.Windows.Forms.Label();
			this.lblDates = new System.Windows.Forms.Label();
			this.lblVenue = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.butReimportComps = new System.Windows.Forms.Button();
			this.butImportNotes = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.butImportEvent = new System.Windows.Forms.Button();
			this.butCombine = new System.Windows.Forms.Button();
			this.butRankings = new System.Windows.Forms.Button();
			this.butReferees = new System.Windows.Forms.Button();
			this.butCancelEvent = new System.Windows.Forms.Button();
			this.butOrganizeEvents = new System.Windows.Forms.Button();
			this.butNewEvent = new System.Windows.Forms.Button();
			this.panelTournament = new System.Windows.Forms.Panel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.butNewTourn = new System.Windows.Forms.Button();
			this.butLoad = new System.Windows.Forms.Button();
			this.butFredTourn = new System.Windows.Forms.Button();
			this.butNewUsfa = new System.Windows.Forms.Button();
			this.butNewFIETourn = new System.Windows.Forms.Button();
			this.openFredFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFredFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.kaTimer = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelEvent.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelTournTitle.SuspendLayout();
			this.titleBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelTournament.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// autosaveTimer
			// 
			this.autosaveTimer.Interval = 5000;
			this.autosaveTimer.Tick += new System.EventHandler(this.autosaveTimer_Tick);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuReports,
            this.mnuTools,
            this.mnuHelp});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFileNew,
            this.mnuFileNewFred,
            this.mnuFileNewUsfa,
            this.mnuFileNewFIE,
            this.toolStripMenuItem1,
            this.mnuFileOpen,
            this.mnuFileClose,
            this.toolStripSeparator,
            this.mnuFileSave,
            this.mnuFileSaveAs,
            this.toolStripSeparator2,
            this.mnuFileExportFred,
            this.mnuFileExportUsfa,
            this.mnuFileExportFIE,
            this.toolStripMenuItem6,
            this.mnuFileExit});
			this.mnuFile.Name = "mnuFile";
			resources.ApplyResources(this.mnuFile, "mnuFile");
			this.mnuFile.DropDownOpening += new System.EventHandler(this.mnuFile_DropDownOpening);
			// 
			// mnuFileNew
			// 
			this.mnuFileNew.Image = global::ValneTix.UI.Properties.Graphics.New;
			this.mnuFileNew.Name = "mnuFileNew";
			resources.ApplyResources(this.mnuFileNew, "mnuFileNew");
			this.mnuFileNew.Tag = "NewTourn";
			this.mnuFileNew.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileNewFred
			// 
			this.mnuFileNewFred.Image = global::ValneTix.UI.Properties.Graphics.AskFred;
			resources.ApplyResources(this.mnuFileNewFred, "mnuFileNewFred");
			this.mnuFileNewFred.Name = "mnuFileNewFred";
			this.mnuFileNewFred.Tag = "NewFredTourn";
			this.mnuFileNewFred.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileNewUsfa
			// 
			this.mnuFileNewUsfa.Image = global::ValneTix.UI.Properties.Graphics.UsfaSmall;
			this.mnuFileNewUsfa.Name = "mnuFileNewUsfa";
			resources.ApplyResources(this.mnuFileNewUsfa, "mnuFileNewUsfa");
			this.mnuFileNewUsfa.Tag = "NewUsfaTourn";
			this.mnuFileNewUsfa.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileNewFIE
			// 
			this.mnuFileNewFIE.Image = global::ValneTix.UI.Properties.Graphics.FIESmall;
			this.mnuFileNewFIE.Name = "mnuFileNewFIE";
			resources.ApplyResources(this.mnuFileNewFIE, "mnuFileNewFIE");
			this.mnuFileNewFIE.Tag = "NewFIETourn";
			this.mnuFileNewFIE.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Image = global::ValneTix.UI.Properties.Graphics.Open;
			this.mnuFileOpen.Name = "mnuFileOpen";
			resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
			this.mnuFileOpen.Tag = "LoadTourn";
			this.mnuFileOpen.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.Image = global::ValneTix.UI.Properties.Graphics.Close;
			this.mnuFileClose.Name = "mnuFileClose";
			resources.ApplyResources(this.mnuFileClose, "mnuFileClose");
			this.mnuFileClose.Tag = "CloseTourn";
			this.mnuFileClose.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Image = global::ValneTix.UI.Properties.Graphics.Save;
			resources.ApplyResources(this.mnuFileSave, "mnuFileSave");
			this.mnuFileSave.Name = "mnuFileSave";
			this.mnuFileSave.Tag = "SaveTourn";
			this.mnuFileSave.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Image = global::ValneTix.UI.Properties.Graphics.SaveAs;
			this.mnuFileSaveAs.Name = "mnuFileSaveAs";
			resources.ApplyResources(this.mnuFileSaveAs, "mnuFileSaveAs");
			this.mnuFileSaveAs.Tag = "SaveTournAs";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// mnuFileExportFred
			// 
			this.mnuFileExportFred.Image = global::ValneTix.UI.Properties.Graphics.AskFred;
			resources.ApplyResources(this.mnuFileExportFred, "mnuFileExportFred");
			this.mnuFileExportFred.Name = "mnuFileExportFred";
			this.mnuFileExportFred.Tag = "ExportToFred";
			this.mnuFileExportFred.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileExportUsfa
			// 
			this.mnuFileExportUsfa.Image = global::ValneTix.UI.Properties.Graphics.UsfaSmall;
			this.mnuFileExportUsfa.Name = "mnuFileExportUsfa";
			resources.ApplyResources(this.mnuFileExportUsfa, "mnuFileExportUsfa");
			this.mnuFileExportUsfa.Tag = "ExportToUsfa";
			this.mnuFileExportUsfa.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuFileExportFIE
			// 
			this.mnuFileExportFIE.Image = global::ValneTix.UI.Properties.Graphics.FIESmall;
			this.mnuFileExportFIE.Name = "mnuFileExportFIE";
			resources.ApplyResources(this.mnuFileExportFIE, "mnuFileExportFIE");
			this.mnuFileExportFIE.Tag = "ExportToFIE";
			this.mnuFileExportFIE.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Name = "mnuFileExit";
			resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
			this.mnuFileExit.Tag = "CloseApp";
			this.mnuFileExit.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewEndTournTasks,
            this.toolStripMenuItem8,
            this.mnuViewFencerDB,
            this.mnuViewClubDB,
            this.mnuViewRefDB,
            this.toolStripMenuItem2,
            this.mnuViewDualScreen,
            this.mnuViewLiveResults,
            this.mnuViewODFSettings});
			this.mnuView.Name = "mnuView";
			resources.ApplyResources(this.mnuView, "mnuView");
			this.mnuView.DropDownOpening += new System.EventHandler(this.mnuView_DropDownOpening);
			// 
			// mnuViewEndTournTasks
			// 
			this.mnuViewEndTournTasks.Image = global::ValneTix.UI.Properties.Graphics.Flag;
			resources.ApplyResources(this.mnuViewEndTournTasks, "mnuViewEndTournTasks");
			this.mnuViewEndTournTasks.Name = "mnuViewEndTournTasks";
			this.mnuViewEndTournTasks.Tag = "FinishTourn";
			this.mnuViewEndTournTasks.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
			// 
			// mnuViewFencerDB
			// 
			this.mnuViewFencerDB.Image = global::ValneTix.UI.Properties.Graphics.FencerDB;
			resources.ApplyResources(this.mnuViewFencerDB, "mnuViewFencerDB");
			this.mnuViewFencerDB.Name = "mnuViewFencerDB";
			this.mnuViewFencerDB.Tag = "FencerDB";
			this.mnuViewFencerDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuViewClubDB
			// 
			this.mnuViewClubDB.Image = global::ValneTix.UI.Properties.Graphics.ClubDB;
			resources.ApplyResources(this.mnuViewClubDB, "mnuViewClubDB");
			this.mnuViewClubDB.Name = "mnuViewClubDB";
			this.mnuViewClubDB.Tag = "ClubDB";
			this.mnuViewClubDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuViewRefDB
			// 
			this.mnuViewRefDB.Image = global::ValneTix.UI.Properties.Graphics.RefereeDB;
			resources.ApplyResources(this.mnuViewRefDB, "mnuViewRefDB");
			this.mnuViewRefDB.Name = "mnuViewRefDB";
			this.mnuViewRefDB.Tag = "RefereeDB";
			this.mnuViewRefDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
			// 
			// mnuViewDualScreen
			// 
			this.mnuViewDualScreen.Image = global::ValneTix.UI.Properties.Graphics.DualScreen;
			resources.ApplyResources(this.mnuViewDualScreen, "mnuViewDualScreen");
			this.mnuViewDualScreen.Name = "mnuViewDualScreen";
			this.mnuViewDualScreen.Tag = "DualScreen";
			this.mnuViewDualScreen.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuViewLiveResults
			// 
			this.mnuViewLiveResults.Image = global::ValneTix.UI.Properties.Graphics.LiveResults;
			this.mnuViewLiveResults.Name = "mnuViewLiveResults";
			resources.ApplyResources(this.mnuViewLiveResults, "mnuViewLiveResults");
			this.mnuViewLiveResults.Tag = "LiveResults";
			this.mnuViewLiveResults.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuViewODFSettings
			// 
			this.mnuViewODFSettings.Image = global::ValneTix.UI.Properties.Graphics.olyrings;
			this.mnuViewODFSettings.Name = "mnuViewODFSettings";
			resources.ApplyResources(this.mnuViewODFSettings, "mnuViewODFSettings");
			this.mnuViewODFSettings.Tag = "ODFSettings";
			this.mnuViewODFSettings.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReports
			// 
			this.mnuReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReportsSchedule,
            this.mnuReportsCompList,
            this.mnuReportsScratchedList,
            this.mnuReportsWDX,
            this.mnuReportCheckInLog,
            this.mnuReportsCrossover,
            this.mnuReportsEntryChecklist,
            this.toolStripMenuItem3,
            this.mnuReportsResultSummary,
            this.mnuReportsMedalists,
            this.mnuReportsMedalsBy,
            this.mnuReportsCountryRank,
            this.mnuReportsStatistics,
            this.mnuReportsNationsGrandPrix,
            this.mnuReportsFinancial,
            this.toolStripMenuItem4,
            this.mnuReportsRefUsage,
            this.mnuReportsRefHours,
            this.mnuReportsTrainer,
            this.mnuReportsComms,
            this.mnuReportsBirthdates,
            this.mnuReportsFencerChanges,
            this.mnuReportsFieChanges,
            this.mnuReportsDailyResults,
            this.mnuReportsUsfaSep,
            this.mnuReportsRatings,
            this.mnuReportsQual,
            this.mnuReportsLPJS,
            this.mnuReportsParaEntries});
			resources.ApplyResources(this.mnuReports, "mnuReports");
			this.mnuReports.Name = "mnuReports";
			this.mnuReports.DropDownOpening += new System.EventHandler(this.mnuReports_DropDownOpening);
			// 
			// mnuReportsSchedule
			// 
			this.mnuReportsSchedule.Image = global::ValneTix.UI.Properties.Graphics.Calendar;
			resources.ApplyResources(this.mnuReportsSchedule, "mnuReportsSchedule");
			this.mnuReportsSchedule.Name = "mnuReportsSchedule";
			this.mnuReportsSchedule.Tag = "EventSched";
			this.mnuReportsSchedule.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsCompList
			// 
			this.mnuReportsCompList.Image = global::ValneTix.UI.Properties.Graphics.CompList;
			resources.ApplyResources(this.mnuReportsCompList, "mnuReportsCompList");
			this.mnuReportsCompList.Name = "mnuReportsCompList";
			this.mnuReportsCompList.Tag = "CompReport";
			this.mnuReportsCompList.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsScratchedList
			// 
			this.mnuReportsScratchedList.Image = global::ValneTix.UI.Properties.Graphics.Scratch;
			this.mnuReportsScratchedList.Name = "mnuReportsScratchedList";
			resources.ApplyResources(this.mnuReportsScratchedList, "mnuReportsScratchedList");
			this.mnuReportsScratchedList.Tag = "ScratchedFencerList";
			this.mnuReportsScratchedList.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsWDX
			// 
			this.mnuReportsWDX.Name = "mnuReportsWDX";
			resources.ApplyResources(this.mnuReportsWDX, "mnuReportsWDX");
			this.mnuReportsWDX.Tag = "WDXReport";
			this.mnuReportsWDX.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportCheckInLog
			// 
			this.mnuReportCheckInLog.Name = "mnuReportCheckInLog";
			resources.ApplyResources(this.mnuReportCheckInLog, "mnuReportCheckInLog");
			this.mnuReportCheckInLog.Tag = "CheckInLog";
			this.mnuReportCheckInLog.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsCrossover
			// 
			this.mnuReportsCrossover.Name = "mnuReportsCrossover";
			resources.ApplyResources(this.mnuReportsCrossover, "mnuReportsCrossover");
			this.mnuReportsCrossover.Tag = "CrossoverReport";
			this.mnuReportsCrossover.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsEntryChecklist
			// 
			this.mnuReportsEntryChecklist.Name = "mnuReportsEntryChecklist";
			resources.ApplyResources(this.mnuReportsEntryChecklist, "mnuReportsEntryChecklist");
			this.mnuReportsEntryChecklist.Tag = "EntryChecklist";
			this.mnuReportsEntryChecklist.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
			// 
			// mnuReportsResultSummary
			// 
			this.mnuReportsResultSummary.Image = global::ValneTix.UI.Properties.Graphics.Flag;
			resources.ApplyResources(this.mnuReportsResultSummary, "mnuReportsResultSummary");
			this.mnuReportsResultSummary.Name = "mnuReportsResultSummary";
			this.mnuReportsResultSummary.Tag = "ResultsReport";
			this.mnuReportsResultSummary.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsMedalists
			// 
			this.mnuReportsMedalists.Image = global::ValneTix.UI.Properties.Graphics.Medal2;
			this.mnuReportsMedalists.Name = "mnuReportsMedalists";
			resources.ApplyResources(this.mnuReportsMedalists, "mnuReportsMedalists");
			this.mnuReportsMedalists.Tag = "MedalistReport";
			this.mnuReportsMedalists.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsMedalsBy
			// 
			this.mnuReportsMedalsBy.Image = global::ValneTix.UI.Properties.Graphics.medal;
			this.mnuReportsMedalsBy.Name = "mnuReportsMedalsBy";
			resources.ApplyResources(this.mnuReportsMedalsBy, "mnuReportsMedalsBy");
			this.mnuReportsMedalsBy.Tag = "MedalsBy";
			this.mnuReportsMedalsBy.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsCountryRank
			// 
			this.mnuReportsCountryRank.Image = global::ValneTix.UI.Properties.Graphics.globe;
			this.mnuReportsCountryRank.Name = "mnuReportsCountryRank";
			resources.ApplyResources(this.mnuReportsCountryRank, "mnuReportsCountryRank");
			this.mnuReportsCountryRank.Tag = "CountryRank";
			this.mnuReportsCountryRank.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsStatistics
			// 
			this.mnuReportsStatistics.Image = global::ValneTix.UI.Properties.Graphics.Sum;
			this.mnuReportsStatistics.Name = "mnuReportsStatistics";
			resources.ApplyResources(this.mnuReportsStatistics, "mnuReportsStatistics");
			this.mnuReportsStatistics.Tag = "Statistics";
			this.mnuReportsStatistics.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsNationsGrandPrix
			// 
			this.mnuReportsNationsGrandPrix.Name = "mnuReportsNationsGrandPrix";
			resources.ApplyResources(this.mnuReportsNationsGrandPrix, "mnuReportsNationsGrandPrix");
			this.mnuReportsNationsGrandPrix.Tag = "NationsGrandPrix";
			this.mnuReportsNationsGrandPrix.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsFinancial
			// 
			this.mnuReportsFinancial.Image = global::ValneTix.UI.Properties.Graphics.Dollar;
			resources.ApplyResources(this.mnuReportsFinancial, "mnuReportsFinancial");
			this.mnuReportsFinancial.Name = "mnuReportsFinancial";
			this.mnuReportsFinancial.Tag = "FinReport";
			this.mnuReportsFinancial.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
			// 
			// mnuReportsRefUsage
			// 
			this.mnuReportsRefUsage.Image = global::ValneTix.UI.Properties.Graphics.Referee;
			resources.ApplyResources(this.mnuReportsRefUsage, "mnuReportsRefUsage");
			this.mnuReportsRefUsage.Name = "mnuReportsRefUsage";
			this.mnuReportsRefUsage.Tag = "RefUsageReport";
			this.mnuReportsRefUsage.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsRefHours
			// 
			this.mnuReportsRefHours.Image = global::ValneTix.UI.Properties.Graphics.Referee;
			this.mnuReportsRefHours.Name = "mnuReportsRefHours";
			resources.ApplyResources(this.mnuReportsRefHours, "mnuReportsRefHours");
			this.mnuReportsRefHours.Tag = "RefHoursReport";
			this.mnuReportsRefHours.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsTrainer
			// 
			this.mnuReportsTrainer.Name = "mnuReportsTrainer";
			resources.ApplyResources(this.mnuReportsTrainer, "mnuReportsTrainer");
			this.mnuReportsTrainer.Tag = "TrainersReport";
			this.mnuReportsTrainer.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsFieChanges
			// 
			this.mnuReportsFieChanges.Name = "mnuReportsFieChanges";
			resources.ApplyResources(this.mnuReportsFieChanges, "mnuReportsFieChanges");
			this.mnuReportsFieChanges.Tag = "DTChangeReports";
			this.mnuReportsFieChanges.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsComms
			// 
			this.mnuReportsComms.Name = "mnuReportsComms";
			resources.ApplyResources(this.mnuReportsComms, "mnuReportsComms");
			this.mnuReportsComms.Tag = "OfficialComms";
			this.mnuReportsComms.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsBirthdates
			// 
			this.mnuReportsBirthdates.Name = "mnuReportsBirthdates";
			resources.ApplyResources(this.mnuReportsBirthdates, "mnuReportsBirthdates");
			this.mnuReportsBirthdates.Tag = "BDVerifiedReport";
			this.mnuReportsBirthdates.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsFencerChanges
			// 
			this.mnuReportsFencerChanges.Name = "mnuReportsFencerChanges";
			resources.ApplyResources(this.mnuReportsFencerChanges, "mnuReportsFencerChanges");
			this.mnuReportsFencerChanges.Tag = "FencerChangeReport";
			this.mnuReportsFencerChanges.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsDailyResults
			// 
			this.mnuReportsDailyResults.Name = "mnuReportsDailyResults";
			resources.ApplyResources(this.mnuReportsDailyResults, "mnuReportsDailyResults");
			this.mnuReportsDailyResults.Tag = "DailyResultsReport";
			this.mnuReportsDailyResults.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsUsfaSep
			// 
			this.mnuReportsUsfaSep.Name = "mnuReportsUsfaSep";
			resources.ApplyResources(this.mnuReportsUsfaSep, "mnuReportsUsfaSep");
			// 
			// mnuReportsRatings
			// 
			this.mnuReportsRatings.Image = global::ValneTix.UI.Properties.Graphics.RatingChange;
			resources.ApplyResources(this.mnuReportsRatings, "mnuReportsRatings");
			this.mnuReportsRatings.Name = "mnuReportsRatings";
			this.mnuReportsRatings.Tag = "RatingsReport";
			this.mnuReportsRatings.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsQual
			// 
			this.mnuReportsQual.Image = global::ValneTix.UI.Properties.Graphics.Star;
			resources.ApplyResources(this.mnuReportsQual, "mnuReportsQual");
			this.mnuReportsQual.Name = "mnuReportsQual";
			this.mnuReportsQual.Tag = "QualReport";
			this.mnuReportsQual.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsLPJS
			// 
			this.mnuReportsLPJS.Image = global::ValneTix.UI.Properties.Graphics.LP;
			this.mnuReportsLPJS.Name = "mnuReportsLPJS";
			resources.ApplyResources(this.mnuReportsLPJS, "mnuReportsLPJS");
			this.mnuReportsLPJS.Tag = "LPJSReport";
			this.mnuReportsLPJS.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuReportsParaEntries
			// 
			this.mnuReportsParaEntries.Name = "mnuReportsParaEntries";
			resources.ApplyResources(this.mnuReportsParaEntries, "mnuReportsParaEntries");
			this.mnuReportsParaEntries.Tag = "ParaEntriesByNation";
			this.mnuReportsParaEntries.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuTools
			// 
			this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsBulk,
            this.mnuToolsPrintBlankForms,
            this.mnuToolsPrintSigns,
            this.toolStripMenuItem12,
            this.mnuToolsReqFTLKey,
            this.mnuToolsSendODF,
            this.toolStripMenuItem10,
            this.mnuToolsResetDatabase,
            this.mnuToolsMoveDatabase,
            this.mnuToolsSep,
            this.mnuToolsPrefs});
			this.mnuTools.Name = "mnuTools";
			resources.ApplyResources(this.mnuTools, "mnuTools");
			this.mnuTools.DropDownOpening += new System.EventHandler(this.mnuTools_DropDownOpening);
			// 
			// mnuToolsBulk
			// 
			this.mnuToolsBulk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuToolsBulkRYC,
            this.mnuToolsBulkSYC,
            this.mnuToolsBulkRJCC,
            this.mnuToolsBulkROC,
            this.mnuToolsBulkIRC,
            this.toolStripMenuItem11,
            this.mnuToolsBulkJOs,
            this.mnuToolsBulkY14,
            this.mnuToolsBulkCombD2D3,
            this.mnuToolsBulkSepD2D3,
            this.toolStripMenuItem13,
            this.mnuToolsBulkCheckAllMem});
			this.mnuToolsBulk.Name = "mnuToolsBulk";
			resources.ApplyResources(this.mnuToolsBulk, "mnuToolsBulk");
			this.mnuToolsBulk.Tag = "";
			// 
			// mnuToolsBulkRYC
			// 
			this.mnuToolsBulkRYC.Name = "mnuToolsBulkRYC";
			resources.ApplyResources(this.mnuToolsBulkRYC, "mnuToolsBulkRYC");
			this.mnuToolsBulkRYC.Tag = "BulkRYC";
			this.mnuToolsBulkRYC.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkSYC
			// 
			this.mnuToolsBulkSYC.Name = "mnuToolsBulkSYC";
			resources.ApplyResources(this.mnuToolsBulkSYC, "mnuToolsBulkSYC");
			this.mnuToolsBulkSYC.Tag = "BulkSYC";
			this.mnuToolsBulkSYC.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkRJCC
			// 
			this.mnuToolsBulkRJCC.Name = "mnuToolsBulkRJCC";
			resources.ApplyResources(this.mnuToolsBulkRJCC, "mnuToolsBulkRJCC");
			this.mnuToolsBulkRJCC.Tag = "BulkRJCC";
			this.mnuToolsBulkRJCC.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkROC
			// 
			this.mnuToolsBulkROC.Name = "mnuToolsBulkROC";
			resources.ApplyResources(this.mnuToolsBulkROC, "mnuToolsBulkROC");
			this.mnuToolsBulkROC.Tag = "BulkROC";
			this.mnuToolsBulkROC.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkIRC
			// 
			this.mnuToolsBulkIRC.Name = "mnuToolsBulkIRC";
			resources.ApplyResources(this.mnuToolsBulkIRC, "mnuToolsBulkIRC");
			this.mnuToolsBulkIRC.Tag = "BulkIRC";
			this.mnuToolsBulkIRC.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
			// 
			// mnuToolsBulkJOs
			// 
			this.mnuToolsBulkJOs.Name = "mnuToolsBulkJOs";
			resources.ApplyResources(this.mnuToolsBulkJOs, "mnuToolsBulkJOs");
			this.mnuToolsBulkJOs.Tag = "SetupJOs";
			this.mnuToolsBulkJOs.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkY14
			// 
			this.mnuToolsBulkY14.Name = "mnuToolsBulkY14";
			resources.ApplyResources(this.mnuToolsBulkY14, "mnuToolsBulkY14");
			this.mnuToolsBulkY14.Tag = "SetupY14";
			this.mnuToolsBulkY14.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkCombD2D3
			// 
			this.mnuToolsBulkCombD2D3.Name = "mnuToolsBulkCombD2D3";
			resources.ApplyResources(this.mnuToolsBulkCombD2D3, "mnuToolsBulkCombD2D3");
			this.mnuToolsBulkCombD2D3.Tag = "SetupCombD2D3";
			this.mnuToolsBulkCombD2D3.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsBulkSepD2D3
			// 
			this.mnuToolsBulkSepD2D3.Name = "mnuToolsBulkSepD2D3";
			resources.ApplyResources(this.mnuToolsBulkSepD2D3, "mnuToolsBulkSepD2D3");
			this.mnuToolsBulkSepD2D3.Tag = "SetupSepD2D3";
			this.mnuToolsBulkSepD2D3.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
			// 
			// mnuToolsBulkCheckAllMem
			// 
			this.mnuToolsBulkCheckAllMem.Name = "mnuToolsBulkCheckAllMem";
			resources.ApplyResources(this.mnuToolsBulkCheckAllMem, "mnuToolsBulkCheckAllMem");
			this.mnuToolsBulkCheckAllMem.Tag = "CheckAllMems";
			this.mnuToolsBulkCheckAllMem.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsPrintBlankForms
			// 
			this.mnuToolsPrintBlankForms.Name = "mnuToolsPrintBlankForms";
			resources.ApplyResources(this.mnuToolsPrintBlankForms, "mnuToolsPrintBlankForms");
			this.mnuToolsPrintBlankForms.Tag = "BlankForms";
			this.mnuToolsPrintBlankForms.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsPrintSigns
			// 
			this.mnuToolsPrintSigns.Name = "mnuToolsPrintSigns";
			resources.ApplyResources(this.mnuToolsPrintSigns, "mnuToolsPrintSigns");
			this.mnuToolsPrintSigns.Tag = "EventSigns";
			this.mnuToolsPrintSigns.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
			// 
			// mnuToolsReqFTLKey
			// 
			this.mnuToolsReqFTLKey.Name = "mnuToolsReqFTLKey";
			resources.ApplyResources(this.mnuToolsReqFTLKey, "mnuToolsReqFTLKey");
			this.mnuToolsReqFTLKey.Click += new System.EventHandler(this.mnuToolsReqFTLKey_Click);
			// 
			// mnuToolsSendODF
			// 
			this.mnuToolsSendODF.Image = global::ValneTix.UI.Properties.Graphics.olyrings;
			this.mnuToolsSendODF.Name = "mnuToolsSendODF";
			resources.ApplyResources(this.mnuToolsSendODF, "mnuToolsSendODF");
			this.mnuToolsSendODF.Tag = "SendODF";
			this.mnuToolsSendODF.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
			// 
			// mnuToolsResetDatabase
			// 
			this.mnuToolsResetDatabase.Name = "mnuToolsResetDatabase";
			resources.ApplyResources(this.mnuToolsResetDatabase, "mnuToolsResetDatabase");
			this.mnuToolsResetDatabase.Tag = "ResetDB";
			this.mnuToolsResetDatabase.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsMoveDatabase
			// 
			this.mnuToolsMoveDatabase.Name = "mnuToolsMoveDatabase";
			resources.ApplyResources(this.mnuToolsMoveDatabase, "mnuToolsMoveDatabase");
			this.mnuToolsMoveDatabase.Tag = "MoveDB";
			this.mnuToolsMoveDatabase.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuToolsSep
			// 
			this.mnuToolsSep.Name = "mnuToolsSep";
			resources.ApplyResources(this.mnuToolsSep, "mnuToolsSep");
			// 
			// mnuToolsPrefs
			// 
			this.mnuToolsPrefs.Name = "mnuToolsPrefs";
			resources.ApplyResources(this.mnuToolsPrefs, "mnuToolsPrefs");
			this.mnuToolsPrefs.Tag = "Prefs";
			this.mnuToolsPrefs.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelp
			// 
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpUsersGuide,
            this.toolStripSeparator5,
            this.mnuHelpClassChart,
            this.mnuHelpAgeChart,
            this.mnuHelpSep,
            this.mnuHelpFTWebsite,
            this.mnuHelpFTLive,
            this.mnuHelpFredWebsite,
            this.toolStripMenuItem5,
            this.mnuHelpLicense,
            this.mnuHelpEnterKey,
            this.mnuHelpLogFolder,
            this.toolStripMenuItem7,
            this.mnuHelpAbout});
			this.mnuHelp.Name = "mnuHelp";
			resources.ApplyResources(this.mnuHelp, "mnuHelp");
			this.mnuHelp.DropDownOpening += new System.EventHandler(this.mnuHelp_DropDownOpening);
			// 
			// mnuHelpUsersGuide
			// 
			this.mnuHelpUsersGuide.Name = "mnuHelpUsersGuide";
			resources.ApplyResources(this.mnuHelpUsersGuide, "mnuHelpUsersGuide");
			this.mnuHelpUsersGuide.Tag = "UsersGuide";
			this.mnuHelpUsersGuide.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
			// 
			// mnuHelpClassChart
			// 
			this.mnuHelpClassChart.Name = "mnuHelpClassChart";
			resources.ApplyResources(this.mnuHelpClassChart, "mnuHelpClassChart");
			this.mnuHelpClassChart.Tag = "ClassChart";
			this.mnuHelpClassChart.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpAgeChart
			// 
			this.mnuHelpAgeChart.Name = "mnuHelpAgeChart";
			resources.ApplyResources(this.mnuHelpAgeChart, "mnuHelpAgeChart");
			this.mnuHelpAgeChart.Tag = "AgeChart";
			this.mnuHelpAgeChart.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpSep
			// 
			this.mnuHelpSep.Name = "mnuHelpSep";
			resources.ApplyResources(this.mnuHelpSep, "mnuHelpSep");
			// 
			// mnuHelpFTWebsite
			// 
			this.mnuHelpFTWebsite.Name = "mnuHelpFTWebsite";
			resources.ApplyResources(this.mnuHelpFTWebsite, "mnuHelpFTWebsite");
			this.mnuHelpFTWebsite.Tag = "FTWebsite";
			this.mnuHelpFTWebsite.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpFTLive
			// 
			this.mnuHelpFTLive.Name = "mnuHelpFTLive";
			resources.ApplyResources(this.mnuHelpFTLive, "mnuHelpFTLive");
			this.mnuHelpFTLive.Tag = "FTLWebsite";
			this.mnuHelpFTLive.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpFredWebsite
			// 
			this.mnuHelpFredWebsite.Name = "mnuHelpFredWebsite";
			resources.ApplyResources(this.mnuHelpFredWebsite, "mnuHelpFredWebsite");
			this.mnuHelpFredWebsite.Tag = "FredWebsite";
			this.mnuHelpFredWebsite.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
			// 
			// mnuHelpLicense
			// 
			this.mnuHelpLicense.Name = "mnuHelpLicense";
			resources.ApplyResources(this.mnuHelpLicense, "mnuHelpLicense");
			this.mnuHelpLicense.Tag = "LicenseInfo";
			this.mnuHelpLicense.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpEnterKey
			// 
			this.mnuHelpEnterKey.Name = "mnuHelpEnterKey";
			resources.ApplyResources(this.mnuHelpEnterKey, "mnuHelpEnterKey");
			this.mnuHelpEnterKey.Tag = "RegKey";
			this.mnuHelpEnterKey.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// mnuHelpLogFolder
			// 
			this.mnuHelpLogFolder.Name = "mnuHelpLogFolder";
			resources.ApplyResources(this.mnuHelpLogFolder, "mnuHelpLogFolder");
			this.mnuHelpLogFolder.Click += new System.EventHandler(this.mnuHelpLogFolder_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Name = "mnuHelpAbout";
			resources.ApplyResources(this.mnuHelpAbout, "mnuHelpAbout");
			this.mnuHelpAbout.Tag = "About";
			this.mnuHelpAbout.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButSave,
            this.toolStripSeparator7,
            this.tsButFinishTourn,
            this.toolStripSeparator6,
            this.tsButFencerDB,
            this.tsButClubDB,
            this.tsButRefDB,
            this.toolStripSeparator9,
            this.tsButDualScreen,
            this.tsButPublish,
            this.toolStripSeparator1,
            this.tsLblBoutID,
            this.tsTxtBoutID,
            this.tsButBoutID,
            this.tsButRefresh});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// tsButSave
			// 
			this.tsButSave.Image = global::ValneTix.UI.Properties.Graphics.Save;
			resources.ApplyResources(this.tsButSave, "tsButSave");
			this.tsButSave.Name = "tsButSave";
			this.tsButSave.Tag = "SaveTourn";
			this.tsButSave.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
			// 
			// tsButFinishTourn
			// 
			this.tsButFinishTourn.Image = global::ValneTix.UI.Properties.Graphics.Flag;
			resources.ApplyResources(this.tsButFinishTourn, "tsButFinishTourn");
			this.tsButFinishTourn.Name = "tsButFinishTourn";
			this.tsButFinishTourn.Tag = "FinishTourn";
			this.tsButFinishTourn.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
			// 
			// tsButFencerDB
			// 
			this.tsButFencerDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButFencerDB.Image = global::ValneTix.UI.Properties.Graphics.FencerDB;
			resources.ApplyResources(this.tsButFencerDB, "tsButFencerDB");
			this.tsButFencerDB.Name = "tsButFencerDB";
			this.tsButFencerDB.Tag = "FencerDB";
			this.tsButFencerDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// tsButClubDB
			// 
			this.tsButClubDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButClubDB.Image = global::ValneTix.UI.Properties.Graphics.ClubDB;
			resources.ApplyResources(this.tsButClubDB, "tsButClubDB");
			this.tsButClubDB.Name = "tsButClubDB";
			this.tsButClubDB.Tag = "ClubDB";
			this.tsButClubDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// tsButRefDB
			// 
			this.tsButRefDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButRefDB.Image = global::ValneTix.UI.Properties.Graphics.RefereeDB;
			resources.ApplyResources(this.tsButRefDB, "tsButRefDB");
			this.tsButRefDB.Name = "tsButRefDB";
			this.tsButRefDB.Tag = "RefereeDB";
			this.tsButRefDB.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
			// 
			// tsButDualScreen
			// 
			this.tsButDualScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButDualScreen.Image = global::ValneTix.UI.Properties.Graphics.DualScreen;
			resources.ApplyResources(this.tsButDualScreen, "tsButDualScreen");
			this.tsButDualScreen.Name = "tsButDualScreen";
			this.tsButDualScreen.Tag = "DualScreen";
			this.tsButDualScreen.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// tsButPublish
			// 
			this.tsButPublish.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButPublish.Image = global::ValneTix.UI.Properties.Graphics.LiveResults;
			this.tsButPublish.Name = "tsButPublish";
			resources.ApplyResources(this.tsButPublish, "tsButPublish");
			this.tsButPublish.Tag = "LiveResults";
			this.tsButPublish.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// tsLblBoutID
			// 
			this.tsLblBoutID.Name = "tsLblBoutID";
			resources.ApplyResources(this.tsLblBoutID, "tsLblBoutID");
			// 
			// tsTxtBoutID
			// 
			this.tsTxtBoutID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.tsTxtBoutID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.tsTxtBoutID, "tsTxtBoutID");
			this.tsTxtBoutID.Name = "tsTxtBoutID";
			this.tsTxtBoutID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsTxtBoutID_KeyUp);
			// 
			// tsButBoutID
			// 
			this.tsButBoutID.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButBoutID.Image = global::ValneTix.UI.Properties.Graphics.GoBut;
			resources.ApplyResources(this.tsButBoutID, "tsButBoutID");
			this.tsButBoutID.Name = "tsButBoutID";
			this.tsButBoutID.Tag = "EnterBoutID";
			this.tsButBoutID.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// tsButRefresh
			// 
			this.tsButRefresh.Image = global::ValneTix.UI.Properties.Graphics.Refresh;
			resources.ApplyResources(this.tsButRefresh, "tsButRefresh");
			this.tsButRefresh.Name = "tsButRefresh";
			this.tsButRefresh.Tag = "UpdateView";
			this.tsButRefresh.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// notifyIcon
			// 
			this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			resources.ApplyResources(this.notifyIcon, "notifyIcon");
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// liveResultsTimer
			// 
			this.liveResultsTimer.Interval = 300000;
			this.liveResultsTimer.Tick += new System.EventHandler(this.liveResultsTimer_Tick);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statStatus,
            this.statusPadding,
            this.statPublish,
            this.statPublishODF});
			resources.ApplyResources(this.statusStrip, "statusStrip");
			this.statusStrip.Name = "statusStrip";
			// 
			// statStatus
			// 
			this.statStatus.Name = "statStatus";
			resources.ApplyResources(this.statStatus, "statStatus");
			// 
			// statusPadding
			// 
			this.statusPadding.Name = "statusPadding";
			resources.ApplyResources(this.statusPadding, "statusPadding");
			this.statusPadding.Spring = true;
			// 
			// statPublish
			// 
			resources.ApplyResources(this.statPublish, "statPublish");
			this.statPublish.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.statPublish.DoubleClickEnabled = true;
			this.statPublish.Image = global::ValneTix.UI.Properties.Graphics.LiveResults;
			this.statPublish.Name = "statPublish";
			this.statPublish.DoubleClick += new System.EventHandler(this.statPublish_DoubleClick);
			// 
			// statPublishODF
			// 
			this.statPublishODF.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
			this.statPublishODF.Image = global::ValneTix.UI.Properties.Resources.olyrings;
			this.statPublishODF.Name = "statPublishODF";
			resources.ApplyResources(this.statPublishODF, "statPublishODF");
			this.statPublishODF.DoubleClick += new System.EventHandler(this.statPublishODF_DoubleClick);
			// 
			// statusTimer
			// 
			this.statusTimer.Enabled = true;
			this.statusTimer.Interval = 1000;
			this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
			// 
			// panelMain
			// 
			resources.ApplyResources(this.panelMain, "panelMain");
			this.panelMain.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.panelMain.Controls.Add(this.tabControlMain);
			this.panelMain.Name = "panelMain";
			// 
			// tabControlMain
			// 
			resources.ApplyResources(this.tabControlMain, "tabControlMain");
			this.tabControlMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControlMain.Multiline = true;
			this.tabControlMain.Name = "tabControlMain";
			this.tabControlMain.SelectedIndex = 0;
			this.tabControlMain.TabStop = false;
			this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);
			// 
			// panelLeft
			// 
			this.panelLeft.BackColor = System.Drawing.SystemColors.Control;
			this.panelLeft.Caption = "Tournament";
			this.panelLeft.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.panelLeft.CollapseRight = false;
			this.panelLeft.Controls.Add(this.panelEvent);
			this.panelLeft.Controls.Add(this.panelTournament);
			resources.ApplyResources(this.panelLeft, "panelLeft");
			this.panelLeft.LeftPanel = null;
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.ShowWidth = 200;
			// 
			// panelEvent
			// 
			this.panelEvent.Controls.Add(this.panel2);
			this.panelEvent.Controls.Add(this.panel1);
			resources.ApplyResources(this.panelEvent, "panelEvent");
			this.panelEvent.Name = "panelEvent";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.cbShowEventDate);
			this.panel2.Controls.Add(this.chkHideCompleted);
			this.panel2.Controls.Add(this.panelTournTitle);
			this.panel2.Controls.Add(this.lbEvents);
			this.panel2.Controls.Add(this.titleBox);
			this.panel2.Controls.Add(this.label1);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cbShowEventDate
			// 
			this.cbShowEventDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbShowEventDate.FormattingEnabled = true;
			resources.ApplyResources(this.cbShowEventDate, "cbShowEventDate");
			this.cbShowEventDate.Name = "cbShowEventDate";
			this.cbShowEventDate.SelectedIndexChanged += new System.EventHandler(this.cbShowEventDate_SelectedIndexChanged);
			this.cbShowEventDate.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbShowEventDate_Format);
			// 
			// chkHideCompleted
			// 
			resources.ApplyResources(this.chkHideCompleted, "chkHideCompleted");
			this.chkHideCompleted.Name = "chkHideCompleted";
			this.chkHideCompleted.Tag = "HideCompleted";
			this.chkHideCompleted.UseVisualStyleBackColor = true;
			this.chkHideCompleted.CheckedChanged += new System.EventHandler(this.chkHideCompleted_CheckedChanged);
			// 
			// panelTournTitle
			// 
			this.panelTournTitle.BackColor = System.Drawing.Color.DarkBlue;
			this.panelTournTitle.Controls.Add(this.butEditTourn);
			this.panelTournTitle.Controls.Add(this.label2);
			resources.ApplyResources(this.panelTournTitle, "panelTournTitle");
			this.panelTournTitle.Name = "panelTournTitle";
			// 
			// butEditTourn
			// 
			resources.ApplyResources(this.butEditTourn, "butEditTourn");
			this.butEditTourn.BackColor = System.Drawing.SystemColors.Control;
			this.butEditTourn.Name = "butEditTourn";
			this.butEditTourn.Tag = "EditTourn";
			this.butEditTourn.UseVisualStyleBackColor = false;
			this.butEditTourn.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Name = "label2";
			// 
			// lbEvents
			// 
			resources.ApplyResources(this.lbEvents, "lbEvents");
			this.lbEvents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbEvents.FormattingEnabled = true;
			this.lbEvents.Name = "lbEvents";
			this.lbEvents.Tag = "ShowEvent";
			this.lbEvents.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbEvents_Format);
			this.lbEvents.DoubleClick += new System.EventHandler(this.OnControlCommand);
			// 
			// titleBox
			// 
			resources.ApplyResources(this.titleBox, "titleBox");
			this.titleBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.titleBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.titleBox.Controls.Add(this.lblLocation);
			this.titleBox.Controls.Add(this.lblAuth);
			this.titleBox.Controls.Add(this.lblTournName);
			this.titleBox.Controls.Add(this.lblDates);
			this.titleBox.Controls.Add(this.lblVenue);
			this.titleBox.Name = "titleBox";
			this.titleBox.Tag = "EditTourn";
			// 
			// lblLocation
			// 
			resources.ApplyResources(this.lblLocation, "lblLocation");
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Tag = "EditTourn";
			this.lblLocation.UseMnemonic = false;
			// 
			// lblAuth
			// 
			resources.ApplyResources(this.lblAuth, "lblAuth");
			this.lblAuth.Name = "lblAuth";
			this.lblAuth.Tag = "EditTourn";
			// 
			// lblTournName
			// 
			resources.ApplyResources(this.lblTournName, "lblTournName");
			this.lblTournName.AutoEllipsis = true;
			this.lblTournName.Name = "lblTournName";
			this.lblTournName.Tag = "EditTourn";
			this.lblTournName.UseMnemonic = false;
			// 
			// lblDates
			// 
			resources.ApplyResources(this.lblDates, "lblDates");
			this.lblDates.Name = "lblDates";
			this.lblDates.Tag = "EditTourn";
			// 
			// lblVenue
			// 
			resources.ApplyResources(this.lblVenue, "lblVenue");
			this.lblVenue.Name = "lblVenue";
			this.lblVenue.Tag = "EditTourn";
			this.lblVenue.UseMnemonic = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.butReimportComps);
			this.panel1.Controls.Add(this.butImportNotes);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.butImportEvent);
			this.panel1.Controls.Add(this.butCombine);
			this.panel1.Controls.Add(this.butRankings);
			this.panel1.Controls.Add(this.butReferees);
			this.panel1.Controls.Add(this.butCancelEvent);
			this.panel1.Controls.Add(this.butOrganizeEvents);
			this.panel1.Controls.Add(this.butNewEvent);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// butReimportComps
			// 
			resources.ApplyResources(this.butReimportComps, "butReimportComps");
			this.butReimportComps.Name = "butReimportComps";
			this.butReimportComps.Tag = "ReimportComps";
			this.butReimportComps.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butImportNotes
			// 
			resources.ApplyResources(this.butImportNotes, "butImportNotes");
			this.butImportNotes.Name = "butImportNotes";
			this.butImportNotes.Tag = "ImportNotes";
			this.butImportNotes.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// butImportEvent
			// 
			resources.ApplyResources(this.butImportEvent, "butImportEvent");
			this.butImportEvent.Name = "butImportEvent";
			this.butImportEvent.Tag = "ImportEvents";
			this.butImportEvent.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butCombine
			// 
			resources.ApplyResources(this.butCombine, "butCombine");
			this.butCombine.Name = "butCombine";
			this.butCombine.Tag = "CombineEvents";
			this.butCombine.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butRankings
			// 
			resources.ApplyResources(this.butRankings, "butRankings");
			this.butRankings.Name = "butRankings";
			this.butRankings.Tag = "ImportRanks";
			this.butRankings.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butReferees
			// 
			resources.ApplyResources(this.butReferees, "butReferees");
			this.butReferees.Name = "butReferees";
			this.butReferees.Tag = "TournRefs";
			this.butReferees.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butCancelEvent
			// 
			resources.ApplyResources(this.butCancelEvent, "butCancelEvent");
			this.butCancelEvent.Name = "butCancelEvent";
			this.butCancelEvent.Tag = "CancelEvent";
			this.butCancelEvent.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butOrganizeEvents
			// 
			resources.ApplyResources(this.butOrganizeEvents, "butOrganizeEvents");
			this.butOrganizeEvents.Name = "butOrganizeEvents";
			this.butOrganizeEvents.Tag = "OrgEvents";
			this.butOrganizeEvents.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butNewEvent
			// 
			resources.ApplyResources(this.butNewEvent, "butNewEvent");
			this.butNewEvent.Name = "butNewEvent";
			this.butNewEvent.Tag = "NewEvent";
			this.butNewEvent.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// panelTournament
			// 
			resources.ApplyResources(this.panelTournament, "panelTournament");
			this.panelTournament.Controls.Add(this.flowLayoutPanel1);
			this.panelTournament.Name = "panelTournament";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.butNewTourn);
			this.flowLayoutPanel1.Controls.Add(this.butLoad);
			this.flowLayoutPanel1.Controls.Add(this.butFredTourn);
			this.flowLayoutPanel1.Controls.Add(this.butNewUsfa);
			this.flowLayoutPanel1.Controls.Add(this.butNewFIETourn);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// butNewTourn
			// 
			resources.ApplyResources(this.butNewTourn, "butNewTourn");
			this.butNewTourn.Name = "butNewTourn";
			this.butNewTourn.Tag = "NewTourn";
			this.butNewTourn.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butLoad
			// 
			resources.ApplyResources(this.butLoad, "butLoad");
			this.butLoad.Name = "butLoad";
			this.butLoad.Tag = "LoadTourn";
			this.butLoad.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butFredTourn
			// 
			resources.ApplyResources(this.butFredTourn, "butFredTourn");
			this.butFredTourn.Name = "butFredTourn";
			this.butFredTourn.Tag = "NewFredTourn";
			this.butFredTourn.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butNewUsfa
			// 
			resources.ApplyResources(this.butNewUsfa, "butNewUsfa");
			this.butNewUsfa.Name = "butNewUsfa";
			this.butNewUsfa.Tag = "NewUsfaTourn";
			this.butNewUsfa.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// butNewFIETourn
			// 
			resources.ApplyResources(this.butNewFIETourn, "butNewFIETourn");
			this.butNewFIETourn.Name = "butNewFIETourn";
			this.butNewFIETourn.Tag = "NewFIETourn";
			this.butNewFIETourn.Click += new System.EventHandler(this.OnControlCommand);
			// 
			// openFredFileDialog
			// 
			this.openFredFileDialog.DefaultExt = "frd";
			resources.ApplyResources(this.openFredFileDialog, "openFredFileDialog");
			this.openFredFileDialog.RestoreDirectory = true;
			// 
			// saveFredFileDialog
			// 
			this.saveFredFileDialog.DefaultExt = "frd";
			resources.ApplyResources(this.saveFredFileDialog, "saveFredFileDialog");
			// 
			// kaTimer
			// 
			this.kaTimer.Interval = 300000;
			this.kaTimer.Tick += new System.EventHandler(this.kaTimer_Tick);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.statusStrip);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainWindow";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.MainWindow_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
			this.Deactivate += new System.EventHandler(this.MainWindow_Deactivate);
			this.Load += new System.EventHandler(this.MainWindow_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.panelMain.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelEvent.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panelTournTitle.ResumeLayout(false);
			this.titleBox.ResumeLayout(false);
			this.titleBox.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panelTournament.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
