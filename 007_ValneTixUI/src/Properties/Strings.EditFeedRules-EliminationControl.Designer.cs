namespace ValneTix.UI.Properties {
    public partial class Strings {

        public static string EditFeedRulesForm_RoundStart {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_RoundStart", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Show {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Show", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_ShowWhenAvail {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_ShowWhenAvail", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time15Min {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time15Min", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time1Hour {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time1Hour", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time24Hours {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time24Hours", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time2Hours {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time2Hours", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time30Min {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time30Min", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time3Hours {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time3Hours", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time45Min {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time45Min", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time4Hours {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time4Hours", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time8Hours {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time8Hours", resourceCulture);
            }
        }

        public static string EditFeedRulesForm_Time90Min {
            get {
                return ResourceManager.GetString("EditFeedRulesForm_Time90Min", resourceCulture);
            }
        }

        public static string EditFencerForm_AffiliationHeader {
            get {
                return ResourceManager.GetString("EditFencerForm_AffiliationHeader", resourceCulture);
            }
        }

        public static string EditFencerForm_Birthdate {
            get {
                return ResourceManager.GetString("EditFencerForm_Birthdate", resourceCulture);
            }
        }

        public static string EditFencerForm_ClassificationsHeader {
            get {
                return ResourceManager.GetString("EditFencerForm_ClassificationsHeader", resourceCulture);
            }
        }

        public static string EditFencerForm_Country {
            get {
                return ResourceManager.GetString("EditFencerForm_Country", resourceCulture);
            }
        }

        public static string EditFencerForm_Division {
            get {
                return ResourceManager.GetString("EditFencerForm_Division", resourceCulture);
            }
        }

        public static string EditFencerForm_ExpirationDate {
            get {
                return ResourceManager.GetString("EditFencerForm_ExpirationDate", resourceCulture);
            }
        }

        public static string EditFencerForm_FirstName {
            get {
                return ResourceManager.GetString("EditFencerForm_FirstName", resourceCulture);
            }
        }

        public static string EditFencerForm_FirstNameTooltip {
            get {
                return ResourceManager.GetString("EditFencerForm_FirstNameTooltip", resourceCulture);
            }
        }

        public static string EditFencerForm_Gender {
            get {
                return ResourceManager.GetString("EditFencerForm_Gender", resourceCulture);
            }
        }

        public static string EditFencerForm_LastName {
            get {
                return ResourceManager.GetString("EditFencerForm_LastName", resourceCulture);
            }
        }

        public static string EditFencerForm_LastNameToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_LastNameToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_MemberNum {
            get {
                return ResourceManager.GetString("EditFencerForm_MemberNum", resourceCulture);
            }
        }

        public static string EditFencerForm_MemberNumToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_MemberNumToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_Middle {
            get {
                return ResourceManager.GetString("EditFencerForm_Middle", resourceCulture);
            }
        }

        public static string EditFencerForm_MiddleToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_MiddleToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_NameHeader {
            get {
                return ResourceManager.GetString("EditFencerForm_NameHeader", resourceCulture);
            }
        }

        public static string EditFencerForm_NewClub {
            get {
                return ResourceManager.GetString("EditFencerForm_NewClub", resourceCulture);
            }
        }

        public static string EditFencerForm_NewPriClubToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_NewPriClubToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_Nickname {
            get {
                return ResourceManager.GetString("EditFencerForm_Nickname", resourceCulture);
            }
        }

        public static string EditFencerForm_NicknameToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_NicknameToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_PersonalHeader {
            get {
                return ResourceManager.GetString("EditFencerForm_PersonalHeader", resourceCulture);
            }
        }

        public static string EditFencerForm_PointRankings {
            get {
                return ResourceManager.GetString("EditFencerForm_PointRankings", resourceCulture);
            }
        }

        public static string EditFencerForm_PointRanksToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_PointRanksToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_PriClubToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_PriClubToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_PrimaryClub {
            get {
                return ResourceManager.GetString("EditFencerForm_PrimaryClub", resourceCulture);
            }
        }

        public static string EditFencerForm_SecClubToolTip {
            get {
                return ResourceManager.GetString("EditFencerForm_SecClubToolTip", resourceCulture);
            }
        }

        public static string EditFencerForm_SecondaryClub {
            get {
                return ResourceManager.GetString("EditFencerForm_SecondaryClub", resourceCulture);
            }
        }

        public static string EditFencerForm_Suffix {
            get {
                return ResourceManager.GetString("EditFencerForm_Suffix", resourceCulture);
            }
        }

        public static string EditFencerForm_SuffixTooltip {
            get {
                return ResourceManager.GetString("EditFencerForm_SuffixTooltip", resourceCulture);
            }
        }

        public static string EditFencerForm_Title {
            get {
                return ResourceManager.GetString("EditFencerForm_Title", resourceCulture);
            }
        }

        public static string EditPersonForm_Birthdate {
            get {
                return ResourceManager.GetString("EditPersonForm_Birthdate", resourceCulture);
            }
        }

        public static string EditPersonForm_BirthYear {
            get {
                return ResourceManager.GetString("EditPersonForm_BirthYear", resourceCulture);
            }
        }

        public static string EditPersonForm_InvalidBirthYear {
            get {
                return ResourceManager.GetString("EditPersonForm_InvalidBirthYear", resourceCulture);
            }
        }

        public static string EditPersonForm_WeaponClassifications {
            get {
                return ResourceManager.GetString("EditPersonForm_WeaponClassifications", resourceCulture);
            }
        }

        public static string EditPointListForm_Abbr {
            get {
                return ResourceManager.GetString("EditPointListForm_Abbr", resourceCulture);
            }
        }

        public static string EditPointListForm_Age {
            get {
                return ResourceManager.GetString("EditPointListForm_Age", resourceCulture);
            }
        }

        public static string EditPointListForm_Authority {
            get {
                return ResourceManager.GetString("EditPointListForm_Authority", resourceCulture);
            }
        }

        public static string EditPointListForm_Name {
            get {
                return ResourceManager.GetString("EditPointListForm_Name", resourceCulture);
            }
        }

        public static string EditPointListForm_Title {
            get {
                return ResourceManager.GetString("EditPointListForm_Title", resourceCulture);
            }
        }

        public static string EditPointListForm_TitleView {
            get {
                return ResourceManager.GetString("EditPointListForm_TitleView", resourceCulture);
            }
        }

        public static string EditPointRanksForm_EpeeRank {
            get {
                return ResourceManager.GetString("EditPointRanksForm_EpeeRank", resourceCulture);
            }
        }

        public static string EditPointRanksForm_FoilRank {
            get {
                return ResourceManager.GetString("EditPointRanksForm_FoilRank", resourceCulture);
            }
        }

        public static string EditPointRanksForm_Instructions {
            get {
                return ResourceManager.GetString("EditPointRanksForm_Instructions", resourceCulture);
            }
        }

        public static string EditPointRanksForm_PointList {
            get {
                return ResourceManager.GetString("EditPointRanksForm_PointList", resourceCulture);
            }
        }

        public static string EditPointRanksForm_SaberRank {
            get {
                return ResourceManager.GetString("EditPointRanksForm_SaberRank", resourceCulture);
            }
        }

        public static string EditPointRanksForm_Title {
            get {
                return ResourceManager.GetString("EditPointRanksForm_Title", resourceCulture);
            }
        }

        public static string EditPrefsForm_Custom_logo__1 {
            get {
                return ResourceManager.GetString("EditPrefsForm_Custom_logo__1", resourceCulture);
            }
        }

        public static string EditPrefsForm_Custom_logo__2 {
            get {
                return ResourceManager.GetString("EditPrefsForm_Custom_logo__2", resourceCulture);
            }
        }

        public static string EditPrefsForm_Custom_logo__3 {
            get {
                return ResourceManager.GetString("EditPrefsForm_Custom_logo__3", resourceCulture);
            }
        }

        public static string EditPrefsForm_Event_Code {
            get {
                return ResourceManager.GetString("EditPrefsForm_Event_Code", resourceCulture);
            }
        }

        public static string EditPrefsForm_ValneTix_logo {
            get {
                return ResourceManager.GetString("EditPrefsForm_ValneTix_logo", resourceCulture);
            }
        }

        public static string EditPrefsForm_FIE_logo {
            get {
                return ResourceManager.GetString("EditPrefsForm_FIE_logo", resourceCulture);
            }
        }

        public static string EditPrefsForm_Preferences {
            get {
                return ResourceManager.GetString("EditPrefsForm_Preferences", resourceCulture);
            }
        }

        public static string EditPrefsForm_UnableToLoadImage {
            get {
                return ResourceManager.GetString("EditPrefsForm_UnableToLoadImage", resourceCulture);
            }
        }

        public static string EditPrelimScheduleForm_End_Time {
            get {
                return ResourceManager.GetString("EditPrelimScheduleForm_End_Time", resourceCulture);
            }
        }

        public static string EditPrelimScheduleForm_Pool_flight {
            get {
                return ResourceManager.GetString("EditPrelimScheduleForm_Pool_flight", resourceCulture);
            }
        }

        public static string EditPrelimScheduleForm_Start_Time {
            get {
                return ResourceManager.GetString("EditPrelimScheduleForm_Start_Time", resourceCulture);
            }
        }

        public static string EditRefereeForm_Affiliation {
            get {
                return ResourceManager.GetString("EditRefereeForm_Affiliation", resourceCulture);
            }
        }

        public static string EditRefereeForm_Birthdate {
            get {
                return ResourceManager.GetString("EditRefereeForm_Birthdate", resourceCulture);
            }
        }

        public static string EditRefereeForm_Country {
            get {
                return ResourceManager.GetString("EditRefereeForm_Country", resourceCulture);
            }
        }

        public static string EditRefereeForm_Division {
            get {
                return ResourceManager.GetString("EditRefereeForm_Division", resourceCulture);
            }
        }

        public static string EditRefereeForm_ExpirationDate {
            get {
                return ResourceManager.GetString("EditRefereeForm_ExpirationDate", resourceCulture);
            }
        }

        public static string EditRefereeForm_FirstName {
            get {
                return ResourceManager.GetString("EditRefereeForm_FirstName", resourceCulture);
            }
        }

        public static string EditRefereeForm_Gender {
            get {
                return ResourceManager.GetString("EditRefereeForm_Gender", resourceCulture);
            }
        }

        public static string EditRefereeForm_LastName {
            get {
                return ResourceManager.GetString("EditRefereeForm_LastName", resourceCulture);
            }
        }

        public static string EditRefereeForm_MemberNum {
            get {
                return ResourceManager.GetString("EditRefereeForm_MemberNum", resourceCulture);
            }
        }

        public static string EditRefereeForm_MiddleName {
            get {
                return ResourceManager.GetString("EditRefereeForm_MiddleName", resourceCulture);
            }
        }

        public static string EditRefereeForm_Name {
            get {
                return ResourceManager.GetString("EditRefereeForm_Name", resourceCulture);
            }
        }

        public static string EditRefereeForm_NewClubButton {
            get {
                return ResourceManager.GetString("EditRefereeForm_NewClubButton", resourceCulture);
            }
        }

        public static string EditRefereeForm_Nickname {
            get {
                return ResourceManager.GetString("EditRefereeForm_Nickname", resourceCulture);
            }
        }

        public static string EditRefereeForm_PersonalData {
            get {
                return ResourceManager.GetString("EditRefereeForm_PersonalData", resourceCulture);
            }
        }

        public static string EditRefereeForm_PrimaryClub {
            get {
                return ResourceManager.GetString("EditRefereeForm_PrimaryClub", resourceCulture);
            }
        }

        public static string EditRefereeForm_Ratings {
            get {
                return ResourceManager.GetString("EditRefereeForm_Ratings", resourceCulture);
            }
        }

        public static string EditRefereeForm_SecondaryClub {
            get {
                return ResourceManager.GetString("EditRefereeForm_SecondaryClub", resourceCulture);
            }
        }

        public static string EditRefereeForm_Suffix {
            get {
                return ResourceManager.GetString("EditRefereeForm_Suffix", resourceCulture);
            }
        }

        public static string EditRefereeForm_Title {
            get {
                return ResourceManager.GetString("EditRefereeForm_Title", resourceCulture);
            }
        }

        public static string EditRefereeForm_Unrated {
            get {
                return ResourceManager.GetString("EditRefereeForm_Unrated", resourceCulture);
            }
        }

        public static string EditTeamForm_AddMembers {
            get {
                return ResourceManager.GetString("EditTeamForm_AddMembers", resourceCulture);
            }
        }

        public static string EditTeamForm_AlreadyOnTeam {
            get {
                return ResourceManager.GetString("EditTeamForm_AlreadyOnTeam", resourceCulture);
            }
        }

        public static string EditTeamForm_AlreadyOnTeamTitle {
            get {
                return ResourceManager.GetString("EditTeamForm_AlreadyOnTeamTitle", resourceCulture);
            }
        }

        public static string EditTeamForm_CantChangeFencers {
            get {
                return ResourceManager.GetString("EditTeamForm_CantChangeFencers", resourceCulture);
            }
        }

        public static string EditTeamForm_Captain {
            get {
                return ResourceManager.GetString("EditTeamForm_Captain", resourceCulture);
            }
        }

        public static string EditTeamForm_Club {
            get {
                return ResourceManager.GetString("EditTeamForm_Club", resourceCulture);
            }
        }

        public static string EditTeamForm_Country {
            get {
                return ResourceManager.GetString("EditTeamForm_Country", resourceCulture);
            }
        }

        public static string EditTeamForm_DefaultTeamName {
            get {
                return ResourceManager.GetString("EditTeamForm_DefaultTeamName", resourceCulture);
            }
        }

        public static string EditTeamForm_Division {
            get {
                return ResourceManager.GetString("EditTeamForm_Division", resourceCulture);
            }
        }

        public static string EditTeamForm_Name {
            get {
                return ResourceManager.GetString("EditTeamForm_Name", resourceCulture);
            }
        }

        public static string EditTeamForm_NewClub {
            get {
                return ResourceManager.GetString("EditTeamForm_NewClub", resourceCulture);
            }
        }

        public static string EditTeamForm_NoCheckedForRemove {
            get {
                return ResourceManager.GetString("EditTeamForm_NoCheckedForRemove", resourceCulture);
            }
        }

        public static string EditTeamForm_RemoveChecked {
            get {
                return ResourceManager.GetString("EditTeamForm_RemoveChecked", resourceCulture);
            }
        }

        public static string EditTeamForm_TeamMembers {
            get {
                return ResourceManager.GetString("EditTeamForm_TeamMembers", resourceCulture);
            }
        }

        public static string EditTeamForm_Title {
            get {
                return ResourceManager.GetString("EditTeamForm_Title", resourceCulture);
            }
        }

        public static string EditTournamentForm_Authority {
            get {
                return ResourceManager.GetString("EditTournamentForm_Authority", resourceCulture);
            }
        }

        public static string EditTournamentForm_DefaultTournName {
            get {
                return ResourceManager.GetString("EditTournamentForm_DefaultTournName", resourceCulture);
            }
        }

        public static string EditTournamentForm_EndDate {
            get {
                return ResourceManager.GetString("EditTournamentForm_EndDate", resourceCulture);
            }
        }

        public static string EditTournamentForm_Instructions {
            get {
                return ResourceManager.GetString("EditTournamentForm_Instructions", resourceCulture);
            }
        }

        public static string EditTournamentForm_Location {
            get {
                return ResourceManager.GetString("EditTournamentForm_Location", resourceCulture);
            }
        }

        public static string EditTournamentForm_Name {
            get {
                return ResourceManager.GetString("EditTournamentForm_Name", resourceCulture);
            }
        }

        public static string EditTournamentForm_RegFee {
            get {
                return ResourceManager.GetString("EditTournamentForm_RegFee", resourceCulture);
            }
        }

        public static string EditTournamentForm_StartDate {
            get {
                return ResourceManager.GetString("EditTournamentForm_StartDate", resourceCulture);
            }
        }

        public static string EditTournamentForm_Title {
            get {
                return ResourceManager.GetString("EditTournamentForm_Title", resourceCulture);
            }
        }

        public static string EditTournamentForm_TournamentName {
            get {
                return ResourceManager.GetString("EditTournamentForm_TournamentName", resourceCulture);
            }
        }

        public static string Eligibility_BirthdateUnknown {
            get {
                return ResourceManager.GetString("Eligibility_BirthdateUnknown", resourceCulture);
            }
        }

        public static string Eligibility_Eligible {
            get {
                return ResourceManager.GetString("Eligibility_Eligible", resourceCulture);
            }
        }

        public static string Eligibility_Foreign {
            get {
                return ResourceManager.GetString("Eligibility_Foreign", resourceCulture);
            }
        }

        public static string Eligibility_InvaidRatingYear {
            get {
                return ResourceManager.GetString("Eligibility_InvaidRatingYear", resourceCulture);
            }
        }

        public static string Eligibility_NoDivision {
            get {
                return ResourceManager.GetString("Eligibility_NoDivision", resourceCulture);
            }
        }

        public static string Eligibility_NonCompInQual {
            get {
                return ResourceManager.GetString("Eligibility_NonCompInQual", resourceCulture);
            }
        }

        public static string Eligibility_RatingToHigh {
            get {
                return ResourceManager.GetString("Eligibility_RatingToHigh", resourceCulture);
            }
        }

        public static string Eligibility_RatingTooLow {
            get {
                return ResourceManager.GetString("Eligibility_RatingTooLow", resourceCulture);
            }
        }

        public static string Eligibility_TooOld {
            get {
                return ResourceManager.GetString("Eligibility_TooOld", resourceCulture);
            }
        }

        public static string Eligibility_TooYoung {
            get {
                return ResourceManager.GetString("Eligibility_TooYoung", resourceCulture);
            }
        }

        public static string Eligibility_WrongGender {
            get {
                return ResourceManager.GetString("Eligibility_WrongGender", resourceCulture);
            }
        }

        public static string EligibilityFormatter_BirthdateUnknown {
            get {
                return ResourceManager.GetString("EligibilityFormatter_BirthdateUnknown", resourceCulture);
            }
        }

        public static string EligibilityFormatter_Eligible {
            get {
                return ResourceManager.GetString("EligibilityFormatter_Eligible", resourceCulture);
            }
        }

        public static string EligibilityFormatter_NotUSA {
            get {
                return ResourceManager.GetString("EligibilityFormatter_NotUSA", resourceCulture);
            }
        }

        public static string EligibilityFormatter_RatingTooHigh {
            get {
                return ResourceManager.GetString("EligibilityFormatter_RatingTooHigh", resourceCulture);
            }
        }

        public static string EligibilityFormatter_RatingTooLow {
            get {
                return ResourceManager.GetString("EligibilityFormatter_RatingTooLow", resourceCulture);
            }
        }

        public static string EligibilityFormatter_TooOld {
            get {
                return ResourceManager.GetString("EligibilityFormatter_TooOld", resourceCulture);
            }
        }

        public static string EligibilityFormatter_TooYoung {
            get {
                return ResourceManager.GetString("EligibilityFormatter_TooYoung", resourceCulture);
            }
        }

        public static string EligibilityFormatter_WrongGender {
            get {
                return ResourceManager.GetString("EligibilityFormatter_WrongGender", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_Epee_ref {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_Epee_ref", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_Foil_ref {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_Foil_ref", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_Referee1 {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_Referee1", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_Referee2 {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_Referee2", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_Saber_ref {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_Saber_ref", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_TeamMatchName {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_TeamMatchName", resourceCulture);
            }
        }

        public static string ElimBoutOptionsForm_ViewMatchScores {
            get {
                return ResourceManager.GetString("ElimBoutOptionsForm_ViewMatchScores", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_Bout {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_Bout", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_BoutID {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_BoutID", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_PrintMultiBout {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_PrintMultiBout", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_PrintNoBouts {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_PrintNoBouts", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_PrintOneBout {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_PrintOneBout", resourceCulture);
            }
        }

        public static string ElimBoutPrintingForm_ToBeDetermined {
            get {
                return ResourceManager.GetString("ElimBoutPrintingForm_ToBeDetermined", resourceCulture);
            }
        }

        public static string ElimBoutPrintingOptionsForm_Show__0__boxes_for__1__points {
            get {
                return ResourceManager.GetString("ElimBoutPrintingOptionsForm_Show__0__boxes_for__1__points", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetPrintDoc_BoutScoresheets {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetPrintDoc_BoutScoresheets", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRenderer_COACH {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRenderer_COACH", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRenderer_MEDICAL {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRenderer_MEDICAL", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_and {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_and", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_Assist {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_Assist", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_Bottom {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_Bottom", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_BoutIDNum {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_BoutIDNum", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_LoserTo {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_LoserTo", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_MatchScores {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_MatchScores", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_of {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_of", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_Score {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_Score", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_Top {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_Top", resourceCulture);
            }
        }

        public static string ElimBoutScoreSheetRendererBase_WinnerTo {
            get {
                return ResourceManager.GetString("ElimBoutScoreSheetRendererBase_WinnerTo", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealLegend {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealLegend", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealNum {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealNum", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealRequestor {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealRequestor", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealScoreTime {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealScoreTime", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealTitleFinal {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealTitleFinal", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealTitleRef {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealTitleRef", resourceCulture);
            }
        }

        public static string ElimBoutScorshet_AppealTitleVideo {
            get {
                return ResourceManager.GetString("ElimBoutScorshet_AppealTitleVideo", resourceCulture);
            }
        }

        public static string ElimDelayForm_DelayNotPool {
            get {
                return ResourceManager.GetString("ElimDelayForm_DelayNotPool", resourceCulture);
            }
        }

        public static string EliminationControl__0___bout___1____2__vs__3_ {
            get {
                return ResourceManager.GetString("EliminationControl__0___bout___1____2__vs__3_", resourceCulture);
            }
        }

        public static string EliminationControl_ActiveBouts {
            get {
                return ResourceManager.GetString("EliminationControl_ActiveBouts", resourceCulture);
            }
        }

        public static string EliminationControl_ConfirmUpdateEventTime {
            get {
                return ResourceManager.GetString("EliminationControl_ConfirmUpdateEventTime", resourceCulture);
            }
        }

        public static string EliminationControl_MatchNotSetup {
            get {
                return ResourceManager.GetString("EliminationControl_MatchNotSetup", resourceCulture);
            }
        }

        public static string EliminationControl_NoBouts {
            get {
                return ResourceManager.GetString("EliminationControl_NoBouts", resourceCulture);
            }
        }

        public static string EliminationControl_NoCompsToSwap {
            get {
                return ResourceManager.GetString("EliminationControl_NoCompsToSwap", resourceCulture);
            }
        }

        public static string EliminationControl_NoOrder {
            get {
                return ResourceManager.GetString("EliminationControl_NoOrder", resourceCulture);
            }
        }

        public static string EliminationControl_ORISTableau64AndSmaller {
            get {
                return ResourceManager.GetString("EliminationControl_ORISTableau64AndSmaller", resourceCulture);
            }
        }

        public static string EliminationControl_Pause {
            get {
                return ResourceManager.GetString("EliminationControl_Pause", resourceCulture);
            }
        }

        public static string EliminationControl_Positions_of_Tied_Competitors {
            get {
                return ResourceManager.GetString("EliminationControl_Positions_of_Tied_Competitors", resourceCulture);
            }
        }

        public static string EliminationControl_ConfirmPostNow {
            get {
                return ResourceManager.GetString("EliminationControl_ConfirmPostNow", resourceCulture);
            }
        }
        
        public static string EliminationControl_PostNow {
            get {
                return ResourceManager.GetString("EliminationControl_PostNow", resourceCulture);
            }
        }

        public static string EliminationControl_PostTableau {
            get {
                return ResourceManager.GetString("EliminationControl_PostTableau", resourceCulture);
            }
        }

        public static string EliminationControl_PrintBouts {
            get {
                return ResourceManager.GetString("EliminationControl_PrintBouts", resourceCulture);
            }
        }

        public static string EliminationControl_Randomizations_Made_in_Pairs {
            get {
                return ResourceManager.GetString("EliminationControl_Randomizations_Made_in_Pairs", resourceCulture);
            }
        }

        public static string EliminationControl_RandomScores {
            get {
                return ResourceManager.GetString("EliminationControl_RandomScores", resourceCulture);
            }
        }

        public static string EliminationControl_RandomScoresTitle {
            get {
                return ResourceManager.GetString("EliminationControl_RandomScoresTitle", resourceCulture);
            }
        }

        public static string EliminationControl_RemvoeFenceOff {
            get {
                return ResourceManager.GetString("EliminationControl_RemvoeFenceOff", resourceCulture);
            }
        }

        public static string EliminationControl_RemvoeFenceOffTitle {
            get {
                return ResourceManager.GetString("EliminationControl_RemvoeFenceOffTitle", resourceCulture);
            }
        }

        public static string EliminationControl_Resume {
            get {
                return ResourceManager.GetString("EliminationControl_Resume", resourceCulture);
            }
        }

        public static string EliminationControl_SwapCompetitors {
            get {
                return ResourceManager.GetString("EliminationControl_SwapCompetitors", resourceCulture);
            }
        }

        public static string EliminationControl_TeamMatchName {
            get {
                return ResourceManager.GetString("EliminationControl_TeamMatchName", resourceCulture);
            }
        }
    }
}
