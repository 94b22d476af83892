using System.Drawing;
using ValneTix.Model.Core;
using log4net;

namespace ValneTix.UI.Printing
{
	/// <summary>
	/// This is a derived class thaat draws a Tradition-style score sheet for an elimination bout
	/// </summary>
	internal class TraditionalElimBoutScoreSheetRenderer : ElimBoutScoreSheetRendererBase
	{
		/// <summary>
		/// All sizes are in page units. The corner boxes are 86 wide with a 4 gap, so three boxes
		/// plus gaps take 3*86 + 2*4 = 266 of the 270 the title section starts at.
		/// </summary>
		const float kCornerBoxWidth   = 86.0f;
		const float kCornerBoxHeight  = 70.0f;

		const float kBoutIDBoxHeight       = 70;

		const float kSeedColWidth      = 44.0f;
		const float kNameColWidth      = 194.0f;

		/// <summary>
		/// Signature, cards and replay widths total 238+190+72 = 500. The signature width equals
		/// seed plus name columns (44+194), so the score grid lines up under the cards box.
		/// </summary>
		const float kSignatureWidth    = 238.0f;
		const float kWarningWidth      = 190f;
		const float kReplayWidth       = 72f;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="er"></param>
		/// <param name="ssType"></param>
		/// <param name="boxType"></param>
		public TraditionalElimBoutScoreSheetRenderer(EliminationRound er, ScoreSheetType ssType, ScoreSheetScoreBoxType boxType)
			: base (er, ssType, boxType)
		{
		}

		/// <summary>
		/// Draws an elimination round score sheet.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="bout"></param>
		/// <param name="formRect"></param>
		public override void DrawBout(Graphics gfx, EliminationBout bout, 
				FencingEvent blankEvent, RectangleF formRect)
		{
			float        x = formRect.X;      // make life easier below
			float        y = formRect.Y;

			DrawUpperLeftBoxes(gfx, x, y, bout);

			// The right block is 56+56+112 = 224 wide, the same as the 4-cell box drawn in
			// DrawUpperRightBoxes. The last 25 units of the form are left free for the vertical
			// barcode.
			DrawTitleSection(gfx, x+270, y, x+formRect.Width-25-56-56-112,
					bout, blankEvent);
			DrawUpperRightBoxes(gfx, x+formRect.Width-25-56-56-112, y, bout);
			// The barcode needs a bout's QuickID, so blank sheets never get one.
			if(bout != null && !ElimBoutPrintOptions.DontPrintBarcodes)
				Barcode128.DrawBarcode128(gfx, x+formRect.Width-25, y+25, 40, formRect.Height,
					false, bout.QuickID);

			// Leave a 4 unit gap under the 70-high top boxes.
			y += kCornerBoxHeight + 4;

			DrawScoreSection(gfx, x, y, formRect.Width-25, bout);
			// Matches the 150-high frame drawn by DrawScoreSection.
			y += 150;

			// formRect.Right - 25 is the right edge of the score section.
			DrawAssesseurs(gfx, (formRect.Right - 25), y, bout);
		}

		/// <summary>
		/// Called to draw the boxes with table, strip number and start time.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="bout"></param>
		private void DrawUpperLeftBoxes(Graphics gfx, float x, float y, EliminationBout bout)
		{
			string    strRoundName = "";
			string    strStripNum = "";
			string    strStartTime = "";

			if(bout != null)
			{
				strRoundName = TreeTableNameBuilder.BuildShortName(
						bout.ParentTable.ParentTree, bout.ParentTable.TableNum,
						m_round.NumByes == 0,  false);

				strStripNum = bout.StripNum;

				// The start time is printed only when the option is on and a time is set.
				// Otherwise the box keeps just its title.
				if(bout.StartTime.HasValue && ElimBoutPrintOptions.PrintStartTimes)
					strStartTime = bout.StartTime.Value.ToShortTimeString();
			}

			// Only the strip box draws its value in serif.
			DrawCornerBox(gfx, false, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Table,
					strRoundName);

			x += kCornerBoxWidth+4;
			DrawCornerBox(gfx, true, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_StripNum,
					strStripNum);

			x += kCornerBoxWidth+4;
			DrawCornerBox(gfx, false, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_StartTime,
					strStartTime);
		}

		/// <summary>
		/// Utility to draw a corner box with a title and a serif or sans-serif text to it
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="bSerif"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="title"></param>
		/// <param name="text"></param>
		static private void DrawCornerBox(Graphics gfx, bool bSerif, float x, float y, string title, string text)
		{
			gfx.DrawRectangle(FTPens.FatBlackPen, x, y, kCornerBoxWidth, kCornerBoxHeight);
			y += 4;

			Font         titleFont = FTFonts.GetSansSerifFont(12);

			RectangleF   rect = new RectangleF(x, y, kCornerBoxWidth, titleFont.Height);

			gfx.DrawString(title, titleFont, Brushes.Black, rect, FTStringAlign.CenterX);

			y += titleFont.Height;

			// The text must not be null. An empty string leaves only the title.
			if(text.Length > 0)
			{
				// The value gets what is left of the box below the 4 unit top margin and the
				// title.
				rect = new RectangleF(x, y, kCornerBoxWidth, kCornerBoxHeight - 4 - titleFont.Height);

				PrintUtil.DrawStringInRect(gfx, bSerif, text, rect, 38, true, false, FTStringAlign.CenterXY);
			}
		}

		/// <summary>
		/// Called to draw the boxes with bout number, part number and bout ID.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="bout"></param>
		private void DrawUpperRightBoxes(Graphics gfx, float x, float y, EliminationBout bout)
		{
			const int kCellWidth = 56;

			float      y1 = y;
			// 4 cells = bout cell + part cell + the 2-cell bout ID box.
			gfx.DrawRectangle(FTPens.FatBlackPen, x, y1, (kCellWidth*4), kBoutIDBoxHeight);

			string     strBout = "";
			string     strOutOf = "";

			if(bout != null)
			{
				// BoutIndex is zero-based. A 64 table prints "1" of 32 for its first bout.
				strBout = (bout.BoutIndex + 1).ToString();
				strOutOf = (bout.ParentTable.TableSize / 2).ToString();
			}

			DrawAofBBox(gfx, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Bout, strBout, strOutOf);
			x += kCellWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, (y+kBoutIDBoxHeight));

			string     strPart = "";
			string     strNumParts = "";

			if(bout != null)
			{
				strPart = bout.PartNum.ToString();
				// When m_round is null, the part number still prints but the part count stays
				// blank.
				if(m_round != null)
					strNumParts = bout.ParentTable.NumParts.ToString(); 
			}

			DrawAofBBox(gfx, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_PartPod, strPart, strNumParts);
			x += kCellWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, (y+kBoutIDBoxHeight));

			DrawBoutIDBox(gfx, x, y, bout);
		}

		/// <summary>
		/// Called to draw the bout ID box, with where the winner and loser go next.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="bout"></param>
		static private void DrawBoutIDBox(Graphics gfx, float x, float y, EliminationBout bout)
		{
			RectangleF rect = new RectangleF(x, y, (56*2), kBoutIDBoxHeight);

			// Vertical layout inside the 70-high box: title at +2 (14 high), QuickID at +16, first
			// next-bout line at +44, second at +56, ending at +68.
			RectangleF    titleRect = new RectangleF(rect.Left, rect.Top+2, rect.Width, 14);
			gfx.DrawString(Properties.Strings.ElimBoutScoreSheetRendererBase_BoutIDNum, FTFonts.GetSansSerifFont(12),
					Brushes.Black, titleRect, FTStringAlign.CenterX);

			if(bout != null)
			{
				titleRect.Offset(0, 14);
				titleRect.Height = 32;
				gfx.DrawString(bout.QuickID.ToString(), FTFonts.GetSansSerifFont(28, true), Brushes.Black,
						titleRect, FTStringAlign.CenterX);

				titleRect.Offset(0, 28);
				titleRect.Height = 12;
				// An even index sends the winner (and loser) to the top slot of the next bout, an
				// odd index to the bottom slot.
				bool bIsTop = ((bout.BoutIndex % 2) == 0);

				// Next-bout lines are never printed for FIE or confederation authorities.
				if (null != bout.WinnerNextBout && !bout.ParentRound.ParentEvent.Authority.IsFIEOrConfederation)
				{
                    if (null == bout.LoserNextBout)
                    {
                        // With only a winner line, shifting 6 (half a line) centres it in the 24
                        // units below the QuickID.
                        titleRect.Offset(0, 6); // want to recenter the text, since we don't need the second line
                    }

					string strWinnerTo = string.Format(Properties.Strings.ElimBoutScoreSheetRendererBase_WinnerTo, 
							bout.WinnerNextBout.QuickID, bIsTop? Properties.Strings.ElimBoutScoreSheetRendererBase_Top : 
							Properties.Strings.ElimBoutScoreSheetRendererBase_Bottom);

					gfx.DrawString(strWinnerTo, FTFonts.GetSansSerifFont(9), Brushes.Black, titleRect, FTStringAlign.CenterX);
					titleRect.Offset(0, 12);
				}

				if (null != bout.LoserNextBout && !bout.ParentRound.ParentEvent.Authority.IsFIEOrConfederation)
				{
					string strLoserTo = string.Format(Properties.Strings.ElimBoutScoreSheetRendererBase_LoserTo, 
							bout.LoserNextBout.QuickID, bIsTop? Properties.Strings.ElimBoutScoreSheetRendererBase_Top : 
							Properties.Strings.ElimBoutScoreSheetRendererBase_Bottom);

					gfx.DrawString(strLoserTo, FTFonts.GetSansSerifFont(9), Brushes.Black, titleRect, FTStringAlign.CenterX);
				}
			}
		}

		/// <summary>
		/// Called to draw the title: tournament name, event name and date
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="xMax"></param>
		/// <param name="bout"></param>
		private void DrawTitleSection(Graphics gfx, float x, float y, float xMax, EliminationBout bout, FencingEvent blankEvent)
		{
			// The title needs either a blank event, or both a round and a bout. A blank event
			// takes priority.
			if((m_round == null || bout == null) && blankEvent == null)
				return;

			FencingEvent ev = (blankEvent != null) ? blankEvent : m_round.ParentEvent;

			// Three 16-high lines at +4, +20 and +36 end at +52, inside the 70-high corner boxes.
			RectangleF rect = new RectangleF(x, y+4, xMax - x, 16);
			PrintUtil.DrawStringInRect(gfx, false, ev.ParentTournament.Name, rect, 14, true, false, FTStringAlign.CenterX);
			rect.Offset(0, 16);
			PrintUtil.DrawStringInRect(gfx, false, EventNameBuilder.Build(ev), rect, 14, false, false, FTStringAlign.CenterX);
			rect.Offset(0, 16);
			PrintUtil.DrawStringInRect(gfx, false, ev.DateAndTime.ToShortDateString(), rect, 14, false, false, FTStringAlign.CenterX);
		}

		/// <summary>
		/// Draws table header, boxes for seed, name, affil and boxes to indicate points given
		/// by both fencers.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		/// <param name="bout"></param>
		private void DrawScoreSection(Graphics gfx, float x, float y, float w, EliminationBout bout)
		{
			// The lefty swap is honoured only under FIE or confederation authorities. It swaps
			// which competitor goes in the top and bottom rows.
			bool      bLeftySwap = (bout != null && bout.LeftySwapped && bout.ParentRound.ParentEvent.Authority.IsFIEOrConfederation);

			float   startx = x;
			float   starty = y;

			// Five 30-high rows: video referee signatures, top fencer, column header, bottom
			// fencer, referee signatures.
			gfx.DrawRectangle(FTPens.FatBlackPen, x, y, w, 150);
			DrawSignatureRow(gfx, x, y, w, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_VideoReferee);
			y += 30;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x+w, y);

			string seedStr = "";
			string nameStr = "";
			string affilStr = "";

			// this gets a little complicated... but that's because we try to be somewhat pedantic about Swaps, which can only happen
			// in elim bouts (other than the L1v2 swap at the beginning of the mod ss - which not everyone does)
			if(bout != null)
			{
				if(bLeftySwap)
				{
					if(bout.Competitor2 != null)
					{
						// Seeds are printed relative to the byes, with the tie kept: seed 12 in a
						// round with 8 byes prints as 4.
						seedStr = new Seed(bout.BottomSeed.Value-bout.ParentRound.NumByes, bout.BottomSeed.Tie).ToString();
						nameStr = NameBuilder.BuildName(bout.Competitor2, false);
						if(ElimBoutPrintOptions.PrintRatings)
						{
							string   strRating = GetRatingString(bout.Competitor2);

							if(!string.IsNullOrEmpty(strRating))
								nameStr += " - "+strRating;
						}
						affilStr = GetAffiliation(bout.Competitor2);
					}
				}
				else
				{
					if(bout.Competitor1 != null)
					{
						seedStr = new Seed(bout.TopSeed.Value-bout.ParentRound.NumByes, bout.TopSeed.Tie).ToString();
						nameStr = NameBuilder.BuildName(bout.Competitor1, false);
						if(ElimBoutPrintOptions.PrintRatings)
						{
							string   strRating = GetRatingString(bout.Competitor1);

							if(!string.IsNullOrEmpty(strRating))
								nameStr += " - "+strRating;
						}
						affilStr = GetAffiliation(bout.Competitor1);
					}
				}
			}
			// the top fencer's row
			DrawFencerRow(gfx, x, y, seedStr, nameStr, affilStr, false);

			y += 30;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x+w, y);
			// The header row sits between the two fencers. Its empty affiliation means none is
			// drawn.
			DrawFencerRow(gfx, x, y, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Seed, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Name,
					"", true);

			y += 30;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x+w, y);
			seedStr = "";
			nameStr = "";
			affilStr = "";

			if(bout != null)
			{
				if(bLeftySwap)
				{
					if(bout.Competitor1 != null)
					{
						seedStr = new Seed(bout.TopSeed.Value-bout.ParentRound.NumByes, bout.TopSeed.Tie).ToString();
						nameStr = NameBuilder.BuildName(bout.Competitor1, false);
						if(ElimBoutPrintOptions.PrintRatings)
						{
							string   strRating = GetRatingString(bout.Competitor1);

							if(!string.IsNullOrEmpty(strRating))
								nameStr += " - "+strRating;
						}
						affilStr = GetAffiliation(bout.Competitor1);
					}
				}
				else
				{
					if(bout.Competitor2 != null)
					{
						seedStr = new Seed(bout.BottomSeed.Value-bout.ParentRound.NumByes, bout.BottomSeed.Tie).ToString();
						nameStr = NameBuilder.BuildName(bout.Competitor2, false);
						if(ElimBoutPrintOptions.PrintRatings)
						{
							string   strRating = GetRatingString(bout.Competitor2);

							if(!string.IsNullOrEmpty(strRating))
								nameStr += " - "+strRating;
						}
						affilStr = GetAffiliation(bout.Competitor2);
					}
				}
			}
			// the bottom fencer's row
			DrawFencerRow(gfx, x, y, seedStr, nameStr, affilStr, false);
			y += 30;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x+w, y);

			DrawSignatureRow(gfx, x, y, w, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Referee);

			// The seed and name column dividers span only the three fencer/header rows (3*30 =
			// 90), not the signature rows.
			x = startx + kSeedColWidth;
			y = starty + 30;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, y+30f*3);
			x += kNameColWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, y+30f*3);

			// rest
			DrawScoreGrid(gfx, x+1, y);
		}

		/// <summary>
		/// Called to draw a fencer row, with the seed on the left and the name beside it.
		/// Right-aligns the affiliation at the top of the name box.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="seed"></param>
		/// <param name="name"></param>
		/// <param name="affil"></param>
		/// <param name="bHeader"></param>
		static private void DrawFencerRow(Graphics gfx, float x, float y, string seed, string name, string affil, bool bHeader)
		{
			// Empty cells are skipped. The affiliation is drawn only when there is a name.
			if(seed.Length > 0)
			{
				RectangleF numRect = new RectangleF(x, y, kSeedColWidth, 30);
				PrintUtil.DrawStringInRect(gfx, false, seed, numRect, 14, false, false, FTStringAlign.CenterXY);
			}

			x += kSeedColWidth;

			if(name.Length > 0)
			{
				RectangleF nameRect = new RectangleF(x, y, kNameColWidth, 30);
				// Names sit at the bottom of the row so the affiliation fits across the top right.
				PrintUtil.DrawStringInRect(gfx, false, name, nameRect, 14, !bHeader, false, bHeader ? FTStringAlign.CenterY : FTStringAlign.Bottom);

				if(affil.Length > 0)
				{
					RectangleF      affilRect = new RectangleF(x, y+2, kNameColWidth-2, 12);
					gfx.DrawString(affil, FTFonts.GetSansSerifFont(10), Brushes.Black, affilRect, FTStringAlign.Right);
				}
			}
		}

		/// <summary>
		/// Called to draw a row with a signature box, a box for warning cards, a box for
		/// replays and a titled box for a referee.
		/// </summary>
		/// <param name="gfx"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		static private void DrawSignatureRow(Graphics gfx, float x, float y, float w, string refBoxTitle)
		{
			// the signature box
			DrawBoxTitle(gfx, x, y, kSignatureWidth, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Signature);
			x += kSignatureWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, y+30f);

			// the warnings box
			DrawBoxTitle(gfx, x, y, kWarningWidth, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Cards);
			// Starting 8 down keeps the card labels below the box title. The height of 22 runs to
			// the 30 row bottom.
			RectangleF warnRect = new RectangleF(x, y+8, kWarningWidth, 22);
			gfx.DrawString("Y      R      G3R      "+Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Black, FTFonts.GetSansSerifFont(14),
					Brushes.Black, warnRect, FTStringAlign.CenterXY);
			x += kWarningWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, y+30f);

			// the replay section
			DrawBoxTitle(gfx, x, y, kReplayWidth, Properties.Strings.TraditionalElimBoutScoreSheetRenderer_Replays);
			RectangleF replayRect = new RectangleF(x, y+8, kReplayWidth, 22);
			gfx.DrawString("1      2", FTFonts.GetSansSerifFont(14), 
					Brushes.Black, replayRect, FTStringAlign.CenterXY);
			x += kReplayWidth;
			gfx.DrawLine(FTPens.ThinBlackPen, x, y, x, y+30f);

			DrawBoxTitle(gfx, x, y, w-x, refBoxTitle);
		}

	}
}
