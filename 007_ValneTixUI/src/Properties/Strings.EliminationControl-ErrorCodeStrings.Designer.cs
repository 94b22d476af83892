namespace ValneTix.UI.Properties {
    public partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to The selected table does not have any known competitors yet..
        /// </summary>
        public static string EliminationControl_The_selected_table_does_not_have_any_known_competitors_yet_ {
            get {
                return ResourceManager.GetString("EliminationControl_The_selected_table_does_not_have_any_known_competitors_yet_", resourceCulture);
            }
        }
        
        public static string EliminationControl_There_are_no_completed_matches_to_print_ {
            get {
                return ResourceManager.GetString("EliminationControl_There_are_no_completed_matches_to_print_", resourceCulture);
            }
        }
        
        public static string EliminationControl_TiePlaced {
            get {
                return ResourceManager.GetString("EliminationControl_TiePlaced", resourceCulture);
            }
        }
        
        public static string EliminationTreeRenderer__Unaffiliated_ {
            get {
                return ResourceManager.GetString("EliminationTreeRenderer__Unaffiliated_", resourceCulture);
            }
        }
        
        public static string EliminationTreeRenderer_Epee_ref {
            get {
                return ResourceManager.GetString("EliminationTreeRenderer_Epee_ref", resourceCulture);
            }
        }
        
        public static string EliminationTreeRenderer_FencerTBD {
            get {
                return ResourceManager.GetString("EliminationTreeRenderer_FencerTBD", resourceCulture);
            }
        }
        
        public static string EliminationTreeRenderer_Foil_ref {
            get {
                return ResourceManager.GetString("EliminationTreeRenderer_Foil_ref", resourceCulture);
            }
        }
        
        public static string EliminationTreeRenderer_Saber_ref {
            get {
                return ResourceManager.GetString("EliminationTreeRenderer_Saber_ref", resourceCulture);
            }
        }
        
        public static string ElimRefAssignOptionsForm_CopyFromSameNumParts {
            get {
                return ResourceManager.GetString("ElimRefAssignOptionsForm_CopyFromSameNumParts", resourceCulture);
            }
        }
        
        public static string ElimRefAssignOptionsForm_NeedStripsAndTimes {
            get {
                return ResourceManager.GetString("ElimRefAssignOptionsForm_NeedStripsAndTimes", resourceCulture);
            }
        }
        
        public static string ElimRefAssignOptionsForm_Semifinals_and_Final {
            get {
                return ResourceManager.GetString("ElimRefAssignOptionsForm_Semifinals_and_Final", resourceCulture);
            }
        }
        
        public static string ElimRefereeCallReportForm_Referee_Call_Report {
            get {
                return ResourceManager.GetString("ElimRefereeCallReportForm_Referee_Call_Report", resourceCulture);
            }
        }
        
        public static string ElimRoundOptionsForm_Best5of9 {
            get {
                return ResourceManager.GetString("ElimRoundOptionsForm_Best5of9", resourceCulture);
            }
        }
        
        public static string ElimRoundOptionsForm_No_call_room {
            get {
                return ResourceManager.GetString("ElimRoundOptionsForm_No_call_room", resourceCulture);
            }
        }
        
        public static string ElimRoundOptionsForm_No_Video {
            get {
                return ResourceManager.GetString("ElimRoundOptionsForm_No_Video", resourceCulture);
            }
        }
        
        public static string ElimRoundOptionsForm_The_end_seed_for_randomization_must_be_greater_than_the_start_seed_by_at_least_one_ {
            get {
                return ResourceManager.GetString("ElimRoundOptionsForm_The_end_seed_for_randomization_must_be_greater_than_the_start_seed_by_at_least_one_", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_ExtraScoreTitle {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_ExtraScoreTitle", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScore1 {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScore1", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScore2 {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScore2", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScore3 {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScore3", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScore4 {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScore4", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScore5 {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScore5", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_InvalidScoreTitle {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_InvalidScoreTitle", resourceCulture);
            }
        }
        
        public static string ElimScore2of3Control_MissingScore {
            get {
                return ResourceManager.GetString("ElimScore2of3Control_MissingScore", resourceCulture);
            }
        }
        
        public static string ElimScoreControl_PBlack1 {
            get {
                return ResourceManager.GetString("ElimScoreControl_PBlack1", resourceCulture);
            }
        }
        
        public static string ElimScoreControl_PBlack2 {
            get {
                return ResourceManager.GetString("ElimScoreControl_PBlack2", resourceCulture);
            }
        }
        
        public static string ElimScoreControl_PBlack3 {
            get {
                return ResourceManager.GetString("ElimScoreControl_PBlack3", resourceCulture);
            }
        }
        
        public static string ElimScoreControl_PBlackTitle {
            get {
                return ResourceManager.GetString("ElimScoreControl_PBlackTitle", resourceCulture);
            }
        }
        
        public static string ElimScoreControlBase_NoSignature {
            get {
                return ResourceManager.GetString("ElimScoreControlBase_NoSignature", resourceCulture);
            }
        }
        
        public static string ElimScoreControlBase_ValidScoreRange {
            get {
                return ResourceManager.GetString("ElimScoreControlBase_ValidScoreRange", resourceCulture);
            }
        }
        
        public static string ElimScoreSingleControl_InvalidScore {
            get {
                return ResourceManager.GetString("ElimScoreSingleControl_InvalidScore", resourceCulture);
            }
        }
        
        public static string ElimScoreSingleControl_InvalidScoreTitle {
            get {
                return ResourceManager.GetString("ElimScoreSingleControl_InvalidScoreTitle", resourceCulture);
            }
        }
        
        public static string ElimScoreTeamMatchControl_NoTies {
            get {
                return ResourceManager.GetString("ElimScoreTeamMatchControl_NoTies", resourceCulture);
            }
        }
        
        public static string ElimScoreTeamMatchControl_PBlack1 {
            get {
                return ResourceManager.GetString("ElimScoreTeamMatchControl_PBlack1", resourceCulture);
            }
        }
        
        public static string ElimScoreTeamMatchControl_PBlack2 {
            get {
                return ResourceManager.GetString("ElimScoreTeamMatchControl_PBlack2", resourceCulture);
            }
        }
        
        public static string ElimScoreTeamMatchControl_PBlack3 {
            get {
                return ResourceManager.GetString("ElimScoreTeamMatchControl_PBlack3", resourceCulture);
            }
        }
        
        public static string ElimStripAssignmentReport_Name {
            get {
                return ResourceManager.GetString("ElimStripAssignmentReport_Name", resourceCulture);
            }
        }
        
        public static string ElimStripAssignmentReport_StripNum {
            get {
                return ResourceManager.GetString("ElimStripAssignmentReport_StripNum", resourceCulture);
            }
        }
        
        public static string ElimStripAssignmentReport_Time {
            get {
                return ResourceManager.GetString("ElimStripAssignmentReport_Time", resourceCulture);
            }
        }
        
        public static string ElimStripAssignmentReport_Title {
            get {
                return ResourceManager.GetString("ElimStripAssignmentReport_Title", resourceCulture);
            }
        }
        
        public static string ElimTreePrintDocument_EliminationTableau {
            get {
                return ResourceManager.GetString("ElimTreePrintDocument_EliminationTableau", resourceCulture);
            }
        }

        public static string ElimTreePrintDocument_Preliminary_bout_schedule {
            get {
                return ResourceManager.GetString("ElimTreePrintDocument_Preliminary_bout_schedule", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_AllPlacesFencedPrimaryTable {
            get {
                return ResourceManager.GetString("ElimTreePrinter_AllPlacesFencedPrimaryTable", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_AllTables {
            get {
                return ResourceManager.GetString("ElimTreePrinter_AllTables", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_FenceOffF {
            get {
                return ResourceManager.GetString("ElimTreePrinter_FenceOffF", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_FenceOffFG {
            get {
                return ResourceManager.GetString("ElimTreePrinter_FenceOffFG", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_FinalsAndBronze {
            get {
                return ResourceManager.GetString("ElimTreePrinter_FinalsAndBronze", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Landscape4 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Landscape4", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Landscape8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Landscape8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Places11to12 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Places11to12", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Places11to14 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Places11to14", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Places11to16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Places11to16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Places3to8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Places3to8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Portrait {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Portrait", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_PreliminaryTableau {
            get {
                return ResourceManager.GetString("ElimTreePrinter_PreliminaryTableau", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_PrimaryTable16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_PrimaryTable16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep16Final8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep16Final8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep16PrimaryTable {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep16PrimaryTable", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep16TableD {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep16TableD", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep32Final8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep32Final8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep32TableOf16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep32TableOf16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep32TableOf32 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep32TableOf32", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Rep32TableOf8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Rep32TableOf8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_SizeHuge {
            get {
                return ResourceManager.GetString("ElimTreePrinter_SizeHuge", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_SizeLarge {
            get {
                return ResourceManager.GetString("ElimTreePrinter_SizeLarge", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_SizeNormal {
            get {
                return ResourceManager.GetString("ElimTreePrinter_SizeNormal", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_SizeSmall {
            get {
                return ResourceManager.GetString("ElimTreePrinter_SizeSmall", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_SizeTiny {
            get {
                return ResourceManager.GetString("ElimTreePrinter_SizeTiny", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_T2s {
            get {
                return ResourceManager.GetString("ElimTreePrinter_T2s", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_T4s {
            get {
                return ResourceManager.GetString("ElimTreePrinter_T4s", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_T8_T2s {
            get {
                return ResourceManager.GetString("ElimTreePrinter_T8_T2s", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_T8_T4s {
            get {
                return ResourceManager.GetString("ElimTreePrinter_T8_T4s", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_T8s {
            get {
                return ResourceManager.GetString("ElimTreePrinter_T8s", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_Table16AndPlaces17Plus {
            get {
                return ResourceManager.GetString("ElimTreePrinter_Table16AndPlaces17Plus", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TableOf {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TableOf", resourceCulture);
            }
        }

        public static string ElimTreePrinter_TableOf16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TableOf16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TableOf8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TableOf8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces17Plus {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces17Plus", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces1to16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces1to16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces1to4 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces1to4", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces1to8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces1to8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces5to8 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces5to8", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces9Plus {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces9Plus", resourceCulture);
            }
        }
        
        public static string ElimTreePrinter_TablesPlaces9to16 {
            get {
                return ResourceManager.GetString("ElimTreePrinter_TablesPlaces9to16", resourceCulture);
            }
        }
        
        public static string ElimTreePrinterRenderParams_ORIS_C75_Format {
            get {
                return ResourceManager.GetString("ElimTreePrinterRenderParams_ORIS_C75_Format", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Referee_clubs {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Referee_clubs", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Referee_countries {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Referee_countries", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Referee_divisions {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Referee_divisions", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Referee_ratings {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Referee_ratings", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Table_of_2 {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Table_of_2", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Table_of_4 {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Table_of_4", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Table_of_8 {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Table_of_8", resourceCulture);
            }
        }
        
        public static string ElimTreePrintViewForm_Video_referees {
            get {
                return ResourceManager.GetString("ElimTreePrintViewForm_Video_referees", resourceCulture);
            }
        }
        
        public static string EnterLicenseForm_InvalidLicense1 {
            get {
                return ResourceManager.GetString("EnterLicenseForm_InvalidLicense1", resourceCulture);
            }
        }
        
        public static string EnterLicenseForm_InvalidLicense2 {
            get {
                return ResourceManager.GetString("EnterLicenseForm_InvalidLicense2", resourceCulture);
            }
        }
        
        public static string EnterLicenseForm_InvalidLicenseCaption {
            get {
                return ResourceManager.GetString("EnterLicenseForm_InvalidLicenseCaption", resourceCulture);
            }
        }
        
        public static string EnterLicenseForm_LicenseAccepted {
            get {
                return ResourceManager.GetString("EnterLicenseForm_LicenseAccepted", resourceCulture);
            }
        }
        
        public static string EnterLicenseForm_ValidLicense {
            get {
                return ResourceManager.GetString("EnterLicenseForm_ValidLicense", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_club_abbreviation_must_be_provided_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_club_abbreviation_must_be_provided_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_club_in_the_file_is_missing_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_club_in_the_file_is_missing_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_club_name_must_be_provided_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_club_name_must_be_provided_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_first_name_must_be_provided_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_first_name_must_be_provided_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_last_name_must_be_provided_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_last_name_must_be_provided_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_name_must_be_specified_for_the_point_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_name_must_be_specified_for_the_point_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_person_in_file_is_missing_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_person_in_file_is_missing_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_tournament_name_must_be_specified_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_tournament_name_must_be_specified_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_A_transaction_has_not_been_ended_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_A_transaction_has_not_been_ended_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Access_denied__Invalid_username_or_password_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Access_denied__Invalid_username_or_password_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Already_in_an_a_transaction {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Already_in_an_a_transaction", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_abbreviation_must_be_specified_for_the_point_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_abbreviation_must_be_specified_for_the_point_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_authority_must_be_specified_for_the_tournament_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_authority_must_be_specified_for_the_tournament_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_at_startup___The_ValneTix_Remote_Monitor_will_not_be_able_to_connect_to_ValneTix_directly_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_at_startup___The_ValneTix_Remote_Monitor_will_not_be_able_to_connect_to_ValneTix_directly_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_while_creating_the_report_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_while_creating_the_report_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_while_exporting_the_FIE_XML_results_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_while_exporting_the_FIE_XML_results_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_while_importing_the_FIE_files_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_while_importing_the_FIE_files_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_AskFRED_data_file {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_AskFRED_data_file", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_USFA_tournament_registration_file {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_error_occurred_while_trying_to_load_the_USFA_tournament_registration_file", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_An_invalid_range_was_supplied_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_An_invalid_range_was_supplied_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Another_user_has_made_a_change_that_conflicts_with_your_change___Your_changes_must_be_redone___operation_cancelled_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Another_user_has_made_a_change_that_conflicts_with_your_change___Your_changes_must_be_redone___operation_cancelled_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Connection_to_the_database_was_lost_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Connection_to_the_database_was_lost_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Data_file_corrupted_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Data_file_corrupted_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Database_is_missing_DatabaseInfo_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Database_is_missing_DatabaseInfo_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Error_reading_the_age_limit_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Error_reading_the_age_limit_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Error_reading_the_authority_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Error_reading_the_authority_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Error_reading_the_country_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Error_reading_the_country_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Error_reading_the_division_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Error_reading_the_division_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Error_reading_the_point_list_list_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Error_reading_the_point_list_list_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_ExportNoPoolsAfterElim {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_ExportNoPoolsAfterElim", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_ExportTeamOnlyOneElimRound {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_ExportTeamOnlyOneElimRound", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Get_This_version_of_ValneTix_is_not_able_to_run_Games_tournaments_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Get_This_version_of_ValneTix_is_not_able_to_run_Games_tournaments_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Get_Veteran_teams_must_have_one_or_two_fencers_from_each_age_category_V50__V60_and_V70_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Get_Veteran_teams_must_have_one_or_two_fencers_from_each_age_category_V50__V60_and_V70_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Get_You_must_provide_complete_location_information_for_your_tournament_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Get_You_must_provide_complete_location_information_for_your_tournament_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Internal_data_transformation_failed_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Internal_data_transformation_failed_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Invalid_AskFRED_tournament_file {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Invalid_AskFRED_tournament_file", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Invalid_Railstation_registration_file {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Invalid_Railstation_registration_file", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_MissingDLL {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_MissingDLL", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Mixed_gender_teams_must_consist_of_2_or_3_fencers_of_each_gender_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Mixed_gender_teams_must_consist_of_2_or_3_fencers_of_each_gender_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_No_database_info_records_found_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_No_database_info_records_found_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_No_FIE_XML_files_were_located_in_the_specified_folder_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_No_FIE_XML_files_were_located_in_the_specified_folder_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Not_in_a_session_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Not_in_a_session_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Not_in_an_a_transaction {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Not_in_an_a_transaction", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Para_mixed_teams_must_have_exactly_two_men_and_two_women_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Para_mixed_teams_must_have_exactly_two_men_and_two_women_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Param_type_unknown {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Param_type_unknown", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Please_specify_a_team_name_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Please_specify_a_team_name_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Point_values_must_be_positive_numbers_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Point_values_must_be_positive_numbers_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Qualifier_events_are_not_supported_in_the_trial_version_of_ValneTix_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Qualifier_events_are_not_supported_in_the_trial_version_of_ValneTix_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Rank_values_must_be_positive_numbers_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Rank_values_must_be_positive_numbers_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_Team_events_are_not_supported_in_the_trial_version_of_ValneTix_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_Team_events_are_not_supported_in_the_trial_version_of_ValneTix_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_That_is_not_a_valid_letter_rating_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_That_is_not_a_valid_letter_rating_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_That_is_not_a_valid_letter_rating_in_the_form_of_LYY_or_LYYYY {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_That_is_not_a_valid_letter_rating_in_the_form_of_LYY_or_LYYYY", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_That_is_not_a_valid_numeric_weapon_rating_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_That_is_not_a_valid_numeric_weapon_rating_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_That_is_not_a_valid_referee_rating_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_That_is_not_a_valid_referee_rating_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_The_database_file_is_in_use_by_another_process___Rebooting_your_computer_may_fix_this_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_The_database_file_is_in_use_by_another_process___Rebooting_your_computer_may_fix_this_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_The_DataGrid_generated_an_error_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_The_DataGrid_generated_an_error_", resourceCulture);
            }
        }
        
        public static string ErrorCodeStrings_The_end_date_can_t_be_prior_to_the_start_date_ {
            get {
                return ResourceManager.GetString("ErrorCodeStrings_The_end_date_can_t_be_prior_to_the_start_date_", resourceCulture);
            }
        }
    }
}
