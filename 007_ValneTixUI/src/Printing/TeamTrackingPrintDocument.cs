/*
 * Draws team tracking forms, one page per team in the list, together with variants that change
 * parts of the page. OnPrintPage passes the next team to PrintTeamPage, which chains the header,
 * member table, match order choice, tracking table and certification block; each step starts at
 * the y where the previous one ended and returns the next. Subclasses override TrackingHeaders,
 * PrintMatchOrderChoice or PrintTeamPage, and the landscape form also turns the page. A null team
 * list prints one blank form.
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
    /// The team tracking form: one page per team with its details, its members and a table in
    /// which the team records each match (round, opponent, strip, time, match order) with the
    /// captain's initials. Without an event it prints one blank form.
    /// </summary>
    internal class TeamTrackingPrintDocument : PrintDocument
    {
        protected TeamEvent m_event;
        private List<Team> m_teams;
        /// <summary>
        /// This is the index of the team for the next page; OnBeginPrint resets it.
        /// </summary>
        private int m_nextTeam;
        private bool m_bPreview;

        public TeamTrackingPrintDocument(TeamEvent ev, List<Team> teams)
        {
            m_event = ev;
            // A blank form is a single page for no team.
            m_teams = teams ?? new List<Team> { null };
            DocumentName = Strings.TeamTrackingPrintDocument_TeamTrackingForm;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // The cursor is reset so a preview followed by a print starts again at the first team.
            m_nextTeam = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // An empty team list still prints one blank page: the team is null, m_nextTeam becomes
            // 1, and 1 < 0 then ends the printing.
            PrintTeamPage(e.Graphics, page, m_teams.Count == 0 ? null : m_teams[m_nextTeam]);
            ++m_nextTeam;
            e.HasMorePages = m_nextTeam < m_teams.Count;
        }

        /// <summary>
        /// Draws the page of one team (or a blank page for null).
        /// </summary>
        protected virtual void PrintTeamPage(Graphics g, RectangleF page, Team t)
        {
            float y = PrintHeader(g, page, Strings.TeamTrackingPrintDocument_TeamTrackingForm, t);
            y = PrintMembers(g, page, y, t);
            y = PrintMatchOrderChoice(g, page, y);
            // The tracking table starts 10 units below the previous section and has 12 empty rows.
            y = PrintTrackingTable(g, page, y + 10, TrackingHeaders, 12);
            PrintCertify(g, page, y + 10);
        }

        /// <summary>
        /// Title, tournament, event, date and the team's details. Returns the y below them.
        /// </summary>
        protected float PrintHeader(Graphics g, RectangleF page, string title, Team t)
        {
            // The title box is 30 units tall, and the first detail line comes 34 units below the
            // top.
            float y = page.Top;
            using (Font titleFont = FTFonts.GetSansSerifFont(16, true))
                g.DrawString(title, titleFont, Brushes.Black, new RectangleF(page.Left, y, page.Width, 30), FTStringAlign.CenterX);
            y += 34;

            // These are label and value pairs. Event fields are blank without an event and team
            // fields are blank without a team, the seed needs both, and the coach value is always
            // left blank to fill in by hand.
            string[,] lines = {
                { Strings.TeamTrackingPrintDocument_Tournament, m_event == null ? "" : m_event.ParentTournament.Name },
                { Strings.TeamTrackingPrintDocument_Event, m_event == null ? "" : EventNameBuilder.Build(m_event) },
                { Strings.TeamTrackingPrintDocument_Date, m_event == null ? "" : m_event.DateAndTime.ToShortDateString() },
                { Strings.General_Name, t == null ? "" : t.Name },
                { Strings.TeamTrackingPrintDocument_Affiliations, t == null ? "" : AffiliationBuilder.Build(t, false) },
                { Strings.TeamTrackingPrintDocument_Seed, t == null || m_event == null ? "" : m_event.CurrentRound.GetSeed(t).ToString() },
                { Strings.TeamTrackingPrintDocument_Captain, t == null ? "" : t.Captain },
                { Strings.TeamTrackingPrintDocument_Coach_, "" } };
            using (Font font = FTFonts.GetSansSerifFont(10))
            using (Font bold = FTFonts.GetSansSerifFont(10, true))
            {
                // Each line has the bold label at the left, the value 130 units in and a dashed
                // rule under the value, spaced 20 units apart.
                for (int ii = 0; ii < lines.GetLength(0); ++ii)
                {
                    g.DrawString(lines[ii, 0], bold, Brushes.Black, page.Left, y);
                    g.DrawString(lines[ii, 1], font, Brushes.Black, page.Left + 130, y);
                    g.DrawLine(FTPens.ThinGrayDashedPen, page.Left + 128, y + 17, page.Right, y + 17);
                    y += 20;
                }
            }
            // A 6-unit gap follows the last line.
            return y + 6;
        }

        /// <summary>
        /// The team members with their classification or rank and room for initials.
        /// </summary>
        protected float PrintMembers(Graphics g, RectangleF page, float y, Team t)
        {
            List<string[]> rows = new List<string[]>();
            if (t != null)
            {
                foreach (EventFencer ef in t.TeamMembers)
                {
                    // The rating is taken for the event's weapon and authority, and a fencer
                    // without one gets an empty cell.
                    WeaponRating wr = ef.Fencer.GetWeaponRating(m_event.Weapon, m_event.Authority);
                    rows.Add(new string[] { NameBuilder.MakeLongName(ef), wr == null ? "" : wr.ToString(), "" });
                }
            }
            // Room for up to six members on a blank or short list.
            while (rows.Count < 6)
                rows.Add(new string[] { "", "", "" });
            // The columns take 60%, 25% and 15% of the page width.
            return PrintTable(g, page.Left, y, new float[] { page.Width * 0.6f, page.Width * 0.25f, page.Width * 0.15f },
                new string[] { Strings.TeamTrackingPrintDocument_TeamMembers, Strings.TeamTrackingPrintDocument_ClassRank, Strings.TeamTrackingPrintDocument_Initials }, rows);
        }

        /// <summary>
        /// A line for the match order choice; only mixed-gender teams have one.
        /// </summary>
        protected virtual float PrintMatchOrderChoice(Graphics g, RectangleF page, float y)
        {
            // The base form has no choice line, so y is returned unchanged.
            return y;
        }

        protected virtual string[] TrackingHeaders
        {
            get
            {
                return new string[] { Strings.TeamTrackingPrintDocument_PoolOr + " " + Strings.TeamTrackingPrintDocument_Tableau,
                    Strings.TeamTrackingPrintDocument_OpponentTeam, Strings.TeamTrackingPrintDocument_Strip, Strings.TeamTrackingPrintDocument_Time,
                    Strings.TeamTrackingPrintDocument_MatchOrder, Strings.TeamTrackingPrintDocument_Captains };
            }
        }

        /// <summary>
        /// The empty table in which the team's matches are recorded.
        /// </summary>
        protected float PrintTrackingTable(Graphics g, RectangleF page, float y, string[] headers, int numRows)
        {
            // The columns start equal, then the second one is widened by half and the last one
            // takes up the difference so the total matches the page width. For example, six
            // headers on a width of 600 give 100 each, the second becomes 150, and the last
            // becomes 600 − 550 = 50.
            float[] widths = Enumerable.Repeat(page.Width / headers.Length, headers.Length).ToArray();
            widths[1] = widths[1] * 1.5f;
            widths[widths.Length - 1] = page.Width - widths.Take(widths.Length - 1).Sum();
            // Each row is an array of nulls, which PrintTable boxes but leaves empty.
            List<string[]> rows = Enumerable.Range(0, numRows).Select(i => new string[headers.Length]).ToList();
            return PrintTable(g, page.Left, y, widths, headers, rows);
        }

        protected void PrintCertify(Graphics g, RectangleF page, float y)
        {
            using (Font font = FTFonts.GetSansSerifFont(9))
            {
                g.DrawString(Strings.TeamTrackingPrintDocument_Certify, font, Brushes.Black, new RectangleF(page.Left, y, page.Width, 40));
                // Two signature lines sit 60 units down: one across the left half for the captain,
                // and one from 60% of the width to the right edge under the On label.
                g.DrawLine(FTPens.ThinBlackPen, page.Left, y + 60, page.Left + page.Width / 2, y + 60);
                g.DrawString(Strings.TeamTrackingPrintDocument_Captain, font, Brushes.Black, page.Left, y + 62);
                g.DrawLine(FTPens.ThinBlackPen, page.Left + page.Width * 0.6f, y + 60, page.Right, y + 60);
                g.DrawString(Strings.TeamTrackingPrintDocument_On, font, Brushes.Black, page.Left + page.Width * 0.6f, y + 62);
            }
        }

        /// <summary>
        /// Draws a boxed table with a bold header row. Returns the y below it.
        /// </summary>
        protected static float PrintTable(Graphics g, float x, float y, float[] widths, string[] headers, List<string[]> rows)
        {
            const float rowHeight = 22;
            using (Font font = FTFonts.GetSansSerifFont(9))
            using (Font bold = FTFonts.GetSansSerifFont(9, true))
            {
                // Row r = −1 is the bold header row and the data rows follow. Every cell is boxed
                // at a fixed height of 22 units, so longer text never makes a row taller.
                for (int r = -1; r < rows.Count; ++r)
                {
                    float xx = x;
                    for (int c = 0; c < widths.Length; ++c)
                    {
                        RectangleF cell = new RectangleF(xx, y, widths[c], rowHeight);
                        string text = r < 0 ? headers[c] : rows[r][c];
                        // Null or empty text draws only the box.
                        if (!string.IsNullOrEmpty(text))
                            g.DrawString(text, r < 0 ? bold : font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), FTStringAlign.CenterY);
                        g.DrawRectangle(FTPens.ThinBlackPen, cell.X, cell.Y, cell.Width, cell.Height);
                        xx += widths[c];
                    }
                    y += rowHeight;
                }
            }
            return y;
        }
    }

    /// <summary>
    /// The team tracking form on a landscape page, with a round column and the captain's signature.
    /// </summary>
    internal class LandscapeTeamTrackingPrintDocument : TeamTrackingPrintDocument
    {
        public LandscapeTeamTrackingPrintDocument(TeamEvent ev, List<Team> teams)
            : base(ev, teams)
        {
            // Landscape is set once, here, and the base OnBeginPrint does not change it.
            DefaultPageSettings.Landscape = true;
        }

        protected override string[] TrackingHeaders
        {
            get
            {
                return new string[] { Strings.LandscapeTeamTrackingPrintDocument_Round, Strings.TeamTrackingPrintDocument_OpponentTeam,
                    Strings.TeamTrackingPrintDocument_Strip, Strings.TeamTrackingPrintDocument_Time, Strings.TeamTrackingPrintDocument_MatchOrder,
                    Strings.LandscapeTeamTrackingPrintDocument_Captains_Signature };
            }
        }
    }

    /// <summary>
    /// The tracking form of mixed-gender teams, which also choose whether the men or the women
    /// fence the first bout.
    /// </summary>
    internal class MGTeamTrackingPrintDocument : TeamTrackingPrintDocument
    {
        public MGTeamTrackingPrintDocument(TeamEvent ev, List<Team> teams)
            : base(ev, teams)
        {
        }

        protected override float PrintMatchOrderChoice(Graphics g, RectangleF page, float y)
        {
            using (Font bold = FTFonts.GetSansSerifFont(10, true))
            using (Font font = FTFonts.GetSansSerifFont(10))
            {
                // The heading sits 8 units down, then a row with two 12-unit check boxes: men
                // first at the left edge, "or" at a third of the width, and women first at
                // mid-page.
                y += 8;
                g.DrawString(Strings.MGTeamTrackingPrintDocument_Match_Orders + "  " + Strings.MGTeamTrackingPrintDocument_First_Bout, bold, Brushes.Black, page.Left, y);
                y += 20;
                g.DrawRectangle(FTPens.ThinBlackPen, page.Left, y + 2, 12, 12);
                g.DrawString(Strings.MGTeamTrackingPrintDocument_Men_first_, font, Brushes.Black, page.Left + 16, y);
                g.DrawString(Strings.MGTeamTrackingPrintDocument_or, font, Brushes.Black, page.Left + page.Width / 3, y);
                g.DrawRectangle(FTPens.ThinBlackPen, page.Left + page.Width / 2, y + 2, 12, 12);
                g.DrawString(Strings.MGTeamTrackingPrintDocument_Women_first_, font, Brushes.Black, page.Left + page.Width / 2 + 16, y);
            }
            // The method returns 20 units below the check-box row, and PrintTeamPage adds a
            // further 10 before the table.
            return y + 20;
        }

        protected override string[] TrackingHeaders
        {
            get
            {
                return new string[] { Strings.MGTeamTrackingPrintDocument_Tableau, Strings.TeamTrackingPrintDocument_OpponentTeam,
                    Strings.MGTeamTrackingPrintDocument_StripTime, Strings.MGTeamTrackingPrintDocument_Men, Strings.MGTeamTrackingPrintDocument_Women,
                    Strings.TeamTrackingPrintDocument_Captains };
            }
        }
    }

    /// <summary>
    /// The forms for teams that set up their matches on a phone: the instructions and the team's
    /// mobile code.
    /// </summary>
    internal class MobileTeamPrintDocument : TeamTrackingPrintDocument
    {
        public MobileTeamPrintDocument(TeamEvent ev, List<Team> teams)
            : base(ev, teams)
        {
            DocumentName = Strings.MobileTeamPrintDocument_MobileTeamPrintDocument_Mobile_Team_Forms;
        }

        protected override void PrintTeamPage(Graphics g, RectangleF page, Team t)
        {
            // This page keeps the base header and member table, but in place of the match order
            // choice, tracking table and certification it prints two instruction blocks around the
            // team's mobile code, which is blank on a blank form.
            float y = PrintHeader(g, page, Strings.MobileTeamPrintDocument_MobileTeamPrintDocument_Mobile_Team_Forms, t);
            y = PrintMembers(g, page, y, t);
            using (Font font = FTFonts.GetSansSerifFont(11))
            using (Font codeFont = FTFonts.GetSansSerifFont(28, true))
            {
                y += 12;
                g.DrawString(Strings.MobileTeamPrintDocument_Instructions1, font, Brushes.Black, new RectangleF(page.Left, y, page.Width, 60));
                y += 64;
                g.DrawString(t == null ? "" : t.MobileCode, codeFont, Brushes.Black, new RectangleF(page.Left, y, page.Width, 50), FTStringAlign.CenterX);
                y += 56;
                g.DrawString(Strings.MobileTeamPrintDocument_Instructions2, font, Brushes.Black, new RectangleF(page.Left, y, page.Width, 80));
            }
        }
    }
}
