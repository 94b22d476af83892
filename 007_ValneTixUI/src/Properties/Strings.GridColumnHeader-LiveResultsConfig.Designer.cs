namespace ValneTix.UI.Properties {
    public partial class Strings {

        public static string GridColumnHeader_Clubs {
            get {
                return ResourceManager.GetString("GridColumnHeader_Clubs", resourceCulture);
            }
        }

        public static string GridColumnHeader_ColumnInCsv {
            get {
                return ResourceManager.GetString("GridColumnHeader_ColumnInCsv", resourceCulture);
            }
        }

        public static string GridColumnHeader_Competitor1 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Competitor1", resourceCulture);
            }
        }

        public static string GridColumnHeader_Competitor2 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Competitor2", resourceCulture);
            }
        }

        public static string GridColumnHeader_CompName {
            get {
                return ResourceManager.GetString("GridColumnHeader_CompName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Country {
            get {
                return ResourceManager.GetString("GridColumnHeader_Country", resourceCulture);
            }
        }

        public static string GridColumnHeader_CountryRegion {
            get {
                return ResourceManager.GetString("GridColumnHeader_CountryRegion", resourceCulture);
            }
        }

        public static string GridColumnHeader_CR {
            get {
                return ResourceManager.GetString("GridColumnHeader_CR", resourceCulture);
            }
        }

        public static string GridColumnHeader_DataType {
            get {
                return ResourceManager.GetString("GridColumnHeader_DataType", resourceCulture);
            }
        }

        public static string GridColumnHeader_Description {
            get {
                return ResourceManager.GetString("GridColumnHeader_Description", resourceCulture);
            }
        }

        public static string GridColumnHeader_Division {
            get {
                return ResourceManager.GetString("GridColumnHeader_Division", resourceCulture);
            }
        }

        public static string GridColumnHeader_Earned {
            get {
                return ResourceManager.GetString("GridColumnHeader_Earned", resourceCulture);
            }
        }

        public static string GridColumnHeader_EventName {
            get {
                return ResourceManager.GetString("GridColumnHeader_EventName", resourceCulture);
            }
        }

        public static string GridColumnHeader_EventPaid {
            get {
                return ResourceManager.GetString("GridColumnHeader_EventPaid", resourceCulture);
            }
        }

        public static string GridColumnHeader_ExpirationDate {
            get {
                return ResourceManager.GetString("GridColumnHeader_ExpirationDate", resourceCulture);
            }
        }

        public static string GridColumnHeader_FencerName {
            get {
                return ResourceManager.GetString("GridColumnHeader_FencerName", resourceCulture);
            }
        }

        public static string GridColumnHeader_FirstName {
            get {
                return ResourceManager.GetString("GridColumnHeader_FirstName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Gender {
            get {
                return ResourceManager.GetString("GridColumnHeader_Gender", resourceCulture);
            }
        }

        public static string GridColumnHeader_Hand {
            get {
                return ResourceManager.GetString("GridColumnHeader_Hand", resourceCulture);
            }
        }

        public static string GridColumnHeader_LastName {
            get {
                return ResourceManager.GetString("GridColumnHeader_LastName", resourceCulture);
            }
        }

        public static string GridColumnHeader_LicenseNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_LicenseNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_MaskNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_MaskNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_MemberNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_MemberNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_MemCurrent {
            get {
                return ResourceManager.GetString("GridColumnHeader_MemCurrent", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_MemLicenseNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_MemLicenseNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_MemType {
            get {
                return ResourceManager.GetString("GridColumnHeader_MemType", resourceCulture);
            }
        }

        public static string GridColumnHeader_MiddleName {
            get {
                return ResourceManager.GetString("GridColumnHeader_MiddleName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Name {
            get {
                return ResourceManager.GetString("GridColumnHeader_Name", resourceCulture);
            }
        }

        public static string GridColumnHeader_NickName {
            get {
                return ResourceManager.GetString("GridColumnHeader_NickName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Notes {
            get {
                return ResourceManager.GetString("GridColumnHeader_Notes", resourceCulture);
            }
        }

        public static string GridColumnHeader_Part {
            get {
                return ResourceManager.GetString("GridColumnHeader_Part", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_PartPodNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_PartPodNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_PointRank {
            get {
                return ResourceManager.GetString("GridColumnHeader_PointRank", resourceCulture);
            }
        }

        public static string GridColumnHeader_PoolNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_PoolNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_PriClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnHeader_PriClubAbbr", resourceCulture);
            }
        }

        public static string GridColumnHeader_PrimaryClubName {
            get {
                return ResourceManager.GetString("GridColumnHeader_PrimaryClubName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Protected {
            get {
                return ResourceManager.GetString("GridColumnHeader_Protected", resourceCulture);
            }
        }

        public static string GridColumnHeader_Pts {
            get {
                return ResourceManager.GetString("GridColumnHeader_Pts", resourceCulture);
            }
        }

        public static string GridColumnHeader_Qualified {
            get {
                return ResourceManager.GetString("GridColumnHeader_Qualified", resourceCulture);
            }
        }

        public static string GridColumnHeader_QualifiedFor {
            get {
                return ResourceManager.GetString("GridColumnHeader_QualifiedFor", resourceCulture);
            }
        }

        public static string GridColumnHeader_Rank {
            get {
                return ResourceManager.GetString("GridColumnHeader_Rank", resourceCulture);
            }
        }

        public static string GridColumnHeader_Rank2 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Rank2", resourceCulture);
            }
        }

        public static string GridColumnHeader_RatingShort {
            get {
                return ResourceManager.GetString("GridColumnHeader_RatingShort", resourceCulture);
            }
        }

        public static string GridColumnHeader_Rating {
            get {
                return ResourceManager.GetString("GridColumnHeader_Rating", resourceCulture);
            }
        }

        public static string GridColumnHeader_Referee {
            get {
                return ResourceManager.GetString("GridColumnHeader_Referee", resourceCulture);
            }
        }

        public static string GridColumnHeader_Referee1 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Referee1", resourceCulture);
            }
        }

        public static string GridColumnHeader_Referee2 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Referee2", resourceCulture);
            }
        }

        public static string GridColumnHeader_Referee3 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Referee3", resourceCulture);
            }
        }

        public static string GridColumnHeader_RefereeEligibility {
            get {
                return ResourceManager.GetString("GridColumnHeader_RefereeEligibility", resourceCulture);
            }
        }

        public static string GridColumnHeader_RefereeOrVideo {
            get {
                return ResourceManager.GetString("GridColumnHeader_RefereeOrVideo", resourceCulture);
            }
        }

        public static string GridColumnHeader_RefRating {
            get {
                return ResourceManager.GetString("GridColumnHeader_RefRating", resourceCulture);
            }
        }

        public static string GridColumnHeader_Region {
            get {
                return ResourceManager.GetString("GridColumnHeader_Region", resourceCulture);
            }
        }

        public static string GridColumnHeader_RegPaid {
            get {
                return ResourceManager.GetString("GridColumnHeader_RegPaid", resourceCulture);
            }
        }

        public static string GridColumnHeader_Role {
            get {
                return ResourceManager.GetString("GridColumnHeader_Role", resourceCulture);
            }
        }

        public static string GridColumnHeader_SecClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnHeader_SecClubAbbr", resourceCulture);
            }
        }

        public static string GridColumnHeader_SecondaryClubName {
            get {
                return ResourceManager.GetString("GridColumnHeader_SecondaryClubName", resourceCulture);
            }
        }

        public static string GridColumnHeader_Seed {
            get {
                return ResourceManager.GetString("GridColumnHeader_Seed", resourceCulture);
            }
        }

        public static string GridColumnHeader_Stats {
            get {
                return ResourceManager.GetString("GridColumnHeader_Stats", resourceCulture);
            }
        }

        public static string GridColumnHeader_Status {
            get {
                return ResourceManager.GetString("GridColumnHeader_Status", resourceCulture);
            }
        }

        public static string GridColumnHeader_StripNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_StripNum", resourceCulture);
            }
        }

        public static string GridColumnHeader_StripTime {
            get {
                return ResourceManager.GetString("GridColumnHeader_StripTime", resourceCulture);
            }
        }

        public static string GridColumnHeader_Suffix {
            get {
                return ResourceManager.GetString("GridColumnHeader_Suffix", resourceCulture);
            }
        }

        public static string GridColumnHeader_Table {
            get {
                return ResourceManager.GetString("GridColumnHeader_Table", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamCaptain {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamCaptain", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamClub {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamClub", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamClubAbbr", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamMembers {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamMembers", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamMembersClassRank {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamMembersClassRank", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamName {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamName", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamPoints {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamPoints", resourceCulture);
            }
        }

        public static string GridColumnHeader_TeamRank {
            get {
                return ResourceManager.GetString("GridColumnHeader_TeamRank", resourceCulture);
            }
        }

        public static string GridColumnHeader_Time {
            get {
                return ResourceManager.GetString("GridColumnHeader_Time", resourceCulture);
            }
        }

        public static string GridColumnHeader_TimeMarkTime {
            get {
                return ResourceManager.GetString("GridColumnHeader_TimeMarkTime", resourceCulture);
            }
        }

        public static string GridColumnHeader_ValidThru {
            get {
                return ResourceManager.GetString("GridColumnHeader_ValidThru", resourceCulture);
            }
        }

        public static string GridColumnHeader_Verified {
            get {
                return ResourceManager.GetString("GridColumnHeader_Verified", resourceCulture);
            }
        }

        public static string GridColumnHeader_Video {
            get {
                return ResourceManager.GetString("GridColumnHeader_Video", resourceCulture);
            }
        }

        public static string GridColumnHeader_WPF_Class {
            get {
                return ResourceManager.GetString("GridColumnHeader_WPF_Class", resourceCulture);
            }
        }

        public static string GridContextMenu_DeselectAll {
            get {
                return ResourceManager.GetString("GridContextMenu_DeselectAll", resourceCulture);
            }
        }

        public static string GridContextMenu_SelectAll {
            get {
                return ResourceManager.GetString("GridContextMenu_SelectAll", resourceCulture);
            }
        }

        public static string GridCoulmunDesc_Place {
            get {
                return ResourceManager.GetString("GridCoulmunDesc_Place", resourceCulture);
            }
        }

        public static string GridCoulmunHeader_Place {
            get {
                return ResourceManager.GetString("GridCoulmunHeader_Place", resourceCulture);
            }
        }

        public static string GridManager_CheckAll {
            get {
                return ResourceManager.GetString("GridManager_CheckAll", resourceCulture);
            }
        }

        public static string GridManager_CheckSelected {
            get {
                return ResourceManager.GetString("GridManager_CheckSelected", resourceCulture);
            }
        }

        public static string GridManager_UnableToSave {
            get {
                return ResourceManager.GetString("GridManager_UnableToSave", resourceCulture);
            }
        }

        public static string GridManager_UncheckAll {
            get {
                return ResourceManager.GetString("GridManager_UncheckAll", resourceCulture);
            }
        }

        public static string GridManager_UncheckSelected {
            get {
                return ResourceManager.GetString("GridManager_UncheckSelected", resourceCulture);
            }
        }

        public static string GridWriter_Absent {
            get {
                return ResourceManager.GetString("GridWriter_Absent", resourceCulture);
            }
        }

        public static string GridWriter_CheckedIn {
            get {
                return ResourceManager.GetString("GridWriter_CheckedIn", resourceCulture);
            }
        }

        public static string GridWriter_Scratched {
            get {
                return ResourceManager.GetString("GridWriter_Scratched", resourceCulture);
            }
        }

        public static string HostedLiveResultsDataSerializer_ConenctFailure {
            get {
                return ResourceManager.GetString("HostedLiveResultsDataSerializer_ConenctFailure", resourceCulture);
            }
        }

        public static string HostedLiveResultsDataSerializer_InvalidAccessKey {
            get {
                return ResourceManager.GetString("HostedLiveResultsDataSerializer_InvalidAccessKey", resourceCulture);
            }
        }

        public static string HostedLiveResultsDataSerializer_ServerError {
            get {
                return ResourceManager.GetString("HostedLiveResultsDataSerializer_ServerError", resourceCulture);
            }
        }

        public static string ImportClubsWizard_Title {
            get {
                return ResourceManager.GetString("ImportClubsWizard_Title", resourceCulture);
            }
        }

        public static string ImportCsvWizard_CsvType_CompOnly {
            get {
                return ResourceManager.GetString("ImportCsvWizard_CsvType_CompOnly", resourceCulture);
            }
        }

        public static string ImportCsvWizard_Fields_IgnoreColumn {
            get {
                return ResourceManager.GetString("ImportCsvWizard_Fields_IgnoreColumn", resourceCulture);
            }
        }

        public static string ImportCsvWizard_Fields_MultipleAssignments {
            get {
                return ResourceManager.GetString("ImportCsvWizard_Fields_MultipleAssignments", resourceCulture);
            }
        }

        public static string ImportCsvWizard_Fields_NoClubCol {
            get {
                return ResourceManager.GetString("ImportCsvWizard_Fields_NoClubCol", resourceCulture);
            }
        }

        public static string ImportCsvWizard_SelectDivs_AtLeastOne {
            get {
                return ResourceManager.GetString("ImportCsvWizard_SelectDivs_AtLeastOne", resourceCulture);
            }
        }

        public static string ImportEventForm_Type {
            get {
                return ResourceManager.GetString("ImportEventForm_Type", resourceCulture);
            }
        }

        public static string ImportEventRegCsvWizard_SelectEvent_NoEvents {
            get {
                return ResourceManager.GetString("ImportEventRegCsvWizard_SelectEvent_NoEvents", resourceCulture);
            }
        }

        public static string ImportEventRegWizard_Title {
            get {
                return ResourceManager.GetString("ImportEventRegWizard_Title", resourceCulture);
            }
        }

        public static string ImportFencerWizard_Title {
            get {
                return ResourceManager.GetString("ImportFencerWizard_Title", resourceCulture);
            }
        }

        public static string ImportFIEEventForm__New_point_list_ {
            get {
                return ResourceManager.GetString("ImportFIEEventForm__New_point_list_", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_AlreadyInImportList {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_AlreadyInImportList", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_AuthMismatch {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_AuthMismatch", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_ChairCategory {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_ChairCategory", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_CRSError {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_CRSError", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_CRSHasEvents {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_CRSHasEvents", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_CRSMissingUrl {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_CRSMissingUrl", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_Error_importing_FIE_XML {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_Error_importing_FIE_XML", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_EventAlreadyInTourn {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_EventAlreadyInTourn", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_IndTeam {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_IndTeam", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_InvalidXML {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_InvalidXML", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_Ranking_Point_List {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_Ranking_Point_List", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_Set_all_event_types_to {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_Set_all_event_types_to", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_Team_events_may_only_import_ranks_into_the_team_ranking_ {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_Team_events_may_only_import_ranks_into_the_team_ranking_", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_Team_Ranking {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_Team_Ranking", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_The_team_ranking_option_is_only_valid_for_team_events_ {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_The_team_ranking_option_is_only_valid_for_team_events_", resourceCulture);
            }
        }

        public static string ImportFIEEventForm_WrongAuth {
            get {
                return ResourceManager.GetString("ImportFIEEventForm_WrongAuth", resourceCulture);
            }
        }

        public static string ImportFIEPersonForm_Import_Referees_from_FIE_XML {
            get {
                return ResourceManager.GetString("ImportFIEPersonForm_Import_Referees_from_FIE_XML", resourceCulture);
            }
        }

        public static string ImportFIEPersonForm_No_fencers_are_selected_for_importing_ {
            get {
                return ResourceManager.GetString("ImportFIEPersonForm_No_fencers_are_selected_for_importing_", resourceCulture);
            }
        }

        public static string ImportFIEPersonForm_No_referees_are_selected_for_importing_ {
            get {
                return ResourceManager.GetString("ImportFIEPersonForm_No_referees_are_selected_for_importing_", resourceCulture);
            }
        }

        public static string ImportFIEPersonForm_Select_the_referee_s__to_import {
            get {
                return ResourceManager.GetString("ImportFIEPersonForm_Select_the_referee_s__to_import", resourceCulture);
            }
        }

        public static string ImportPointRanksWizard_Title {
            get {
                return ResourceManager.GetString("ImportPointRanksWizard_Title", resourceCulture);
            }
        }

        public static string ImportRefereeWizard_Title {
            get {
                return ResourceManager.GetString("ImportRefereeWizard_Title", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm__0__teams_imported_ {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm__0__teams_imported_", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_Can_t_find_matching_team___0___for__1___2___skipping {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_Can_t_find_matching_team___0___for__1___2___skipping", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_Duplicate_fencer__0___1__on_team__2___skipping {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_Duplicate_fencer__0___1__on_team__2___skipping", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_Import_Errors {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_Import_Errors", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_Invalid_division_district___0___for_team__1___skipping_team {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_Invalid_division_district___0___for_team__1___skipping_team", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_The_specified_athlete_file_does_not_exist_or_cannot_be_accessed_ {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_The_specified_athlete_file_does_not_exist_or_cannot_be_accessed_", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_The_specified_team_file_does_not_exist_or_cannot_be_accessed_ {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_The_specified_team_file_does_not_exist_or_cannot_be_accessed_", resourceCulture);
            }
        }

        public static string ImportTeamRostersForm_The_specified_XML_file_does_not_exist_or_cannot_be_accessed_ {
            get {
                return ResourceManager.GetString("ImportTeamRostersForm_The_specified_XML_file_does_not_exist_or_cannot_be_accessed_", resourceCulture);
            }
        }

        public static string IneligibleFencerForm_Warning {
            get {
                return ResourceManager.GetString("IneligibleFencerForm_Warning", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_All_places_fenced_from_16 {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_All_places_fenced_from_16", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_All_places_fenced_from_8 {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_All_places_fenced_from_8", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_Repechage_from_16 {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_Repechage_from_16", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_Repechage_from_32 {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_Repechage_from_32", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_Repechage_from_64 {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_Repechage_from_64", resourceCulture);
            }
        }

        public static string InitialPreAssignStripsForm_Single_elimination {
            get {
                return ResourceManager.GetString("InitialPreAssignStripsForm_Single_elimination", resourceCulture);
            }
        }

        public static string InitialSeedingForm_SaveChanges {
            get {
                return ResourceManager.GetString("InitialSeedingForm_SaveChanges", resourceCulture);
            }
        }

        public static string InitialSeedingForm_SaveChangesTitle {
            get {
                return ResourceManager.GetString("InitialSeedingForm_SaveChangesTitle", resourceCulture);
            }
        }

        public static string LandscapeTeamTrackingPrintDocument_Captains_Signature {
            get {
                return ResourceManager.GetString("LandscapeTeamTrackingPrintDocument_Captains_Signature", resourceCulture);
            }
        }

        public static string LandscapeTeamTrackingPrintDocument_Round {
            get {
                return ResourceManager.GetString("LandscapeTeamTrackingPrintDocument_Round", resourceCulture);
            }
        }

        public static string LayoutMoveToPoolForm_MoveTo {
            get {
                return ResourceManager.GetString("LayoutMoveToPoolForm_MoveTo", resourceCulture);
            }
        }

        public static string LayoutPoolControl_ClubOver {
            get {
                return ResourceManager.GetString("LayoutPoolControl_ClubOver", resourceCulture);
            }
        }

        public static string LayoutPoolControl_ClubUnder {
            get {
                return ResourceManager.GetString("LayoutPoolControl_ClubUnder", resourceCulture);
            }
        }

        public static string LayoutPoolControl_CountryOver {
            get {
                return ResourceManager.GetString("LayoutPoolControl_CountryOver", resourceCulture);
            }
        }

        public static string LayoutPoolControl_CountryUnder {
            get {
                return ResourceManager.GetString("LayoutPoolControl_CountryUnder", resourceCulture);
            }
        }

        public static string LayoutPoolControl_DivisionOver {
            get {
                return ResourceManager.GetString("LayoutPoolControl_DivisionOver", resourceCulture);
            }
        }

        public static string LayoutPoolControl_DivisionUnder {
            get {
                return ResourceManager.GetString("LayoutPoolControl_DivisionUnder", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolErrors {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolErrors", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolSize {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolSize", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolStrength {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolStrength", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolTooLarge {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolTooLarge", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolTooSmall {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolTooSmall", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PoolWarnings {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PoolWarnings", resourceCulture);
            }
        }

        public static string LayoutPoolControl_PossibleNameConflict {
            get {
                return ResourceManager.GetString("LayoutPoolControl_PossibleNameConflict", resourceCulture);
            }
        }

        public static string LayoutPoolControl_ProtectedAbbr {
            get {
                return ResourceManager.GetString("LayoutPoolControl_ProtectedAbbr", resourceCulture);
            }
        }

        public static string LayoutPoolControl_RefereeClubConflict {
            get {
                return ResourceManager.GetString("LayoutPoolControl_RefereeClubConflict", resourceCulture);
            }
        }

        public static string LayoutPoolControl_RefereeCountryConflict {
            get {
                return ResourceManager.GetString("LayoutPoolControl_RefereeCountryConflict", resourceCulture);
            }
        }

        public static string LayoutPoolControl_RefereeDivisionConflict {
            get {
                return ResourceManager.GetString("LayoutPoolControl_RefereeDivisionConflict", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_Clubs {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_Clubs", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_Countries {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_Countries", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_Divisions {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_Divisions", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_Pass1NumericError {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_Pass1NumericError", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_Pass2NumericError {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_Pass2NumericError", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_TeamClub {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_TeamClub", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_TeamPointsDifferingBy {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_TeamPointsDifferingBy", resourceCulture);
            }
        }

        public static string LayoutPoolOptionsForm_TeamRanksDifferingBy {
            get {
                return ResourceManager.GetString("LayoutPoolOptionsForm_TeamRanksDifferingBy", resourceCulture);
            }
        }

        public static string LayoutPoolRenderer_Referees {
            get {
                return ResourceManager.GetString("LayoutPoolRenderer_Referees", resourceCulture);
            }
        }

        public static string LayoutPoolRenderer_StripNum {
            get {
                return ResourceManager.GetString("LayoutPoolRenderer_StripNum", resourceCulture);
            }
        }

        public static string LicenseInfoForm_ExpiredOn {
            get {
                return ResourceManager.GetString("LicenseInfoForm_ExpiredOn", resourceCulture);
            }
        }

        public static string LicenseInfoForm_Never {
            get {
                return ResourceManager.GetString("LicenseInfoForm_Never", resourceCulture);
            }
        }

        public static string LicenseInfoForm_NoLicenseInstalled {
            get {
                return ResourceManager.GetString("LicenseInfoForm_NoLicenseInstalled", resourceCulture);
            }
        }

        public static string LiveResultDataSerializer__Day_2_ {
            get {
                return ResourceManager.GetString("LiveResultDataSerializer__Day_2_", resourceCulture);
            }
        }

        public static string LiveResults_Alternate {
            get {
                return ResourceManager.GetString("LiveResults_Alternate", resourceCulture);
            }
        }

        public static string LiveResults_BothWDX {
            get {
                return ResourceManager.GetString("LiveResults_BothWDX", resourceCulture);
            }
        }

        public static string LiveResults_OpponentExcluded {
            get {
                return ResourceManager.GetString("LiveResults_OpponentExcluded", resourceCulture);
            }
        }

        public static string LiveResults_OpponentNoShow {
            get {
                return ResourceManager.GetString("LiveResults_OpponentNoShow", resourceCulture);
            }
        }

        public static string LiveResults_OpponentWithdrew {
            get {
                return ResourceManager.GetString("LiveResults_OpponentWithdrew", resourceCulture);
            }
        }

        public static string LiveResults_TableBoutXofY {
            get {
                return ResourceManager.GetString("LiveResults_TableBoutXofY", resourceCulture);
            }
        }

        public static string LiveResultsConfigForm_Check_in_Barcodes {
            get {
                return ResourceManager.GetString("LiveResultsConfigForm_Check_in_Barcodes", resourceCulture);
            }
        }
    }
}
