namespace ValneTix.UI.Properties {
    public partial class Strings {

        public static string PoolControl_Print_Bout_Labels {
            get {
                return ResourceManager.GetString("PoolControl_Print_Bout_Labels", resourceCulture);
            }
        }
        
        public static string PoolControl_PrintBoutTickets_Collation {
            get {
                return ResourceManager.GetString("PoolControl_PrintBoutTickets_Collation", resourceCulture);
            }
        }

        public static string PoolControl_PrintBoutTickets_CollationInfo {
            get {
                return ResourceManager.GetString("PoolControl_PrintBoutTickets_CollationInfo", resourceCulture);
            }
        }

        public static string PoolControl_PromotionChangedAssignedStripsWarning {
            get {
                return ResourceManager.GetString("PoolControl_PromotionChangedAssignedStripsWarning", resourceCulture);
            }
        }

        public static string PoolControl_Random {
            get {
                return ResourceManager.GetString("PoolControl_Random", resourceCulture);
            }
        }

        public static string PoolControl_RandomScores {
            get {
                return ResourceManager.GetString("PoolControl_RandomScores", resourceCulture);
            }
        }

        public static string PoolControl_RandomScoresTitle {
            get {
                return ResourceManager.GetString("PoolControl_RandomScoresTitle", resourceCulture);
            }
        }

        public static string PoolControl_RoundNum {
            get {
                return ResourceManager.GetString("PoolControl_RoundNum", resourceCulture);
            }
        }

        public static string PoolControl_Seeded {
            get {
                return ResourceManager.GetString("PoolControl_Seeded", resourceCulture);
            }
        }

        public static string PoolControl_SetupTeamMatch {
            get {
                return ResourceManager.GetString("PoolControl_SetupTeamMatch", resourceCulture);
            }
        }
        
        public static string PoolControl_TeamMemberIneligible {
            get {
                return ResourceManager.GetString("PoolControl_TeamMemberIneligible", resourceCulture);
            }
        }

        public static string PoolControl_Unable_to_export_pool_to_scoring_device {
            get {
                return ResourceManager.GetString("PoolControl_Unable_to_export_pool_to_scoring_device", resourceCulture);
            }
        }

        public static string PoolControl_ViewMatchScores {
            get {
                return ResourceManager.GetString("PoolControl_ViewMatchScores", resourceCulture);
            }
        }

        public static string PoolControl_VSM_to_FT_files {
            get {
                return ResourceManager.GetString("PoolControl_VSM_to_FT_files", resourceCulture);
            }
        }

        public static string PoolGrid_Excluded {
            get {
                return ResourceManager.GetString("PoolGrid_Excluded", resourceCulture);
            }
        }
        
        public static string PoolGrid_InvalidScore {
            get {
                return ResourceManager.GetString("PoolGrid_InvalidScore", resourceCulture);
            }
        }

        public static string PoolGrid_InvalidScoreTitle {
            get {
                return ResourceManager.GetString("PoolGrid_InvalidScoreTitle", resourceCulture);
            }
        }

        public static string PoolGrid_NoShow {
            get {
                return ResourceManager.GetString("PoolGrid_NoShow", resourceCulture);
            }
        }

        public static string PoolGrid_PoolNum {
            get {
                return ResourceManager.GetString("PoolGrid_PoolNum", resourceCulture);
            }
        }

        public static string PoolGrid_Referees {
            get {
                return ResourceManager.GetString("PoolGrid_Referees", resourceCulture);
            }
        }

        public static string PoolGrid_StripNum {
            get {
                return ResourceManager.GetString("PoolGrid_StripNum", resourceCulture);
            }
        }

        public static string PoolGrid_Withdrawn {
            get {
                return ResourceManager.GetString("PoolGrid_Withdrawn", resourceCulture);
            }
        }

        public static string PoolPrintDocument_Pools {
            get {
                return ResourceManager.GetString("PoolPrintDocument_Pools", resourceCulture);
            }
        }
        
        public static string PoolPrintDocument_PoolScoresheet {
            get {
                return ResourceManager.GetString("PoolPrintDocument_PoolScoresheet", resourceCulture);
            }
        }

        public static string PoolPromotionControl_NumCompetitors {
            get {
                return ResourceManager.GetString("PoolPromotionControl_NumCompetitors", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_Advance {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_Advance", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_Eliminated {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_Eliminated", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_Excluded {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_Excluded", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_FailedToAppear {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_FailedToAppear", resourceCulture);
            }
        }
        
        public static string PoolRoundResultsForm_PoolRoundResults {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_PoolRoundResults", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_Ranking_After_Pools {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_Ranking_After_Pools", resourceCulture);
            }
        }

        public static string PoolRoundResultsForm_Withdrew {
            get {
                return ResourceManager.GetString("PoolRoundResultsForm_Withdrew", resourceCulture);
            }
        }

        public static string PoolSize_Large {
            get {
                return ResourceManager.GetString("PoolSize_Large", resourceCulture);
            }
        }

        public static string PoolSize_Medium {
            get {
                return ResourceManager.GetString("PoolSize_Medium", resourceCulture);
            }
        }

        public static string PoolSize_Small {
            get {
                return ResourceManager.GetString("PoolSize_Small", resourceCulture);
            }
        }

        public static string PoolSizeForm__NumPoolsOfSize {
            get {
                return ResourceManager.GetString("PoolSizeForm__NumPoolsOfSize", resourceCulture);
            }
        }

        public static string PoolSizeForm_And {
            get {
                return ResourceManager.GetString("PoolSizeForm_And", resourceCulture);
            }
        }

        public static string PoolSizeForm_MaxScoreError {
            get {
                return ResourceManager.GetString("PoolSizeForm_MaxScoreError", resourceCulture);
            }
        }

        public static string PoolSizeForm_NumCompetitors {
            get {
                return ResourceManager.GetString("PoolSizeForm_NumCompetitors", resourceCulture);
            }
        }

        public static string PoolSizeForm_NumPools {
            get {
                return ResourceManager.GetString("PoolSizeForm_NumPools", resourceCulture);
            }
        }

        public static string PoolSizeForm_NumSharkPoolsInvalid {
            get {
                return ResourceManager.GetString("PoolSizeForm_NumSharkPoolsInvalid", resourceCulture);
            }
        }

        public static string PoolSizeForm_OnePool {
            get {
                return ResourceManager.GetString("PoolSizeForm_OnePool", resourceCulture);
            }
        }

        public static string PoolSizeForm_OnePoolOfSize {
            get {
                return ResourceManager.GetString("PoolSizeForm_OnePoolOfSize", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Affiliation {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Affiliation", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Excluded {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Excluded", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Name {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Name", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_NoShow {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_NoShow", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_PoolScores {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_PoolScores", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Referees {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Referees", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Results_of_the_Pools {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Results_of_the_Pools", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_RoundNum {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_RoundNum", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_StripNum {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_StripNum", resourceCulture);
            }
        }

        public static string PoolSummaryPrintDoc_Withdrawn {
            get {
                return ResourceManager.GetString("PoolSummaryPrintDoc_Withdrawn", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_ExcludeCaption {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_ExcludeCaption", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_ExcludeQuestion {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_ExcludeQuestion", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_Failed_to_Appar {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_Failed_to_Appar", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_For_USFA_events__failure_to_appear_should_be_recorded_as_a_black_card_ {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_For_USFA_events__failure_to_appear_should_be_recorded_as_a_black_card_", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_RemoveCaption {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_RemoveCaption", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_RemoveQuestion {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_RemoveQuestion", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_ScratchCaption {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_ScratchCaption", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_ScratchQuestion {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_ScratchQuestion", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_WithdrawCaption {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_WithdrawCaption", resourceCulture);
            }
        }

        public static string PoolWithdrawalForm_WithdrawQuestion {
            get {
                return ResourceManager.GetString("PoolWithdrawalForm_WithdrawQuestion", resourceCulture);
            }
        }

        public static string PreAssignStripsForm_At_least_two_competitors_must_fence_in_the_next_round_ {
            get {
                return ResourceManager.GetString("PreAssignStripsForm_At_least_two_competitors_must_fence_in_the_next_round_", resourceCulture);
            }
        }

        public static string PrintBagTagsForm_No_fencers_are_selected_for_printing_ {
            get {
                return ResourceManager.GetString("PrintBagTagsForm_No_fencers_are_selected_for_printing_", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm__45_touch_relay {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm__45_touch_relay", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm_CBA_teams {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_CBA_teams", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm_from_the_round_of_16 {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_from_the_round_of_16", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm_from_the_round_of_8 {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_from_the_round_of_8", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm_Mixed_gender_relay__men_first_ {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_Mixed_gender_relay__men_first_", resourceCulture);
            }
        }

        public static string PrintBlankFormsForm_Mixed_gender_relay__women_first_ {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_Mixed_gender_relay__women_first_", resourceCulture);
            }
        }
        
        public static string PrintBlankFormsForm_PrintBlankFormsForm_Veteran_teams {
            get {
                return ResourceManager.GetString("PrintBlankFormsForm_PrintBlankFormsForm_Veteran_teams", resourceCulture);
            }
        }
        
        public static string PrinterViewSetFactory_Final_8__LMN_O_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Final_8__LMN_O_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Primary_table_of_32__EFG_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Primary_table_of_32__EFG_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Primary_table_of_64__AB_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Primary_table_of_64__AB_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Repechage_32_Tables__HIJK_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Repechage_32_Tables__HIJK_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Repechage_64_Tables__CD_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Repechage_64_Tables__CD_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_T32_2_3__B__and_T32_Rep_1_4__D_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_T32_2_3__B__and_T32_Rep_1_4__D_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_T32_3_3__C__and_T32_Rep_2_3_4__EF_ {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_T32_3_3__C__and_T32_Rep_2_3_4__EF_", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_2__Losers__places_9_10__11_12__13_14__15_16 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_2__Losers__places_9_10__11_12__13_14__15_16", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_2__Winners__gold__bronze__places_5_6__and_7_8 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_2__Winners__gold__bronze__places_5_6__and_7_8", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_4__Losers__places_9_12_and_13_16 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_4__Losers__places_9_12_and_13_16", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_4__Winners__semifinals_and_places_5_8 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_4__Winners__semifinals_and_places_5_8", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_8__Losers__places_9_16 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_8__Losers__places_9_16", resourceCulture);
            }
        }

        public static string PrinterViewSetFactory_Tables_of_8__Winners__places_1_8 {
            get {
                return ResourceManager.GetString("PrinterViewSetFactory_Tables_of_8__Winners__places_1_8", resourceCulture);
            }
        }

        public static string PrintGrid_Absent {
            get {
                return ResourceManager.GetString("PrintGrid_Absent", resourceCulture);
            }
        }
        
        public static string PrintGrid_Checkedin {
            get {
                return ResourceManager.GetString("PrintGrid_Checkedin", resourceCulture);
            }
        }
        
        public static string PrintGrid_Scratch {
            get {
                return ResourceManager.GetString("PrintGrid_Scratch", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_Bouts_on_strip {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_Bouts_on_strip", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_Event {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_Event", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_PoolIDNum {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_PoolIDNum", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_PoolNum {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_PoolNum", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_Referee {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_Referee", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_Referees {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_Referees", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_Referees2 {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_Referees2", resourceCulture);
            }
        }

        public static string PrintPoolRendererBase_RoundNum {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_RoundNum", resourceCulture);
            }
        }
        
        public static string PrintPoolRendererBase_StripNum {
            get {
                return ResourceManager.GetString("PrintPoolRendererBase_StripNum", resourceCulture);
            }
        }

        public static string PrintPoolRendererLandscape_BoutOrder {
            get {
                return ResourceManager.GetString("PrintPoolRendererLandscape_BoutOrder", resourceCulture);
            }
        }

        public static string PrintPoolRendererLandscape_Signatures {
            get {
                return ResourceManager.GetString("PrintPoolRendererLandscape_Signatures", resourceCulture);
            }
        }

        public static string PrintPoolRendererLandscape_Standard {
            get {
                return ResourceManager.GetString("PrintPoolRendererLandscape_Standard", resourceCulture);
            }
        }

        public static string PrintPoolRendererLandscape_Teammate {
            get {
                return ResourceManager.GetString("PrintPoolRendererLandscape_Teammate", resourceCulture);
            }
        }

        public static string PrintPoolRendererLandscape_Wheelchair {
            get {
                return ResourceManager.GetString("PrintPoolRendererLandscape_Wheelchair", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Bout {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Bout", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_BoutOrder {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_BoutOrder", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Competitors {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Competitors", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_PageTitle {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_PageTitle", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Referee {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Referee", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_ScanQR {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_ScanQR", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Score {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Score", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Scorekeeper {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Scorekeeper", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Signatures {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Signatures", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Standard {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Standard", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Teammate {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Teammate", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Warnings {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Warnings", resourceCulture);
            }
        }

        public static string PrintPoolRendererPortrait_Wheelchair {
            get {
                return ResourceManager.GetString("PrintPoolRendererPortrait_Wheelchair", resourceCulture);
            }
        }

        public static string PrintPoolsForm_All_times {
            get {
                return ResourceManager.GetString("PrintPoolsForm_All_times", resourceCulture);
            }
        }

        public static string PrintPoolsForm_PrintPools {
            get {
                return ResourceManager.GetString("PrintPoolsForm_PrintPools", resourceCulture);
            }
        }

        public static string PrintPoolsForm_RoundNum {
            get {
                return ResourceManager.GetString("PrintPoolsForm_RoundNum", resourceCulture);
            }
        }

        public static string PrintPoolsForm_SelectPool {
            get {
                return ResourceManager.GetString("PrintPoolsForm_SelectPool", resourceCulture);
            }
        }

        public static string PrintTeamTrackingForm_MobileTitle {
            get {
                return ResourceManager.GetString("PrintTeamTrackingForm_MobileTitle", resourceCulture);
            }
        }

        public static string PrintTeamTrackingForm_TeamMobileForms {
            get {
                return ResourceManager.GetString("PrintTeamTrackingForm_TeamMobileForms", resourceCulture);
            }
        }

        public static string PrintUtil_Printing {
            get {
                return ResourceManager.GetString("PrintUtil_Printing", resourceCulture);
            }
        }

        public static string PrintUtil_UnableToPrint {
            get {
                return ResourceManager.GetString("PrintUtil_UnableToPrint", resourceCulture);
            }
        }

        public static string PromoteABCFencersForm_Do_you_want_to_use_IFA_NIWFA_seeding_ {
            get {
                return ResourceManager.GetString("PromoteABCFencersForm_Do_you_want_to_use_IFA_NIWFA_seeding_", resourceCulture);
            }
        }
        
        public static string PromoteABCFencersForm_New_Event_Seeding {
            get {
                return ResourceManager.GetString("PromoteABCFencersForm_New_Event_Seeding", resourceCulture);
            }
        }

        public static string QualifierFenceOffForm_Select_the__0__competitors_that_have_won_the_fence_off_ {
            get {
                return ResourceManager.GetString("QualifierFenceOffForm_Select_the__0__competitors_that_have_won_the_fence_off_", resourceCulture);
            }
        }

        public static string QualifierFenceOffForm_Select_the_competitor_that_has_won_the_fence_off_ {
            get {
                return ResourceManager.GetString("QualifierFenceOffForm_Select_the_competitor_that_has_won_the_fence_off_", resourceCulture);
            }
        }

        public static string QualifierFenceOffForm_You_may_only_mark__0__competitor_1__as_the_winner_1__of_the_fence_off_ {
            get {
                return ResourceManager.GetString("QualifierFenceOffForm_You_may_only_mark__0__competitor_1__as_the_winner_1__of_the_fence_off_", resourceCulture);
            }
        }

        public static string QualifierForm__0__earns_points {
            get {
                return ResourceManager.GetString("QualifierForm__0__earns_points", resourceCulture);
            }
        }

        public static string QualifierForm__0__must_fence_off_for__1_ {
            get {
                return ResourceManager.GetString("QualifierForm__0__must_fence_off_for__1_", resourceCulture);
            }
        }

        public static string QualifierForm__0__qualifies_for_______1_ {
            get {
                return ResourceManager.GetString("QualifierForm__0__qualifies_for_______1_", resourceCulture);
            }
        }

        public static string QualifierForm__and_qualifies_for_ {
            get {
                return ResourceManager.GetString("QualifierForm__and_qualifies_for_", resourceCulture);
            }
        }

        public static string QualifierForm_All_fencers_earn_points_ {
            get {
                return ResourceManager.GetString("QualifierForm_All_fencers_earn_points_", resourceCulture);
            }
        }

        public static string QualifierForm_All_fencers_tied_for_the_last_qualifying_position_will_qualifiy_ {
            get {
                return ResourceManager.GetString("QualifierForm_All_fencers_tied_for_the_last_qualifying_position_will_qualifiy_", resourceCulture);
            }
        }

        public static string QualifierForm_FieldSizeMultiQualify {
            get {
                return ResourceManager.GetString("QualifierForm_FieldSizeMultiQualify", resourceCulture);
            }
        }

        public static string QualifierForm_FieldSizeOneQualifies {
            get {
                return ResourceManager.GetString("QualifierForm_FieldSizeOneQualifies", resourceCulture);
            }
        }

        public static string QualifierForm_FieldSizeZeroQualify {
            get {
                return ResourceManager.GetString("QualifierForm_FieldSizeZeroQualify", resourceCulture);
            }
        }

        public static string QualifierForm_No_fencers_qualify_ {
            get {
                return ResourceManager.GetString("QualifierForm_No_fencers_qualify_", resourceCulture);
            }
        }

        public static string QualifierForm_Pre_qualified_fencers_are_not_skipped_when_awarding_qualifications_ {
            get {
                return ResourceManager.GetString("QualifierForm_Pre_qualified_fencers_are_not_skipped_when_awarding_qualifications_", resourceCulture);
            }
        }

        public static string QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__ {
            get {
                return ResourceManager.GetString("QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__", resourceCulture);
            }
        }

        public static string QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__for__3____ {
            get {
                return ResourceManager.GetString("QualifierForm_Qualify_the_top__0___of__1__fencers_with_a_minimum_of__2__for__3____", resourceCulture);
            }
        }

        public static string QualifierForm_Qualify_the_top__0___of__1__fencers_with_no_minimum_ {
            get {
                return ResourceManager.GetString("QualifierForm_Qualify_the_top__0___of__1__fencers_with_no_minimum_", resourceCulture);
            }
        }

        public static string QualifierForm_Qualify_the_top__0__of__1__fencers___ {
            get {
                return ResourceManager.GetString("QualifierForm_Qualify_the_top__0__of__1__fencers___", resourceCulture);
            }
        }

        public static string QualifierForm_The_top__0__fencers___1____rounded_up__maximum_of__2___earn_points_ {
            get {
                return ResourceManager.GetString("QualifierForm_The_top__0__fencers___1____rounded_up__maximum_of__2___earn_points_", resourceCulture);
            }
        }

        public static string QuickID_InvalidBoutNum {
            get {
                return ResourceManager.GetString("QuickID_InvalidBoutNum", resourceCulture);
            }
        }
        
        public static string QuickID_MissingCompetitor {
            get {
                return ResourceManager.GetString("QuickID_MissingCompetitor", resourceCulture);
            }
        }

        public static string QuickID_NotFound {
            get {
                return ResourceManager.GetString("QuickID_NotFound", resourceCulture);
            }
        }

        public static string QuickID_ReadOnly {
            get {
                return ResourceManager.GetString("QuickID_ReadOnly", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RefDrawDetailsPrintDocument_Referee_Draw_Details {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RefDrawDetailsPrintDocument_Referee_Draw_Details", resourceCulture);
            }
        }
        
        public static string RefDrawDetailsPrintDocument_RenderFinalDrawResults_Final_referees_for__0_ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderFinalDrawResults_Final_referees_for__0_", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_drawn_by_computer_ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_drawn_by_computer_", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_used_in_bout__if_changed__ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_used_in_bout__if_changed__", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_Bouts_ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_Bouts_", resourceCulture);
            }
        }
        
        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_Draw__0__referees_for__1_ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_Draw__0__referees_for__1_", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_Part__0__of__1__ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_Part__0__of__1__", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_primary {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_primary", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_primary___video {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_primary___video", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_Referees_provided_for_draw_ {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_Referees_provided_for_draw_", resourceCulture);
            }
        }

        public static string RefDrawDetailsPrintDocument_RenderRefAllocations_video {
            get {
                return ResourceManager.GetString("RefDrawDetailsPrintDocument_RenderRefAllocations_video", resourceCulture);
            }
        }

        public static string RefereeABForm_A_group_referees {
            get {
                return ResourceManager.GetString("RefereeABForm_A_group_referees", resourceCulture);
            }
        }

        public static string RefereeABForm_Available_referees {
            get {
                return ResourceManager.GetString("RefereeABForm_Available_referees", resourceCulture);
            }
        }

        public static string RefereeABForm_B_group_referees {
            get {
                return ResourceManager.GetString("RefereeABForm_B_group_referees", resourceCulture);
            }
        }
        
        public static string RefereeCountriesForm_Additional_Country_Affiliations_for__0_ {
            get {
                return ResourceManager.GetString("RefereeCountriesForm_Additional_Country_Affiliations_for__0_", resourceCulture);
            }
        }
    }
}
