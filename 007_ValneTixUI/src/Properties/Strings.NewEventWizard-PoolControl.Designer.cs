namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        public static string NewEventWizard_Gender_Mixed {
            get {
                return ResourceManager.GetString("NewEventWizard_Gender_Mixed", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Gender_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_Gender_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Gender_Women {
            get {
                return ResourceManager.GetString("NewEventWizard_Gender_Women", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_DivisionI {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_DivisionI", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_DivisionIA {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_DivisionIA", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_DivisionII {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_DivisionII", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_DivisionIII {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_DivisionIII", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_EAndUnder {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_EAndUnder", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_Open {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_Open", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Level_Unrated {
            get {
                return ResourceManager.GetString("NewEventWizard_Level_Unrated", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Qual_Instructions {
            get {
                return ResourceManager.GetString("NewEventWizard_Qual_Instructions", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Qual_No {
            get {
                return ResourceManager.GetString("NewEventWizard_Qual_No", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Qual_Note {
            get {
                return ResourceManager.GetString("NewEventWizard_Qual_Note", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Qual_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_Qual_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Qual_Yes {
            get {
                return ResourceManager.GetString("NewEventWizard_Qual_Yes", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Seed_Change {
            get {
                return ResourceManager.GetString("NewEventWizard_Seed_Change", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Seed_Method {
            get {
                return ResourceManager.GetString("NewEventWizard_Seed_Method", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Seed_Seeding {
            get {
                return ResourceManager.GetString("NewEventWizard_Seed_Seeding", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Seed_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_Seed_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_IndividualEvent {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_IndividualEvent", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_Instructions {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_Instructions", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_TeamEvent {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_TeamEvent", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_Title {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_Title", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_WhatWeapon {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_WhatWeapon", resourceCulture);
            }
        }
        
        public static string NewEventWizard_TypeWeap_Wheelchair {
            get {
                return ResourceManager.GetString("NewEventWizard_TypeWeap_Wheelchair", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_MissingFolder {
            get {
                return ResourceManager.GetString("NewFIETournWizard_MissingFolder", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_PoolsDE {
            get {
                return ResourceManager.GetString("NewFIETournWizard_PoolsDE", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_PoolsRep {
            get {
                return ResourceManager.GetString("NewFIETournWizard_PoolsRep", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_Title {
            get {
                return ResourceManager.GetString("NewFIETournWizard_Title", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_Asian_Cadet_Circuit {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_Asian_Cadet_Circuit", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_European_Cadet_Circuit {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_European_Cadet_Circuit", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_European_U14_Circuit {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_European_U14_Circuit", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_European_U23_Circuit {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_European_U23_Circuit", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_GrandPrix {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_GrandPrix", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_OlympicGames {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_OlympicGames", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_Other {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_Other", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_Satellite_World_Cup {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_Satellite_World_Cup", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_Unspecified {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_Unspecified", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_WorldChampionships {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_WorldChampionships", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_WorldCup {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_WorldCup", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TournInfo_ZonalChampionships {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TournInfo_ZonalChampionships", resourceCulture);
            }
        }
        
        public static string NewFIETournWizard_TwoPoolsRep {
            get {
                return ResourceManager.GetString("NewFIETournWizard_TwoPoolsRep", resourceCulture);
            }
        }
        
        public static string ODFSettingsForm_You_must_provide_a_URL_to_enable_posting_to_CRS_ {
            get {
                return ResourceManager.GetString("ODFSettingsForm_You_must_provide_a_URL_to_enable_posting_to_CRS_", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Bout {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Bout", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Cards {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Cards", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Name {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Name", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_PartPod {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_PartPod", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Recorded {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Recorded", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Referee {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Referee", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Referees {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Referees", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Replays {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Replays", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Seed {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Seed", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Signature {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Signature", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_StartTime {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_StartTime", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_StripNum {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_StripNum", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Table {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Table", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Video {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Video", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_Winner_Name {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_Winner_Name", resourceCulture);
            }
        }
        
        public static string OmarElimBoutScoreSheetRenderer_WinnerToBoutID {
            get {
                return ResourceManager.GetString("OmarElimBoutScoreSheetRenderer_WinnerToBoutID", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_AgeCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_AgeCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_An_error_occurred_while_importing_event_times__ {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_An_error_occurred_while_importing_event_times__", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_ClickSort {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_ClickSort", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_EventNameCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_EventNameCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingAPF16 {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingAPF16", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingAPF8 {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingAPF8", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingInThe {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingInThe", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingRep16 {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingRep16", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingRep32 {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingRep32", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FencingRep64 {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FencingRep64", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_Finished {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_Finished", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_Finished_at__0_ {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_Finished_at__0_", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_FinishedDETableau {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_FinishedDETableau", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_GenderCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_GenderCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_InProgress {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_InProgress", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_LevelCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_LevelCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_PoolsFinished {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_PoolsFinished", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_RoundNum {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_RoundNum", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_Scheduled_Time {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_Scheduled_Time", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_ScheduledTimeCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_ScheduledTimeCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_SettingUpPools {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_SettingUpPools", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_SizeCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_SizeCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_StatusCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_StatusCol", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_Title {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_Title", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_Unstarted {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_Unstarted", resourceCulture);
            }
        }
        
        public static string OrganizeEventListForm_WeaponCol {
            get {
                return ResourceManager.GetString("OrganizeEventListForm_WeaponCol", resourceCulture);
            }
        }
        
        public static string ORISPrintDocument_As_of {
            get {
                return ResourceManager.GetString("ORISPrintDocument_As_of", resourceCulture);
            }
        }
        
        public static string ORISPrintDocument_DO_NOT_DISTRIBUTE {
            get {
                return ResourceManager.GetString("ORISPrintDocument_DO_NOT_DISTRIBUTE", resourceCulture);
            }
        }
        
        public static string ORISPrintDocument_Document {
            get {
                return ResourceManager.GetString("ORISPrintDocument_Document", resourceCulture);
            }
        }
        
        public static string ORISPrintDocument_Legend {
            get {
                return ResourceManager.GetString("ORISPrintDocument_Legend", resourceCulture);
            }
        }
        
        public static string ORISPrintDocument_TEST_REPORT {
            get {
                return ResourceManager.GetString("ORISPrintDocument_TEST_REPORT", resourceCulture);
            }
        }
        
        public static string ParaEntriesByCountryPrintDocument_Captain_s_Signature_ {
            get {
                return ResourceManager.GetString("ParaEntriesByCountryPrintDocument_Captain_s_Signature_", resourceCulture);
            }
        }
        
        public static string ParaEntriesByCountryPrintDocument_Class {
            get {
                return ResourceManager.GetString("ParaEntriesByCountryPrintDocument_Class", resourceCulture);
            }
        }
        
        public static string ParaEntriesByCountryPrintDocument_Entries_by_Country {
            get {
                return ResourceManager.GetString("ParaEntriesByCountryPrintDocument_Entries_by_Country", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_BoutOrder {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_BoutOrder", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_DocName {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_DocName", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Match {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Match", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Men_A {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Men_A", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Men_B {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Men_B", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Mixed_Para_Match {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Mixed_Para_Match", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Signatures {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Signatures", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_vs {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_vs", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Women_A {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Women_A", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamBoutOrderPrintDocument_Women_B {
            get {
                return ResourceManager.GetString("ParaMixedTeamBoutOrderPrintDocument_Women_B", resourceCulture);
            }
        }
        
        public static string ParaMixedTeamMatchSetupForm_DuplicateOrder {
            get {
                return ResourceManager.GetString("ParaMixedTeamMatchSetupForm_DuplicateOrder", resourceCulture);
            }
        }
        
        public static string PenaltyCardsForm_Bout__0__vs___1____2__vs__3_ {
            get {
                return ResourceManager.GetString("PenaltyCardsForm_Bout__0__vs___1____2__vs__3_", resourceCulture);
            }
        }
        
        public static string PenaltyCardsForm_Encounter__0____1__vs__2_ {
            get {
                return ResourceManager.GetString("PenaltyCardsForm_Encounter__0____1__vs__2_", resourceCulture);
            }
        }
        
        public static string PenaltyCardsForm_Reason {
            get {
                return ResourceManager.GetString("PenaltyCardsForm_Reason", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Club_Div {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Club_Div", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Pod__ {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Pod__", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Pod_Captain {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Pod_Captain", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Pod_Referee_Assignments {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Pod_Referee_Assignments", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Pod_Referees {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Pod_Referees", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Rating {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Rating", resourceCulture);
            }
        }
        
        public static string PodRefereePrintDocument_Strips {
            get {
                return ResourceManager.GetString("PodRefereePrintDocument_Strips", resourceCulture);
            }
        }
        
        public static string PodStripControl_PodNum {
            get {
                return ResourceManager.GetString("PodStripControl_PodNum", resourceCulture);
            }
        }
        
        public static string PointListDatabaseForm_CantModify {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_CantModify", resourceCulture);
            }
        }
        
        public static string PointListDatabaseForm_Custom {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_Custom", resourceCulture);
            }
        }

        public static string PointListDatabaseForm_DeleteList {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_DeleteList", resourceCulture);
            }
        }
 
        public static string PointListDatabaseForm_EditList {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_EditList", resourceCulture);
            }
        }
        
        public static string PointListDatabaseForm_NewList {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_NewList", resourceCulture);
            }
        }

        public static string PointListDatabaseForm_Standard {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_Standard", resourceCulture);
            }
        }
        
        public static string PointListDatabaseForm_Title {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_Title", resourceCulture);
            }
        }
        
        public static string PointListDatabaseForm_UserLists {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_UserLists", resourceCulture);
            }
        }

        public static string PointListDatabaseForm_ViewDetails {
            get {
                return ResourceManager.GetString("PointListDatabaseForm_ViewDetails", resourceCulture);
            }
        }

        public static string PoolAssignmentReport_Country {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_Country", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_Name {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_Name", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_PoolNum {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_PoolNum", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_Strip {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_Strip", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_StripNum {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_StripNum", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_Time {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_Time", resourceCulture);
            }
        }
        
        public static string PoolAssignmentReport_Title {
            get {
                return ResourceManager.GetString("PoolAssignmentReport_Title", resourceCulture);
            }
        }
        
        public static string PoolBoutTicketPrintDocument_Bout__ {
            get {
                return ResourceManager.GetString("PoolBoutTicketPrintDocument_Bout__", resourceCulture);
            }
        }
        
        public static string PoolBoutTicketPrintDocument_PoolBoutTicketPrintDocument_Pool_Bout_Tickets {
            get {
                return ResourceManager.GetString("PoolBoutTicketPrintDocument_PoolBoutTicketPrintDocument_Pool_Bout_Tickets", resourceCulture);
            }
        }
        
        public static string PoolBoutTicketPrintDocument_Round___0___Pool___1_ {
            get {
                return ResourceManager.GetString("PoolBoutTicketPrintDocument_Round___0___Pool___1_", resourceCulture);
            }
        }
        
        public static string PoolBoutTicketPrintDocument_Score___0___Winner___1_ {
            get {
                return ResourceManager.GetString("PoolBoutTicketPrintDocument_Score___0___Winner___1_", resourceCulture);
            }
        }
        
        public static string PoolControl_AddLatecomer {
            get {
                return ResourceManager.GetString("PoolControl_AddLatecomer", resourceCulture);
            }
        }
        
        public static string PoolControl_AddLatecomerCaption {
            get {
                return ResourceManager.GetString("PoolControl_AddLatecomerCaption", resourceCulture);
            }
        }
        
        public static string PoolControl_AddLatecomerTitle {
            get {
                return ResourceManager.GetString("PoolControl_AddLatecomerTitle", resourceCulture);
            }
        }
        
        public static string PoolControl_BoutNotAvail {
            get {
                return ResourceManager.GetString("PoolControl_BoutNotAvail", resourceCulture);
            }
        }
        
        public static string PoolControl_BoutNotAvailTitle {
            get {
                return ResourceManager.GetString("PoolControl_BoutNotAvailTitle", resourceCulture);
            }
        }
        
        public static string PoolControl_ClearReferees {
            get {
                return ResourceManager.GetString("PoolControl_ClearReferees", resourceCulture);
            }
        }
        
        public static string PoolControl_ClearScores {
            get {
                return ResourceManager.GetString("PoolControl_ClearScores", resourceCulture);
            }
        }
        
        public static string PoolControl_ClearScoresTitle {
            get {
                return ResourceManager.GetString("PoolControl_ClearScoresTitle", resourceCulture);
            }
        }
        
        public static string PoolControl_CompletePoolSetup {
            get {
                return ResourceManager.GetString("PoolControl_CompletePoolSetup", resourceCulture);
            }
        }
        
        public static string PoolControl_ConfirmClearRefs {
            get {
                return ResourceManager.GetString("PoolControl_ConfirmClearRefs", resourceCulture);
            }
        }
        
        public static string PoolControl_ConfirmCompleteSetup {
            get {
                return ResourceManager.GetString("PoolControl_ConfirmCompleteSetup", resourceCulture);
            }
        }
        
        public static string PoolControl_ConfirmUpdateEventTime {
            get {
                return ResourceManager.GetString("PoolControl_ConfirmUpdateEventTime", resourceCulture);
            }
        }
        
        public static string PoolControl_EventStartTime {
            get {
                return ResourceManager.GetString("PoolControl_EventStartTime", resourceCulture);
            }
        }
        
        public static string PoolControl_Export_Pool_to_VSM {
            get {
                return ResourceManager.GetString("PoolControl_Export_Pool_to_VSM", resourceCulture);
            }
        }
        
        public static string PoolControl_FencerAlreadyInEvent {
            get {
                return ResourceManager.GetString("PoolControl_FencerAlreadyInEvent", resourceCulture);
            }
        }
        
        public static string PoolControl_FixInvalidBeforeAdd {
            get {
                return ResourceManager.GetString("PoolControl_FixInvalidBeforeAdd", resourceCulture);
            }
        }
        
        public static string PoolControl_FT_to_VSM_files {
            get {
                return ResourceManager.GetString("PoolControl_FT_to_VSM_files", resourceCulture);
            }
        }
        
        public static string PoolControl_Import_Pool_Scores_from_VSM {
            get {
                return ResourceManager.GetString("PoolControl_Import_Pool_Scores_from_VSM", resourceCulture);
            }
        }
        
        public static string PoolControl_ImportConfirm {
            get {
                return ResourceManager.GetString("PoolControl_ImportConfirm", resourceCulture);
            }
        }
        
        public static string PoolControl_ImportTitle {
            get {
                return ResourceManager.GetString("PoolControl_ImportTitle", resourceCulture);
            }
        }
        
        public static string PoolControl_Individual_Results {
            get {
                return ResourceManager.GetString("PoolControl_Individual_Results", resourceCulture);
            }
        }
        
        public static string PoolControl_IneligibleFencer {
            get {
                return ResourceManager.GetString("PoolControl_IneligibleFencer", resourceCulture);
            }
        }
        
        public static string PoolControl_InvalidNumComps {
            get {
                return ResourceManager.GetString("PoolControl_InvalidNumComps", resourceCulture);
            }
        }
        
        public static string PoolControl_LatecomerIneligible {
            get {
                return ResourceManager.GetString("PoolControl_LatecomerIneligible", resourceCulture);
            }
        }
        
        public static string PoolControl_LayoutLog {
            get {
                return ResourceManager.GetString("PoolControl_LayoutLog", resourceCulture);
            }
        }
        
        public static string PoolControl_Missing_Strip_or_Time {
            get {
                return ResourceManager.GetString("PoolControl_Missing_Strip_or_Time", resourceCulture);
            }
        }
        
        public static string PoolControl_NoMovableCompetitors {
            get {
                return ResourceManager.GetString("PoolControl_NoMovableCompetitors", resourceCulture);
            }
        }
        
        public static string PoolControl_MoveCompetitors {
            get {
                return ResourceManager.GetString("PoolControl_MoveCompetitors", resourceCulture);
            }
        }
        
        public static string PoolControl_NoSLots {
            get {
                return ResourceManager.GetString("PoolControl_NoSLots", resourceCulture);
            }
        }
        
        public static string PoolControl_NumPools {
            get {
                return ResourceManager.GetString("PoolControl_NumPools", resourceCulture);
            }
        }
        
        public static string PoolControl_NumPoolsOut {
            get {
                return ResourceManager.GetString("PoolControl_NumPoolsOut", resourceCulture);
            }
        }
        
        public static string PoolControl_One_or_more_pools_does_not_have_a_strip_or_time_specified___Continue_anyway_ {
            get {
                return ResourceManager.GetString("PoolControl_One_or_more_pools_does_not_have_a_strip_or_time_specified___Continue_anyway_", resourceCulture);
            }
        }
        
        public static string PoolControl_Pool_Construction {
            get {
                return ResourceManager.GetString("PoolControl_Pool_Construction", resourceCulture);
            }
        }
        
        public static string PoolControl_PoolAssignments {
            get {
                return ResourceManager.GetString("PoolControl_PoolAssignments", resourceCulture);
            }
        }
        
        public static string PoolControl_PoolNum {
            get {
                return ResourceManager.GetString("PoolControl_PoolNum", resourceCulture);
            }
        }
        
        public static string PoolControl_PoolNumSize {
            get {
                return ResourceManager.GetString("PoolControl_PoolNumSize", resourceCulture);
            }
        }
        
        public static string PoolControl_PoolsMustContain1 {
            get {
                return ResourceManager.GetString("PoolControl_PoolsMustContain1", resourceCulture);
            }
        }
        
        public static string PoolControl_PoolsMustContain2 {
            get {
                return ResourceManager.GetString("PoolControl_PoolsMustContain2", resourceCulture);
            }
        }
        
        public static string PoolControl_PossibleConflicts {
            get {
                return ResourceManager.GetString("PoolControl_PossibleConflicts", resourceCulture);
            }
        }
    }
}
