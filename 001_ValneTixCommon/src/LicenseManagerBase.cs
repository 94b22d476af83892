using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;
using ValneTix.Common;

namespace ValneTix.Common
{
    /// <summary>
    /// Shared license state and signature checking. A failed check always resets the fields through
    /// InvalidateLicense, so a bad license never keeps stale data.
    /// </summary>
    public abstract class LicenseManagerBase
    {
        /// <summary>
        /// The implementers will have this value.
        /// </summary>
        public abstract bool GamesVersion { get; }

        /// <summary>
        /// Writes the license to the license file.
        /// </summary>
        /// <param name="signature">The hashed license data.</param>
        protected abstract void WriteLicense(byte[] signature);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appVersion">The application's version string.</param>
        /// <param name="licType">The license type (Client/Server).</param>
        protected LicenseManagerBase(string appVersion, string licType)
        {
            // This runs first so that an instance never carries null strings, even before any
            // license is checked.
            InvalidateLicense();
            m_appVersion = appVersion;
            m_licType = licType;
            m_bLicenseFound = false;
        }

        /// <summary>
        /// The name of the license purchaser.
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// The Purchase Order Number where this license was issued.
        /// </summary>
        public string ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// The license expiration date.
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return m_expDate; }
        }

        /// <summary>
        /// Returns true if the license has expired.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // MaxValue means the license never expires, and MinValue marks an invalidated
                // license.
                if (m_expDate == DateTime.MaxValue)
                    return false;
                if (m_expDate == DateTime.MinValue)
                    return true;
                return (m_expDate.Date < DateTime.Today);
            }
        }

        /// <summary>
        /// The number of days left on this license, if any.
        /// </summary>
        /// <remarks>
        /// Value will be negative if it has expired.
        /// </remarks>
        public int DaysRemaining
        {
            get
            {
                if (m_expDate == DateTime.MaxValue)
                    return Int32.MaxValue;
                if (m_expDate == DateTime.MinValue)
                    return -1;
                if (m_expDate.Date < DateTime.Today)
                    return -1;
                // Whole days counted by date only. A license expiring today gives 0 and is not yet
                // expired.
                return (m_expDate.Date - DateTime.Today).Days;
            }
        }

        public bool LicenseFound
        {
            get { return m_bLicenseFound; }
            protected set { m_bLicenseFound = value; }
        }

        /// <summary>
        /// Simple wrapper that ensures that the license has not only been validated, but also that it hasn't expired.
        /// </summary>
        public bool IsValidAndUnexpired
        {
            get { return this.IsValid && !this.IsExpired; }
        }

        /// <summary>
        /// Returns the validity state of the license.
        /// </summary>
        public bool IsValid
        {
            get { return m_bValid; }
        }

        /// <summary>
        /// Returns the application version to which this license applies.
        /// </summary>
        public string AppVersion
        { get { return m_appVersion; } }

        /// <summary>
        /// Returns the license type (Client/Server) for this license.
        /// </summary>
        protected string LicenseType
        { get { return m_licType; } }

        /// <summary>
        /// Returns the license generator salt string.
        /// </summary>
        protected string Salt
        { get { return m_salt; } }

        /// <summary>
        /// Attempts to set the license to the specified value.
        /// </summary>
        /// <param name="licKey">The raw license key.  This should include both data and signature.</param>
        /// <returns>True if the new license is valid.</returns>
        public bool ChangeLicense(string licKey)
        {
            // Save off the old license values, in case the new one fails.
            bool wasValid = this.m_bValid;
            string oldID = this.m_id;
            string oldName = this.m_name;
            DateTime oldExpDate = this.m_expDate;
            string oldSalt = this.m_salt;

            // ValidateRawLicense resets the fields on failure, so the old values saved above are
            // put back below.
            bool newValid = ValidateRawLicense(licKey);

            if (newValid == false)
            {
                // Restore the old license values.
                m_bValid = wasValid;
                m_id = oldID;
                m_name = oldName;
                m_expDate = oldExpDate;
                m_salt = oldSalt;
            }
            return newValid;
        }

        /// <summary>
        /// Parses a key of the form "base64 signature|base64 UTF-16 data", optionally wrapped in [
        /// and ]. The key is saved to the file only when it is both valid and unexpired.
        /// </summary>
        public bool ValidateRawLicense(string licKey)
        {
            // A null or empty key clears any current license before returning false.
            if (String.IsNullOrEmpty(licKey))
            {
                InvalidateLicense();
                return false;
            }

            byte[] licSignedData = null;

            try
            {
                // Some payment processors return a full XML file with the license embedded in it.
                // We'll try to discard everything outside the [] delimiters.
                int licStartIdx = 0;
                // Only the first "[" and the first "]" are used. With no brackets the whole key is
                // parsed.
                if (licKey.IndexOf("[", StringComparison.Ordinal) != -1)
                    licStartIdx = licKey.IndexOf("[", StringComparison.Ordinal) + "[".Length;
                int licEndIdx = licKey.Length;
                if (licKey.IndexOf("]", StringComparison.Ordinal) != -1)
                    licEndIdx = licKey.IndexOf("]", StringComparison.Ordinal);

                string[] parts = licKey.Substring(licStartIdx, licEndIdx - licStartIdx).Split('|');

                // More or fewer than one '|' makes the key malformed. The exception is caught
                // below and the license is invalidated.
                if (parts.Length != 2)
                    throw new Exception("Missing key component");

                // The second part decodes to the clear data lines (Name, ID, Expires, Salt).
                // Version and type are not part of it; they are added when the hash is built.
                string licVersion = Encoding.Unicode.GetString(Convert.FromBase64String(parts[1]));
                licSignedData = Convert.FromBase64String(parts[0]);

                ValidateLicense(licVersion, licSignedData);
            }
            catch (Exception ex)
            {
                InvalidateLicense();
                s_log.ErrorFormat("Error while validating raw license: {0}", ex.Message);
            }

            // If the license key is valid, write the new license file
            if (IsValidAndUnexpired)
                WriteLicense(licSignedData);

            return IsValidAndUnexpired;
        }

        /// <summary>
        /// licDataNoVerOrType must hold at least four '\n'-separated lines, in the order Name, ID,
        /// yyyy-MM-dd expiry, Salt.
        /// </summary>
        protected void ValidateLicense(string licDataNoVerOrType, byte[] hashSignature)
        {
            try
            {
                RSACryptoServiceProvider pubKey = LicenseGen.PublicKey.Get();

                // The client license might be for the games version, so we'll generate a new hash using 'g'.
                byte[] licCheckHash = CreateClearDataHash(licDataNoVerOrType, m_appVersion);
                byte[] licCheckHashGames = null;
                // When the version already ends in "g", only that one hash is tried.
                if (m_appVersion.EndsWith("g") == false)
                    licCheckHashGames = CreateClearDataHash(licDataNoVerOrType, m_appVersion + "g");

                // Validate the license
                m_bValid = pubKey.VerifyHash(licCheckHash, CryptoConfig.MapNameToOID("SHA1"), hashSignature);
                // The games hash is tried only after the plain hash fails, so a license that
                // matches both is treated as a normal one.
                if (!m_bValid && licCheckHashGames != null)
                {
                    m_bValid = pubKey.VerifyHash(licCheckHashGames, CryptoConfig.MapNameToOID("SHA1"), hashSignature);
                    if (m_bValid)
                    {
                        // Tag the application version so that we know this is a games license.
                        m_appVersion += "g";
                    }
                }
            }
            catch (Exception ex)
            {
                InvalidateLicense();
                s_log.ErrorFormat("Error while validating license: {0}", ex.Message);
            }

            // Extract the license data (Name/ID/ExpDate)
            if (m_bValid)
            {
                // The fields are read only after the signature has verified. A malformed date here
                // throws out of this method without being caught.
                string[] lines = licDataNoVerOrType.Split('\n');
                m_name = lines[0];
                m_id = lines[1];
                m_salt = lines[3];
                string[] expDateParts = lines[2].Split('-');

                int year = Int32.Parse(expDateParts[0]);
                int month = Int32.Parse(expDateParts[1]);
                int day = Int32.Parse(expDateParts[2]);
                m_expDate = new DateTime(year, month, day);

                m_bLicenseFound = true;
            }
            else
            {
                InvalidateLicense();
            }
        }

        /// <summary>
        /// Resets to the "no license" state. MinValue makes IsExpired true and DaysRemaining -1.
        /// </summary>
        protected void InvalidateLicense()
        {
            m_bValid = false;
            m_id = "";
            m_name = "";
            m_expDate = DateTime.MinValue;
            m_salt = "";
        }

        /// <summary>
        /// The signed text is "version\ntype\ndata", encoded as UTF-16 and hashed with SHA-1. Any
        /// change to this layout breaks every issued key.
        /// </summary>
        private byte[] CreateClearDataHash(string licDataNoVerOrType, string appVersion)
        {
            // Assemble the clear data
            string clearDataStr = appVersion + "\n" + m_licType + "\n" + licDataNoVerOrType;

            // Create a byte array of the clear data
            byte[] clearDataBytes = Encoding.Unicode.GetBytes(clearDataStr);

            // Hash the bytes of the clear data
            SHA1Managed sha1Hash = new SHA1Managed();
            return sha1Hash.ComputeHash(clearDataBytes);
        }

        private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        private bool m_bValid;
        private string m_licType;
        private string m_appVersion;
        private string m_id;
        private string m_name;
        private DateTime m_expDate;
        private string m_salt;
        private bool m_bLicenseFound;
    }
}
