/*
 * Paints a single-elimination bracket onto a GDI+ Graphics surface for a window of bouts, one
 * column per table. Render records whether a blank sheet is being drawn and hands off to
 * RenderTree. RenderTree shrinks the bout window for the rightmost column, then walks leftward,
 * doubling the window at each column. The leftmost column lists both entrants of each opening bout
 * through DrawFirstTable, or shows winners with affiliations through DrawTable. Every other column
 * shows winners, scores, referees and bout labels through DrawBout, or only referee assignments
 * when built as a referee tableau. Fonts, brushes and display toggles come from the
 * ITreeRenderTarget passed to the constructor, and sizes from the IElimTreeRenderParams set
 * through ViewParams, which must be assigned before Render because every drawing path reads it.
 */
using System;
using System.Linq;
using System.Text;

using System.Drawing;

using ValneTix.Presenters;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// One renderer is built per surface and kind of tableau, and Render is its only public drawing
    /// call. Per-call state (the left edge and the blank-sheet flag) is overwritten at the start of
    /// each Render or RenderTree call, so calls on one instance must not overlap.
    /// </summary>
    class EliminationTreeRenderer
    {
        /// <summary>
        /// Supplies fonts, brushes, display toggles and per-competitor or per-bout background
        /// brushes; it is dereferenced throughout, so it must not be null when drawing.
        /// </summary>
        private ITreeRenderTarget m_renderTarget = null;

        /// <summary>
        /// Set to startX by RenderTree; bout hooks and bout labels are suppressed for any column
        /// whose x equals it, and the separator lines start at it.
        /// </summary>
        private int m_leftEdge      = 0;

        /// <summary>
        /// Line height, table width, title height, text drops and fonts used for every position
        /// computed here; it is null until ViewParams is set.
        /// </summary>
        private IElimTreeRenderParams m_renderParams = null;

        /// <summary>
        /// Copied from Render's bDrawingBlankTable argument and read only when building the
        /// opening-bout names in DrawFirstTableBout.
        /// </summary>
        private bool m_bDrawingBlank = false;
        /// <summary>
        /// When true, DrawBout draws referee assignments instead of winners and scores, and appends
        /// strip and time text to the bout label.
        /// </summary>
        private bool m_bRefTableau = false;

        /// <summary>
        /// Only stores the target and the tableau kind; the render parameters are supplied
        /// separately through ViewParams.
        /// </summary>
        public EliminationTreeRenderer(ITreeRenderTarget target, bool bRefTableau)
        {
            m_renderTarget = target;
            m_bRefTableau = bRefTableau; 
        }

        public IElimTreeRenderParams ViewParams
        {
            get { return m_renderParams; }
            set { m_renderParams = value; }
        }

        private void DrawSeparatorLine(Graphics gfx, int y, int w, ElimTreeViewModel treeData, int startTable, int startBout, int numBouts)
        {
            // don't draw if the tableau is too small
            if (treeData.GetTableSize(startTable) < 32)
                return;

            // draw a separator above every eighth bout
            int lastBout = startBout + numBouts;
            // The first bout of the window never gets a line, even when its index is a multiple of
            // eight, so no guide is drawn flush against the title.
            for (int bn = startBout; bn < lastBout; bn++)
            {
                if (bn != startBout && bn % 8 == 0)
                {
                    gfx.DrawLine(FTPens.ThinGrayDashedPen, m_leftEdge, y, m_leftEdge + w, y);
                }
                y += 4 * m_renderParams.LineHeight;
            }
        }

        /// <summary>
        /// Entry point. It stores the blank-sheet flag before drawing because DrawFirstTableBout
        /// reads it from the field rather than from a parameter.
        /// </summary>
        public Size Render(Graphics gfx, ElimTreeViewModel treeData, int startX, int startY, int startTable, int startBout, int numTables, int numBouts, bool bDrawHeader, bool bDrawingBlankTable, bool bDrawSep)
        {
            m_bDrawingBlank = bDrawingBlankTable;
            return RenderTree(gfx, treeData, startX, startY, startTable, startBout, numTables, numBouts, bDrawHeader, bDrawSep);
        }

        /// <summary>
        /// Draws numTables + 1 columns from right to left. Column i is table i, and the extra
        /// leftmost column is table startTable - 1, which is the opening listing when that index is
        /// -1. The bout window is given in the units of the leftmost requested table and is
        /// rescaled for each column so that every column covers the same vertical span. Returns the
        /// total width and the tallest column height.
        /// </summary>
        private Size RenderTree(Graphics gfx, ElimTreeViewModel treeData, int startX, int startY, int startTable, int startBout, int numTables, int numBouts, bool bDrawHeader, bool bDrawSep)
        {
            // No tableau can be drawn if we are given no data
            if (treeData.EntirelyByes)
            {
                // A tree made entirely of byes draws nothing and reports a zero size, so callers
                // must handle an empty result.
                return new Size(0, 0);
            }
            // We start at the table before startTable, since we need to get our
            // starting bouts from this table.  Start frm here though to make sure
            // we reach startTable
            int finalTable = startTable + numTables;

            // Start drawing the tree
            m_leftEdge = startX;

            // set up some useful drawing locations
            int curX = startX + (numTables * m_renderParams.TableWidth);
            // curX starts at the rightmost column; the loop moves it left by one TableWidth per
            // column.
            int curY = startY;
            // Width includes the extra column for table startTable - 1, hence numTables + 1.
            int w = (numTables + 1) * m_renderParams.TableWidth;

            // before drawing the tables, draw a gray separator line if necessary
            if (bDrawSep)
            {
                // The separator is laid out from the caller's original startBout and numBouts,
                // before they are rescaled below.
                DrawSeparatorLine(gfx, startY + m_renderParams.TableTitleHeight, w, treeData, startTable, startBout, numBouts);
            }

            // To make the computation more intuitive, we swap the sense of startBout
            // and startTable.  Instead of starting at the bottom of our bout window
            // and working our way down by a factor of 2, we start at the TOP of the
            // window and work our way down by a factor of two, just like we would
            // start at the table if we were starting with the final.  We keep startBout
            // so we know where to stop working down in each column, but we base our
            // movement off of table
            for (int i = startTable; i < finalTable - 1; i++)
            {
                // Example: startTable 2, numTables 3, startBout 8, numBouts 16. The loop runs
                // twice, leaving startBout 2 and numBouts 4 for the rightmost column (table 4).
                // Integer division truncates, so a window that is not a multiple of the right
                // power of two loses bouts at its edges.
                startBout /= 2;
                numBouts /= 2;
            }

            // Draw the tables
            int maxTableHeight = 0;


            // Runs from the rightmost table down to startTable - 1, doubling the window after each
            // column. In the example above, tables 4, 3 and 2 get 4, 8 and 16 bouts, and table 1
            // gets 32.
            for (int i = finalTable - 1; i >= startTable - 1; i--)
            {
                // Draw the first table
                if (i < 0)
                {
                    // Make sure we start drawing from same bout, regardless
                    // of table; our iteration makes sure we move to the next
                    // bout vertically
                    int yHeight = DrawFirstTable(gfx, treeData, 0, curX, curY, startBout, numBouts, bDrawHeader);

                    if (yHeight > maxTableHeight)
                        maxTableHeight = yHeight;
                }
                else
                {
                    // Only the leftmost column shows affiliations
                    bool bDrawAffils = (i == startTable - 1);

                    // tablePos is -1 for the leftmost column and grows by one per column to the
                    // right; DrawTable derives its vertical spacing from it.
                    int yHeight = DrawTable(gfx, treeData, i, (i - startTable), curX, curY, startBout, numBouts, bDrawHeader, bDrawAffils);
                    if (yHeight > maxTableHeight)
                        maxTableHeight = yHeight;
                }

                // The doubling must follow the draw, because each column to the left holds twice
                // as many bouts as the one just drawn.
                curX -= m_renderParams.TableWidth;
                startBout *= 2;
                numBouts *= 2;
            }


            // Height is the tallest column, which includes the title height whether or not a
            // header was drawn.
            return new Size(w, maxTableHeight);
        }

        /// <summary>
        /// Draws the opening listing, where each bout shows both competitors. On entry the window
        /// counts competitor slots, which is twice the number of bouts, so it is halved to get
        /// table-0 bout indices. Each bout fills four line heights. Returns the title height plus
        /// two line heights per slot; for example 16 slots give 8 bouts and 32 line heights.
        /// </summary>
        private int DrawFirstTable(Graphics gfx,
                                    ElimTreeViewModel treeData,
                                    int tn,
                                    int x, int y,
                                    int startBout, int numBouts, bool bDrawHeader)
        {
            if (bDrawHeader)
            {
                DrawTableHeader(gfx, treeData, tn, x, y);
            }
            y += m_renderParams.TableTitleHeight;

            // dy is the height of one competitor slot: a name line plus an affiliation line.
            int dy = 2 * m_renderParams.LineHeight;

            // divide by 2 to make sure we start and end on a pair of bouts
            for (int bn = startBout / 2; bn < (startBout + numBouts) / 2; bn++)
            {
                // Always reads table 0, whatever tn was passed.
                ElimBoutViewModel bout = treeData.GetTableBout(tn, bn);
                DrawFirstTableBout(gfx, bout, x, y);
                // Move down 2 dys (Ymax of 2*64 bout table)
                y += 2 * dy;
            }

            // The height is computed from the slot count and not from the bouts actually drawn.
            return m_renderParams.TableTitleHeight + (dy * numBouts);
        }

        /// <summary>
        /// Draws one opening bout as two competitor entries, top and bottom. Each entry has a name
        /// line followed by an affiliation line, and a black rule is drawn under each name. y
        /// advances by exactly four line heights overall.
        /// </summary>
        private void DrawFirstTableBout(Graphics gfx, ElimBoutViewModel bout, int x, int y)
        {
            string name;

            String affils;

            // Draw top bout
            if (bout.TopBye)
            {
                // A bye slot shows only the seed in the localized bye format, and the target gets
                // no background callback for it.
                name = string.Format(Properties.Strings.Tableau_SeedBye, bout.TopSeed);
            }
            else
            {
                // In blank-sheet mode a slot with no competitor still gets its seed prefix; see
                // BuildNameString.
                name = BuildNameString(bout.TopCompetitor, bout.TopSeed, m_bDrawingBlank);

                // The target may return a brush to highlight this competitor; null means no
                // background is painted behind the name line.
                Brush bgBrush = m_renderTarget.PreDrawCompetitor(bout.TopCompetitor);
                if (bgBrush != null)
                {
                    gfx.FillRectangle(bgBrush, x, y + m_renderParams.NameDrop, m_renderParams.TableWidth, m_renderParams.LineHeight - m_renderParams.NameDrop);
                }
            }
            DrawNameScaled(gfx, name, x, y + m_renderParams.NameDrop, m_renderParams.TableWidth);

            affils = "";
            if (bout.TopCompetitor != null)
            {
                // With a known competitor, the line below the name carries its affiliations,
                // prefixed by the initial seed when that is enabled, with an optional flag after
                // the text.
                y += m_renderParams.LineHeight;
                affils = BuildAffilLine(bout.TopCompetitor, true);
                if (affils.Length > 0)
                {
                    gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x, y + m_renderParams.AffilNameDrop);
                    if (m_renderTarget.DrawCountries &&
                        (bout.TopCompetitor.Country != null) &&
                        (bout.TopCompetitor.Country.Abbreviation.Length > 0))
                    {
                        DrawFlag(gfx, bout.TopCompetitor.Country.Abbreviation, affils, x, y + m_renderParams.AffilNameDrop);
                    }
                }
            }
            else
            {
                // No TopCompetitor to grab affils from.  Use last bout's
                // top and bottom competitors
                if ((m_renderTarget.DrawIncompleteBoutAffils) &&
                    (bout.PrevBoutTop != null) &&
                    (bout.PrevBoutTop.TopCompetitor != null) &&
                    (bout.PrevBoutTop.BottomCompetitor != null) &&
                    (!bout.TopBye))
                {
                    // The top slot is still open, so the affiliations of both entrants of the
                    // feeding bout are shown as "A or B". An empty affiliation is replaced with
                    // the localized unaffiliated text so that neither side is blank.
                    string s1 = BuildAffilLine(bout.PrevBoutTop.TopCompetitor, false);
                    string s2 = BuildAffilLine(bout.PrevBoutTop.BottomCompetitor, false);
                    if (String.IsNullOrEmpty(s1))
                    {
                        s1 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                    }
                    if (String.IsNullOrEmpty(s2))
                    {
                        s2 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                    }
                    affils = s1 + " " + Properties.Strings.General_Or + " " + s2;
                }

                if (affils.Length > 0)
                {
                    gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x, y + m_renderParams.AffilNameDrop);
                }
                
                // Both branches leave y one line lower, so the rule below is always drawn at the
                // same place.
                y += m_renderParams.LineHeight;
            }

            // Draw the line between the two
            gfx.DrawLine(Pens.Black, x, y, x + m_renderParams.TableWidth, y);

            // The bottom entry starts two line heights below the top entry's name line.
            y += m_renderParams.LineHeight;

            // Draw the bottom bout
            if (bout.BottomBye)
            {
                name = string.Format(Properties.Strings.Tableau_SeedBye, bout.BottomSeed);
            }
            else
            {
                // The bottom entry repeats the top entry's steps, using BottomSeed,
                // BottomCompetitor and PrevBoutBottom.
                name = BuildNameString(bout.BottomCompetitor, bout.BottomSeed, m_bDrawingBlank);

                Brush bgBrush = m_renderTarget.PreDrawCompetitor(bout.BottomCompetitor);
                if (bgBrush != null)
                {
                    gfx.FillRectangle(bgBrush, x, y + m_renderParams.NameDrop, m_renderParams.TableWidth, m_renderParams.LineHeight - m_renderParams.NameDrop);
                }
            }
            DrawNameScaled(gfx, name, x, y + m_renderParams.NameDrop, m_renderParams.TableWidth);

            affils = "";
            if (bout.BottomCompetitor != null)
            {
                y += m_renderParams.LineHeight;
                affils = BuildAffilLine(bout.BottomCompetitor, true);
                if (affils.Length > 0)
                {
                    gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x, y + m_renderParams.AffilNameDrop);
                    if (m_renderTarget.DrawCountries &&
                        (bout.BottomCompetitor.Country != null) &&
                        (bout.BottomCompetitor.Country.Abbreviation.Length > 0))
                    {
                        DrawFlag(gfx, bout.BottomCompetitor.Country.Abbreviation, affils, x, y + m_renderParams.AffilNameDrop);
                    }
                }
            }
            else
            {
                // No BottomCompetitor to grab affils from.  Use last bout's
                // top and bottom competitors
                if ((m_renderTarget.DrawIncompleteBoutAffils) &&
                    (bout.PrevBoutBottom != null) &&
                    (bout.PrevBoutBottom.TopCompetitor != null) &&
                    (bout.PrevBoutBottom.BottomCompetitor != null) &&
                    (!bout.BottomBye))
                {
                    string s1 = BuildAffilLine(bout.PrevBoutBottom.TopCompetitor, false);
                    string s2 = BuildAffilLine(bout.PrevBoutBottom.BottomCompetitor, false);
                    if (String.IsNullOrEmpty(s1))
                    {
                        s1 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                    }
                    if (String.IsNullOrEmpty(s2))
                    {
                        s2 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                    }
                    affils = s1 + " " + Properties.Strings.General_Or + " " + s2;
                }

                if (affils.Length > 0)
                {
                    gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x, y + m_renderParams.AffilNameDrop);
                }

                y += m_renderParams.LineHeight;
            }

            // Draw the line below the bottom bout
            gfx.DrawLine(Pens.Black, x, y, x + m_renderParams.TableWidth, y);
        }

        /// <summary>
        /// Draws one column of winner slots for table tn. tablePos sets the vertical spacing, so
        /// bouts line up with their feeders in the column to the left. A null treeData draws empty
        /// slots. Returns the title height plus dy for each requested bout.
        /// </summary>
        private int DrawTable(Graphics gfx,
                                ElimTreeViewModel treeData,
                                int tn, int tablePos,
                                int x, int y,
                                int startBout, int numBouts, bool bDrawHeader, bool bDrawAffils)
        {
            if (bDrawHeader)
            {
                // All tables after the first need to have 1 added, since we're
                // looking ahead one table (first table is drawn differently) and
                // the numbering in the database starts with the first regular
                // table as #1
                DrawTableHeader(gfx, treeData, tn + 1, x, y);
            }
            y += m_renderParams.TableTitleHeight;

            // Example: tablePos -1 gives 1, so dy is 2 line heights; tablePos 0 gives 2, so dy is
            // 4; tablePos 1 gives 4, so dy is 8. The spacing doubles as the bout count per column
            // halves.
            int num_bouts = (int)Math.Pow(2, (double)(tablePos + 1));
            int dy = 2 * num_bouts * m_renderParams.LineHeight;
            // Moves the first winner line down by num_bouts - 1 line heights: no offset at
            // tablePos -1, one line at tablePos 0, three at tablePos 1.
            y += m_renderParams.LineHeight * (num_bouts - 1);

            // don't go past the end of the table
            int lastBout = startBout + numBouts;
            if (treeData != null)
            {
                // A table of size N holds N / 2 bouts. Example: size 16 with a window 0..16 stops
                // after bout index 7.
                lastBout = Math.Min(lastBout, treeData.GetTableSize(tn) / 2);
            }

            for (int bn = startBout; bn < lastBout; bn++)
            {
                ElimBoutViewModel bout = null;
                if (treeData != null)
                {
                    bout = treeData.GetTableBout(tn, bn);
                }
                

                // The bout label uses a 1-based number. bFirstCol is true only for the leftmost
                // column of a window that does not start with the opening listing.
                DrawBout(gfx, bn + 1, bout, x, y, dy, bDrawAffils, tablePos < 0);
                // Move down 1 dy
                y += dy;
            }

            // Reports the full requested window even if lastBout was capped, so a short table
            // still reserves its space.
            return (m_renderParams.TableTitleHeight + (dy * numBouts));
        }

        /// <summary>
        /// Draws one winner slot with its content, its connector hook and its label. The label is
        /// built from the bout number, the quick ID for non-bye bouts, and strip and time text in
        /// the referee tableau, joined by " - ". It is right-aligned 4 pixels left of the column
        /// and centred on the winner line.
        /// </summary>
        private void DrawBout(Graphics gfx, int bn, ElimBoutViewModel bout, int x, int y, int dy, bool bDrawAffils, bool bFirstCol)
        {
            if (m_bRefTableau)
                DrawRefTableauRefs(gfx, bout, x, y);
            else
                DrawWinnerName(gfx, bout, x, y, bDrawAffils, bFirstCol);

            // Draw the little hook for the bout, and don't bother for tree 1 (big tree)
            // We only draw the hook on the left for now
            if (x > m_leftEdge)
            {
                // The hook is a vertical stroke at the column's left edge covering dy/4 above and
                // below the winner line. Example: dy of 4 line heights spans from y to y + 2 line
                // heights.
                gfx.DrawLine(Pens.Black, x, (y + m_renderParams.LineHeight - dy/4), x, (y + m_renderParams.LineHeight + dy/4));
            }

            // draw the bout number and notes
            StringBuilder boutNumText = new StringBuilder();
            
            if (m_renderTarget.DrawBoutNums)
            {
                boutNumText.Append(bn);
            }

            // ID numbers are left out when either side is a bye.
            if (m_renderTarget.DrawBoutIDs && !bout.TopBye && !bout.BottomBye)
            {
                if (boutNumText.Length > 0)
                {
                    boutNumText.Append(" - ");
                }

                boutNumText.AppendFormat("ID#{0}", bout.QuickID);
            }

            // In the referee tableau the strip and time are added to the label because the slot
            // itself shows referees.
            if (m_bRefTableau)
            {
                string timeStr = BuildStripTimeString(bout);
                if (!String.IsNullOrWhiteSpace(timeStr))
                {
                    if (boutNumText.Length > 0)
                    {
                        boutNumText.Append(" - ");
                    }
                    boutNumText.Append(timeStr);
                }
            }

            // With nothing to show, the label is not measured or drawn.
            if (boutNumText.Length == 0)
            {
                return;
            }

            string boutStr      = boutNumText.ToString();
            SizeF boutNumMetric = gfx.MeasureString(boutStr, m_renderParams.BoutNumFont);

            // Don't draw bout numbers for the leftmost column
            if (x > m_leftEdge)
            {
                // The label is placed left of x so that it sits in the previous column's space
                // beside the hook.
                gfx.DrawString(
                    boutStr,
                    m_renderParams.BoutNumFont,
                    Brushes.Black, 
                    (float)(x - 4 - boutNumMetric.Width),
                    (float)(y + m_renderParams.LineHeight - (boutNumMetric.Height / 2)));
            }
        }

        /// <summary>
        /// Fills a winner slot according to the bout's state. A decided bout shows the winner's
        /// name, then either affiliations in the leftmost column or the score and referees
        /// elsewhere. A double bye or double withdrawal shows the bye text. A pending bout shows an
        /// editable background plus strip and time, or "A or B" affiliations in the leftmost
        /// column. A null bout gets only the rule under the slot.
        /// </summary>
        private void DrawWinnerName(Graphics gfx, ElimBoutViewModel bout, int x, int y, bool bDrawAffils, bool bFirstCol)
        {
            if (bout != null)
            {
                Font nameFont = m_renderTarget.NameFont;

                // Don't offset in col 1
                int xOffset = bFirstCol ? 0 : m_renderTarget.NameOffsetX;

                // Editability is worked out before PreDrawBout because the target receives it. The
                // brush returned is used only later, for a pending editable bout.
                bool editable = IsBoutEditable(bout);

                // This might change the font being used
                Brush bgBoutBrush = m_renderTarget.PreDrawBout(bout, x, y, editable, bFirstCol);

                // The name line is offset by NameOffsetX except in the leftmost column, but the
                // highlight rectangle always starts at x.
                if (bout.Winner != null)
                {
                    // Draw the actual name
                    string name = BuildNameString(bout.Winner, bout.WinnerSeed, false);
                    // NameFonts have 10-20% extra space above their markings, so don't draw
                    // them at the edge of the tableau

                    Brush bgBrush = m_renderTarget.PreDrawCompetitor(bout.Winner);
                    if (bgBrush != null)
                    {
                        gfx.FillRectangle(bgBrush, x, y + m_renderParams.NameDrop, m_renderParams.TableWidth, m_renderParams.LineHeight - m_renderParams.NameDrop);
                    }

                    DrawNameScaled(gfx, name, x + xOffset, y + m_renderParams.NameDrop, m_renderParams.TableWidth);

                    // Draw the affiliation
                    if (bDrawAffils)
                    {
                        string affils = BuildAffilLine(bout.Winner, false);
                        if (affils.Length > 0)
                        {
                            gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x, y + m_renderParams.LineHeight + m_renderParams.AffilNameDrop);
                            if (m_renderTarget.DrawCountries &&
                                (bout.Winner.Country != null) &&
                                (bout.Winner.Country.Abbreviation.Length > 0))
                            {
                                DrawFlag(gfx, bout.Winner.Country.Abbreviation, affils, x, y + m_renderParams.LineHeight + m_renderParams.AffilNameDrop);
                            }
                        }
                    }
                    // Draw the score
                    else
                    {
                        // Bye wins have no score line. The loser's status takes precedence over
                        // the score in the order excluded, withdrew, no-show.
                        if ((!bout.TopBye) && (!bout.BottomBye))
                        {
                            StringBuilder scoreStringBuilder = new StringBuilder();

                            if (bout.LoserExcluded)
                            {
                                scoreStringBuilder.Append(Properties.Strings.Tableau_Excluded);
                            }
                            else if (bout.LoserWithdrawn)
                            {
                                scoreStringBuilder.Append(Properties.Strings.Tableau_Withdrew);
                            }
                            else if (bout.LoserNoShow)
                            {
                                scoreStringBuilder.Append(Properties.Strings.Tableau_NoShow);
                            }
                            else
                            {
                                scoreStringBuilder.Append(bout.Score);
                            }

                            gfx.DrawString(scoreStringBuilder.ToString(), nameFont, Brushes.Black, x + xOffset, y + m_renderParams.LineHeight);

                            // Referees start one name-font height below the score line.
                            DrawReferees(gfx, x + xOffset, y + m_renderParams.LineHeight + nameFont.Height, bout, bFirstCol);
                        }
                    }
                }
                else if ( (bout.TopBye && bout.BottomBye) || (bout.DoubleWDX) )
                {
                    // Draw DX's in the winner slot for byes
                    string text = string.Format(Properties.Strings.Tableau_SeedBye, bout.WinnerSeed);
                    // For a double bye the bye text uses WinnerSeed. A double withdrawal also
                    // shows the localized "both" text and its referees on the second line.
                    gfx.DrawString(text, nameFont, Brushes.Black, x + xOffset, y + m_renderParams.NameDrop);
                    if (bout.DoubleWDX)
                    {
                        gfx.DrawString(Properties.Strings.Tableau_Both, nameFont, Brushes.Black, x + xOffset, y + m_renderParams.LineHeight);

                        DrawReferees(gfx, x + xOffset, y + m_renderParams.LineHeight + nameFont.Height, bout, bFirstCol);
                    }
                }
                else
                {
                    // Only pending bouts get a fill, and a white fill is used when the target
                    // supplied no brush, so the slot looks editable.
                    if (editable)
                    {
                        // Keep a background brush that was already supplied
                        if (bgBoutBrush == null)
                        {
                            bgBoutBrush = Brushes.White;
                        }

                        gfx.FillRectangle(bgBoutBrush, x + xOffset, y, m_renderParams.TableWidth - xOffset, m_renderParams.LineHeight);
                    }

                    // Columns other than the first show where and when the pending bout is
                    // scheduled; the first column shows who may arrive instead.
                    if (!bFirstCol)
                    {
                        string stripTimeString = BuildStripTimeString(bout);
                        if (!String.IsNullOrEmpty(stripTimeString))
                        {
                            gfx.DrawString(stripTimeString, nameFont, Brushes.Black, x + xOffset, y + m_renderParams.LineHeight);
                        }
                    }
                    else
                    {
                        // Might only be the case for the first column...
                        // Draw the affils for this bout
                        string affils = "";
                        // Needs both entrants known. An empty affiliation becomes the unaffiliated
                        // text, giving "A or B".
                        if (m_renderTarget.DrawIncompleteBoutAffils &&
                            (bout.TopCompetitor != null) &&
                            (bout.BottomCompetitor != null))
                        {
                            string s1 = BuildAffilLine(bout.TopCompetitor, false);
                            string s2 = BuildAffilLine(bout.BottomCompetitor, false);
                            if (String.IsNullOrEmpty(s1))
                            {
                                s1 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                            }
                            if (String.IsNullOrEmpty(s2))
                            {
                                s2 = Properties.Strings.EliminationTreeRenderer__Unaffiliated_;
                            }
                            affils = s1 + " " + Properties.Strings.General_Or + " " + s2;                        
                        }

                        if (affils.Length > 0)
                        {
                            gfx.DrawString(affils, m_renderTarget.AffilFont, Brushes.Black, x + xOffset, y + m_renderParams.AffilNameDrop);
                        }
                    }
                    
                    // Pending bouts still list assigned referees; DrawReferees itself skips the
                    // first column.
                    DrawReferees(gfx, (x + xOffset), (y + m_renderParams.LineHeight + nameFont.Height), bout, bFirstCol);
                }
            }

            // The rule under the slot is drawn for every bout, including a null one, so the
            // column's lines stay complete.
            gfx.DrawLine(Pens.Black, x, (y + m_renderParams.LineHeight), x + m_renderParams.TableWidth, y + m_renderParams.LineHeight);
        }

        /// <summary>
        /// Referee-tableau slot. The main referee is on the first line and the video referee on the
        /// second, each with its affiliation text right-aligned in the slot. The name is scaled
        /// into whatever width the affiliations leave.
        /// </summary>
        private void DrawRefTableauRefs(Graphics gfx, ElimBoutViewModel bout, int x, int y)
        {
            // Affiliation space is reserved if any of the club, division or country toggles is on.
            bool drawAffils = m_renderTarget.DrawClubs | m_renderTarget.DrawDivisions | m_renderTarget.DrawCountries;

            if (bout != null)
            {
                int xOffset = m_renderTarget.NameOffsetX;

                StringBuilder scoreStringBuilder = new StringBuilder();
                string affils = "";

                if (bout.Referee1 != null)
                {
                    scoreStringBuilder.Append(Properties.Strings.Tableau_Referee);
                    scoreStringBuilder.Append(" ");
                    scoreStringBuilder.Append(bout.Referee1.Name);

                    // With no first referee, affils stays empty and the first line draws an empty
                    // name.
                    affils = BuildAffilLine(bout.Referee1);
                }

                // Figure out how wide the affil string is and allocate NameWid - affils to drawing the name string
                float affilSplitWid = 0;
                if (drawAffils)
                {
                    // The reserved width is the affiliation text plus three spaces, measured in
                    // the name font. Example: TableWidth 200 and a reserved width of 60 scale the
                    // name into 140 and place the affiliations at x + 140.
                    affilSplitWid = gfx.MeasureString(affils + "   ", m_renderTarget.NameFont).Width;
                }

                DrawNameScaled(gfx, scoreStringBuilder.ToString(), x + xOffset, y + m_renderParams.NameDrop, m_renderParams.TableWidth - affilSplitWid);
                if (drawAffils && affils.Length > 0)
                {
                    // Affiliations get exactly the reserved width, so DrawNameScaled only shrinks
                    // them if the font metrics differ.
                    DrawNameScaled(gfx, affils, x + m_renderParams.TableWidth - affilSplitWid, y + m_renderParams.NameDrop, affilSplitWid);
                }

                // The second line reuses the same builder and the same layout, dropped by one line
                // height.
                if (bout.VideoReferee != null)
                {
                    scoreStringBuilder.Clear();

                    scoreStringBuilder.Append(Properties.Strings.Tableau_Video);
                    scoreStringBuilder.Append(" ");
                    scoreStringBuilder.Append(bout.VideoReferee.Name);

                    affils = BuildAffilLine(bout.VideoReferee);

                    // Figure out how wide the affil string is and allocate NameWid - affils to drawing the name string
                    affilSplitWid = 0;
                    if (drawAffils)
                    {
                        affilSplitWid = gfx.MeasureString(affils + "   ", m_renderTarget.NameFont).Width;
                    }

                    DrawNameScaled(gfx, scoreStringBuilder.ToString(), x + xOffset, y + m_renderParams.AffilNameDrop + m_renderParams.LineHeight, m_renderParams.TableWidth - affilSplitWid);
                    if (drawAffils && affils.Length > 0)
                    {
                        DrawNameScaled(gfx, affils, x + m_renderParams.TableWidth - affilSplitWid, y + m_renderParams.AffilNameDrop + m_renderParams.LineHeight, affilSplitWid);
                    }
                }
            }

            // As in DrawWinnerName, the slot's rule is drawn even when the bout is null.
            gfx.DrawLine(Pens.Black, x, (y + m_renderParams.LineHeight), x + m_renderParams.TableWidth, y + m_renderParams.LineHeight);
        }

        /// <summary>
        /// Stacks referee lines downward from y, one referee-font height apart. It draws nothing if
        /// the target hides referees, if no first, second, third or video referee is set, or in the
        /// first column.
        /// </summary>
        private void DrawReferees(Graphics gfx, int x, int y, ElimBoutViewModel bout, bool bFirstCol)
        {
            int refHeight = m_renderParams.RefereeNameFont.Height;

            // In team bouts this flag switches the labels to weapon-specific titles for the first
            // three referees and the video title for the fourth.
            bool bIsSaber = bout.IsSixWeaponTeam;

            bool bDrawRef = false;
            if ((bout.Referee1 != null) ||
                (bout.Referee2 != null) ||
                (bout.Referee3 != null) ||
                (bout.VideoReferee != null))
            {
                bDrawRef = true;
            }

            if ( m_renderTarget.DrawReferees && bDrawRef && !bFirstCol)
            {
                if (bout.Referee1 != null)
                {
                    DrawReferee(gfx, x, y,
                                bIsSaber ? Properties.Strings.EliminationTreeRenderer_Saber_ref :
                                            Properties.Strings.Tableau_Referee,
                                bout.Referee1, bout.Ref1Conflict);
                    y += refHeight;
                }

                // Team bouts list referees one to four. Individual bouts list the first referee,
                // then the video referee, then the second and third as assistants.
                if (bout.IsTeamBout)
                {
                    if (bout.Referee2 != null)
                    {
                        DrawReferee(gfx, x, y,
                                    bIsSaber ? Properties.Strings.EliminationTreeRenderer_Foil_ref :
                                                Properties.Strings.Tableau_Referee,
                                    bout.Referee2, bout.Ref2Conflict);
                        y += refHeight;
                    }

                    if (bout.Referee3 != null)
                    {
                        DrawReferee(gfx, x, y,
                                    bIsSaber ? Properties.Strings.EliminationTreeRenderer_Epee_ref :
                                                Properties.Strings.Tableau_Assist,
                                    bout.Referee3, bout.Ref3Conflict);
                        y += refHeight;
                    }

                    if (bout.Referee4 != null)
                    {
                        DrawReferee(gfx, x, y,
                                    bIsSaber ? Properties.Strings.Tableau_Video :
                                                Properties.Strings.Tableau_Assist,
                                    bout.Referee4, bout.Ref4Conflict);
                    }
                }
                else
                {
                    if (bout.VideoReferee != null)
                    {
                        DrawReferee(gfx, x, y, Properties.Strings.Tableau_Video,
                                    bout.VideoReferee, bout.VideoRefConflict);
                        y += refHeight;
                    }

                    if (bout.Referee2 != null)
                    {
                        DrawReferee(gfx, x, y, Properties.Strings.Tableau_Assist,
                                    bout.Referee2, bout.Ref2Conflict);
                        y += refHeight;
                    }

                    if (bout.Referee3 != null)
                    {
                        DrawReferee(gfx, x, y, Properties.Strings.Tableau_Assist,
                                    bout.Referee3, bout.Ref3Conflict);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a single line made of the title, the name and, when countries are shown, the
        /// referee's countries in parentheses. A conflicting referee is drawn in the target's
        /// conflict font and brush instead of black.
        /// </summary>
        private void DrawReferee(Graphics gfx, int x, int y, string title, RefereeViewModel r, bool bConflict)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(title);
            sb.Append(" ");
            sb.Append(r.Name);

            if (m_renderTarget.DrawCountries)
            {
                string countries = AffiliationBuilder.BuildRefereeCountries(
                                        r, m_renderTarget.DrawAdditionalCountries);

                if (countries.Length > 0)
                {
                    sb.AppendFormat(" ({0})", countries);
                }
            }

            // Check to see if this ref conflicts
            if (bConflict)
            {
                // The conflict brush comes from the target as RefereeConflictColor, so the
                // highlighting is up to the target.
                gfx.DrawString(sb.ToString(),
                                m_renderTarget.RefereeConflictFont,
                                m_renderTarget.RefereeConflictColor, x, y);
            }
            else
            {
                gfx.DrawString(sb.ToString(), m_renderTarget.RefereeFont, Brushes.Black, x, y);
            }
        }

        // Draw the name, scaling the font so it fits within the space
        private void DrawNameScaled(Graphics gfx, string name, float x, float y, float w)
        {
            // Starts from the target's name font and shrinks one point at a time until the text
            // fits in w or the size reaches 6. Example: 10 points measuring 150 in a width of 120
            // tries 9, then 8, and so on.
            Font nameFont = m_renderTarget.NameFont;
            // The size is truncated to whole points before shrinking, so a 10.5 point font's first
            // replacement is 9 points.
            int curSize = (int)(nameFont.Size);
            float strWidth;
            do
            {
                strWidth = gfx.MeasureString(name, nameFont).Width;

                // Replacement fonts come from FTFonts.GetSansSerifFont, so after the first shrink
                // the family can differ from the target's name font.
                if (strWidth >= w)
                {
                    curSize--;
                    nameFont = FTFonts.GetSansSerifFont(curSize);
                }
            } while ((strWidth > w) && (curSize > 6));

            // At 6 points the text is drawn even if it is still wider than w.
            gfx.DrawString(name, nameFont, Brushes.Black, x, y);
        }

        // Build a line of descriptive text
        private string BuildAffilLine(CompetitorViewModel comp, bool bIncludeInitialSeed)
        {
            // Joins the competitor's affiliations with " / ", optionally starting with an "[init
            // N] " prefix. Example: with clubs and countries on, the result is club, " / ",
            // country. Returns an empty string when every toggle is off.
            StringBuilder sb = new StringBuilder();

            // Only the opening listing asks for the initial-seed prefix; winner slots and "or"
            // lines pass false.
            if (bIncludeInitialSeed)
            {
                if (m_renderTarget.DrawInitialSeeds)
                {
                    if (!String.IsNullOrEmpty(comp.InitialSeed))
                    {
                        sb.AppendFormat("[init {0}] ", comp.InitialSeed);
                    }
                }
            }

            // bAddSep records whether anything precedes, so a separator goes only between parts.
            // The club sets it whenever clubs are shown, even if the club text is empty.
            bool bAddSep = false;
            if (m_renderTarget.DrawClubs)
            {
                sb.Append(comp.Club);
                bAddSep = true;
            }

            // Division and country are appended as objects, so their text is whatever their
            // ToString returns; their Abbreviation only decides whether they appear.
            if (m_renderTarget.DrawDivisions && comp.Division != null && comp.Division.Abbreviation.Length > 0)
            {
                if (bAddSep)
                {
                    sb.Append(" / ");
                }
                sb.Append(comp.Division);
                bAddSep = true;
            }

            if (m_renderTarget.DrawCountries && comp.Country != null && comp.Country.Abbreviation.Length > 0)
            {
                if (bAddSep)
                {
                    sb.Append(" / ");
                }
                sb.Append(comp.Country);
            }

            return sb.ToString();
        }

        // Overload for referee strings
        private string BuildAffilLine(RefereeViewModel referee)
        {
            // Referee version. It decides separators from the builder's length, so an empty club
            // leaves no leading separator, and it gets countries from AffiliationBuilder, which
            // honours the additional-countries toggle.
            StringBuilder sb = new StringBuilder();
            if (m_renderTarget.DrawClubs)
            {
                sb.Append(referee.Club);
            }

            // Unlike the competitor overload, Division is not checked for null here.
            if (m_renderTarget.DrawDivisions && referee.Division.Abbreviation.Length > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" / ");
                }
                sb.Append(referee.Division);
            }

            if (m_renderTarget.DrawCountries)
            {
                string countries = AffiliationBuilder.BuildRefereeCountries(
                                        referee, m_renderTarget.DrawAdditionalCountries);
                if (countries.Length > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" / ");
                    }
                    sb.Append(countries);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Centres the long table name over the column at x. Indexes at or beyond the tree's table
        /// count draw nothing, which covers DrawTable's tn + 1 past the last table.
        /// </summary>
        private void DrawTableHeader(Graphics gfx, ElimTreeViewModel treeData, int tn, int x, int y)
        {
            if (tn >= treeData.NumTables)
            {
                return;
            }

            string tableName = TreeTableNameBuilder.BuildLongName(treeData, tn, treeData.UseFinalsNotation);
            SizeF titleMetrics = gfx.MeasureString(tableName, m_renderParams.TableTitleFont);
            // A title wider than the column gives a negative offset and extends past both edges.
            x = x + ((m_renderParams.TableWidth - (int)titleMetrics.Width) / 2);
            gfx.DrawString(tableName, m_renderParams.TableTitleFont, Brushes.Black, x, y);
        }

        /// <summary>
        /// Draws the small flag for a country code just right of the affiliation text already drawn
        /// at (x, y), scaled to the text height. It does nothing if flags are off or no image
        /// exists for the code.
        /// </summary>
        private void DrawFlag(Graphics gfx, string abbr, string affil, int x, int y)
        {
            try
            {
                if (!m_renderTarget.DrawFlags)
                {
                    return;
                }

                // BeldaZo.Flags.GetSmallFlag returns null for an unknown code, and that is handled
                // as "no flag".
                Image flag = BeldaZo.Flags.GetSmallFlag(abbr);
                if (flag == null)
                {
                    return;
                }

                SizeF affilMetrics = gfx.MeasureString(affil, m_renderParams.AffilFont);
                float origWidth = flag.Width;
                float origHeight = flag.Height;
                float newHeight = affilMetrics.Height;
                // Keeps the aspect ratio. Example: a 30×20 image beside text 12 high is drawn
                // 18×12.
                float newWidth = (origWidth * newHeight) / origHeight;

                // The 2 pixel gap separates the flag from the end of the measured affiliation
                // text.
                gfx.DrawImage(flag, x + affilMetrics.Width + 2, y, newWidth, newHeight);
            }
            catch
            {
                // Probably don't care too much if we can't draw one...
            }
        }

        /// <summary>
        /// Builds "(seed) name - rating". Example: seed "4" with a rating gives "(4) Name -
        /// Rating". A null competitor gives an empty string unless bSeedOnly is set, in which case
        /// only the seed prefix remains. A non-null competitor's name is appended either way.
        /// </summary>
        private string BuildNameString(CompetitorViewModel comp, string seed, bool bSeedOnly)
        {
            // Without this early return a null competitor in a normal slot would still show its
            // seed.
            if (comp == null && !bSeedOnly)
            {
                return String.Empty;
            }

            string name;
            StringBuilder sb = new StringBuilder();

            // Start the string off by adding the seed
            if (!string.IsNullOrWhiteSpace(seed))
            {
                // A blank or whitespace seed adds no parentheses, so the name starts the string.
                sb.Append("(");
                sb.Append(seed);
                sb.Append(") ");
            }

            if (comp != null)
            {
                // Append the rest of the name
                if (comp.TBD)
                {
                    // The leading space puts two spaces between the seed and the TBD text.
                    sb.Append(" ");
                    sb.Append(Properties.Strings.EliminationTreeRenderer_FencerTBD);
                }
                else
                {
                    sb.Append(comp.Name);
                }

                // Rating is read without a null check, so a shown competitor is expected to carry
                // a non-null rating string.
                if (m_renderTarget.DrawRatings && comp.Rating.Length > 0)
                {
                    sb.Append(" - ");
                    sb.Append(comp.Rating);
                }
            }

            // Cleanup
            name = sb.ToString();
            return name;
        }

        /// <summary>
        /// Combines the strip number and start time, each gated by its target toggle, into one of
        /// three localized formats: both, time only or strip only. Returns null when neither is
        /// available, and callers test for null, empty or whitespace before drawing.
        /// </summary>
        private string BuildStripTimeString(ElimBoutViewModel bout)
        {
            string stripString = null;
            string timeString = null;

            if (m_renderTarget.DrawBoutStripNums && 
                !String.IsNullOrEmpty(bout.StripNum))
            {
                stripString = bout.StripNum;
            }

            // The time uses the current culture's short time format.
            if (bout.StartTime.HasValue && m_renderTarget.DrawTimes)
            {
                timeString = bout.StartTime.Value.ToShortTimeString();
            }

            string stripTimeString = null;

            if (!String.IsNullOrEmpty(stripString) && !String.IsNullOrEmpty(timeString))
            {
                stripTimeString = String.Format(Properties.Strings.Tableau_StripAndTime, stripString, timeString);
            }
            else if (String.IsNullOrEmpty(stripString) && !String.IsNullOrEmpty(timeString))
            {
                stripTimeString = String.Format(Properties.Strings.Tableau_Time, timeString);
            }
            else if (!String.IsNullOrEmpty(stripString) && String.IsNullOrEmpty(timeString))
            {
                stripTimeString = String.Format(Properties.Strings.Tableau_strip, stripString);
            }

            return stripTimeString;
        }

        /// <summary>
        /// A read-only target makes every bout non-editable whatever the bout reports.
        /// </summary>
        private bool IsBoutEditable(ElimBoutViewModel bout)
        {
            if (m_renderTarget.ReadOnly)
                return false;
            
            return bout.IsEditable;
        }
    }
}
