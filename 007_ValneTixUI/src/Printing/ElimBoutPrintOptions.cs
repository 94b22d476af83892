/*
 * Holds the elimination bout printing switches as static fields, each tagged FTPreference in the
 * "ElimBoutPrinting" group. The printing code reads them when a document or sheet is built.
 * ReversePages and FillPageWithBlankSlips drive ElimBoutScoreSheetPrintDoc. PrintClubs,
 * PrintDivisions and PrintCountries feed GetAffiliation in the score sheet renderer.
 */
using ValneTix.Common;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// What the elimination bout slips and score sheets show; edited in ElimBoutPrintingOptionsForm
    /// and kept with the other preferences.
    /// </summary>
    internal static class ElimBoutPrintOptions
    {
        [FTPreference("ElimBoutPrinting")]
        public static bool PrintClubs = true;

        [FTPreference("ElimBoutPrinting")]
        public static bool PrintDivisions = true;

        [FTPreference("ElimBoutPrinting")]
        public static bool PrintCountries = true;

        [FTPreference("ElimBoutPrinting")]
        public static bool PrintRatings = true;

        [FTPreference("ElimBoutPrinting")]
        public static bool PrintStartTimes = true;

        [FTPreference("ElimBoutPrinting")]
        public static bool DontPrintBarcodes = false;

        [FTPreference("ElimBoutPrinting")]
        public static bool FillPageWithBlankSlips = false;

        /// <summary>
        /// Read only in the constructor that takes bouts, so changing it affects documents built
        /// after the change.
        /// </summary>
        [FTPreference("ElimBoutPrinting")]
        public static bool ReversePages = false;

        [FTPreference("ElimBoutPrinting")]
        public static bool PrintExpandedScoreBoxes = false;
    }
}
