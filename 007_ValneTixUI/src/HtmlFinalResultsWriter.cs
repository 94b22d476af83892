/*
 * Builds a complete HTML page in memory for an event's final ranking and writes it to a file in
 * one call. The page holds a head with a title and an inline table style, the tournament and event
 * names as headings and the event's long date. Below that comes one table row per visible result,
 * with place, long name, clubs and country. Every inserted text passes through Enc, which
 * HTML-encodes it and turns null into an empty string. The constructor only stores the event, so
 * Write reflects the event's state when it runs.
 */
using System.IO;
using System.Net;
using System.Text;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Utils;

namespace ValneTix.UI
{
    /// <summary>
    /// Writes the final ranking of a finished event as a stand-alone HTML page.
    /// </summary>
    internal class HtmlFinalResultsWriter
    {
        private readonly FencingEvent m_event;

        public HtmlFinalResultsWriter(FencingEvent ev)
        {
            m_event = ev;
        }

        public void Write(string fileName)
        {
            Tournament t = m_event.ParentTournament;
            string eventName = EventNameBuilder.Build(m_event);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html><head><meta charset=\"utf-8\"/>");
            sb.AppendFormat("<title>{0} - {1}</title>", Enc(t.Name), Enc(eventName)).AppendLine();
            sb.AppendLine("<style>table{border-collapse:collapse}td,th{border:1px solid #888;padding:2px 8px;text-align:left}</style>");
            sb.AppendLine("</head><body>");
            sb.AppendFormat("<h1>{0}</h1>", Enc(t.Name)).AppendLine();
            sb.AppendFormat("<h2>{0}</h2>", Enc(eventName)).AppendLine();
            sb.AppendFormat("<p>{0}</p>", Enc(m_event.DateAndTime.ToLongDateString())).AppendLine();
            sb.AppendLine("<table>");
            sb.AppendFormat("<tr><th>{0}</th><th>{1}</th><th>{2}</th><th>{3}</th></tr>", Enc(Strings.FinalResultsReport_Place),
                Enc(Strings.General_Name), Enc(Strings.General_Clubs), Enc(Strings.General_Country)).AppendLine();

            // Mixed asks for the whole ranking; when the results are null the table keeps only its
            // header row.
            var results = m_event.GetFinalResults(GenderMix.Mixed);
            if (results != null)
            {
                foreach (FinalResult res in results)
                {
                    // Results flagged Hide get no row.
                    if (res.Hide)
                        continue;
                    sb.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>", Enc(res.FinalPlace.ToString()),
                        Enc(NameBuilder.BuildName(res.Competitor, true)), Enc(FinalResultClubs(res)),
                        Enc(AINConverter.Instance.GetCountryAbbr(res))).AppendLine();
                }
            }
            sb.AppendLine("</table></body></html>");

            // Encoding.UTF8 writes a byte order mark ahead of the text, which agrees with the meta
            // charset above; an existing file of that name is overwritten.
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Club abbreviations of a result, the second one after a slash, e.g. "ABC / XYZ".
        /// </summary>
        internal static string FinalResultClubs(FinalResult res)
        {
            // With Club1 "ABC" and Club2 null or with an empty abbreviation the result is "ABC";
            // with Club2 "XYZ" it is "ABC / XYZ"; with both null it is "".
            string clubs = res.Club1 == null ? "" : res.Club1.Abbreviation;
            if (res.Club2 != null && !string.IsNullOrEmpty(res.Club2.Abbreviation))
                clubs += " / " + res.Club2.Abbreviation;
            return clubs;
        }

        /// <summary>
        /// Null becomes "" before encoding, so a missing name gives an empty cell; characters such
        /// as &lt; and &amp; become entities.
        /// </summary>
        private static string Enc(string s)
        {
            return WebUtility.HtmlEncode(s ?? "");
        }
    }
}
