/*
 * Wraps a PDF file in a DT_PDF ODF message. The message holds the document number in the header,
 * the report title and version in ExtendedInfos, and the file's bytes base64-encoded in PDFData.
 * The result status is fixed to OFFICIAL. Create returns false when the file could not be read or
 * encoded, but still closes the competition and message.
 */
using System;
using System.IO;
using log4net;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model {
    public class DT_PDF : ODFMessage {
        public DT_PDF(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        public bool Create(string filename, string docNum, string docTitle, string rsc) {
            m_docTitle = docTitle;

            BeginMessage(ODFDocumentType.DT_PDF, rsc, DateTime.Today, docNum);

            BeginCompetition();

            m_writer.WriteStartElement("ExtendedInfos");

            m_writer.WriteStartElement("ExtendedInfo");
            m_writer.WriteAttributeString("Type", "EI");
            m_writer.WriteAttributeString("Code", "REPORT_TITLE");
            m_writer.WriteAttributeString("Value", m_docTitle);
            m_writer.WriteEndElement();

            m_writer.WriteStartElement("ExtendedInfo");
            m_writer.WriteAttributeString("Type", "EI");
            m_writer.WriteAttributeString("Code", "VERSION");
            // One Branding value derives the version from the base m_version with ".0" appended,
            // and every other branding writes "1.7".
            if (Tournament.ODFSettings.Branding == "Microplus")
                m_writer.WriteAttributeString("Value", m_version.ToString() + ".0");
            else
                m_writer.WriteAttributeString("Value", "1.7");
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();

            // The result is held rather than returned at once, so EndCompetition and EndMessage
            // still run after a failure.
            bool bRetVal = WritePdfData(filename);

            EndCompetition();

            EndMessage();

            return bRetVal;
        }

        protected override string GetResultStatus() {
            return "OFFICIAL";
        }

        private static readonly ILog s_log = LogManager.GetLogger(typeof(DT_PDF));

        /// <summary>
        /// Reads the whole file into memory and writes it as one base64 text node.
        /// </summary>
        private bool WritePdfData(string filename) {
            try {
                string encodedPdf = Convert.ToBase64String(File.ReadAllBytes(filename));
                m_writer.WriteStartElement("PDFData");
                m_writer.WriteString(encodedPdf);
                m_writer.WriteEndElement();
            } catch (Exception e) {
                s_log.Error("Unable to write/encode DT_PDF: " + e.Message, e);
                return false;
            }

            // Deletion happens only after a successful write, and its errors are ignored, so a
            // leftover file never turns the result false.
            try {
                File.Delete(filename);
            } catch { }

            return true;
        }

        private string m_docTitle;
    }
}
