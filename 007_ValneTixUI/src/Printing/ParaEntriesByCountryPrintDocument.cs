/*
 * Prints an entry list with one page per country for the tournament's individual events. The
 * constructor walks every individual event once and files each competitor's first event fencer
 * under the competitor's country, marking which of foil, epee and saber that person entered. A
 * fencer who is in several events therefore gets one row. OnBeginPrint resets the page cursor
 * m_countryIndex. Each OnPrintPage call sorts the countries by abbreviation, draws the country at
 * the cursor as a table through DrawTableRow, and advances the cursor until every country has had
 * a page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI;

namespace ValneTix.UI.Printing
{
    class ParaEntriesByCountryPrintDocument : PrintDocument
    {
        /// <summary>
        /// One printed row: a person plus one flag per weapon, set true by each individual event of
        /// that weapon the person is found in.
        /// </summary>
        private class FencerInfo
        {
            public Person Fencer { get; set; }
            public bool Foil { get; set; }
            public bool Epee { get; set; }
            public bool Saber { get; set; }
        }

        /// <summary>
        /// True when the job is a print preview; handed to PrintUtil.GetPageRectangle with each
        /// page's event data.
        /// </summary>
        private bool m_bPreview;
        private static Font s_bigFont = FTFonts.GetSansSerifFont(24, true);
        private static Font s_smallFont = FTFonts.GetSansSerifFont(14, false);
        /// <summary>
        /// Position of the next page in the abbreviation-sorted country list; OnBeginPrint resets
        /// it, so a second print or preview of the same document starts again at the first country.
        /// </summary>
        private int m_countryIndex;
        private const float kNumWidth = 32f;
        private const float kColWidth = 80f;
        /// <summary>
        /// Filled once in the constructor and only read while printing, so changes to the
        /// tournament after construction do not appear on the pages.
        /// </summary>
        private Dictionary<Country, List<FencerInfo>> m_fencersByCountry = new Dictionary<Country, List<FencerInfo>>();

        public ParaEntriesByCountryPrintDocument(Tournament t)
        {
            DocumentName = Properties.Strings.ParaEntriesByCountryPrintDocument_Entries_by_Country;

            // Team events are skipped, so only individual events contribute rows.
            IEnumerable<FencingEvent> individualEvents = t.Events.Where(delegate(FencingEvent e) { return (e.IsTeam == false); });
            foreach (FencingEvent fe in individualEvents)
            {
                foreach (Competitor comp in fe.AbsentAndCheckedInCompetitors)
                {
                    List<FencerInfo> fiList;
                    if (m_fencersByCountry.ContainsKey(comp.Country))
                    {
                        fiList = m_fencersByCountry[comp.Country];
                    }
                    else
                    {
                        fiList = new List<FencerInfo>();
                        m_fencersByCountry[comp.Country] = fiList;
                    }
                    // Compares the person with == against each row already held for this country,
                    // so the same fencer met again in another event reuses that row instead of
                    // adding a second one.
                    FencerInfo fi = fiList.FirstOrDefault(delegate (FencerInfo f) { return f.Fencer == comp.EventFencers.First().Fencer; });
                    if(fi == null)
                    {
                        fi = new FencerInfo();
                        fi.Fencer = comp.EventFencers.First().Fencer;
                        fiList.Add(fi);
                    }
                    // A weapon that matches none of the three branches sets no flag, but the
                    // fencer still keeps a row.
                    if(fe.Weapon == Weapon.Foil) {
                        fi.Foil = true;
                    }
                    else if(fe.Weapon == Weapon.Epee) {
                        fi.Epee = true;
                    }
                    else if(fe.Weapon == Weapon.Saber) {
                        fi.Saber = true;
                    }
                }
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            if (e.PrintAction == PrintAction.PrintToPreview) { m_bPreview = true; }
            else { m_bPreview = false; }
            m_countryIndex = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            ev.PageSettings.Landscape = false;
            base.OnQueryPageSettings(ev);
        }

        protected override void OnPrintPage(PrintPageEventArgs ev)
        {
            // With no entries the handler draws nothing and ends the job; without this check
            // ElementAt(0) would throw on the empty list.
            if (m_fencersByCountry.Count == 0) { ev.HasMorePages = false; return; }
            // The keys are sorted afresh on every page, and the dictionary does not change while
            // printing, so a given index maps to the same country on every call.
            var countries = m_fencersByCountry.Keys.OrderBy(x => x.Abbreviation).ToList().ElementAt(m_countryIndex);
            // Rows are ordered by last name, then by first name when last names are equal.
            var fencers = m_fencersByCountry[countries].OrderBy(f => f.Fencer.LastName).ThenBy(f => f.Fencer.FirstName).ToList();
            
            RectangleF bounds = PrintUtil.GetPageRectangle(ev, m_bPreview);
            float top = bounds.Top;
            float left = bounds.Left;
            float smallTextHeight = s_smallFont.GetHeight(ev.Graphics);

            ev.Graphics.DrawString(Properties.Strings.ParaEntriesByCountryPrintDocument_Entries_by_Country, s_bigFont, Brushes.Black, left + bounds.Width / 2f, top, FTStringAlign.CenterX);
            top += 64f;
            RectangleF countryRect = new RectangleF(left + bounds.Width / 4f, top, bounds.Width / 2f, 42);
            PrintUtil.DrawStringInBox(ev.Graphics, countries.Name, s_bigFont, countryRect, FTStringAlign.CenterXY, Pens.Black);
            top += 100f;

            // The five fixed columns take 5 × 80 = 400 and the number column takes 32, so the name
            // column gets the rest; on a 700-wide page it is 700 - 32 - 400 = 268, and gender
            // starts at left + 300.
            float nameColumnWidth = bounds.Width - kNumWidth - 400f;
            float numStart = bounds.Left;
            float nameStart = numStart + kNumWidth;
            float genderStart = nameStart + nameColumnWidth;
            float classStart = genderStart + kColWidth;
            float epeeStart = classStart + kColWidth;
            float foilStart = epeeStart + kColWidth;
            float saberStart = foilStart + kColWidth;

            // The header row is drawn grey; each call returns the row height, which moves top down
            // to the next row.
            top += DrawTableRow(ev.Graphics, top, smallTextHeight + 4f, true, numStart, "#", nameStart, nameColumnWidth, Properties.Strings.General_Name, genderStart, Properties.Strings.General_Gender, classStart, Properties.Strings.ParaEntriesByCountryPrintDocument_Class, epeeStart, Properties.Strings.General_Epee, foilStart, Properties.Strings.General_Foil, saberStart, Properties.Strings.General_Saber);
            // Row numbers restart at 1 on each country's page.
            int j = 1;
            foreach (var f in fencers)
            {
                top += DrawTableRow(ev.Graphics, top, smallTextHeight + 4f, false, numStart, j.ToString(), nameStart, nameColumnWidth, NameBuilder.MakeLongName(f.Fencer), genderStart, f.Fencer.IsMale ? "M" : "F", classStart, f.Fencer.IWASClassification.ToString(), epeeStart, f.Epee ? "X" : "", foilStart, f.Foil ? "X" : "", saberStart, f.Saber ? "X" : "");
                j++;
            }

            // The signature line sits a fixed 32 above the page bottom, however many rows were
            // drawn.
            ev.Graphics.DrawString(Properties.Strings.ParaEntriesByCountryPrintDocument_Captain_s_Signature_ + "  __________________________________", s_smallFont, Brushes.Black, left + bounds.Width / 2f, bounds.Bottom - kNumWidth, FTStringAlign.CenterX);

            m_countryIndex++;
            // For example, three countries give pages for index 0, 1 and 2, and the job ends once
            // the cursor reaches 3.
            ev.HasMorePages = (m_countryIndex < m_fencersByCountry.Count);
        }
        #region Helpers

        /// <summary>
        /// Draws one row as seven cells side by side in the order number, name, gender, class,
        /// epee, foil, saber. When bGrey is set, each cell is filled grey before its text and
        /// border are drawn over the fill. The name cell is centred only vertically; the other six
        /// are centred both ways. The height is returned so the caller can add it to its y
        /// position.
        /// </summary>
        private float DrawTableRow(Graphics gfx, float yPos, float height, bool bGrey, float xNum, string numStr, float xName, float nameWidth, string nameStr, float xGender, string genderStr, float xClass, string classStr, float xEpee, string epeeStr, float xFoil, string foilStr, float xSaber, string saberStr)
        {
            Pen p = Pens.Black;
            RectangleF rect = new RectangleF(xNum, yPos, kNumWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, numStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            rect = new RectangleF(xName, yPos, nameWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, nameStr, s_smallFont, rect, FTStringAlign.CenterY, p);
            rect = new RectangleF(xGender, yPos, kColWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, genderStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            rect = new RectangleF(xClass, yPos, kColWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, classStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            rect = new RectangleF(xEpee, yPos, kColWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, epeeStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            rect = new RectangleF(xFoil, yPos, kColWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, foilStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            rect = new RectangleF(xSaber, yPos, kColWidth, height);
            if (bGrey) { gfx.FillRectangle(Brushes.LightGray, rect); }
            PrintUtil.DrawStringInBox(gfx, saberStr, s_smallFont, rect, FTStringAlign.CenterXY, p);
            return height;
        }

        #endregion
    }
}
