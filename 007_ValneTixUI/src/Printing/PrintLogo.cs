using ValneTix.Common;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// The logos chosen in the preferences for the three logo places of printed headers. Each
    /// type is an index into None, program logo, FIE logo, custom logo 1, 2, 3; a custom logo is
    /// drawn from the image file of the same number.
    /// </summary>
    internal static class PrintLogo
    {
        [FTPreference("Printing")]
        public static int LogoType1 = 0;

        [FTPreference("Printing")]
        public static int LogoType2 = 0;

        [FTPreference("Printing")]
        public static int LogoType3 = 0;

        [FTPreference("Printing")]
        public static string LogoFilename1 = "";

        [FTPreference("Printing")]
        public static string LogoFilename2 = "";

        [FTPreference("Printing")]
        public static string LogoFilename3 = "";
    }
}
