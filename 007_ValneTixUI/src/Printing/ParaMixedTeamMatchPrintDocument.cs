/*
 * Prints a para mixed team match scoresheet as a set number of portrait scoresheet pages,
 * optionally followed by one video appeal page drawn by TeamMatchVideoAppealPageRenderer.
 * OnBeginPrint resets the page counter and builds a new video renderer for each print run.
 * OnPrintPage then compares that counter with the copy count to choose which page to draw.
 * RenderScoresheet lays the sheet out top to bottom on a running y position: header, team names,
 * rosters, two mirrored four-row score tables, notes and final score boxes, then winner, captain
 * and referee signature boxes. When the bout is lefty-swapped, the teams and each encounter's
 * sides and scores are mirrored, so the left column shows the match's right team.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;
using ValneTix.UI.Reports;
using ValneTix.Model.Core;
using Team = ValneTix.Model.Core.Team;

namespace ValneTix.UI.Printing
{
    class ParaMixedTeamMatchPrintDocument : PrintDocument
    {
        /// <summary>
        /// Set in OnBeginPrint from the print action; passed to the page rectangle and to the video
        /// renderer.
        /// </summary>
        private bool m_bPreview;
        private ParaMixedTeamMatch m_match;
        /// <summary>
        /// Bout scores in the match's own left/right orientation, not the printed one; either may
        /// be null, and then no victory string or winner is printed.
        /// </summary>
        private BoutScore m_scoreLeft;
        private BoutScore m_scoreRight;
        private string m_boutName;
        private bool m_bIncludeVideo;
        /// <summary>
        /// Number of scoresheet pages to print before the optional video page.
        /// </summary>
        private int m_numCopies;
        /// <summary>
        /// Counts the scoresheet pages already printed in the current run; OnBeginPrint resets it
        /// so printing the same document again starts over.
        /// </summary>
        private int m_curPageNum;
        /// <summary>
        /// Rebuilt in every OnBeginPrint, so it follows the preview flag of that run.
        /// </summary>
        private TeamMatchVideoAppealPageRenderer m_videoRenderer;

        // coordinate variables
        private static Font s_bigFont = FTFonts.GetSansSerifFont(22, true);
        /// <summary>
        /// The fonts are static, so every instance of this document shares them.
        /// </summary>
        private static Font s_mediumFont = FTFonts.GetSansSerifFont(14);
        private static Font s_smallFont = FTFonts.GetSansSerifFont(10);

        /// <summary>
        /// Cell widths in page units for each score row; a row is Num + name + Video + Touches +
        /// Score. kVideoWidth equals kNumWidth, which the notes box width below depends on.
        /// </summary>
        private const float kNumWidth = 32.0f;
        private const float kScoreWidth = 50.0f;
        private const float kVideoWidth = 32.0f;
        private const float kTouchesWidth = 64.0f;
        /// <summary>
        /// Horizontal gap between the two team columns; it also holds the bout numbers 1 to 4.
        /// </summary>
        private const float kCenterGap = 36;
        private const float kTeamNameHeight = 50;
        private const float kPenaltiesHeight = 75;
        private const float kRefRowHeight = 42;
        private const float kVertGapHeight = 15;

        /// <summary>
        /// Barcode size, also reused as the height of each strip and time box.
        /// </summary>
        private const float kBarcodeWidth = 100;
        const float kBarcodeHeight = 37.5f;

        /// <summary>
        /// Only stores the inputs; no printing state exists until OnBeginPrint runs.
        /// </summary>
        public ParaMixedTeamMatchPrintDocument(ParaMixedTeamMatch match, BoutScore bsLeft, BoutScore bsRight, string boutName, int numCopies, bool bIncludeVideo)
        {
            m_match = match;

            m_scoreLeft = bsLeft;
            m_scoreRight = bsRight;

            m_boutName = boutName;
            m_numCopies = numCopies;
            m_bIncludeVideo = bIncludeVideo;

            DocumentName = Strings.TeamMatchPrintDocument_TeamMatchScoresheet;
        }

        /// <summary>
        /// PrintToPreview is the only action that counts as preview.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            if (e.PrintAction == PrintAction.PrintToPreview)
            {
                m_bPreview = true;
            }
            else
            {
                m_bPreview = false;
            }

            // Restarting at zero makes the next page a scoresheet, even if this document object
            // was printed before.
            m_curPageNum = 0;
            // A new renderer is built for each run so it gets the preview flag of that run.
            m_videoRenderer = new TeamMatchVideoAppealPageRenderer(m_match, m_boutName, m_bPreview);

            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            // Forces portrait on every page, whatever the printer default is.
            ev.PageSettings.Landscape = false;

            base.OnQueryPageSettings(ev);
        }

        /// <summary>
        /// Example with 2 copies and video on: page 1 draws a sheet, counter 1, more pages; page 2
        /// draws a sheet, counter 2, more pages because of video; page 3 draws the video page and
        /// stops. With 0 copies, the first call draws the video page.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs ev)
        {
            if (m_curPageNum < m_numCopies)
            {
                RenderScoresheet(ev);
                m_curPageNum++;
                ev.HasMorePages = m_curPageNum < m_numCopies || m_bIncludeVideo;
            }
            else
            {
                m_videoRenderer.RenderVideo(ev, true);
                ev.HasMorePages = false;
            }
        }

        private void RenderScoresheet(PrintPageEventArgs ev)
        {
            // All later positions are derived from this printable rectangle, which depends on
            // preview mode.
            var ar = PrintUtil.GetPageRectangle(ev, m_bPreview);

            // setup some individual render margins
            float yPos = ar.Top;
            float xPos = ar.Left;
            // Example: ar.Width 750 gives colWidth (750 - 36) / 2 = 357 and nameWidth 357 - 32 =
            // 325.
            float colWidth = (ar.Width - kCenterGap) / 2;
            float nameWidth = colWidth - kNumWidth;
            // One medium-font line; score rows are three of these tall and header rows are this
            // plus 4.
            float rowHeight = s_mediumFont.GetHeight(ev.Graphics);

            var e = m_match.ParentBout.ParentRound.ParentEvent;
            string eventCode = EventNameBuilder.BuildEventCode(e, true);

            // Only elimination rounds get the QuickID barcode at the top right, with the bout ID
            // text centered in a box of the same size below it.
            if (m_match.ParentBout.ParentRound.RoundType == RoundType.Elimination)
            {
                var barcodeX = ar.Left + ar.Width - kBarcodeWidth;
                var barcodeY = yPos;
                // With a non-empty event code, the barcode moves down by one barcode height plus
                // 10.
                if (!string.IsNullOrEmpty(eventCode)) barcodeY += kBarcodeHeight + 10;
                Barcode128.DrawBarcode128(ev.Graphics, barcodeX, barcodeY, kBarcodeHeight, kBarcodeWidth, true, m_match.QuickID);

                var rBarcode = new RectangleF(barcodeX, barcodeY + kBarcodeHeight, kBarcodeWidth, kBarcodeHeight);
                var boutId = string.Format(Strings.TeamMatchPrintDocument_BoutIDNum, m_match.QuickID);
                ev.Graphics.DrawString(boutId, FTFonts.GetSansSerifFont(12, true), Brushes.Black, rBarcode, FTStringAlign.CenterX);
            }

            // draw the Strip and Start Time
            PrintUtil.DrawTitledBox(ev.Graphics, false, ar.Right - 250, yPos, 125, kBarcodeHeight, 16, Strings.General_Strip, m_match.ParentBout.StripNum);
            // An unset start time prints an empty time box; both boxes are 125 wide, placed 250
            // units from the right edge and stacked.
            string start = (m_match.ParentBout.StartTime.HasValue ? m_match.ParentBout.StartTime.Value.ToShortTimeString() : "");
            PrintUtil.DrawTitledBox(ev.Graphics, false, ar.Right - 250, yPos + kBarcodeHeight, 125, kBarcodeHeight, 16, Strings.General_Time, start);


            // print header
            var header = new ReportHeader(Strings.TeamMatchPrintDocument_TeamMatchScoresheet, EventNameBuilder.Build(e), eventCode);
            header.AddLine(Strings.TeamMatchPrintDocument_Tournament, e.ParentTournament.Name);
            header.AddLine(Strings.TeamMatchPrintDocument_Date, EventDateBuilder.BuildLongDate(e, false));
            header.AddLine(Strings.TeamMatchPrintDocument_Match, m_boutName);
            // PrintDocumentHeader returns the y just below the header, and the layout continues
            // from there.
            yPos = PrintUtil.PrintDocumentHeader(ev.Graphics, header, ar.Left, yPos, ar.Right, false, false);

            // Determine which side we are printing for
            bool lefty = m_match.ParentBout.LeftySwapped;

            // figure out who's on which side
            var teamLeft = (lefty ? m_match.TeamRight : m_match.TeamLeft);
            // When LeftySwapped is set, the match's right team is printed in the left column; each
            // encounter's fencers and scores are swapped the same way below.
            var teamRight = (lefty ? m_match.TeamLeft : m_match.TeamRight);

            // draw the team names at the top
            var r = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, teamLeft.Name, s_bigFont, r, FTStringAlign.CenterXY, Pens.Black);
            // Seeds are shown only when the event does not use pool results, and only when they
            // are positive.
            if (!m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
            {
                int iSeed = GetInitialSeed(teamLeft);
                if (iSeed > 0)
                {
                    // draw initial seed in lower corner
                    ev.Graphics.DrawString(iSeed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black, r, FTStringAlign.BottomRight);
                }
            }

            // The "vs." box fills the space between the two name boxes, which is kCenterGap + 2 *
            // kNumWidth = 100 wide.
            var r2 = new RectangleF(xPos + nameWidth, yPos, ar.Width - nameWidth - nameWidth, kTeamNameHeight);
            PrintUtil.FitStringInRect(ev.Graphics, "vs.", s_bigFont, r2, FTStringAlign.CenterXY);


            // The right name box ends flush with the right edge of the printable area.
            xPos = ar.Right - nameWidth;
            r = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);

            PrintUtil.DrawStringInBox(ev.Graphics, teamRight.Name, s_bigFont, r, FTStringAlign.CenterXY, Pens.Black);
            if (!m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
            {
                int iSeed = GetInitialSeed(teamRight);
                if (iSeed > 0)
                {
                    ev.Graphics.DrawString(iSeed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black, r, FTStringAlign.BottomRight);
                }
            }
            yPos += kTeamNameHeight;

            // Roster block: four rows per team, in the fixed order men A, men B, women A, women B,
            // which the label array matches.
            yPos += 12;
            //right side of the header
            //men's A
            var mra = m_match.GetFencer(teamRight, GenderMix.Mens, WheelchairCategory.A);
            //men's B
            var mrb = m_match.GetFencer(teamRight, GenderMix.Mens, WheelchairCategory.B);
            //women's A
            var fra = m_match.GetFencer(teamRight, GenderMix.Womens, WheelchairCategory.A);
            //women's B
            var frb = m_match.GetFencer(teamRight, GenderMix.Womens, WheelchairCategory.B);

            //full name and left handedness
            string[] rtext = {
                NameBuilder.MakeLongNameWithHand(mra),
                NameBuilder.MakeLongNameWithHand(mrb),
                NameBuilder.MakeLongNameWithHand(fra),
                NameBuilder.MakeLongNameWithHand(frb) };

            //left side of the header
            //men's A
            var mla = m_match.GetFencer(teamLeft, GenderMix.Mens, WheelchairCategory.A);
            //men's B
            var mlb = m_match.GetFencer(teamLeft, GenderMix.Mens, WheelchairCategory.B);
            //women's A
            var fla = m_match.GetFencer(teamLeft, GenderMix.Womens, WheelchairCategory.A);
            //women's B
            var flb = m_match.GetFencer(teamLeft, GenderMix.Womens, WheelchairCategory.B);

            //full name and left handedness
            string[] ltext = {
                NameBuilder.MakeLongNameWithHand(mla),
                NameBuilder.MakeLongNameWithHand(mlb),
                NameBuilder.MakeLongNameWithHand(fla),
                NameBuilder.MakeLongNameWithHand(flb) };

            // Same index order as ltext and rtext.
            string[] labels = { "M(A):", "M(B):", "F(A):", "F(B):" };

            // Each row draws both teams at the same height; names start 50 units after their
            // label, and the row advances by one line plus 1.
            for (int i = 0; i < 4; i++)
            {
                ev.Graphics.DrawString(labels[i], s_mediumFont, Brushes.Black, ar.Left, yPos);
                ev.Graphics.DrawString(ltext[i], s_mediumFont, Brushes.Black, ar.Left + 50, yPos);
                ev.Graphics.DrawString(labels[i], s_mediumFont, Brushes.Black, ar.Right - nameWidth, yPos);
                ev.Graphics.DrawString(rtext[i], s_mediumFont, Brushes.Black, ar.Right - nameWidth + 50, yPos);
                yPos += rowHeight + 1;
            }

            yPos += 12;

            // yLeft is kept so the right table, the bout numbers and the left table all start at
            // the same height.
            float yLeft = yPos;
            float xLeftNum = ar.Left;
            float xLeftName = xLeftNum + kNumWidth;
            // nameWidth2 makes a full row exactly one column wide. Example with colWidth 357: 357
            // - 32 - 32 - 64 - 50 = 179, and 32 + 179 + 32 + 64 + 50 = 357.
            float nameWidth2 = colWidth - kNumWidth - kNumWidth - kTouchesWidth - kScoreWidth;
            float xLeftVideo = xLeftName + nameWidth2;
            float xLeftTouches = xLeftVideo + kVideoWidth;
            float xLeftScore = xLeftTouches + kTouchesWidth;

            // DrawScoreHeader returns the row height, so yPos moves below the header.
            yPos += DrawScoreHeader(ev.Graphics, yPos, rowHeight + 4, xLeftNum, xLeftName, nameWidth2, xLeftVideo, xLeftTouches, xLeftScore);
            // enter the myriad scores
            for (int i = 0; i < 4; ++i)
            {
                var encounter = m_match.GetEncounter(i);
                var fencer = (lefty ? encounter.FencerRight : encounter.FencerLeft);
                var sGC = GetGenderAndCategory(fencer);
                var sName = NameBuilder.MakeLongName(fencer);
                string touchNum = "";
                string sScore = "";
                // Encounter scores are running team totals, and -1 means not yet scored. The
                // touches cell is this total minus the previous encounter's total. Example: totals
                // 5 then 12 give touches 5 then 7.
                int scoreThis = (lefty ? encounter.ScoreRight : encounter.ScoreLeft);

                // score
                if (scoreThis != -1)
                {
                    // If the previous total is -1, the touches cell stays blank while the running
                    // total is still printed.
                    int scoreLast = -1;
                    if (i > 0)
                    {
                        var encPrev = m_match.GetEncounter(i - 1);
                        int prevScore = (lefty ? encPrev.ScoreRight : encPrev.ScoreLeft);

                        if (prevScore != -1)
                        {
                            scoreLast = scoreThis - prevScore;
                        }
                    }
                    else { scoreLast = scoreThis; }

                    // touch number
                    if (scoreLast != -1)
                    {
                        touchNum = scoreLast.ToString();
                    }

                    sScore = scoreThis.ToString();
                }

                // Score rows are three medium lines tall; the video cell is always left blank for
                // handwriting.
                yPos += DrawScoreRow(ev.Graphics, yPos, rowHeight * 3,
                    xLeftNum, sGC, xLeftName, nameWidth2, sName, xLeftVideo, "",
                    xLeftTouches, touchNum, xLeftScore, sScore);
            }

            yPos += kVertGapHeight;

            string sVictoryString = "";
            // A victory string is printed only when both scores exist and neither is undetermined;
            // it is taken from the team shown in this column.
            if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
            {
                sVictoryString = (lefty ? m_scoreRight.VDScore : m_scoreLeft.VDScore);
            }
            // The notes box spans Num, name and Video, which gives kNumWidth + nameWidth2 +
            // kNumWidth because the video cell is as wide as the number cell. The final score box
            // starts at the Touches column. The returned height is ignored, because the right
            // table restarts at yLeft.
            DrawNotesAndFinalScoreBox(teamLeft, ev.Graphics, yPos, kPenaltiesHeight, xLeftNum,
                kNumWidth + nameWidth2 + kNumWidth, xLeftTouches, sVictoryString);

            // The right table mirrors the left one inward from ar.Right. With a 750-wide area at
            // 0: Num 718, name 539, Video 507, Touches 443, and Score 393, which is ar.Right -
            // colWidth.
            yPos = yLeft;
            float yRight = yPos;
            float xRightNum = ar.Right - kNumWidth;
            float xRightName = xRightNum - nameWidth2;
            float xRightVideo = xRightName - kVideoWidth;
            float xRightTouches = xRightVideo - kTouchesWidth;
            float xRightScore = ar.Right - colWidth;

            yPos += DrawScoreHeader(ev.Graphics, yPos, rowHeight + 4, xRightNum, xRightName, nameWidth2, xRightVideo, xRightTouches, xRightScore);
            // enter the myriad scores
            for (int i = 0; i < 4; ++i)
            {
                var encounter = m_match.GetEncounter(i);
                var fencer = (lefty ? encounter.FencerLeft : encounter.FencerRight);
                var sGC = GetGenderAndCategory(fencer);
                var sName = NameBuilder.MakeLongName(fencer);
                string touchNum = "";
                string sScore = "";
                if (encounter != null)
                {
                    // Same running-total rule as the left table, with the sides swapped.
                    int scoreThis = (lefty ? encounter.ScoreLeft : encounter.ScoreRight);
                    // print score
                    if (scoreThis != -1)
                    {
                        int scoreLast = -1;
                        if (i > 0)
                        {
                            var encPrev = m_match.GetEncounter(i - 1);
                            int prevScore = (lefty ? encPrev.ScoreLeft : encPrev.ScoreRight);

                            if (prevScore != -1)
                            {
                                scoreLast = scoreThis - prevScore;
                            }
                        }
                        else
                        {
                            scoreLast = scoreThis;
                        }

                        // touch number
                        if (scoreLast != -1)
                        {
                            touchNum = scoreLast.ToString();
                        }

                        sScore = scoreThis.ToString();
                    }
                }

                yPos += DrawScoreRow(ev.Graphics, yPos, rowHeight * 3,
                    xRightNum, sGC, xRightName, nameWidth2, sName, xRightVideo, "",
                    xRightTouches, touchNum, xRightScore, sScore);
            }

            yPos += kVertGapHeight;

            sVictoryString = "";
            if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
            {
                sVictoryString = (lefty ? m_scoreLeft.VDScore : m_scoreRight.VDScore);
            }
            // This time yPos moves below the notes box; the box starts at xRightVideo, so with the
            // example widths it ends exactly at ar.Right (507 + 243 = 750).
            yPos += DrawNotesAndFinalScoreBox(teamRight, ev.Graphics, yPos, kPenaltiesHeight, xRightVideo,
                kNumWidth + nameWidth2 + kNumWidth, xRightScore, sVictoryString);

            yPos += kVertGapHeight;

            // Bout numbers 1 to 4 are centered in the center gap, starting one header row below
            // yLeft and stepping one score row at a time.
            float yLine = yLeft + rowHeight + 4;
            for (int i = 0; i < 4; ++i)
            {
                var rect = new RectangleF(ar.Left + colWidth, yLine, ar.Width - (colWidth * 2), rowHeight * 3);
                PrintUtil.DrawStringInRect(ev.Graphics, false, (i + 1).ToString(), rect, 12, true, false, FTStringAlign.CenterXY, true);
                yLine += rowHeight * 3;
            }

            // The bottom area uses four quarter-width columns: winner and captains in the left
            // two, referees in the right two.
            float colWidth2 = ar.Width / 4;
            // A captain cell falls back to the team name when no captain is set.
            string teamLeftCaptain = ((string.IsNullOrEmpty(teamLeft.Captain)) ? teamLeft.Name : teamLeft.Captain);
            string teamRightCaptain = ((string.IsNullOrEmpty(teamRight.Captain)) ? teamRight.Name : teamRight.Captain);
            string ref1 = (m_match.ParentBout.Referee1 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee1.Person));
            string ref2 = (m_match.ParentBout.Referee2 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee2.Person));
            string ref3 = (m_match.ParentBout.Referee3 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee3.Person));
            string ref4 = (m_match.ParentBout.Referee4 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee4.Person));

            RectangleF area;
            string winnerName = "";
            // The Victory flags follow the match orientation, so when lefty the left score's
            // victory belongs to the team printed on the right. The winner stays empty if no score
            // has Victory set or either score is null.
            if (m_scoreLeft != null && m_scoreRight != null)
            {
                if (lefty)
                {
                    if (m_scoreLeft.Victory)
                    { winnerName = teamRight.Name; }
                    else if (m_scoreRight.Victory)
                    { winnerName = teamLeft.Name; }
                }
                else
                {
                    if (m_scoreLeft.Victory)
                    { winnerName = teamLeft.Name; }
                    else if (m_scoreRight.Victory)
                    { winnerName = teamRight.Name; }
                }
            }

            // draw the winner box
            float variableHeight = yPos;
            // variableHeight keeps the top of the winner box so the referee block can start at the
            // same height.
            const float winnerHeight = 84.0f;
            area = new RectangleF(ar.Left, yPos, colWidth2 + colWidth2, winnerHeight);
            ev.Graphics.DrawRectangle(Pens.Black, area.Left, area.Top, area.Width, area.Height);
            ev.Graphics.DrawString(Strings.MGTeamMatchPrintDocument_Winner, s_smallFont, Brushes.Black, ar.Left + 2, yPos + 2);
            PrintUtil.DrawStringInBox(ev.Graphics, winnerName, s_bigFont, area, FTStringAlign.CenterXY, Pens.Black);
            // The captain header and the two captain rows go directly under the winner box.
            yPos += winnerHeight;

            // draw the Caption and Signature Headers
            area = new RectangleF(ar.Left, yPos, colWidth2, rowHeight + 4);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Captains, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            yPos += area.Height;

            // draw the Caption and Signature boxes
            area = new RectangleF(ar.Left, yPos, colWidth2, kRefRowHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, teamLeftCaptain, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);

            // Offset(-colWidth2, height) returns to the first quarter column, one row lower.
            area.Offset(-colWidth2, area.Height);
            PrintUtil.DrawStringInBox(ev.Graphics, teamRightCaptain, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);

            // The referee block restarts at the winner box top, with four referee rows, each
            // beside an empty signature cell.
            yPos = variableHeight;
            // draw the Referee and Signature Headers
            area = new RectangleF(ar.Left + colWidth2 + colWidth2, yPos, colWidth2, rowHeight + 4);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Referees, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
            yPos += area.Height;

            // draw the Referee and Signature boxes
            area = new RectangleF(ar.Left + colWidth2 + colWidth2, yPos, colWidth2, kRefRowHeight);
            // The number passed in selects the title: 1 and 2 print as referees, 3 and 4 as
            // assists.
            DrawRefereeBox(ev.Graphics, ref1, area, 1, (m_match == null ? null : m_match.ParentBout.Referee1));
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);

            area.Offset(-colWidth2, area.Height);
            DrawRefereeBox(ev.Graphics, ref2, area, 2, (m_match == null ? null : m_match.ParentBout.Referee2));
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);

            area.Offset(-colWidth2, area.Height);
            DrawRefereeBox(ev.Graphics, ref3, area, 3, (m_match == null ? null : m_match.ParentBout.Referee3));
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);

            area.Offset(-colWidth2, area.Height);
            DrawRefereeBox(ev.Graphics, ref4, area, 4, (m_match == null ? null : m_match.ParentBout.Referee4));
            area.Offset(colWidth2, 0.0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area, FTStringAlign.CenterY, Pens.Black);
        }

        /// <summary>
        /// Gives "M" or "F" followed by the IWAS classification in parentheses, e.g. "M(B)"; this
        /// is the text of the score row's number cell.
        /// </summary>
        private string GetGenderAndCategory(EventFencer f)
        {
            return string.Format("{0}({1})", (f.Fencer.IsMale ? "M" : "F"), f.Fencer.IWASClassification.ToString());
        }

        /// <summary>
        /// Takes the seed from the event's second round, or 0 when the event has fewer than two
        /// rounds; callers print only positive seeds.
        /// </summary>
        private int GetInitialSeed(Competitor c)
        {
            var r = m_match.ParentBout.ParentRound.ParentEvent.Rounds.Skip(1).FirstOrDefault();
            if (r == null) return 0;

            return r.GetSeed(c).Value;
        }

        /// <summary>
        /// The header is an ordinary score row whose cells hold column titles instead of values.
        /// </summary>
        private float DrawScoreHeader(Graphics gfx, float yPos, float height, float xNum, float xName, float nameWidth, float xVideo, float xTouches, float xScore)
        {
            return DrawScoreRow(gfx, yPos, height, xNum, "#",
                    xName, nameWidth, Strings.TeamMatchPrintDocument_Fencer,
                    xVideo, Strings.General_Video,
                    xTouches, Strings.TeamMatchPrintDocument_Touches,
                    xScore, Strings.TeamMatchPrintDocument_Score);
        }

        /// <summary>
        /// Draws the five bordered cells of one row at the given x positions, all at yPos and the
        /// same height. It returns that height so callers can advance yPos.
        /// </summary>
        private float DrawScoreRow(Graphics gfx, float yPos, float height,
            float xNum, string numStr, float xName, float nameWidth, string nameStr,
            float xVideo, string videoStr,
            float xTouches, string touchesStr,
            float xScore, string scoreStr)
        {
            var pen = Pens.Black;

            var r = new RectangleF(xNum, yPos, kNumWidth, height);
            PrintUtil.DrawStringInBox(gfx, numStr, s_mediumFont, r, FTStringAlign.CenterXY, pen);

            r = new RectangleF(xName, yPos, nameWidth, height);
            PrintUtil.DrawStringInBox(gfx, nameStr, s_mediumFont, r, FTStringAlign.CenterY, pen);

            r = new RectangleF(xVideo, yPos, kVideoWidth, height);
            PrintUtil.DrawStringInBox(gfx, videoStr, s_mediumFont, r, FTStringAlign.CenterXY, pen);

            r = new RectangleF(xTouches, yPos, kTouchesWidth, height);
            PrintUtil.DrawStringInBox(gfx, touchesStr, s_mediumFont, r, FTStringAlign.CenterXY, pen);

            r = new RectangleF(xScore, yPos, kScoreWidth, height);
            PrintUtil.DrawStringInBox(gfx, scoreStr, s_mediumFont, r, FTStringAlign.CenterXY, pen);

            return height;
        }


        /// <summary>
        /// Draws an outlined Notes box listing each team fencer's athlete notes, one small-font
        /// line each, as "LASTNAME: TYPE - note". Beside it goes a Final Score box of touches plus
        /// score width, which shows scoreStr in the big font. The method returns height.
        /// </summary>
        private float DrawNotesAndFinalScoreBox(Team team, Graphics gfx, float yPos, float height,
            float xPenalty, float penaltyWidth, float xScore, string scoreStr)
        {
            var pen = Pens.Black;

            gfx.DrawRectangle(pen, xPenalty, yPos, penaltyWidth, height);
            gfx.DrawString(Strings.SeedOrderReport_Notes, s_smallFont, Brushes.Black, xPenalty + 2, yPos + 2);

            if (team != null)
            {
                // Notes start one small-font line below the box title, leaving that line for the
                // title.
                float noteYPos = yPos + s_smallFont.Height;
                foreach (var ef in team.EventFencers)
                {
                    var notes = team.ParentEvent.GetAthleteNotes(ef.Fencer);
                    foreach (var n in notes)
                    {
                        string s = String.Format("{0}: {1} {2}",
                            n.Fencer.LastName.ToUpper(), GetNoteType(n.Type), n.Note);

                        gfx.DrawString(s, s_smallFont, Brushes.Black, xPenalty + 2, noteYPos + 2);

                        // move to the next line
                        noteYPos += s_smallFont.Height;
                    }
                }
            }

            var r = new RectangleF(xScore, yPos, kScoreWidth + kTouchesWidth, height);
            PrintUtil.DrawStringInBox(gfx, scoreStr, s_bigFont, r, FTStringAlign.CenterXY, pen);

            gfx.DrawString(Strings.TeamMatchPrintDocument_FinalScore, s_smallFont, Brushes.Black, xScore + 2, yPos + 2);

            return height;
        }

        /// <summary>
        /// Medical and coach notes get a label plus " - "; any other type gets an empty prefix.
        /// </summary>
        private string GetNoteType(NoteType n)
        {
            switch (n)
            {
                case NoteType.Medical:
                    return Strings.ElimBoutScoreSheetRenderer_MEDICAL + " - ";
                case NoteType.Coach:
                    return Strings.ElimBoutScoreSheetRenderer_COACH + " - ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The name is centered vertically, the title is drawn at the top left, and any affiliation
        /// is right-aligned 2 units in from the box's right edge.
        /// </summary>
        private void DrawRefereeBox(Graphics gfx, string refName, RectangleF box, int refNum, Referee referee)
        {
            // draw the referee name
            PrintUtil.DrawStringInBox(gfx, refName, s_mediumFont, box, FTStringAlign.CenterY, Pens.Black);

            // print referee title
            if (refNum < 3)
            {
                gfx.DrawString(Strings.General_Referee + " " + refNum.ToString(), s_smallFont, Brushes.Black, box.Left + 2, box.Top);
            }
            else
            {
                gfx.DrawString(Strings.General_Assist, s_smallFont, Brushes.Black, box.Left + 2, box.Top);
            }

            // print the affiliation
            string aff = GetAffiliation(referee);
            if (aff.Length > 0)
            {
                // print it on the same line as the name
                var rAff = new RectangleF(box.X, box.Y + 2, box.Width - 2, box.Height);
                gfx.DrawString(aff, FTFonts.GetSansSerifFont(10), Brushes.Black, rAff, FTStringAlign.Right);
            }
        }
        /// <summary>
        /// Joins the club short name, the division abbreviation (only when the event's authority
        /// has divisions) and the countries with " / ", each gated by an ElimBoutPrintOptions flag.
        /// A null referee gives an empty string.
        /// </summary>
        private string GetAffiliation(Referee r)
        {
            if (r == null) { return ""; }

            var sb = new StringBuilder();
            if (ElimBoutPrintOptions.PrintClubs && r.Club1 != null)
            {
                sb.Append(r.Club1.ShortName);
            }
            if (ElimBoutPrintOptions.PrintDivisions && r.Division != null &&
                AuthDataFactory.GetAuthData(m_match.ParentBout.ParentRound.ParentEvent.Authority).HasDivisions)
            {
                if (sb.Length > 0) { sb.Append(" / "); }
                sb.Append(r.Division.Abbreviation);
            }
            if (ElimBoutPrintOptions.PrintCountries)
            {
                string sCountry = AffiliationBuilder.BuildRefereeCountries(r, false);
                if (sCountry.Length > 0)
                {
                    if (sb.Length > 0) { sb.Append(" / "); }
                    sb.Append(sCountry);
                }
            }

            return sb.ToString();
        }
    }
}
