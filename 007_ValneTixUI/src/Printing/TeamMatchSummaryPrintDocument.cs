/*
 * Prints one page per bout in the given list. Each page has the event header with a table and bout
 * line, a box for each side with its name and VDScore, and, when the bout has a team match, one
 * row per encounter. OnBeginPrint resets the bout cursor, and each OnPrintPage takes the next bout
 * and asks for another page while bouts remain. When there is no match, or a side has no team, the
 * bout's competitor stands in for that side.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// One page per finished team match: the two teams, the final score and each encounter of
    /// the match with its fencers and cumulative scores.
    /// </summary>
    internal class TeamMatchSummaryPrintDocument : PrintDocument
    {
        private readonly EliminationRound m_round;
        private readonly List<EliminationBout> m_bouts;
        private bool m_bPreview;
        /// <summary>
        /// This is the index of the next bout to print; OnBeginPrint resets it.
        /// </summary>
        private int m_next;

        public TeamMatchSummaryPrintDocument(EliminationRound er, List<EliminationBout> bouts)
        {
            m_round = er;
            m_bouts = bouts;
            DocumentName = Strings.TeamMatchSummaryPrintDocument_Team_Match_Summary;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_next = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // An empty bout list gives one blank page, because HasMorePages keeps its default of
            // false.
            if (m_next >= m_bouts.Count)
                return;

            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // The index moves forward before drawing, so the HasMorePages check at the end already
            // counts this bout as printed.
            EliminationBout bout = m_bouts[m_next++];
            ITeamMatch match = bout.ITeamMatch;

            // The header is built for each page so every page carries its own table and bout line.
            ReportHeader hdr = Report.GetEventReportHeader(Strings.TeamMatchSummaryPrintDocument_Team_Match_Summary, null, m_round.ParentEvent);
            hdr.AddLine(Strings.TeamMatchSummaryPrintDocument_TableBoutNum,
                TreeTableNameBuilder.BuildLongName(bout.ParentTable, false) + " - " + (bout.BoutIndex + 1));
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, page.Left, page.Top, page.Right, false);

            float half = page.Width / 2;
            Font bigFont = FTFonts.GetSansSerifFont(16, true);
            // A side shows its team name when the match has a team on that side, and otherwise the
            // competitor's name.
            string left = match != null && match.TeamLeft != null ? match.TeamLeft.Name : NameBuilder.BuildName(bout.Competitor1, true);
            string right = match != null && match.TeamRight != null ? match.TeamRight.Name : NameBuilder.BuildName(bout.Competitor2, true);
            // The score is looked up with the same side object whose name is shown, which keeps
            // each name paired with its own score.
            Competitor compLeft = match != null && match.TeamLeft != null ? (Competitor)match.TeamLeft : bout.Competitor1;
            Competitor compRight = match != null && match.TeamRight != null ? (Competitor)match.TeamRight : bout.Competitor2;
            PrintUtil.DrawStringInBox(gfx, left + "   " + bout.GetScore(compLeft).VDScore, bigFont, new RectangleF(page.Left, y, half - 10, 40), FTStringAlign.CenterXY, FTPens.FatBlackPen);
            PrintUtil.DrawStringInBox(gfx, right + "   " + bout.GetScore(compRight).VDScore, bigFont, new RectangleF(page.Left + half + 10, y, half - 10, 40), FTStringAlign.CenterXY, FTPens.FatBlackPen);
            // This moves past the 40-unit boxes plus a 16-unit gap.
            y += 56;

            if (match != null)
            {
                Font font = FTFonts.GetSansSerifFont(11);
                float rowHeight = font.GetHeight(gfx) + 8;
                // A null encounter is skipped without leaving an empty row.
                for (int i = 0; i < match.NumEncounters; i++)
                {
                    ITeamEncounter enc = match.GetEncounter(i);
                    if (enc == null)
                        continue;
                    // The left fencer shows the position then the name, and the right fencer the
                    // name then the position, to suit its right-aligned column; with no fencer
                    // only the position appears.
                    string fl = enc.FencerLeft != null ? enc.GetLeftPosition() + "  " + NameBuilder.MakeLongName(enc.FencerLeft) : enc.GetLeftPosition();
                    string fr = enc.FencerRight != null ? NameBuilder.MakeLongName(enc.FencerRight) + "  " + enc.GetRightPosition() : enc.GetRightPosition();
                    // The score appears only when both sides are zero or more; a negative score on
                    // either side leaves the column blank.
                    string score = enc.ScoreLeft >= 0 && enc.ScoreRight >= 0 ? enc.ScoreLeft + " - " + enc.ScoreRight : "";
                    // The columns are a 36-unit encounter number, the left fencer out to 40% of
                    // the width, the score in the middle 20%, and the right fencer in the last
                    // 40%.
                    gfx.DrawString(enc.EncounterNum.ToString(), font, Brushes.Black, new RectangleF(page.Left, y, 36, rowHeight), FTStringAlign.CenterY);
                    gfx.DrawString(fl, font, Brushes.Black, new RectangleF(page.Left + 40, y, page.Width * 0.4f - 40, rowHeight), FTStringAlign.CenterY);
                    gfx.DrawString(score, FTFonts.GetSansSerifFont(11, true), Brushes.Black, new RectangleF(page.Left + page.Width * 0.4f, y, page.Width * 0.2f, rowHeight), FTStringAlign.CenterXY);
                    gfx.DrawString(fr, font, Brushes.Black, new RectangleF(page.Left + page.Width * 0.6f, y, page.Width * 0.4f, rowHeight), FTStringAlign.RightCenterY);
                    gfx.DrawLine(FTPens.ThinGrayDashedPen, page.Left, y + rowHeight, page.Right, y + rowHeight);
                    y += rowHeight;
                }
            }

            e.HasMorePages = m_next < m_bouts.Count;
        }
    }
}
