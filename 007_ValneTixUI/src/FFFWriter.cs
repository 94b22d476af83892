using System.IO;
using System.Text;
using ValneTix.Model.Core;
using ValneTix.UI.Utils;

namespace ValneTix.UI
{
    /// <summary>
    /// Writes the final ranking of a finished event as a semicolon-separated results file: a
    /// line naming the tournament, event and date, then one line per competitor with place,
    /// last name, first name, club and country (a team's name stands in the last-name field).
    /// </summary>
    internal class FFFWriter
    {
        private readonly FencingEvent m_event;

        public FFFWriter(FencingEvent ev)
        {
            m_event = ev;
        }

        public void Write(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(";", Field(m_event.ParentTournament.Name), Field(EventNameBuilder.Build(m_event)),
                m_event.DateAndTime.ToString("dd/MM/yyyy")));

            var results = m_event.GetFinalResults(GenderMix.Mixed);
            if (results != null)
            {
                foreach (FinalResult res in results)
                {
                    if (res.Hide)
                        continue;
                    Individual ind = res.Competitor as Individual;
                    string last = ind != null ? ind.Fencer.LastName : NameBuilder.BuildName(res.Competitor, true);
                    string first = ind != null ? ind.Fencer.FirstName : "";
                    sb.AppendLine(string.Join(";", res.FinalPlace.ToString(), Field(last), Field(first),
                        Field(HtmlFinalResultsWriter.FinalResultClubs(res)), Field(AINConverter.Instance.GetCountryAbbr(res))));
                }
            }

            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }

        private static string Field(string s)
        {
            return (s ?? "").Replace(';', ',').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
