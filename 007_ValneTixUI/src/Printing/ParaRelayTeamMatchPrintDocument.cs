/*
 * Prints a para relay team match scoresheet as a portrait print job: a set number of identical
 * scoresheet pages, optionally followed by a video appeal page drawn by
 * TeamMatchVideoAppealPageRenderer. OnBeginPrint resets the page counter and builds the video
 * renderer. Each OnPrintPage call then draws either a scoresheet or the video page, and sets
 * HasMorePages to move the sequence on. RenderScoresheet lays the page out from top to bottom,
 * mirroring the left and right team score grids around a narrow centre gap. The small Draw helpers
 * it calls each return the height they used, so the caller can advance its y position. When the
 * match is null, the same layout prints as a blank form with underscore lines to fill in.
 */
using System;
using System.Linq;
using System.Text;
using ValneTix.Model.Core;
using ValneTix.UI.Reports;
using System.Drawing;
using System.Drawing.Printing;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Per-job state (the preview flag, the page counter and the video renderer) is reset in
    /// OnBeginPrint, so the same instance can be printed or previewed again.
    /// </summary>
    class ParaRelayTeamMatchPrintDocument : PrintDocument
    {
        /// <summary>
        /// Set in OnBeginPrint from the print action, and passed to PrintUtil.GetPageRectangle and
        /// the video renderer so those helpers know whether the output goes to a preview.
        /// </summary>
        private bool m_bPreview;
        /// <summary>
        /// A null match prints a blank form. Each read of it below is guarded by a null check on
        /// the match itself or on data taken from it.
        /// </summary>
        private ParaRelayTeamMatch m_match;
        /// <summary>
        /// Overall bout scores in the match's own left/right orientation, before any lefty swap.
        /// Both must be non-null and not Undetermined for the final score boxes to be filled.
        /// </summary>
        private BoutScore m_scoreLeft;
        private BoutScore m_scoreRight;
        private string m_boutName;
        private bool m_bIncludeVideo;
        /// <summary>
        /// Number of scoresheet pages; the video page, when there is one, comes after all of them.
        /// </summary>
        private int m_numCopies;
        /// <summary>
        /// Static fonts, created once and shared by every instance.
        /// </summary>
        private static Font s_bigFont = FTFonts.GetSansSerifFont(22, true);
        private static Font s_mediumFont = FTFonts.GetSansSerifFont(14, false);
        private static Font s_smallFont = FTFonts.GetSansSerifFont(10, false);
        /// <summary>
        /// Counts the scoresheet pages printed so far in the current job; OnPrintPage compares it
        /// with m_numCopies to choose between a scoresheet and the video page.
        /// </summary>
        private int m_curPageNum;
        private TeamMatchVideoAppealPageRenderer m_videoRenderer;

        /// <summary>
        /// Score grid column widths in page units. One side's grid is kNumWidth + notes + video +
        /// kTouchesWidth + kScoreWidth wide, where the notes (fencer name) column takes whatever
        /// the side width leaves. The video column is placed and sized with kNumWidth, which equals
        /// kVideoWidth, so changing only one of them shifts the columns.
        /// </summary>
        private const float kNumWidth = 32f;
        private const float kScoreWidth = 50f;
        private const float kVideoWidth = 32f;
        private const float kTouchesWidth = 64f;
        /// <summary>
        /// Horizontal gap between the two score grids; the bout numbers 1 to 6 are printed in it.
        /// </summary>
        private const float kCenterGap = 36f;
        private const float kTeamNameHeight = 50f;
        private const float kPenaltiesHeight = 75f;
        private const float kRefRowHeight = 42f;
        private const float kVertGapHeight = 15f;
        /// <summary>
        /// kBarcodeHeight also sets the height of each strip and time box and of the ID text area
        /// under the barcode.
        /// </summary>
        private const float kBarcodeWidth = 100f;
        private const float kBarcodeHeight = 37.5f;

        /// <summary>
        /// Only stores the arguments; nothing is computed or drawn until printing starts.
        /// </summary>
        public ParaRelayTeamMatchPrintDocument(ParaRelayTeamMatch match, BoutScore bsLeft, BoutScore bsRight, string boutName, int numCopies, bool bIncludeVideo)
        {
            m_match = match;
            m_scoreLeft = bsLeft;
            m_scoreRight = bsRight;
            m_boutName = boutName;
            m_numCopies = numCopies;
            m_bIncludeVideo = bIncludeVideo;
            this.DocumentName = Strings.TeamMatchPrintDocument_TeamMatchScoresheet;
        }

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
            // Reset so that a repeated Print or preview starts again with the first copy.
            m_curPageNum = 0;
            // Rebuilt for each job so it gets the preview flag of this job.
            m_videoRenderer = new TeamMatchVideoAppealPageRenderer(m_match, m_boutName, m_bPreview);
            base.OnBeginPrint(e);
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            // Forces portrait on every page, including the video appeal page.
            ev.PageSettings.Landscape = false;
            base.OnQueryPageSettings(ev);
        }

        protected override void OnPrintPage(PrintPageEventArgs ev)
        {
            // Example: with m_numCopies 2 and video included, calls 1 and 2 draw scoresheets,
            // HasMorePages stays true after call 2 because of the video flag, and call 3 draws the
            // video page and ends the job. Without video, the job ends after call 2.
            if (m_curPageNum < m_numCopies)
            {
                RenderScoresheet(ev);
                ++m_curPageNum;
                // Asks for another page while copies remain, or once the last copy is done if a
                // video page is still to come.
                ev.HasMorePages = (m_curPageNum < m_numCopies) || (m_bIncludeVideo);
            }
            else
            {
                m_videoRenderer.RenderVideo(ev, true);
                ev.HasMorePages = false;
            }
        }

        private void RenderScoresheet(PrintPageEventArgs ev)
        {
            // Every position below is relative to this rectangle.
            RectangleF rect = PrintUtil.GetPageRectangle(ev, m_bPreview);

            float ypos = rect.Top;
            float xpos = rect.Left;
            // Each side gets half of the width left after the centre gap. Example: width 750 gives
            // (750 - 36) / 2 = 357 per side, and the team name boxes are 357 - 32 = 325 wide.
            float leftSideWidth = (rect.Width - kCenterGap) / 2f;
            float teamNameWidth = leftSideWidth - kNumWidth;

            // Drives the row heights below: textHeight + 1 for competitor lines, textHeight + 4
            // for header rows and 3 × textHeight for each bout row.
            float textHeight = s_mediumFont.GetHeight(ev.Graphics);

            // The event is reached through bout, then round, then event; both it and its code stay
            // null for a blank form.
            FencingEvent evCode = m_match == null ? null : m_match.ParentBout.ParentRound.ParentEvent;
            string sEvCode = evCode == null ? null : EventNameBuilder.BuildEventCode(evCode, true);

            //  Draw match barcode if needed
            if ((m_match != null) && (m_match.ParentBout.ParentRound.RoundType == RoundType.Elimination))
            {
                // The barcode is only printed for elimination rounds and sits at the top right edge.
                float x = rect.Left + rect.Width - kBarcodeWidth;
                // With a non-empty event code, the barcode moves down by 37.5 + 10 = 47.5 units
                // from the top of the page area.
                float y = ypos;
                if (!string.IsNullOrEmpty(sEvCode))
                    y += kBarcodeHeight + 10f;
                // The same QuickID is drawn as a barcode and printed as text in the box directly
                // below it.
                Barcode128.DrawBarcode128(ev.Graphics, x, y, kBarcodeHeight, kBarcodeWidth, true, m_match.QuickID);
                RectangleF rectTextUnderBarcode = new RectangleF(x, y + kBarcodeHeight, kBarcodeWidth, kBarcodeHeight);
                string idText = string.Format(Strings.TeamMatchPrintDocument_BoutIDNum, m_match.QuickID);
                ev.Graphics.DrawString(idText, FTFonts.GetSansSerifFont(12, true), Brushes.Black, rectTextUnderBarcode, FTStringAlign.CenterX);
            }

            //  Draw strip and time boxes
            string stripNum = m_match == null ? "" : m_match.ParentBout.StripNum;
            // The strip and time boxes are stacked, each 125 wide and kBarcodeHeight tall, and
            // span from 250 to 125 units left of the right edge. The barcode sits in the last 100
            // units.
            PrintUtil.DrawTitledBox(ev.Graphics, false, rect.Right - 250f, ypos, 125f, kBarcodeHeight, 16,
                Strings.General_Strip, stripNum);
            // Left blank when the bout has no start time, as well as for a blank form.
            string boutTime =
                ((m_match != null) && (m_match.ParentBout.StartTime != null)) ?
                m_match.ParentBout.StartTime.Value.ToShortTimeString() :
                "";
            PrintUtil.DrawTitledBox(ev.Graphics, false, rect.Right - 250f, ypos + kBarcodeHeight, 125f, kBarcodeHeight, 16,
                Strings.General_Time, boutTime);

            //  Draw phrase header
            ReportHeader h = new ReportHeader(
                Strings.TeamMatchPrintDocument_TeamMatchScoresheet,
                (evCode == null) ? null : EventNameBuilder.Build(evCode),
                sEvCode);
            // With a match, the header lines are filled in; otherwise underscore lines are left to
            // write on.
            if ((m_match != null) && (evCode != null))
            {
                h.AddLine(Strings.TeamMatchPrintDocument_Tournament, evCode.ParentTournament.Name);
                h.AddLine(Strings.TeamMatchPrintDocument_Date, EventDateBuilder.BuildLongDate(evCode, false));
                h.AddLine(Strings.TeamMatchPrintDocument_Match, m_boutName);
            }
            else
            {
                h.AddLine(Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
                h.AddLine(Strings.TeamMatchPrintDocument_Date, "______________");
            }
            // Returns the y position below the header, where the team names start.
            ypos = PrintUtil.PrintDocumentHeader(ev.Graphics, h, rect.Left, ypos, rect.Right, false, false);

            //  Draw team names
            bool bSwap = m_match != null && m_match.ParentBout.LeftySwapped;
            Team teamLeft = m_match == null ? null : bSwap ? m_match.TeamRight : m_match.TeamLeft;
            Team teamRight = m_match == null ? null : bSwap ? m_match.TeamLeft : m_match.TeamRight;

            string leftTeamName = (teamLeft == null) ? "" : teamLeft.Name;
            RectangleF leftTeamRect = new RectangleF(xpos, ypos, teamNameWidth, kTeamNameHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, leftTeamName, s_bigFont, leftTeamRect, FTStringAlign.CenterXY, Pens.Black);
            // The seed is skipped for a missing team, or when the event's PBlackUsePoolResults
            // flag is set. A seed of 0 or less is not drawn.
            if (teamLeft != null && !m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
            {
                int seed = GetInitialSeed(teamLeft);
                if (seed > 0)
                {
                    ev.Graphics.DrawString(seed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black,
                        leftTeamRect, FTStringAlign.BottomRight);
                }
            }
            // The "vs." box fills the space between the two name boxes: rect.Width - 2 ×
            // teamNameWidth = kCenterGap + 2 × kNumWidth, which is 100 units.
            RectangleF vsRect = new RectangleF(rect.Left + teamNameWidth, ypos, rect.Width - 2 * teamNameWidth, kTeamNameHeight);
            PrintUtil.FitStringInRect(ev.Graphics, "vs.", s_bigFont, vsRect, FTStringAlign.CenterXY);
            // The right team box ends at the right edge, mirroring the left one.
            xpos = rect.Right - teamNameWidth;
            string rightTeamName = (teamRight == null) ? "" : teamRight.Name;
            RectangleF rightTeamRect = new RectangleF(xpos, ypos, teamNameWidth, kTeamNameHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, rightTeamName, s_bigFont, rightTeamRect, FTStringAlign.CenterXY, Pens.Black);
            if (teamRight != null && !m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
            {
                int seed = GetInitialSeed(teamRight);
                if (seed > 0)
                {
                    ev.Graphics.DrawString(seed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black,
                        rightTeamRect, FTStringAlign.BottomRight);
                }
            }
            ypos += kTeamNameHeight;

            // Draw spacer
            ypos += 12.0f;

            // Draw fencer names and classifications
            string[] leftCompetitors = new string[4];
            string[] rightCompetitors = new string[4];
            // leftCompetitors is filled from the match's right-side fencers and rightCompetitors
            // from its left-side ones. The draw loop below then prints rightCompetitors on the
            // left of the page. The two inversions cancel, so with no swap the page's left column
            // lists FencerA1Left and the rest. With LeftySwapped, the swap of the arrays puts the
            // right team's fencers on the left, matching teamLeft.
            if (m_match != null)
            {
                EventFencer fb = m_match.FencerA1Right;
                EventFencer fx = m_match.FencerA2Right;
                EventFencer fy = m_match.FencerBRight;
                EventFencer fz = m_match.ReserveRight;

                leftCompetitors[0] = (fb == null) ? "" : MakeLongNameWithHandAndCat(fb);
                leftCompetitors[1] = (fx == null) ? "" : MakeLongNameWithHandAndCat(fx);
                leftCompetitors[2] = (fy == null) ? "" : MakeLongNameWithHandAndCat(fy);
                leftCompetitors[3] = (fz == null) ? "" : MakeLongNameWithHandAndCat(fz);

                EventFencer fb2 = m_match.FencerA1Left;
                EventFencer fx2 = m_match.FencerA2Left;
                EventFencer fy2 = m_match.FencerBLeft;
                EventFencer fz2 = m_match.ReserveLeft;

                rightCompetitors[0] = (fb2 == null) ? "" : MakeLongNameWithHandAndCat(fb2);
                rightCompetitors[1] = (fx2 == null) ? "" : MakeLongNameWithHandAndCat(fx2);
                rightCompetitors[2] = (fy2 == null) ? "" : MakeLongNameWithHandAndCat(fy2);
                rightCompetitors[3] = (fz2 == null) ? "" : MakeLongNameWithHandAndCat(fz2);

                if (m_match.ParentBout.LeftySwapped)
                {
                    for (int i = 0; i < rightCompetitors.Length; ++i)
                    {
                        string tmp = leftCompetitors[i];
                        leftCompetitors[i] = rightCompetitors[i];
                        rightCompetitors[i] = tmp;
                    }
                }
            }
            else
            {
                // A blank form gets write-in lines for all four slots on both sides.
                leftCompetitors[0] = "____________________________";
                leftCompetitors[1] = "____________________________";
                leftCompetitors[2] = "____________________________";
                leftCompetitors[3] = "____________________________";
                rightCompetitors[0] = "____________________________";
                rightCompetitors[1] = "____________________________";
                rightCompetitors[2] = "____________________________";
                rightCompetitors[3] = "____________________________";
            }

            // Row labels shared by both columns, in the same A1, A2, B, alternate order as the
            // array indexes.
            String[] kCompRowHeader = new string[] 
            {
                "A1:",
                "A2:",
                "B:",
                Strings.TeamMatchPrintDocument_Alt
            };
            for (int i = 0; i < 4; ++i)
            {
                // Each name starts 50 units after its label; the right column starts at rect.Right
                // - teamNameWidth, lined up with the right team box.
                ev.Graphics.DrawString(kCompRowHeader[i], s_mediumFont, Brushes.Black, rect.Left, ypos);
                ev.Graphics.DrawString(rightCompetitors[i], s_mediumFont, Brushes.Black, rect.Left+50f, ypos);
                ev.Graphics.DrawString(kCompRowHeader[i], s_mediumFont, Brushes.Black, rect.Right - teamNameWidth, ypos);
                ev.Graphics.DrawString(leftCompetitors[i], s_mediumFont, Brushes.Black, rect.Right - teamNameWidth + 50f, ypos);
                ypos += textHeight + 1;
            }

            // Draw another spacer
            ypos += 12.0f;
            #region Left Team Score
            // Remembered so the right-hand grid and the bout numbers start at the same y as the
            // left grid.
            float score1Top = ypos;

            // Example: a side width of 357 gives 357 - 32 - 32 - 64 - 50 = 179 for the fencer name
            // column.
            float notesWidth = leftSideWidth - kNumWidth - kVideoWidth - kTouchesWidth- kScoreWidth;
            // Left grid columns run left to right: #, fencer, video, touches, score. With
            // rect.Left 50 they start at 50, 82, 261, 293 and 357, and the score column ends at
            // 407, which is exactly one side width from the left edge.
            float xNumLeft = rect.Left;
            float xNameLeft = xNumLeft + kNumWidth;
            float xVideoLeft = xNameLeft + notesWidth;
            float xTouchesLeft = xVideoLeft + kNumWidth;
            float xScoreLeft = xTouchesLeft + kTouchesWidth;

            ypos += DrawScoreHeader(ev.Graphics, ypos, textHeight + 4f, xNumLeft, xNameLeft, notesWidth, xVideoLeft, xTouchesLeft, xScoreLeft);

            // One row for each of the six encounters, with indexes 0 to 5 from GetEncounter.
            for (int i = 0; i < 6; ++i)
            {
                EventFencer f = null;
                ITeamEncounter te = null;
                if (m_match != null)
                {
                    te = m_match.GetEncounter(i);
                    // Takes the fencer on the team printed on the left, so with a swap this is the
                    // encounter's right fencer.
                    f = bSwap ? te.FencerRight : te.FencerLeft;
                }
                string pos = "";
                string nameStr = "";
                if (f != null)
                {
                    if(bSwap)
                        pos = te.GetRightPosition();
                    else
                        pos = te.GetLeftPosition();
                    nameStr = NameBuilder.MakeLongName(f);
                }

                string sTouches = "";
                string sScore = "";
                if (te != null)
                {
                    // The score is the team's running total after this encounter; -1 means the
                    // encounter has no score yet, and the row then shows no touches or score.
                    int score = bSwap ? te.ScoreRight : te.ScoreLeft;
                    if (score != -1)
                    {
                        int touches = -1;
                        // Touches are the difference from the previous running total. For example,
                        // 15 after 10 gives 5. The first row's touches equal its score. If the
                        // previous row has no score, the touches stay blank but the running score
                        // still prints.
                        if (i > 0)
                        {
                            ITeamEncounter prev = m_match.GetEncounter(i-1);
                            int prevScore = bSwap ? prev.ScoreRight : prev.ScoreLeft;
                            if (prevScore != -1)
                            {
                                touches = score - prevScore;
                            }
                        }
                        else
                        {
                            touches = score;
                        }
                        if (touches != -1)
                            sTouches = touches.ToString();
                        sScore = score.ToString();
                    }
                }

                // The video cell is drawn empty in every bout row.
                ypos += DrawScoreRow(ev.Graphics, ypos, 3f * textHeight, xNumLeft, pos, xNameLeft, notesWidth, nameStr, xVideoLeft, "", xTouchesLeft, sTouches, xScoreLeft, sScore);
            }

            // Draw another spacer
            ypos += kVertGapHeight;
            // Both bout scores must be present and determined. The VD score is taken from
            // whichever bout side prints on the left of the page.
            string leftFinalScore = "";
            if ((m_scoreLeft != null) &&
                (m_scoreRight != null) &&
                (!m_scoreLeft.Undetermined) &&
                (!m_scoreRight.Undetermined))
            {
                if (bSwap)
                    leftFinalScore = m_scoreRight.VDScore;
                else
                    leftFinalScore = m_scoreLeft.VDScore;
            }
            // The notes box spans the #, fencer and video columns, and the final score box starts
            // at the touches column. The returned height is not used here because the right side
            // adds the same height.
            DrawNotesAndFinalScoreBox(teamLeft, ev.Graphics, ypos, kPenaltiesHeight, xNumLeft, kNumWidth + notesWidth + kVideoWidth, xTouchesLeft, leftFinalScore);
            #endregion Left Team Score

            #region Right Team Score
            // The right grid is drawn from the same top as the left one.
            ypos = score1Top;

            // The mirror of the left layout: # at the right edge, then fencer, video, touches and
            // score going left. With rect.Right 800 and a side width of 357, the columns start at
            // 768, 589, 557, 493 and 443; the 50-wide score column ends at 493, where touches
            // begins.
            xNumLeft = rect.Right - kNumWidth;
            xNameLeft = xNumLeft - notesWidth;
            xVideoLeft = xNameLeft - kNumWidth;
            xTouchesLeft = xVideoLeft - kTouchesWidth;
            xScoreLeft = rect.Right - leftSideWidth;

            ypos += DrawScoreHeader(ev.Graphics, ypos, textHeight + 4f, xNumLeft, xNameLeft, notesWidth, xVideoLeft, xTouchesLeft, xScoreLeft);

            for (int i = 0; i < 6; ++i)
            {
                EventFencer f = null;
                ITeamEncounter te = null;
                if (m_match != null)
                {
                    te = m_match.GetEncounter(i);
                    // Takes the encounter fencer opposite to the one chosen for the left grid.
                    f = bSwap ? te.FencerLeft : te.FencerRight;
                }
                string pos = "";
                string nameStr = "";
                if (f != null)
                {
                    if(bSwap)
                        pos = te.GetLeftPosition();
                    else
                        pos = te.GetRightPosition();
                    nameStr = NameBuilder.MakeLongName(f);
                }

                string sTouches = "";
                string sScore = "";
                if (te != null)
                {
                    // Same running-total rule as the left grid, read from the other side of each
                    // encounter.
                    int score = (bSwap) ? te.ScoreLeft : te.ScoreRight;
                    if (score != -1)
                    {
                        int touches = -1;
                        if (i > 0)
                        {
                            ITeamEncounter prev = m_match.GetEncounter(i-1);
                            int prevScore = (bSwap) ? prev.ScoreLeft : prev.ScoreRight;
                            if (prevScore != -1)
                            {
                                touches = score - prevScore;
                            }
                        }
                        else
                        {
                            touches = score;
                        }
                        if (touches != -1)
                            sTouches = touches.ToString();
                        sScore = score.ToString();
                    }
                }

                ypos += DrawScoreRow(ev.Graphics, ypos, 3f * textHeight, xNumLeft, pos, xNameLeft, notesWidth, nameStr, xVideoLeft, "", xTouchesLeft, sTouches, xScoreLeft, sScore);
            }

            // Draw another spacer
            ypos += kVertGapHeight;
            string rightFinalScore = "";
            if ((m_scoreLeft != null) &&
                (m_scoreRight != null) &&
                (!m_scoreLeft.Undetermined) &&
                (!m_scoreRight.Undetermined))
            {
                if (bSwap)
                    rightFinalScore = m_scoreLeft.VDScore;
                else
                    rightFinalScore = m_scoreRight.VDScore;
            }
            // Here the notes box runs from the video column to the right edge, and the 114-wide
            // score box covers the score and touches columns. Adding its height moves ypos below
            // both grids, since they share the same top and height.
            ypos += DrawNotesAndFinalScoreBox(teamRight, ev.Graphics, ypos, kPenaltiesHeight, xVideoLeft, kNumWidth + notesWidth + kVideoWidth, xScoreLeft, rightFinalScore);
            #endregion Right Team Score

            // Draw another spacer
            ypos += kVertGapHeight;

            #region Draw Match Numbers
            // Bout numbers start below the header row and sit in the centre gap, which is
            // rect.Width - 2 × leftSideWidth = kCenterGap wide. Each number is centred in a cell 3
            // × textHeight tall, matching one bout row.
            float matchNumTop = score1Top + textHeight + 4;
            for (int i = 0; i < 6; ++i)
            {
                RectangleF numRect = new RectangleF(rect.Left + leftSideWidth, matchNumTop, rect.Width - 2f * leftSideWidth, 3f * textHeight);
                PrintUtil.DrawStringInRect(ev.Graphics, false, (i + 1).ToString(), numRect, 12, true, false, FTStringAlign.CenterXY, true);
                matchNumTop += 3f * textHeight;
            }
            #endregion Draw Match Numbers

            #region Captains/Referee box
            // Despite its name, this is a quarter of the width. The left half holds the winner,
            // captains and their signatures; the right half holds the referees and their
            // signatures.
            float thirdWidth = rect.Width / 4f;
            
            // When no captain is set, the team name is printed in its place.
            string leftCaptain =
((teamLeft == null) ? "" :
    (string.IsNullOrEmpty(teamLeft.Captain) ? 
        teamLeft.Name :
        teamLeft.Captain));
            string rightCaptain =
((teamRight == null) ? "" :
    (string.IsNullOrEmpty(teamRight.Captain) ? 
        teamRight.Name :
        teamRight.Captain));

            // Referee1 and Referee2 are labelled "Referee 1" and "Referee 2", and Referee3 and
            // Referee4 get the assist label, by the number passed to DrawRefereeBox.
            string refRight1 = (m_match == null || m_match.ParentBout.Referee1 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee1.Person);
            string refRight2 = (m_match == null || m_match.ParentBout.Referee2 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee2.Person);
            string refLeft1 = (m_match == null || m_match.ParentBout.Referee3 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee3.Person);
            string refLeft2 = (m_match == null || m_match.ParentBout.Referee4 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee4.Person);
            string winner = "";
            // With a swap, a win on the match's left side names teamRight, which then holds the
            // match's left team. If neither side has Victory set, the box stays blank.
            if (m_match != null && m_scoreLeft != null && m_scoreRight != null)
            {
                if (bSwap)
                {
                    if (m_scoreLeft.Victory)
                        winner = teamRight.Name;
                    else if (m_scoreRight.Victory)
                        winner = teamLeft.Name;
                }
                else
                {
                    if (m_scoreLeft.Victory)
                        winner = teamLeft.Name;
                    else if (m_scoreRight.Victory)
                        winner = teamRight.Name;
                }
            }
            //  NB: These numbers are hard coded here because they all depend
            //  on each other no matter what we do. This seems a good compromise.
            float initialYPos = ypos;
            // The winner box is two quarters wide and 84 tall, with a small label at its top-left
            // and the winner's name centred.
            RectangleF r2 = new RectangleF(rect.Left, ypos, 2f*thirdWidth, 84f);
            ev.Graphics.DrawRectangle(Pens.Black, r2.Left, r2.Top, r2.Width, r2.Height);
            ev.Graphics.DrawString(Strings.MGTeamMatchPrintDocument_Winner, s_smallFont, Brushes.Black, rect.Left + 2f, ypos + 2f);
            PrintUtil.DrawStringInBox(ev.Graphics, winner, s_bigFont, r2, FTStringAlign.CenterXY, Pens.Black);
            ypos += 84f;

            // The captains header and the signatures header share one row, one quarter each.
            RectangleF r = new RectangleF(rect.Left, ypos, thirdWidth, textHeight + 4f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Captains, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            r.Offset(thirdWidth, 0f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            ypos += r.Height;

            // The captain and signature rows use kRefRowHeight; Offset(-thirdWidth, r.Height) goes
            // back to the first column, one row down.
            r = new RectangleF(rect.Left, ypos, thirdWidth, kRefRowHeight);
            PrintUtil.DrawStringInBox(ev.Graphics, leftCaptain, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            r.Offset(thirdWidth, 0);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            r.Offset(-thirdWidth, r.Height);
            PrintUtil.DrawStringInBox(ev.Graphics, rightCaptain, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            r.Offset(thirdWidth, 0);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);

            // The referee block restarts at the top of the winner box so it sits beside it. Both
            // halves end at the same y, because the 84-unit winner box equals two 42-unit rows:
            // header + 84 + 2 × 42 on the left, and header + 4 × 42 on the right.
            ypos = initialYPos;
            r = new RectangleF(rect.Left + 2f * thirdWidth, ypos, thirdWidth, textHeight + 4f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Referees, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            r.Offset(thirdWidth, 0f);
            PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            ypos += r.Height;

            r = new RectangleF(rect.Left + 2f * thirdWidth, ypos, thirdWidth, kRefRowHeight);
            // Each referee row pairs a name box, labelled by number, with an empty signature box
            // to its right.
            DrawRefereeBox(ev.Graphics, refRight1, r, 1, (m_match == null) ? null : m_match.ParentBout.Referee1);

            r.Offset(thirdWidth, 0f);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);

            r.Offset(-thirdWidth, r.Height);
            DrawRefereeBox(ev.Graphics, refRight2, r, 2, (m_match == null) ? null : m_match.ParentBout.Referee2);

            r.Offset(thirdWidth, 0);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);

            r.Offset(-thirdWidth, r.Height);
            DrawRefereeBox(ev.Graphics, refLeft1, r, 3, (m_match == null) ? null : m_match.ParentBout.Referee3);

            r.Offset(thirdWidth, 0);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);

            r.Offset(-thirdWidth, r.Height);
            DrawRefereeBox(ev.Graphics, refLeft2, r, 4, (m_match == null) ? null : m_match.ParentBout.Referee4);

            r.Offset(thirdWidth, 0);
            PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, r, FTStringAlign.CenterY, Pens.Black);
            #endregion Captains/Referee box
        }

        /// <summary>
        /// Adds the handedness first and then appends the para category to that text.
        /// </summary>
        private string MakeLongNameWithHandAndCat(EventFencer f)
        {
            string s = NameBuilder.MakeLongNameWithHand(f);
            s = NameBuilder.AddParaCategory(f, s);
            return s;
        }

        /// <summary>
        /// Reads the seed from the event's second round in Rounds order, so the sheet shows the
        /// event seeding. It returns 0 when the event has only one round, and the caller then draws
        /// no seed.
        /// </summary>
        private int GetInitialSeed(Competitor c)
        {
            Round prelim = m_match.ParentBout.ParentRound.ParentEvent.Rounds.Skip(1).FirstOrDefault();
            if (prelim == null)
                return 0;
            // return this event's initial seed so scoresheet shows event seeding not pool seed
            return prelim.GetSeed(c).Value;
        }

        /// <summary>
        /// The header is drawn through DrawScoreRow with label strings, so header and data cells
        /// always share the same column positions and widths.
        /// </summary>
        private float DrawScoreHeader(Graphics gfx, float yPos, float height, float xNum, float xName, float nameWidth, float xVideo, float xTouches, float xScore)
        {
            float rowHeight = DrawScoreRow(gfx, yPos, height, xNum, "#", xName, nameWidth, Strings.TeamMatchPrintDocument_Fencer, xVideo, Strings.General_Video, xTouches, Strings.TeamMatchPrintDocument_Touches, xScore, Strings.TeamMatchPrintDocument_Score);
            return rowHeight;
        }

        /// <summary>
        /// Draws the five cells of one row as boxed text and returns the row height so the caller
        /// can advance y.
        /// </summary>
        private float DrawScoreRow(Graphics gfx, float yPos, float height, float xNum, string numStr, float xName, float nameWidth, string nameStr, float xVideo, string videoStr, float xTouches, string touchesStr, float xScore, string scoreStr)
        {
            Pen p = Pens.Black;
            RectangleF r = new RectangleF(xNum, yPos, kNumWidth, height);
            PrintUtil.DrawStringInBox(gfx, numStr, s_mediumFont, r, FTStringAlign.CenterXY, p);
            r = new RectangleF(xName, yPos, nameWidth, height);
            PrintUtil.DrawStringInBox(gfx, nameStr, s_mediumFont, r, FTStringAlign.CenterY, p);
            r = new RectangleF(xVideo, yPos, kNumWidth, height);
            PrintUtil.DrawStringInBox(gfx, videoStr, s_mediumFont, r, FTStringAlign.CenterXY, p);
            r = new RectangleF(xTouches, yPos, kTouchesWidth, height);
            PrintUtil.DrawStringInBox(gfx, touchesStr, s_mediumFont, r, FTStringAlign.CenterXY, p);
            r = new RectangleF(xScore, yPos, kScoreWidth, height);
            PrintUtil.DrawStringInBox(gfx, scoreStr, s_mediumFont, r, FTStringAlign.CenterXY, p);
            return height;
        }

        /// <summary>
        /// Draws the notes box and the final score box with the same top and height, and returns
        /// that height.
        /// </summary>
        private float DrawNotesAndFinalScoreBox(Team team, Graphics gfx, float yPos, float height, float xPenalty, float penaltyWidth, float xScore, string scoreStr)
        {
            // This local 114 hides the class's kScoreWidth of 50; it equals kTouchesWidth +
            // kScoreWidth, so the final score box covers both of those columns.
            const float kScoreWidth = 114f;
            Pen p = Pens.Black;
            gfx.DrawRectangle(p, xPenalty, yPos, penaltyWidth, height);
            gfx.DrawString(Strings.SeedOrderReport_Notes, s_smallFont, Brushes.Black, xPenalty + 2f, yPos + 2f);
            if (team != null)
            {
                // Print fencer notes
                float noteYPos = yPos + s_smallFont.Height;
                foreach (EventFencer f in team.EventFencers)
                {
                    foreach (AthleteNote note in team.ParentEvent.GetAthleteNotes(f.Fencer))
                    {
                        // Each line reads as the fencer's last name in capitals, a colon, the type
                        // label with " - " (Medical or Coach only), and then the note text.
                        string str = String.Format("{0}: {1} {2}",
                            note.Fencer.LastName.ToUpper(), GetNoteType(note.Type), note.Note);
                        gfx.DrawString(str, s_smallFont, Brushes.Black, xPenalty + 2f, noteYPos + 2f);
                        noteYPos += s_smallFont.Height;
                    }
                }
            }
            RectangleF r = new RectangleF(xScore, yPos, kScoreWidth, height);
            PrintUtil.DrawStringInBox(gfx, scoreStr, s_bigFont, r, FTStringAlign.CenterXY, p);
            // The "final score" label is drawn at the top-left corner over the box after the
            // centred score.
            gfx.DrawString(Strings.TeamMatchPrintDocument_FinalScore, s_smallFont, Brushes.Black, xScore + 2f, yPos + 2f);
            return height;
        }

        /// <summary>
        /// Returns the type label with its trailing separator; any other note type adds nothing to
        /// the line.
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

        private void DrawRefereeBox(Graphics gfx, string refName, RectangleF box, int refNum, Referee referee)
        {
            PrintUtil.DrawStringInBox(gfx, refName, s_mediumFont, box, FTStringAlign.CenterY, Pens.Black);
            // Numbers 1 and 2 get a numbered referee label; 3 and 4 get the assist label.
            if (refNum < 3)
            {
                gfx.DrawString(Strings.General_Referee + " " + refNum.ToString(), s_smallFont, Brushes.Black, box.Left + 2f, box.Top);
            }
            else
            {
                gfx.DrawString(Strings.General_Assist, s_smallFont, Brushes.Black, box.Left + 2f, box.Top);
            }
            string sAffiliation = GetAffiliation(referee);
            // The affiliation is right-aligned, 2 units in from the box's right edge and 2 units
            // down from its top, so it doesn't overlap the label on the left.
            if (sAffiliation.Length > 0)
            {
                RectangleF rect = new RectangleF(box.X, box.Y + 2f, box.Width - 2f, box.Height);
                gfx.DrawString(sAffiliation, FTFonts.GetSansSerifFont(10), Brushes.Black, rect, FTStringAlign.Right);
            }
        }

        /// <summary>
        /// Joins club short name, division abbreviation and countries with " / ", each only when
        /// its print option is on and it has a value; returns an empty string for a null referee.
        /// </summary>
        private string GetAffiliation(Referee r)
        {
            if (r == null)
                return "";

            StringBuilder sb = new StringBuilder();
            if (ElimBoutPrintOptions.PrintClubs && (r.Club1 != null))
            {
                sb.Append(r.Club1.ShortName);
            }
            // Divisions are also left out unless the event's authority data reports that it has
            // divisions.
            if (ElimBoutPrintOptions.PrintDivisions && (r.Division != null) &&
                AuthDataFactory.GetAuthData(m_match.ParentBout.ParentRound.ParentEvent.Authority).HasDivisions)
            {
                if (sb.Length > 0)
                    sb.Append(" / ");
                sb.Append(r.Division.Abbreviation);
            }
            // Countries are added only when the builder returns non-empty text, so no stray
            // separator appears.
            if (ElimBoutPrintOptions.PrintCountries)
            {
                string s = AffiliationBuilder.BuildRefereeCountries(r, false);
                if (s.Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" / ");
                    sb.Append(s);
                }
            }
            return sb.ToString();
        }
    }
}
