/*
 * Holds the header shared by the reports and builds it in one of three ways picked by the
 * constructor: a bare title, an event header or a tournament header. The two static builders add
 * label/value lines in a fixed order. They finish with the location and the FIE document number,
 * and ReportHeader adds that number only when it is given and the authority is FIE or a
 * confederation.
 */
using System;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// Base of the reports: holds the header that is printed above the report and saved with it.
    /// </summary>
    internal abstract class Report
    {
        protected ReportHeader m_header;

        protected Report(string title)
        {
            // A title-only header carries no label/value lines.
            m_header = new ReportHeader(title, null, null);
        }

        protected Report(string title, string fieDocNum, FencingEvent ev)
        {
            m_header = GetEventReportHeader(title, fieDocNum, ev);
        }

        protected Report(string title, string fieDocNum, Tournament t)
        {
            m_header = GetTournamentReportHeader(title, fieDocNum, t);
        }

        public ReportHeader Header
        {
            get { return m_header; }
        }

        public string Title
        {
            get { return m_header.Title; }
        }

        /// <summary>
        /// Header of a report about one event: tournament, event, date and location.
        /// </summary>
        public static ReportHeader GetEventReportHeader(string title, string fieDocNum, FencingEvent ev)
        {
            ReportHeader hdr = new ReportHeader(title, null, null);
            hdr.AddLine(Strings.ReportHeader_Tournament, ev.ParentTournament.Name);
            hdr.AddLine(Strings.ReportHeader_Event, EventNameBuilder.Build(ev));
            hdr.AddLine(Strings.ReportHeader_Date, EventDateBuilder.BuildLongDate(ev, false));
            AddLocation(hdr, ev.ParentTournament);
            // The document number line, when added, always comes last.
            hdr.AddFIEDocumentNumber(fieDocNum, ev.Authority);
            return hdr;
        }

        /// <summary>
        /// Header of a report about a whole tournament: tournament, dates and location.
        /// </summary>
        public static ReportHeader GetTournamentReportHeader(string title, string fieDocNum, Tournament t)
        {
            ReportHeader hdr = new ReportHeader(title, null, null);
            hdr.AddLine(Strings.ReportHeader_Tournament, t.Name);
            // Comparing only the Date parts ignores times of day: a one-day tournament shows one
            // long date, a longer one a range of short dates.
            string dates = t.StartDate.Date == t.EndDate.Date
                ? t.StartDate.ToLongDateString()
                : t.StartDate.ToShortDateString() + " - " + t.EndDate.ToShortDateString();
            hdr.AddLine(Strings.ReportHeader_Date, dates);
            AddLocation(hdr, t);
            hdr.AddFIEDocumentNumber(fieDocNum, t.Authority);
            return hdr;
        }

        private static void AddLocation(ReportHeader hdr, Tournament t)
        {
            // Null or empty parts are dropped, e.g. an empty venue, city "Lyon" and no state give
            // "Lyon"; if all three are empty, no location line is added.
            string loc = String.Join(", ", new[] { t.Venue, t.City, t.State }.Where(s => !String.IsNullOrEmpty(s)));
            if (loc.Length > 0)
                hdr.AddLine(Strings.ReportHeader_Location, loc);
        }
    }
}
