using System;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Draws one elimination tree on screen from a chosen table to the final, and reports a click
    /// on a bout. The columns and rows follow EliminationTreeRenderer's layout: column c shows the
    /// competitors of table startTable + c, two names per bout, each bout 4 * 2^c lines tall.
    /// </summary>
    class DEView : UserControl, ITreeRenderTarget
    {
        /// <summary>
        /// Raised when a bout is clicked; the bout is null when the click hits no bout.
        /// </summary>
        public delegate void BoutClickedFunc(ElimBoutViewModel bout, MouseButtons button);
        public event BoutClickedFunc OnBoutClicked;

        private const int kMargin = 10;

        private readonly EliminationTreeRenderer m_renderer;
        private readonly ScreenRenderParams m_params = new ScreenRenderParams();
        private ElimTreeViewModel m_tree;
        private int m_startTable;
        private long m_selectedCompID;
        private bool m_bReadOnly;
        /// <summary>
        /// Both brushes belong to this control and are released in Dispose.
        /// </summary>
        private readonly Brush m_selBrush = new SolidBrush(Color.Yellow);
        private readonly Brush m_editableBrush = new SolidBrush(Color.FromArgb(220, 255, 220));

        private DoubleBufferedPanel m_canvas;

        public DEView()
        {
            m_renderer = new EliminationTreeRenderer(this, false);
            m_renderer.ViewParams = m_params;

            m_canvas = new DoubleBufferedPanel { Location = new Point(0, 0), BackColor = Color.White };
            m_canvas.Paint += new PaintEventHandler(canvas_Paint);
            m_canvas.MouseClick += new MouseEventHandler(canvas_MouseClick);
            // The canvas is sized to the whole tree; AutoScroll lets this control scroll over it.
            AutoScroll = true;
            BackColor = Color.White;
            Controls.Add(m_canvas);
            Name = "DEView";
        }

        public bool ShowClubs { get; set; } = true;
        public bool ShowDivisions { get; set; } = true;
        public bool ShowCountries { get; set; } = true;

        /// <summary>
        /// Shows the tree from table startTable (0 is the first table) to the final.
        /// </summary>
        public void SetTree(ElimTreeViewModel tree, int startTable, bool bReadOnly)
        {
            m_tree = tree;
            m_bReadOnly = bReadOnly;
            // Clamps the start table into 0..NumTables - 1. With 5 tables, a startTable of 7
            // becomes 4 and -2 becomes 0. A null or empty tree always starts at 0.
            m_startTable = (tree == null || tree.NumTables == 0) ? 0 : Math.Max(0, Math.Min(startTable, tree.NumTables - 1));
            ResizeCanvas();
            m_canvas.Invalidate();
        }

        public void SetSelectedCompetitor(long compID)
        {
            m_selectedCompID = compID;
            m_canvas.Invalidate();
        }

        /// <summary>
        /// Bouts in the first shown table; a table of 64 gives 32. Callers must check m_tree first.
        /// </summary>
        private int NumBouts { get { return m_tree.GetTableSize(m_startTable) / 2; } }

        private void ResizeCanvas()
        {
            // A null tree, an empty tree or a tree of only byes gets a 1x1 canvas, so nothing
            // scrolls.
            if (m_tree == null || m_tree.NumTables == 0 || m_tree.EntirelyByes)
            {
                m_canvas.Size = new Size(1, 1);
                return;
            }
            // One column more than the tables drawn from the start table on. With 5 tables and
            // startTable 1 that is 5 columns, and the canvas is 20 + 5 * 190 = 970 pixels wide.
            int numCols = m_tree.NumTables - m_startTable + 1;
            // Sized from the bouts of the first shown table. With 32 bouts the height is 22 + 4 *
            // 18 * 32 = 2326, and the canvas is 2326 + 20 + 36 = 2382 pixels tall.
            int height = m_params.TableTitleHeight + 4 * m_params.LineHeight * NumBouts;
            m_canvas.Size = new Size(2 * kMargin + numCols * m_params.TableWidth, 2 * kMargin + height + 2 * m_params.LineHeight);
        }

        private void canvas_Paint(object sender, PaintEventArgs e)
        {
            if (m_tree == null || m_tree.NumTables == 0)
                return;
            e.Graphics.Clear(Color.White);
            m_renderer.Render(e.Graphics, m_tree, kMargin, kMargin, m_startTable, 0, m_tree.NumTables - m_startTable, NumBouts, true, false, true);
        }

        private void canvas_MouseClick(object sender, MouseEventArgs e)
        {
            // Raised for every click, including ones that hit no bout, so handlers must accept a
            // null bout.
            if (OnBoutClicked != null)
                OnBoutClicked(HitTest(e.X, e.Y), e.Button);
        }

        /// <summary>
        /// The bout whose two competitors are drawn around the point, or null.
        /// </summary>
        private ElimBoutViewModel HitTest(int x, int y)
        {
            if (m_tree == null || m_tree.NumTables == 0)
                return null;
            // Integer division truncates toward zero, so a click just left of the margin still
            // gives column 0. That is why x < kMargin is tested separately below.
            int col = (x - kMargin) / m_params.TableWidth;
            int row = y - kMargin - m_params.TableTitleHeight;
            if (x < kMargin || row < 0)
                return null;
            int tn = m_startTable + col;
            if (tn >= m_tree.NumTables)
                return null;
            // A bout is 4 * 2^col lines tall, so its height doubles with each column. With
            // LineHeight 18, column 0 bouts are 72 pixels and column 1 bouts are 144. A click 150
            // pixels below the title in column 1 hits bout 1.
            int bn = row / (4 * (1 << col) * m_params.LineHeight);
            // A click below the last bout of that table hits nothing.
            if (bn >= m_tree.GetTableSize(tn) / 2)
                return null;
            return m_tree.GetTableBout(tn, bn);
        }

        #region ITreeRenderTarget Members

        public Font NameFont { get { return m_params.NameFont; } }
        public Font RefereeFont { get { return m_params.RefereeNameFont; } }
        public Font RefereeConflictFont { get { return m_params.ConflictRefereeNameFont; } }
        public Brush RefereeConflictColor { get { return Brushes.Red; } }
        public Font AffilFont { get { return m_params.AffilFont; } }
        public int NameOffsetX { get { return 4; } }
        public bool ReadOnly { get { return m_bReadOnly; } }
        public bool DrawClubs { get { return ShowClubs; } }
        public bool DrawDivisions { get { return ShowDivisions; } }
        public bool DrawCountries { get { return ShowCountries; } }
        public bool DrawAdditionalCountries { get { return false; } }
        public bool DrawRatings { get { return true; } }
        public bool DrawBoutIDs { get { return true; } }
        public bool DrawBoutNums { get { return false; } }
        public bool DrawTimes { get { return true; } }
        public bool DrawBoutStripNums { get { return true; } }
        public bool DrawReferees { get { return true; } }
        public bool DrawFlags { get { return ShowCountries; } }
        public bool DrawIncompleteBoutAffils { get { return false; } }
        public bool DrawInitialSeeds { get { return false; } }

        /// <summary>
        /// Bouts waiting for a score get a light green band.
        /// </summary>
        public Brush PreDrawBout(ElimBoutViewModel bout, int x, int y, bool editable, bool bFirstCol)
        {
            return editable ? m_editableBrush : null;
        }

        public Brush PreDrawCompetitor(CompetitorViewModel c)
        {
            // An ID of 0 means no selection, so a competitor with ID 0 is never highlighted.
            return (c != null && m_selectedCompID != 0 && c.ID == m_selectedCompID) ? m_selBrush : null;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_selBrush.Dispose();
                m_editableBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes for drawing the tree on screen.
        /// </summary>
        private class ScreenRenderParams : IElimTreeRenderParams
        {
            public int TableWidth { get { return 190; } }
            public int LineHeight { get { return 18; } }
            public int NameDrop { get { return 2; } }
            public int AffilNameDrop { get { return 2; } }
            public int ButtonWidth { get { return 24; } }
            public int ButtonHeight { get { return 16; } }
            public int ButtonGapX { get { return 2; } }
            public int ButtonGapY { get { return 2; } }
            public int TableSpacingY { get { return 30; } }
            public Font NameFont { get { return FTFonts.GetSansSerifFont(9, true); } }
            public Font AffilFont { get { return FTFonts.GetSansSerifFont(7.5f); } }
            public Font RefereeNameFont { get { return FTFonts.GetSansSerifFont(7.5f); } }
            public Font ConflictRefereeNameFont { get { return FTFonts.GetSansSerifFont(7.5f, true, false, false, true); } }
            public Font BoutNumFont { get { return FTFonts.GetSansSerifFont(7.5f); } }
            public int TableTitleHeight { get { return 22; } }
            public Font TableTitleFont { get { return FTFonts.GetSansSerifFont(10, true); } }
        }
    }
}
