/*
 * Draws a pool as a square score grid with names, row and column numbers, a results table, referee
 * pickers and a cards button, and lets the user type bout scores into it. All drawing happens in
 * gridPanel_Paint, which also computes m_gridOriginX and m_gridOriginY. Click hit-testing, placing
 * the floating scoreBox editor and keyboard navigation all read those origins, so they rely on a
 * paint having run first. An edit starts when SelectScoreBox places scoreBox over a cell and ends
 * when LeaveScoreBox parses the text and raises OnChangeScore; arrow keys, Tab and auto-advance
 * chain these steps through MoveToScoreBox. The view model, the display flags and MaxScore come
 * from outside, and changes go back out only through the public events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using log4net;
using System.Drawing;
using ValneTix.UI.Controls;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
	class PoolGrid : UserControl
	{
		/// <summary>
		/// These display flags are static, so every PoolGrid instance shares them. The name
		/// measuring and drawing code and the referee formatting read them on each paint.
		/// </summary>
		[FTPreference("PoolGrid")]
		public static bool ShowClubs = true;
		[FTPreference("PoolGrid")]
		public static bool ShowDivisions = true;
		[FTPreference("PoolGrid")]
		public static bool ShowCountries = true;
		[FTPreference("PoolGrid")]
		public static bool ShowRatings = false;

		/// <summary>
		/// The pool being shown. Paint and click handling return early while it is null, but most
		/// other methods assume SetViewModel has already been called.
		/// </summary>
		private PoolViewModel m_pool;
		/// <summary>
		/// Highest score a bout can have. LeaveScoreBox rejects anything above it and treats
		/// reaching it as a victory, and scoreBox_TextChanged uses its digit count to decide when
		/// to auto-commit.
		/// </summary>
		private int m_maxScore;
		private IPoolRenderParams m_renderParams;
		/// <summary>
		/// Competitor whose name row is filled with LightSalmon. It is compared against competitor
		/// IDs on each paint.
		/// </summary>
		private long m_selectedCompID;
		/// <summary>
		/// Pixel position of grid cell (0,0), recomputed on every paint by DrawNamesAndNumbers (X)
		/// and DrawPoolTitle (Y). Hit-testing and editor placement use it, so it always reflects
		/// the last paint.
		/// </summary>
		private int m_gridOriginX;
		private int m_gridOriginY;
		/// <summary>
		/// Set while SelectScoreBox loads an existing score into scoreBox, so that
		/// scoreBox_TextChanged does not take that text as typing and auto-commit it.
		/// </summary>
		private bool m_bIgnoreTextChange;
		private bool m_bShowPoolTitle;
		/// <summary>
		/// Row and column of the cell being edited. The pair (0,0) is a diagonal cell that can
		/// never be edited, so it doubles as the marker for "no edit in progress" that
		/// LeaveScoreBox checks.
		/// </summary>
		private int m_curEditRow;
		private int m_curEditCol;
		private bool m_bReadOnly;
		private StringFormat m_scoreBoxFormat;
		private StringFormat m_nameFormat;
		private StringFormat m_rowNumFormat;
		private StringFormat m_colHdrFormat;
		/// <summary>
		/// Requests SelectScoreBox(0, 1) once the next paint has computed the grid origins.
		/// Selecting earlier would place the editor from stale coordinates.
		/// </summary>
		private bool m_bMoveToFirstBoxOnNextPaint;
		/// <summary>
		/// Raised while SetViewModel refills the referee combo boxes, so the SelectedIndexChanged
		/// events fired by Clear and by setting the selection are not reported as user changes.
		/// </summary>
		private bool m_bUpdatingRefs;

		private System.ComponentModel.IContainer components;
		private Panel outerPanel;
		private DoubleBufferedPanel gridPanel;
		private TextBox scoreBox;
		private ComboBox cbReferee2;
		private ComboBox cbReferee1;
		private Button butCards;

		private bool m_bShowReferees = true;

		private Brush m_lightGray = new SolidBrush(SystemColors.Control);
		/// <summary>
		/// Diagonal crosshatch used for cells and result boxes that belong to a competitor with a
		/// WDX reason.
		/// </summary>
		private Brush m_withdrawBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DiagonalCross, Color.Gray, Color.LightGray);

		/// <summary>
		/// Sets up one StringFormat per text role, builds the child controls, and hides scoreBox
		/// until a cell is selected. In check-in mode both referee pickers start disabled.
		/// </summary>
		public PoolGrid()
		{
			m_renderParams = new PoolRenderParamsMedium();

			m_scoreBoxFormat = new StringFormat();
			m_scoreBoxFormat.LineAlignment = StringAlignment.Center;
			m_scoreBoxFormat.Alignment = StringAlignment.Center;
			m_scoreBoxFormat.Trimming = StringTrimming.None;

			m_nameFormat = new StringFormat();
			m_nameFormat.LineAlignment = StringAlignment.Center;
			m_nameFormat.Trimming = StringTrimming.Character;

			m_rowNumFormat = new StringFormat();
			m_rowNumFormat.LineAlignment = StringAlignment.Center;
			m_rowNumFormat.Alignment = StringAlignment.Near;
			m_rowNumFormat.Trimming = StringTrimming.None;

			m_colHdrFormat = new StringFormat();
			m_colHdrFormat.LineAlignment = StringAlignment.Center;
			m_colHdrFormat.Alignment = StringAlignment.Center;
			m_colHdrFormat.Trimming = StringTrimming.None;

			InitializeComponent();
			FontFixer.FixFonts(this);

			scoreBox.Visible = false;
			scoreBox.BorderStyle = BorderStyle.None;
			if( Presenters.AppInitializer.CheckInMode )
			{
				cbReferee1.Enabled = false;
				cbReferee2.Enabled = false;
			}
		}

		/// <summary>
		/// Loads a new view model. The editor is reset only when the pool number changes, so
		/// refreshing the same pool keeps the current edit cell. Each referee list is a blank
		/// entry, then every round referee, then a final "new referee" entry.
		/// cbReferee_SelectedIndexChanged relies on that last position. The current referee is
		/// matched by ID, not by reference, and then selected as the list's own instance. More than
		/// one round referee with the same ID would make SingleOrDefault throw.
		/// </summary>
		public void SetViewModel(PoolViewModel vm)
		{
			int prevPoolNum = (m_pool == null) ? -1 : m_pool.PoolNum;
			m_pool = vm;
			if( vm.PoolNum != prevPoolNum )
			{
				scoreBox.Visible = false;
				m_curEditRow = 0;
				m_curEditCol = 0;
			}

			// Team pools hide the referee pickers and the cards button. DrawReferees and
			// DrawCardButton also return 0 height for them.
			if( vm.IsTeamPool )
			{
				cbReferee1.Visible = false;
				cbReferee2.Visible = false;
				butCards.Visible = false;
			}
			else
			{
				m_bUpdatingRefs = true;
				cbReferee1.Items.Clear();
				cbReferee2.Items.Clear();
				cbReferee1.Items.Add("");
				cbReferee2.Items.Add("");
				foreach( var vmRef in vm.RoundRefs )
				{
					cbReferee1.Items.Add(vmRef);
					cbReferee2.Items.Add(vmRef);
				}
				cbReferee1.Items.Add(Properties.Strings.General_NewReferee);
				cbReferee2.Items.Add(Properties.Strings.General_NewReferee);
				var curRef = (vm.Referee1 == null) ? null : vm.RoundRefs.SingleOrDefault(r => r.ID == vm.Referee1.ID);
				if( curRef == null )
				{
					// A referee that is null or not among the round referees falls back to the
					// blank entry at index 0.
					cbReferee1.SelectedIndex = 0; // Always show blank as the first choice
				}
				else
				{
					cbReferee1.SelectedItem = curRef;
				}
				curRef = (vm.Referee2 == null) ? null : vm.RoundRefs.SingleOrDefault(r => r.ID == vm.Referee2.ID);
				if( curRef == null )
				{
					cbReferee2.SelectedIndex = 0; // Always show blank as the first choice
				}
				else
				{
					cbReferee2.SelectedItem = curRef;
				}
				m_bUpdatingRefs = false;
			}

			gridPanel.Invalidate();
		}

		/// <summary>
		/// Swapping render parameters changes every cell size, so the scroll position goes back to
		/// the top-left corner before the repaint.
		/// </summary>
		public IPoolRenderParams RenderParams
		{
			get { return m_renderParams; }
			set
			{
				m_renderParams = value;
				outerPanel.AutoScrollPosition = new System.Drawing.Point(0, 0);
				gridPanel.Invalidate();
			}
		}

		public int MaxScore
		{
			get { return m_maxScore; }
			set { m_maxScore = value; }
		}

		public bool ReadOnly
		{
			get { return m_bReadOnly; }
			set { m_bReadOnly = value; }
		}

		public bool ShowPoolTitle
		{
			get { return m_bShowPoolTitle; }
			set { m_bShowPoolTitle = value; }
		}

		public bool ShowReferees
		{
			get { return m_bShowReferees; }
			set { m_bShowReferees = value; }
		}

		/// <summary>
		/// Only stores the ID and repaints. DrawNamesAndNumbers highlights the row whose competitor
		/// ID matches.
		/// </summary>
		public void SetSelectedCompetitor(long id)
		{
			m_selectedCompID = id;
			gridPanel.Invalidate();
		}

		// Rendering code

		private void gridPanel_Paint(object sender, PaintEventArgs pe)
		{
			if( m_pool == null )
			{
				return;
			}

			Color bgColor = SystemColors.Info;
			// Only the six epee/foil/saber by mixed/womens pairs have a preference color. Any
			// other weapon and gender pair keeps SystemColors.Info.
			if( EditPrefsForm.ColorBackgrounds )
			{
				if( m_pool.Weapon == Weapon.Epee && m_pool.Gender == GenderMix.Mixed )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorME);
				}
				else if( m_pool.Weapon == Weapon.Epee && m_pool.Gender == GenderMix.Womens )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorWE);
				}
				else if( m_pool.Weapon == Weapon.Foil && m_pool.Gender == GenderMix.Mixed )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorMF);
				}
				else if( m_pool.Weapon == Weapon.Foil && m_pool.Gender == GenderMix.Womens )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorWF);
				}
				else if( m_pool.Weapon == Weapon.Saber && m_pool.Gender == GenderMix.Mixed )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorMS);
				}
				else if( m_pool.Weapon == Weapon.Saber && m_pool.Gender == GenderMix.Womens )
				{
					bgColor = EditPrefsForm.ColorNameToColor(EditPrefsForm.BGColorWS);
				}
			}
			outerPanel.BackColor = bgColor;

			try
			{
				DrawPoolTitle(pe.Graphics);
				DrawNamesAndNumbers(pe.Graphics);
				DrawScoreBoxes(pe.Graphics);
				DrawScores(pe.Graphics);
				DrawResults(pe.Graphics);

				// Height of the score grid. For example, BoxHeight 30, BoxGapY 2 and a pool of 6
				// give 32 * 6 + 1 = 193 pixels. The referee block and the card button are stacked
				// below it.
				int gridBottom = (m_renderParams.BoxHeight + m_renderParams.BoxGapY) * m_pool.PoolSize + 1;

				int referees = 0;
				if( m_bShowReferees )
				{
					referees = DrawReferees(pe.Graphics, m_gridOriginY + gridBottom);
				}

				// The button goes below the referee block. When referees are hidden, referees is 0
				// and the button sits directly under the grid.
				int card = DrawCardButton(m_gridOriginY + gridBottom + referees);

				int gridWidth = (m_renderParams.BoxWidth + m_renderParams.BoxGapX) * m_pool.PoolSize;
				// The results area is two narrow boxes (V and place) and three wide ones (touches
				// scored, touches received, indicator). With BoxWidth 30, BoxWidthWide 40 and a
				// gap of 2, that is 2 * 32 + 3 * 42 = 190 pixels.
				int resultsWidth = (m_renderParams.BoxWidth + m_renderParams.BoxGapX) * 2 + ((m_renderParams.BoxWidthWide + m_renderParams.BoxGapX) * 3);
				int totalWidth = m_gridOriginX + gridWidth + m_renderParams.GridResultGapX + resultsWidth;
				int totalHeight = m_gridOriginY + gridBottom + referees + card;
				Size screenSize = new Size(totalWidth, totalHeight);
				// Setting the minimum scroll size to the drawn extent lets outerPanel show
				// scrollbars when the control is smaller than the pool.
				outerPanel.AutoScrollMinSize = screenSize;

				if( m_bMoveToFirstBoxOnNextPaint )
				{
					m_bMoveToFirstBoxOnNextPaint = false;
					// Row 0, column 1 is the first cell off the diagonal.
					SelectScoreBox(0, 1);
				}
			}
			catch( Exception e )
			{
				ILog logger = LogManager.GetLogger(typeof(PoolGrid));
				logger.Error("Exception while rendering PoolGrid:\n" + e);
			}
		}

		/// <summary>
		/// Draws "Pool N - Strip S" at the top-left corner when the title is enabled, and the strip
		/// part only when a strip is set. Either way it sets m_gridOriginY: a fixed 32 with a
		/// title, or just enough room for the column numbers above the grid without one.
		/// </summary>
		private void DrawPoolTitle(Graphics gfx)
		{
			if( !m_bShowPoolTitle )
			{
				m_gridOriginY = 4 + m_renderParams.NumHeight;
				return;
			}

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(Properties.Strings.PoolGrid_PoolNum, m_pool.PoolNum);
			if( !string.IsNullOrEmpty(m_pool.StripNum) )
			{
				sb.Append(" - ");
				sb.AppendFormat(Properties.Strings.PoolGrid_StripNum, m_pool.StripNum);
			}
			gfx.DrawString(sb.ToString(), m_renderParams.PoolTitleFont, Brushes.Black, 0, 0);
			m_gridOriginY = 32;
		}

		/// <summary>
		/// Draws the name column, the row numbers, the column numbers and the result headers. It
		/// first measures every competitor's first and second line to find the widest, then places
		/// the grid origin after that width plus the number column. With MinNameWidth 120, a widest
		/// name of 150 and NumWidth 20, m_gridOriginX = 4 + 150 + 20 + 2 = 176.
		/// </summary>
		private void DrawNamesAndNumbers(Graphics gfx)
		{
			Rectangle r;

			// Calculate max name width
			List<string> line2s = new List<string>();
			int maxNameWidth = 0;
			foreach( PoolCompetitorViewModel vmCompetitor in m_pool.Competitors )
			{
				string full;
				// This string must be built the same way as in the drawing loop below, or the
				// measured width will not fit the text that is actually drawn.
				if( ShowRatings && vmCompetitor.Rating.Length > 0 )
				{
					full = string.Format("{0} - {1}", vmCompetitor.Name, vmCompetitor.Rating);
				}
				else
				{
					full = vmCompetitor.Name;
				}
				full += GetWDXString(vmCompetitor.WDX);
				SizeF szName = gfx.MeasureString(full, vmCompetitor.WDX.HasValue ? m_renderParams.WithdrawFont : m_renderParams.TextFont);
				maxNameWidth = Math.Max(maxNameWidth, (int)szName.Width + 1);

				// The optional second line joins club, division and country with " / ", adding
				// each one only when its flag is on. Division and country are also left out when
				// their abbreviation is empty.
				StringBuilder sbLine2 = new StringBuilder();
				if( ShowClubs )
				{
					sbLine2.Append(vmCompetitor.Club);
				}
				if( ShowDivisions && vmCompetitor.Division.Abbreviation.Length > 0 )
				{
					if( sbLine2.Length > 0 )
					{
						sbLine2.Append(" / ");
					}
					sbLine2.Append(vmCompetitor.Division);
				}
				if( ShowCountries && vmCompetitor.Country.Abbreviation.Length > 0 )
				{
					if( sbLine2.Length > 0 )
					{
						sbLine2.Append(" / ");
					}
					sbLine2.Append(vmCompetitor.Country);
				}
				if( sbLine2.Length > 0 )
				{
					szName = gfx.MeasureString(sbLine2.ToString(), m_renderParams.Line2Font);
					maxNameWidth = Math.Max(maxNameWidth, (int)szName.Width + 1);
				}
				line2s.Add(sbLine2.ToString());
			}

			m_gridOriginX = 4 + Math.Max(m_renderParams.MinNameWidth, maxNameWidth) + m_renderParams.NumWidth + 2;

			// Render names
			int x = 4;
			int y = m_gridOriginY;
			int iLine2 = 0;
			foreach( PoolCompetitorViewModel vmCompetitor in m_pool.Competitors )
			{
				int height;
				// When any second-line field is enabled, the name takes only NameHeight and the
				// second line is drawn below it. Otherwise the name rectangle spans both heights.
				if( ShowClubs || ShowDivisions || ShowCountries )
				{
					height = m_renderParams.NameHeight;
				}
				else
				{
					height = m_renderParams.NameHeight + m_renderParams.Line2Height;
				}

				r = new Rectangle(x, y, maxNameWidth, height);
				if( vmCompetitor.ID == m_selectedCompID )
				{
					gfx.FillRectangle(Brushes.LightSalmon, r);
				}

				string full;
				if( ShowRatings && vmCompetitor.Rating.Length > 0 )
				{
					full = string.Format("{0} - {1}", vmCompetitor.Name, vmCompetitor.Rating);
				}
				else
				{
					full = vmCompetitor.Name;
				}
				full += GetWDXString(vmCompetitor.WDX);
				gfx.DrawString(full, vmCompetitor.WDX.HasValue ? m_renderParams.WithdrawFont : m_renderParams.TextFont,
					Brushes.Black, r, m_nameFormat);

				// line2s was filled in the same competitor order in the measuring loop, so iLine2
				// pairs each competitor with its own second line.
				if( line2s[iLine2].Length > 0 )
				{
					r = new Rectangle(x, y + height, maxNameWidth, m_renderParams.Line2Height);
					gfx.DrawString(line2s[iLine2], m_renderParams.Line2Font, Brushes.Black, r, m_nameFormat);
				}

				y += m_renderParams.BoxHeight + m_renderParams.BoxGapY;
				++iLine2;
			}

			// Render numbers along side
			x = m_gridOriginX - m_renderParams.NumWidth;
			y = m_gridOriginY;
			for( int i = 1; i <= m_pool.PoolSize; i++ )
			{
				r = new Rectangle(x, y, m_renderParams.NumWidth, m_renderParams.NumHeight);
				gfx.DrawString(i.ToString(), m_renderParams.TextFont, Brushes.Black, r, m_rowNumFormat);
				y += m_renderParams.BoxHeight + m_renderParams.BoxGapY;
			}

			// Render numbers across top
			x = m_gridOriginX;
			y = m_gridOriginY - m_renderParams.NumHeight;
			for( int i = 1; i <= m_pool.PoolSize; i++ )
			{
				r = new Rectangle(x, y, m_renderParams.BoxWidth, m_renderParams.NumHeight);
				gfx.DrawString(i.ToString(), m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
				x += m_renderParams.BoxWidth + m_renderParams.BoxGapX;
			}

			// Render result headers
			x = m_gridOriginX + (m_pool.PoolSize * (m_renderParams.BoxWidth + m_renderParams.BoxGapX)) + m_renderParams.GridResultGapX;
			y = m_gridOriginY - m_renderParams.NumHeight;
			r = new Rectangle(x, y, m_renderParams.BoxWidth, m_renderParams.NumHeight);
			gfx.DrawString("V", m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
			x += m_renderParams.BoxWidth + m_renderParams.BoxGapX;
			r = new Rectangle(x, y, m_renderParams.BoxWidthWide, m_renderParams.NumHeight);
			gfx.DrawString(Properties.Strings.General_TouchesScored, m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
			x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;
			r = new Rectangle(x, y, m_renderParams.BoxWidthWide, m_renderParams.NumHeight);
			gfx.DrawString(Properties.Strings.General_TouchesReceived, m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
			x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;
			r = new Rectangle(x, y, m_renderParams.BoxWidthWide, m_renderParams.NumHeight);
			gfx.DrawString("Ind", m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
			x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;
			r = new Rectangle(x, y, m_renderParams.BoxWidth, m_renderParams.NumHeight);
			gfx.DrawString("Pl", m_renderParams.TextFont, Brushes.Black, r, m_colHdrFormat);
		}

		/// <summary>
		/// Returns a space-prefixed label for the three WDX reasons it knows about. No reason, or
		/// any other reason, gives an empty string.
		/// </summary>
		private static string GetWDXString(WDXReason? wdx)
		{
			if( wdx.HasValue )
			{
				if( wdx.Value == WDXReason.MedicalWithdraw )
				{
					return " " + Properties.Strings.PoolGrid_Withdrawn;
				}
				else if( wdx.Value == WDXReason.Exclude )
				{
					return " " + Properties.Strings.PoolGrid_Excluded;
				}
				else if( wdx.Value == WDXReason.ScratchNoShow )
				{
					return " " + Properties.Strings.PoolGrid_NoShow;
				}
			}
			return "";
		}

		/// <summary>
		/// Sorts every cell into one of four lists and then fills each list with a single call, so
		/// each brush is used once per paint. Diagonal cells are solid black. A cell whose row or
		/// column competitor has a WDX is hatched. Every other cell is grey when read-only or in
		/// ABC mode, and white otherwise. Fills are inset by one pixel and drawn before the
		/// outlines, so the blue borders stay visible.
		/// </summary>
		private void DrawScoreBoxes(Graphics gfx)
		{
			List<Rectangle> outlineRects = new List<Rectangle>();
			List<Rectangle> readOnlyRects = new List<Rectangle>();
			List<Rectangle> blackRects = new List<Rectangle>();
			List<Rectangle> withdrawnRects = new List<Rectangle>();
			int y = m_gridOriginY;

			for( int i = 0; i < m_pool.PoolSize; i++ )
			{
				int x = m_gridOriginX;

				for( int j = 0; j < m_pool.PoolSize; j++ )
				{
					if( j == i )
					{
						blackRects.Add(new Rectangle(x, y, m_renderParams.BoxWidth, m_renderParams.BoxHeight));
					}
					else
					{
						if( m_pool.Competitors.ElementAt(i).WDX.HasValue || m_pool.Competitors.ElementAt(j).WDX.HasValue )
						{
							withdrawnRects.Add(new Rectangle(x + 1, y + 1, m_renderParams.BoxWidth - 2, m_renderParams.BoxHeight - 2));
						}
						else
						{
							readOnlyRects.Add(new Rectangle(x + 1, y + 1, m_renderParams.BoxWidth - 2, m_renderParams.BoxHeight - 2));
						}
						// GDI+ DrawRectangle covers width + 1 pixels, so the outline is one pixel
						// smaller to end on the same edge as the black diagonal cells.
						outlineRects.Add(new Rectangle(x, y, m_renderParams.BoxWidth - 1, m_renderParams.BoxHeight - 1));
					}
					x += m_renderParams.BoxWidth + m_renderParams.BoxGapX;
				}
				y += m_renderParams.BoxHeight + m_renderParams.BoxGapY;
			}

			if( blackRects.Count > 0 )
			{
				gfx.FillRectangles(Brushes.Black, blackRects.ToArray());
			}
			if( withdrawnRects.Count > 0 )
			{
				gfx.FillRectangles(m_withdrawBrush, withdrawnRects.ToArray());
			}
			if( readOnlyRects.Count > 0 )
			{
				gfx.FillRectangles((m_bReadOnly || m_pool.IsABCMatch) ? m_lightGray : Brushes.White, readOnlyRects.ToArray());
			}
			if( outlineRects.Count > 0 )
			{
				gfx.DrawRectangles(Pens.CornflowerBlue, outlineRects.ToArray());
			}
		}

		/// <summary>
		/// Writes each known score in its cell, blue for a victory and red otherwise. The diagonal
		/// and any row whose competitor has a WDX are left blank. Null or undetermined scores are
		/// also left blank.
		/// </summary>
		private void DrawScores(Graphics gfx)
		{
			int y = m_gridOriginY;
			for( int i = 0; i < m_pool.PoolSize; i++ )
			{
				int x = m_gridOriginX;

				for( int j = 0; j < m_pool.PoolSize; j++ )
				{
					if( j == i )
					{
						// Absent
					}
					else if( m_pool.Competitors.ElementAt(i).WDX.HasValue )
					{
						// Absent
					}
					else
					{
						BoutScoreViewModel score = m_pool.GetScore(i, j);
						if( (score != null) && !score.Undetermined )
						{
							Rectangle r = new Rectangle(x, y, m_renderParams.BoxWidth, m_renderParams.BoxHeight);
							if( m_pool.IsABCMatch )
							{
								// ABC bouts show three sub-scores in small text down the cell's
								// diagonal, at 1/4, 2/4 and 3/4 of the box. For a 40 by 28 box the
								// centres are offset (10,7), (20,14) and (30,21).
								for( int k = 0; k < 3; k++ )
								{
									BoutScoreViewModel subscore = score.ABCScores[k];
									gfx.DrawString(subscore.ScoreStr, m_renderParams.BoxFontSmall,
										subscore.Victory ? Brushes.Blue : Brushes.Red,
										x + ((float)(k + 1) * m_renderParams.BoxWidth / 4.0f),
										y + ((float)(k + 1) * m_renderParams.BoxHeight / 4.0f),
										FTStringAlign.CenterXY
										);
								}
							}
							else
							{
								gfx.DrawString(score.ScoreStr, m_renderParams.BoxFont,
									score.Victory ? Brushes.Blue : Brushes.Red, r, m_scoreBoxFormat);
							}
						}
					}
					x += m_renderParams.BoxWidth + m_renderParams.BoxGapX;
				}
				y += m_renderParams.BoxHeight + m_renderParams.BoxGapY;
			}
		}

		/// <summary>
		/// Draws the five result boxes on each competitor's row: victories, touches scored, touches
		/// received, indicator and place. Each box is filled inset, then outlined the same way as
		/// the score cells. A competitor with no results gets empty boxes. Withdrawn competitors
		/// get hatched boxes.
		/// </summary>
		private void DrawResults(Graphics gfx)
		{
			Rectangle r;
			int gridWidth = (m_renderParams.BoxWidth + m_renderParams.BoxGapX) * m_pool.PoolSize;
			Pen p = Pens.CornflowerBlue;
			Brush brush = Brushes.Black;
			int y = m_gridOriginY;
			foreach( PoolCompetitorViewModel vmCompetitor in m_pool.Competitors )
			{
				Brush b2 = vmCompetitor.WDX.HasValue ? m_withdrawBrush : Brushes.AliceBlue;
				PoolResult result = vmCompetitor.Results;

				int x = m_gridOriginX + gridWidth + m_renderParams.GridResultGapX;

				// V
				r = new Rectangle();
				r.X = x + 1;
				r.Y = y + 1;
				r.Width = m_renderParams.BoxWidth - 2;
				r.Height = m_renderParams.BoxHeight - 2;
				gfx.FillRectangle(b2, r);
				r.X = x;
				r.Y = y;
				r.Width = m_renderParams.BoxWidth - 1;
				r.Height = m_renderParams.BoxHeight - 1;
				gfx.DrawRectangle(p, r);
				if( result != null )
				{
					gfx.DrawString(result.Victories.ToString(), m_renderParams.BoxFont, brush, r, m_scoreBoxFormat);
				}
				x += m_renderParams.BoxWidth + m_renderParams.BoxGapX;

				// TS
				r.X = x + 1;
				r.Y = y + 1;
				r.Width = m_renderParams.BoxWidthWide - 2;
				r.Height = m_renderParams.BoxHeight - 2;
				gfx.FillRectangle(b2, r);
				r.X = x;
				r.Y = y;
				r.Width = m_renderParams.BoxWidthWide - 1;
				r.Height = m_renderParams.BoxHeight - 1;
				gfx.DrawRectangle(p, r);
				if( result != null )
				{
					gfx.DrawString(result.TouchesScored.ToString(), m_renderParams.BoxFont, brush, r, m_scoreBoxFormat);
				}
				x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;

				// TR
				r.X = x + 1;
				r.Y = y + 1;
				r.Width = m_renderParams.BoxWidthWide - 2;
				r.Height = m_renderParams.BoxHeight - 2;
				gfx.FillRectangle(b2, r);
				r.X = x;
				r.Y = y;
				r.Width = m_renderParams.BoxWidthWide - 1;
				r.Height = m_renderParams.BoxHeight - 1;
				gfx.DrawRectangle(p, r);
				if( result != null )
				{
					gfx.DrawString(result.TouchesReceived.ToString(), m_renderParams.BoxFont, brush, r, m_scoreBoxFormat);
				}
				x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;

				// Indicator
				r.X = x + 1;
				r.Y = y + 1;
				r.Width = m_renderParams.BoxWidthWide - 2;
				r.Height = m_renderParams.BoxHeight - 2;
				gfx.FillRectangle(b2, r);
				r.X = x;
				r.Y = y;
				r.Width = m_renderParams.BoxWidthWide - 1;
				r.Height = m_renderParams.BoxHeight - 1;
				gfx.DrawRectangle(p, r);
				if( result != null )
				{
					// Positive indicators get an explicit plus sign: 7 shows as "+7", while -3 and
					// 0 show as they are.
					string s = (result.Indicator > 0) ? "+" + result.Indicator.ToString() : result.Indicator.ToString();
					gfx.DrawString(s, m_renderParams.BoxFont, brush, r, m_scoreBoxFormat);
				}
				x += m_renderParams.BoxWidthWide + m_renderParams.BoxGapX;

				// Place
				r.X = x + 1;
				r.Y = y + 1;
				r.Width = m_renderParams.BoxWidth - 2;
				r.Height = m_renderParams.BoxHeight - 2;
				gfx.FillRectangle(b2, r);
				r.X = x;
				r.Y = y;
				r.Width = m_renderParams.BoxWidth - 1;
				r.Height = m_renderParams.BoxHeight - 1;
				gfx.DrawRectangle(p, r);
				// A place of 0 is left blank.
				if( result != null && result.Place != 0 )
				{
					gfx.DrawString(result.Place.ToString(), m_renderParams.BoxFont, brush, r, m_scoreBoxFormat);
				}

				y += m_renderParams.BoxHeight + m_renderParams.BoxGapY;
			}
		}

		/// <summary>
		/// Draws the referee heading and moves the two referee combo boxes under it. The combo
		/// boxes are child controls of gridPanel, so they are positioned here rather than drawn.
		/// Returns the height used so the caller can stack the card button and size the scroll
		/// area.
		/// </summary>
		private int DrawReferees(Graphics gfx, int y)
		{
			if( m_pool.IsTeamPool ) { return 0; }

			int y0 = y;

			y += m_renderParams.BoxHeight;
			string s = Properties.Strings.PoolGrid_Referees;
			gfx.DrawString(s, m_renderParams.PoolTitleFont, Brushes.Black, 0, y);
			y += (int)gfx.MeasureString(s, m_renderParams.PoolTitleFont).Height;

			y += 2; // small gap
			cbReferee1.Location = new System.Drawing.Point(8, y);
			y += cbReferee1.Height + 8;
			cbReferee2.Location = new System.Drawing.Point(8, y);
			y += cbReferee2.Height + 8;

			return y - y0;
		}

		/// <summary>
		/// Like DrawReferees, this moves the cards button below y and returns the height it takes,
		/// or 0 for team pools.
		/// </summary>
		private int DrawCardButton(int y)
		{
			if( m_pool.IsTeamPool ) { return 0; }

			int y0 = y;

			y += m_renderParams.BoxHeight;
			butCards.Location = new System.Drawing.Point(8, y);
			y += butCards.Height + 8;

			return y - y0;
		}

		/// <summary>
		/// Closes the editor without committing its text. Resetting to (0,0) makes the next
		/// LeaveScoreBox a no-op.
		/// </summary>
		public void HideScoreBox()
		{
			scoreBox.Visible = false;
			m_curEditRow = 0;
			m_curEditCol = 0;
		}

		/// <summary>
		/// Only raises a flag. The selection happens at the end of the next paint, once the grid
		/// origins are current.
		/// </summary>
		public void SelectFirstScoreBox()
		{
			m_bMoveToFirstBoxOnNextPaint = true;
		}

		/// <summary>
		/// Opens the editor on one cell. It does nothing in read-only or ABC mode, or when the row
		/// or column is outside the pool. It does not check for diagonal or withdrawn cells;
		/// callers filter those. The box is placed from the grid origin plus EditDX and EditDY. The
		/// existing score is loaded with text-change handling suppressed, then selected so the next
		/// keystroke replaces it.
		/// </summary>
		private void SelectScoreBox(int row, int col)
		{
			if( m_bReadOnly || m_pool.IsABCMatch ) { return; }

			if( row < 0 || row >= m_pool.PoolSize ) { return; }
			if( col < 0 || col >= m_pool.PoolSize ) { return; }

			m_curEditRow = row;
			m_curEditCol = col;

			scoreBox.Font = m_renderParams.BoxFont;
			scoreBox.Width = m_renderParams.EditWidth;
			scoreBox.Height = m_renderParams.EditHeight;
			scoreBox.Left = m_gridOriginX + (col * (m_renderParams.BoxWidth + m_renderParams.BoxGapX)) + m_renderParams.EditDX;
			scoreBox.Top = m_gridOriginY + (row * (m_renderParams.BoxHeight + m_renderParams.BoxGapY)) + m_renderParams.EditDY;

			m_bIgnoreTextChange = true;
			BoutScoreViewModel score = m_pool.GetScore(row, col);
			scoreBox.Text = score.ScoreStr;
			m_bIgnoreTextChange = false;

			scoreBox.Visible = true;
			scoreBox.Focus();
			scoreBox.SelectAll();

			outerPanel.ScrollControlIntoView(scoreBox);
		}

		/// <summary>
		/// Commits the editor's text as a score for the current row competitor against the current
		/// column competitor. It returns false and keeps the editor open, with its text cleared,
		/// when the value exceeds MaxScore or when the OnChangeScore handler rejects the score.
		/// With no edit in progress it returns true at once. Callers move to another cell only on
		/// true.
		/// </summary>
		private bool LeaveScoreBox()
		{
			if( m_curEditRow == 0 && m_curEditCol == 0 ) { return true; }

			BoutScore score;
			string text = scoreBox.Text.Trim();

			// Empty text means undetermined
			if( text.Length == 0 )
			{
				score = new BoutScore();
			}
			else
			{
				int n;

				// A 'V' is shorthand for 5 so it's a victory
				bool bVictory = false;
				// Only the first character is checked, so with MaxScore 5 both "v" and "v3" record
				// a victory of 5.
				if( text[0] == 'v' || text[0] == 'V' )
				{
					bVictory = true;
					n = m_maxScore;
				}
				else
				{
					// Text that does not parse leaves n at 0, which becomes a 0-touch defeat. A
					// value equal to MaxScore counts as a victory: with MaxScore 5, "5" is a win
					// and "3" is a loss.
					int.TryParse(text, out n);
					if( n == m_maxScore )
					{
						bVictory = true;
					}
				}

				// Score can't be greater than max
				if( n > m_maxScore )
				{
					MessageBox.Show(this, string.Format(Properties.Strings.PoolGrid_InvalidScore, n, m_maxScore),
						Properties.Strings.PoolGrid_InvalidScoreTitle);
					scoreBox.Clear();
					return false;
				}

				score = new BoutScore(n, bVictory);
			}

			long compID = m_pool.Competitors.ElementAt(m_curEditRow).ID;
			long oppID = m_pool.Competitors.ElementAt(m_curEditCol).ID;

			if( OnChangeScore != null && OnChangeScore.Invoke(compID, oppID, score) == false )
			{
				scoreBox.Clear();
				return false;
			}

			scoreBox.Visible = false;
			m_curEditRow = 0;
			m_curEditCol = 0;
			gridPanel.Invalidate();
			return true;
		}

		private enum ScoreBoxDir { Up, Down, Left, Right };
		/// <summary>
		/// Moves the editor to the next editable cell in a direction, skipping the diagonal and any
		/// cell that involves a withdrawn competitor. Up and Down walk a column and wrap into the
		/// previous or next column. Left and Right walk a row and wrap into the previous or next
		/// row. Both wrap around the whole grid at the ends.
		/// </summary>
		private void MoveToScoreBox(ScoreBoxDir dir)
		{
			// With fewer than two fencers free of a WDX there is no selectable cell, and the
			// search loops below would never stop.
			if( m_pool.Competitors.Count(c => !c.WDX.HasValue) < 2 ) { return; }

			// The current cell is taken from the editor's position, not from m_curEditRow and
			// m_curEditCol, because a successful LeaveScoreBox has already reset those to (0,0).
			// This integer division gives the right cell only while EditDX and EditDY stay within
			// one cell step.
			int curX = (scoreBox.Left - m_gridOriginX) / (m_renderParams.BoxWidth + m_renderParams.BoxGapX);
			int curY = (scoreBox.Top - m_gridOriginY) / (m_renderParams.BoxHeight + m_renderParams.BoxGapY);
			switch( dir )
			{
				case ScoreBoxDir.Up:
					while( true )
					{
						if( curY == 0 )
						{
							// In a pool of 4, moving Up from row 0, column 2 lands on row 3,
							// column 1.
							curY = m_pool.PoolSize - 1;
							if( curX == 0 ) { curX = m_pool.PoolSize - 1; }
							else { --curX; }
						}
						else
						{
							--curY;
						}

						if( (curY == curX) || m_pool.Competitors.ElementAt(curY).WDX.HasValue || m_pool.Competitors.ElementAt(curX).WDX.HasValue ) { continue; }
						break;
					}
					break;

				case ScoreBoxDir.Left:
					while( true )
					{
						if( curX == 0 )
						{
							curX = m_pool.PoolSize - 1;
							if( curY == 0 ) { curY = m_pool.PoolSize - 1; }
							else { --curY; }
						}
						else
						{
							--curX;
						}
						if( (curY == curX) || m_pool.Competitors.ElementAt(curY).WDX.HasValue || m_pool.Competitors.ElementAt(curX).WDX.HasValue ) { continue; }
						break;
					}
					break;

				case ScoreBoxDir.Down:
					while( true )
					{
						if( curY == m_pool.PoolSize - 1 )
						{
							curY = 0;
							if( curX == m_pool.PoolSize - 1 ) { curX = 0; }
							else { ++curX; }
						}
						else
						{
							++curY;
						}
						if( (curY == curX) || m_pool.Competitors.ElementAt(curY).WDX.HasValue || m_pool.Competitors.ElementAt(curX).WDX.HasValue ) { continue; }
						break;
					}
					break;

				case ScoreBoxDir.Right:
					while( true )
					{
						if( curX == m_pool.PoolSize - 1 )
						{
							curX = 0;
							if( curY == m_pool.PoolSize - 1 ) { curY = 0; }
							else { ++curY; }
						}
						else
						{
							++curX;
						}
						if( (curY == curX) || m_pool.Competitors.ElementAt(curY).WDX.HasValue || m_pool.Competitors.ElementAt(curX).WDX.HasValue ) { continue; }
						break;
					}
					break;
			}

			SelectScoreBox(curY, curX);
		}

		/// <summary>
		/// Maps a click to a grid cell. Each cell owns its trailing gap, so with BoxWidth 40 and
		/// BoxGapX 2, ptX 85 gives 85 / 42 = column 2. Clicks outside the grid, on the diagonal, or
		/// on a withdrawn competitor's cell are ignored.
		/// </summary>
		private void gridPanel_MouseClick(object sender, MouseEventArgs e)
		{
			if( m_pool == null || m_renderParams == null )
			{
				return;
			}
			// Read-only mode still allows clicks in ABC pools, because those only raise
			// OnSelectABCScoreBox and do not edit in place.
			if( m_bReadOnly )
			{
				if( !m_pool.IsABCMatch )
				{
					return;
				}
			}

			int ptX = e.X - m_gridOriginX;
			int ptY = e.Y - m_gridOriginY;
			if( ptX < 0 || ptY < 0 ||
				ptX >= m_pool.PoolSize * (m_renderParams.BoxWidth + m_renderParams.BoxGapX) ||
				ptY >= m_pool.PoolSize * (m_renderParams.BoxHeight + m_renderParams.BoxGapY) )
			{
				return;
			}

			int boxX = ptX / (m_renderParams.BoxWidth + m_renderParams.BoxGapX);
			int boxY = ptY / (m_renderParams.BoxHeight + m_renderParams.BoxGapY);
			if( boxY == boxX ) { return; }
			if( m_pool.Competitors.ElementAt(boxY).WDX.HasValue || m_pool.Competitors.ElementAt(boxX).WDX.HasValue ) { return; }

			if( m_pool.IsABCMatch )
			{
				if( OnSelectABCScoreBox != null )
				{
					long compID = m_pool.Competitors.ElementAt(boxY).ID;
					long oppID = m_pool.Competitors.ElementAt(boxX).ID;
					OnSelectABCScoreBox.Invoke(compID, oppID);
					return;
				}
			}
			else
			{
				// Any pending edit is committed first. If it is rejected, the editor stays on its
				// old cell and the click is dropped.
				if( LeaveScoreBox() )
				{
					SelectScoreBox(boxY, boxX);
				}
			}
		}

		/// <summary>
		/// Limits typing to at most three characters. The first character may be a digit or V,
		/// later ones only digits. Backspace is always allowed. When the whole text is selected,
		/// the next key replaces it, so the box counts as empty. Marking a key handled stops it
		/// from reaching the text box.
		/// </summary>
		private void scoreBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			int length = scoreBox.Text.Trim().Length;
			if( scoreBox.SelectionLength == length )
			{
				length = 0;
			}

			string charsToAccept;
			if( length == 0 )
			{
				charsToAccept = "0123456789vV";
			}
			else if( length < 3 )
			{
				charsToAccept = "0123456789";
			}
			else
			{
				charsToAccept = "";
			}
			charsToAccept += "\b"; // Always accept backspaces
			if( charsToAccept.IndexOf(e.KeyChar) == -1 )
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Arrow keys, Tab and Shift+Tab commit the edit and move to the next cell. Tab reaches
		/// this handler because scoreBox accepts tabs. The key is marked handled even when the
		/// commit fails, so it never moves the caret.
		/// </summary>
		private void scoreBox_KeyDown(object sender, KeyEventArgs e)
		{
			ScoreBoxDir dir;
			if( e.KeyCode == Keys.Left )
			{
				dir = ScoreBoxDir.Left;
			}
			else if( e.KeyCode == Keys.Right )
			{
				dir = ScoreBoxDir.Right;
			}
			else if( e.KeyCode == Keys.Up )
			{
				dir = ScoreBoxDir.Up;
			}
			else if( e.KeyCode == Keys.Down )
			{
				dir = ScoreBoxDir.Down;
			}
			else if( e.KeyCode == Keys.Tab )
			{
				if( e.Shift )
				{
					dir = ScoreBoxDir.Left;
				}
				else
				{
					dir = ScoreBoxDir.Right;
				}
			}
			else
			{
				return;
			}

			if( LeaveScoreBox() )
			{
				MoveToScoreBox(dir);
			}
			e.Handled = true;
		}

		private void scoreBox_TextChanged(object sender, EventArgs e)
		{
			if( m_bIgnoreTextChange ) { return; }

			// Auto-commits once the typed text has as many digits as MaxScore can have, or
			// contains a V. With MaxScore 5, one digit commits. With MaxScore 15, "1" waits and
			// "12" commits. From 100 upwards, only V or a navigation key commits.
			if( (scoreBox.Text.Length == 1 && m_maxScore < 10) ||
				(scoreBox.Text.Length == 2 && m_maxScore >= 10 && m_maxScore < 100) ||
				(scoreBox.Text.Contains("v") || scoreBox.Text.Contains("V")) )
			{
				if( LeaveScoreBox() )
				{
					MoveToScoreBox(ScoreBoxDir.Right);
				}
			}
		}

		/// <summary>
		/// Shows referees through RefereeFormatter using the shared display flags. The blank and
		/// "new referee" entries are plain strings, so they keep their own text.
		/// </summary>
		private void cbReferee_Format(object sender, ListControlConvertEventArgs e)
		{
			RefereeViewModel vmReferee = e.ListItem as RefereeViewModel;
			if( vmReferee != null )
			{
				e.Value = RefereeFormatter.Format(vmReferee, ShowClubs, ShowDivisions, ShowCountries, true, true);
			}
		}

		private void cbReferee_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing happens unless both events have handlers, which leaves the selection
			// unreported otherwise.
			if( OnChangeReferee == null || OnNewReferee == null ) { return; }
			if( m_bUpdatingRefs ) { return; }

			ComboBox cb = sender as ComboBox;
			if( cb == null ) { return; }

			long refID;
			int refNum = (cb == cbReferee1) ? 1 : 2;
			// The last entry is the "new referee" item added in SetViewModel. Its ID comes from
			// the OnNewReferee handler. The blank entry is not a RefereeViewModel and maps to 0.
			if( cb.SelectedIndex == cb.Items.Count - 1 )
			{
				refID = OnNewReferee.Invoke();
			}
			else
			{
				RefereeViewModel vmRef = cb.SelectedItem as RefereeViewModel;
				refID = (vmRef == null) ? 0 : vmRef.ID;
			}

			OnChangeReferee.Invoke(refNum, m_pool.PoolNum, refID);
		}

		private void butCards_Click(object sender, EventArgs e)
		{
			if( OnEditCards != null )
			{
				OnEditCards.Invoke(m_pool.PoolNum);
			}
		}

		/// <summary>
		/// LeaveScoreBox passes the row competitor's ID and the column competitor's ID here.
		/// Returning false rejects the score and keeps the editor open.
		/// </summary>
		public delegate bool ChangeScoreFunc(long row, long col, BoutScore newScore);
		public event ChangeScoreFunc OnChangeScore;

		public delegate void ChangeRefereeFunc(int refNum, int poolNum, long refID);
		public event ChangeRefereeFunc OnChangeReferee;

		public delegate void EditCardsFunc(int poolNum);
		public event EditCardsFunc OnEditCards;

		public delegate long NewRefereeFunc();
		public event NewRefereeFunc OnNewReferee;

		/// <summary>
		/// Raised only in ABC pools, with the row competitor's ID and then the column competitor's
		/// ID.
		/// </summary>
		public delegate void SelectScoreBoxFunc(long compID, long oppID);
		public event SelectScoreBoxFunc OnSelectABCScoreBox;

		/// <summary>
		/// Changes the static flags, so it affects every PoolGrid. Open grids show the change on
		/// their next repaint.
		/// </summary>
		public static void ApplyFIESettings()
		{
			ShowRatings = false;
			ShowClubs = false;
			ShowDivisions = false;
			ShowCountries = true;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls. scoreBox, both referee pickers and the cards button live
		/// inside gridPanel, so their positions share the painted grid's coordinates and scroll
		/// with it inside outerPanel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoolGrid));
			this.outerPanel = new System.Windows.Forms.Panel();
			this.gridPanel = new ValneTix.UI.Controls.DoubleBufferedPanel();
			this.butCards = new System.Windows.Forms.Button();
			this.cbReferee2 = new System.Windows.Forms.ComboBox();
			this.cbReferee1 = new System.Windows.Forms.ComboBox();
			this.scoreBox = new System.Windows.Forms.TextBox();
			this.outerPanel.SuspendLayout();
			this.gridPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// outerPanel
			//
			resources.ApplyResources(this.outerPanel, "outerPanel");
			this.outerPanel.BackColor = System.Drawing.Color.LemonChiffon;
			this.outerPanel.Controls.Add(this.gridPanel);
			this.outerPanel.Name = "outerPanel";
			this.outerPanel.TabStop = true;
			//
			// gridPanel
			//
			resources.ApplyResources(this.gridPanel, "gridPanel");
			this.gridPanel.Controls.Add(this.butCards);
			this.gridPanel.Controls.Add(this.cbReferee2);
			this.gridPanel.Controls.Add(this.cbReferee1);
			this.gridPanel.Controls.Add(this.scoreBox);
			this.gridPanel.Name = "gridPanel";
			this.gridPanel.TabStop = true;
			this.gridPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.gridPanel_Paint);
			this.gridPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridPanel_MouseClick);
			//
			// butCards
			//
			resources.ApplyResources(this.butCards, "butCards");
			this.butCards.Name = "butCards";
			this.butCards.UseVisualStyleBackColor = true;
			this.butCards.Click += new System.EventHandler(this.butCards_Click);
			//
			// cbReferee2
			//
			resources.ApplyResources(this.cbReferee2, "cbReferee2");
			this.cbReferee2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee2.FormattingEnabled = true;
			this.cbReferee2.Name = "cbReferee2";
			this.cbReferee2.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee2.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			//
			// cbReferee1
			//
			resources.ApplyResources(this.cbReferee1, "cbReferee1");
			this.cbReferee1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbReferee1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbReferee1.FormattingEnabled = true;
			this.cbReferee1.Name = "cbReferee1";
			this.cbReferee1.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
			this.cbReferee1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
			//
			// scoreBox
			//
			this.scoreBox.AcceptsTab = true;
			resources.ApplyResources(this.scoreBox, "scoreBox");
			this.scoreBox.Name = "scoreBox";
			this.scoreBox.TextChanged += new System.EventHandler(this.scoreBox_TextChanged);
			this.scoreBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scoreBox_KeyDown);
			this.scoreBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.scoreBox_KeyPress);
			//
			// PoolGrid
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.outerPanel);
			this.Name = "PoolGrid";
			this.outerPanel.ResumeLayout(false);
			this.gridPanel.ResumeLayout(false);
			this.gridPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
