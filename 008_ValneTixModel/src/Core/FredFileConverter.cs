/*
 * Turns a preregistration file in the askfred.net XML format into a temporary file produced by a
 * version-specific XSLT. It returns that file's path, or null when no authority is chosen. The
 * source is checked step by step for root name, Version, Context and the Tournament element. It is
 * then validated against a matching XSD, with errors collected in the shared s_xsdErrors list
 * through ValidationEventHandler, and only a file with no errors is transformed.
 */
using ValneTix.Common;
using log4net;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace ValneTix.Model.Core
{
    public static class FredFileConverter
    {
        public static string ConvertFrdToFtx4(string filename, Dictionary<string,string> auths, string defAbbr, IImportFREDTournResponder resp)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNamespaceManager nsMan = new XmlNamespaceManager(doc.NameTable);
            nsMan.AddNamespace("fred", "http://www.askfred.net");
            XmlElement root = doc.DocumentElement;
            if (root == null) throw new FTException(FTErrorCode.Fred_InvalidPreregFile);
            // Results files get their own error code, so callers can tell them apart from
            // malformed files.
            if (root.Name != "FencingData") throw new FTException(FTErrorCode.Fred_InvalidPreregFile);
            string fredVersion = root.GetAttribute("Version");
            if (string.IsNullOrEmpty(fredVersion)) throw new FTException(FTErrorCode.Fred_UnsupportedFile);
            string fredContext = root.GetAttribute("Context");
            if (string.IsNullOrEmpty(fredContext)) throw new FTException(FTErrorCode.Fred_InvalidPreregFile);
            fredContext = fredContext.ToLower();
            if (fredContext != "prereg" && fredContext != "results") throw new FTException(FTErrorCode.Fred_InvalidPreregFile);
            if (fredContext == "results") throw new FTException(FTErrorCode.Fred_IsResultsFile);
            string orgToken = null;
            XmlNode nTourn = root.SelectSingleNode("fred:Tournament", nsMan);
            if (nTourn == null) throw new FTException(FTErrorCode.Fred_InvalidPreregFile);
            if (nTourn.Attributes != null && nTourn.Attributes["Org"] != null) orgToken = nTourn.Attributes["Org"].Value;
            // The Org value is looked up upper-cased among the auths keys; if it is absent or
            // unknown, the responder picks one, and an empty answer aborts with null.
            bool bAsk4Org = string.IsNullOrEmpty(orgToken) || !auths.ContainsKey(orgToken.ToUpper());
            if (bAsk4Org)
            {
                orgToken = resp.OnSelectAuthority(auths, defAbbr);
                if (string.IsNullOrEmpty(orgToken)) return null;
            }

            // Major and minor select the transform and schema: "1.2" gives FredImport12.xslt and
            // FredImport12.xsd. System.Version needs at least two parts, so a bare "1" throws
            // here.
            System.Version currVersion = new System.Version(fredVersion);
            string xslName = string.Format("FredImport{0}{1}.xslt", currVersion.Major, currVersion.Minor);
            string xsdName = string.Format("FredImport{0}{1}.xsd", currVersion.Major, currVersion.Minor);
            if (!File.Exists(PathManager.LocateTransformFile(xslName))) throw new FTException(FTErrorCode.Fred_UnsupportedFile);
            if (!File.Exists(PathManager.LocateSchemaFile(xsdName))) throw new FTException(FTErrorCode.Fred_UnsupportedFile);
            ValidateFredFile(xsdName, filename);
            // ValidateFredFile reports nothing directly; it fills s_xsdErrors, and any entry
            // rejects the file.
            if (s_xsdErrors.Any()) throw new FTException(FTErrorCode.Fred_InvalidPreregFile);

            string sTemp = Path.GetTempFileName();
            s_log.InfoFormat("Converting {0} to {1} using {2}...", filename, sTemp, xslName);
            Dictionary<string, string> xsltParams = new Dictionary<string, string>();
            // The stylesheet receives the chosen authority as "auth" and the responder's default
            // division as "div".
            xsltParams.Add("auth", orgToken);
            xsltParams.Add("div", resp.GetDefaultDivision());
            XslTransformer.Transform(filename, sTemp, xslName, xsltParams);
            return sTemp;
        }

        private static void ValidateFredFile(string xsdFile, string fname)
        {
            s_log.InfoFormat("Validating {0}...", fname);
            XmlSchema xs;
            using (XmlReader xr = XmlReader.Create(PathManager.LocateSchemaFile(xsdFile)))
            {
                xs = XmlSchema.Read(xr, new ValidationEventHandler(ValidationEventHandler));
            }

            XmlSchemaSet xss = new XmlSchemaSet();
            xss.Add(xs);
            XmlReaderSettings rs = new XmlReaderSettings();
            rs.ValidationType = ValidationType.Schema;
            rs.Schemas = xss;
            rs.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings |
                                    XmlSchemaValidationFlags.ProcessIdentityConstraints;
            rs.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandler);

            // Cleared just before the document is read, so the list then collects only problems
            // found while reading this file.
            s_xsdErrors.Clear();

            // Reading every node to the end is what drives the validating reader to report schema
            // errors; the content itself is discarded.
            using (XmlReader r = XmlReader.Create(fname, rs))
            {
                while (r.Read()) ;
            }
        }

        static void ValidationEventHandler(object sender, ValidationEventArgs args)
        {
            // Warnings are requested through ReportValidationWarnings but dropped here, so only
            // errors can reject a file; each is stored as "Line n, pos m: message".
            if (args.Severity == XmlSeverityType.Warning) return;
            if (args.Exception != null) s_xsdErrors.Add(string.Format("Line {0}, pos {1}: {2}", args.Exception.LineNumber, args.Exception.LinePosition, args.Exception.Message));
        }

        private static readonly List<string> s_xsdErrors = new List<string>();

        static readonly ILog s_log = LogManager.GetLogger(typeof(FredFileConverter));
    }
}
