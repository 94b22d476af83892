/*
 * Builds two tabular entry reports for printing: a per-event list of entered fencers grouped by
 * country, and a tournament-wide table counting individual entries by country, gender and weapon.
 * Each class fills its table in GenerateReportData through ClearRows and AddRow. PrintPageContent
 * then draws the title, a column header and the stored rows for one page. Both classes read
 * m_event or m_tournament from the base class, and both choose checked-in competitors once an
 * event has started, otherwise absent plus checked-in ones. Each class keeps its own static column
 * widths, which it passes to the base constructor and reuses when drawing headers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    #region C32 Printing Classes

    /// <summary>
    /// C32C report generator.
    /// Event Entries (Not Pools, DE, Results)
    /// </summary>
    internal class C32C_EventEntries : ORISTabularPrintDocument
    {
        /// <summary>
        /// Hands the base class the report title, its code, the event, the event's tournament, the
        /// optional revision time and the five column widths.
        /// </summary>
        public C32C_EventEntries(FencingEvent ev, DateTime? revised = null)
            : base(Strings.C32C_ENTRY_LIST_BY_EVENT, "C32C",
                    RSCBuilder.Build(ev), "1.0", ev.ParentTournament,
                    ev, revised, kColWidths, false)
        { }

        /// <summary>
        /// Class override to generate the report data
        /// </summary>
        protected override void GenerateReportData()
        {
            // Clears the earlier rows first so that regenerating the report does not append a
            // second copy of the table.
            ClearRows();

            //  Collect all the fencers
            List<EventFencer> fencers = new List<EventFencer>();
            // Before the event starts, absent competitors are listed too; after it starts, only
            // checked-in ones appear.
            foreach (Competitor c in (m_event.IsStarted ? m_event.CheckedInCompetitors : m_event.AbsentAndCheckedInCompetitors))
            {
                // A competitor can hold several EventFencers (for example, the members of a team),
                // and each becomes its own row.
                foreach (EventFencer ef in c.EventFencers)
                {
                    fencers.Add(ef);
                }
            }

            //  Sort the fencers
            fencers = fencers.OrderBy(f => (f.CountryInEvent?.Abbreviation ?? ""))
                             .ThenBy(f => f.Fencer.LastName)
                             .ThenBy(f => f.Fencer.FirstName)
                             .ToList();

            //  Now build the table
            Country lastCountry = null;
            // The list was sorted by country abbreviation, with null countries treated as an empty
            // string, then by last name and first name, so each country's fencers are adjacent and
            // a nation header can be shown once per group.
            NameBuilder nb = new NameBuilder();

            foreach (var ef in fencers)
            {
                ORISTableRowData trd = new ORISTableRowData();

                string nation = "";
                // Starts a new nation group on the first row or whenever the country differs from
                // the previous row. Only that first row of the group carries the nation text and a
                // leading gap; the rows that follow leave the cell empty.
                if (lastCountry == null || ef.CountryInEvent != lastCountry)
                {
                    //  Note that we have a change in nation - leave a gap
                    trd.LeadingGap = true;
                    // A fencer with no country in this event is labelled as unattached rather than
                    // with an abbreviation and name, e.g. "FRA - France".
                    if (ef.CountryInEvent == null)
                        nation = Strings.General_Unattached;
                    else
                        nation = ef.CountryInEvent.Abbreviation + " - " + ef.CountryInEvent.Name;
                }


                // The licence column shows the member number from the fencer's membership with the
                // tournament's authority, or stays blank when there is none.
                var ms = ef.Fencer.GetMembership(m_tournament.Authority);
                // The cell order must match the five headers and the five widths in kColWidths.
                // The birth date prints as, for example, "05 MAR 1998", uppercased, or blank when
                // unknown.
                trd.ColumnData = new string[]
                    {
                        nation,
                        nb.BuildShort(ef),
                        ef.Fencer.BirthDate?.ToString("dd MMM yyyy")?.ToUpper() ?? "",
                        ef.Fencer.IsLeftHanded ? Strings.General_Left : Strings.General_Right,
                        ms?.MemberNum ?? ""
                    };

                lastCountry = ef.CountryInEvent;

                AddRow(trd);
            }

            // Summary row: the fencer count is the number of EventFencers listed, which for a team
            // event can exceed the number of competitors.
            ORISTableRowData etrd = new ORISTableRowData();

            etrd.Bold = true;
            etrd.ColumnData = new string[]
                    {
                        "", 
                        Strings.C32C_NumberOfFencers + " " + fencers.Count.ToString(),
                        "", "", ""
                    };
            AddRow(etrd);

            if (m_event.IsTeam)
            {
                // Team count uses the same competitor source as the fencer loop, so both totals
                // describe the same set of entries.
                int compCount = (m_event.IsStarted ? m_event.CheckedInCompetitors.Count() : m_event.AbsentAndCheckedInCompetitors.Count());

                ORISTableRowData trd = new ORISTableRowData();
                trd.Bold = true;
                trd.ColumnData = new string[]
                        {
                            Strings.C32C_NumberOfTeams + " " + compCount.ToString(),
                            "", "", "", ""
                        };
                AddRow(trd);
            }
        }

        /// <summary>
        /// Class override to print the page content
        /// </summary>
        /// <param name="gfx">Page graphics</param>
        /// <param name="bounds">Page content rectangle</param>
        /// <param name="pageNum">Page Number to be printed</param>
        /// <returns>True if more pages need to be generated</returns>
        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum)
        {
            // The header labels run in the same order as the row cells built in
            // GenerateReportData.
            string[] columnHeaders = new string[]
            {
                GetCountryOrCountryRegion(),
                Strings.General_Name,
                Strings.General_Birthdate,
                Strings.C32C_Handedness,
                Strings.C32C_FIE_License
            };

            //  Now draw the headers on the page
            float top = RenderTitle(gfx, bounds);
            // The header is drawn directly below the title; the value it returns is the y position
            // where the rows may start.
            top = DrawTableHeader(gfx, bounds.Left, top, bounds.Width, 2, columnHeaders);
            // Adds a small vertical gap between the header and the first data row.
            top += 4;

            // Rows start 2 units in from the left edge, and the result tells the printing loop
            // whether rows remain for another page.
            return DrawTableRows(gfx, bounds.Left + 2, top, bounds.Bottom);
        }

        /// <summary>
        /// Widths for nation, name, birth date, handedness and licence; they total 800.
        /// </summary>
        private static float[] kColWidths = new float[] { 200, 300, 125, 100, 75 };

    }
    #endregion

    #region C30 Printing Classes
    /// <summary>
    /// Tournament-wide entry counts per country for individual events. Columns 1–4 hold the
    /// per-weapon and fencer counts for men's events, columns 5–8 hold the same for every other
    /// gender mix, and column 9 holds the combined fencer total.
    /// </summary>
    internal class C30_EntriesByNOC : ORISTabularPrintDocument
    {
        /// <summary>
        /// The title adds "Country" or "Country/Region" according to the tournament setting; no
        /// single event is passed to the base class.
        /// </summary>
        public C30_EntriesByNOC(Tournament t, DateTime? revised = null)
            : base(Strings.C30_EntriesByNOC + " " + (t.UseCountryRegion ? Strings.General_CountryRegion.ToUpper() : Strings.General_Country.ToUpper()), "C30",
                    RSCBuilder.Build((FencingEvent)null), "1.0", t, null, revised, kColWidths, true)
        { }

        /// <summary>
        /// Class override to generate the report data
        /// </summary>
        protected override void GenerateReportData()
        {
            ClearRows();

            // Only countries with at least one attached fencer are added here, so they are the
            // only countries that get a row.
            List<Country> countries = new List<Country>();
            // The six count dictionaries tally one entry per EventFencer per event, so a fencer
            // who enters two weapons is counted in both columns.
            Dictionary<Country, int> fMenCounts = new Dictionary<Country, int>();
            Dictionary<Country, int> fWomenCounts = new Dictionary<Country, int>();
            Dictionary<Country, int> fMixedCounts = new Dictionary<Country, int>();
            Dictionary<Country, int> sMenCounts = new Dictionary<Country, int>();
            Dictionary<Country, int> sWomenCounts = new Dictionary<Country, int>();
            Dictionary<Country, int> sMixedCounts = new Dictionary<Country, int>();

            // These lists hold each distinct Person once per country and gender side; their sizes
            // give the fencer-count columns.
            Dictionary<Country, List<Person>> totalFencerListMen = new Dictionary<Country, List<Person>>();
            Dictionary<Country, List<Person>> totalFencerListWomen = new Dictionary<Country, List<Person>>();

            foreach (FencingEvent ev in m_tournament.Events)
            {
                // Team events are skipped, so the counts cover individual entries only.
                if (ev.IsTeam)
                    continue;

                Dictionary<Country, int> countByNation;
                Dictionary<Country, List<Person>> fencerListByNation;

                // Only Mens events go to the men's side; any other gender mix, mixed included,
                // goes to the women's side.
                if(ev.GenderMix == GenderMix.Mens)
                {
                    fencerListByNation = totalFencerListMen;
                    // On the men's side, epee entries are tallied in fMenCounts, foil in
                    // fWomenCounts and any other weapon in fMixedCounts. This matches the Epee,
                    // Foil and Saber header columns in that order.
                    if (ev.Weapon == Weapon.Epee)
                        countByNation = fMenCounts;
                    else if (ev.Weapon == Weapon.Foil)
                        countByNation = fWomenCounts;
                    else
                        countByNation = fMixedCounts;
                }
                else
                {
                    // The women's side uses the s* dictionaries in the same epee, foil, other
                    // order.
                    fencerListByNation = totalFencerListWomen;
                    if (ev.Weapon == Weapon.Epee)
                        countByNation = sMenCounts;
                    else if (ev.Weapon == Weapon.Foil)
                        countByNation = sWomenCounts;
                    else
                        countByNation = sMixedCounts;
                }

                foreach (Competitor c in (ev.IsStarted ? ev.CheckedInCompetitors : ev.AbsentAndCheckedInCompetitors))
                {
                    foreach (EventFencer ef in c.EventFencers)
                    {
                        // Fencers without a country in the event are left out of every count and
                        // total.
                        if (ef.CountryInEvent == null)
                            continue;

                        Country n = ef.CountryInEvent;

                        if (!countries.Contains(n))
                            countries.Add(n);

                        // Counts one entry per country. Example: three FRA fencers in the men's
                        // epee event raise fMenCounts[FRA] to 3.
                        if (!countByNation.ContainsKey(n))
                            countByNation[n] = 1;
                        else
                            ++countByNation[n];

                        if (!fencerListByNation.ContainsKey(n))
                            fencerListByNation[n] = new List<Person>();

                        // Contains stops the same Person from being counted twice. A fencer in
                        // both men's epee and men's foil adds 1 to each weapon column but only 1
                        // to the men's fencer count.
                        if (!fencerListByNation[n].Contains(ef.Fencer))
                            fencerListByNation[n].Add(ef.Fencer);
                    }
                }
            }

            // One shared format array for every country row, with one entry for each of the ten
            // columns in the same order as the cells.
            ORISTableCellFormat[] countFormats = new ORISTableCellFormat[]
            {
                    new ORISTableCellFormat(false, FTStringAlign.CenterY),      //  Country Name
                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  F Men
                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  F Women
                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  F Mixed
                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Fencer Count

                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  S Men
                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  S Women
                    new ORISTableCellFormat(false, FTStringAlign.CenterXY),    //  S Mixed
                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Fencer Count

                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Total
            };

            // Running sums of distinct fencers across countries, used in the bold total row.
            int totalMen = 0;
            int totalWomen = 0;

            // Countries are listed in order of their abbreviation.
            foreach (Country cc in countries.OrderBy(cc => cc.Abbreviation))
            {
                // A country with entries only on the other gender side has no list on this side,
                // so the count falls back to 0.
                int fMenCount = totalFencerListMen.ContainsKey(cc) ? totalFencerListMen[cc].Count : 0;
                int fWomenCount = totalFencerListWomen.ContainsKey(cc) ? totalFencerListWomen[cc].Count : 0;
                totalMen += fMenCount;
                totalWomen += fWomenCount;

                ORISTableRowData trd = new ORISTableRowData();
                // Weapon cells print "0" when a country has no entries for that weapon and side.
                trd.ColumnData = new string[]
                {
                        cc.Abbreviation + " - " + cc.Name,
                        (fMenCounts.ContainsKey(cc) ?   fMenCounts[cc].ToString() :   "0"),
                        (fWomenCounts.ContainsKey(cc) ? fWomenCounts[cc].ToString() : "0"),
                        (fMixedCounts.ContainsKey(cc) ? fMixedCounts[cc].ToString() : "0"),
                        fMenCount.ToString(),
                        (sMenCounts.ContainsKey(cc) ?   sMenCounts[cc].ToString() :   "0"),
                        (sWomenCounts.ContainsKey(cc) ? sWomenCounts[cc].ToString() : "0"),
                        (sMixedCounts.ContainsKey(cc) ? sMixedCounts[cc].ToString() : "0"),
                        fWomenCount.ToString(),
                        (fMenCount + fWomenCount).ToString()
                };

                trd.CellFormats = countFormats;

                AddRow(trd);
            }

            // Total row: the first cell counts the countries listed. Each weapon column sums its
            // dictionary, and the fencer columns use the running distinct-fencer totals.
            ORISTableRowData etrd = new ORISTableRowData();
            etrd.Bold = true;
            etrd.ColumnData = new string[]
                    {
                        Strings.C30_Total + " " + countries.Count,
                        fMenCounts.Sum(x=>x.Value).ToString(),
                        fWomenCounts.Sum(x=>x.Value).ToString(),
                        fMixedCounts.Sum(x=>x.Value).ToString(),
                        totalMen.ToString(),
                        sMenCounts.Sum(x=>x.Value).ToString(),
                        sWomenCounts.Sum(x=>x.Value).ToString(),
                        sMixedCounts.Sum(x=>x.Value).ToString(),
                        totalWomen.ToString(),
                        (totalMen + totalWomen).ToString()
                    };

            // The total row gets its own format array, with true set for all ten cells and the
            // label cell aligned right.
            etrd.CellFormats = new ORISTableCellFormat[]
            {
                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Country Name
                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  F Men
                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  F Women
                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  F Mixed
                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Fencer Count

                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  S Men
                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  S Women
                    new ORISTableCellFormat(true, FTStringAlign.CenterXY),    //  S Mixed
                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Fencer Count

                    new ORISTableCellFormat(true, FTStringAlign.RightCenterY),    //  Total
            };
            AddRow(etrd);
        }

        /// <summary>
        /// Class override to print the page content
        /// </summary>
        /// <param name="gfx">Page graphics</param>
        /// <param name="bounds">Page content rectangle</param>
        /// <param name="pageNum">Page Number to be printed</param>
        /// <returns>True if more pages need to be generated</returns>
        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum)
        {
            //  We need to use a narrow version of the bounds for this report
            //  so that we use less paper and do not overflow to the right.
            bounds = AdjustWidth(bounds, 625);

            //  Now draw the headers on the page
            float top = RenderTitle(gfx, bounds);


            // The two-level header is drawn by hand rather than with DrawTableHeader, with every
            // cell three font lines high.
            Font headerFont = FTFonts.GetSansSerifFont(10, true);

            // The country cell spans the full three-line height and uses the width of column 0.
            RectangleF rf = new RectangleF(bounds.Left, top, kColWidths[0], headerFont.Height * 3);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            // Text is inset 2 units on each side inside the box, then the rectangle is restored so
            // the next cell starts at the box's true edge.
            rf.Inflate(-2.0f, 0);

            gfx.DrawString(GetCountryOrCountryRegion(), headerFont, Brushes.Black, rf, FTStringAlign.CenterY);
            rf.Inflate(2.0f, 0);

            // Both gender groups use the widths of columns 1–4 (40+40+40+50 = 170). This lines up
            // only while columns 5–8 have the same widths.
            float fWidth = kColWidths[1] + kColWidths[2] + kColWidths[3] + kColWidths[4];
            rf = new RectangleF(rf.Right, rf.Top, fWidth, rf.Height);
            DrawWeaponHeader(gfx, headerFont, rf, Strings.General_Men);

            // Shifts the 170-wide block right to draw the group for the other gender side.
            rf.Offset(rf.Width, 0);
            DrawWeaponHeader(gfx, headerFont, rf, Strings.General_Women);

            // The total column takes width 75 from column 9 and spans the full three-line height.
            rf = new RectangleF(rf.Right, rf.Top, kColWidths[9], headerFont.Height * 3);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(Strings.C30_Total + "\n" + Strings.C30_Fencers, headerFont, Brushes.Black, rf, FTStringAlign.RightCenterY);

            rf.Inflate(2.0f, 0);

            // Rows start right under the header with no extra gap, aligned to the narrowed bounds.
            return DrawTableRows(gfx, bounds.Left, rf.Bottom, bounds.Bottom);
        }

        /// <summary>
        /// Draws one gender group: the gender label across the top half, then Epee, Foil, Saber and
        /// Fencers cells side by side in the bottom half.
        /// </summary>
        private void DrawWeaponHeader(Graphics gfx, Font headerFont, RectangleF bounds, string gender)
        {
            // The label row is half the header height, so with a three-line header each tier is
            // 1.5 lines high.
            RectangleF rf = new RectangleF(bounds.Left, bounds.Top, bounds.Width, bounds.Height / 2);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(gender, headerFont, Brushes.Black, rf, FTStringAlign.CenterXY);
            rf.Inflate(2.0f, 0);

            // The bottom tier starts at the label row's bottom and keeps its height; each weapon
            // cell takes the width of column 1.
            rf = new RectangleF(rf.Left, rf.Bottom, kColWidths[1], rf.Height);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(Strings.General_Epee, headerFont, Brushes.Black, rf, FTStringAlign.CenterXY);
            rf.Inflate(2.0f, 0);

            // Each Offset moves the cell right by its own width, so the three weapon cells sit
            // next to one another.
            rf.Offset(rf.Width, 0);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(Strings.General_Foil, headerFont, Brushes.Black, rf, FTStringAlign.CenterXY);
            rf.Inflate(2.0f, 0);

            rf.Offset(rf.Width, 0);
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(Strings.General_Saber, headerFont, Brushes.Black, rf, FTStringAlign.CenterXY);
            rf.Inflate(2.0f, 0);

            //  Finally draw the fencers total
            rf = new RectangleF(rf.Right, rf.Top, kColWidths[4], rf.Height);
            // The fencers cell uses the width of column 4 (50) and ends the 170-wide group at 40×3
            // + 50.
            gfx.DrawRectangle(FTPens.ThinBlackPen, rf.X, rf.Y, rf.Width, rf.Height);
            rf.Inflate(-2.0f, 0);
            gfx.DrawString(Strings.C30_Fencers, headerFont, Brushes.Black, rf, FTStringAlign.RightCenterY);
        }

        /// <summary>
        /// Country, three men's-side weapons, men's fencers, three other-side weapons, other-side
        /// fencers, and overall total. The widths sum to 615.
        /// </summary>
        private static float[] kColWidths = new float[] { 200, 40, 40, 40, 50, 40, 40, 40, 50, 75 };
    }

    #endregion
}
