/*
 * Builds per-country entry data checklists in landscape. The constructor gathers each person
 * entered in any event, with those events in date order, and groups the people by country.
 * OnPrintPage prints one page per call. It resumes from the country and row cursors that the
 * previous page left behind, and moves to the next country only after the current one's signature
 * line is drawn. OnBeginPrint resets the cursors, so the same document can be previewed and then
 * printed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Entry data checklists: for each country, the people entered in any event of the tournament
    /// with their personal data and the events they are entered in, a blank column for corrections
    /// and a line for the delegation's signature. A country's list goes on as many pages as it needs.
    /// </summary>
    internal class EntryChecklistPrintDocument : PrintDocument
    {
        private static readonly Font s_font = FTFonts.GetSansSerifFont(9);
        private static readonly Font s_boldFont = FTFonts.GetSansSerifFont(9, true);
        /// <summary>
        /// One width per cell, in the order of the header titles. DrawRow indexes this array by
        /// cell position, so a row may pass at most seven cells.
        /// </summary>
        private static readonly float[] kColWidths = { 130, 120, 80, 80, 110, 290, 160 };

        private readonly Tournament m_tournament;
        private readonly List<KeyValuePair<Country, List<Person>>> m_countries;
        /// <summary>
        /// Maps each person to the events they are entered in. The events stay in date order
        /// because the constructor visits events sorted by DateAndTime.
        /// </summary>
        private readonly Dictionary<Person, List<FencingEvent>> m_entries = new Dictionary<Person, List<FencingEvent>>();
        private bool m_bPreview;
        /// <summary>
        /// The country and row cursors carry the position from one page to the next; a country's
        /// list can stop mid-way and continue on the next page.
        /// </summary>
        private int m_countryIndex;
        private int m_rowIndex;

        public EntryChecklistPrintDocument(Tournament t)
        {
            m_tournament = t;
            DocumentName = Strings.C38A_ENTRY_DATA_CHECKLIST;

            // Only the absent and checked-in competitors of each event are visited, and every
            // fencer of a competitor is counted.
            foreach (FencingEvent ev in t.Events.OrderBy(e => e.DateAndTime))
            {
                foreach (Competitor comp in ev.AbsentAndCheckedInCompetitors)
                {
                    foreach (EventFencer ef in comp.EventFencers)
                    {
                        if (!m_entries.ContainsKey(ef.Fencer))
                            m_entries[ef.Fencer] = new List<FencingEvent>();
                        // A fencer who appears in more than one competitor of the same event still
                        // lists that event once.
                        if (!m_entries[ef.Fencer].Contains(ev))
                            m_entries[ef.Fencer].Add(ev);
                    }
                }
            }

            // Countries by abbreviation, people without a country last; people by name in each.
            m_countries = m_entries.Keys.GroupBy(p => p.Country)
                .OrderBy(g => g.Key == null).ThenBy(g => g.Key == null ? "" : g.Key.Abbreviation)
                .Select(g => new KeyValuePair<Country, List<Person>>(g.Key, g.OrderBy(p => p.LastName).ThenBy(p => p.FirstName).ToList()))
                .ToList();
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_countryIndex = 0;
            // Without this reset, a print after a preview would find the cursors at the end,
            // return at once and produce a single blank page.
            m_rowIndex = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            e.PageSettings.Landscape = true;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // With no entries at all, the first page stays blank and HasMorePages keeps its
            // default of false.
            if (m_countryIndex >= m_countries.Count)
                return;

            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            Country country = m_countries[m_countryIndex].Key;
            List<Person> people = m_countries[m_countryIndex].Value;

            ReportHeader header = Report.GetTournamentReportHeader(Strings.C38A_ENTRY_DATA_CHECKLIST, null, m_tournament);
            header.Title2 = country == null ? Strings.General_Unattached : country.Abbreviation + " - " + country.Name;
            float top = PrintUtil.PrintDocumentHeader(gfx, header, page.Left, page.Top, page.Right, false);

            // Each row is two text lines high plus padding, so a long events list can wrap inside
            // its cell. Two rows' height is reserved at the page bottom for the signature.
            float rowHeight = s_font.GetHeight(gfx) * 2 + 4;
            float signatureHeight = rowHeight * 2;
            top += DrawRow(gfx, page.Left, top, rowHeight, s_boldFont, Brushes.LightGray,
                Strings.C38A_FamilyName, Strings.C38A_GivenName, Strings.General_Birthdate, Strings.C38A_Handedness,
                Strings.C38A_FIELicenceNumber, Strings.General_Events, Strings.C38A_Corrections);

            // A row is drawn only if it ends above the reserved signature band. For example, with
            // a rowHeight of 40 and page.Bottom of 800, the band starts at 720, so the last row
            // may start at 680.
            for (; m_rowIndex < people.Count && top + rowHeight <= page.Bottom - signatureHeight; m_rowIndex++)
            {
                Person per = people[m_rowIndex];
                // A person without a membership for the tournament's authority gets an empty
                // licence cell.
                Membership mem = per.GetMembership(m_tournament.Authority);
                top += DrawRow(gfx, page.Left, top, rowHeight, s_font, null,
                    per.LastName, per.FirstName, per.BirthDate.HasValue ? per.BirthDate.Value.ToShortDateString() : "",
                    per.IsLeftHanded ? Strings.General_Left : Strings.General_Right, mem == null ? "" : mem.MemberNum,
                    string.Join(", ", m_entries[per].Select(ev => EventNameBuilder.Build(ev))), "");
            }

            // The country's last page ends with the signature line; the next country starts a new page.
            if (m_rowIndex >= people.Count)
            {
                // The signature text sits in the middle of the reserved band at the page bottom.
                gfx.DrawString(Strings.C38A_NameSignature + "  __________________________________", s_font, Brushes.Black,
                    page.Left, page.Bottom - signatureHeight / 2);
                m_countryIndex++;
                m_rowIndex = 0;
            }
            e.HasMorePages = m_countryIndex < m_countries.Count;
        }

        /// <summary>
        /// Draws one row of boxed cells across the columns, filled when a brush is given, and
        /// returns its height.
        /// </summary>
        private static float DrawRow(Graphics gfx, float left, float top, float height, Font font, Brush fill, params string[] cells)
        {
            // Cells are laid left to right, each starting where the previous one's width ended.
            for (int i = 0; i < cells.Length; i++)
            {
                RectangleF rect = new RectangleF(left, top, kColWidths[i], height);
                if (fill != null)
                    gfx.FillRectangle(fill, rect);
                PrintUtil.DrawStringInBox(gfx, cells[i], font, rect, FTStringAlign.CenterY, Pens.Black);
                left += kColWidths[i];
            }
            return height;
        }
    }
}
