namespace ValneTix.UI.Properties {

    public partial class Strings {

        public static string Tableau_Assist {
            get {
                return ResourceManager.GetString("Tableau_Assist", resourceCulture);
            }
        }
        
        public static string Tableau_Both {
            get {
                return ResourceManager.GetString("Tableau_Both", resourceCulture);
            }
        }
        
        public static string Tableau_Excluded {
            get {
                return ResourceManager.GetString("Tableau_Excluded", resourceCulture);
            }
        }
        
        public static string Tableau_NoShow {
            get {
                return ResourceManager.GetString("Tableau_NoShow", resourceCulture);
            }
        }
        
        public static string Tableau_Referee {
            get {
                return ResourceManager.GetString("Tableau_Referee", resourceCulture);
            }
        }
        
        public static string Tableau_SeedBye {
            get {
                return ResourceManager.GetString("Tableau_SeedBye", resourceCulture);
            }
        }
        
        public static string Tableau_strip {
            get {
                return ResourceManager.GetString("Tableau_strip", resourceCulture);
            }
        }
        
        public static string Tableau_StripAndTime {
            get {
                return ResourceManager.GetString("Tableau_StripAndTime", resourceCulture);
            }
        }
        
        public static string Tableau_Time {
            get {
                return ResourceManager.GetString("Tableau_Time", resourceCulture);
            }
        }
        
        public static string Tableau_Video {
            get {
                return ResourceManager.GetString("Tableau_Video", resourceCulture);
            }
        }
        
        public static string Tableau_Withdrew {
            get {
                return ResourceManager.GetString("Tableau_Withdrew", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_All_matches_in_this_table_have_already_been_drawn_ {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_All_matches_in_this_table_have_already_been_drawn_", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_All_of_the_selected_matches_have_already_been_drawn {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_All_of_the_selected_matches_have_already_been_drawn", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_Bouts_in_pool__ {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_Bouts_in_pool__", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_Select_specific_bouts {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_Select_specific_bouts", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_Team_Positions_for {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_Team_Positions_for", resourceCulture);
            }
        }
        
        public static string TeamMatchDrawSideForm_Teams {
            get {
                return ResourceManager.GetString("TeamMatchDrawSideForm_Teams", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__50__60__70 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__50__60__70", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__50__70__60 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__50__70__60", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__60__50__70 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__60__50__70", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__60__70__50 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__60__70__50", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__70__50__60 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__70__50__60", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm__70__60__50 {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm__70__60__50", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_AlreadySetup {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_AlreadySetup", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Bout {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Bout", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_ConfirmRedraw {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_ConfirmRedraw", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Drawing {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Drawing", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Drew {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Drew", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Match_Order {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Match_Order", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Matches {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Matches", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Men_first {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Men_first", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Not_selected {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Not_selected", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Order {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Order", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_RedrawWarning {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_RedrawWarning", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Table {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Table", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Tables_of {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Tables_of", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Team_Match_Draw_for {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Team_Match_Draw_for", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Undetermined {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Undetermined", resourceCulture);
            }
        }
        
        public static string TeamMatchOrderForm_Women_first {
            get {
                return ResourceManager.GetString("TeamMatchOrderForm_Women_first", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Alt {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Alt", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_BoutIDNum {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_BoutIDNum", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Captains {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Captains", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Date {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Date", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Event {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Event", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Fencer {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Fencer", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_FinalScore {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_FinalScore", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Left_Team_Captain {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Left_Team_Captain", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Match {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Match", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Penalties {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Penalties", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Referees {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Referees", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Right_Team_Captain {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Right_Team_Captain", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_ScheduledTime {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_ScheduledTime", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Score {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Score", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Signatures {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Signatures", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_StripNum {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_StripNum", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_TeamA {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_TeamA", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_TeamACaptain {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_TeamACaptain", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_TeamB {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_TeamB", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_TeamBCaptain {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_TeamBCaptain", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_TeamMatchScoresheet {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_TeamMatchScoresheet", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Touches {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Touches", resourceCulture);
            }
        }
        
        public static string TeamMatchPrintDocument_Tournament {
            get {
                return ResourceManager.GetString("TeamMatchPrintDocument_Tournament", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreControl_Alt {
            get {
                return ResourceManager.GetString("TeamMatchScoreControl_Alt", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreForm_ClearScores {
            get {
                return ResourceManager.GetString("TeamMatchScoreForm_ClearScores", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreForm_ConfirmClear {
            get {
                return ResourceManager.GetString("TeamMatchScoreForm_ConfirmClear", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreForm_Epee_referee {
            get {
                return ResourceManager.GetString("TeamMatchScoreForm_Epee_referee", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreForm_Foil_referee {
            get {
                return ResourceManager.GetString("TeamMatchScoreForm_Foil_referee", resourceCulture);
            }
        }
        
        public static string TeamMatchScoreForm_Saber_referee {
            get {
                return ResourceManager.GetString("TeamMatchScoreForm_Saber_referee", resourceCulture);
            }
        }
        
        public static string TeamMatchSelectionForm_PoolBoutXvsY {
            get {
                return ResourceManager.GetString("TeamMatchSelectionForm_PoolBoutXvsY", resourceCulture);
            }
        }
        
        public static string TeamMatchSelectionForm_TeamMatchesForPool {
            get {
                return ResourceManager.GetString("TeamMatchSelectionForm_TeamMatchesForPool", resourceCulture);
            }
        }
        
        public static string TeamMatchSelectionForm_ViewScores {
            get {
                return ResourceManager.GetString("TeamMatchSelectionForm_ViewScores", resourceCulture);
            }
        }
        
        public static string TeamMatchSetupForm_Alt {
            get {
                return ResourceManager.GetString("TeamMatchSetupForm_Alt", resourceCulture);
            }
        }
        
        public static string TeamMatchSetupForm_You_cannot_have_duplicate_position_assignments_on_the_teams_ {
            get {
                return ResourceManager.GetString("TeamMatchSetupForm_You_cannot_have_duplicate_position_assignments_on_the_teams_", resourceCulture);
            }
        }
        
        public static string TeamMatchSummaryPrintDocument_Pool___0___bout___1__of__2_ {
            get {
                return ResourceManager.GetString("TeamMatchSummaryPrintDocument_Pool___0___bout___1__of__2_", resourceCulture);
            }
        }
        
        public static string TeamMatchSummaryPrintDocument_TableBoutNum {
            get {
                return ResourceManager.GetString("TeamMatchSummaryPrintDocument_TableBoutNum", resourceCulture);
            }
        }
        
        public static string TeamMatchSummaryPrintDocument_Team_Match_Summary {
            get {
                return ResourceManager.GetString("TeamMatchSummaryPrintDocument_Team_Match_Summary", resourceCulture);
            }
        }
        
        public static string TeamMatchVideoAppealPageRenderer_Team_Match_Requests_for_Video {
            get {
                return ResourceManager.GetString("TeamMatchVideoAppealPageRenderer_Team_Match_Requests_for_Video", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Birthdate {
            get {
                return ResourceManager.GetString("TeamMemberReport_Birthdate", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Country {
            get {
                return ResourceManager.GetString("TeamMemberReport_Country", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Division {
            get {
                return ResourceManager.GetString("TeamMemberReport_Division", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Member__ {
            get {
                return ResourceManager.GetString("TeamMemberReport_Member__", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Name {
            get {
                return ResourceManager.GetString("TeamMemberReport_Name", resourceCulture);
            }
        }
        
        public static string TeamMemberReport_Team_Fencers {
            get {
                return ResourceManager.GetString("TeamMemberReport_Team_Fencers", resourceCulture);
            }
        }
        
        public static string TeamMobileSetupSignupPrintDocument_Instructions {
            get {
                return ResourceManager.GetString("TeamMobileSetupSignupPrintDocument_Instructions", resourceCulture);
            }
        }
        
        public static string TeamMobileSetupSignupPrintDocument_Mobile_Team_Signup {
            get {
                return ResourceManager.GetString("TeamMobileSetupSignupPrintDocument_Mobile_Team_Signup", resourceCulture);
            }
        }
        
        public static string TeamMobileSetupSignupPrintDocument_MobileNumber {
            get {
                return ResourceManager.GetString("TeamMobileSetupSignupPrintDocument_MobileNumber", resourceCulture);
            }
        }
        
        public static string TeamMobileSetupSignupPrintDocument_Title {
            get {
                return ResourceManager.GetString("TeamMobileSetupSignupPrintDocument_Title", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_AgeCategory {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_AgeCategory", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Birthdate {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Birthdate", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Fencer_Name {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Fencer_Name", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Fencer_Points {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Fencer_Points", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Fencer_Rank {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Fencer_Rank", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Team_Name {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Team_Name", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Team_Points {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Team_Points", resourceCulture);
            }
        }
        
        public static string TeamRosterPrintDocument_Team_Rank {
            get {
                return ResourceManager.GetString("TeamRosterPrintDocument_Team_Rank", resourceCulture);
            }
        }

        public static string TeamTrackingPrintDocument_Affiliations {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Affiliations", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Captain {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Captain", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Captains {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Captains", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Certify {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Certify", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_ClassRank {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_ClassRank", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Coach_ {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Coach_", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Date {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Date", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Event {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Event", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Initials {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Initials", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_MatchOrder {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_MatchOrder", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_On {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_On", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_OpponentTeam {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_OpponentTeam", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_PoolOr {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_PoolOr", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Seed {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Seed", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Strip {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Strip", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Tableau {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Tableau", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_TeamMembers {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_TeamMembers", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_TeamTrackingForm {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_TeamTrackingForm", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Time {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Time", resourceCulture);
            }
        }
        
        public static string TeamTrackingPrintDocument_Tournament {
            get {
                return ResourceManager.GetString("TeamTrackingPrintDocument_Tournament", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Certain_promotion {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Certain_promotion", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Likely_elimination {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Likely_elimination", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Likely_promotion {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Likely_promotion", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Possible_elimination {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Possible_elimination", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Possible_promotion {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Possible_promotion", resourceCulture);
            }
        }

        public static string TempPoolResultsForm_Temporary_Pool_Results {
            get {
                return ResourceManager.GetString("TempPoolResultsForm_Temporary_Pool_Results", resourceCulture);
            }
        }

        public static string TimeMark_AbortedRound {
            get {
                return ResourceManager.GetString("TimeMark_AbortedRound", resourceCulture);
            }
        }

        public static string TimeMark_AllBoutsInTableIn {
            get {
                return ResourceManager.GetString("TimeMark_AllBoutsInTableIn", resourceCulture);
            }
        }

        public static string TimeMark_CheckInClosed {
            get {
                return ResourceManager.GetString("TimeMark_CheckInClosed", resourceCulture);
            }
        }

        public static string TimeMark_FinishedEvent {
            get {
                return ResourceManager.GetString("TimeMark_FinishedEvent", resourceCulture);
            }
        }

        public static string TimeMark_StartedRound {
            get {
                return ResourceManager.GetString("TimeMark_StartedRound", resourceCulture);
            }
        }

        public static string TimeMark_UnfinishedEvent {
            get {
                return ResourceManager.GetString("TimeMark_UnfinishedEvent", resourceCulture);
            }
        }

        public static string TimeMarkForm_EventMarkedTimes {
            get {
                return ResourceManager.GetString("TimeMarkForm_EventMarkedTimes", resourceCulture);
            }
        }

        public static string TimeMarkForm_MarkTimeEvent {
            get {
                return ResourceManager.GetString("TimeMarkForm_MarkTimeEvent", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_BuildReport_Accred__ {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_BuildReport_Accred__", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Clubs {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Clubs", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Country {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Country", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Current {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Current", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Division {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Division", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Events {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Events", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Expired {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Expired", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_MemberNum {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_MemberNum", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_MemStatus {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_MemStatus", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Name {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Name", resourceCulture);
            }
        }
        
        public static string TournamentCompetitorReport_Title {
            get {
                return ResourceManager.GetString("TournamentCompetitorReport_Title", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_ConfirmDelete2 {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_ConfirmDelete2", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_ConfirmDelete3 {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_ConfirmDelete3", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_ConfirmDeleteTitle {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_ConfirmDeleteTitle", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_ConfrimDelete {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_ConfrimDelete", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_EndDate {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_EndDate", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_Hide {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_Hide", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_Load {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_Load", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_Name {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_Name", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_NumEvents {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_NumEvents", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_SelectTourn {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_SelectTourn", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_ShowHidden {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_ShowHidden", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_StartDate {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_StartDate", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_Title {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_Title", resourceCulture);
            }
        }
        
        public static string TournamentDatabaseForm_Unhide {
            get {
                return ResourceManager.GetString("TournamentDatabaseForm_Unhide", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport__Scratched {
            get {
                return ResourceManager.GetString("TournamentFinancialReport__Scratched", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport_Competitor {
            get {
                return ResourceManager.GetString("TournamentFinancialReport_Competitor", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport_EventPaid {
            get {
                return ResourceManager.GetString("TournamentFinancialReport_EventPaid", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport_Events {
            get {
                return ResourceManager.GetString("TournamentFinancialReport_Events", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport_RegPaid {
            get {
                return ResourceManager.GetString("TournamentFinancialReport_RegPaid", resourceCulture);
            }
        }
        
        public static string TournamentFinancialReport_Title {
            get {
                return ResourceManager.GetString("TournamentFinancialReport_Title", resourceCulture);
            }
        }
        
        public static string TournamentPanel_Events {
            get {
                return ResourceManager.GetString("TournamentPanel_Events", resourceCulture);
            }
        }
        
        public static string TournamentQualifierReport_Club_s_ {
            get {
                return ResourceManager.GetString("TournamentQualifierReport_Club_s_", resourceCulture);
            }
        }
        
        public static string TournamentQualifierReport_Earned_Points {
            get {
                return ResourceManager.GetString("TournamentQualifierReport_Earned_Points", resourceCulture);
            }
        }
        
        public static string TournamentQualifierReport_Qualified_For {
            get {
                return ResourceManager.GetString("TournamentQualifierReport_Qualified_For", resourceCulture);
            }
        }
        
        public static string TournamentQualifierReport_Tournament_Qualification_Summary {
            get {
                return ResourceManager.GetString("TournamentQualifierReport_Tournament_Qualification_Summary", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Born {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Born", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Clubs {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Clubs", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Country {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Country", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Division {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Division", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Event {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Event", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_MemberNum {
            get {
                return ResourceManager.GetString("TournamentResultsReport_MemberNum", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Name {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Name", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Place {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Place", resourceCulture);
            }
        }
        
        public static string TournamentResultsReport_Title {
            get {
                return ResourceManager.GetString("TournamentResultsReport_Title", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_BCChair {
            get {
                return ResourceManager.GetString("TournamentStaffForm_BCChair", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_BCStaff {
            get {
                return ResourceManager.GetString("TournamentStaffForm_BCStaff", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_HeadReferee {
            get {
                return ResourceManager.GetString("TournamentStaffForm_HeadReferee", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_RefereeAssigners {
            get {
                return ResourceManager.GetString("TournamentStaffForm_RefereeAssigners", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_TournamentManager {
            get {
                return ResourceManager.GetString("TournamentStaffForm_TournamentManager", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_TournamentStaff {
            get {
                return ResourceManager.GetString("TournamentStaffForm_TournamentStaff", resourceCulture);
            }
        }
        
        public static string TournamentStaffForm_TournamentStaffTitle {
            get {
                return ResourceManager.GetString("TournamentStaffForm_TournamentStaffTitle", resourceCulture);
            }
        }
    }
}
