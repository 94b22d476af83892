/*
 * Uploads live-result files to an FTP server within a session. BeginSession opens and holds the
 * connection and moves to the remote folder, SendFile uploads each file under its bare file name,
 * and EndSession disconnects. Connection settings live in static fields shared by all instances,
 * while the password is decoded once per instance at construction. SendFile must only follow a
 * successful BeginSession.
 */
using System;
using System.Text;
using ValneTix.Common;
using log4net;
using System.IO;

namespace ValneTix.Model.LiveResults
{
    public class FtpTransport : ILiveResultTransport
    {
        #region Registry-backed properties

        [FTPreference("LiveUpdateFtp", "HostName")]
        private static string s_hostName = string.Empty;
        [FTPreference("LiveUpdateFtp", "Port")]
        private static uint s_port = 21;
        [FTPreference("LiveUpdateFtp", "UserName")]
        private static string s_username = string.Empty;
        [FTPreference("LiveUpdateFtp", "RemotePath")]
        private static string s_remotePath = string.Empty;
        [FTPreference("LiveUpdateFtp", "ActiveFtp")]
        private static bool s_bActive = false;
        [FTPreference("LiveUpdateFtp", "RememberPass")]
        private static bool s_bRememberPass = false;
        [FTPreference("LiveUpdateFtp", "FtpPassword")]    // encode
        private static string s_ftpPassword = string.Empty;
        #endregion

        private FtpEngine m_ftp;

        public FtpTransport()
        {
            // Captures the stored password at construction. Later SetPassword calls do not reach
            // this instance, though the Password property can replace the value before
            // BeginSession.
            m_password = GetPassword();
        }

        public void BeginSession()
        {
            m_ftp = new FtpEngine();
            try
            {
                m_ftp.Connect(s_hostName, (int)s_port, s_username, m_password);
                // An empty remote path keeps the server's login directory.
                if (s_remotePath.Length > 0)
                {
                    m_ftp.ChangeDirectory(s_remotePath);
                }
            }
            catch
            {
                // A partly opened connection is disconnected before the exception is rethrown, so
                // a failed BeginSession does not leave a connection open.
                m_ftp.Disconnect();
                throw;
            }
        }

        public void SendFile(string srcFile)
        {
            string name = Path.GetFileName(srcFile);
            try
            {
                m_log.DebugFormat("Uploading file {0} to {1}...", srcFile, name);
                // Passive transfer is used unless the ActiveFtp preference is set.
                m_ftp.UploadFile(srcFile, name, !s_bActive);
            }
            catch (Exception e)
            {
                // The failure is logged at info level and rethrown, so the caller decides how to
                // proceed.
                m_log.InfoFormat("Upload of {0} failed: {1}", srcFile, e.Message);
                throw;
            }
        }

        public void EndSession()
        {
            if (m_ftp != null)
            {
                m_ftp.Disconnect();
                m_ftp = null;
            }
        }

        /// <summary>
        /// decodes the special obfuscated password from the registry
        /// </summary>
        /// <returns>Password string</returns>
        private static string GetPassword()
        {
            string encoded = s_ftpPassword;

            // An unset preference yields an empty password.
            if (string.IsNullOrEmpty(encoded))
            {
                return string.Empty;
            }

            // The stored value is the Base64 form of the password's bytes in the system default
            // encoding, the reverse of SetPassword.
            byte[] buff = Convert.FromBase64String(encoded);
            return Encoding.Default.GetString(buff);
        }

        /// <summary>
        /// encode a decoded password to be stored in the Registry.
        /// </summary>
        /// <param name="decoded"></param>
        public static void SetPassword(string decoded)
        {
            string encoded = string.Empty;

            if (!string.IsNullOrEmpty(decoded))
            {
                // Empty input stores an empty string, which GetPassword reads back as an empty
                // password.
                encoded = Convert.ToBase64String(Encoding.Default.GetBytes(decoded));
            }

            s_ftpPassword = encoded;
        }

        #region Properties

        public static string HostName { get => s_hostName; set => s_hostName = value; }
        public static uint Port { get => s_port; set => s_port = value; }
        public static string Username { get => s_username; set => s_username = value; }
        public string Password { get => m_password; set => m_password = value; }
        public static bool RememberPassword { get => s_bRememberPass; set => s_bRememberPass = value; }
        public static string RemotePath { get => s_remotePath; set => s_remotePath = value; }
        public static bool ActiveFtp { get => s_bActive; set => s_bActive = value; }

        #endregion

        private ILog m_log = log4net.LogManager.GetLogger("LiveResults");
        private string m_password = string.Empty;
    }
}
