using System.Drawing.Printing;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Page settings kept for the grid reports printed again and again in a tournament, so that a
    /// choice made in the print dialog (paper, orientation, margins) holds for the next print.
    /// </summary>
    internal static class DefaultPrintSettings
    {
        public static readonly PageSettings Seeding = new PageSettings();
        public static readonly PageSettings PoolStripAssignments = new PageSettings();
    }
}
