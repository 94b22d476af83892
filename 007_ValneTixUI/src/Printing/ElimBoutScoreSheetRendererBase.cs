using System.Collections.Generic;
using System.Drawing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Base of the renderers that draw one elimination bout score sheet; holds the round and the
    /// pieces every sheet style shares: titled boxes, the score grid and the assistants line.
    /// </summary>
    internal abstract class ElimBoutScoreSheetRendererBase
    {
        protected const float kScoreCellWidth = 48f;
        protected const float kRowHeight = 30f;

        protected EliminationRound m_round;
        protected ScoreSheetType m_ssType;
        protected ScoreSheetScoreBoxType m_boxType;

        protected ElimBoutScoreSheetRendererBase(EliminationRound er, ScoreSheetType ssType, ScoreSheetScoreBoxType boxType)
        {
            m_round = er;
            m_ssType = ssType;
            m_boxType = boxType;
        }

        /// <summary>
        /// Draws the sheet of one bout (or a blank sheet for blankEvent when bout is null) in formRect.
        /// </summary>
        public abstract void DrawBout(Graphics gfx, EliminationBout bout, FencingEvent blankEvent, RectangleF formRect);

        /// <summary>
        /// Small title in the top-left corner of a box of the given width.
        /// </summary>
        protected static void DrawBoxTitle(Graphics gfx, float x, float y, float w, string title)
        {
            RectangleF rect = new RectangleF(x + 2, y + 1, w - 4, 10);
            gfx.DrawString(title, FTFonts.GetSansSerifFont(7), Brushes.Black, rect);
        }

        /// <summary>
        /// A 56-wide cell with a title and "a of b" below it.
        /// </summary>
        protected static void DrawAofBBox(Graphics gfx, float x, float y, string title, string a, string b)
        {
            RectangleF rect = new RectangleF(x, y + 2, 56, 14);
            gfx.DrawString(title, FTFonts.GetSansSerifFont(10), Brushes.Black, rect, FTStringAlign.CenterX);

            rect = new RectangleF(x, y + 16, 56, 30);
            gfx.DrawString(a, FTFonts.GetSansSerifFont(20, true), Brushes.Black, rect, FTStringAlign.CenterXY);

            rect = new RectangleF(x, y + 46, 56, 22);
            string ofB = b.Length > 0 ? Strings.ElimBoutScoreSheetRendererBase_of + " " + b : Strings.ElimBoutScoreSheetRendererBase_of;
            gfx.DrawString(ofB, FTFonts.GetSansSerifFont(10), Brushes.Black, rect, FTStringAlign.CenterXY);
        }

        /// <summary>
        /// The score columns to the right of the names: one box per period (or bout of the match)
        /// and the final score, three rows high (top fencer, titles, bottom fencer). Collapsed
        /// sheets only get the final score.
        /// </summary>
        protected void DrawScoreGrid(Graphics gfx, float x, float y)
        {
            List<string> titles = new List<string>();
            if (m_boxType == ScoreSheetScoreBoxType.Expanded)
            {
                int numPeriods = GetNumScoreBoxes();
                for (int i = 1; i <= numPeriods; i++)
                    titles.Add(i.ToString());
            }
            titles.Add(m_ssType == ScoreSheetType.Best2Of3 || m_ssType == ScoreSheetType.Best5of9Team || m_ssType == ScoreSheetType.TeamRelay
                ? Strings.ElimBoutScoreSheetRendererBase_MatchScores : Strings.ElimBoutScoreSheetRendererBase_Score);

            Font font = FTFonts.GetSansSerifFont(9);
            for (int i = 0; i < titles.Count; i++)
            {
                float cx = x + i * kScoreCellWidth;
                bool bLast = i == titles.Count - 1;
                float cw = bLast ? kScoreCellWidth * 2 : kScoreCellWidth;
                gfx.DrawRectangle(bLast ? FTPens.FatBlackPen : FTPens.ThinBlackPen, cx + 2, y + 2, cw - 4, kRowHeight - 4);
                gfx.DrawRectangle(bLast ? FTPens.FatBlackPen : FTPens.ThinBlackPen, cx + 2, y + 2 * kRowHeight + 2, cw - 4, kRowHeight - 4);
                gfx.DrawString(titles[i], font, Brushes.Black, new RectangleF(cx, y + kRowHeight, cw, kRowHeight), FTStringAlign.CenterXY);
            }
        }

        /// <summary>
        /// Right-aligned line under the sheet naming the assistant referees of the bout.
        /// </summary>
        protected void DrawAssesseurs(Graphics gfx, float xRight, float y, EliminationBout bout)
        {
            List<string> names = new List<string>();
            if (bout != null)
            {
                foreach (Referee r in new[] { bout.Referee2, bout.Referee3, bout.Referee4 })
                {
                    if (r != null)
                        names.Add(NameBuilder.BuildName(r, false));
                }
            }

            string text = Strings.ElimBoutScoreSheetRendererBase_Assist + ": ";
            if (names.Count > 0)
                text += string.Join(", ", names.GetRange(0, names.Count - 1)) + (names.Count > 1 ? " " + Strings.ElimBoutScoreSheetRendererBase_and + " " : "") + names[names.Count - 1];

            RectangleF rect = new RectangleF(xRight - 500, y + 4, 500, 16);
            gfx.DrawString(text, FTFonts.GetSansSerifFont(10), Brushes.Black, rect, FTStringAlign.Right);
        }

        protected static string GetAffiliation(Competitor c)
        {
            return AffiliationBuilder.Build(c, false, ElimBoutPrintOptions.PrintClubs, ElimBoutPrintOptions.PrintDivisions, ElimBoutPrintOptions.PrintCountries);
        }

        protected static string GetRatingString(Competitor c)
        {
            Individual ind = c as Individual;
            if (ind == null || ind.RatingInEvent == null)
                return "";
            return ind.RatingInEvent.ToString();
        }

        private int GetNumScoreBoxes()
        {
            switch (m_ssType)
            {
                case ScoreSheetType.FifteenTouch: return 3;
                case ScoreSheetType.TenTouch: return 2;
                case ScoreSheetType.TwelveTouch: return 2;
                case ScoreSheetType.Best2Of3: return 3;
                case ScoreSheetType.Best5of9Team: return 9;
                case ScoreSheetType.TeamRelay: return 9;
                default: return 1;
            }
        }
    }
}
