using ValneTix.Common;

namespace ValneTix.Common
{
    /// <summary>
    /// Server-side license holder. It checks keys but never persists them and never reports a games
    /// version.
    /// </summary>
    public class ServerLicenseManager : LicenseManagerBase
    {
        public ServerLicenseManager(string appVersion)
            : base(appVersion, "Server")
        {
        }

        /// <summary>
        /// Writes the license to the license file.
        /// </summary>
        /// <param name="signature">The hashed license data.</param>
        protected override void WriteLicense(byte[] signature)
        {
            // Not used in the server
        }

        public override bool GamesVersion
        {
            // The server always reports the non-games version, even when ValidateLicense has
            // tagged AppVersion with "g".
            get { return false; }
        }
    }
}
