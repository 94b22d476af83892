/*
 * Declares everything the main window must provide to its presenter. The presenter pushes state
 * into the view through updates and announcements. It asks the user for choices through
 * confirmations that return bool, file-name getters, ID selectors and event pickers. It also asks
 * the view to show dialogs, reports and exports. Many calls pass an IUnitOfWork next to a
 * Tournament, so the view is given the unit of work to use rather than a bare tournament. Because
 * the interface inherits three responder interfaces, an implementation must meet those contracts
 * as well.
 */
using System.Collections.Generic;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Contract the main window implements for its presenter; it also answers USFA XML import, FRED
    /// tournament import and FIE results export callbacks through the inherited responder interfaces.
    /// </summary>
    public interface IMainView : IUsfaXmlImportResponder, IImportFREDTournResponder, IExportFIEResultsResponder
    {
        /// <summary>
        /// One of two update paths: this one for when no tournament is loaded, and the next for
        /// when a tournament is loaded together with the unit of work passed in with it.
        /// </summary>
        void UpdateViewNoTournament();
        void UpdateViewWithTournament(IUnitOfWork uow, Tournament t);
        void AnnounceLostConnection();
        void AnnounceTournamentDeleted();
        /// <summary>
        /// ShowError is overloaded: this form takes an FTErrorCode and the next takes a free-text
        /// message, so callers with only a string need no error code.
        /// </summary>
        void ShowError(FTErrorCode errCode);
        void ShowError(string msg);
        void ShowDatabaseException(FTDatabaseException ex);
        void ShowWaitCursor(bool bWait);
        /// <summary>
        /// The strings come as a single IEnumerable together with a bool, so one call shows the
        /// whole batch rather than one message at a time.
        /// </summary>
        void ShowUsfaImportExportErrors(IEnumerable<string> strs, bool bImport);
        void ShowReimportImportUsfaXmlError(FTException fex);
        void ShowSavingDialog(bool bShow);
        void SaveAfterRoundFinished();
        void CloseTab(long eventID);
        void ShowExportComplete();
        void ShowUnableToExportToAskFred();
        void ShowImportNotesResults(IEnumerable<string> strs);
        void ExitApp();
        /// <summary>
        /// Reports back three ways: a bool return, tournID by ref, and authAbbr as an out value.
        /// Because tournID is by ref, the caller must initialise it, and the view can both read it
        /// and replace it. authAbbr must be assigned on every return path.
        /// </summary>
        bool EditTournamentDetails(ref long tournID, out string authAbbr);
        bool ConfirmCloseTournamentFile();
        string DefaultAuthAbbr { get; }
        /// <summary>
        /// Returns a tournament ID as a long and also sets bLoadFromFtx through an out parameter,
        /// so both values come back from one call.
        /// </summary>
        long SelectDatabaseTournament(out bool bLoadFromFtx);
        string GetLoadTournamentFilename();
        string GetLoadFredTournamentFilename();
        string GetLoadUsfaTournamentFilename();
        /// <summary>
        /// Has no return value, so both results come only through the out parameters, and an
        /// implementation must assign both.
        /// </summary>
        void GetLastTournament(out long tournID, out string ftxName);
        string GetCommandLineFilename();
        string GetSaveFilename(Tournament t);
        string GetSpreadsheetFilename(string prefix, Tournament t);
        void CreateTrainersReport(Tournament t, IEnumerable<FencingEvent> eventsForXls, string fname);
        void CreateLPJSReport(Tournament t, IEnumerable<FencingEvent> events, string fname, string compID);
        string GetLPJSCompID();
        void FinishTournament();
        void DoExportToFred(IUnitOfWork uow, Tournament t);
        string GetUsfaXmlFilename(Tournament t);
        void EditTournamentReferees(long tournID);
        void ShowExportedFIEFiles(IEnumerable<string> files);
        void ShowCheckInLog(long tournID);
        /// <summary>
        /// Read-only property; the presenter can read this version string but never set it.
        /// </summary>
        string FTVersion { get; }
        void WriteAllHtmlResults(Tournament t);
        void WriteAllFFFResults(Tournament t);
        void SetUIForFIETournament();
        void ShowNumEventsUpdated(int numUpdated);
        void PrintEventSigns(Tournament t);
        /// <summary>
        /// The view supplies the IWebMembershipResponder object itself, instead of the presenter
        /// creating one.
        /// </summary>
        IWebMembershipResponder GetMemCheckResponder();
        void ShowMemCheckAllDialog(bool bShow);
        void UpdateMemCheckAllMessage(Person per);
        /// <summary>
        /// Takes the finished events as a List, which the view can index or count, and returns a
        /// single ExportFIETournParams built from the user's answers.
        /// </summary>
        ExportFIETournParams GetFIEExportInfo(IUnitOfWork uow, Tournament t, List<FencingEvent> finishedEvents);
        /// <summary>
        /// This selector and the two after it share one shape: each takes a sequence of events and
        /// returns an event sequence chosen through the view.
        /// </summary>
        IEnumerable<FencingEvent> SelectTrainersReportEvents(IEnumerable<FencingEvent> eventList);
        IEnumerable<FencingEvent> SelectLPJSReportEvents(IEnumerable<FencingEvent> eventList);
        IEnumerable<FencingEvent> SelectEventsForResults(IEnumerable<FencingEvent> eventList);
        void ShowFencerDatabase(long tournID, IUnitOfWork uow);
        void ShowClubDatabase(long tournID);
        void ShowRefereeDatabase(long tournID);
        bool ShowResetDatabaseConfirm();
        void ShowMoveDatabaseWizard();
        long GetSelectedEvent();
        void ShowEvent(long eventID);
        void ShowNewEventWizard();
        void ShowImportFIEEvents();
        bool ConfirmCancelEvent(FencingEvent ev);
        void ShowOrganizeEvents();
        void ShowCombineEvents();
        void ShowManageFeeds();
        void ShowPointRanks(long tournID);
        /// <summary>
        /// Unlike the selectors above, this takes a List plus an event name and returns the chosen
        /// events as an IEnumerable.
        /// </summary>
        IEnumerable<FencingEvent> SelectRegionalEvents(List<FencingEvent> events, string eventName);
        void ShowNoRegionalEventsFound(string eventType);
        int SelectRegion();
        void ShowNoQualifierlEventsFound(string eventType);
        bool ConfirmRegionalImport();
        bool ConfirmQualifierImport();
        bool ComfirmCombinedD2D3Qual();
        void ShowCheckMembershipReminder();
        void ShowClassificationChanges(Tournament t);
        void ShowTournResultsReport(Tournament t);
        void ShowTournCompetitorsReport(Tournament t);
        void ShowScratchedFencerReport(Tournament t);
        void ShowWDXCompetitorReport(Tournament t);
        void ShowTournFinancialReport(Tournament t);
        void ShowEventScheduleReport(Tournament t);
        void ShowTournamentQualifierReport(Tournament t);
        void ShowPersonChangesReport(Tournament t);
        void SaveAllRefereeReports(Tournament t);
        void ShowMedalistReport(Tournament t);
        void ShowMedalsByReport(Tournament t);
        void ShowNationsGrandPrixReport(Tournament t);
        void ShowCountryRankReport(Tournament t);
        void ShowStatisticsReport(Tournament t);
        void ShowDTChangeReports(Tournament t);
        void CreateCrossoverReport(Tournament t, string fname);
        void PrintEntryChecklists(Tournament t);
        void ShowUnverifiedBirthdatesReport(Tournament t);
        void ShowDailyResultsReport(Tournament t);
        bool ShowCommunications(Tournament t);
        void ShowParaEntriesByNation(Tournament t);
        void PrintCheckInTickets(List<Competitor> allComps);
        void ConfigureLiveResults(LiveResultManager lrMgr);
        bool EditODFSettings(ODFSettings odf);
        void SendODFMessages(IUnitOfWork uow, Tournament t);
        void PrintBlankForms();
        void ShowEditPreferences();
        /// <summary>
        /// Returns an int; EditElimBoutScore below takes an int quickID of the same type, along
        /// with the unit of work and tournament.
        /// </summary>
        int GetQuickID();
        void EditElimBoutScore(IUnitOfWork uow, int quickID, Tournament t);
        /// <summary>
        /// This overload pairs one ABCTeamMatch with its PoolData. IPoolRoundView has a different
        /// EditABCTeamMatch that takes a list of all matches.
        /// </summary>
        bool EditABCTeamMatch(ABCTeamMatch abc, PoolData pool);
        void ShowPool(IUnitOfWork uow, PoolData pd);
        void ShowLicenseInfo();
        void ShowEnterRegKey();
        void ShowAboutBox();
        void ShowUserGuide();
        void ShowFTWebsite();
        void ShowFTLWebsite();
        void ShowFredWebsite();
        void ShowUsfaClassChart();
        void ShowAgeLimits(IEnumerable<AgeLimit> ageLimits, Authority auth);
        string GetCsvFile();
        /// <summary>
        /// Returns a long and takes five bool options by position: bReseedEvents, bSortByDate,
        /// bFixNameCase, bIgnoreRefRatings, bAcceptExternal. Swapping any two still compiles, so
        /// callers must keep this order.
        /// </summary>
        long ShowLoadTournProgressDialog(IUnitOfWork uow, ITournamentFileManager tournFileMgr, string tournFile,
            bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, bool bAcceptExternal);
        void ShowNoFinishedEvents();
        void ShowNoMemcheckEvents();
        void WarnEventInUse(FencingEvent ev, IEnumerable<FencingEvent> usedBy);
    }
}
