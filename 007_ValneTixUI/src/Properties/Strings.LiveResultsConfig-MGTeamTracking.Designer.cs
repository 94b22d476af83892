namespace ValneTix.UI.Properties {
    
    
    public partial class Strings {

        public static string LiveResultsConfigForm_Countries {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Countries", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Currently_unavailable {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Currently_unavailable", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Divisions {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Divisions", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Fencer_birthdates {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Fencer_birthdates", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_HTMLToBeRemoved {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_HTMLToBeRemoved", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_InvalidAccessKey {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_InvalidAccessKey", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_InvalidPath {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_InvalidPath", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_InvalidPort {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_InvalidPort", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_LiveResults {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_LiveResults", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Member_numbers {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Member_numbers", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_NoAccessKey {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_NoAccessKey", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_NoEvents {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_NoEvents", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_NoHostName {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_NoHostName", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_NotHttps {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_NotHttps", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Pool_and_bout_times {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Pool_and_bout_times", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_SelectMethod {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_SelectMethod", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Strip_numbers {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Strip_numbers", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_Temporary_pool_results {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Temporary_pool_results", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_UnpublishWarning {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_UnpublishWarning", resourceCulture);
            }
        }
        
        public static string LiveResultsConfigForm_You_must_provide_complete_location_information_for_your_tournament_when_using_ValneTix_Live_ {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_You_must_provide_complete_location_information_for_your_tournament_when_using_ValneTix_Live_", resourceCulture);
            }
        }
        
        public static string LiveStreamStripsForm_You_must_provide_both_a_strip_and_live_stream_URL_ {
            get {
                return ResourceManager.GetString("LiveStreamStripsForm_You_must_provide_both_a_strip_and_live_stream_URL_", resourceCulture);
            }
        }
        
        public static string LoadTournamentProgressDialog_DuplicateTournament {
            get {
                return ResourceManager.GetString("LoadTournamentProgressDialog_DuplicateTournament", resourceCulture);
            }
        }
        
        public static string LoadTournamentProgressDialog_DuplicateTournamentCaption {
            get {
                return ResourceManager.GetString("LoadTournamentProgressDialog_DuplicateTournamentCaption", resourceCulture);
            }
        }
        
        public static string LoadTournamentProgressDialog_LoadingTournament {
            get {
                return ResourceManager.GetString("LoadTournamentProgressDialog_LoadingTournament", resourceCulture);
            }
        }
        
        public static string LoginForm_LicensedTo {
            get {
                return ResourceManager.GetString("LoginForm_LicensedTo", resourceCulture);
            }
        }
        
        public static string LoginForm_Login {
            get {
                return ResourceManager.GetString("LoginForm_Login", resourceCulture);
            }
        }
        
        public static string MainWindow__0__events_updated_ {
            get {
                return ResourceManager.GetString("MainWindow__0__events_updated_", resourceCulture);
            }
        }
        
        public static string MainWindow_All_days {
            get {
                return ResourceManager.GetString("MainWindow_All_days", resourceCulture);
            }
        }
        
        public static string MainWindow_ApplyLangChanges {
            get {
                return ResourceManager.GetString("MainWindow_ApplyLangChanges", resourceCulture);
            }
        }
        
        public static string MainWindow_AskFredNotOfficialReminder {
            get {
                return ResourceManager.GetString("MainWindow_AskFredNotOfficialReminder", resourceCulture);
            }
        }
        
        public static string MainWindow_Bulk_Operation {
            get {
                return ResourceManager.GetString("MainWindow_Bulk_Operation", resourceCulture);
            }
        }
        
        public static string MainWindow_C95Report {
            get {
                return ResourceManager.GetString("MainWindow_C95Report", resourceCulture);
            }
        }
        
        public static string MainWindow_C96Report {
            get {
                return ResourceManager.GetString("MainWindow_C96Report", resourceCulture);
            }
        }
        
        public static string MainWindow_CancelAskFredEvent {
            get {
                return ResourceManager.GetString("MainWindow_CancelAskFredEvent", resourceCulture);
            }
        }
        
        public static string MainWindow_CancelEvent {
            get {
                return ResourceManager.GetString("MainWindow_CancelEvent", resourceCulture);
            }
        }
        
        public static string MainWindow_CantCancel {
            get {
                return ResourceManager.GetString("MainWindow_CantCancel", resourceCulture);
            }
        }
        
        public static string MainWindow_ChangeLanguage {
            get {
                return ResourceManager.GetString("MainWindow_ChangeLanguage", resourceCulture);
            }
        }
        
        public static string MainWindow_Check_In_Tickets {
            get {
                return ResourceManager.GetString("MainWindow_Check_In_Tickets", resourceCulture);
            }
        }
        
        public static string MainWindow_Check_in_tickets_created {
            get {
                return ResourceManager.GetString("MainWindow_Check_in_tickets_created", resourceCulture);
            }
        }
        
        public static string MainWindow_Checking {
            get {
                return ResourceManager.GetString("MainWindow_Checking", resourceCulture);
            }
        }
        
        public static string MainWindow_CloseTournament {
            get {
                return ResourceManager.GetString("MainWindow_CloseTournament", resourceCulture);
            }
        }
        
        public static string MainWindow_CloseTournBeforeMove {
            get {
                return ResourceManager.GetString("MainWindow_CloseTournBeforeMove", resourceCulture);
            }
        }
        
        public static string MainWindow_CloseTournBeforeReset {
            get {
                return ResourceManager.GetString("MainWindow_CloseTournBeforeReset", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmCancel {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmCancel", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmCancel2 {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmCancel2", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmD23Combined {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmD23Combined", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmQualifier {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmQualifier", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmRegional {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmRegional", resourceCulture);
            }
        }
        
        public static string MainWindow_ConfirmSave {
            get {
                return ResourceManager.GetString("MainWindow_ConfirmSave", resourceCulture);
            }
        }
        
        public static string MainWindow_EnterLPSCompID {
            get {
                return ResourceManager.GetString("MainWindow_EnterLPSCompID", resourceCulture);
            }
        }
        
        public static string MainWindow_EventCancelledMsg {
            get {
                return ResourceManager.GetString("MainWindow_EventCancelledMsg", resourceCulture);
            }
        }
        
        public static string MainWindow_EventCancelledTitle {
            get {
                return ResourceManager.GetString("MainWindow_EventCancelledTitle", resourceCulture);
            }
        }
        
        public static string MainWindow_EventsForLPJSReport {
            get {
                return ResourceManager.GetString("MainWindow_EventsForLPJSReport", resourceCulture);
            }
        }
        
        public static string MainWindow_EventsForTrainerReport {
            get {
                return ResourceManager.GetString("MainWindow_EventsForTrainerReport", resourceCulture);
            }
        }
        
        public static string MainWindow_Exit_ValneTix {
            get {
                return ResourceManager.GetString("MainWindow_Exit_ValneTix", resourceCulture);
            }
        }
        
        public static string MainWindow_Export_completed_successfully_ {
            get {
                return ResourceManager.GetString("MainWindow_Export_completed_successfully_", resourceCulture);
            }
        }
        
        public static string MainWindow_Export_USFA_Results_Errors {
            get {
                return ResourceManager.GetString("MainWindow_Export_USFA_Results_Errors", resourceCulture);
            }
        }
        
        public static string MainWindow_ExportFFFResults {
            get {
                return ResourceManager.GetString("MainWindow_ExportFFFResults", resourceCulture);
            }
        }
        
        public static string MainWindow_ExportFIEResults {
            get {
                return ResourceManager.GetString("MainWindow_ExportFIEResults", resourceCulture);
            }
        }
        
        public static string MainWindow_ExportHTMLResults {
            get {
                return ResourceManager.GetString("MainWindow_ExportHTMLResults", resourceCulture);
            }
        }
        
        public static string MainWindow_ExportRefereeReports {
            get {
                return ResourceManager.GetString("MainWindow_ExportRefereeReports", resourceCulture);
            }
        }
        
        public static string MainWindow_FFFResultsCreated {
            get {
                return ResourceManager.GetString("MainWindow_FFFResultsCreated", resourceCulture);
            }
        }
        
        public static string MainWindow_HtmlFilesCreated {
            get {
                return ResourceManager.GetString("MainWindow_HtmlFilesCreated", resourceCulture);
            }
        }
        
        public static string MainWindow_Import_Notes_Results {
            get {
                return ResourceManager.GetString("MainWindow_Import_Notes_Results", resourceCulture);
            }
        }
        
        public static string MainWindow_Import_Presence_Results {
            get {
                return ResourceManager.GetString("MainWindow_Import_Presence_Results", resourceCulture);
            }
        }
        
        public static string MainWindow_ImportPresenceDone {
            get {
                return ResourceManager.GetString("MainWindow_ImportPresenceDone", resourceCulture);
            }
        }
        
        public static string MainWindow_Live_results_are_being_published___Are_you_sure_you_want_to_quit_ {
            get {
                return ResourceManager.GetString("MainWindow_Live_results_are_being_published___Are_you_sure_you_want_to_quit_", resourceCulture);
            }
        }
        
        public static string MainWindow_LiveResults {
            get {
                return ResourceManager.GetString("MainWindow_LiveResults", resourceCulture);
            }
        }
        
        public static string MainWindow_LiveResultsWereOn {
            get {
                return ResourceManager.GetString("MainWindow_LiveResultsWereOn", resourceCulture);
            }
        }
        
        public static string MainWindow_Load_CSV_File {
            get {
                return ResourceManager.GetString("MainWindow_Load_CSV_File", resourceCulture);
            }
        }
        
        public static string MainWindow_LoadPresenceFile {
            get {
                return ResourceManager.GetString("MainWindow_LoadPresenceFile", resourceCulture);
            }
        }
        
        public static string MainWindow_LoadTournament {
            get {
                return ResourceManager.GetString("MainWindow_LoadTournament", resourceCulture);
            }
        }
        
        public static string MainWindow_LPJS_Competition_ID {
            get {
                return ResourceManager.GetString("MainWindow_LPJS_Competition_ID", resourceCulture);
            }
        }
        
        public static string MainWindow_Missing_Licenses {
            get {
                return ResourceManager.GetString("MainWindow_Missing_Licenses", resourceCulture);
            }
        }
        
        public static string MainWindow_MissingLicenses {
            get {
                return ResourceManager.GetString("MainWindow_MissingLicenses", resourceCulture);
            }
        }
        
        public static string MainWindow_MissingLicensesContinue {
            get {
                return ResourceManager.GetString("MainWindow_MissingLicensesContinue", resourceCulture);
            }
        }
        
        public static string MainWindow_MixedRefReport {
            get {
                return ResourceManager.GetString("MainWindow_MixedRefReport", resourceCulture);
            }
        }
        
        public static string MainWindow_MustChangeSeeding {
            get {
                return ResourceManager.GetString("MainWindow_MustChangeSeeding", resourceCulture);
            }
        }
        
        public static string MainWindow_NewTournament {
            get {
                return ResourceManager.GetString("MainWindow_NewTournament", resourceCulture);
            }
        }
        
        public static string MainWindow_No_potential__0__events_found_ {
            get {
                return ResourceManager.GetString("MainWindow_No_potential__0__events_found_", resourceCulture);
            }
        }
        
        public static string MainWindow_No_potential__0__Qualifier_events_found_ {
            get {
                return ResourceManager.GetString("MainWindow_No_potential__0__Qualifier_events_found_", resourceCulture);
            }
        }
        
        public static string MainWindow_NoFinishedEvents {
            get {
                return ResourceManager.GetString("MainWindow_NoFinishedEvents", resourceCulture);
            }
        }
        
        public static string MainWindow_NoFinishedQualifiers {
            get {
                return ResourceManager.GetString("MainWindow_NoFinishedQualifiers", resourceCulture);
            }
        }
        
        public static string MainWindow_NoMemcheckEvents {
            get {
                return ResourceManager.GetString("MainWindow_NoMemcheckEvents", resourceCulture);
            }
        }
        
        public static string MainWindow_NoQuals {
            get {
                return ResourceManager.GetString("MainWindow_NoQuals", resourceCulture);
            }
        }
        
        public static string MainWindow_Please_wait {
            get {
                return ResourceManager.GetString("MainWindow_Please_wait", resourceCulture);
            }
        }
        
        public static string MainWindow_PleaseWait {
            get {
                return ResourceManager.GetString("MainWindow_PleaseWait", resourceCulture);
            }
        }
        
        public static string MainWindow_PublishError {
            get {
                return ResourceManager.GetString("MainWindow_PublishError", resourceCulture);
            }
        }
        
        public static string MainWindow_Qualifier_Event {
            get {
                return ResourceManager.GetString("MainWindow_Qualifier_Event", resourceCulture);
            }
        }
        
        public static string MainWindow_Qualifier_Events {
            get {
                return ResourceManager.GetString("MainWindow_Qualifier_Events", resourceCulture);
            }
        }
        
        public static string MainWindow_RefReportEvents {
            get {
                return ResourceManager.GetString("MainWindow_RefReportEvents", resourceCulture);
            }
        }
        
        public static string MainWindow_RefReportsCaption {
            get {
                return ResourceManager.GetString("MainWindow_RefReportsCaption", resourceCulture);
            }
        }
        
        public static string MainWindow_RefReportsCreated {
            get {
                return ResourceManager.GetString("MainWindow_RefReportsCreated", resourceCulture);
            }
        }
        
        public static string MainWindow_RefReportsSingleFile {
            get {
                return ResourceManager.GetString("MainWindow_RefReportsSingleFile", resourceCulture);
            }
        }
        
        public static string MainWindow_Regional_Event {
            get {
                return ResourceManager.GetString("MainWindow_Regional_Event", resourceCulture);
            }
        }
        
        public static string MainWindow_Regional_Events {
            get {
                return ResourceManager.GetString("MainWindow_Regional_Events", resourceCulture);
            }
        }
        
        public static string MainWindow_Reimport_failed_ {
            get {
                return ResourceManager.GetString("MainWindow_Reimport_failed_", resourceCulture);
            }
        }
        
        public static string MainWindow_ReloadUsfaMismatch {
            get {
                return ResourceManager.GetString("MainWindow_ReloadUsfaMismatch", resourceCulture);
            }
        }
        
        public static string MainWindow_Reminder {
            get {
                return ResourceManager.GetString("MainWindow_Reminder", resourceCulture);
            }
        }
        
        public static string MainWindow_ResetDatabase {
            get {
                return ResourceManager.GetString("MainWindow_ResetDatabase", resourceCulture);
            }
        }
        
        public static string MainWindow_ResetDatabaseComplete {
            get {
                return ResourceManager.GetString("MainWindow_ResetDatabaseComplete", resourceCulture);
            }
        }
        
        public static string MainWindow_Save_USFA_Results_File {
            get {
                return ResourceManager.GetString("MainWindow_Save_USFA_Results_File", resourceCulture);
            }
        }
        
        public static string MainWindow_SaveSpreadsheetFile {
            get {
                return ResourceManager.GetString("MainWindow_SaveSpreadsheetFile", resourceCulture);
            }
        }
        
        public static string MainWindow_SavingTournament {
            get {
                return ResourceManager.GetString("MainWindow_SavingTournament", resourceCulture);
            }
        }
        
        public static string MainWindow_ScreenSize {
            get {
                return ResourceManager.GetString("MainWindow_ScreenSize", resourceCulture);
            }
        }
        
        public static string MainWindow_ScreenSizeMsg {
            get {
                return ResourceManager.GetString("MainWindow_ScreenSizeMsg", resourceCulture);
            }
        }
        
        public static string MainWindow_Select_the_events_for_the_daily_results_report {
            get {
                return ResourceManager.GetString("MainWindow_Select_the_events_for_the_daily_results_report", resourceCulture);
            }
        }
        
        public static string MainWindow_Select_the_events_to_include_in_the_results_for_USA_Fencing_ {
            get {
                return ResourceManager.GetString("MainWindow_Select_the_events_to_include_in_the_results_for_USA_Fencing_", resourceCulture);
            }
        }
        
        public static string MainWindow_Select_the_events_to_print_signs_for_ {
            get {
                return ResourceManager.GetString("MainWindow_Select_the_events_to_print_signs_for_", resourceCulture);
            }
        }
        
        public static string MainWindow_SelectFFFFolder {
            get {
                return ResourceManager.GetString("MainWindow_SelectFFFFolder", resourceCulture);
            }
        }
        
        public static string MainWindow_SelectFIEXmlEvents {
            get {
                return ResourceManager.GetString("MainWindow_SelectFIEXmlEvents", resourceCulture);
            }
        }
        
        public static string MainWindow_SelectHtmlFolder {
            get {
                return ResourceManager.GetString("MainWindow_SelectHtmlFolder", resourceCulture);
            }
        }
        
        public static string MainWindow_SeriousError {
            get {
                return ResourceManager.GetString("MainWindow_SeriousError", resourceCulture);
            }
        }
        
        public static string MainWindow_ShowStatisticsReportDetails {
            get {
                return ResourceManager.GetString("MainWindow_ShowStatisticsReportDetails", resourceCulture);
            }
        }
        
        public static string MainWindow_SpreadsheetFiles {
            get {
                return ResourceManager.GetString("MainWindow_SpreadsheetFiles", resourceCulture);
            }
        }
        
        public static string MainWindow_Success {
            get {
                return ResourceManager.GetString("MainWindow_Success", resourceCulture);
            }
        }
        
        public static string MainWindow_The_following_events_will_be_set_to_comply_with_the_rules_for_ {
            get {
                return ResourceManager.GetString("MainWindow_The_following_events_will_be_set_to_comply_with_the_rules_for_", resourceCulture);
            }
        }
        
        public static string MainWindow_The_following_people_are_missing_licenses {
            get {
                return ResourceManager.GetString("MainWindow_The_following_people_are_missing_licenses", resourceCulture);
            }
        }
        
        public static string MainWindow_Tournament {
            get {
                return ResourceManager.GetString("MainWindow_Tournament", resourceCulture);
            }
        }
        
        public static string MainWindow_TournDeletedMsg {
            get {
                return ResourceManager.GetString("MainWindow_TournDeletedMsg", resourceCulture);
            }
        }
        
        public static string MainWindow_TournDeletedTitle {
            get {
                return ResourceManager.GetString("MainWindow_TournDeletedTitle", resourceCulture);
            }
        }
        
        public static string MainWindow_Unable_to_find_the_USFA_Event_Classification_chart {
            get {
                return ResourceManager.GetString("MainWindow_Unable_to_find_the_USFA_Event_Classification_chart", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToAccessFred {
            get {
                return ResourceManager.GetString("MainWindow_UnableToAccessFred", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToAccessFTLiveWebsite {
            get {
                return ResourceManager.GetString("MainWindow_UnableToAccessFTLiveWebsite", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToAccessWebsite {
            get {
                return ResourceManager.GetString("MainWindow_UnableToAccessWebsite", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToLoadTourn {
            get {
                return ResourceManager.GetString("MainWindow_UnableToLoadTourn", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToLoadUsersGuide {
            get {
                return ResourceManager.GetString("MainWindow_UnableToLoadUsersGuide", resourceCulture);
            }
        }
        
        public static string MainWindow_UnableToSave {
            get {
                return ResourceManager.GetString("MainWindow_UnableToSave", resourceCulture);
            }
        }
        
        public static string MainWindow_Unfinished_Events {
            get {
                return ResourceManager.GetString("MainWindow_Unfinished_Events", resourceCulture);
            }
        }
        
        public static string MainWindow_UnfinishedForXML1 {
            get {
                return ResourceManager.GetString("MainWindow_UnfinishedForXML1", resourceCulture);
            }
        }
        
        public static string MainWindow_UnfinishedForXML2 {
            get {
                return ResourceManager.GetString("MainWindow_UnfinishedForXML2", resourceCulture);
            }
        }
        
        public static string MainWindow_USA_Fencing_Event_Rating_Chart {
            get {
                return ResourceManager.GetString("MainWindow_USA_Fencing_Event_Rating_Chart", resourceCulture);
            }
        }
        
        public static string MainWindow_UsersGuideNotFound {
            get {
                return ResourceManager.GetString("MainWindow_UsersGuideNotFound", resourceCulture);
            }
        }
        
        public static string MainWindow_USFA_Results_Files {
            get {
                return ResourceManager.GetString("MainWindow_USFA_Results_Files", resourceCulture);
            }
        }
        
        public static string MainWindow_What_authority_is_this_tournament_run_under_ {
            get {
                return ResourceManager.GetString("MainWindow_What_authority_is_this_tournament_run_under_", resourceCulture);
            }
        }
        
        public static string MainWindow_XmlFilesCreated {
            get {
                return ResourceManager.GetString("MainWindow_XmlFilesCreated", resourceCulture);
            }
        }
        
        public static string MainWindow_You_cannot_export_this_tournament_to_AskFRED_because_it_was_not_created_in_AskFRED_ {
            get {
                return ResourceManager.GetString("MainWindow_You_cannot_export_this_tournament_to_AskFRED_because_it_was_not_created_in_AskFRED_", resourceCulture);
            }
        }
        
        public static string MatchSimilarClubsForm_CancelConfirm {
            get {
                return ResourceManager.GetString("MatchSimilarClubsForm_CancelConfirm", resourceCulture);
            }
        }
        
        public static string MatchSimilarClubsForm_ClubCount {
            get {
                return ResourceManager.GetString("MatchSimilarClubsForm_ClubCount", resourceCulture);
            }
        }
        
        public static string MatchSimilarClubsForm_Finish {
            get {
                return ResourceManager.GetString("MatchSimilarClubsForm_Finish", resourceCulture);
            }
        }
        
        public static string MatchSimilarClubsForm_Next {
            get {
                return ResourceManager.GetString("MatchSimilarClubsForm_Next", resourceCulture);
            }
        }
        
        public static string MatchSimilarPeopleForm_Cancel {
            get {
                return ResourceManager.GetString("MatchSimilarPeopleForm_Cancel", resourceCulture);
            }
        }
        
        public static string MatchSimilarPeopleForm_Finish {
            get {
                return ResourceManager.GetString("MatchSimilarPeopleForm_Finish", resourceCulture);
            }
        }
        
        public static string MatchSimilarPeopleForm_Next {
            get {
                return ResourceManager.GetString("MatchSimilarPeopleForm_Next", resourceCulture);
            }
        }
        
        public static string MatchSimilarPeopleForm_PersonCount {
            get {
                return ResourceManager.GetString("MatchSimilarPeopleForm_PersonCount", resourceCulture);
            }
        }
        
        public static string MedalistReport_AllMedalists {
            get {
                return ResourceManager.GetString("MedalistReport_AllMedalists", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze3 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze3", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze4 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze4", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze5 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze5", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze6 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze6", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze7 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze7", resourceCulture);
            }
        }
        
        public static string MedalistReport_Bronze8 {
            get {
                return ResourceManager.GetString("MedalistReport_Bronze8", resourceCulture);
            }
        }
        
        public static string MedalistReport_Clubs {
            get {
                return ResourceManager.GetString("MedalistReport_Clubs", resourceCulture);
            }
        }
        
        public static string MedalistReport_Country {
            get {
                return ResourceManager.GetString("MedalistReport_Country", resourceCulture);
            }
        }
        
        public static string MedalistReport_Division {
            get {
                return ResourceManager.GetString("MedalistReport_Division", resourceCulture);
            }
        }
        
        public static string MedalistReport_Event {
            get {
                return ResourceManager.GetString("MedalistReport_Event", resourceCulture);
            }
        }
        
        public static string MedalistReport_Gold {
            get {
                return ResourceManager.GetString("MedalistReport_Gold", resourceCulture);
            }
        }
        
        public static string MedalistReport_Medal {
            get {
                return ResourceManager.GetString("MedalistReport_Medal", resourceCulture);
            }
        }
        
        public static string MedalistReport_Name {
            get {
                return ResourceManager.GetString("MedalistReport_Name", resourceCulture);
            }
        }
        
        public static string MedalistReport_Silver {
            get {
                return ResourceManager.GetString("MedalistReport_Silver", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_Bronze {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_Bronze", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_Country {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_Country", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_Gold {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_Gold", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_MedalCount {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_MedalCount", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_Silver {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_Silver", resourceCulture);
            }
        }
        
        public static string MedalsByCountryReport_Total {
            get {
                return ResourceManager.GetString("MedalsByCountryReport_Total", resourceCulture);
            }
        }
        
        public static string MembershipChecker_RefEligibility {
            get {
                return ResourceManager.GetString("MembershipChecker_RefEligibility", resourceCulture);
            }
        }
        
        public static string MemCheck_Birthdate {
            get {
                return ResourceManager.GetString("MemCheck_Birthdate", resourceCulture);
            }
        }
        
        public static string MemCheck_Clubs {
            get {
                return ResourceManager.GetString("MemCheck_Clubs", resourceCulture);
            }
        }
        
        public static string MemCheck_Country {
            get {
                return ResourceManager.GetString("MemCheck_Country", resourceCulture);
            }
        }
        
        public static string MemCheck_Division {
            get {
                return ResourceManager.GetString("MemCheck_Division", resourceCulture);
            }
        }
        
        public static string MemCheck_DoCheck {
            get {
                return ResourceManager.GetString("MemCheck_DoCheck", resourceCulture);
            }
        }
        
        public static string MemCheck_DoCheckRefs {
            get {
                return ResourceManager.GetString("MemCheck_DoCheckRefs", resourceCulture);
            }
        }
        
        public static string MemCheck_Gender {
            get {
                return ResourceManager.GetString("MemCheck_Gender", resourceCulture);
            }
        }
        
        public static string MemCheck_MemCheck {
            get {
                return ResourceManager.GetString("MemCheck_MemCheck", resourceCulture);
            }
        }
        
        public static string MemCheck_Name {
            get {
                return ResourceManager.GetString("MemCheck_Name", resourceCulture);
            }
        }
        
        public static string MemCheck_Prefs {
            get {
                return ResourceManager.GetString("MemCheck_Prefs", resourceCulture);
            }
        }
        
        public static string MemCheck_Ratings {
            get {
                return ResourceManager.GetString("MemCheck_Ratings", resourceCulture);
            }
        }
        
        public static string MemCheck_RefRatings {
            get {
                return ResourceManager.GetString("MemCheck_RefRatings", resourceCulture);
            }
        }
        
        public static string MemCheck_Region {
            get {
                return ResourceManager.GetString("MemCheck_Region", resourceCulture);
            }
        }
        
        public static string MGTeamMatchPrintDocument_Winner {
            get {
                return ResourceManager.GetString("MGTeamMatchPrintDocument_Winner", resourceCulture);
            }
        }
        
        public static string MGTeamMatchSetupForm_MatchOrderMenFirst {
            get {
                return ResourceManager.GetString("MGTeamMatchSetupForm_MatchOrderMenFirst", resourceCulture);
            }
        }
        
        public static string MGTeamMatchSetupForm_MatchOrderUndetermined {
            get {
                return ResourceManager.GetString("MGTeamMatchSetupForm_MatchOrderUndetermined", resourceCulture);
            }
        }
        
        public static string MGTeamMatchSetupForm_MatchOrderWomenFirst {
            get {
                return ResourceManager.GetString("MGTeamMatchSetupForm_MatchOrderWomenFirst", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_First_Bout {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_First_Bout", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Match_Orders {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Match_Orders", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Men {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Men", resourceCulture);
            }
        }
        
        public static string MGTeamTrackingPrintDocument_Men_first_ {
            get {
                return ResourceManager.GetString("MGTeamTrackingPrintDocument_Men_first_", resourceCulture);
            }
        }
    }
}
