namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        public static string RefereeDatabaseForm_ClickSearch {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_ClickSearch", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Club {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Club", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_ConfirmDelete {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_ConfirmDelete", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_ConfirmDeleteTitle {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_ConfirmDeleteTitle", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Country {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Country", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_DeleteButton {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_DeleteButton", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Division {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Division", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_FirstName {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_FirstName", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_ImportButton {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_ImportButton", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_LastName {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_LastName", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_LimitResults {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_LimitResults", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Loading {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Loading", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Matches {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Matches", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_MemberNum {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_MemberNum", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_NewButton {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_NewButton", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Nickname {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Nickname", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_NoMatches {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_NoMatches", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Referee_Database__Authority___0__ {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Referee_Database__Authority___0__", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_RefereeSearchCriteria {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_RefereeSearchCriteria", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_RefRating {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_RefRating", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_ReportTitle {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_ReportTitle", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Searching {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Searching", resourceCulture);
            }
        }
        
        public static string RefereeDatabaseForm_Title {
            get {
                return ResourceManager.GetString("RefereeDatabaseForm_Title", resourceCulture);
            }
        }
        
        public static string RefereeFormatter_Inactive {
            get {
                return ResourceManager.GetString("RefereeFormatter_Inactive", resourceCulture);
            }
        }
        
        public static string RefereePINsPrintDocument_Referee_PINs {
            get {
                return ResourceManager.GetString("RefereePINsPrintDocument_Referee_PINs", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_AllClubs {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_AllClubs", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_AllCountries {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_AllCountries", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_AllDivisions {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_AllDivisions", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_AnyWeapon {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_AnyWeapon", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_RatingIs {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_RatingIs", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_RatingIsAtLeast {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_RatingIsAtLeast", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_RatingIsAtMost {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_RatingIsAtMost", resourceCulture);
            }
        }
        
        public static string RefereeSearchControlManager_RatingUnrated {
            get {
                return ResourceManager.GetString("RefereeSearchControlManager_RatingUnrated", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_AssistCount {
            get {
                return ResourceManager.GetString("RefereeUsageReport_AssistCount", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Country {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Country", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Date {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Date", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Division {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Division", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Event {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Event", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_EventDate {
            get {
                return ResourceManager.GetString("RefereeUsageReport_EventDate", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_MemberNum {
            get {
                return ResourceManager.GetString("RefereeUsageReport_MemberNum", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Name {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Name", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_NoSignature {
            get {
                return ResourceManager.GetString("RefereeUsageReport_NoSignature", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_PoolNum {
            get {
                return ResourceManager.GetString("RefereeUsageReport_PoolNum", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_PoolRoundNum {
            get {
                return ResourceManager.GetString("RefereeUsageReport_PoolRoundNum", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Rating {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Rating", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_RefCount {
            get {
                return ResourceManager.GetString("RefereeUsageReport_RefCount", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_RefereeActivityReport {
            get {
                return ResourceManager.GetString("RefereeUsageReport_RefereeActivityReport", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_RefereeUsageReport {
            get {
                return ResourceManager.GetString("RefereeUsageReport_RefereeUsageReport", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_RefRating {
            get {
                return ResourceManager.GetString("RefereeUsageReport_RefRating", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_RoundNum {
            get {
                return ResourceManager.GetString("RefereeUsageReport_RoundNum", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_Title {
            get {
                return ResourceManager.GetString("RefereeUsageReport_Title", resourceCulture);
            }
        }
        
        public static string RefereeUsageReport_VideoCount {
            get {
                return ResourceManager.GetString("RefereeUsageReport_VideoCount", resourceCulture);
            }
        }
        
        public static string RefInList_Inactive {
            get {
                return ResourceManager.GetString("RefInList_Inactive", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_Country {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_Country", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_Name {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_Name", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_PoolNum {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_PoolNum", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_Strip {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_Strip", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_StripNum {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_StripNum", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_Time {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_Time", resourceCulture);
            }
        }
        
        public static string RefPoolAssignmentReport_Title {
            get {
                return ResourceManager.GetString("RefPoolAssignmentReport_Title", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Absent {
            get {
                return ResourceManager.GetString("RegRoundControl_Absent", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Are_you_sure_you_want_to_disable_post_start_check_in_ {
            get {
                return ResourceManager.GetString("RegRoundControl_Are_you_sure_you_want_to_disable_post_start_check_in_", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Are_you_sure_you_want_to_enable_post_start_check_in_ {
            get {
                return ResourceManager.GetString("RegRoundControl_Are_you_sure_you_want_to_enable_post_start_check_in_", resourceCulture);
            }
        }
        
        public static string RegRoundControl_By_Club___0__ {
            get {
                return ResourceManager.GetString("RegRoundControl_By_Club___0__", resourceCulture);
            }
        }
        
        public static string RegRoundControl_By_Country___0__ {
            get {
                return ResourceManager.GetString("RegRoundControl_By_Country___0__", resourceCulture);
            }
        }
        
        public static string RegRoundControl_By_Division___0__ {
            get {
                return ResourceManager.GetString("RegRoundControl_By_Division___0__", resourceCulture);
            }
        }
        
        public static string RegRoundControl_CheckInClosed {
            get {
                return ResourceManager.GetString("RegRoundControl_CheckInClosed", resourceCulture);
            }
        }
        
        public static string RegRoundControl_CheckInOpen {
            get {
                return ResourceManager.GetString("RegRoundControl_CheckInOpen", resourceCulture);
            }
        }
        
        public static string RegRoundControl_ClubCount {
            get {
                return ResourceManager.GetString("RegRoundControl_ClubCount", resourceCulture);
            }
        }
        
        public static string RegRoundControl_ConfirmReload {
            get {
                return ResourceManager.GetString("RegRoundControl_ConfirmReload", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Count {
            get {
                return ResourceManager.GetString("RegRoundControl_Count", resourceCulture);
            }
        }
        
        public static string RegRoundControl_CountryCount {
            get {
                return ResourceManager.GetString("RegRoundControl_CountryCount", resourceCulture);
            }
        }
        
        public static string RegRoundControl_DivisionCount {
            get {
                return ResourceManager.GetString("RegRoundControl_DivisionCount", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Import_FIE_XML {
            get {
                return ResourceManager.GetString("RegRoundControl_Import_FIE_XML", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NotAQualifier {
            get {
                return ResourceManager.GetString("RegRoundControl_NotAQualifier", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NumCheckedIn {
            get {
                return ResourceManager.GetString("RegRoundControl_NumCheckedIn", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NumCompetitors {
            get {
                return ResourceManager.GetString("RegRoundControl_NumCompetitors", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NumFencersImported {
            get {
                return ResourceManager.GetString("RegRoundControl_NumFencersImported", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NumScratched {
            get {
                return ResourceManager.GetString("RegRoundControl_NumScratched", resourceCulture);
            }
        }
        
        public static string RegRoundControl_NumTeamsImported {
            get {
                return ResourceManager.GetString("RegRoundControl_NumTeamsImported", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Post_Start_Check_In {
            get {
                return ResourceManager.GetString("RegRoundControl_Post_Start_Check_In", resourceCulture);
            }
        }
        
        public static string RegRoundControl_PSCI_Note1 {
            get {
                return ResourceManager.GetString("RegRoundControl_PSCI_Note1", resourceCulture);
            }
        }
        
        public static string RegRoundControl_PSCI_Note2 {
            get {
                return ResourceManager.GetString("RegRoundControl_PSCI_Note2", resourceCulture);
            }
        }
        
        public static string RegRoundControl_PSCI_Note3 {
            get {
                return ResourceManager.GetString("RegRoundControl_PSCI_Note3", resourceCulture);
            }
        }
        
        public static string RegRoundControl_QualifierNotMixed {
            get {
                return ResourceManager.GetString("RegRoundControl_QualifierNotMixed", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Re_Import_Competitors {
            get {
                return ResourceManager.GetString("RegRoundControl_Re_Import_Competitors", resourceCulture);
            }
        }
        
        public static string RegRoundControl_The_XML_file_contains_data_for_a_different_event___Are_you_sure_you_want_to_load_this_XML_file_ {
            get {
                return ResourceManager.GetString("RegRoundControl_The_XML_file_contains_data_for_a_different_event___Are_you_sure_you_want_to_load_this_XML_file_", resourceCulture);
            }
        }
        
        public static string RegRoundControl_Unknown {
            get {
                return ResourceManager.GetString("RegRoundControl_Unknown", resourceCulture);
            }
        }
        
        public static string RemoteControlForm_Invalid_pool_number {
            get {
                return ResourceManager.GetString("RemoteControlForm_Invalid_pool_number", resourceCulture);
            }
        }
        
        public static string RemoteControlForm_Invalid_tableau_partition_number {
            get {
                return ResourceManager.GetString("RemoteControlForm_Invalid_tableau_partition_number", resourceCulture);
            }
        }
        
        public static string RemoteControlForm_Invalid_team_match_ID {
            get {
                return ResourceManager.GetString("RemoteControlForm_Invalid_team_match_ID", resourceCulture);
            }
        }
        
        public static string RemoteControlForm_Monitor {
            get {
                return ResourceManager.GetString("RemoteControlForm_Monitor", resourceCulture);
            }
        }
        
        public static string RemoteControlForm_No_feeds_found_ {
            get {
                return ResourceManager.GetString("RemoteControlForm_No_feeds_found_", resourceCulture);
            }
        }
        
        public static string RemoteMonitorConfigForm_NotInstalled {
            get {
                return ResourceManager.GetString("RemoteMonitorConfigForm_NotInstalled", resourceCulture);
            }
        }
        
        public static string RenewLicenseForm_NumDaysRemaining {
            get {
                return ResourceManager.GetString("RenewLicenseForm_NumDaysRemaining", resourceCulture);
            }
        }
        
        public static string ReportHeader_Date {
            get {
                return ResourceManager.GetString("ReportHeader_Date", resourceCulture);
            }
        }
        
        public static string ReportHeader_Event {
            get {
                return ResourceManager.GetString("ReportHeader_Event", resourceCulture);
            }
        }
        
        public static string ReportHeader_EventClass {
            get {
                return ResourceManager.GetString("ReportHeader_EventClass", resourceCulture);
            }
        }
        
        public static string ReportHeader_FIEDocNum {
            get {
                return ResourceManager.GetString("ReportHeader_FIEDocNum", resourceCulture);
            }
        }
        
        public static string ReportHeader_Location {
            get {
                return ResourceManager.GetString("ReportHeader_Location", resourceCulture);
            }
        }
        
        public static string ReportHeader_Tournament {
            get {
                return ResourceManager.GetString("ReportHeader_Tournament", resourceCulture);
            }
        }
        
        public static string ResetDatabaseForm_ResetDatabase {
            get {
                return ResourceManager.GetString("ResetDatabaseForm_ResetDatabase", resourceCulture);
            }
        }
        
        public static string ResetDatabaseForm_TypeResetDatabase {
            get {
                return ResourceManager.GetString("ResetDatabaseForm_TypeResetDatabase", resourceCulture);
            }
        }
        
        public static string ResultKitGenerator_Results_Kit {
            get {
                return ResourceManager.GetString("ResultKitGenerator_Results_Kit", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Birth {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Birth", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Classification {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Classification", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Club {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Club", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Country {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Country", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Country_Region {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Country_Region", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Division {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Division", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Name {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Name", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Place {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Place", resourceCulture);
            }
        }
        
        public static string ResultsSoFarReport_Title {
            get {
                return ResourceManager.GetString("ResultsSoFarReport_Title", resourceCulture);
            }
        }
        
        public static string ReviewImportedTeamsForm_Team__0__of__1_ {
            get {
                return ResourceManager.GetString("ReviewImportedTeamsForm_Team__0__of__1_", resourceCulture);
            }
        }
        
        public static string RoundControl_RoundAborted {
            get {
                return ResourceManager.GetString("RoundControl_RoundAborted", resourceCulture);
            }
        }
        
        public static string RoundControl_RoundAbortedTitle {
            get {
                return ResourceManager.GetString("RoundControl_RoundAbortedTitle", resourceCulture);
            }
        }
        
        public static string RoundControl_Unable_to_import_VSM_scores {
            get {
                return ResourceManager.GetString("RoundControl_Unable_to_import_VSM_scores", resourceCulture);
            }
        }
        
        public static string RoundControl_UnableToLoadXML {
            get {
                return ResourceManager.GetString("RoundControl_UnableToLoadXML", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_AllPromoted {
            get {
                return ResourceManager.GetString("RoundFormatDescription_AllPromoted", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_AndMultiPoolsOf {
            get {
                return ResourceManager.GetString("RoundFormatDescription_AndMultiPoolsOf", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_AndOnePoolOf {
            get {
                return ResourceManager.GetString("RoundFormatDescription_AndOnePoolOf", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_APF {
            get {
                return ResourceManager.GetString("RoundFormatDescription_APF", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_CompleteDE {
            get {
                return ResourceManager.GetString("RoundFormatDescription_CompleteDE", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_FencedToFinals {
            get {
                return ResourceManager.GetString("RoundFormatDescription_FencedToFinals", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_FenceUntilRemain {
            get {
                return ResourceManager.GetString("RoundFormatDescription_FenceUntilRemain", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_IncompleteDE {
            get {
                return ResourceManager.GetString("RoundFormatDescription_IncompleteDE", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_MultiPools {
            get {
                return ResourceManager.GetString("RoundFormatDescription_MultiPools", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_MultiPoolsOf {
            get {
                return ResourceManager.GetString("RoundFormatDescription_MultiPoolsOf", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_NoFenceOff {
            get {
                return ResourceManager.GetString("RoundFormatDescription_NoFenceOff", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_OnePool {
            get {
                return ResourceManager.GetString("RoundFormatDescription_OnePool", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_OnePoolOf {
            get {
                return ResourceManager.GetString("RoundFormatDescription_OnePoolOf", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_PercentPromoted {
            get {
                return ResourceManager.GetString("RoundFormatDescription_PercentPromoted", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_PercentPromotedRounded {
            get {
                return ResourceManager.GetString("RoundFormatDescription_PercentPromotedRounded", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_Pools {
            get {
                return ResourceManager.GetString("RoundFormatDescription_Pools", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_PoolsOf {
            get {
                return ResourceManager.GetString("RoundFormatDescription_PoolsOf", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_PoolsOfXandY {
            get {
                return ResourceManager.GetString("RoundFormatDescription_PoolsOfXandY", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepNoFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepNoFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepWithCompleteDENoFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepWithCompleteDENoFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepWithCompleteDEWithFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepWithCompleteDEWithFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepWithIncompleteDENoFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepWithIncompleteDENoFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_RepWithIncompleteDEWithFO3 {
            get {
                return ResourceManager.GetString("RoundFormatDescription_RepWithIncompleteDEWithFO3", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_SPF {
            get {
                return ResourceManager.GetString("RoundFormatDescription_SPF", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_TopNByes {
            get {
                return ResourceManager.GetString("RoundFormatDescription_TopNByes", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_Use_the_combined_pool_results_to_seed_the_next_round {
            get {
                return ResourceManager.GetString("RoundFormatDescription_Use_the_combined_pool_results_to_seed_the_next_round", resourceCulture);
            }
        }
        
        public static string RoundFormatDescription_WithFenceOff {
            get {
                return ResourceManager.GetString("RoundFormatDescription_WithFenceOff", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_APF {
            get {
                return ResourceManager.GetString("RoundNameBuilder_APF", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_DE {
            get {
                return ResourceManager.GetString("RoundNameBuilder_DE", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_FinalResults {
            get {
                return ResourceManager.GetString("RoundNameBuilder_FinalResults", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_Pools {
            get {
                return ResourceManager.GetString("RoundNameBuilder_Pools", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_Rep16 {
            get {
                return ResourceManager.GetString("RoundNameBuilder_Rep16", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_Rep32 {
            get {
                return ResourceManager.GetString("RoundNameBuilder_Rep32", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_Rep64 {
            get {
                return ResourceManager.GetString("RoundNameBuilder_Rep64", resourceCulture);
            }
        }
        
        public static string RoundNameBuilder_Summary {
            get {
                return ResourceManager.GetString("RoundNameBuilder_Summary", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_AlreadyReffing {
            get {
                return ResourceManager.GetString("RoundRefereesForm_AlreadyReffing", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_CantRemove {
            get {
                return ResourceManager.GetString("RoundRefereesForm_CantRemove", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_Do_you_want_to_assign_video_referees_in_the_round_of_16_ {
            get {
                return ResourceManager.GetString("RoundRefereesForm_Do_you_want_to_assign_video_referees_in_the_round_of_16_", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_Event_Referees {
            get {
                return ResourceManager.GetString("RoundRefereesForm_Event_Referees", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_EventRefs {
            get {
                return ResourceManager.GetString("RoundRefereesForm_EventRefs", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_Present {
            get {
                return ResourceManager.GetString("RoundRefereesForm_Present", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_RefsToUse {
            get {
                return ResourceManager.GetString("RoundRefereesForm_RefsToUse", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_SelectRefsForEvent {
            get {
                return ResourceManager.GetString("RoundRefereesForm_SelectRefsForEvent", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_Under_which_authority_do_the_imported_referee_licenses_and_ratings_belong {
            get {
                return ResourceManager.GetString("RoundRefereesForm_Under_which_authority_do_the_imported_referee_licenses_and_ratings_belong", resourceCulture);
            }
        }
        
        public static string RoundRefereesForm_Video_Referees {
            get {
                return ResourceManager.GetString("RoundRefereesForm_Video_Referees", resourceCulture);
            }
        }
        
        public static string SaveUtil_April {
            get {
                return ResourceManager.GetString("SaveUtil_April", resourceCulture);
            }
        }
        
        public static string SaveUtil_August {
            get {
                return ResourceManager.GetString("SaveUtil_August", resourceCulture);
            }
        }
        
        public static string SaveUtil_Decemeber {
            get {
                return ResourceManager.GetString("SaveUtil_Decemeber", resourceCulture);
            }
        }
        
        public static string SaveUtil_February {
            get {
                return ResourceManager.GetString("SaveUtil_February", resourceCulture);
            }
        }
        
        public static string SaveUtil_January {
            get {
                return ResourceManager.GetString("SaveUtil_January", resourceCulture);
            }
        }
        
        public static string SaveUtil_July {
            get {
                return ResourceManager.GetString("SaveUtil_July", resourceCulture);
            }
        }
        
        public static string SaveUtil_June {
            get {
                return ResourceManager.GetString("SaveUtil_June", resourceCulture);
            }
        }
        
        public static string SaveUtil_March {
            get {
                return ResourceManager.GetString("SaveUtil_March", resourceCulture);
            }
        }
        
        public static string SaveUtil_May {
            get {
                return ResourceManager.GetString("SaveUtil_May", resourceCulture);
            }
        }
        
        public static string SaveUtil_November {
            get {
                return ResourceManager.GetString("SaveUtil_November", resourceCulture);
            }
        }
        
        public static string SaveUtil_October {
            get {
                return ResourceManager.GetString("SaveUtil_October", resourceCulture);
            }
        }
        
        public static string SaveUtil_September {
            get {
                return ResourceManager.GetString("SaveUtil_September", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_10Touch {
            get {
                return ResourceManager.GetString("ScoreSheetType_10Touch", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_12Touch {
            get {
                return ResourceManager.GetString("ScoreSheetType_12Touch", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_15Touch {
            get {
                return ResourceManager.GetString("ScoreSheetType_15Touch", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_6Touch {
            get {
                return ResourceManager.GetString("ScoreSheetType_6Touch", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_8Touch {
            get {
                return ResourceManager.GetString("ScoreSheetType_8Touch", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_BestTwoOfThree {
            get {
                return ResourceManager.GetString("ScoreSheetType_BestTwoOfThree", resourceCulture);
            }
        }
        
        public static string ScoreSheetType_TeamRelay {
            get {
                return ResourceManager.GetString("ScoreSheetType_TeamRelay", resourceCulture);
            }
        }
        
        public static string ScratchedFencerReport_ScratchedFencerList {
            get {
                return ResourceManager.GetString("ScratchedFencerReport_ScratchedFencerList", resourceCulture);
            }
        }
        
        public static string SeedingFormManager_Rank {
            get {
                return ResourceManager.GetString("SeedingFormManager_Rank", resourceCulture);
            }
        }
        
        public static string SeedingFormManager_Rank_2 {
            get {
                return ResourceManager.GetString("SeedingFormManager_Rank_2", resourceCulture);
            }
        }
        
        public static string SeedingWizard_SelectTeamType_ComputeCompositeRank {
            get {
                return ResourceManager.GetString("SeedingWizard_SelectTeamType_ComputeCompositeRank", resourceCulture);
            }
        }
    }
}
