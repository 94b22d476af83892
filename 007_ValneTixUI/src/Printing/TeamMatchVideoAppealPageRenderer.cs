/*
 * Draws one printed page for recording video-replay appeals in a team match, filled from the match
 * given to the constructor or, when that match is null, left as a blank form with underlines and
 * code lists to fill in by hand. RenderVideo lays the page out from top to bottom with a running y
 * position: the barcode and the strip and time boxes at the upper right, the report header, the
 * two team names, a header row and the appeal rows drawn by DrawAppealRow, and finally a legend of
 * the codes used in the rows. When the caller asks for a left/right swap and the bout is marked
 * LeftySwapped, the team sides and the side letters in the appeal cells are exchanged together
 * through SwapSideCode, so the cells match the names. Sizes come from the constants at the end of
 * the class, and every instance shares the two static fonts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Renders a Team Match Video Appeal page
    /// </summary>
    internal class TeamMatchVideoAppealPageRenderer
    {
        /// <summary>
        /// Initialize with the given team bout and name
        /// </summary>
        /// <param name="match">The team match</param>
        /// <param name="boutName">The name of the match</param>
        /// <param name="bPreview">Is this being rendered to the screen</param>
        public TeamMatchVideoAppealPageRenderer(ITeamMatch match, string boutName, bool bPreview)
        {
            // The match may be null; RenderVideo checks it before each use and falls back to empty
            // text, underlines or placeholder code lists.
            m_match = match;
            m_boutName = boutName;
            m_bPreview = bPreview;
        }

        /// <summary>
        /// Prints the appeal sheet
        /// </summary>
        /// <param name="ev">Information about the printed page.</param>
        /// <param name="bDoLeftySwap">Do left/right swap if lefty</param>
        public void RenderVideo(PrintPageEventArgs ev, bool bDoLeftySwap)
        {
            // Every later x and y is measured from these bounds; the preview flag is passed on so
            // the bounds suit either the screen or the printer.
            RectangleF pageBounds = PrintUtil.GetPageRectangle(ev, m_bPreview);

            float yPos = pageBounds.Top;
            float xPos = pageBounds.Left;

            // The team name boxes each take half the width less the center gap and 32 more points;
            // for a 750-point page, halfWidth is 357 and teamNameWidth is 325.
            float halfWidth = (pageBounds.Width - kCenterGap) / 2.0f;
            float teamNameWidth = halfWidth - 32.0f;
            // Header rows use this height plus 4 points, and data rows use twice this height so
            // there is room to write in them.
            float appealRowHeight = s_mediumFont.GetHeight(ev.Graphics);

            // With no match, the null-conditional gives a null event, so eventCode stays null and
            // the header is built with no event name.
            FencingEvent fencingEvent = m_match?.ParentBout.ParentRound.ParentEvent;
            string eventCode = fencingEvent == null ? null : EventNameBuilder.BuildEventCode(fencingEvent, true);

            // Draw the barcode and ID num.
            if (m_match != null && m_match.ParentBout.ParentRound.RoundType == RoundType.Elimination)
            {
                // The barcode is right-aligned: its 100-point width ends at the right edge of the
                // page.
                float barcodeX = pageBounds.Left + pageBounds.Width - kBarcodeWidth;
                float barcodeY = yPos;
                if (!String.IsNullOrEmpty(eventCode))
                {
                    // If code exists, drop the barcode down below it.
                    barcodeY += kBoxHeight + 10.0f;
                }
                Barcode128.DrawBarcode128(ev.Graphics, barcodeX, barcodeY, kBarcodeHeight, kBarcodeWidth, true, m_match.QuickID);
                
                // The ID text goes in a box the same size as the barcode, directly under it, so
                // the pair takes 75 points of height.
                RectangleF barcodeNumBox = new RectangleF(barcodeX, barcodeY + kBarcodeHeight, kBarcodeWidth, kBarcodeHeight);
                string idNumStr = String.Format(Properties.Strings.TeamMatchPrintDocument_BoutIDNum, m_match.QuickID);
                ev.Graphics.DrawString(idNumStr, FTFonts.GetSansSerifFont(12, true), Brushes.Black, barcodeNumBox, FTStringAlign.CenterX);
            }


            // Strip num and time boxes
            string stripStr = m_match == null ? "" : m_match.ParentBout.StripNum;
            // The strip and time boxes share the column that starts 250 points from the right
            // edge, which keeps them left of the 100-point barcode column; the time box is stacked
            // one box height below the strip box.
            PrintUtil.DrawTitledBox(ev.Graphics, false, pageBounds.Right - (2.0f * kInfoBoxWidth), yPos, kInfoBoxWidth, kBoxHeight, 16, Properties.Strings.General_Strip, stripStr);

            // The time is left blank when there is no match or the bout has no start time.
            string timeStr = m_match != null && m_match.ParentBout.StartTime.HasValue ? m_match.ParentBout.StartTime.Value.ToShortTimeString() : "";
            PrintUtil.DrawTitledBox(ev.Graphics, false, pageBounds.Right - (2.0f * kInfoBoxWidth), yPos + kBoxHeight, kInfoBoxWidth, kBoxHeight, 16, Properties.Strings.General_Time, timeStr);

            ReportHeader rptHeader = new ReportHeader(Properties.Strings.TeamMatchVideoAppealPageRenderer_Team_Match_Requests_for_Video, 
                                                      fencingEvent == null ? null : EventNameBuilder.Build(fencingEvent), eventCode);

            // A blank form gets underlines to write the tournament and date on, and no Match line.
            if (m_match != null && fencingEvent != null)
            {
                rptHeader.AddLine(Properties.Strings.TeamMatchPrintDocument_Tournament, fencingEvent.ParentTournament.Name);
                rptHeader.AddLine(Properties.Strings.TeamMatchPrintDocument_Date, EventDateBuilder.BuildLongDate(fencingEvent, false));
                rptHeader.AddLine(Properties.Strings.TeamMatchPrintDocument_Match, m_boutName);
            }
            else
            {
                rptHeader.AddLine(Properties.Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
                rptHeader.AddLine(Properties.Strings.TeamMatchPrintDocument_Date, "______________");
            }

            // PrintDocumentHeader returns the y position below the header, which becomes the top
            // of the team name row.
            yPos = PrintUtil.PrintDocumentHeader(ev.Graphics, rptHeader, pageBounds.Left, yPos, pageBounds.Right, false, false);

            // The sides are swapped only when the caller asks for it, a match exists, and its bout
            // is flagged LeftySwapped.
            bool bSwap = m_match != null & bDoLeftySwap && m_match.ParentBout.LeftySwapped;

            Team leftTeam = m_match == null ? null :
                bSwap ? m_match.TeamRight : m_match.TeamLeft;

            Team rightTeam = m_match == null ? null :
                bSwap ? m_match.TeamLeft : m_match.TeamRight;

            string leftTeamStr = leftTeam == null ? "" : leftTeam.Name;
            RectangleF leftTeamRect = new RectangleF(xPos, yPos, teamNameWidth, kTeamNameHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, leftTeamStr, s_bigFont, leftTeamRect, FTStringAlign.CenterXY, Pens.Black);

            // "vs."
            RectangleF vsRect = new RectangleF(xPos + teamNameWidth, yPos, pageBounds.Width - teamNameWidth - teamNameWidth, kTeamNameHeight);
            // The "vs." text fits into the space between the two name boxes; on a 750-point page
            // with 325-point name boxes, that space is 100 points wide.
            PrintUtil.FitStringInRect(ev.Graphics, "vs.", s_bigFont, vsRect, FTStringAlign.CenterXY);
            // The right team box is aligned to the right edge of the page, not placed straight
            // after the vs. box.
            xPos = pageBounds.Right - teamNameWidth;

            string rightTeamStr = rightTeam == null ? "" : rightTeam.Name;
            RectangleF rightTeamRect = new RectangleF(xPos, yPos, teamNameWidth, kTeamNameHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, rightTeamStr, s_bigFont, rightTeamRect, FTStringAlign.CenterXY, Pens.Black);

            // The next row starts below the names plus a 15-point gap.
            yPos += kTeamNameHeight + kVertGapHeight;

            yPos += DrawAppealHeader(ev.Graphics, pageBounds.Left, yPos, appealRowHeight + 4.0f);   // Just a little more room

            // Incomplete bouts and blank forms get 20 rows, so appeals can be added by hand.
            int numAppeals = 20;
            // A completed bout with 3 recorded appeals prints 3 rows, and one with an empty list
            // prints none; more than 20 appeals still prints only 20.
            if (m_match != null && m_match.ParentBout.VideoAppeals != null && m_match.ParentBout.Completed)
            {
                // If there is a signed result, just print up to how many occurred.
                numAppeals = Math.Min(numAppeals, m_match.ParentBout.VideoAppeals.Count);
            }

            for (int appealIdx = 0; appealIdx < Math.Min(20, numAppeals); appealIdx++)
            {
                VideoAppeal appeal = null;
                if (m_match != null && m_match.ParentBout.VideoAppeals != null)
                {
                    // ElementAtOrDefault returns null past the end of the list, so the remaining
                    // rows print the placeholder code lists, meant to be circled by hand.
                    appeal = m_match.ParentBout.VideoAppeals.ElementAtOrDefault(appealIdx);
                }

                yPos += DrawAppealRow(
                          ev.Graphics,
                          pageBounds.Left,
                          yPos,
                          2.0f * appealRowHeight,
                          (appealIdx + 1).ToString(),
                          appeal?.Score ?? "",
                         appeal == null ? "FL  FR  Ref  VR  DT" : SwapSideCode(VideoAppeal.GetRequestorString(appeal.RequestBy), bSwap),
                         appeal == null ? "L  R  S  N  A" : SwapSideCode(VideoAppeal.GetOpinionString(appeal.RefOpinion), bSwap),
                         appeal == null ? "L  R  S  N  A" : SwapSideCode(VideoAppeal.GetOpinionString(appeal.VidOpinion), bSwap),
                         appeal == null ? "L  R  S  N  A" : SwapSideCode(VideoAppeal.GetOpinionString(appeal.FinalDecision), bSwap));

            }

            // Draw legend...

            float legendHeight = 3 * kLegendRowHeight;
            // The legend box starts 50 points below the last appeal row.
            float legendYPos = yPos + 50.0f;
            RectangleF legendRect = new RectangleF(pageBounds.Left, yPos, pageBounds.Width, appealRowHeight);

            // The legend box is 3 rows of 14 points: the title row, then the ten codes in two rows
            // of five.
            ev.Graphics.DrawRectangle(FTPens.ThinBlackPen, legendRect.Left, legendYPos, legendRect.Width, legendHeight);

            Font legendFont = FTFonts.GetSansSerifFont(10, true);
            Font legendDescFont = FTFonts.GetSansSerifFont(10, false);
            ev.Graphics.DrawString(Properties.Strings.ORISPrintDocument_Legend, legendFont, Brushes.Black, legendRect.Left + 2, legendYPos + 2);

            float xP = legendRect.Left + 2;
            float yP = legendYPos + kLegendRowHeight;

            // Each legend entry gets a fifth of the page width; its description starts 30 points
            // after its code.
            float column = legendRect.Width / 5;

            Dictionary<string, string> legendDict = new Dictionary<string, string>();
            legendDict.Add("FL", "Fencer Left");
            legendDict.Add("FR", "Fencer Right");
            legendDict.Add("Ref", "Referee");
            legendDict.Add("VR", "Video Ref");
            legendDict.Add("DT", "Decisive Touch");
            legendDict.Add("L", "Touch Left");
            legendDict.Add("R", "Touch Right");
            legendDict.Add("S", "Simultaneous");
            legendDict.Add("N", "No touch/annulment");
            legendDict.Add("A", "Abstain");

            List<string> legendOrder = legendDict.Keys.ToList();
            int colCount = 0;

            for (int i = 0; i < legendOrder.Count; i++)
            {
                string key = legendOrder[i];

                ev.Graphics.DrawString(key, legendFont, Brushes.Black, xP, yP);
                ev.Graphics.DrawString(legendDict[key], legendDescFont, Brushes.Black, xP + 30, yP);

                colCount++;

                // After the fifth entry in a row, drawing goes back to the left margin and moves
                // down one legend row.
                if (colCount == 5)
                {
                    colCount = 0;
                    xP = legendRect.Left + 2;
                    yP += kLegendRowHeight;
                }
                else
                {
                    xP += column;
                }
            }
        }

        /// <summary>
        /// Exchanges the left and right legend codes when the sides are swapped.
        /// </summary>
        private static string SwapSideCode(string code, bool bSwap)
        {
            // Only the exact codes FL, FR, L and R are exchanged; any other string, including the
            // multi-code placeholder lists, is returned unchanged.
            if (!bSwap)
                return code;
            switch (code)
            {
                case "FL": return "FR";
                case "FR": return "FL";
                case "L": return "R";
                case "R": return "L";
                default: return code;
            }
        }

        float DrawAppealHeader(Graphics gfx, float xPos, float yPos, float height)
        {
            // The header reuses the row layout, so its column edges line up exactly with the data
            // rows below it.
            return DrawAppealRow(gfx, xPos, yPos, height, "Appeal #", Properties.Strings.General_Score, "Requestor",
                    "Referee Opinion", "Video Opinion", "Final Decision");
        }

        float DrawAppealRow(Graphics gfx, float xPos, float yPos, float height, string appealNum, string score, string requestor,
            string refOpinion, string videoOpinion, string finalOpinion)
        {
            // Each column x is the previous one plus its width; the widths are 50, 100, 150, 150,
            // 150 and 150, so a row spans 750 points from xPos.
            float num_x = xPos;
            float score_x = num_x + kAppealNumWidth;
            float requestor_x = score_x + kAppealScoreWidth;
            float refOpinion_x = requestor_x + kRequestorWidth;
            float videoOpinion_x = refOpinion_x + kDecisionWidth;
            float finalOpinion_x = videoOpinion_x + kDecisionWidth;

            Pen p = Pens.Black;

            RectangleF rect = new RectangleF(num_x, yPos, kAppealNumWidth, height);
            PrintUtil.DrawStringInBox(gfx, appealNum, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            rect = new RectangleF(score_x, yPos, kAppealScoreWidth, height);
            PrintUtil.DrawStringInBox(gfx, score, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            rect = new RectangleF(requestor_x, yPos, kRequestorWidth, height);
            PrintUtil.DrawStringInBox(gfx, requestor, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            rect = new RectangleF(refOpinion_x, yPos, kDecisionWidth, height);
            PrintUtil.DrawStringInBox(gfx, refOpinion, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            rect = new RectangleF(videoOpinion_x, yPos, kDecisionWidth, height);
            PrintUtil.DrawStringInBox(gfx, videoOpinion, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            rect = new RectangleF(finalOpinion_x, yPos, kDecisionWidth, height);
            PrintUtil.DrawStringInBox(gfx, finalOpinion, s_mediumFont, rect, FTStringAlign.CenterXY, p);

            // The row height is returned so callers can add it to their running y position.
            return height;
        }

        /// <summary>
        /// These are set once in the constructor and read by RenderVideo.
        /// </summary>
        ITeamMatch m_match;
        string m_boutName;
        bool m_bPreview;

        /// <summary>
        /// These layout sizes are in page units; kBoxHeight also sets how far the barcode drops
        /// when an event code is shown.
        /// </summary>
        const float kCenterGap = 36.0f;
        const float kTeamNameHeight = 50.0f;
        const float kVertGapHeight = 15.0f;
        const float kBoxHeight = 37.5f;
        const float kInfoBoxWidth = 125.0f;

        /// <summary>
        /// The appeal column widths and the barcode width are all multiples of this 50-point unit,
        /// so changing it rescales the whole table and the barcode.
        /// </summary>
        const float kAppealNumWidth = 50;
        const float kAppealScoreWidth = 2 * kAppealNumWidth;
        const float kRequestorWidth = 3 * kAppealNumWidth;
        const float kDecisionWidth = 3 * kAppealNumWidth;

        const float kLegendRowHeight = 14.0f;

        const float kBarcodeWidth = 2 * kAppealNumWidth;
        const float kBarcodeHeight = 37.5f;

        /// <summary>
        /// The fonts are static, so they are created once and shared by every renderer instance.
        /// </summary>
        static Font s_bigFont = FTFonts.GetSansSerifFont(22, true);
        static Font s_mediumFont = FTFonts.GetSansSerifFont(14, false);
    }
}
