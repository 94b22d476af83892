using System.Collections.Generic;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The header printed (and saved) above a report: a title, an optional second title and
    /// document code, and label/value lines such as the tournament, event and date.
    /// </summary>
    internal class ReportHeader
    {
        private readonly List<KeyValuePair<string, string>> m_lines = new List<KeyValuePair<string, string>>();

        public ReportHeader(string title, string title2, string docCode)
        {
            Title = title;
            Title2 = title2;
            DocCode = docCode;
        }

        public string Title { get; set; }
        public string Title2 { get; set; }

        /// <summary>
        /// Code of the document (such as an event code), printed at the top right.
        /// </summary>
        public string DocCode { get; set; }

        public int NumLines
        {
            get { return m_lines.Count; }
        }

        public void AddLine(string label, string value)
        {
            m_lines.Add(new KeyValuePair<string, string>(label, value));
        }

        public string GetLabel(int i)
        {
            return m_lines[i].Key;
        }

        public string GetValue(int i)
        {
            return m_lines[i].Value;
        }

        /// <summary>
        /// Adds the FIE document number line, for events run under FIE or confederation rules.
        /// </summary>
        public void AddFIEDocumentNumber(string docNum, Authority auth)
        {
            if (!string.IsNullOrEmpty(docNum) && auth != null && auth.IsFIEOrConfederation)
                AddLine(Strings.ReportHeader_FIEDocNum, docNum);
        }
    }
}
