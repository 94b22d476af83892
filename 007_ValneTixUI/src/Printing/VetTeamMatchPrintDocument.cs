/*
 * Prints a veteran team match scoresheet through the standard PrintDocument events. OnBeginPrint
 * records whether the job is a preview, resets the page counter and builds the video appeal
 * renderer. OnPrintPage then prints m_numCopies scoresheet copies and, when requested, one video
 * appeal page. RenderScoresheet lays the sheet out top to bottom: header with barcode, team names,
 * rosters, two mirrored six-row score grids with notes and final score boxes, and finally the
 * winner, captain and referee boxes. When m_match is null every data cell is left empty or drawn
 * as underscores, giving a blank form to fill in by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Printing;
using System.Drawing;

using ValneTix.Model.Core;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
	/// <summary>
	/// A class for printing a veteran team match scoresheet.
	/// </summary>
	internal class VetTeamMatchPrintDocument : PrintDocument
	{
		/// <summary>
		/// Fonts are static, so they are created once and shared by every instance and print job.
		/// </summary>
		static Font s_bigFont = FTFonts.GetSansSerifFont(22, true);
		static Font s_mediumFont = FTFonts.GetSansSerifFont(14, false);
		static Font s_smallFont = FTFonts.GetSansSerifFont(10, false);
		/// <summary>
		/// Set in OnBeginPrint and handed to PrintUtil.GetPageRectangle and the video renderer,
		/// because preview output uses a different Graphics from the printer.
		/// </summary>
		bool m_bPreview;

		VetTeamMatch m_match;
		/// <summary>
		/// Both scores are needed before the final score text is shown, and it is shown only when
		/// neither is Undetermined. They are also used to pick the winner.
		/// </summary>
		BoutScore	m_scoreLeft;
		BoutScore	m_scoreRight;
		string		m_boutName;
		bool		m_bIncludeVideo;

		/// <summary>
		/// Number of scoresheet copies printed before the optional video appeal page.
		/// </summary>
		int			m_numCopies;
		/// <summary>
		/// Counts scoresheet copies printed so far in the current job; reset in OnBeginPrint so the
		/// same document can be printed again.
		/// </summary>
		int			m_curPageNum;

		/// <summary>
		/// Built in OnBeginPrint, so OnPrintPage depends on the framework calling OnBeginPrint
		/// first.
		/// </summary>
		TeamMatchVideoAppealPageRenderer m_videoRenderer;

		const float kNumWidth			= 32;
		const float kScoreWidth			= 50;
		const float kVideoWidth			= 32;
		const float kTouchesWidth		= 64;
		const float kCenterGap			= 36;
		const float kTeamNameHeight		= 50;
		const float kPenaltiesHeight	= 75;		//!< Height of the penalties box
		const float kRefRowHeight		= 42;
		const float kVertGapHeight		= 15;
		const float kBarcodeWidth		= 100;
		/// <summary>
		/// Also used as the height of the strip and time boxes and of the bout ID label under the
		/// barcode.
		/// </summary>
		const float kBarcodeHeight		= 37.5f;	// half as much as width for a two-line barcode

		public VetTeamMatchPrintDocument(VetTeamMatch match, BoutScore bsLeft, BoutScore bsRight, string boutName, int numCopies, bool bIncludeVideo)
		{
			m_match = match;
			m_scoreLeft = bsLeft;
			m_scoreRight = bsRight;
			m_boutName = boutName;
			m_numCopies = numCopies;
			m_bIncludeVideo = bIncludeVideo;
		
			DocumentName = Strings.TeamMatchPrintDocument_TeamMatchScoresheet;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			if (e.PrintAction == PrintAction.PrintToPreview)
			{   // some things are different when previewing due to the Graphics that is set
				m_bPreview = true;
			}
			else
			{
				m_bPreview = false;
			}
			m_curPageNum = 0;

			// Rebuilt for each print job so it picks up the current preview flag.
			m_videoRenderer = new TeamMatchVideoAppealPageRenderer(m_match, m_boutName, m_bPreview);

			base.OnBeginPrint(e);
		}

		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
		{
			// Forces portrait for every page of the job, including the video appeal page.
			ev.PageSettings.Landscape = false;
			base.OnQueryPageSettings(ev);
		}
	
		protected override void OnPrintPage(PrintPageEventArgs ev)
		{
			// With numCopies 2 and video included: page one prints a sheet (counter 1, more
			// pages), page two prints a sheet (counter 2, more pages because of video), page three
			// prints the video page and ends the job.
			if (m_curPageNum < m_numCopies)
			{   // print a copy of the scoresheet
				RenderScoresheet(ev);
				m_curPageNum++;
				// Must come after RenderScoresheet, which sets HasMorePages to false at its end.
				ev.HasMorePages = m_curPageNum < m_numCopies || m_bIncludeVideo;
			}
			else
			{
				m_videoRenderer.RenderVideo(ev, true);
				ev.HasMorePages = false;
			}
		}

		/// <summary>
		/// Does the work of rendering the scoersheet.
		/// </summary>
		private void RenderScoresheet(PrintPageEventArgs ev)
		{
			// Every position below is measured from this rectangle.
			RectangleF pageRect = PrintUtil.GetPageRectangle(ev, m_bPreview);
		
			// draw text fields
			float yPos = pageRect.Top;
			float xPos = pageRect.Left;

			// Each team gets one half of the page after removing the centre gap. For a page width
			// of 750 this gives boxWidth 357 and nameWidth 325.
			float boxWidth = (pageRect.Width - kCenterGap) / 2;
			float nameWidth = boxWidth - kNumWidth;
			float lineHeight = s_mediumFont.GetHeight(ev.Graphics);

			// draw the barcode
			FencingEvent evt = m_match == null ? null : m_match.ParentBout.ParentRound.ParentEvent;
			string eventCode = evt == null ? null : EventNameBuilder.BuildEventCode(evt, true);
			// The barcode and bout ID appear only for pool rounds.
			if (m_match != null && m_match.ParentBout.ParentRound.RoundType == RoundType.Pool)
			{
				// The barcode column is right-aligned to the page edge.
				float x = pageRect.Left + pageRect.Width - kBarcodeWidth;
				float y = yPos;

				if (!string.IsNullOrEmpty(eventCode))
				{
					// if the bout/round id is there, print the barcode below that
					y += kBarcodeHeight + 10;
				}

				// print the barcode using the "4 series format"
				Barcode128.DrawBarcode128(ev.Graphics, x, y, kBarcodeHeight, kBarcodeWidth, true /*addParity*/, m_match.QuickID);
				// The label rectangle sits directly under the barcode and has the same height.
				RectangleF r = new RectangleF(x, y + kBarcodeHeight, kBarcodeWidth, kBarcodeHeight);

				string str = string.Format(Strings.TeamMatchPrintDocument_BoutIDNum, m_match.QuickID);
				ev.Graphics.DrawString(str, FTFonts.GetSansSerifFont(12, true) /*bold*/, Brushes.Black, r, FTStringAlign.CenterX);
			}

			// print the strip and time of the match
			var stripText = (m_match == null) ? string.Empty : m_match.ParentBout.StripNum;
			// Strip and time boxes are stacked 125 wide, starting 250 from the right edge. This
			// keeps them clear of the 100-wide barcode column.
			PrintUtil.DrawTitledBox(ev.Graphics, false, pageRect.Right - 250, yPos, 125, kBarcodeHeight, rounded: 16, title: Strings.General_Strip, text: stripText);
			// StartTime is nullable; an unset time leaves the box empty.
			var timeText = ((m_match != null) && (m_match.ParentBout.StartTime != null)) ? m_match.ParentBout.StartTime.Value.ToShortTimeString() : string.Empty;
			PrintUtil.DrawTitledBox(ev.Graphics, false, pageRect.Right - 250, yPos + kBarcodeHeight, 125, kBarcodeHeight, rounded: 16, title: Strings.General_Time, text: timeText);

			ReportHeader header = new ReportHeader(Strings.TeamMatchPrintDocument_TeamMatchScoresheet, (evt == null) ? null : EventNameBuilder.Build(evt), eventCode);
		
			// Without a match, the tournament and date become underscore lines to write on, and
			// the Match line is left out.
			if  ((m_match != null) && (evt != null))
			{
				header.AddLine(Strings.TeamMatchPrintDocument_Tournament,	evt.ParentTournament.Name);
				header.AddLine(Strings.TeamMatchPrintDocument_Date,			EventDateBuilder.BuildLongDate(evt, false));
				header.AddLine(Strings.TeamMatchPrintDocument_Match,	 m_boutName);
			}
			else
			{
				header.AddLine(Strings.TeamMatchPrintDocument_Tournament, "____________________________________");
				header.AddLine(Strings.TeamMatchPrintDocument_Date, "______________");
			}

			// Returns the y below the header, and all following layout starts from it.
			yPos = PrintUtil.PrintDocumentHeader(ev.Graphics, header, pageRect.Left, yPos, pageRect.Right, false, false);

			// print team names
			var leftTeamName = (m_match == null) ? string.Empty : m_match.TeamLeft.Name;
			var nameRect = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, leftTeamName, s_bigFont, nameRect, FTStringAlign.CenterXY, Pens.Black);

			// The middle width works out to pageWidth minus twice nameWidth, which is 2*kNumWidth
			// plus kCenterGap, or 100.
			var vsRectangle = new RectangleF(xPos + nameWidth, yPos, pageRect.Width - nameWidth - nameWidth, 50);
			PrintUtil.FitStringInRect(ev.Graphics, "vs.", s_bigFont, vsRectangle, FTStringAlign.CenterXY);

			// The right name box is flush with the right page edge, mirroring the left box.
			xPos = pageRect.Right - nameWidth;
			var rightTeamName = (m_match == null) ? string.Empty : m_match.TeamRight.Name;
			nameRect = new RectangleF(xPos, yPos, nameWidth, kTeamNameHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, rightTeamName, s_bigFont, nameRect, FTStringAlign.CenterXY, Pens.Black);
			yPos += kTeamNameHeight;

			yPos += 12;	// move blurb down a bit so roster doesn't overlap

			// print rosters
			var lNames = new List<string>();
			var lNumbers = new List<string>();

			var rNames = new List<string>();
			var rNumbers = new List<string>();

			// The rosters are grouped by veteran age in this order. The "numbers" lists hold the
			// age label shown before each name.
			var vetAges = new[] { "V50", "V60", "V70" };
			if (m_match != null)
			{
				foreach (var age in vetAges)
				{
					var left = m_match.TeamLeft.GetTeamMembersByVetAge(age);
					foreach (var fencerLeft in left)
					{
						lNumbers.Add(age);
						lNames.Add(NameBuilder.MakeLongName(fencerLeft));
					}

					var right = m_match.TeamRight.GetTeamMembersByVetAge(age);
					foreach (var fencerRight in right)
					{
						rNumbers.Add(age);
						rNames.Add(NameBuilder.MakeLongName(fencerRight));
					}
				}
			}
			else
			{
				// The blank form gets two empty lines per age category, six in total, which
				// matches the six-row print loop.
				foreach(var age in vetAges)
				{
					lNumbers.Add(age);
					lNames.Add("____________________________");
					rNumbers.Add(age);
					rNames.Add("____________________________");

					lNumbers.Add(age);
					lNames.Add("____________________________");
					rNumbers.Add(age);
					rNames.Add("____________________________");
				}
			}
			// Only the first six entries of each side are printed. Both sides share a row's y. The
			// row advances only when at least one side printed something, so printing stops adding
			// space once both lists run out.
			for (int i = 0; i < 6; ++i)
			{
				bool bPrinted = false;

				// Here strLeft and strRight mean the age label and the name of the same team.
				// ElementAtOrDefault gives null past the end of a list.
				string strLeft = lNumbers.ElementAtOrDefault(i);
				string strRight = lNames.ElementAtOrDefault(i);

				if ((strLeft != null) && (strRight != null))
				{	// print left teams first
					ev.Graphics.DrawString(strLeft, s_mediumFont, Brushes.Black, pageRect.Left, yPos);
					ev.Graphics.DrawString(strRight, s_mediumFont, Brushes.Black, pageRect.Left + 50, yPos);
					bPrinted = true;
				}

				strLeft = rNumbers.ElementAtOrDefault(i);
				strRight = rNames.ElementAtOrDefault(i);
				
				if ((strLeft != null) && (strRight != null))
				{	// then the right team
					ev.Graphics.DrawString(strLeft, s_mediumFont, Brushes.Black, pageRect.Right - nameWidth, yPos);
					ev.Graphics.DrawString(strRight, s_mediumFont, Brushes.Black, pageRect.Right - nameWidth + 50, yPos);
					bPrinted = true;
				}

				if (bPrinted)
				{
					yPos += lineHeight + 1;
				}
			}

			yPos += 12;	// move past the roster that was just printed

			// draw the left team grid
			float top = yPos;
			// Width of the fencer name column: boxWidth minus the age and video columns (32 each),
			// touches (64) and score (50). A boxWidth of 357 gives 179.
			float scoreWidth = boxWidth - 32 - 32 - kTouchesWidth - 50;

			// The left grid reads left to right: age, fencer name, video, touches, score. It ends
			// exactly at pageRect.Left plus boxWidth.
			float leftX = pageRect.Left;
			float leftXNum = leftX + 32;
			float leftXScoreName = leftXNum + scoreWidth;
			float leftXVideo = leftXScoreName + 32;
			float leftXTouches = leftXVideo + kTouchesWidth;

			// Arguments are passed by column position. The variable named leftXScoreName is the
			// video column and leftXVideo is the touches column. The header row is lineHeight plus
			// 4 tall.
			yPos += DrawScoreHeader(ev.Graphics, yPos, lineHeight + 4, leftX, leftXNum, scoreWidth, leftXScoreName, leftXVideo, leftXTouches);
			for (int i = 0; i < 6; ++i)
			{	// print six lines fo scores
				EventFencer fencer = null;
				ITeamEncounter encounter = null;
				if (m_match != null)
				{
					// Encounter i supplies this row's fencer, age category and running score.
					encounter = m_match.GetEncounter(i);
					fencer = encounter.FencerLeft;
				}

				string ageHeader, fencerCell;
				if (fencer == null)
				{
					ageHeader = "";
					fencerCell = "";
				}
				else
				{
					ageHeader = encounter.AgeCategory;
					fencerCell = NameBuilder.MakeLongName(fencer);
				}

				string scoreCell = "", videoCell = "";
				if (encounter != null)
				{
					// Scores are running team totals, and -1 means not recorded. The touches cell
					// shows the gain over the previous encounter and the score cell shows the
					// total: a previous 10 and current 15 give touches 5 and score 15. If the
					// previous total is -1, touches stays blank but the total is still shown.
					int curScore = encounter.ScoreLeft;
					if (curScore != -1)
					{
						int prevScore = -1;
						if (i > 0)
						{
							int priorScore = m_match.GetEncounter(i - 1).ScoreLeft;
							if (priorScore != -1)
							{
								prevScore = curScore - priorScore;
							}
						}
						else
						{
							prevScore = curScore;
						}

						if (prevScore != -1)
						{
							scoreCell = prevScore.ToString();
						}

						videoCell = curScore.ToString();
					}
				}

				// scoreCell goes into the touches column and videoCell into the score column; the
				// video column is left empty. Each row is three text lines tall.
				yPos += DrawScoreRow(ev.Graphics, yPos, 3 * lineHeight, leftX, ageHeader, leftXNum, scoreWidth, fencerCell, leftXScoreName, "", leftXVideo, scoreCell, leftXTouches, videoCell);
			}
			yPos += kVertGapHeight;

			// print notes box and final score box
			var scoreText = string.Empty;
			if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
			{
				scoreText = m_scoreLeft.VDScore;
			}

			var teamLeft = (m_match != null) ? m_match.TeamLeft : null;
			// The notes box spans the age, name and video columns. The final score box starts at
			// the touches column and covers touches plus score. The returned height is not added
			// here because the right side's call advances yPos for both.
			DrawNotesAndFinalScoreBox(teamLeft, ev.Graphics, yPos, kPenaltiesHeight, leftX, 32 + scoreWidth + 32, leftXVideo, scoreText);

			// now draw the right team
			yPos = top;
			// The right grid mirrors the left, reading left to right: score, touches, video, name,
			// age. rightXTouches at pageRect.Right minus boxWidth is actually the score column,
			// since rightXVideo minus 50 lands there.
			float rightX = pageRect.Right - 32;
			float rightXNum = rightX - scoreWidth;
			float rightXScoreName = rightXNum - 32;
			float rightXVideo = rightXScoreName - kTouchesWidth;
			float rightXTouches = pageRect.Right - boxWidth;

			yPos += DrawScoreHeader(ev.Graphics, yPos, lineHeight + 4, rightX, rightXNum, scoreWidth, rightXScoreName, rightXVideo, rightXTouches);
			for (int i = 0; i < 6; ++i)
			{	// print six bouts of scores
				EventFencer fencer = null;
				ITeamEncounter encounter = null;
				if (m_match != null)
				{
					encounter = m_match.GetEncounter(i);
					fencer = encounter.FencerRight;
				}

				string ageHeader, fencerCell;
				if (fencer == null)
				{
					ageHeader = "";
					fencerCell = "";
				}
				else
				{
					ageHeader = encounter.AgeCategory;
					fencerCell = NameBuilder.MakeLongName(fencer);
				}

				string scoreCell = "", videoCell = "";
				if (encounter != null)
				{
					int curScore = encounter.ScoreRight;
					if (curScore != -1)
					{
						int prevScore = -1;
						if (i > 0)
						{
							int priorScore = m_match.GetEncounter(i - 1).ScoreRight;
							if (priorScore != -1)
							{
								prevScore = curScore - priorScore;
							}
						}
						else
						{
							prevScore = curScore;
						}

						if (prevScore != -1)
						{
							scoreCell = prevScore.ToString();
						}

						videoCell = curScore.ToString();
					}
				}

				yPos += DrawScoreRow(ev.Graphics, yPos, 3 * lineHeight, rightX, ageHeader, rightXNum, scoreWidth, fencerCell, rightXScoreName, "", rightXVideo, scoreCell, rightXTouches, videoCell);
			}
			yPos += kVertGapHeight;

			scoreText = "";
			if (m_scoreLeft != null && m_scoreRight != null && !m_scoreLeft.Undetermined && !m_scoreRight.Undetermined)
			{
				scoreText = m_scoreRight.VDScore;
			}

			var teamRight = (m_match != null) ? m_match.TeamRight : null;
			// The notes box starts at the video column and runs exactly to the right page edge.
			// The final score box covers the score and touches columns.
			yPos += DrawNotesAndFinalScoreBox(teamRight, ev.Graphics, yPos, kPenaltiesHeight, rightXScoreName, 32 + scoreWidth + 32, rightXTouches, scoreText);

			yPos += kVertGapHeight;
		
			// draw touch index markers
			float yMarker = top + lineHeight + 4;
			for (int i = 0; i < 6; ++i)
			{
				RectangleF area = new RectangleF(pageRect.Left + boxWidth, yMarker, pageRect.Width - 2 * boxWidth, 3 * lineHeight);
				PrintUtil.DrawStringInRect(ev.Graphics, false, (i+1).ToString(), area, 12, true, false, FTStringAlign.CenterXY, true);
				yMarker += 3 * lineHeight;
			}

			// print signatures and final boxes
			float quarterWidth = pageRect.Width / 4;
			// An empty captain falls back to the team name.
			var leftCell = (m_match == null) ? string.Empty : string.IsNullOrEmpty(m_match.TeamLeft.Captain) ? m_match.TeamLeft.Name : m_match.TeamLeft.Captain;
			var rightCell = (m_match == null) ? string.Empty : string.IsNullOrEmpty(m_match.TeamRight.Captain) ? m_match.TeamRight.Name : m_match.TeamRight.Captain;
			var ref1 = (m_match == null || m_match.ParentBout.Referee1 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee1.Person);
			var ref2 = (m_match == null || m_match.ParentBout.Referee2 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee2.Person);
			var ref3 = (m_match == null || m_match.ParentBout.Referee3 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee3.Person);
			var ref4 = (m_match == null || m_match.ParentBout.Referee4 == null) ? "" : NameBuilder.MakeLongName(m_match.ParentBout.Referee4.Person);
			string winner = "";
			// The left side's Victory is checked first. With no victory on either side, the winner
			// box stays empty.
			if (m_match != null && m_scoreLeft != null && m_scoreRight != null)
			{
				if (m_scoreLeft.Victory) winner = m_match.TeamLeft.Name;
				else if (m_scoreRight.Victory) winner = m_match.TeamRight.Name;
			}


			// Holds the y where the bottom section starts, so the referee column can restart at
			// the same height.
			float boxHeight = yPos;

			// winner box
			RectangleF area2 = new RectangleF(pageRect.Left, yPos, 2 * quarterWidth, 84);
			ev.Graphics.DrawRectangle(Pens.Black, area2.Left, area2.Top, area2.Width, area2.Height);
			ev.Graphics.DrawString(Strings.MGTeamMatchPrintDocument_Winner, s_smallFont, Brushes.Black, pageRect.Left + 2, yPos + 2);
			PrintUtil.DrawStringInBox(ev.Graphics, winner, s_bigFont, area2, FTStringAlign.CenterXY, Pens.Black);
			yPos += 84;

			RectangleF area3 = new RectangleF(pageRect.Left, yPos, quarterWidth, lineHeight + 4);
			PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Captains, s_mediumFont, area3, FTStringAlign.CenterY, Pens.Black);
			area3.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, area3, FTStringAlign.CenterY, Pens.Black);
			yPos += area3.Height;

			// now for the box
			RectangleF area4 = new RectangleF(pageRect.Left, yPos, quarterWidth, kRefRowHeight);
			PrintUtil.DrawStringInBox(ev.Graphics, leftCell, s_mediumFont, area4, FTStringAlign.CenterY, Pens.Black);
			area4.Offset(quarterWidth, 0);
			// signature box 1
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area4, FTStringAlign.CenterY, Pens.Black);
			// second row
			area4.Offset(-quarterWidth, area4.Height);
			PrintUtil.DrawStringInBox(ev.Graphics, rightCell, s_mediumFont, area4, FTStringAlign.CenterY, Pens.Black);
			area4.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area4, FTStringAlign.CenterY, Pens.Black);

			yPos = boxHeight;

			// print referee labels
			RectangleF area5 = new RectangleF(pageRect.Left + 2 * quarterWidth, yPos, quarterWidth, lineHeight + 4);
			PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Referees, s_mediumFont, area5, FTStringAlign.CenterY, Pens.Black);
			area5.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, Strings.TeamMatchPrintDocument_Signatures, s_mediumFont, area5, FTStringAlign.CenterY, Pens.Black);
			yPos += area5.Height;

			// now for the box
			RectangleF area10 = new RectangleF(pageRect.Left + 2 * quarterWidth, yPos, quarterWidth, kRefRowHeight);
			// The Referee object is passed only so DrawRefereeBox can print the affiliation; with
			// no match it is null.
			DrawRefereeBox(ev.Graphics, ref1, area10, 1, m_match == null ? null : m_match.ParentBout.Referee1);
			// signature box 1
			area10.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area10, FTStringAlign.CenterY, Pens.Black);
			// second row
			area10.Offset(-quarterWidth, area10.Height);
			DrawRefereeBox(ev.Graphics, ref2, area10, 2, m_match == null ? null : m_match.ParentBout.Referee2);
			area10.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area10, FTStringAlign.CenterY, Pens.Black);
			// third row
			area10.Offset(-quarterWidth, area10.Height);
			DrawRefereeBox(ev.Graphics, ref3, area10, 3, m_match == null ? null : m_match.ParentBout.Referee3);
			area10.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area10, FTStringAlign.CenterY, Pens.Black);
			// fourth row
			area10.Offset(-quarterWidth, area10.Height);
			DrawRefereeBox(ev.Graphics, ref4, area10, 4, m_match == null ? null : m_match.ParentBout.Referee4);
			area10.Offset(quarterWidth, 0);
			PrintUtil.DrawStringInBox(ev.Graphics, "", s_mediumFont, area10, FTStringAlign.CenterY, Pens.Black);
		
			// OnPrintPage overrides this value after the call returns.
			ev.HasMorePages = false;
		}

		/// <summary>
		/// Draws the column labels through DrawScoreRow. Parameter names do not match the columns
		/// they receive; only the argument order matters.
		/// </summary>
		float DrawScoreHeader(Graphics gfx, float yPos, float height, float xNum, float xName, float nameWidth, float xVideo, float xTouches, float xScore)
		{
			return DrawScoreRow(gfx, yPos, height, xNum, "Age", xName, nameWidth, Strings.TeamMatchPrintDocument_Fencer, xVideo, Strings.General_Video, xTouches, Strings.TeamMatchPrintDocument_Touches, xScore, Strings.TeamMatchPrintDocument_Score);
		}

		/// <summary>
		/// Draws five boxed cells at one y, with widths kNumWidth, nameWidth, kVideoWidth,
		/// kTouchesWidth and kScoreWidth. The name is vertically centred and the others are fully
		/// centred. It returns the row height so callers can advance yPos.
		/// </summary>
		float DrawScoreRow(Graphics gfx, float yPos, float height, float xNum, string numStr, float xName, float nameWidth, string nameStr, float xVideo, string videoStr, float xTouches, string touchesStr, float xScore, string scoreStr)
		{
			Pen pen = Pens.Black;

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
		/// Outlines the notes box and lists every athlete note for the team's fencers. It then
		/// draws the final score box to the right and returns the box height.
		/// </summary>
		float DrawNotesAndFinalScoreBox(Team team, Graphics gfx, float yPos, float height, float xPenalty, float penaltyWidth, float xScore, string scoreStr)
		{
			Pen pen = Pens.Black;

			// print notes box
			gfx.DrawRectangle(pen, xPenalty, yPos, penaltyWidth, height);	// print outline
			gfx.DrawString(Strings.SeedOrderReport_Notes, s_smallFont, Brushes.Black, xPenalty + 2, yPos + 2);

			if (team != null)
			{	// list the fencers in this team with their notes
				// Notes start one small-font line below the top, under the Notes label, and each
				// note takes one small-font line.
				float noteY = yPos + s_smallFont.Height;
				foreach (EventFencer fencer in team.EventFencers)
				{
					foreach (AthleteNote note in team.ParentEvent.GetAthleteNotes(fencer.Fencer))
					{
						// Produces "LASTNAME: prefix text", where the prefix comes from
						// GetNoteType and is empty for types it does not name.
						string str = string.Format("{0}: {1} {2}", note.Fencer.LastName.ToUpper(), GetNoteType(note.Type), note.Note);
						gfx.DrawString(str, s_smallFont, Brushes.Black, xPenalty + 2, noteY + 2);
						noteY += s_smallFont.Height;
					}
				}
			}

			// print final score
			RectangleF r = new RectangleF(xScore, yPos, kScoreWidth + kTouchesWidth, height);
			PrintUtil.DrawStringInBox(gfx, scoreStr, s_bigFont, r, FTStringAlign.CenterXY, pen);

			gfx.DrawString(Strings.TeamMatchPrintDocument_FinalScore, s_smallFont, Brushes.Black, xScore + 2, yPos + 2);

			return height;
		}

		/// <summary>
		/// Medical and Coach notes get a label followed by " - "; every other type gets an empty
		/// prefix.
		/// </summary>
		string GetNoteType(NoteType n)
		{
			switch(n)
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
		/// Draws the referee name in a box with a small role label at the top left and any
		/// affiliation right-aligned.
		/// </summary>
		void DrawRefereeBox(Graphics gfx, string refName, RectangleF box, int refNum, Referee referee)
		{
			PrintUtil.DrawStringInBox(gfx, refName, s_mediumFont, box, FTStringAlign.CenterY, Pens.Black);
			
			// Slots 1 and 2 are labelled as numbered referees, and slots 3 and 4 get the Assist
			// label.
			if (refNum < 3)
			{
				gfx.DrawString(Strings.General_Referee + " " + refNum, s_smallFont, Brushes.Black, box.Left + 2, box.Top);
			}
			else
			{
				gfx.DrawString(Strings.General_Assist, s_smallFont, Brushes.Black, box.Left + 2, box.Top);
			}

			string affiliation = GetAffiliation(referee);
			// An empty affiliation, including the null-referee case, draws nothing.
			if (affiliation.Length > 0)
			{
				// Inset 2 from the right and down 2, so the affiliation does not touch the border.
				RectangleF r = new RectangleF(box.X, box.Y + 2, box.Width - 2, box.Height);

				gfx.DrawString(affiliation, FTFonts.GetSansSerifFont(10), Brushes.Black, r, FTStringAlign.Right);
			}
		}

		/// <summary>
		/// Joins club short name, division abbreviation and countries with " / ", each part
		/// switched on by ElimBoutPrintOptions. Club and countries alone give "CLUB / COUNTRIES". A
		/// null referee gives an empty string.
		/// </summary>
		string GetAffiliation(Referee r)
		{
			if (r == null) return "";

			StringBuilder sb = new StringBuilder();

			if ((ElimBoutPrintOptions.PrintClubs == true) && (r.Club1 != null))
			{
				sb.Append(r.Club1.ShortName);
			}

			// Divisions also require the event's authority to have divisions. The m_match chain is
			// reached only with a non-null referee, which callers pass only when a match exists.
			if ((ElimBoutPrintOptions.PrintDivisions == true) && (r.Division != null) && (AuthDataFactory.GetAuthData(m_match.ParentBout.ParentRound.ParentEvent.Authority).HasDivisions == true))
			{
				if (sb.Length > 0) sb.Append(" / ");

				sb.Append(r.Division.Abbreviation);
			}

			if (ElimBoutPrintOptions.PrintCountries == true)
			{
				// Only a non-empty country string is appended, so no dangling separator is added.
				string strCountries = AffiliationBuilder.BuildRefereeCountries(r, false);

				if (strCountries.Length > 0)
				{
					if (sb.Length > 0)  sb.Append(" / ");

					sb.Append(strCountries);
				}
			}

			return sb.ToString();
		}
	}
}
