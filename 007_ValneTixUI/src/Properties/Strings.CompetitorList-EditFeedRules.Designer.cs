namespace ValneTix.UI.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {
    
        public static string CompetitorListForm_WarningsPleaseNote {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningsPleaseNote", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningsTitle {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningsTitle", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningUnpaid {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningUnpaid", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningUnverifiedBirthdate {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningUnverifiedBirthdate", resourceCulture);
            }
        }
        
        public static string CompetitorListFormIndividualLogic_Checking__0____ {
            get {
                return ResourceManager.GetString("CompetitorListFormIndividualLogic_Checking__0____", resourceCulture);
            }
        }
        
        public static string CompetitorListFormIndividualLogic_Please_wait___ {
            get {
                return ResourceManager.GetString("CompetitorListFormIndividualLogic_Please_wait___", resourceCulture);
            }
        }
        
        public static string CompetitorListFormIndividualLogic_Rank {
            get {
                return ResourceManager.GetString("CompetitorListFormIndividualLogic_Rank", resourceCulture);
            }
        }
        
        public static string CompetitorListFormIndividualLogic_Rank_2 {
            get {
                return ResourceManager.GetString("CompetitorListFormIndividualLogic_Rank_2", resourceCulture);
            }
        }
        
        public static string CompetitorListFormTeamLogic_Checking__0____ {
            get {
                return ResourceManager.GetString("CompetitorListFormTeamLogic_Checking__0____", resourceCulture);
            }
        }
        
        public static string CompetitorListFormTeamLogic_Female {
            get {
                return ResourceManager.GetString("CompetitorListFormTeamLogic_Female", resourceCulture);
            }
        }
        
        public static string CompetitorListFormTeamLogic_Male {
            get {
                return ResourceManager.GetString("CompetitorListFormTeamLogic_Male", resourceCulture);
            }
        }
        
        public static string CompetitorListFormTeamLogic_Please_wait___ {
            get {
                return ResourceManager.GetString("CompetitorListFormTeamLogic_Please_wait___", resourceCulture);
            }
        }
        
        public static string ConfirmCheckInForm_Birthyear {
            get {
                return ResourceManager.GetString("ConfirmCheckInForm_Birthyear", resourceCulture);
            }
        }
        
        public static string ConfirmCheckInForm_IncorrectInfo {
            get {
                return ResourceManager.GetString("ConfirmCheckInForm_IncorrectInfo", resourceCulture);
            }
        }
        
        public static string ConfirmCheckInForm_PointListRank {
            get {
                return ResourceManager.GetString("ConfirmCheckInForm_PointListRank", resourceCulture);
            }
        }
        
        public static string ContinuingEventForm_A_new_event_will_be_created_with_the_selected_fencers_ {
            get {
                return ResourceManager.GetString("ContinuingEventForm_A_new_event_will_be_created_with_the_selected_fencers_", resourceCulture);
            }
        }
        
        public static string ContinuingEventForm_You_must_select_at_least_two_fencers_to_compete_in_the_new_event_ {
            get {
                return ResourceManager.GetString("ContinuingEventForm_You_must_select_at_least_two_fencers_to_compete_in_the_new_event_", resourceCulture);
            }
        }
        
        public static string CoolPrintPreviewControl_Error {
            get {
                return ResourceManager.GetString("CoolPrintPreviewControl_Error", resourceCulture);
            }
        }
        
        public static string CoolPrintPreviewControl_ErrorPrinting {
            get {
                return ResourceManager.GetString("CoolPrintPreviewControl_ErrorPrinting", resourceCulture);
            }
        }
        
        public static string CoolPrintPreviewControl_Printing {
            get {
                return ResourceManager.GetString("CoolPrintPreviewControl_Printing", resourceCulture);
            }
        }
        
        public static string CoolPrintPreviewDialog_Cancel {
            get {
                return ResourceManager.GetString("CoolPrintPreviewDialog_Cancel", resourceCulture);
            }
        }
        
        public static string CoolPrintPreviewDialog_Close {
            get {
                return ResourceManager.GetString("CoolPrintPreviewDialog_Close", resourceCulture);
            }
        }
        
        public static string CountryRankingReport_Medals {
            get {
                return ResourceManager.GetString("CountryRankingReport_Medals", resourceCulture);
            }
        }
        
        public static string CountryRankingReport_Rank {
            get {
                return ResourceManager.GetString("CountryRankingReport_Rank", resourceCulture);
            }
        }
        
        public static string CountryRankingReport_Ranking_of_Countries {
            get {
                return ResourceManager.GetString("CountryRankingReport_Ranking_of_Countries", resourceCulture);
            }
        }
        
        public static string CrossoverReportSpreadsheet_Event_Attendance_Crossover_Report {
            get {
                return ResourceManager.GetString("CrossoverReportSpreadsheet_Event_Attendance_Crossover_Report", resourceCulture);
            }
        }
        
        public static string CrossoverReportSpreadsheet_Event_Attendance_Crossover_Report___ {
            get {
                return ResourceManager.GetString("CrossoverReportSpreadsheet_Event_Attendance_Crossover_Report___", resourceCulture);
            }
        }
        
        public static string CsvImport_Cancelled {
            get {
                return ResourceManager.GetString("CsvImport_Cancelled", resourceCulture);
            }
        }
        
        public static string CsvImport_ClickFinish {
            get {
                return ResourceManager.GetString("CsvImport_ClickFinish", resourceCulture);
            }
        }
        
        public static string CsvImport_ConfirmDeleteFormat {
            get {
                return ResourceManager.GetString("CsvImport_ConfirmDeleteFormat", resourceCulture);
            }
        }
        
        public static string CsvImport_DeleteFormat {
            get {
                return ResourceManager.GetString("CsvImport_DeleteFormat", resourceCulture);
            }
        }
        
        public static string CsvImport_DescInUse {
            get {
                return ResourceManager.GetString("CsvImport_DescInUse", resourceCulture);
            }
        }
        
        public static string CsvImport_DuplicateFormat {
            get {
                return ResourceManager.GetString("CsvImport_DuplicateFormat", resourceCulture);
            }
        }
        
        public static string CsvImport_EnterFormatDesc {
            get {
                return ResourceManager.GetString("CsvImport_EnterFormatDesc", resourceCulture);
            }
        }
        
        public static string CsvImport_ErrorLoading {
            get {
                return ResourceManager.GetString("CsvImport_ErrorLoading", resourceCulture);
            }
        }
        
        public static string CsvImport_Errors {
            get {
                return ResourceManager.GetString("CsvImport_Errors", resourceCulture);
            }
        }
        
        public static string CsvImport_Failed {
            get {
                return ResourceManager.GetString("CsvImport_Failed", resourceCulture);
            }
        }
        
        public static string CsvImport_FileNotFound {
            get {
                return ResourceManager.GetString("CsvImport_FileNotFound", resourceCulture);
            }
        }
        
        public static string CsvImport_ImportCsv {
            get {
                return ResourceManager.GetString("CsvImport_ImportCsv", resourceCulture);
            }
        }
        
        public static string CsvImport_ImportData {
            get {
                return ResourceManager.GetString("CsvImport_ImportData", resourceCulture);
            }
        }
        
        public static string CsvImport_NoClubsImported {
            get {
                return ResourceManager.GetString("CsvImport_NoClubsImported", resourceCulture);
            }
        }
        
        public static string CsvImport_NoErrors {
            get {
                return ResourceManager.GetString("CsvImport_NoErrors", resourceCulture);
            }
        }
        
        public static string CsvImport_NoneOfTheAbove {
            get {
                return ResourceManager.GetString("CsvImport_NoneOfTheAbove", resourceCulture);
            }
        }
        
        public static string CsvImport_NoPeopleImported {
            get {
                return ResourceManager.GetString("CsvImport_NoPeopleImported", resourceCulture);
            }
        }
        
        public static string CsvImport_NumClubsImported {
            get {
                return ResourceManager.GetString("CsvImport_NumClubsImported", resourceCulture);
            }
        }
        
        public static string CsvImport_NumPeopleImported {
            get {
                return ResourceManager.GetString("CsvImport_NumPeopleImported", resourceCulture);
            }
        }
        
        public static string CsvImport_OverwriteFormat {
            get {
                return ResourceManager.GetString("CsvImport_OverwriteFormat", resourceCulture);
            }
        }
        
        public static string CsvImport_Success {
            get {
                return ResourceManager.GetString("CsvImport_Success", resourceCulture);
            }
        }
        
        public static string CsvImport_UnableToLoad {
            get {
                return ResourceManager.GetString("CsvImport_UnableToLoad", resourceCulture);
            }
        }
        
        public static string CsvImport_Warnings {
            get {
                return ResourceManager.GetString("CsvImport_Warnings", resourceCulture);
            }
        }
        
        public static string CsvImport_WarningsAndErrors {
            get {
                return ResourceManager.GetString("CsvImport_WarningsAndErrors", resourceCulture);
            }
        }
        
        public static string DailyResultsReport_Daily_Results_Report {
            get {
                return ResourceManager.GetString("DailyResultsReport_Daily_Results_Report", resourceCulture);
            }
        }
        
        public static string DailyResultsReport_Member_ {
            get {
                return ResourceManager.GetString("DailyResultsReport_Member_", resourceCulture);
            }
        }
        
        public static string DBSync_UpdatingClubs {
            get {
                return ResourceManager.GetString("DBSync_UpdatingClubs", resourceCulture);
            }
        }
        
        public static string DBSync_UpdatingPeople {
            get {
                return ResourceManager.GetString("DBSync_UpdatingPeople", resourceCulture);
            }
        }
        
        public static string DEView_All {
            get {
                return ResourceManager.GetString("DEView_All", resourceCulture);
            }
        }
        
        public static string DEView_AllTables {
            get {
                return ResourceManager.GetString("DEView_AllTables", resourceCulture);
            }
        }
        
        public static string DEView_AP16_Places17Plus {
            get {
                return ResourceManager.GetString("DEView_AP16_Places17Plus", resourceCulture);
            }
        }
        
        public static string DEView_AP16_Places1to16 {
            get {
                return ResourceManager.GetString("DEView_AP16_Places1to16", resourceCulture);
            }
        }
        
        public static string DEView_APF16_11to12 {
            get {
                return ResourceManager.GetString("DEView_APF16_11to12", resourceCulture);
            }
        }
        
        public static string DEView_APF16_11to14 {
            get {
                return ResourceManager.GetString("DEView_APF16_11to14", resourceCulture);
            }
        }
        
        public static string DEView_APF16_11to16 {
            get {
                return ResourceManager.GetString("DEView_APF16_11to16", resourceCulture);
            }
        }
        
        public static string DEView_APF16_1to8 {
            get {
                return ResourceManager.GetString("DEView_APF16_1to8", resourceCulture);
            }
        }
        
        public static string DEView_APF16_9to10 {
            get {
                return ResourceManager.GetString("DEView_APF16_9to10", resourceCulture);
            }
        }
        
        public static string DEView_APF16_9to16 {
            get {
                return ResourceManager.GetString("DEView_APF16_9to16", resourceCulture);
            }
        }
        
        public static string DEView_APF16_PrimaryTable {
            get {
                return ResourceManager.GetString("DEView_APF16_PrimaryTable", resourceCulture);
            }
        }
        
        public static string DEView_APF16_TablesOf2 {
            get {
                return ResourceManager.GetString("DEView_APF16_TablesOf2", resourceCulture);
            }
        }
        
        public static string DEView_APF16_TablesOf4 {
            get {
                return ResourceManager.GetString("DEView_APF16_TablesOf4", resourceCulture);
            }
        }
        
        public static string DEView_APF16_TablesOf8 {
            get {
                return ResourceManager.GetString("DEView_APF16_TablesOf8", resourceCulture);
            }
        }
        
        public static string DEView_APF8_FenceOff {
            get {
                return ResourceManager.GetString("DEView_APF8_FenceOff", resourceCulture);
            }
        }
        
        public static string DEView_APF8_FenceOff7th {
            get {
                return ResourceManager.GetString("DEView_APF8_FenceOff7th", resourceCulture);
            }
        }
        
        public static string DEView_APF8_Places1to4 {
            get {
                return ResourceManager.GetString("DEView_APF8_Places1to4", resourceCulture);
            }
        }
        
        public static string DEView_APF8_Places1to8 {
            get {
                return ResourceManager.GetString("DEView_APF8_Places1to8", resourceCulture);
            }
        }
        
        public static string DEView_APF8_Places5to8 {
            get {
                return ResourceManager.GetString("DEView_APF8_Places5to8", resourceCulture);
            }
        }
        
        public static string DEView_APF8_Places9Plus {
            get {
                return ResourceManager.GetString("DEView_APF8_Places9Plus", resourceCulture);
            }
        }
        
        public static string DEView_APF8_PrimaryTable {
            get {
                return ResourceManager.GetString("DEView_APF8_PrimaryTable", resourceCulture);
            }
        }
        
        public static string DEView_APF8_TablesOf2 {
            get {
                return ResourceManager.GetString("DEView_APF8_TablesOf2", resourceCulture);
            }
        }
        
        public static string DEView_APF8_TablesOf4 {
            get {
                return ResourceManager.GetString("DEView_APF8_TablesOf4", resourceCulture);
            }
        }
        
        public static string DEView_BottomHalf {
            get {
                return ResourceManager.GetString("DEView_BottomHalf", resourceCulture);
            }
        }
        
        public static string DEView_BronzeAndGold {
            get {
                return ResourceManager.GetString("DEView_BronzeAndGold", resourceCulture);
            }
        }
        
        public static string DEView_Final {
            get {
                return ResourceManager.GetString("DEView_Final", resourceCulture);
            }
        }
        
        public static string DEView_FirstQuarter {
            get {
                return ResourceManager.GetString("DEView_FirstQuarter", resourceCulture);
            }
        }
        
        public static string DEView_FourthQuarter {
            get {
                return ResourceManager.GetString("DEView_FourthQuarter", resourceCulture);
            }
        }
        
        public static string DEView_FromTable {
            get {
                return ResourceManager.GetString("DEView_FromTable", resourceCulture);
            }
        }
        
        public static string DEView_LowerHalf {
            get {
                return ResourceManager.GetString("DEView_LowerHalf", resourceCulture);
            }
        }
        
        public static string DEView_PreliminaryTableau {
            get {
                return ResourceManager.GetString("DEView_PreliminaryTableau", resourceCulture);
            }
        }
        
        public static string DEView_Rep16_Final8 {
            get {
                return ResourceManager.GetString("DEView_Rep16_Final8", resourceCulture);
            }
        }
        
        public static string DEView_Rep16_PrimaryTable {
            get {
                return ResourceManager.GetString("DEView_Rep16_PrimaryTable", resourceCulture);
            }
        }
        
        public static string DEView_Rep16_TableOf8 {
            get {
                return ResourceManager.GetString("DEView_Rep16_TableOf8", resourceCulture);
            }
        }
        
        public static string DEView_Rep16_TablesOf8 {
            get {
                return ResourceManager.GetString("DEView_Rep16_TablesOf8", resourceCulture);
            }
        }
        
        public static string DEView_Rep32_Final8 {
            get {
                return ResourceManager.GetString("DEView_Rep32_Final8", resourceCulture);
            }
        }
        
        public static string DEView_Rep32_PrimaryTable {
            get {
                return ResourceManager.GetString("DEView_Rep32_PrimaryTable", resourceCulture);
            }
        }
        
        public static string DEView_Rep32_Second16 {
            get {
                return ResourceManager.GetString("DEView_Rep32_Second16", resourceCulture);
            }
        }
        
        public static string DEView_Rep32_Third8 {
            get {
                return ResourceManager.GetString("DEView_Rep32_Third8", resourceCulture);
            }
        }
        
        public static string DEView_SecondQuarter {
            get {
                return ResourceManager.GetString("DEView_SecondQuarter", resourceCulture);
            }
        }
        
        public static string DEView_TableOf {
            get {
                return ResourceManager.GetString("DEView_TableOf", resourceCulture);
            }
        }
        
        public static string DEView_ThirdQuarter {
            get {
                return ResourceManager.GetString("DEView_ThirdQuarter", resourceCulture);
            }
        }
        
        public static string DEView_TopHalf {
            get {
                return ResourceManager.GetString("DEView_TopHalf", resourceCulture);
            }
        }
        
        public static string DEView_UpperHalf {
            get {
                return ResourceManager.GetString("DEView_UpperHalf", resourceCulture);
            }
        }
        
        public static string DualScreenConfirmCheckInForm_Birthyear {
            get {
                return ResourceManager.GetString("DualScreenConfirmCheckInForm_Birthyear", resourceCulture);
            }
        }
        
        public static string DualScreenConfirmCheckInForm_PointRank {
            get {
                return ResourceManager.GetString("DualScreenConfirmCheckInForm_PointRank", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_At_least_one_bout_in_the_match_must_be_fenced_ {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_At_least_one_bout_in_the_match_must_be_fenced_", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Clear_Match {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Clear_Match", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Clear_match_fencers_and_scores_ {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Clear_match_fencers_and_scores_", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Edit_Team_Match {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Edit_Team_Match", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Edit_Team_Match_ID___0____1__ {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Edit_Team_Match_ID___0____1__", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Fencer__0__can_only_fence_in_one_position_A__B__or_C_ {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Fencer__0__can_only_fence_in_one_position_A__B__or_C_", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_Fencer_Errors {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_Fencer_Errors", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_FencerCannotFenceInA {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_FencerCannotFenceInA", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_FencerCannotFenceInB {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_FencerCannotFenceInB", resourceCulture);
            }
        }
        
        public static string EditABCTeamMatchForm_FencerCannotFenceInC {
            get {
                return ResourceManager.GetString("EditABCTeamMatchForm_FencerCannotFenceInC", resourceCulture);
            }
        }
        
        public static string EditAthleteNoteForm_You_must_enter_a_note_ {
            get {
                return ResourceManager.GetString("EditAthleteNoteForm_You_must_enter_a_note_", resourceCulture);
            }
        }
        
        public static string EditAthleteNoteForm_You_must_select_an_athlete {
            get {
                return ResourceManager.GetString("EditAthleteNoteForm_You_must_select_an_athlete", resourceCulture);
            }
        }
        
        public static string EditClubForm_Abbr {
            get {
                return ResourceManager.GetString("EditClubForm_Abbr", resourceCulture);
            }
        }
        
        public static string EditClubForm_ClubMembersTitle {
            get {
                return ResourceManager.GetString("EditClubForm_ClubMembersTitle", resourceCulture);
            }
        }
        
        public static string EditClubForm_ClubName {
            get {
                return ResourceManager.GetString("EditClubForm_ClubName", resourceCulture);
            }
        }
        
        public static string EditClubForm_Country {
            get {
                return ResourceManager.GetString("EditClubForm_Country", resourceCulture);
            }
        }
        
        public static string EditClubForm_Div {
            get {
                return ResourceManager.GetString("EditClubForm_Div", resourceCulture);
            }
        }
        
        public static string EditClubForm_ExpDate {
            get {
                return ResourceManager.GetString("EditClubForm_ExpDate", resourceCulture);
            }
        }
        
        public static string EditClubForm_ListMembers {
            get {
                return ResourceManager.GetString("EditClubForm_ListMembers", resourceCulture);
            }
        }
        
        public static string EditClubForm_Location {
            get {
                return ResourceManager.GetString("EditClubForm_Location", resourceCulture);
            }
        }
        
        public static string EditClubForm_MemNum {
            get {
                return ResourceManager.GetString("EditClubForm_MemNum", resourceCulture);
            }
        }
        
        public static string EditClubForm_NoMembers {
            get {
                return ResourceManager.GetString("EditClubForm_NoMembers", resourceCulture);
            }
        }
        
        public static string EditClubForm_Title {
            get {
                return ResourceManager.GetString("EditClubForm_Title", resourceCulture);
            }
        }
        
        public static string EditCommunicationForm_ValidationError {
            get {
                return ResourceManager.GetString("EditCommunicationForm_ValidationError", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_AskIfMedicalDuringBout {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_AskIfMedicalDuringBout", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_AskIfMedicalDuringBout_Title {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_AskIfMedicalDuringBout_Title", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_Bottom {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_Bottom", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_BoutXofY {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_BoutXofY", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ChangeScoresCaption {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ChangeScoresCaption", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ClearScoresCaption {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ClearScoresCaption", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClear {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClear", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep16_D {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep16_D", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep16_DE {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep16_DE", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep16_E {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep16_E", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep32_E {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep32_E", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep32_EG {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep32_EG", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep32_G {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep32_G", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep32_HIJ {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep32_HIJ", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmClearRep64 {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmClearRep64", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmReseedRep32_E {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmReseedRep32_E", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmReseedRep32_EG {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmReseedRep32_EG", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmReseedRep32_G {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmReseedRep32_G", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmReseedRep32_HIJ {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmReseedRep32_HIJ", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmReseedRep64 {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmReseedRep64", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmSetRep16_D {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmSetRep16_D", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmSetRep16_DE {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmSetRep16_DE", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_ConfirmSetRep16_E {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_ConfirmSetRep16_E", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_Excluded {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_Excluded", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_LoserTo {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_LoserTo", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_Top {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_Top", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_WinnerTo {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_WinnerTo", resourceCulture);
            }
        }
        
        public static string EditElimBoutScoreForm_Withdrew {
            get {
                return ResourceManager.GetString("EditElimBoutScoreForm_Withdrew", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Absent_competitor_lists {
            get {
                return ResourceManager.GetString("EditFeedForm_Absent_competitor_lists", resourceCulture);
            }
        }
        
        public static string EditFeedForm_All_events {
            get {
                return ResourceManager.GetString("EditFeedForm_All_events", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Announcements {
            get {
                return ResourceManager.GetString("EditFeedForm_Announcements", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Competitor_check_in_lists {
            get {
                return ResourceManager.GetString("EditFeedForm_Competitor_check_in_lists", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Current_round_seedings {
            get {
                return ResourceManager.GetString("EditFeedForm_Current_round_seedings", resourceCulture);
            }
        }
        
        public static string EditFeedForm_DE_strip_assignments {
            get {
                return ResourceManager.GetString("EditFeedForm_DE_strip_assignments", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Elimination_tableaus {
            get {
                return ResourceManager.GetString("EditFeedForm_Elimination_tableaus", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Event_Format {
            get {
                return ResourceManager.GetString("EditFeedForm_Event_Format", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Events_on_Date {
            get {
                return ResourceManager.GetString("EditFeedForm_Events_on_Date", resourceCulture);
            }
        }
        
        public static string EditFeedForm_FeedName {
            get {
                return ResourceManager.GetString("EditFeedForm_FeedName", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Fencers_by_country {
            get {
                return ResourceManager.GetString("EditFeedForm_Fencers_by_country", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Final_results {
            get {
                return ResourceManager.GetString("EditFeedForm_Final_results", resourceCulture);
            }
        }
        
        public static string EditFeedForm_High {
            get {
                return ResourceManager.GetString("EditFeedForm_High", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Low {
            get {
                return ResourceManager.GetString("EditFeedForm_Low", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Medium {
            get {
                return ResourceManager.GetString("EditFeedForm_Medium", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Pool_scores {
            get {
                return ResourceManager.GetString("EditFeedForm_Pool_scores", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Pool_strip_assignments {
            get {
                return ResourceManager.GetString("EditFeedForm_Pool_strip_assignments", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Pool_Summary {
            get {
                return ResourceManager.GetString("EditFeedForm_Pool_Summary", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Preliminary_seedings {
            get {
                return ResourceManager.GetString("EditFeedForm_Preliminary_seedings", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Results_so_far {
            get {
                return ResourceManager.GetString("EditFeedForm_Results_so_far", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Team_matches__in_elimination_rounds_ {
            get {
                return ResourceManager.GetString("EditFeedForm_Team_matches__in_elimination_rounds_", resourceCulture);
            }
        }
        
        public static string EditFeedForm_Temporary_Pool_Results {
            get {
                return ResourceManager.GetString("EditFeedForm_Temporary_Pool_Results", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_after {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_after", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_CloseReg {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_CloseReg", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_EventFinished {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_EventFinished", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_Hide {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Hide", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_PriHigh {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_PriHigh", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_PriLow {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_PriLow", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_PriMedium {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_PriMedium", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_PriorTo {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_PriorTo", resourceCulture);
            }
        }
        
        public static string EditFeedRulesForm_PriUrgent {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_PriUrgent", resourceCulture);
            }
        }
    }
}
