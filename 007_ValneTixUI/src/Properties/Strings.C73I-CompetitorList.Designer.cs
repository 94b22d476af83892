namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        public static string C73I_BoutResults {
            get {
                return ResourceManager.GetString("C73I_BoutResults", resourceCulture);
            }
        }
        
        public static string C73I_FinalScore {
            get {
                return ResourceManager.GetString("C73I_FinalScore", resourceCulture);
            }
        }
        
        public static string C73I_Overtime {
            get {
                return ResourceManager.GetString("C73I_Overtime", resourceCulture);
            }
        }
        
        public static string C73I_PISTE {
            get {
                return ResourceManager.GetString("C73I_PISTE", resourceCulture);
            }
        }
        
        public static string C73I_ResultsProgression {
            get {
                return ResourceManager.GetString("C73I_ResultsProgression", resourceCulture);
            }
        }
        
        public static string C73I_VictoryByToss {
            get {
                return ResourceManager.GetString("C73I_VictoryByToss", resourceCulture);
            }
        }
        
        public static string C73P_CalculateIndex {
            get {
                return ResourceManager.GetString("C73P_CalculateIndex", resourceCulture);
            }
        }
        
        public static string C73P_Difference {
            get {
                return ResourceManager.GetString("C73P_Difference", resourceCulture);
            }
        }
        
        public static string C73P_GivenTouches {
            get {
                return ResourceManager.GetString("C73P_GivenTouches", resourceCulture);
            }
        }
        
        public static string C73P_HeaderRow {
            get {
                return ResourceManager.GetString("C73P_HeaderRow", resourceCulture);
            }
        }
        
        public static string C73P_NumberOfMatches {
            get {
                return ResourceManager.GetString("C73P_NumberOfMatches", resourceCulture);
            }
        }
        
        public static string C73P_NumberOfVictories {
            get {
                return ResourceManager.GetString("C73P_NumberOfVictories", resourceCulture);
            }
        }
        
        public static string C73P_PoolResults {
            get {
                return ResourceManager.GetString("C73P_PoolResults", resourceCulture);
            }
        }
        
        public static string C73P_RankInPool {
            get {
                return ResourceManager.GetString("C73P_RankInPool", resourceCulture);
            }
        }
        
        public static string C73P_ReceivedTouches {
            get {
                return ResourceManager.GetString("C73P_ReceivedTouches", resourceCulture);
            }
        }
        
        public static string C73P_Referees {
            get {
                return ResourceManager.GetString("C73P_Referees", resourceCulture);
            }
        }
        
        public static string C73T_MATCH {
            get {
                return ResourceManager.GetString("C73T_MATCH", resourceCulture);
            }
        }
        
        public static string C73T_MATCH_RESULTS {
            get {
                return ResourceManager.GetString("C73T_MATCH_RESULTS", resourceCulture);
            }
        }
        
        public static string C73T_MatchDuration {
            get {
                return ResourceManager.GetString("C73T_MatchDuration", resourceCulture);
            }
        }
        
        public static string C73T_P_black_card {
            get {
                return ResourceManager.GetString("C73T_P_black_card", resourceCulture);
            }
        }
        
        public static string C73T_P_red_card {
            get {
                return ResourceManager.GetString("C73T_P_red_card", resourceCulture);
            }
        }
        
        public static string C73T_P_yellow_card {
            get {
                return ResourceManager.GetString("C73T_P_yellow_card", resourceCulture);
            }
        }
        
        public static string C73T_Substitute {
            get {
                return ResourceManager.GetString("C73T_Substitute", resourceCulture);
            }
        }
        
        public static string C73T_Team_official_penalties {
            get {
                return ResourceManager.GetString("C73T_Team_official_penalties", resourceCulture);
            }
        }
        
        public static string C73T_Team_penalties {
            get {
                return ResourceManager.GetString("C73T_Team_penalties", resourceCulture);
            }
        }
        
        public static string C75_GoldMedalMatch {
            get {
                return ResourceManager.GetString("C75_GoldMedalMatch", resourceCulture);
            }
        }
        
        public static string C75I_RESULTS_BRACKET {
            get {
                return ResourceManager.GetString("C75I_RESULTS_BRACKET", resourceCulture);
            }
        }
        
        public static string C75I_RoundSeeding {
            get {
                return ResourceManager.GetString("C75I_RoundSeeding", resourceCulture);
            }
        }
        
        public static string C75T_BronzeMedalMatch {
            get {
                return ResourceManager.GetString("C75T_BronzeMedalMatch", resourceCulture);
            }
        }
        
        public static string C75T_Classification5to8 {
            get {
                return ResourceManager.GetString("C75T_Classification5to8", resourceCulture);
            }
        }
        
        public static string C75T_Placement56 {
            get {
                return ResourceManager.GetString("C75T_Placement56", resourceCulture);
            }
        }
        
        public static string C75T_Placement78 {
            get {
                return ResourceManager.GetString("C75T_Placement78", resourceCulture);
            }
        }
        
        public static string C76_After {
            get {
                return ResourceManager.GetString("C76_After", resourceCulture);
            }
        }
        
        public static string C76_STANDINGS {
            get {
                return ResourceManager.GetString("C76_STANDINGS", resourceCulture);
            }
        }
        
        public static string C92_Medallists {
            get {
                return ResourceManager.GetString("C92_Medallists", resourceCulture);
            }
        }
        
        public static string C93_AfterEvents {
            get {
                return ResourceManager.GetString("C93_AfterEvents", resourceCulture);
            }
        }
        
        public static string C93_MedallistsByEvent {
            get {
                return ResourceManager.GetString("C93_MedallistsByEvent", resourceCulture);
            }
        }
        
        public static string C95_MedalStandings {
            get {
                return ResourceManager.GetString("C95_MedalStandings", resourceCulture);
            }
        }
        
        public static string C95_MedalStandings_Same_rank_by_total {
            get {
                return ResourceManager.GetString("C95_MedalStandings_Same_rank_by_total", resourceCulture);
            }
        }
        
        public static string C95_RankByTotal {
            get {
                return ResourceManager.GetString("C95_RankByTotal", resourceCulture);
            }
        }
        
        public static string C95_RankByTotalDesc {
            get {
                return ResourceManager.GetString("C95_RankByTotalDesc", resourceCulture);
            }
        }
        
        public static string C96_MensIndividual {
            get {
                return ResourceManager.GetString("C96_MensIndividual", resourceCulture);
            }
        }
        
        public static string C96_MensTeam {
            get {
                return ResourceManager.GetString("C96_MensTeam", resourceCulture);
            }
        }
        
        public static string C96_PLACING_TABLE_BY_NOC {
            get {
                return ResourceManager.GetString("C96_PLACING_TABLE_BY_NOC", resourceCulture);
            }
        }
        
        public static string C96_PointsNote {
            get {
                return ResourceManager.GetString("C96_PointsNote", resourceCulture);
            }
        }
        
        public static string C96_TotalPoints {
            get {
                return ResourceManager.GetString("C96_TotalPoints", resourceCulture);
            }
        }
        
        public static string C96_WomensIndividual {
            get {
                return ResourceManager.GetString("C96_WomensIndividual", resourceCulture);
            }
        }
        
        public static string C96_WomensTeam {
            get {
                return ResourceManager.GetString("C96_WomensTeam", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_AbsentTeams {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_AbsentTeams", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_AcceptChange {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_AcceptChange", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_APFMaxComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_APFMaxComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_APFMinComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_APFMinComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_ChangeFormat {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_ChangeFormat", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_CheckInAbsentTeams {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_CheckInAbsentTeams", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_CloseCheckIn {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_CloseCheckIn", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_ConfirmFinish {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_ConfirmFinish", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_ConfirmFormatChange {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_ConfirmFormatChange", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_Continue_anyway {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_Continue_anyway", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_DEMinComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_DEMinComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_FinishEvent {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_FinishEvent", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_NoMatchOrder {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_NoMatchOrder", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_NotClosed {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_NotClosed", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_PlacedInTableauPosition {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_PlacedInTableauPosition", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_PoolMinComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_PoolMinComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_PromotionChangedAssignedStripsWarning {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_PromotionChangedAssignedStripsWarning", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_Randomizations_and_Ties {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_Randomizations_and_Ties", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_Randomizations_Made_in_Pairs {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_Randomizations_Made_in_Pairs", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_RepMaxComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_RepMaxComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_RepMinComps {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_RepMinComps", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_SeedingEventUnfinished {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_SeedingEventUnfinished", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_SixWeaponFemaleRes {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_SixWeaponFemaleRes", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_SixWeaponMaleRes {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_SixWeaponMaleRes", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_SixWeaponNonCompliantTeams {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_SixWeaponNonCompliantTeams", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_SwappedWith {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_SwappedWith", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_The_following_teams_have_fewer_than_the_required_3_fencers {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_The_following_teams_have_fewer_than_the_required_3_fencers", resourceCulture);
            }
        }
        
        public static string ChangeRoundResponder_Tied_Competitors_After_Pools {
            get {
                return ResourceManager.GetString("ChangeRoundResponder_Tied_Competitors_After_Pools", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Action {
            get {
                return ResourceManager.GetString("CheckInLogForm_Action", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Check_in {
            get {
                return ResourceManager.GetString("CheckInLogForm_Check_in", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Check_In_Log {
            get {
                return ResourceManager.GetString("CheckInLogForm_Check_In_Log", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Birthdate_missing_or_needs_verification {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Birthdate_missing_or_needs_verification", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Marked_as_scratched {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Marked_as_scratched", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Member___not_found {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Member___not_found", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Membership_issue {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Membership_issue", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Not_in_today_s_events {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Not_in_today_s_events", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Note_present {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Note_present", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Payment_issue {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Payment_issue", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Failed__Registration_closed {
            get {
                return ResourceManager.GetString("CheckInLogForm_Failed__Registration_closed", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Mark_absent {
            get {
                return ResourceManager.GetString("CheckInLogForm_Mark_absent", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Result {
            get {
                return ResourceManager.GetString("CheckInLogForm_Result", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Scratch {
            get {
                return ResourceManager.GetString("CheckInLogForm_Scratch", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Source {
            get {
                return ResourceManager.GetString("CheckInLogForm_Source", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Succeeded__Checked_in {
            get {
                return ResourceManager.GetString("CheckInLogForm_Succeeded__Checked_in", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Unknown {
            get {
                return ResourceManager.GetString("CheckInLogForm_Unknown", resourceCulture);
            }
        }
        
        public static string CheckInLogForm_Warning__Already_checked_in {
            get {
                return ResourceManager.GetString("CheckInLogForm_Warning__Already_checked_in", resourceCulture);
            }
        }
        
        public static string CheckInTicketPrintDocument_Check_In_Tickets {
            get {
                return ResourceManager.GetString("CheckInTicketPrintDocument_Check_In_Tickets", resourceCulture);
            }
        }
        
        public static string ClassificationChangeReport_Name_of_Fencer {
            get {
                return ResourceManager.GetString("ClassificationChangeReport_Name_of_Fencer", resourceCulture);
            }
        }
        
        public static string ClassificationChangeReport_Rating_Change_Report {
            get {
                return ResourceManager.GetString("ClassificationChangeReport_Rating_Change_Report", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_CloseBeforeImport {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_CloseBeforeImport", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Club_Database__Authority {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Club_Database__Authority", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_ClubCount {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_ClubCount", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_ConfirmMerge {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_ConfirmMerge", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_ConfirmMergeUnattached {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_ConfirmMergeUnattached", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Delete {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Delete", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_DeleteClubConfirm {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_DeleteClubConfirm", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_DeleteClubTitle {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_DeleteClubTitle", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Edit {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Edit", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Import {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Import", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_ImportTitle {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_ImportTitle", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Merge_Duplicate_Clubs {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Merge_Duplicate_Clubs", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_MergeCloseTourn {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_MergeCloseTourn", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_New {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_New", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_ReportTitle {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_ReportTitle", resourceCulture);
            }
        }
        
        public static string ClubDatabaseForm_Title {
            get {
                return ResourceManager.GetString("ClubDatabaseForm_Title", resourceCulture);
            }
        }
        
        public static string CombineEventsForm_AtLeastTwo {
            get {
                return ResourceManager.GetString("CombineEventsForm_AtLeastTwo", resourceCulture);
            }
        }
        
        public static string CombineEventsForm_CombineConfirm {
            get {
                return ResourceManager.GetString("CombineEventsForm_CombineConfirm", resourceCulture);
            }
        }
        
        public static string CombineEventsForm_CombineEvents {
            get {
                return ResourceManager.GetString("CombineEventsForm_CombineEvents", resourceCulture);
            }
        }
        
        public static string CompetitorListForm__AlreadyInEvent {
            get {
                return ResourceManager.GetString("CompetitorListForm__AlreadyInEvent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Absent {
            get {
                return ResourceManager.GetString("CompetitorListForm_Absent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_AddCompetitors {
            get {
                return ResourceManager.GetString("CompetitorListForm_AddCompetitors", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ApplyChanges {
            get {
                return ResourceManager.GetString("CompetitorListForm_ApplyChanges", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_AskNoShow {
            get {
                return ResourceManager.GetString("CompetitorListForm_AskNoShow", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_BirthdateUnverified {
            get {
                return ResourceManager.GetString("CompetitorListForm_BirthdateUnverified", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_BirthYearUnverified {
            get {
                return ResourceManager.GetString("CompetitorListForm_BirthYearUnverified", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CantReopen {
            get {
                return ResourceManager.GetString("CompetitorListForm_CantReopen", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ChangeEvent {
            get {
                return ResourceManager.GetString("CompetitorListForm_ChangeEvent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CheckedIn {
            get {
                return ResourceManager.GetString("CompetitorListForm_CheckedIn", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CheckInAll {
            get {
                return ResourceManager.GetString("CompetitorListForm_CheckInAll", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CheckInClosed {
            get {
                return ResourceManager.GetString("CompetitorListForm_CheckInClosed", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CheckInReopened {
            get {
                return ResourceManager.GetString("CompetitorListForm_CheckInReopened", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CloseCheckIn {
            get {
                return ResourceManager.GetString("CompetitorListForm_CloseCheckIn", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CloseRegistration {
            get {
                return ResourceManager.GetString("CompetitorListForm_CloseRegistration", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CompetitorChanges {
            get {
                return ResourceManager.GetString("CompetitorListForm_CompetitorChanges", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CompetitorCount {
            get {
                return ResourceManager.GetString("CompetitorListForm_CompetitorCount", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CompetitorList {
            get {
                return ResourceManager.GetString("CompetitorListForm_CompetitorList", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CompetitorsInEvent {
            get {
                return ResourceManager.GetString("CompetitorListForm_CompetitorsInEvent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ConfirmCheckInAll {
            get {
                return ResourceManager.GetString("CompetitorListForm_ConfirmCheckInAll", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ConfirmClose {
            get {
                return ResourceManager.GetString("CompetitorListForm_ConfirmClose", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ConfirmRemove {
            get {
                return ResourceManager.GetString("CompetitorListForm_ConfirmRemove", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ConfirmRemoveScratched {
            get {
                return ResourceManager.GetString("CompetitorListForm_ConfirmRemoveScratched", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ConfirmRemoveTitle {
            get {
                return ResourceManager.GetString("CompetitorListForm_ConfirmRemoveTitle", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CustomizeColumns {
            get {
                return ResourceManager.GetString("CompetitorListForm_CustomizeColumns", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CustomizeMsg {
            get {
                return ResourceManager.GetString("CompetitorListForm_CustomizeMsg", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_CustomizeTitle {
            get {
                return ResourceManager.GetString("CompetitorListForm_CustomizeTitle", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Day {
            get {
                return ResourceManager.GetString("CompetitorListForm_Day", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Days {
            get {
                return ResourceManager.GetString("CompetitorListForm_Days", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Error_getting_report__ {
            get {
                return ResourceManager.GetString("CompetitorListForm_Error_getting_report__", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_EventStartNow {
            get {
                return ResourceManager.GetString("CompetitorListForm_EventStartNow", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Hour {
            get {
                return ResourceManager.GetString("CompetitorListForm_Hour", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Hours {
            get {
                return ResourceManager.GetString("CompetitorListForm_Hours", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_MemberNumNoMatch {
            get {
                return ResourceManager.GetString("CompetitorListForm_MemberNumNoMatch", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_MembershipCurrent {
            get {
                return ResourceManager.GetString("CompetitorListForm_MembershipCurrent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Minute {
            get {
                return ResourceManager.GetString("CompetitorListForm_Minute", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Minutes {
            get {
                return ResourceManager.GetString("CompetitorListForm_Minutes", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NoneCheckedForReAdd {
            get {
                return ResourceManager.GetString("CompetitorListForm_NoneCheckedForReAdd", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NoneCheckedForRemoval {
            get {
                return ResourceManager.GetString("CompetitorListForm_NoneCheckedForRemoval", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NoShowCount {
            get {
                return ResourceManager.GetString("CompetitorListForm_NoShowCount", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NoShows {
            get {
                return ResourceManager.GetString("CompetitorListForm_NoShows", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NumAbsent {
            get {
                return ResourceManager.GetString("CompetitorListForm_NumAbsent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NumCheckedIn {
            get {
                return ResourceManager.GetString("CompetitorListForm_NumCheckedIn", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NumScratched {
            get {
                return ResourceManager.GetString("CompetitorListForm_NumScratched", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_NumUnknown {
            get {
                return ResourceManager.GetString("CompetitorListForm_NumUnknown", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_OnlyRemoveAbsent {
            get {
                return ResourceManager.GetString("CompetitorListForm_OnlyRemoveAbsent", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_OnlyRemoveScratched {
            get {
                return ResourceManager.GetString("CompetitorListForm_OnlyRemoveScratched", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_PrintTeamForms {
            get {
                return ResourceManager.GetString("CompetitorListForm_PrintTeamForms", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ReAddChecked {
            get {
                return ResourceManager.GetString("CompetitorListForm_ReAddChecked", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RegistrationClosed {
            get {
                return ResourceManager.GetString("CompetitorListForm_RegistrationClosed", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RegistrationCloseNow {
            get {
                return ResourceManager.GetString("CompetitorListForm_RegistrationCloseNow", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RegistrationOpen {
            get {
                return ResourceManager.GetString("CompetitorListForm_RegistrationOpen", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RegistrationOpensIn {
            get {
                return ResourceManager.GetString("CompetitorListForm_RegistrationOpensIn", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RegistrationShouldClose {
            get {
                return ResourceManager.GetString("CompetitorListForm_RegistrationShouldClose", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RemoveChecked {
            get {
                return ResourceManager.GetString("CompetitorListForm_RemoveChecked", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RemoveCheckedButton {
            get {
                return ResourceManager.GetString("CompetitorListForm_RemoveCheckedButton", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RemoveScratched {
            get {
                return ResourceManager.GetString("CompetitorListForm_RemoveScratched", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_RemoveTitle {
            get {
                return ResourceManager.GetString("CompetitorListForm_RemoveTitle", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ReopenRegistration {
            get {
                return ResourceManager.GetString("CompetitorListForm_ReopenRegistration", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Scratched {
            get {
                return ResourceManager.GetString("CompetitorListForm_Scratched", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ShouldMarkAsCheckedIn {
            get {
                return ResourceManager.GetString("CompetitorListForm_ShouldMarkAsCheckedIn", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_ShouldMarkAsCheckedInTitle {
            get {
                return ResourceManager.GetString("CompetitorListForm_ShouldMarkAsCheckedInTitle", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_This_report_can_only_be_generated_during_pool_rounds_ {
            get {
                return ResourceManager.GetString("CompetitorListForm_This_report_can_only_be_generated_during_pool_rounds_", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Tip1 {
            get {
                return ResourceManager.GetString("CompetitorListForm_Tip1", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Tip2 {
            get {
                return ResourceManager.GetString("CompetitorListForm_Tip2", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Tip3 {
            get {
                return ResourceManager.GetString("CompetitorListForm_Tip3", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Tip4 {
            get {
                return ResourceManager.GetString("CompetitorListForm_Tip4", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Title {
            get {
                return ResourceManager.GetString("CompetitorListForm_Title", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_Unknown {
            get {
                return ResourceManager.GetString("CompetitorListForm_Unknown", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningMembership {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningMembership", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningNote1 {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningNote1", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningNote2 {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningNote2", resourceCulture);
            }
        }
        
        public static string CompetitorListForm_WarningsContinue {
            get {
                return ResourceManager.GetString("CompetitorListForm_WarningsContinue", resourceCulture);
            }
        }
    }
}
