namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        public static string AssignElimRefsByBoutForm_Referee_Draws {
            get {
                return ResourceManager.GetString("AssignElimRefsByBoutForm_Referee_Draws", resourceCulture);
            }
        }
        
        public static string AssignElimRefsByBoutForm_Tableau_partition_this_referee_may_be_assigned_to {
            get {
                return ResourceManager.GetString("AssignElimRefsByBoutForm_Tableau_partition_this_referee_may_be_assigned_to", resourceCulture);
            }
        }
        
        public static string AssignElimRefsByBoutForm_Video_Referee_Draw {
            get {
                return ResourceManager.GetString("AssignElimRefsByBoutForm_Video_Referee_Draw", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_AssistBoom {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_AssistBoom", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_Bout_assistant__boom_operator_ {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_Bout_assistant__boom_operator_", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_ConflictsRemain {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_ConflictsRemain", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_Duplicate_Referee_Usage {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_Duplicate_Referee_Usage", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_DuplicatesRemain {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_DuplicatesRemain", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_Missing_Referees {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_Missing_Referees", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_MissingRefereesRemain {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_MissingRefereesRemain", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_Referee_Conflicts {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_Referee_Conflicts", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_There_are_no_referees_available_for_assignment_ {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_There_are_no_referees_available_for_assignment_", resourceCulture);
            }
        }
        
        public static string AssignElimRefsForm_You_must_assign_primary_referees_to_all_bouts_before_assigning_video_referees_ {
            get {
                return ResourceManager.GetString("AssignElimRefsForm_You_must_assign_primary_referees_to_all_bouts_before_assigning_video" +
                        "_referees_", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_ApplyThroughTable {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_ApplyThroughTable", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_BlueRed {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_BlueRed", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_ClearAll {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_ClearAll", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_ConfirmClear {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_ConfirmClear", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Eighths {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Eighths", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Entire_tableau {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Entire_tableau", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_FIE32 {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_FIE32", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_FIE64 {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_FIE64", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Halves {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Halves", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Individual_events_almost_always_assign_strips_by_quarter_ {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Individual_events_almost_always_assign_strips_by_quarter_", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_NoCycleByTime {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_NoCycleByTime", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_PartNum {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_PartNum", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Podium {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Podium", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Quarters {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Quarters", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Sixteenths {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Sixteenths", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_StripNum {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_StripNum", resourceCulture);
            }
        }
        
        public static string AssignElimStripsForm_Team_events_almost_always_assign_strips_by_entire_tableau_ {
            get {
                return ResourceManager.GetString("AssignElimStripsForm_Team_events_almost_always_assign_strips_by_entire_tableau_", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Assigned {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Assigned", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Clear_all_assigned_referees {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Clear_all_assigned_referees", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Clear_Referees {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Clear_Referees", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule1 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule1", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule2 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule2", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule3 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule3", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule4 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule4", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule5 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule5", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule6 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule6", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_ConflictRule7 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_ConflictRule7", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_MaxRefRule1 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_MaxRefRule1", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_MaxRefRule2 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_MaxRefRule2", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_MaxRefRule3 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_MaxRefRule3", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_MaxRefRule4 {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_MaxRefRule4", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_No_referees_are_selected_for_assignment_ {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_No_referees_are_selected_for_assignment_", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_NoUnassignedRefs {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_NoUnassignedRefs", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Pool_Round_Referees {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Pool_Round_Referees", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_PoolNum {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_PoolNum", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Pools_with_Provisional_Referee_Draw {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Pools_with_Provisional_Referee_Draw", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_RefCounts {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_RefCounts", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Referee_Pool_Assignments {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Referee_Pool_Assignments", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_RefsForAssignment {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_RefsForAssignment", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Unassigned {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Unassigned", resourceCulture);
            }
        }
        
        public static string AssignPoolRefsForm_Unrated {
            get {
                return ResourceManager.GetString("AssignPoolRefsForm_Unrated", resourceCulture);
            }
        }
        
        public static string AssignPoolStripsForm_Pool_Strip_Assignments {
            get {
                return ResourceManager.GetString("AssignPoolStripsForm_Pool_Strip_Assignments", resourceCulture);
            }
        }
        
        public static string AssignPoolStripsForm_PoolCount {
            get {
                return ResourceManager.GetString("AssignPoolStripsForm_PoolCount", resourceCulture);
            }
        }
        
        public static string AssignPoolStripsForm_PoolNum {
            get {
                return ResourceManager.GetString("AssignPoolStripsForm_PoolNum", resourceCulture);
            }
        }
        
        public static string AssignRefPartitionControl_NumReferees {
            get {
                return ResourceManager.GetString("AssignRefPartitionControl_NumReferees", resourceCulture);
            }
        }
        
        public static string AssignTeamPoolRefsForm_Teams {
            get {
                return ResourceManager.GetString("AssignTeamPoolRefsForm_Teams", resourceCulture);
            }
        }
        
        public static string AssignUsfaElimTeamStripsForm_All_rounds {
            get {
                return ResourceManager.GetString("AssignUsfaElimTeamStripsForm_All_rounds", resourceCulture);
            }
        }
        
        public static string AuthorityConverter_Authority {
            get {
                return ResourceManager.GetString("AuthorityConverter_Authority", resourceCulture);
            }
        }
        
        public static string AwardRatingsForm_earns {
            get {
                return ResourceManager.GetString("AwardRatingsForm_earns", resourceCulture);
            }
        }
        
        public static string AwardRatingsForm_No_ratings_awarded_or_renewed_ {
            get {
                return ResourceManager.GetString("AwardRatingsForm_No_ratings_awarded_or_renewed_", resourceCulture);
            }
        }
        
        public static string AwardRatingsForm_renews {
            get {
                return ResourceManager.GetString("AwardRatingsForm_renews", resourceCulture);
            }
        }
        
        public static string AwardRatingsForm_Unable_to_find_the_USA_Fencing_Event_Rating_chart_ {
            get {
                return ResourceManager.GetString("AwardRatingsForm_Unable_to_find_the_USA_Fencing_Event_Rating_chart_", resourceCulture);
            }
        }
        
        public static string BagTagPrintDocument_Call_Room_Bag_Tags {
            get {
                return ResourceManager.GetString("BagTagPrintDocument_Call_Room_Bag_Tags", resourceCulture);
            }
        }
        
        public static string BagTagPrintDocument_OnPrintPage_Hand_ {
            get {
                return ResourceManager.GetString("BagTagPrintDocument_OnPrintPage_Hand_", resourceCulture);
            }
        }
        
        public static string BoutActionForm_EndOfPeriod {
            get {
                return ResourceManager.GetString("BoutActionForm_EndOfPeriod", resourceCulture);
            }
        }
        
        public static string BoutActionForm_FinalScore {
            get {
                return ResourceManager.GetString("BoutActionForm_FinalScore", resourceCulture);
            }
        }
        
        public static string BoutActionForm_Overtime {
            get {
                return ResourceManager.GetString("BoutActionForm_Overtime", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_ChangeToStandardOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_ChangeToStandardOrder", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_ChangeToTeammateOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_ChangeToTeammateOrder", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_ConfirmTeammateOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_ConfirmTeammateOrder", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_ConfirmTeammateOrderTitle {
            get {
                return ResourceManager.GetString("BoutOrderForm_ConfirmTeammateOrderTitle", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_NoChairTeammate {
            get {
                return ResourceManager.GetString("BoutOrderForm_NoChairTeammate", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_NoTeammateOrderFound {
            get {
                return ResourceManager.GetString("BoutOrderForm_NoTeammateOrderFound", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_OrderItem {
            get {
                return ResourceManager.GetString("BoutOrderForm_OrderItem", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_StandardOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_StandardOrder", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_TeammateOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_TeammateOrder", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_TeammateOrderLimits {
            get {
                return ResourceManager.GetString("BoutOrderForm_TeammateOrderLimits", resourceCulture);
            }
        }
        
        public static string BoutOrderForm_WheellchairOrder {
            get {
                return ResourceManager.GetString("BoutOrderForm_WheellchairOrder", resourceCulture);
            }
        }
        
        public static string BreakTieAtFixedPoolPromotionForm_Instructions {
            get {
                return ResourceManager.GetString("BreakTieAtFixedPoolPromotionForm_Instructions", resourceCulture);
            }
        }
        
        public static string BreakTieAtFixedPoolPromotionForm_SelectMultipleCompetitors {
            get {
                return ResourceManager.GetString("BreakTieAtFixedPoolPromotionForm_SelectMultipleCompetitors", resourceCulture);
            }
        }
        
        public static string BreakTieAtFixedPoolPromotionForm_SelectOneCompetitor {
            get {
                return ResourceManager.GetString("BreakTieAtFixedPoolPromotionForm_SelectOneCompetitor", resourceCulture);
            }
        }
        
        public static string BreakTieAtTopNByesForm_Barrage {
            get {
                return ResourceManager.GetString("BreakTieAtTopNByesForm_Barrage", resourceCulture);
            }
        }
        
        public static string BreakTieAtTopNByesForm_SelectMultiple {
            get {
                return ResourceManager.GetString("BreakTieAtTopNByesForm_SelectMultiple", resourceCulture);
            }
        }
        
        public static string BreakTieAtTopNByesForm_SelectOne {
            get {
                return ResourceManager.GetString("BreakTieAtTopNByesForm_SelectOne", resourceCulture);
            }
        }
        
        public static string BreakTieAtTopNByesForm_TopRoundByes {
            get {
                return ResourceManager.GetString("BreakTieAtTopNByesForm_TopRoundByes", resourceCulture);
            }
        }
        
        public static string BreakTieForm_Tie {
            get {
                return ResourceManager.GetString("BreakTieForm_Tie", resourceCulture);
            }
        }
        
        public static string BreakTieResponder_InvalidSaberScore {
            get {
                return ResourceManager.GetString("BreakTieResponder_InvalidSaberScore", resourceCulture);
            }
        }
        
        public static string BulkReportExportForm_InvalidFolder {
            get {
                return ResourceManager.GetString("BulkReportExportForm_InvalidFolder", resourceCulture);
            }
        }
        
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        public static string Button_Clear {
            get {
                return ResourceManager.GetString("Button_Clear", resourceCulture);
            }
        }
        
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        public static string Button_Delete {
            get {
                return ResourceManager.GetString("Button_Delete", resourceCulture);
            }
        }
        
        public static string Button_Export {
            get {
                return ResourceManager.GetString("Button_Export", resourceCulture);
            }
        }
        
        public static string Button_Import {
            get {
                return ResourceManager.GetString("Button_Import", resourceCulture);
            }
        }
        
        public static string Button_OK {
            get {
                return ResourceManager.GetString("Button_OK", resourceCulture);
            }
        }
        
        public static string Button_Print {
            get {
                return ResourceManager.GetString("Button_Print", resourceCulture);
            }
        }
        
        public static string Button_Search {
            get {
                return ResourceManager.GetString("Button_Search", resourceCulture);
            }
        }
        
        public static string C08_EstimatedFinishTime {
            get {
                return ResourceManager.GetString("C08_EstimatedFinishTime", resourceCulture);
            }
        }
        
        public static string C08_Schedule {
            get {
                return ResourceManager.GetString("C08_Schedule", resourceCulture);
            }
        }
        
        public static string C08_StartTime {
            get {
                return ResourceManager.GetString("C08_StartTime", resourceCulture);
            }
        }
        
        public static string C30_EntriesByNOC {
            get {
                return ResourceManager.GetString("C30_EntriesByNOC", resourceCulture);
            }
        }
        
        public static string C30_Fencers {
            get {
                return ResourceManager.GetString("C30_Fencers", resourceCulture);
            }
        }
        
        public static string C30_Total {
            get {
                return ResourceManager.GetString("C30_Total", resourceCulture);
            }
        }
        
        public static string C32A_Active {
            get {
                return ResourceManager.GetString("C32A_Active", resourceCulture);
            }
        }
        
        public static string C32A_ENTRY_LIST_BY_NOC {
            get {
                return ResourceManager.GetString("C32A_ENTRY_LIST_BY_NOC", resourceCulture);
            }
        }
        
        public static string C32A_Epee_Individual {
            get {
                return ResourceManager.GetString("C32A_Epee_Individual", resourceCulture);
            }
        }
        
        public static string C32A_Epee_Team {
            get {
                return ResourceManager.GetString("C32A_Epee_Team", resourceCulture);
            }
        }
        
        public static string C32A_FIE_Adjusted_Official_Ranking {
            get {
                return ResourceManager.GetString("C32A_FIE_Adjusted_Official_Ranking", resourceCulture);
            }
        }
        
        public static string C32A_Foil_Individual {
            get {
                return ResourceManager.GetString("C32A_Foil_Individual", resourceCulture);
            }
        }
        
        public static string C32A_Foil_Team {
            get {
                return ResourceManager.GetString("C32A_Foil_Team", resourceCulture);
            }
        }
        
        public static string C32A_Handedness {
            get {
                return ResourceManager.GetString("C32A_Handedness", resourceCulture);
            }
        }
        
        public static string C32A_QualType {
            get {
                return ResourceManager.GetString("C32A_QualType", resourceCulture);
            }
        }
        
        public static string C32A_Sabre_Individual {
            get {
                return ResourceManager.GetString("C32A_Sabre_Individual", resourceCulture);
            }
        }
        
        public static string C32A_Sabre_Team {
            get {
                return ResourceManager.GetString("C32A_Sabre_Team", resourceCulture);
            }
        }
        
        public static string C32C_ENTRY_LIST_BY_EVENT {
            get {
                return ResourceManager.GetString("C32C_ENTRY_LIST_BY_EVENT", resourceCulture);
            }
        }
        
        public static string C32C_FIE_License {
            get {
                return ResourceManager.GetString("C32C_FIE_License", resourceCulture);
            }
        }
        
        public static string C32C_Handedness {
            get {
                return ResourceManager.GetString("C32C_Handedness", resourceCulture);
            }
        }
        
        public static string C32C_NumberOfFencers {
            get {
                return ResourceManager.GetString("C32C_NumberOfFencers", resourceCulture);
            }
        }
        
        public static string C32C_NumberOfTeams {
            get {
                return ResourceManager.GetString("C32C_NumberOfTeams", resourceCulture);
            }
        }
        
        public static string C32C_Qualif_Type {
            get {
                return ResourceManager.GetString("C32C_Qualif_Type", resourceCulture);
            }
        }
        
        public static string C35B_Referee_license_A {
            get {
                return ResourceManager.GetString("C35B_Referee_license_A", resourceCulture);
            }
        }
        
        public static string C35B_Referee_license_B {
            get {
                return ResourceManager.GetString("C35B_Referee_license_B", resourceCulture);
            }
        }
        
        public static string C35B_REFEREES {
            get {
                return ResourceManager.GetString("C35B_REFEREES", resourceCulture);
            }
        }
        
        public static string C35B_Totals {
            get {
                return ResourceManager.GetString("C35B_Totals", resourceCulture);
            }
        }
        
        public static string C38A_AccreditationNumber {
            get {
                return ResourceManager.GetString("C38A_AccreditationNumber", resourceCulture);
            }
        }
        
        public static string C38A_Athlete {
            get {
                return ResourceManager.GetString("C38A_Athlete", resourceCulture);
            }
        }
        
        public static string C38A_Corrections {
            get {
                return ResourceManager.GetString("C38A_Corrections", resourceCulture);
            }
        }
        
        public static string C38A_ENTRY_DATA_CHECKLIST {
            get {
                return ResourceManager.GetString("C38A_ENTRY_DATA_CHECKLIST", resourceCulture);
            }
        }
        
        public static string C38A_FamilyName {
            get {
                return ResourceManager.GetString("C38A_FamilyName", resourceCulture);
            }
        }
        
        public static string C38A_FIELicenceNumber {
            get {
                return ResourceManager.GetString("C38A_FIELicenceNumber", resourceCulture);
            }
        }
        
        public static string C38A_Function {
            get {
                return ResourceManager.GetString("C38A_Function", resourceCulture);
            }
        }
        
        public static string C38A_GivenName {
            get {
                return ResourceManager.GetString("C38A_GivenName", resourceCulture);
            }
        }
        
        public static string C38A_Handedness {
            get {
                return ResourceManager.GetString("C38A_Handedness", resourceCulture);
            }
        }
        
        public static string C38A_Identification {
            get {
                return ResourceManager.GetString("C38A_Identification", resourceCulture);
            }
        }
        
        public static string C38A_IDPassportName {
            get {
                return ResourceManager.GetString("C38A_IDPassportName", resourceCulture);
            }
        }
        
        public static string C38A_Instructions {
            get {
                return ResourceManager.GetString("C38A_Instructions", resourceCulture);
            }
        }
        
        public static string C38A_Instructions1 {
            get {
                return ResourceManager.GetString("C38A_Instructions1", resourceCulture);
            }
        }
        
        public static string C38A_Instructions2 {
            get {
                return ResourceManager.GetString("C38A_Instructions2", resourceCulture);
            }
        }
        
        public static string C38A_Instructions3 {
            get {
                return ResourceManager.GetString("C38A_Instructions3", resourceCulture);
            }
        }
        
        public static string C38A_Instructions4 {
            get {
                return ResourceManager.GetString("C38A_Instructions4", resourceCulture);
            }
        }
        
        public static string C38A_NameSignature {
            get {
                return ResourceManager.GetString("C38A_NameSignature", resourceCulture);
            }
        }
        
        public static string C38A_Personal {
            get {
                return ResourceManager.GetString("C38A_Personal", resourceCulture);
            }
        }
        
        public static string C38A_PreferredNames {
            get {
                return ResourceManager.GetString("C38A_PreferredNames", resourceCulture);
            }
        }
        
        public static string C38A_PrintInitialName {
            get {
                return ResourceManager.GetString("C38A_PrintInitialName", resourceCulture);
            }
        }
        
        public static string C38A_PrintName {
            get {
                return ResourceManager.GetString("C38A_PrintName", resourceCulture);
            }
        }
        
        public static string C38A_ScoreboardName1 {
            get {
                return ResourceManager.GetString("C38A_ScoreboardName1", resourceCulture);
            }
        }
        
        public static string C38A_ScoreboardName2 {
            get {
                return ResourceManager.GetString("C38A_ScoreboardName2", resourceCulture);
            }
        }
        
        public static string C38A_ScoreboardName3 {
            get {
                return ResourceManager.GetString("C38A_ScoreboardName3", resourceCulture);
            }
        }
        
        public static string C38A_SportSpecific {
            get {
                return ResourceManager.GetString("C38A_SportSpecific", resourceCulture);
            }
        }
        
        public static string C38A_TVFamilyName {
            get {
                return ResourceManager.GetString("C38A_TVFamilyName", resourceCulture);
            }
        }
        
        public static string C38A_TVInitialName {
            get {
                return ResourceManager.GetString("C38A_TVInitialName", resourceCulture);
            }
        }
        
        public static string C38A_TVName {
            get {
                return ResourceManager.GetString("C38A_TVName", resourceCulture);
            }
        }
        
        public static string C46_Fencer_has_no_official_FIE_ranking {
            get {
                return ResourceManager.GetString("C46_Fencer_has_no_official_FIE_ranking", resourceCulture);
            }
        }
        
        public static string C46_Number_of_Athletes {
            get {
                return ResourceManager.GetString("C46_Number_of_Athletes", resourceCulture);
            }
        }
        
        public static string C46_Number_of_teams {
            get {
                return ResourceManager.GetString("C46_Number_of_teams", resourceCulture);
            }
        }
        
        public static string C46_Official_FIE_Ranking {
            get {
                return ResourceManager.GetString("C46_Official_FIE_Ranking", resourceCulture);
            }
        }
        
        public static string C46_Official_FIE_Team_Ranking {
            get {
                return ResourceManager.GetString("C46_Official_FIE_Team_Ranking", resourceCulture);
            }
        }
        
        public static string C46_PRE_DRAW_LIST_BY_FIE_RANK {
            get {
                return ResourceManager.GetString("C46_PRE_DRAW_LIST_BY_FIE_RANK", resourceCulture);
            }
        }
        
        public static string C46_Team_has_no_official_FIE_ranking {
            get {
                return ResourceManager.GetString("C46_Team_has_no_official_FIE_ranking", resourceCulture);
            }
        }
        
        public static string C48_TOURNAMENT_SEEDING {
            get {
                return ResourceManager.GetString("C48_TOURNAMENT_SEEDING", resourceCulture);
            }
        }
        
        public static string C67_Communication_Details {
            get {
                return ResourceManager.GetString("C67_Communication_Details", resourceCulture);
            }
        }
        
        public static string C67_Communication_For_more_details_contact {
            get {
                return ResourceManager.GetString("C67_Communication_For_more_details_contact", resourceCulture);
            }
        }
        
        public static string C67_Communication_Issued_by {
            get {
                return ResourceManager.GetString("C67_Communication_Issued_by", resourceCulture);
            }
        }
        
        public static string C67_Communication_Item {
            get {
                return ResourceManager.GetString("C67_Communication_Item", resourceCulture);
            }
        }
        
        public static string C67_Communication_Note {
            get {
                return ResourceManager.GetString("C67_Communication_Note", resourceCulture);
            }
        }
        
        public static string C67_Communication_Other {
            get {
                return ResourceManager.GetString("C67_Communication_Other", resourceCulture);
            }
        }
        
        public static string C67_Communication_Results {
            get {
                return ResourceManager.GetString("C67_Communication_Results", resourceCulture);
            }
        }
        
        public static string C67_Communication_Schedule {
            get {
                return ResourceManager.GetString("C67_Communication_Schedule", resourceCulture);
            }
        }
        
        public static string C67_Communication_Summary_ {
            get {
                return ResourceManager.GetString("C67_Communication_Summary_", resourceCulture);
            }
        }
        
        public static string C67_Communication_This_decision_affects {
            get {
                return ResourceManager.GetString("C67_Communication_This_decision_affects", resourceCulture);
            }
        }
        
        public static string C67_OFFICIAL_COMMUNICATION {
            get {
                return ResourceManager.GetString("C67_OFFICIAL_COMMUNICATION", resourceCulture);
            }
        }
        
        public static string C73I_1stPeriod {
            get {
                return ResourceManager.GetString("C73I_1stPeriod", resourceCulture);
            }
        }
        
        public static string C73I_2ndPeriod {
            get {
                return ResourceManager.GetString("C73I_2ndPeriod", resourceCulture);
            }
        }
        
        public static string C73I_3rdPeriod {
            get {
                return ResourceManager.GetString("C73I_3rdPeriod", resourceCulture);
            }
        }
        
        public static string C73I_BOUT {
            get {
                return ResourceManager.GetString("C73I_BOUT", resourceCulture);
            }
        }
        
        public static string C73I_BoutDurationOvertime {
            get {
                return ResourceManager.GetString("C73I_BoutDurationOvertime", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Assistant_Referee_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Assistant_Referee_", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Black_card_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Black_card_", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Coach_Warnings_and_Penalties {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Coach_Warnings_and_Penalties", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Did_Not_Start {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Did_Not_Start", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Main_Referee_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Main_Referee_", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Medical {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Medical", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Red_card_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Red_card_", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Video_Referee_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Video_Referee_", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Warnings_and_Penalties {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Warnings_and_Penalties", resourceCulture);
            }
        }
        
        public static string C73I_BoutResultInd_Yellow_card_ {
            get {
                return ResourceManager.GetString("C73I_BoutResultInd_Yellow_card_", resourceCulture);
            }
        }
    }
}
