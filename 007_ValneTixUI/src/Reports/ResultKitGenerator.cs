using System.IO;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Writes the results kit of a finished event into a folder of its own: the final results as
    /// a CSV table (with the chosen clubs, divisions and birthdates) and as an HTML page.
    /// </summary>
    internal class ResultKitGenerator
    {
        private readonly FencingEvent m_event;
        private readonly bool m_bClubs;
        private readonly bool m_bDivs;
        private readonly bool m_bBirthdates;

        public ResultKitGenerator(FencingEvent ev, bool bIncludeClubs, bool bIncludeDivs, bool bIncludeBirthdates)
        {
            m_event = ev;
            m_bClubs = bIncludeClubs;
            m_bDivs = bIncludeDivs;
            m_bBirthdates = bIncludeBirthdates;
        }

        public void Generate(string folder)
        {
            string name = MakeFileName(Strings.ResultKitGenerator_Results_Kit + " " + EventNameBuilder.BuildEventCode(m_event, true));
            string dir = Path.Combine(folder, name);
            Directory.CreateDirectory(dir);

            string baseName = MakeFileName(EventNameBuilder.Build(m_event));
            new FinalResultsReport(m_event, m_bClubs, m_bDivs, m_bBirthdates).SaveAsCSV(Path.Combine(dir, baseName + ".csv"));
            new HtmlFinalResultsWriter(m_event).Write(Path.Combine(dir, baseName + ".html"));
        }

        private static string MakeFileName(string s)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                s = s.Replace(c, '_');
            return s.Trim();
        }
    }
}
