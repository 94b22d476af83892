/*
 * Prints a team match scoresheet as a portrait print job: the requested number of identical
 * scoresheet pages, optionally followed by one video appeal page. OnBeginPrint resets the page
 * counter and builds the video renderer, and OnPrintPage uses that counter to choose which page to
 * draw. RenderScoresheet draws one page from top to bottom with a running yPos: the header with
 * barcode, strip and time, then team names, rosters, two mirrored nine-bout score tables with
 * notes and final scores, and finally the winner, captain and referee boxes. Left and right are
 * page positions: when the bout's LeftySwapped flag is set, the match's left and right data are
 * exchanged before drawing. A null match produces a blank form with underscores for handwriting.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ValneTix;
using ValneTix.Model.Core;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
	internal class TeamMatchPrintDocument : PrintDocument
	{
		/// <summary>
		/// Set in every OnBeginPrint from the print action, then passed to
		/// PrintUtil.GetPageRectangle and to the video renderer.
		/// </summary>
		private bool m_bPreview;
		/// <summary>
		/// May be null; every use in RenderScoresheet checks for null first so that a blank sheet
		/// can be drawn.
		/// </summary>
		private TeamMatch m_match;
		/// <summary>
		/// These scores are in the match's own left/right order; RenderScoresheet maps them to page
		/// sides using the swapped flag.
		/// </summary>
		private BoutScore m_scoreLeft;
		private BoutScore m_scoreRight;
		private string m_boutName;
		private bool m_bIncludeVideo;
		/// <summary>
		/// Number of scoresheet pages printed before the optional video page.
		/// </summary>
		private int m_numCopies;
		/// <summary>
		/// Counts the scoresheet pages already rendered in the current job; OnBeginPrint resets it
		/// so a preview followed by a real print starts over.
		/// </summary>
		private int m_curPageNum;
		/// <summary>
		/// Created again for each print job so that it carries the preview flag of that job.
		/// </summary>
		private TeamMatchVideoAppealPageRenderer m_videoRenderer;
		/// <summary>
		/// The fonts are static, so every document shares them.
		/// </summary>
		private static Font s_bigFont = FTFonts.GetSansSerifFont(22, true);
		private static Font s_mediumFont = FTFonts.GetSansSerifFont(14, false);
		private static Font s_smallFont = FTFonts.GetSansSerifFont(10, false);
		/// <summary>
		/// Fixed column widths in page units; the name column of each score table takes whatever
		/// width is left over.
		/// </summary>
		private const float kNumWidth = 16f;
		/// <summary>
		/// Also used as the indent of roster names after their "1:" style labels.
		/// </summary>
		private const float kScoreWidth = 50f;
		private const float kVideoWidth = 32f;
		private const float kTouchesWidth = 64f;
		/// <summary>
		/// Width of the middle strip between the two score tables, where the bout numbers 1 to 9
		/// are printed.
		/// </summary>
		private const float kCenterGap = 36f;
		private const float kTeamNameHeight = 50f;
		private const float kPenaltiesHeight = 75f;
		private const float kRefRowHeight = 42f;
		private const float kVertGapHeight = 15f;
		private const float kBarcodeWidth = 100f;
		/// <summary>
		/// Also used as the height of the strip and time boxes and of the bout ID line under the
		/// barcode.
		/// </summary>
		private const float kBarcodeHeight = 37.5f;

		public TeamMatchPrintDocument(
			TeamMatch match,
			BoutScore bsLeft,
			BoutScore bsRight,
			string boutName,
			int numCopies,
			bool bIncludeVideo
		)
		{
			m_match = match;
			m_scoreLeft = bsLeft;
			m_scoreRight = bsRight;
			m_boutName = boutName;
			m_numCopies = numCopies;
			m_bIncludeVideo = bIncludeVideo;

			// DocumentName is the name that the print system shows for this job.
			DocumentName = Properties.Strings.TeamMatchPrintDocument_TeamMatchScoresheet;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			if (e.PrintAction == PrintAction.PrintToPreview)
				m_bPreview = true;
			else
				m_bPreview = false;

			// Without this reset, a second print of the same document would skip straight to the
			// video page.
			m_curPageNum = 0;

			m_videoRenderer = new TeamMatchVideoAppealPageRenderer(m_match, m_boutName, m_bPreview);

			base.OnBeginPrint(e);
		}

		/// <summary>
		/// Runs before every page, so the video page is portrait as well.
		/// </summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
		{
			// force Portrait page orientation
			ev.PageSettings.Landscape = false;

			base.OnQueryPageSettings(ev);
		}

		/// <summary>
		/// Example with numCopies 2 and video enabled: page 1 is a scoresheet (1 &lt; 2, more
		/// pages); page 2 is a scoresheet (2 &lt; 2 is false, but the video flag keeps HasMorePages
		/// true); page 3 is the video page, which ends the job.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs ev)
		{
			if (m_curPageNum < m_numCopies)
			{
				RenderScoresheet(ev);
				m_curPageNum++;

				ev.HasMorePages = (m_curPageNum < m_numCopies) || m_bIncludeVideo;
				return;
			}

			m_videoRenderer.RenderVideo(ev, true);
			ev.HasMorePages = false;
		}

		private void RenderScoresheet(PrintPageEventArgs ev)
		{
			RectangleF bounds = PrintUtil.GetPageRectangle(ev, m_bPreview);

			float yPos = bounds.Top;
			float xPos = bounds.Left;

			// center gap width
			float cellWidth = (bounds.Width - kCenterGap) / 2f;
			float nameWidth = cellWidth - kVideoWidth;

			// This is the unit of vertical spacing: roster lines use it plus 1, header rows plus
			// 4, and each bout row is three times it.
			float rowHeight = s_mediumFont.GetHeight(ev.Graphics);

			FencingEvent fencingEvent = m_match == null ? null : m_match.ParentBout.ParentRound.ParentEvent;
			string eventCode = fencingEvent == null ? null : EventNameBuilder.BuildEventCode(fencingEvent, true);

			// The bout barcode and ID are printed only for elimination rounds.
			if (m_match != null && m_match.ParentBout.ParentRound.RoundType == RoundType.Elimination)
			{
				// The barcode sits flush against the right page edge.
				float barcodeX = bounds.Left + bounds.Width - kBarcodeWidth;
				float barcodeY = yPos;
				if (string.IsNullOrEmpty(eventCode) == false)
					barcodeY += 47.5f;	// detemined empirically
				Barcode128.DrawBarcode128(ev.Graphics, barcodeX, barcodeY, kBarcodeHeight, kBarcodeWidth, true, m_match.QuickID);
				// The bout ID text goes directly under the barcode, in a box the same width as the
				// barcode.
				RectangleF idRect = new RectangleF(barcodeX, barcodeY + kBarcodeHeight, kBarcodeWidth, kBarcodeHeight);
				string idNum = string.Format(Properties.Strings.TeamMatchPrintDocument_BoutIDNum, m_match.QuickID);
				ev.Graphics.DrawString(idNum, FTFonts.GetSansSerifFont(12, true), Brushes.Black, idRect, FTStringAlign.CenterX);
			}

			string stripNum = m_match == null ? "" : m_match.ParentBout.StripNum;
			// The strip and time boxes are stacked from Right - 250 to Right - 125, which leaves
			// 25 units between them and the barcode's left edge at Right - 100.
			PrintUtil.DrawTitledBox(ev.Graphics, false, bounds.Right - 250f, yPos, 125f, kBarcodeHeight, 16, Properties.Strings.General_Strip, stripNum);

			string time = m_match == null || !m_match.ParentBout.StartTime.HasValue ?
				"" : m_match.ParentBout.StartTime.Value.ToShortTimeString();
			PrintUtil.DrawTitledBox(ev.Graphics, false, bounds.Right - 250f, yPos + kBarcodeHeight, 125f, kBarcodeHeight, 16, Properties.Strings.General_Time, time);


			ReportHeader hdr = new ReportHeader(
				Properties.Strings.TeamMatchPrintDocument_TeamMatchScoresheet,
				fencingEvent == null ? null : EventNameBuilder.Build(fencingEvent),
				eventCode
			);

			// The tournament and date lines are filled in only when both a match and its event
			// exist; otherwise they print as underscores, and the match line is left out.
			if (m_match != null && fencingEvent != null)
			{
				hdr.AddLine(Properties.Strings.TeamMatchPrintDocument_Tournament, fencingEvent.ParentTournament.Name);
				hdr.AddLine(Properties.Strings.TeamMatchPrintDocument_Date, EventDateBuilder.BuildLongDate(fencingEvent, false));
				hdr.AddLine(Properties.Strings.TeamMatchPrintDocument_Match, m_boutName);
			}
			else
			{
				hdr.AddLine(Properties.Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
				hdr.AddLine(Properties.Strings.TeamMatchPrintDocument_Date, "______________");
			}

			// PrintDocumentHeader returns the y position below the header, and all later rows
			// start from it.
			yPos = PrintUtil.PrintDocumentHeader(ev.Graphics, hdr, bounds.Left, yPos, bounds.Right, false, false);


			// When swapped is true, the match's right team is printed on the left, and every later
			// left/right lookup reverses with it.
			bool swapped = m_match != null && m_match.ParentBout.LeftySwapped;
			Team teamLeft = m_match == null ? null : swapped ? m_match.TeamRight : m_match.TeamLeft;
			Team teamRight = m_match == null ? null : swapped ? m_match.TeamLeft : m_match.TeamRight;


			// Row one - Team names
			string str = teamLeft == null ? "" : teamLeft.Name;
			RectangleF rcName = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, str, s_bigFont, rcName, FTStringAlign.CenterXY, Pens.Black);

			// Seeds are drawn only when PBlackUsePoolResults is false. A seed of 0, which
			// GetInitialSeed returns when there is no second round, draws nothing.
			if (teamLeft != null && !m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
			{
				int seed = GetInitialSeed(teamLeft);
				if (seed > 0)
					ev.Graphics.DrawString(seed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black, rcName, FTStringAlign.BottomRight);
			}

			// The "vs." box fills the gap between the two name boxes. Example: 750 - 325 - 325 =
			// 100 wide.
			RectangleF rcSplit = new RectangleF(xPos + nameWidth, yPos, bounds.Width - nameWidth - nameWidth, kTeamNameHeight);
			PrintUtil.FitStringInRect(ev.Graphics, "vs.", s_bigFont, rcSplit, FTStringAlign.CenterXY);
			// xPos now marks the start of the right name box; the roster loop later overwrites it.
			xPos = bounds.Right - nameWidth;

			str = teamRight == null ? "" : teamRight.Name;
			rcName = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, str, s_bigFont, rcName, FTStringAlign.CenterXY, Pens.Black);

			if (teamRight != null && !m_match.ParentBout.ParentRound.ParentEvent.PBlackUsePoolResults)
			{
				int seed = GetInitialSeed(teamRight);
				if (seed > 0)
					ev.Graphics.DrawString(seed.ToString(), FTFonts.GetSansSerifFont(10), Brushes.Black, rcName, FTStringAlign.BottomRight);
			}

			yPos += kTeamNameHeight;
			yPos += 12f;


			// The fill code below always writes indexes 0 to 3, and writes index 4 only when there
			// are exactly 5 rows. The label arrays hold 5 entries, so MaxTeamMembers must be 4 or
			// 5.
			int numRows = 4;
			if (fencingEvent != null)
				numRows = fencingEvent.MaxTeamMembers;

			// Fencer names
			string[] leftNames = new string[numRows];
			string[] rightNames = new string[numRows];
			EventFencer rightAlt = null;
			EventFencer leftAlt = null;
			if (m_match != null)
			{
				// In spite of its name, leftNames collects the match's right team (its numbers
				// depend on RightIs123, and its alternate is AlternateRight), and the loop below
				// draws it in the right half of the page.
				EventFencer fencer123a = m_match.GetTeamFencer(m_match.RightIs123 ? 1 : 4);
				EventFencer fencer123b = m_match.GetTeamFencer(m_match.RightIs123 ? 2 : 5);
				EventFencer fencer123c = m_match.GetTeamFencer(m_match.RightIs123 ? 3 : 6);
				rightAlt = m_match.AlternateRight;
				EventFencer rightAlt2 = m_match.AlternateRight2;

				// Rosters use the name with handedness and age; the score rows use only the long
				// name.
				leftNames[0] = fencer123a != null ? MakeLongNameWithHandAndAge(fencer123a) : "";
				leftNames[1] = fencer123b != null ? MakeLongNameWithHandAndAge(fencer123b) : "";
				leftNames[2] = fencer123c != null ? MakeLongNameWithHandAndAge(fencer123c) : "";
				leftNames[3] = rightAlt != null ? MakeLongNameWithHandAndAge(rightAlt) : "";
				if (leftNames.Length == 5)
				{
					leftNames[4] = rightAlt2 != null ? MakeLongNameWithHandAndAge(rightAlt2) : "";
				}


				// rightNames is the mirror: it holds the match's left team with AlternateLeft, and
				// it is drawn in the left half of the page.
				EventFencer fencer456a = m_match.GetTeamFencer(m_match.RightIs123 ? 4 : 1);
				EventFencer fencer456b = m_match.GetTeamFencer(m_match.RightIs123 ? 5 : 2);
				EventFencer fencer456c = m_match.GetTeamFencer(m_match.RightIs123 ? 6 : 3);
				leftAlt = m_match.AlternateLeft;
				EventFencer leftAlt2 = m_match.AlternateLeft2;

				rightNames[0] = fencer456a != null ? MakeLongNameWithHandAndAge(fencer456a) : "";
				rightNames[1] = fencer456b != null ? MakeLongNameWithHandAndAge(fencer456b) : "";
				rightNames[2] = fencer456c != null ? MakeLongNameWithHandAndAge(fencer456c) : "";
				rightNames[3] = leftAlt != null ? MakeLongNameWithHandAndAge(leftAlt) : "";
				if (rightNames.Length == 5)
				{
					rightNames[4] = leftAlt2 != null ? MakeLongNameWithHandAndAge(leftAlt2) : "";
				}


				// the fencers apear to have been swapped by display order, not match order
				if (swapped)
				{
					// Swapping the alternates too keeps leftAlt tied to the team printed on the
					// left, which the left score table uses to mark substitutes.
					EventFencer tmp = leftAlt;
					leftAlt = rightAlt;
					rightAlt = tmp;

					for (int i = 0; i < rightNames.Length; ++i)
					{
						string strName = leftNames[i];
						leftNames[i] = rightNames[i];
						rightNames[i] = strName;
					}
				}
			}
			else
			{
				// Only four blank lines are filled; on a blank form numRows is always 4.
				leftNames[0] = "____________________________";
				leftNames[1] = "____________________________";
				leftNames[2] = "____________________________";
				leftNames[3] = "____________________________";
				rightNames[0] = "____________________________";
				rightNames[1] = "____________________________";
				rightNames[2] = "____________________________";
				rightNames[3] = "____________________________";
			}

			// Index 3 and index 4 both print the alternate label, because a five-member team has
			// two alternates.
			string[] strLefts = { "1:", "2:", "3:", Properties.Strings.TeamMatchPrintDocument_Alt, Properties.Strings.TeamMatchPrintDocument_Alt };
			string[] strRights = { "4:", "5:", "6:", Properties.Strings.TeamMatchPrintDocument_Alt, Properties.Strings.TeamMatchPrintDocument_Alt };
			for (int i = 0; i < numRows; ++i)
			{
				// With no swap and RightIs123 true (or no match), the left half is labelled 4 to 6
				// and the right half 1 to 3. Each true condition, swapped or not RightIs123, flips
				// these labels.
				if (m_match == null || m_match.RightIs123)
				{
					ev.Graphics.DrawString(swapped ? strLefts[i] : strRights[i], s_mediumFont, Brushes.Black, bounds.Left, yPos);
					// The assignments to xPos inside the arguments leave it at bounds.Right -
					// nameWidth after the loop.
					ev.Graphics.DrawString(rightNames[i], s_mediumFont, Brushes.Black, xPos = bounds.Left + kScoreWidth, yPos);
					ev.Graphics.DrawString(swapped ? strRights[i] : strLefts[i], s_mediumFont, Brushes.Black, xPos = bounds.Right - nameWidth, yPos);
					ev.Graphics.DrawString(leftNames[i], s_mediumFont, Brushes.Black, bounds.Right - nameWidth + kScoreWidth, yPos);
				}
				else
				{
					ev.Graphics.DrawString(swapped ? strRights[i] : strLefts[i], s_mediumFont, Brushes.Black, bounds.Left, yPos);
					ev.Graphics.DrawString(rightNames[i], s_mediumFont, Brushes.Black, xPos = bounds.Left + kScoreWidth, yPos);
					ev.Graphics.DrawString(swapped ? strLefts[i] : strRights[i], s_mediumFont, Brushes.Black, xPos = bounds.Right - nameWidth, yPos);
					ev.Graphics.DrawString(leftNames[i], s_mediumFont, Brushes.Black, bounds.Right - nameWidth + kScoreWidth, yPos);
				}

				yPos += rowHeight + 1;
			}
			yPos += 12f;

			// Score table
			float scoreTop = yPos;
			// The five columns of each table add up to exactly cellWidth. Example: 357 - 16 - 32 -
			// 64 - 50 = 195 for the fencer column.
			float penaltyWidth = cellWidth - kNumWidth - kVideoWidth - kTouchesWidth - kScoreWidth;

			float xLeftNum = bounds.Left;
			float xLeftName = xLeftNum + kNumWidth;
			float xLeftVideo = xLeftName + penaltyWidth;
			float xLeftTouches = xLeftVideo + kVideoWidth;
			float xLeftScore = xLeftTouches + kTouchesWidth;


			// Left headers
			yPos += DrawScoreHeader(
				ev.Graphics,
				yPos,
				rowHeight + 4,
				xLeftNum,
				xLeftName,
				penaltyWidth,
				xLeftVideo,
				xLeftTouches,
				xLeftScore
			);

			// Left Rows (bout numbers)
			for (int bout = 0; bout < 9; ++bout)
			{
				EventFencer fencer = null;
				ITeamEncounter encounter = null;
				if (m_match != null)
				{
					encounter = m_match.GetEncounter(bout);
					// The encounter's fencer on the page's left side; with a swap, this is its
					// right fencer.
					fencer = swapped ? encounter.FencerRight : encounter.FencerLeft;
				}

				string num, name;
				if (fencer == null)
				{
					// With no fencer assigned, the slot number comes from the fixed match order.
					// The left column uses the 4-5-6 order when the team printed on the right is 1-2-3.
					num = (m_match == null || m_match.RightIs123) != swapped ?
						TeamMatch.MatchOrder456[bout].ToString() : TeamMatch.MatchOrder123[bout].ToString();
					name = "";
				}
				else
				{
					// leftAlt is the alternate of the team printed on the left, so a substitute
					// shows as R instead of a roster number.
					if (swapped)
						num = fencer == leftAlt ? "R" : encounter.NumRight.ToString();
					else
						num = fencer == leftAlt ? "R" : encounter.NumLeft.ToString();

					name = NameBuilder.MakeLongName(fencer);
				}

				// Encounter scores are running match totals, and -1 means no score yet. Touches
				// are this bout's increase. Example: previous total 10 and current total 15 give
				// touches "5" and score "15". If the previous total is missing, touches stay blank
				// but the total still prints.
				string score = "";
				string total = "";
				if (encounter != null)
				{
					int curScore = swapped ? encounter.ScoreRight : encounter.ScoreLeft;
					if (curScore != -1)
					{
						int score1 = -1;
						if (bout > 0)
						{
							ITeamEncounter encounterPrev = m_match.GetEncounter(bout - 1);
							int prevScore = swapped ? encounterPrev.ScoreRight : encounterPrev.ScoreLeft;
							if (prevScore != -1)
								score1 = curScore - prevScore;
						}
						else
						{
							score1 = curScore;
						}

						if (score1 != -1)
							score = score1.ToString();

						total = curScore.ToString();
					}
				}

				// Each bout row is three medium-font lines tall, which leaves room to write by
				// hand.
				yPos += DrawScoreRow(
					ev.Graphics,
					yPos,
					rowHeight * 3,
					xLeftNum,
					num,
					xLeftName,
					penaltyWidth,
					name,
					xLeftVideo,
					"",
					xLeftTouches,
					score,
					xLeftScore,
					total
				);
			}

			yPos += kVertGapHeight;

			string scoreStr = "";
			// The final score prints only when both bout scores exist and neither is undetermined.
			// VDScore is taken from the side that matches the page column.
			if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
				scoreStr = swapped ? m_scoreRight.VDScore : m_scoreLeft.VDScore;

			// Left penalties and total score
			DrawNotesAndFinalScoreBox(
				teamLeft,
				ev.Graphics,
				yPos,
				kPenaltiesHeight,
				xLeftNum,
				kNumWidth + penaltyWidth + kVideoWidth,
				xLeftTouches,
				scoreStr
			);

			// The same variables are reused for the right table in mirror order: # at the right
			// edge, then fencer, video and touches moving left. The score column starts at Right -
			// cellWidth, which equals xLeftTouches - 50.
			yPos = scoreTop;
			xLeftNum = bounds.Right - kNumWidth;
			xLeftName = xLeftNum - penaltyWidth;
			xLeftVideo = xLeftName - kVideoWidth;
			xLeftTouches = xLeftVideo - kTouchesWidth;
			xLeftScore = bounds.Right - cellWidth;


			// Right headers
			yPos += DrawScoreHeader(
				ev.Graphics,
				yPos,
				rowHeight + 4,
				xLeftNum,
				xLeftName,
				penaltyWidth,
				xLeftVideo,
				xLeftTouches,
				xLeftScore
			);

			// Right Rows (bout numbers)
			for (int bout = 0; bout < 9; ++bout)
			{
				EventFencer fencer = null;
				ITeamEncounter encounter = null;
				if (m_match != null)
				{
					encounter = m_match.GetEncounter(bout);
					// The mirror of the left table: with a swap, the encounter's left fencer
					// belongs to the right column.
					fencer = swapped ? encounter.FencerLeft : encounter.FencerRight;
				}

				string num, name;
				if (fencer == null)
				{
					// This mirrors the left column: the right column uses the 1-2-3 order when the
					// team printed on the right is 1-2-3.
					num = (m_match == null || m_match.RightIs123) != swapped ?
						TeamMatch.MatchOrder123[bout].ToString() : TeamMatch.MatchOrder456[bout].ToString();
					name = "";
				}
				else
				{
					// After the swap above, rightAlt is the alternate of the team printed on the
					// right.
					if (swapped)
						num = fencer == rightAlt ? "R" : encounter.NumLeft.ToString();
					else
						num = fencer == rightAlt ? "R" : encounter.NumRight.ToString();

					name = NameBuilder.MakeLongName(fencer);
				}

				string score = "";
				string total = "";
				if (encounter != null)
				{
					// The same touches and total computation as the left table, reading the other
					// side's running scores.
					int curScore = swapped ? encounter.ScoreLeft : encounter.ScoreRight;
					if (curScore != -1)
					{
						int score1 = -1;
						if (bout > 0)
						{
							ITeamEncounter encounterPrev = m_match.GetEncounter(bout - 1);
							int prevScore = swapped ? encounterPrev.ScoreLeft : encounterPrev.ScoreRight;
							if (prevScore != -1)
								score1 = curScore - prevScore;
						}
						else
						{
							score1 = curScore;
						}

						if (score1 != -1)
							score = score1.ToString();

						total = curScore.ToString();
					}
				}

				yPos += DrawScoreRow(
					ev.Graphics,
					yPos,
					rowHeight * 3,
					xLeftNum,
					num,
					xLeftName,
					penaltyWidth,
					name,
					xLeftVideo,
					"",
					xLeftTouches,
					score,
					xLeftScore,
					total
				);
			}

			yPos += kVertGapHeight;

			// Right penalties and total score
			scoreStr = "";
			if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
				scoreStr = swapped ? m_scoreLeft.VDScore : m_scoreRight.VDScore;

			// The right notes box starts at the video column and ends at the page edge (xLeftVideo
			// + 32 + fencer width + 16 = bounds.Right), and the score box starts at the leftmost
			// column of the right half.
			yPos += DrawNotesAndFinalScoreBox(
				teamRight,
				ev.Graphics,
				yPos,
				kPenaltiesHeight,
				xLeftVideo,
				kNumWidth + penaltyWidth + kVideoWidth,
				xLeftScore,
				scoreStr
			);

			// Both tables have the same height, so yPos now lies below both score blocks.
			yPos += kVertGapHeight;


			// Middle column - bout numbers
			float yMid = scoreTop + rowHeight + 4;
			for (int bout = 0; bout < 9; ++bout)
			{
				RectangleF rcMid = new RectangleF(bounds.Left + cellWidth, yMid, bounds.Width - 2 * cellWidth, 3 * rowHeight);
				PrintUtil.DrawStringInRect(ev.Graphics, false, (bout + 1).ToString(), rcMid, 12, true, false, FTStringAlign.CenterXY, true);
				yMid += 3 * rowHeight;
			}


			// Signatures box
			float signWidth = bounds.Width / 4;
			// A captain's name falls back to the team name when the captain is empty.
			string capLeft = m_match == null ? "" : string.IsNullOrEmpty(teamLeft.Captain) ? teamLeft.Name : teamLeft.Captain;
			string capRight = m_match == null ? "" : string.IsNullOrEmpty(teamRight.Captain) ? teamRight.Name : teamRight.Captain;
			string ref1 = m_match == null || m_match.ParentBout.Referee1 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee1.Person);
			string ref2 = m_match == null || m_match.ParentBout.Referee2 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee2.Person);
			string ref3 = m_match == null || m_match.ParentBout.Referee3 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee3.Person);
			string ref4 = m_match == null || m_match.ParentBout.Referee4 == null ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee4.Person);
			string winner = "";
			// Victory flags are in match order, so with a swap the left score's victory names the
			// team printed on the right.
			if (m_match != null && m_scoreLeft != null && m_scoreRight != null)
			{
				if (swapped)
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

			// Winner
			float winnerTop = yPos;

			// A height of 84 is two kRefRowHeight rows, so the winner box plus the title row and
			// two captain rows is as tall as the referee title row plus four referee rows.
			RectangleF rcCapR0C = new RectangleF(bounds.Left, yPos, 2 * signWidth, 84);
			ev.Graphics.DrawRectangle(Pens.Black, rcCapR0C.Left, rcCapR0C.Top, rcCapR0C.Width, rcCapR0C.Height);
			ev.Graphics.DrawString(Properties.Strings.MGTeamMatchPrintDocument_Winner, s_smallFont, Brushes.Black, bounds.Left + 2, yPos + 2);

			// The winner's name is centered over the full box, and the small label drawn just
			// before sits in its top-left corner.
			PrintUtil.DrawStringInBox(ev.Graphics, winner, s_bigFont, rcCapR0C, FTStringAlign.CenterXY, Pens.Black);

			yPos += 84;	// left column box + ref/assist 


			// Captain box
			RectangleF rcCapTitle = new RectangleF(bounds.Left, yPos, signWidth, rowHeight + 4);
			PrintUtil.DrawStringInBox(ev.Graphics, Properties.Strings.TeamMatchPrintDocument_Captains, s_mediumFont, rcCapTitle, FTStringAlign.CenterY, Pens.Black);

			// Moves one quarter to the right, to the signature column.
			rcCapTitle.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, Properties.Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, rcCapTitle, FTStringAlign.CenterY, Pens.Black);

			yPos += rcCapTitle.Height;

			RectangleF rcCapR1C = new RectangleF(bounds.Left, yPos, signWidth, kRefRowHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, capLeft, s_mediumFont, rcCapR1C, FTStringAlign.CenterY, Pens.Black);

			rcCapR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcCapR1C, FTStringAlign.CenterY, Pens.Black);


			// Moves back to the name column and down one row, for the second captain.
			rcCapR1C.Offset(-signWidth, rcCapR1C.Height);
			PrintUtil.DrawStringInBox(ev.Graphics, capRight, s_mediumFont, rcCapR1C, FTStringAlign.CenterY, Pens.Black);

			rcCapR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcCapR1C, FTStringAlign.CenterY, Pens.Black);


			// Go back for right column
			yPos = winnerTop;

			// Referee Box
			rcCapTitle = new RectangleF(bounds.Left + 2 * signWidth, yPos, signWidth, rowHeight + 4);
			PrintUtil.DrawStringInBox(ev.Graphics, Properties.Strings.TeamMatchPrintDocument_Referees, s_mediumFont, rcCapTitle, FTStringAlign.CenterY, Pens.Black);

			rcCapTitle.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, Properties.Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, rcCapTitle, FTStringAlign.CenterY, Pens.Black);

			yPos += rcCapTitle.Height;

			RectangleF rcR1C = new RectangleF(bounds.Left + 2 * signWidth, yPos, signWidth, kRefRowHeight);
			// Referees 1 and 2 are labelled as referees; slots 3 and 4 are labelled as assists by
			// DrawRefereeBox.
			DrawRefereeBox(ev.Graphics, ref1, rcR1C, 1, m_match == null ? null : m_match.ParentBout.Referee1);

			rcR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcR1C, FTStringAlign.CenterY, Pens.Black);


			rcR1C.Offset(-signWidth, rcR1C.Height);
			DrawRefereeBox(ev.Graphics, ref2, rcR1C, 2, m_match == null ? null : m_match.ParentBout.Referee2);

			rcR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcR1C, FTStringAlign.CenterY, Pens.Black);


			rcR1C.Offset(-signWidth, rcR1C.Height);
			DrawRefereeBox(ev.Graphics, ref3, rcR1C, 3, m_match == null ? null : m_match.ParentBout.Referee3);

			rcR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcR1C, FTStringAlign.CenterY, Pens.Black);


			rcR1C.Offset(-signWidth, rcR1C.Height);
			DrawRefereeBox(ev.Graphics, ref4, rcR1C, 4, m_match == null ? null : m_match.ParentBout.Referee4);

			rcR1C.Offset(signWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, rcR1C, FTStringAlign.CenterY, Pens.Black);
		}

		private string MakeLongNameWithHandAndAge(EventFencer f)
		{
			string str = NameBuilder.MakeLongNameWithHand(f);
			str = NameBuilder.AddVetAge(f, str);
			return str;
		}

		/// <summary>
		/// Seed is read from the event's second round, and 0 is returned if the event has fewer
		/// than two rounds.
		/// </summary>
		private int GetInitialSeed(Competitor c)
		{
			// This takes the event's second round. The competitor must have a seed there, because
			// .Value throws InvalidOperationException when GetSeed returns null.
			Round round = m_match.ParentBout.ParentRound.ParentEvent.Rounds.Skip(1).FirstOrDefault();
			if (round == null)
				return 0;

			return round.GetSeed(c).Value;
		}

		/// <summary>
		/// Draws the column titles by reusing DrawScoreRow, so the header cells line up with the
		/// bout rows, and returns the height for the caller to add.
		/// </summary>
		private float DrawScoreHeader(
			Graphics gfx,
			float yPos,
			float height,
			float xNum,
			float xName,
			float nameWidth,
			float xVideo,
			float xTouches,
			float xScore
		)
		{
			DrawScoreRow(
				gfx,
				yPos,
				height,
				xNum,
				"#",
				xName,
				nameWidth,
				Properties.Strings.TeamMatchPrintDocument_Fencer,
				xVideo,
				Properties.Strings.General_Video,
				xTouches,
				Properties.Strings.TeamMatchPrintDocument_Touches,
				xScore,
				Properties.Strings.TeamMatchPrintDocument_Score
			);

			return height;
		}

		/// <summary>
		/// Draws five boxed cells at the x positions the caller passes; only the fencer cell has a
		/// variable width, and only it is left-aligned. The returned height lets callers advance
		/// yPos.
		/// </summary>
		private float DrawScoreRow(
			Graphics gfx,
			float yPos,
			float height,
			float xNum,
			string numStr,
			float xName,
			float nameWidth,
			string nameStr,
			float xVideo,
			string videoStr,
			float xTouches,
			string touchesStr,
			float xScore,
			string scoreStr
		)
		{
			Pen pen = Pens.Black;

			RectangleF rc = new RectangleF(xNum, yPos, kNumWidth, height);
			PrintUtil.DrawStringInBox(gfx, numStr, s_mediumFont, rc, FTStringAlign.CenterXY, pen);

			rc = new RectangleF(xName, yPos, nameWidth, height);
			PrintUtil.DrawStringInBox(gfx, nameStr, s_mediumFont, rc, FTStringAlign.CenterY, pen);

			rc = new RectangleF(xVideo, yPos, kVideoWidth, height);
			PrintUtil.DrawStringInBox(gfx, videoStr, s_mediumFont, rc, FTStringAlign.CenterXY, pen);

			rc = new RectangleF(xTouches, yPos, kTouchesWidth, height);
			PrintUtil.DrawStringInBox(gfx, touchesStr, s_mediumFont, rc, FTStringAlign.CenterXY, pen);

			rc = new RectangleF(xScore, yPos, kScoreWidth, height);
			PrintUtil.DrawStringInBox(gfx, scoreStr, s_mediumFont, rc, FTStringAlign.CenterXY, pen);

			return height;
		}

		/// <summary>
		/// Draws an outlined notes box with a label, then a line for each athlete note of each
		/// fencer on the team, one small-font line apart. A boxed final score goes beside it, and
		/// the method returns the box height.
		/// </summary>
		private float DrawNotesAndFinalScoreBox(
			Team team,
			Graphics gfx,
			float yPos,
			float height,
			float xPenalty,
			float penaltyWidth,
			float xScore,
			string scoreStr
		)
		{
			Pen pen = Pens.Black;

			gfx.DrawRectangle(pen, xPenalty, yPos, penaltyWidth, height);
			gfx.DrawString(
				Properties.Strings.SeedOrderReport_Notes,
				s_smallFont,
				Brushes.Black,
				xPenalty + 2,
				yPos + 2
			);

			if (team != null)
			{
				float penaltyY = yPos + s_smallFont.Height;
				foreach (EventFencer ef in team.EventFencers)
				{
					foreach (AthleteNote note in team.ParentEvent.GetAthleteNotes(ef.Fencer))
					{
						// Example: a note with no listed type formats as "LASTNAME:  text", with
						// two spaces, because GetNoteType returns an empty prefix.
						string str = string.Format("{0}: {1} {2}",
							note.Fencer.LastName.ToUpper(),
							GetNoteType(note.Type),
							note.Note
						);

						gfx.DrawString(str, s_smallFont, Brushes.Black, xPenalty + 2, penaltyY + 2);

						penaltyY += s_smallFont.Height;
					}
				}
			}

			// The score box spans the touches and score columns (64 + 50 = 114), so it sits under
			// both of them.
			RectangleF rcScore = new RectangleF(xScore, yPos, kTouchesWidth + kScoreWidth, height);
			PrintUtil.DrawStringInBox(gfx, scoreStr, s_bigFont, rcScore, FTStringAlign.CenterXY, pen);

			gfx.DrawString(
				Properties.Strings.TeamMatchPrintDocument_FinalScore,
				s_smallFont,
				Brushes.Black,
				xScore + 2,
				yPos + 2
			);

			return height;
		}

		/// <summary>
		/// Medical and coach notes get a label followed by " - " to separate it from the note text;
		/// every other type gets no prefix.
		/// </summary>
		private string GetNoteType(NoteType n)
		{
			switch (n)
			{
				case NoteType.Medical:
					return Properties.Strings.ElimBoutScoreSheetRenderer_MEDICAL + " - ";

				case NoteType.Coach:
					return Properties.Strings.ElimBoutScoreSheetRenderer_COACH + " - ";

				default:
					return "";
			}
		}

		/// <summary>
		/// Draws the referee name boxed and vertically centered, a small role label in the top-left
		/// corner, and any affiliation right-aligned in the top-right corner, 2 units inside the
		/// edge.
		/// </summary>
		private void DrawRefereeBox( Graphics gfx, string refName, RectangleF box, int refNum, Referee referee )
		{
			PrintUtil.DrawStringInBox( gfx, refName, s_mediumFont, box, FTStringAlign.CenterY, Pens.Black );
			// Slots 1 and 2 are labelled "Referee 1" and "Referee 2"; slots 3 and 4 get the assist
			// label with no number.
			if( refNum < 3 )
				gfx.DrawString( Properties.Strings.General_Referee + " " + refNum.ToString(), s_smallFont, Brushes.Black, box.Left + 2, box.Top );
			else
				gfx.DrawString( Properties.Strings.General_Assist, s_smallFont, Brushes.Black, box.Left + 2, box.Top );

			string strAff = GetAffiliation( referee );
			if( strAff.Length > 0 )
			{
				RectangleF rcAff = new RectangleF( box.X, box.Y + 2, box.Width - 2, box.Height );
				gfx.DrawString( strAff, FTFonts.GetSansSerifFont( 10 ), Brushes.Black, rcAff, FTStringAlign.Right );
			}
		}

		/// <summary>
		/// Joins the club short name, the division abbreviation and the countries with " / ", each
		/// controlled by the shared ElimBoutPrintOptions flags. The division is added only when the
		/// event's authority has divisions. Example: a club and countries with no division give
		/// "club / countries".
		/// </summary>
		private string GetAffiliation( Referee r )
		{
			if( r == null )
				return "";

			StringBuilder sbAff = new StringBuilder();
			if( ElimBoutPrintOptions.PrintClubs && r.Club1 != null )
				sbAff.Append( r.Club1.ShortName );

			// m_match is dereferenced here; it is safe to use because a non-null referee only
			// comes from the match's bout.
			if( ElimBoutPrintOptions.PrintDivisions && r.Division != null
				&& AuthDataFactory.GetAuthData( m_match.ParentBout.ParentRound.ParentEvent.Authority ).HasDivisions
			)
			{
				if( sbAff.Length > 0 )
					sbAff.Append( " / " );
				sbAff.Append( r.Division.Abbreviation );
			}

			if( ElimBoutPrintOptions.PrintCountries )
			{
				string countries = AffiliationBuilder.BuildRefereeCountries( r, false );
				if( countries.Length > 0 )
				{
					if( sbAff.Length > 0 )
						sbAff.Append( " / " );
					sbAff.Append( countries );
				}
			}

			return sbAff.ToString();
		}
	}
}
