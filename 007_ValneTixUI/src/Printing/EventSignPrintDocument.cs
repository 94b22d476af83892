/*
 * Prints event signs in landscape, one page per event. OnBeginPrint takes a date-ordered snapshot
 * of the tournament's events. OnPrintPage consumes them through the m_next cursor and stops after
 * the last one.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Event signs for the venue: one landscape page per event of the tournament with the event
    /// name in large letters, its start date and time, and the tournament.
    /// </summary>
    internal class EventSignPrintDocument : PrintDocument
    {
        private readonly Tournament m_tournament;
        private List<FencingEvent> m_events;
        private bool m_bPreview;
        private int m_next;

        public EventSignPrintDocument(Tournament t)
        {
            m_tournament = t;
            DocumentName = Strings.EventSignPrintDocument_Event_Signs;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // The list is rebuilt at each print start, so events added after construction are
            // included and a second run starts from the first event again.
            m_events = m_tournament.Events.OrderBy(ev => ev.DateAndTime).ToList();
            m_next = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            e.PageSettings.Landscape = true;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // With no events, the first page is left blank.
            if (m_next >= m_events.Count)
                return;

            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            FencingEvent ev = m_events[m_next++];

            // The event name takes a band from 15% to 60% of the page height, the date takes 62%
            // to 77%, and the tournament name takes the bottom 12%.
            PrintUtil.DrawStringInRect(gfx, false, EventNameBuilder.Build(ev), new RectangleF(page.Left, page.Top + page.Height * 0.15f, page.Width, page.Height * 0.45f),
                96, true, false, FTStringAlign.CenterXY);
            PrintUtil.DrawStringInRect(gfx, false, EventDateBuilder.BuildLongDate(ev, true), new RectangleF(page.Left, page.Top + page.Height * 0.62f, page.Width, page.Height * 0.15f),
                36, false, false, FTStringAlign.CenterXY);
            PrintUtil.DrawStringInRect(gfx, false, m_tournament.Name, new RectangleF(page.Left, page.Bottom - page.Height * 0.12f, page.Width, page.Height * 0.12f),
                20, false, true, FTStringAlign.CenterXY);

            // Because m_next was already advanced, this is false once the last event has been
            // drawn.
            e.HasMorePages = m_next < m_events.Count;
        }
    }
}
