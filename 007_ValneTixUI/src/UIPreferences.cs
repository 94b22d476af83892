using ValneTix.Common;

namespace ValneTix.UI
{
    /// <summary>
    /// The desktop program's own preferences; Preferences loads and saves every field marked
    /// FTPreference (ValneTix4.cfg in AppData).
    /// </summary>
    internal static class UIPreferences
    {
        [FTPreference("UI")]
        public static string Language = "en-US";

        [FTPreference("UI")]
        public static bool SkipLoginScreen = false;

        [FTPreference("UI")]
        public static bool LoadLastTournamentAtStart = false;

        [FTPreference("UI")]
        public static bool SaveAfterRound = false;

        /// <summary>
        /// 0 turns autosave off.
        /// </summary>
        [FTPreference("UI")]
        public static int AutosaveMinutes = 5;

        [FTPreference("UI")]
        public static bool BirthYearsOnly = false;

        [FTPreference("UI")]
        public static bool DontShowPrintDialog = false;

        [FTPreference("UI")]
        public static bool ShowHtmlLiveResultsTab = false;

        [FTPreference("UI")]
        public static bool EnableFencingRef = false;

        /// <summary>
        /// Empty means My Documents\My Tournaments.
        /// </summary>
        [FTPreference("UI")]
        public static string DefaultTournPath = "";

        [FTPreference("Defaults")]
        public static string DefaultAuthAbbr = "";

        [FTPreference("Defaults")]
        public static string DefaultCountryAbbr = "";

        /// <summary>
        /// "authority|division", e.g. "USFA|National".
        /// </summary>
        [FTPreference("Defaults")]
        public static string DefaultDivisionAbbr = "";

        [FTPreference("Defaults")]
        public static long DefaultClubID = 0;

        [FTPreference("Referees")]
        public static bool OverrideRefRatingsFIE = false;

        /// <summary>
        /// Empty when no confederation's ratings override.
        /// </summary>
        [FTPreference("Referees")]
        public static string OverrideRefRatingsConfed = "";

        /// <summary>
        /// The tournament reopened at start: a file in local mode, an ID in server mode.
        /// </summary>
        [FTPreference("UI")]
        public static string LastTournamentFile = "";

        [FTPreference("UI")]
        public static long LastTournamentID = 0;
    }
}
