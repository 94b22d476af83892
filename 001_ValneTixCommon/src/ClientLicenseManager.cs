/*
 * Loads and checks the client license stored in FTLicense.xml, and rewrites that file, keeping one
 * shared instance in a static field. Instance returns the instance built by the most recent
 * Initialize or InitializeService call, or null before either runs. The constructor joins the
 * file's Name, ID, Expires and Salt values with newlines and passes them, with the decoded
 * Signature, to the base ValidateLicense. That method verifies the signature and parses those same
 * four lines, and WriteLicense produces the layout this constructor reads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;

namespace ValneTix.Common
{
    public class ClientLicenseManager : LicenseManagerBase
    {
        public static void Initialize(string licenseFilePath, string appVersion)
        {
            s_instance = new ClientLicenseManager(licenseFilePath, appVersion);
        }

        public static void InitializeService()
        {
            s_instance = new ClientLicenseManager();
        }

        public static ClientLicenseManager Instance
        {
            get { return s_instance; }
        }

        private ClientLicenseManager()
            : base("", "Client")
        {
            // This flag makes GamesVersion report true whatever AppVersion holds.
            m_bService = true;
        }

        private ClientLicenseManager(string licenseFilePath, string appVersion)
            : base(appVersion, "Client")
        {
            m_licenseFile = Path.Combine(licenseFilePath, "FTLicense.xml");
            if (File.Exists(m_licenseFile))
            {
                // Set as soon as the file exists, even if its contents later fail to load or
                // verify.
                LicenseFound = true;
                byte[] hashSignature = null;
                StringBuilder sb = new StringBuilder();
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_licenseFile);

                    string docVersion = GetValue(doc, "/FTLicense/Version");
                    // A file labelled for the games build also passes: with appVersion "3.1", both
                    // "3.1" and "3.1g" are accepted here. ValidateLicense then decides which of
                    // the two the signature covers.
                    if ((docVersion != appVersion) && (docVersion != appVersion + "g"))
                        throw new FTException(FTErrorCode.License_InvalidVersion);

                    if (GetValue(doc, "/FTLicense/Type") != "Client")
                        throw new FTException(FTErrorCode.License_InvalidVersion);

                    sb.Append(GetValue(doc, "/FTLicense/Name") + "\n");
                    sb.Append(GetValue(doc, "/FTLicense/ID") + "\n");
                    sb.Append(GetValue(doc, "/FTLicense/Expires") + "\n");
                    sb.Append(GetValue(doc, "/FTLicense/Salt") + "\n");

                    hashSignature = Convert.FromBase64String(GetValue(doc, "/FTLicense/Signature"));
                }
                catch (Exception ex)
                {
                    // Any load error clears the license fields. hashSignature is then still null,
                    // so the validation below is skipped.
                    InvalidateLicense();
                    m_log.ErrorFormat("Error while loading license: {0}", ex.Message);
                }

                if (hashSignature != null)
                    ValidateLicense(sb.ToString(), hashSignature);
            }
        }

        public override bool GamesVersion
        {
            get
            {
                // Always return true when we are a service, since we don't know the entry assembly.
                if (m_bService)
                    return true;

                // True once ValidateLicense has matched the signature against the version with "g"
                // appended, which it then adds to AppVersion, or when the instance was built with
                // such a version.
                return AppVersion.EndsWith("g");
            }
        }

        /// <summary>
        /// Writes the license to the license file.
        /// </summary>
        /// <param name="signature">The hashed license data.</param>
        protected override void WriteLicense(byte[] signature)
        {
            try
            {
                string encodedHash = Convert.ToBase64String(signature);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<FTLicense>");
                sb.AppendFormat("  <Signature>{0}</Signature>\n", encodedHash);
                sb.AppendFormat("  <Version>{0}</Version>\n", AppVersion);
                sb.AppendFormat("  <Type>{0}</Type>\n", LicenseType);
                sb.AppendFormat("  <Name>{0}</Name>\n", SecurityElement.Escape(Name));
                sb.AppendFormat("  <ID>{0}</ID>\n", SecurityElement.Escape(ID));
                // Written in the year-month-day form that the base class splits on '-' when it
                // parses the expiry line.
                sb.AppendFormat("  <Expires>{0}</Expires>\n", ExpirationDate.ToString("yyyy-MM-dd"));
                sb.AppendFormat("  <Salt>{0}</Salt>\n", Salt);
                sb.AppendLine("</FTLicense>");

                // Overwrites the file at the path set by the file-backed constructor. Failures are
                // logged and not rethrown.
                File.WriteAllText(m_licenseFile, sb.ToString());
            }
            catch (System.Exception ex)
            {
                m_log.ErrorFormat("Error while writing license: {0}", ex.Message);
            }
        }

        private static string GetValue(XmlDocument doc, string xpath)
        {
            var node = doc.SelectSingleNode(xpath);
            // A missing element reads as an empty string. A missing Version then fails the version
            // check whenever appVersion is not empty, and a missing Signature decodes to an empty
            // array.
            if (node == null)
                return "";
            else
                return node.InnerText;
        }

        private static ClientLicenseManager s_instance;
        private string m_licenseFile;
        private bool m_bService;
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
