namespace ValneTix.UI.Properties {
    public partial class Strings {

        public static string TournamentStaffPrintDoc_BC_Chair {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_BC_Chair", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_BC_Staff {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_BC_Staff", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Bout_Committee {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Bout_Committee", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Directoire_Technique {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Directoire_Technique", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_FIE_Observer {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_FIE_Observer", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Head_Referee {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Head_Referee", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Members {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Members", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_President {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_President", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Referee_Assigners {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Referee_Assigners", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Refereeing_Delegate {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Refereeing_Delegate", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Tournament_Manager {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Tournament_Manager", resourceCulture);
            }
        }
        
        public static string TournamentStaffPrintDoc_Tournament_Staff {
            get {
                return ResourceManager.GetString("TournamentStaffPrintDoc_Tournament_Staff", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Absent {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Absent", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Active {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Active", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Active_or_Inactive_Status {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Active_or_Inactive_Status", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_AlreadyReffing {
            get {
                return ResourceManager.GetString("TournRefereeListForm_AlreadyReffing", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Cancelled {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Cancelled", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_CantRemove {
            get {
                return ResourceManager.GetString("TournRefereeListForm_CantRemove", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Checking__0____ {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Checking__0____", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_EligibleThrough {
            get {
                return ResourceManager.GetString("TournRefereeListForm_EligibleThrough", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Inactive {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Inactive", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Ineligible {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Ineligible", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_NumRefs {
            get {
                return ResourceManager.GetString("TournRefereeListForm_NumRefs", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Please_select_the_referee_for_whom_you_wish_to_manage_additional_countries_ {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Please_select_the_referee_for_whom_you_wish_to_manage_additional_" +
                        "countries_", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Please_select_the_referee_that_you_want_to_remove_ {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Please_select_the_referee_that_you_want_to_remove_", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Please_wait___ {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Please_wait___", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Present {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Present", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_RefInUse {
            get {
                return ResourceManager.GetString("TournRefereeListForm_RefInUse", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_RefNotFound {
            get {
                return ResourceManager.GetString("TournRefereeListForm_RefNotFound", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Status {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Status", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Tip1 {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Tip1", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Tip2 {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Tip2", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Tip3 {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Tip3", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_TournamentReferees {
            get {
                return ResourceManager.GetString("TournRefereeListForm_TournamentReferees", resourceCulture);
            }
        }
        
        public static string TournRefereeListForm_Unknown {
            get {
                return ResourceManager.GetString("TournRefereeListForm_Unknown", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Black {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Black", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Bout {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Bout", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Cards {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Cards", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Name {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Name", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_PartPod {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_PartPod", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Referee {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Referee", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Replays {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Replays", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Seed {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Seed", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Signature {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Signature", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_StartTime {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_StartTime", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_StripNum {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_StripNum", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_Table {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_Table", resourceCulture);
            }
        }
        
        public static string TraditionalElimBoutScoreSheetRenderer_VideoReferee {
            get {
                return ResourceManager.GetString("TraditionalElimBoutScoreSheetRenderer_VideoReferee", resourceCulture);
            }
        }
        
        public static string TrainersReportSpreadsheet_Trainer_s_Report {
            get {
                return ResourceManager.GetString("TrainersReportSpreadsheet_Trainer_s_Report", resourceCulture);
            }
        }
        
        public static string TransferDatabaseWizard_Title {
            get {
                return ResourceManager.GetString("TransferDatabaseWizard_Title", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_FileNotFound {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_FileNotFound", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_FolderNotFound {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_FolderNotFound", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_InvalidFile {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_InvalidFile", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_InvalidFolder {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_InvalidFolder", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_Select_the_database_transfer_file_to_import_ {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_Select_the_database_transfer_file_to_import_", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_Select_the_folder_for_the_transfer_file_ {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_Select_the_folder_for_the_transfer_file_", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_Select_the_folder_where_the_exported_data_file_should_be_placed_ {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_Select_the_folder_where_the_exported_data_file_should_be_placed_", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_Where_do_you_want_the_transfer_file_placed_ {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_Where_do_you_want_the_transfer_file_placed_", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Browse_Where_is_the_file_you_wish_to_import {
            get {
                return ResourceManager.GetString("TransferDBWizard_Browse_Where_is_the_file_you_wish_to_import", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_ConfirmReplaceDatabase {
            get {
                return ResourceManager.GetString("TransferDBWizard_ConfirmReplaceDatabase", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_ExportCompleted {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_ExportCompleted", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_Failed {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_Failed", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_FatalError {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_FatalError", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_ImportCompleted {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_ImportCompleted", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_PostExportInfo {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_PostExportInfo", resourceCulture);
            }
        }
        
        public static string TransferDBWizard_Summary_PostImportInfo {
            get {
                return ResourceManager.GetString("TransferDBWizard_Summary_PostImportInfo", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Bronze {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Bronze", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_BronzeMedal {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_BronzeMedal", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_FenceOff {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_FenceOff", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Final {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Final", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Final_and_bronze {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Final_and_bronze", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Finals {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Finals", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Four_tables_of_4 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Four_tables_of_4", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Gold {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Gold", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_GoldMedal {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_GoldMedal", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Losers_table_of_8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Losers_table_of_8", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Places_56_78_and_Bronze {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Places_56_78_and_Bronze", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Quarterfinals {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Quarterfinals", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Semi {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Semi", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_SemiFinals {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_SemiFinals", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Semifinals_and_final {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Semifinals_and_final", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_SemifinalsFinalBronze {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_SemifinalsFinalBronze", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Six_tables_of_2 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Six_tables_of_2", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Six_tables_of_2_plus_bronze {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Six_tables_of_2_plus_bronze", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P11to12 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P11to12", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P13to14 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P13to14", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P15to16 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P15to16", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P5to6 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P5to6", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P7to8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P7to8", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T2P9to10 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T2P9to10", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T4P13to16 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T4P13to16", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T4P5to8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T4P5to8", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T4P9to12 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T4P9to12", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_T8P9to16 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_T8P9to16", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_TableOf {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_TableOf", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_TableOf16 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_TableOf16", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_TableOf8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_TableOf8", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Third {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Third", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Two_tables_of_2 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Two_tables_of_2", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Two_tables_of_4 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Two_tables_of_4", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Two_tables_of_8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Two_tables_of_8", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_UserSelectedBouts {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_UserSelectedBouts", resourceCulture);
            }
        }
        
        public static string TreeTableNameBuilder_Winners_table_of_8 {
            get {
                return ResourceManager.GetString("TreeTableNameBuilder_Winners_table_of_8", resourceCulture);
            }
        }
        
        public static string TurnDEForm_AllRemainingBoutSlips {
            get {
                return ResourceManager.GetString("TurnDEForm_AllRemainingBoutSlips", resourceCulture);
            }
        }
        
        public static string TurnDEForm_Collation {
            get {
                return ResourceManager.GetString("TurnDEForm_Collation", resourceCulture);
            }
        }
        
        public static string TurnDEForm_Document {
            get {
                return ResourceManager.GetString("TurnDEForm_Document", resourceCulture);
            }
        }
        
        public static string TurnDEForm_LaterRoundBoutSlips {
            get {
                return ResourceManager.GetString("TurnDEForm_LaterRoundBoutSlips", resourceCulture);
            }
        }
        
        public static string TurnDEForm_NoDocs {
            get {
                return ResourceManager.GetString("TurnDEForm_NoDocs", resourceCulture);
            }
        }
        
        public static string TurnDEForm_NumCopies {
            get {
                return ResourceManager.GetString("TurnDEForm_NumCopies", resourceCulture);
            }
        }
        
        public static string TurnDEForm_SeparatorPage {
            get {
                return ResourceManager.GetString("TurnDEForm_SeparatorPage", resourceCulture);
            }
        }
        
        public static string UIUtil_SaveFile {
            get {
                return ResourceManager.GetString("UIUtil_SaveFile", resourceCulture);
            }
        }
        
        public static string UnverifiedBirthdatesReport_Birth_Year {
            get {
                return ResourceManager.GetString("UnverifiedBirthdatesReport_Birth_Year", resourceCulture);
            }
        }
        
        public static string UnverifiedBirthdatesReport_Fencers_with_Unverified_Birthdates {
            get {
                return ResourceManager.GetString("UnverifiedBirthdatesReport_Fencers_with_Unverified_Birthdates", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_ConfirmUnexclusion {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_ConfirmUnexclusion", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_ConfirmUnscratch {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_ConfirmUnscratch", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_ConfirmUnwithdrawal {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_ConfirmUnwithdrawal", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_DEVictorUnchanged {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_DEVictorUnchanged", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_ReplacedInPool {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_ReplacedInPool", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_SelectCompetitor {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_SelectCompetitor", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_UnexcludeConfirm {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_UnexcludeConfirm", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_UnscratchConfirm {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_UnscratchConfirm", resourceCulture);
            }
        }
        
        public static string UnwithdrawalForm_UnwithdrawConfirm {
            get {
                return ResourceManager.GetString("UnwithdrawalForm_UnwithdrawConfirm", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_CIRCLE_the_fencer_and_reserve_in_each_age_category_ {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_CIRCLE_the_fencer_and_reserve_in_each_age_category_", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_Fencer {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_Fencer", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_Last {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_Last", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_Order_of_Age_Categories {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_Order_of_Age_Categories", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_Reserve {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_Reserve", resourceCulture);
            }
        }
        
        public static string VetTeamMatchSetupPrintDocument_Team_Match_Setup_Form {
            get {
                return ResourceManager.GetString("VetTeamMatchSetupPrintDocument_Team_Match_Setup_Form", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_Abstain {
            get {
                return ResourceManager.GetString("VideoAppealForm_Abstain", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_Change {
            get {
                return ResourceManager.GetString("VideoAppealForm_Change", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_DecTouch {
            get {
                return ResourceManager.GetString("VideoAppealForm_DecTouch", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_FenLeft {
            get {
                return ResourceManager.GetString("VideoAppealForm_FenLeft", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_FenRight {
            get {
                return ResourceManager.GetString("VideoAppealForm_FenRight", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_FinalDecision {
            get {
                return ResourceManager.GetString("VideoAppealForm_FinalDecision", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_NoEntry {
            get {
                return ResourceManager.GetString("VideoAppealForm_NoEntry", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_NoTouch {
            get {
                return ResourceManager.GetString("VideoAppealForm_NoTouch", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_RefOpinion {
            get {
                return ResourceManager.GetString("VideoAppealForm_RefOpinion", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_Remain {
            get {
                return ResourceManager.GetString("VideoAppealForm_Remain", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_ReqBy {
            get {
                return ResourceManager.GetString("VideoAppealForm_ReqBy", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_Requestor {
            get {
                return ResourceManager.GetString("VideoAppealForm_Requestor", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_Simultaneous {
            get {
                return ResourceManager.GetString("VideoAppealForm_Simultaneous", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_TouchLeft {
            get {
                return ResourceManager.GetString("VideoAppealForm_TouchLeft", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_TouchRight {
            get {
                return ResourceManager.GetString("VideoAppealForm_TouchRight", resourceCulture);
            }
        }
        
        public static string VideoAppealForm_VideoRefOpinion {
            get {
                return ResourceManager.GetString("VideoAppealForm_VideoRefOpinion", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Final_decision__Change {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Final_decision__Change", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Final_decision__Remain {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Final_decision__Remain", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_LicenseNum {
            get {
                return ResourceManager.GetString("VideoAppealsReport_LicenseNum", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_medal_bouts {
            get {
                return ResourceManager.GetString("VideoAppealsReport_medal_bouts", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_percent_changed {
            get {
                return ResourceManager.GetString("VideoAppealsReport_percent_changed", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_percent_in_agreement {
            get {
                return ResourceManager.GetString("VideoAppealsReport_percent_in_agreement", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Ref_and_video_ref_agree {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Ref_and_video_ref_agree", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Ref_and_video_ref_disagree {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Ref_and_video_ref_disagree", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Requests_per_bout {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Requests_per_bout", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_T64_T8_bouts {
            get {
                return ResourceManager.GetString("VideoAppealsReport_T64_T8_bouts", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_Title {
            get {
                return ResourceManager.GetString("VideoAppealsReport_Title", resourceCulture);
            }
        }
        
        public static string VideoAppealsReport_video_appeals {
            get {
                return ResourceManager.GetString("VideoAppealsReport_video_appeals", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Boom {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Boom", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Final {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Final", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout1 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout1", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout2 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout2", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout3 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout3", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout4 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout4", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout5 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout5", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout6 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout6", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout7 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout7", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round16Bout8 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round16Bout8", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round8Bout1 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round8Bout1", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round8Bout2 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round8Bout2", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round8Bout3 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round8Bout3", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Round8Bout4 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Round8Bout4", resourceCulture);
            }
        }
        
        public static string VideoRefereePrintDocument_Semifinal1 {
            get {
                return ResourceManager.GetString("VideoRefereePrintDocument_Semifinal1", resourceCulture);
            }
        }
    }
}
