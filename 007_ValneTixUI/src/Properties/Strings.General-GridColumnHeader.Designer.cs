namespace ValneTix.UI.Properties {
    public partial class Strings {
        
        /// <summary>
        /// Each property below does a fresh ResourceManager lookup on every read and caches nothing
        /// itself, so a change of culture shows up on the next read. When resourceCulture is null,
        /// GetString uses the calling thread's CurrentUICulture, and a culture without the key
        /// falls back through its parent cultures to the neutral resources.
        /// </summary>
        public static string General_Country {
            get {
                // GetString returns null, not an empty string, when no culture in the fallback
                // chain holds the key. Callers that concatenate or format the result get no text
                // for it rather than an exception.
                return ResourceManager.GetString("General_Country", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is separate from General_Country, so each language can translate the two labels
        /// independently.
        /// </summary>
        public static string General_CountryRegion {
            get {
                return ResourceManager.GetString("General_CountryRegion", resourceCulture);
            }
        }
        
        public static string General_Date {
            get {
                return ResourceManager.GetString("General_Date", resourceCulture);
            }
        }
        
        public static string General_Defeat {
            get {
                return ResourceManager.GetString("General_Defeat", resourceCulture);
            }
        }
        
        public static string General_DidNotFinish {
            get {
                return ResourceManager.GetString("General_DidNotFinish", resourceCulture);
            }
        }
        
        public static string General_DidNotStart {
            get {
                return ResourceManager.GetString("General_DidNotStart", resourceCulture);
            }
        }
        
        public static string General_Division {
            get {
                return ResourceManager.GetString("General_Division", resourceCulture);
            }
        }
        
        public static string General_Earned {
            get {
                return ResourceManager.GetString("General_Earned", resourceCulture);
            }
        }
        
        public static string General_Epee {
            get {
                return ResourceManager.GetString("General_Epee", resourceCulture);
            }
        }
        
        /// <summary>
        /// The abbreviated weapon names are separate keys from the full names, so each language
        /// chooses its own short form. Nothing here limits their length.
        /// </summary>
        public static string General_EpeeAbbr {
            get {
                return ResourceManager.GetString("General_EpeeAbbr", resourceCulture);
            }
        }
        
        public static string General_Error {
            get {
                return ResourceManager.GetString("General_Error", resourceCulture);
            }
        }
        
        public static string General_Event {
            get {
                return ResourceManager.GetString("General_Event", resourceCulture);
            }
        }
        
        public static string General_Events {
            get {
                return ResourceManager.GetString("General_Events", resourceCulture);
            }
        }
        
        public static string General_Excluded {
            get {
                return ResourceManager.GetString("General_Excluded", resourceCulture);
            }
        }
        
        public static string General_Exclusion {
            get {
                return ResourceManager.GetString("General_Exclusion", resourceCulture);
            }
        }
        
        public static string General_Female {
            get {
                return ResourceManager.GetString("General_Female", resourceCulture);
            }
        }
        
        public static string General_Fencer {
            get {
                return ResourceManager.GetString("General_Fencer", resourceCulture);
            }
        }
        
        public static string General_FencerExcluded {
            get {
                return ResourceManager.GetString("General_FencerExcluded", resourceCulture);
            }
        }
        
        public static string General_FencerScratched {
            get {
                return ResourceManager.GetString("General_FencerScratched", resourceCulture);
            }
        }
        
        public static string General_ValneTix {
            get {
                return ResourceManager.GetString("General_ValneTix", resourceCulture);
            }
        }
        
        public static string General_Final {
            get {
                return ResourceManager.GetString("General_Final", resourceCulture);
            }
        }
        
        public static string General_FinalResults {
            get {
                return ResourceManager.GetString("General_FinalResults", resourceCulture);
            }
        }
        
        public static string General_Foil {
            get {
                return ResourceManager.GetString("General_Foil", resourceCulture);
            }
        }
        
        public static string General_FoilAbbr {
            get {
                return ResourceManager.GetString("General_FoilAbbr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key string is matched exactly against the resource entry, so renaming the property
        /// does not rename the entry and the two can drift apart.
        /// </summary>
        public static string General_G3Red {
            get {
                return ResourceManager.GetString("General_G3Red", resourceCulture);
            }
        }
        
        public static string General_Gender {
            get {
                return ResourceManager.GetString("General_Gender", resourceCulture);
            }
        }
        
        public static string General_GenderMixMens {
            get {
                return ResourceManager.GetString("General_GenderMixMens", resourceCulture);
            }
        }
        
        /// <summary>
        /// The single-letter forms are plain resource strings. This getter does not check their
        /// length, so a longer translation passes through unchanged.
        /// </summary>
        public static string General_GenderMixMens_SingleLetterAbbr {
            get {
                return ResourceManager.GetString("General_GenderMixMens_SingleLetterAbbr", resourceCulture);
            }
        }
        
        public static string General_GenderMixMixed {
            get {
                return ResourceManager.GetString("General_GenderMixMixed", resourceCulture);
            }
        }
        
        public static string General_GenderMixMixed_SingleLetterAbbr {
            get {
                return ResourceManager.GetString("General_GenderMixMixed_SingleLetterAbbr", resourceCulture);
            }
        }
        
        public static string General_GenderMixWomens {
            get {
                return ResourceManager.GetString("General_GenderMixWomens", resourceCulture);
            }
        }
        
        public static string General_GenderMixWomens_SingleLetterAbbr {
            get {
                return ResourceManager.GetString("General_GenderMixWomens_SingleLetterAbbr", resourceCulture);
            }
        }
        
        public static string General_Gold {
            get {
                return ResourceManager.GetString("General_Gold", resourceCulture);
            }
        }
        
        public static string General_Green {
            get {
                return ResourceManager.GetString("General_Green", resourceCulture);
            }
        }
        
        public static string General_Individual {
            get {
                return ResourceManager.GetString("General_Individual", resourceCulture);
            }
        }
        
        public static string General_Left {
            get {
                return ResourceManager.GetString("General_Left", resourceCulture);
            }
        }
        
        public static string General_Level {
            get {
                return ResourceManager.GetString("General_Level", resourceCulture);
            }
        }
        
        public static string General_Loading {
            get {
                return ResourceManager.GetString("General_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        /// The mask and title for loading are separate keys from the save variants further down, so
        /// the two dialogs can be worded differently per language.
        /// </summary>
        public static string General_LoadTournFileMask {
            get {
                return ResourceManager.GetString("General_LoadTournFileMask", resourceCulture);
            }
        }
        
        public static string General_LoadTournFileTitle {
            get {
                return ResourceManager.GetString("General_LoadTournFileTitle", resourceCulture);
            }
        }
        
        public static string General_Male {
            get {
                return ResourceManager.GetString("General_Male", resourceCulture);
            }
        }
        
        public static string General_Match {
            get {
                return ResourceManager.GetString("General_Match", resourceCulture);
            }
        }
        
        public static string General_Medal {
            get {
                return ResourceManager.GetString("General_Medal", resourceCulture);
            }
        }
        
        public static string General_Men {
            get {
                return ResourceManager.GetString("General_Men", resourceCulture);
            }
        }
        
        public static string General_MensEpee {
            get {
                return ResourceManager.GetString("General_MensEpee", resourceCulture);
            }
        }
        
        public static string General_MensFoil {
            get {
                return ResourceManager.GetString("General_MensFoil", resourceCulture);
            }
        }
        
        public static string General_MensSaber {
            get {
                return ResourceManager.GetString("General_MensSaber", resourceCulture);
            }
        }
        
        public static string General_Mixed {
            get {
                return ResourceManager.GetString("General_Mixed", resourceCulture);
            }
        }
        
        public static string General_MixedEpee {
            get {
                return ResourceManager.GetString("General_MixedEpee", resourceCulture);
            }
        }
        
        public static string General_MixedFoil {
            get {
                return ResourceManager.GetString("General_MixedFoil", resourceCulture);
            }
        }
        
        public static string General_MixedSaber {
            get {
                return ResourceManager.GetString("General_MixedSaber", resourceCulture);
            }
        }
        
        public static string General_Name {
            get {
                return ResourceManager.GetString("General_Name", resourceCulture);
            }
        }
        
        public static string General_NewReferee {
            get {
                return ResourceManager.GetString("General_NewReferee", resourceCulture);
            }
        }
        
        public static string General_No {
            get {
                return ResourceManager.GetString("General_No", resourceCulture);
            }
        }
        
        public static string General_None {
            get {
                return ResourceManager.GetString("General_None", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a distinct entry from General_None, so the bracketed form is taken from the
        /// resources as translated rather than built by wrapping the plain word.
        /// </summary>
        public static string General_NoneParens {
            get {
                return ResourceManager.GetString("General_NoneParens", resourceCulture);
            }
        }
        
        public static string General_OK {
            get {
                return ResourceManager.GetString("General_OK", resourceCulture);
            }
        }
        
        public static string General_Or {
            get {
                return ResourceManager.GetString("General_Or", resourceCulture);
            }
        }
        
        public static string General_Out {
            get {
                return ResourceManager.GetString("General_Out", resourceCulture);
            }
        }
        
        public static string General_OverMaxScore {
            get {
                return ResourceManager.GetString("General_OverMaxScore", resourceCulture);
            }
        }
        
        public static string General_Page {
            get {
                return ResourceManager.GetString("General_Page", resourceCulture);
            }
        }
        
        public static string General_Place {
            get {
                return ResourceManager.GetString("General_Place", resourceCulture);
            }
        }
        
        public static string General_Podium {
            get {
                return ResourceManager.GetString("General_Podium", resourceCulture);
            }
        }
        
        public static string General_Pool {
            get {
                return ResourceManager.GetString("General_Pool", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the stored text is returned here. Any number shown with it is combined by the
        /// caller.
        /// </summary>
        public static string General_PoolNum {
            get {
                return ResourceManager.GetString("General_PoolNum", resourceCulture);
            }
        }
        
        public static string General_Primary {
            get {
                return ResourceManager.GetString("General_Primary", resourceCulture);
            }
        }
        
        public static string General_Rank {
            get {
                return ResourceManager.GetString("General_Rank", resourceCulture);
            }
        }
        
        public static string General_Red {
            get {
                return ResourceManager.GetString("General_Red", resourceCulture);
            }
        }
        
        public static string General_Referee {
            get {
                return ResourceManager.GetString("General_Referee", resourceCulture);
            }
        }
        
        public static string General_Referees {
            get {
                return ResourceManager.GetString("General_Referees", resourceCulture);
            }
        }
        
        public static string General_Region {
            get {
                return ResourceManager.GetString("General_Region", resourceCulture);
            }
        }
        
        public static string General_Reserve {
            get {
                return ResourceManager.GetString("General_Reserve", resourceCulture);
            }
        }
        
        public static string General_Right {
            get {
                return ResourceManager.GetString("General_Right", resourceCulture);
            }
        }
        
        public static string General_Round {
            get {
                return ResourceManager.GetString("General_Round", resourceCulture);
            }
        }
        
        public static string General_Saber {
            get {
                return ResourceManager.GetString("General_Saber", resourceCulture);
            }
        }
        
        public static string General_SaberAbbr {
            get {
                return ResourceManager.GetString("General_SaberAbbr", resourceCulture);
            }
        }
        
        /// <summary>
        /// The save mask comes from its own key, independent of General_LoadTournFileMask, so
        /// changing one entry does not change the other.
        /// </summary>
        public static string General_SaveTournFileMask {
            get {
                return ResourceManager.GetString("General_SaveTournFileMask", resourceCulture);
            }
        }
        
        public static string General_SaveTournFileTitle {
            get {
                return ResourceManager.GetString("General_SaveTournFileTitle", resourceCulture);
            }
        }
        
        public static string General_Score {
            get {
                return ResourceManager.GetString("General_Score", resourceCulture);
            }
        }
        
        public static string General_Scratched {
            get {
                return ResourceManager.GetString("General_Scratched", resourceCulture);
            }
        }
        
        public static string General_Seed {
            get {
                return ResourceManager.GetString("General_Seed", resourceCulture);
            }
        }
        
        public static string General_Semifinals {
            get {
                return ResourceManager.GetString("General_Semifinals", resourceCulture);
            }
        }
        
        public static string General_Silver {
            get {
                return ResourceManager.GetString("General_Silver", resourceCulture);
            }
        }
        
        public static string General_Size {
            get {
                return ResourceManager.GetString("General_Size", resourceCulture);
            }
        }
        
        public static string General_Status {
            get {
                return ResourceManager.GetString("General_Status", resourceCulture);
            }
        }
        
        public static string General_Strip {
            get {
                return ResourceManager.GetString("General_Strip", resourceCulture);
            }
        }
        
        public static string General_StripColors {
            get {
                return ResourceManager.GetString("General_StripColors", resourceCulture);
            }
        }
        
        public static string General_Table {
            get {
                return ResourceManager.GetString("General_Table", resourceCulture);
            }
        }
        
        public static string General_Team {
            get {
                return ResourceManager.GetString("General_Team", resourceCulture);
            }
        }
        
        public static string General_TeamEvent_SingleLetterAbbr {
            get {
                return ResourceManager.GetString("General_TeamEvent_SingleLetterAbbr", resourceCulture);
            }
        }
        
        public static string General_TeamExcluded {
            get {
                return ResourceManager.GetString("General_TeamExcluded", resourceCulture);
            }
        }
        
        public static string General_TeamScratched {
            get {
                return ResourceManager.GetString("General_TeamScratched", resourceCulture);
            }
        }
        
        public static string General_Time {
            get {
                return ResourceManager.GetString("General_Time", resourceCulture);
            }
        }
        
        public static string General_ToBeDetermined {
            get {
                return ResourceManager.GetString("General_ToBeDetermined", resourceCulture);
            }
        }
        
        public static string General_Total {
            get {
                return ResourceManager.GetString("General_Total", resourceCulture);
            }
        }
        
        public static string General_Touches {
            get {
                return ResourceManager.GetString("General_Touches", resourceCulture);
            }
        }
        
        public static string General_TouchesReceived {
            get {
                return ResourceManager.GetString("General_TouchesReceived", resourceCulture);
            }
        }
        
        public static string General_TouchesScored {
            get {
                return ResourceManager.GetString("General_TouchesScored", resourceCulture);
            }
        }
        
        /// <summary>
        /// This string is looked up like every other entry. The getter does not decide whether it
        /// is shown.
        /// </summary>
        public static string General_TrialVersion {
            get {
                return ResourceManager.GetString("General_TrialVersion", resourceCulture);
            }
        }
        
        public static string General_Unattached {
            get {
                return ResourceManager.GetString("General_Unattached", resourceCulture);
            }
        }
        
        public static string General_Unknown {
            get {
                return ResourceManager.GetString("General_Unknown", resourceCulture);
            }
        }
        
        public static string General_Unranked {
            get {
                return ResourceManager.GetString("General_Unranked", resourceCulture);
            }
        }
        
        public static string General_Unrated {
            get {
                return ResourceManager.GetString("General_Unrated", resourceCulture);
            }
        }
        
        public static string General_Version {
            get {
                return ResourceManager.GetString("General_Version", resourceCulture);
            }
        }
        
        public static string General_Victory {
            get {
                return ResourceManager.GetString("General_Victory", resourceCulture);
            }
        }
        
        public static string General_Video {
            get {
                return ResourceManager.GetString("General_Video", resourceCulture);
            }
        }
        
        public static string General_Warning {
            get {
                return ResourceManager.GetString("General_Warning", resourceCulture);
            }
        }
        
        public static string General_Weapon {
            get {
                return ResourceManager.GetString("General_Weapon", resourceCulture);
            }
        }
        
        public static string General_Wheelchair {
            get {
                return ResourceManager.GetString("General_Wheelchair", resourceCulture);
            }
        }
        
        public static string General_Wheelchair_Abbr {
            get {
                return ResourceManager.GetString("General_Wheelchair_Abbr", resourceCulture);
            }
        }
        
        public static string General_Withdrawn {
            get {
                return ResourceManager.GetString("General_Withdrawn", resourceCulture);
            }
        }
        
        public static string General_Women {
            get {
                return ResourceManager.GetString("General_Women", resourceCulture);
            }
        }
        
        public static string General_WomensEpee {
            get {
                return ResourceManager.GetString("General_WomensEpee", resourceCulture);
            }
        }
        
        public static string General_WomensFoil {
            get {
                return ResourceManager.GetString("General_WomensFoil", resourceCulture);
            }
        }
        
        public static string General_WomensSaber {
            get {
                return ResourceManager.GetString("General_WomensSaber", resourceCulture);
            }
        }
        
        public static string General_Yellow {
            get {
                return ResourceManager.GetString("General_Yellow", resourceCulture);
            }
        }
        
        public static string General_Yes {
            get {
                return ResourceManager.GetString("General_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property name and the key string share this exact spelling. The resource file must
        /// hold an entry spelled the same way, or the getter returns null. The
        /// GridColumnDesc_MemberNum entry is a separate key.
        /// </summary>
        public static string Genral_MemberNum {
            get {
                return ResourceManager.GetString("Genral_MemberNum", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GridColumnDesc_ entries from here on are kept apart from the GridColumnHeader_
        /// entries with the same suffix, so a column's description and its header text are
        /// translated independently.
        /// </summary>
        public static string GridColumnDesc_AdditionalRefCountries {
            get {
                return ResourceManager.GetString("GridColumnDesc_AdditionalRefCountries", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_AlreadyFenced {
            get {
                return ResourceManager.GetString("GridColumnDesc_AlreadyFenced", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Authority {
            get {
                return ResourceManager.GetString("GridColumnDesc_Authority", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Born {
            get {
                return ResourceManager.GetString("GridColumnDesc_Born", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_BoutNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_BoutNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Category {
            get {
                return ResourceManager.GetString("GridColumnDesc_Category", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ChangeTime {
            get {
                return ResourceManager.GetString("GridColumnDesc_ChangeTime", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ChangeType {
            get {
                return ResourceManager.GetString("GridColumnDesc_ChangeType", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_CheckedIn {
            get {
                return ResourceManager.GetString("GridColumnDesc_CheckedIn", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_CheckIn {
            get {
                return ResourceManager.GetString("GridColumnDesc_CheckIn", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnDesc_ClubAbbr", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ClubLocation {
            get {
                return ResourceManager.GetString("GridColumnDesc_ClubLocation", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ClubName {
            get {
                return ResourceManager.GetString("GridColumnDesc_ClubName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Clubs {
            get {
                return ResourceManager.GetString("GridColumnDesc_Clubs", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Competitor1 {
            get {
                return ResourceManager.GetString("GridColumnDesc_Competitor1", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Competitor2 {
            get {
                return ResourceManager.GetString("GridColumnDesc_Competitor2", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_CompName {
            get {
                return ResourceManager.GetString("GridColumnDesc_CompName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Country {
            get {
                return ResourceManager.GetString("GridColumnDesc_Country", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_CountryRegion {
            get {
                return ResourceManager.GetString("GridColumnDesc_CountryRegion", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Description {
            get {
                return ResourceManager.GetString("GridColumnDesc_Description", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Division {
            get {
                return ResourceManager.GetString("GridColumnDesc_Division", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Earned {
            get {
                return ResourceManager.GetString("GridColumnDesc_Earned", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_EpeeRefRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_EpeeRefRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_EpeeWeaponRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_EpeeWeaponRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_EventName {
            get {
                return ResourceManager.GetString("GridColumnDesc_EventName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_EventPaid {
            get {
                return ResourceManager.GetString("GridColumnDesc_EventPaid", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ExclusionStatus {
            get {
                return ResourceManager.GetString("GridColumnDesc_ExclusionStatus", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ExpirationDate {
            get {
                return ResourceManager.GetString("GridColumnDesc_ExpirationDate", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_FirstName {
            get {
                return ResourceManager.GetString("GridColumnDesc_FirstName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_FoilRefRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_FoilRefRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_FoilWeaponRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_FoilWeaponRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Gender {
            get {
                return ResourceManager.GetString("GridColumnDesc_Gender", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Hand {
            get {
                return ResourceManager.GetString("GridColumnDesc_Hand", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_LastName {
            get {
                return ResourceManager.GetString("GridColumnDesc_LastName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_LicenseNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_LicenseNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MaskNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_MaskNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MemberNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_MemberNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MemCurrent {
            get {
                return ResourceManager.GetString("GridColumnDesc_MemCurrent", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MemLicenseNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_MemLicenseNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MemType {
            get {
                return ResourceManager.GetString("GridColumnDesc_MemType", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_MiddleName {
            get {
                return ResourceManager.GetString("GridColumnDesc_MiddleName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Name {
            get {
                return ResourceManager.GetString("GridColumnDesc_Name", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_NickName {
            get {
                return ResourceManager.GetString("GridColumnDesc_NickName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Notes {
            get {
                return ResourceManager.GetString("GridColumnDesc_Notes", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Part {
            get {
                return ResourceManager.GetString("GridColumnDesc_Part", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_PoolNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_PoolNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_PreQualified {
            get {
                return ResourceManager.GetString("GridColumnDesc_PreQualified", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_PriClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnDesc_PriClubAbbr", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_PrimaryClub {
            get {
                return ResourceManager.GetString("GridColumnDesc_PrimaryClub", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_PrimaryRank {
            get {
                return ResourceManager.GetString("GridColumnDesc_PrimaryRank", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Protected {
            get {
                return ResourceManager.GetString("GridColumnDesc_Protected", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_QualifiedFor {
            get {
                return ResourceManager.GetString("GridColumnDesc_QualifiedFor", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Rating {
            get {
                return ResourceManager.GetString("GridColumnDesc_Rating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefClub {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefClub", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefCountry {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefCountry", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefDivision {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefDivision", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Referee {
            get {
                return ResourceManager.GetString("GridColumnDesc_Referee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Referee1, Referee2 and Referee3 are three independent keys, and the numbers in their
        /// names are part of the key strings.
        /// </summary>
        public static string GridColumnDesc_Referee1 {
            get {
                return ResourceManager.GetString("GridColumnDesc_Referee1", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Referee2 {
            get {
                return ResourceManager.GetString("GridColumnDesc_Referee2", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Referee3 {
            get {
                return ResourceManager.GetString("GridColumnDesc_Referee3", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefereeEligibility {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefereeEligibility", resourceCulture);
            }
        }
        
        /// <summary>
        /// This combined key has its own entry and is not assembled from GridColumnDesc_Referee and
        /// GridColumnDesc_Video.
        /// </summary>
        public static string GridColumnDesc_RefereeOrVideo {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefereeOrVideo", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefName {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RefStats {
            get {
                return ResourceManager.GetString("GridColumnDesc_RefStats", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Region {
            get {
                return ResourceManager.GetString("GridColumnDesc_Region", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_RegPaid {
            get {
                return ResourceManager.GetString("GridColumnDesc_RegPaid", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Role {
            get {
                return ResourceManager.GetString("GridColumnDesc_Role", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_SaberRefRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_SaberRefRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_SaberWeaponRating {
            get {
                return ResourceManager.GetString("GridColumnDesc_SaberWeaponRating", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_SecClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnDesc_SecClubAbbr", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_SecondaryClub {
            get {
                return ResourceManager.GetString("GridColumnDesc_SecondaryClub", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_SecondaryRank {
            get {
                return ResourceManager.GetString("GridColumnDesc_SecondaryRank", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Seed {
            get {
                return ResourceManager.GetString("GridColumnDesc_Seed", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_StripNum {
            get {
                return ResourceManager.GetString("GridColumnDesc_StripNum", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_StripTime {
            get {
                return ResourceManager.GetString("GridColumnDesc_StripTime", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Suffix {
            get {
                return ResourceManager.GetString("GridColumnDesc_Suffix", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Table {
            get {
                return ResourceManager.GetString("GridColumnDesc_Table", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamCaptain {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamCaptain", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamClub {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamClub", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamClubAbbr", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamMembers {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamMembers", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamName {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamName", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamPoints {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamPoints", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TeamRank {
            get {
                return ResourceManager.GetString("GridColumnDesc_TeamRank", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_TimeMarkTime {
            get {
                return ResourceManager.GetString("GridColumnDesc_TimeMarkTime", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_ValidThru {
            get {
                return ResourceManager.GetString("GridColumnDesc_ValidThru", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Verified {
            get {
                return ResourceManager.GetString("GridColumnDesc_Verified", resourceCulture);
            }
        }
        
        public static string GridColumnDesc_Video {
            get {
                return ResourceManager.GetString("GridColumnDesc_Video", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key keeps the WPF_ segment exactly as written. Lookups match the full string, so the
        /// resource entry must carry it too.
        /// </summary>
        public static string GridColumnDesc_WPF_Classification {
            get {
                return ResourceManager.GetString("GridColumnDesc_WPF_Classification", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key uses the GridColumnDescription_ prefix, not GridColumnDesc_, and the resource
        /// entry must match that longer prefix.
        /// </summary>
        public static string GridColumnDescription_WeaponFenced {
            get {
                return ResourceManager.GetString("GridColumnDescription_WeaponFenced", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GridColumnHeader_ entries start here. They hold header text separate from the
        /// GridColumnDesc_ descriptions above, and a header key with no matching description key,
        /// or the reverse, is allowed.
        /// </summary>
        public static string GridColumnHeader_AdditionalRefCountries {
            get {
                return ResourceManager.GetString("GridColumnHeader_AdditionalRefCountries", resourceCulture);
            }
        }
        
        /// <summary>
        /// This header has no GridColumnDesc_AgeCategory counterpart in this part of the class. It
        /// is looked up on its own key.
        /// </summary>
        public static string GridColumnHeader_AgeCategory {
            get {
                return ResourceManager.GetString("GridColumnHeader_AgeCategory", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_AlreadyFenced {
            get {
                return ResourceManager.GetString("GridColumnHeader_AlreadyFenced", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_Authority {
            get {
                return ResourceManager.GetString("GridColumnHeader_Authority", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_Born {
            get {
                return ResourceManager.GetString("GridColumnHeader_Born", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_BoutNum {
            get {
                return ResourceManager.GetString("GridColumnHeader_BoutNum", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_Category {
            get {
                return ResourceManager.GetString("GridColumnHeader_Category", resourceCulture);
            }
        }
        
        /// <summary>
        /// This part of the class has GridColumnDesc_ChangeTime but no GridColumnHeader_ChangeTime.
        /// Each property reads only its own key.
        /// </summary>
        public static string GridColumnHeader_ChangeType {
            get {
                return ResourceManager.GetString("GridColumnHeader_ChangeType", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_CheckedIn {
            get {
                return ResourceManager.GetString("GridColumnHeader_CheckedIn", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_CheckIn {
            get {
                return ResourceManager.GetString("GridColumnHeader_CheckIn", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_Club {
            get {
                return ResourceManager.GetString("GridColumnHeader_Club", resourceCulture);
            }
        }
        
        /// <summary>
        /// Club1 and Club2 are independent keys from the plain Club header.
        /// </summary>
        public static string GridColumnHeader_Club1 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Club1", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_Club2 {
            get {
                return ResourceManager.GetString("GridColumnHeader_Club2", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_ClubAbbr {
            get {
                return ResourceManager.GetString("GridColumnHeader_ClubAbbr", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_ClubLocation {
            get {
                return ResourceManager.GetString("GridColumnHeader_ClubLocation", resourceCulture);
            }
        }
        
        public static string GridColumnHeader_ClubName {
            get {
                return ResourceManager.GetString("GridColumnHeader_ClubName", resourceCulture);
            }
        }
    }
}
