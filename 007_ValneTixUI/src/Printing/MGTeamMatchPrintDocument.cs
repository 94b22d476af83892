/*
 * Prints mixed gender relay team match score sheets. It prints m_numCopies portrait score sheets,
 * followed by one video appeal page when requested. RenderScoresheet draws the header, the strip
 * and time, the teams and their fencers by position, one row per relay bout from the men-first or
 * women-first order, the winner and the referee. Every value that comes from the match falls back
 * to blank or an underlined space when there is no match. m_curPageNum counts the sheets already
 * printed and is reset when printing begins.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Score sheet of a mixed gender relay team match (men or women first): the teams, their men
    /// and women by position, the eight relay bouts with touches and running totals, the winner,
    /// and optionally the video appeal page. With no match it prints blank sheets.
    /// </summary>
    internal class MGTeamMatchPrintDocument : PrintDocument
    {
        private readonly MixedGenderTeamMatch m_match;
        private readonly BoutScore m_scoreLeft;
        private readonly BoutScore m_scoreRight;
        private readonly string m_boutName;
        private readonly bool m_bMenFirst;
        /// <summary>
        /// When this is zero or less, the first page goes straight to the video appeal page.
        /// </summary>
        private readonly int m_numCopies;
        private readonly bool m_bIncludeVideo;
        private bool m_bPreview;
        private int m_curPageNum;

        public MGTeamMatchPrintDocument(MixedGenderTeamMatch match, BoutScore bsLeft, BoutScore bsRight, string boutName,
            bool bMenFirst, int numCopies, bool bIncludeVideo)
        {
            m_match = match;
            m_scoreLeft = bsLeft;
            m_scoreRight = bsRight;
            m_boutName = boutName;
            m_bMenFirst = bMenFirst;
            m_numCopies = numCopies;
            m_bIncludeVideo = bIncludeVideo;
            DocumentName = Strings.TeamMatchPrintDocument_TeamMatchScoresheet;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_curPageNum = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            e.PageSettings.Landscape = false;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (m_curPageNum < m_numCopies)
            {
                RenderScoresheet(e.Graphics, PrintUtil.GetPageRectangle(e, m_bPreview));
                m_curPageNum++;
                // For example, with two copies and video included: page 1 gives 1 and true, page 2
                // gives 2 and true (because of the video), and page 3 draws the video page and
                // ends.
                e.HasMorePages = m_curPageNum < m_numCopies || m_bIncludeVideo;
                return;
            }
            new TeamMatchVideoAppealPageRenderer(m_match, m_boutName, m_bPreview).RenderVideo(e, true);
            e.HasMorePages = false;
        }

        private void RenderScoresheet(Graphics gfx, RectangleF bounds)
        {
            // The event is reached through the match's bout and round; with no match there is no
            // event, and the header gets blank lines instead.
            FencingEvent ev = m_match == null ? null : m_match.ParentBout.ParentRound.ParentEvent;
            // The subtitle always states whether men or women fence first, with the event name
            // before it when there is an event.
            ReportHeader hdr = new ReportHeader(Strings.TeamMatchPrintDocument_TeamMatchScoresheet,
                (ev == null ? "" : EventNameBuilder.Build(ev) + " - ") + (m_bMenFirst ? Strings.MGTeamTrackingPrintDocument_Men_first_ : Strings.MGTeamTrackingPrintDocument_Women_first_),
                ev == null ? null : EventNameBuilder.BuildEventCode(ev, true));
            if (ev != null)
            {
                hdr.AddLine(Strings.TeamMatchPrintDocument_Tournament, ev.ParentTournament.Name);
                hdr.AddLine(Strings.TeamMatchPrintDocument_Date, EventDateBuilder.BuildLongDate(ev, false));
                hdr.AddLine(Strings.TeamMatchPrintDocument_Match, m_boutName);
            }
            else
            {
                hdr.AddLine(Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
                hdr.AddLine(Strings.TeamMatchPrintDocument_Date, "______________");
            }
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, bounds.Left, bounds.Top, bounds.Right, false);

            string strip = m_match == null ? "" : m_match.ParentBout.StripNum;
            // The time is blank when there is no match or the bout has no start time.
            string time = m_match == null || !m_match.ParentBout.StartTime.HasValue ? "" : m_match.ParentBout.StartTime.Value.ToShortTimeString();
            PrintUtil.DrawTitledBox(gfx, false, bounds.Left, y, 125, 36, 14, Strings.General_Strip, strip);
            PrintUtil.DrawTitledBox(gfx, false, bounds.Left + 125, y, 125, 36, 14, Strings.General_Time, time);
            y += 48;

            // Team names, with the right team 1-4 or 5-8 as the match has it
            float half = (bounds.Width - 30) / 2;
            Font bigFont = FTFonts.GetSansSerifFont(18, true);
            Font font = FTFonts.GetSansSerifFont(11);
            // The left team takes positions 1 to 4 unless the match puts 1 to 4 on the right; a
            // blank sheet uses 1 to 4 on the left.
            bool bLeft1234 = m_match == null || !m_match.RightIs1234;
            PrintUtil.DrawStringInBox(gfx, m_match == null ? "" : m_match.TeamLeft.Name, bigFont, new RectangleF(bounds.Left, y, half, 44), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            gfx.DrawString("vs.", bigFont, Brushes.Black, new RectangleF(bounds.Left + half, y, 30, 44), FTStringAlign.CenterXY);
            PrintUtil.DrawStringInBox(gfx, m_match == null ? "" : m_match.TeamRight.Name, bigFont, new RectangleF(bounds.Right - half, y, half, 44), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            y += 52;

            // Positions: men 1, 2 and women 3, 4 on one side, men 5, 6 and women 7, 8 on the other
            int[] leftPos = bLeft1234 ? new[] { 1, 2, 3, 4 } : new[] { 5, 6, 7, 8 };
            int[] rightPos = bLeft1234 ? new[] { 5, 6, 7, 8 } : new[] { 1, 2, 3, 4 };
            float line = font.GetHeight(gfx) + 4;
            for (int i = 0; i < 4; i++)
            {
                // The first two entries of each position array are the men and the last two are
                // the women.
                string gender = i < 2 ? Strings.MGTeamTrackingPrintDocument_Men : Strings.MGTeamTrackingPrintDocument_Women;
                gfx.DrawString(leftPos[i] + " (" + gender + "): " + FencerName(leftPos[i]), font, Brushes.Black, new RectangleF(bounds.Left, y, half, line));
                gfx.DrawString(rightPos[i] + " (" + gender + "): " + FencerName(rightPos[i]), font, Brushes.Black, new RectangleF(bounds.Right - half, y, half, line));
                y += line;
            }
            y += 12;

            // The relay bouts
            Tuple<int, int>[] order = m_bMenFirst ? MixedGenderTeamMatch.MatchOrderMenFirst : MixedGenderTeamMatch.MatchOrderWomenFirst;
            float rowHeight = 36;
            float numW = 30, posW = 40, scoreW = 60;
            // The columns mirror each other: on the left, position, name, touches, total; on the
            // right, total, touches, name, position. For example, with a half of 360, the name
            // column is 360 - 40 - 120 = 200.
            float nameW = half - posW - 2 * scoreW;
            Font boldFont = FTFonts.GetSansSerifFont(10, true);
            string[] titles = { Strings.General_Touches, Strings.General_Total };
            PrintUtil.DrawStringInBox(gfx, titles[0], boldFont, new RectangleF(bounds.Left + posW + nameW, y, scoreW, 20), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            PrintUtil.DrawStringInBox(gfx, titles[1], boldFont, new RectangleF(bounds.Left + posW + nameW + scoreW, y, scoreW, 20), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            PrintUtil.DrawStringInBox(gfx, titles[1], boldFont, new RectangleF(bounds.Right - half, y, scoreW, 20), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            PrintUtil.DrawStringInBox(gfx, titles[0], boldFont, new RectangleF(bounds.Right - half + scoreW, y, scoreW, 20), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
            y += 20;
            for (int b = 0; b < order.Length; b++)
            {
                // Bout b of the order corresponds to the match's encounter at the same index.
                ITeamEncounter enc = m_match == null ? null : m_match.GetEncounter(b);
                int pl = bLeft1234 ? order[b].Item1 : order[b].Item2;
                int pr = bLeft1234 ? order[b].Item2 : order[b].Item1;
                // The encounter's scores go in the bold total boxes, and a negative score is left
                // blank.
                string totalL = enc != null && enc.ScoreLeft >= 0 ? enc.ScoreLeft.ToString() : "";
                string totalR = enc != null && enc.ScoreRight >= 0 ? enc.ScoreRight.ToString() : "";

                PrintUtil.DrawStringInBox(gfx, pl.ToString(), boldFont, new RectangleF(bounds.Left, y, posW, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                PrintUtil.DrawStringInBox(gfx, enc != null && enc.FencerLeft != null ? NameBuilder.MakeLongName(enc.FencerLeft) : "", font, new RectangleF(bounds.Left + posW, y, nameW, rowHeight), FTStringAlign.CenterY, FTPens.ThinBlackPen);
                // The touches box is always left empty to be filled in by hand.
                PrintUtil.DrawStringInBox(gfx, "", font, new RectangleF(bounds.Left + posW + nameW, y, scoreW, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                PrintUtil.DrawStringInBox(gfx, totalL, boldFont, new RectangleF(bounds.Left + posW + nameW + scoreW, y, scoreW, rowHeight), FTStringAlign.CenterXY, FTPens.FatBlackPen);
                // The bout number is written unboxed in the centre gap.
                gfx.DrawString((b + 1).ToString(), boldFont, Brushes.Black, new RectangleF(bounds.Left + half, y, numW, rowHeight), FTStringAlign.CenterXY);
                PrintUtil.DrawStringInBox(gfx, totalR, boldFont, new RectangleF(bounds.Right - half, y, scoreW, rowHeight), FTStringAlign.CenterXY, FTPens.FatBlackPen);
                PrintUtil.DrawStringInBox(gfx, "", font, new RectangleF(bounds.Right - half + scoreW, y, scoreW, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                PrintUtil.DrawStringInBox(gfx, enc != null && enc.FencerRight != null ? NameBuilder.MakeLongName(enc.FencerRight) : "", font, new RectangleF(bounds.Right - half + 2 * scoreW, y, nameW, rowHeight), FTStringAlign.CenterY, FTPens.ThinBlackPen);
                PrintUtil.DrawStringInBox(gfx, pr.ToString(), boldFont, new RectangleF(bounds.Right - posW, y, posW, rowHeight), FTStringAlign.CenterXY, FTPens.ThinBlackPen);
                y += rowHeight;
            }
            y += 16;

            string winner = "";
            // A winner is named only when both bout scores are given and one of them records a
            // victory. The left team is checked first.
            if (m_match != null && m_scoreLeft != null && m_scoreRight != null && (m_scoreLeft.Victory || m_scoreRight.Victory))
                winner = m_scoreLeft.Victory ? m_match.TeamLeft.Name : m_match.TeamRight.Name;
            PrintUtil.DrawTitledBox(gfx, false, bounds.Left, y, bounds.Width, 44, 16, Strings.MGTeamMatchPrintDocument_Winner, winner);
            y += 56;
            PrintUtil.DrawTitledBox(gfx, false, bounds.Left, y, bounds.Width / 2, 44, 12, Strings.General_Referee, "");
        }

        /// <summary>
        /// Returns an underlined blank for a sheet with no match, and an empty string when the
        /// match has no fencer at that position.
        /// </summary>
        private string FencerName(int pos)
        {
            if (m_match == null)
                return "________________________";
            EventFencer ef = m_match.PosToFencer(pos);
            return ef == null ? "" : NameBuilder.MakeLongName(ef);
        }
    }
}
