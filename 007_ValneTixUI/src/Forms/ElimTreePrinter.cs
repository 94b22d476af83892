using System;
using System.Collections.Generic;
using System.Drawing;

using ValneTix.Presenters;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Lays an elimination tree out on printed pages and is the render target the tree renderer
    /// asks how to draw. Each page holds up to TablesPerPage tables side by side and BoutsPerPage
    /// bouts of the leftmost of them; the tables further right follow on later pages.
    /// </summary>
    internal class ElimTreePrinter : ITreeRenderTarget
    {
        private readonly ElimTreeViewModel m_tree;
        private readonly ElimTreePrinterRenderParams m_params;
        private readonly EliminationTreeRenderer m_renderer;
        private readonly bool m_bBlank;
        private readonly List<Tuple<int, int, int, int>> m_pages = new List<Tuple<int, int, int, int>>();

        public ElimTreePrinter(ElimTreeViewModel tree, ElimTreePrinterRenderParams renderParams, bool bRefTableau, bool bBlank)
        {
            m_tree = tree;
            m_params = renderParams;
            m_bBlank = bBlank;
            m_renderer = new EliminationTreeRenderer(this, bRefTableau);
            m_renderer.ViewParams = renderParams;

            // Pages as (start table, number of tables, first bout and number of bouts of the start
            // table); the renderer draws the entrants of those bouts to their left.
            for (int startTable = 0; startTable < tree.NumTables; startTable += renderParams.TablesPerPage)
            {
                int numTables = Math.Min(renderParams.TablesPerPage, tree.NumTables - startTable);
                int numBouts = tree.GetTableSize(startTable) / 2;
                int boutsPerPage = Math.Min(renderParams.BoutsPerPage, numBouts);
                for (int startBout = 0; startBout < numBouts; startBout += boutsPerPage)
                    m_pages.Add(Tuple.Create(startTable, numTables, startBout, boutsPerPage));
            }
        }

        public int NumPages
        {
            get { return m_pages.Count; }
        }

        /// <summary>
        /// Draws page pageIndex (from 0) of the tree in bounds.
        /// </summary>
        public void PrintPage(Graphics gfx, RectangleF bounds, int pageIndex)
        {
            Tuple<int, int, int, int> page = m_pages[pageIndex];
            m_renderer.Render(gfx, m_tree, (int)bounds.Left, (int)bounds.Top, page.Item1, page.Item3, page.Item2, page.Item4,
                true, m_bBlank, !m_bBlank);
        }

        #region ITreeRenderTarget

        public Font NameFont { get { return m_params.NameFont; } }
        public Font RefereeFont { get { return m_params.RefereeNameFont; } }
        public Font RefereeConflictFont { get { return m_params.ConflictRefereeNameFont; } }
        public Brush RefereeConflictColor { get { return Brushes.Black; } }
        public Font AffilFont { get { return m_params.AffilFont; } }
        public int NameOffsetX { get { return 4; } }
        public bool ReadOnly { get { return true; } }
        public bool DrawClubs { get { return !m_bBlank; } }
        public bool DrawDivisions { get { return !m_bBlank; } }
        public bool DrawCountries { get { return !m_bBlank; } }
        public bool DrawAdditionalCountries { get { return false; } }
        public bool DrawRatings { get { return !m_bBlank; } }
        public bool DrawBoutIDs { get { return !m_bBlank; } }
        public bool DrawBoutNums { get { return m_bBlank; } }
        public bool DrawTimes { get { return !m_bBlank; } }
        public bool DrawBoutStripNums { get { return !m_bBlank; } }
        public bool DrawReferees { get { return !m_bBlank; } }
        public bool DrawFlags { get { return false; } }
        public bool DrawIncompleteBoutAffils { get { return false; } }
        public bool DrawInitialSeeds { get { return !m_bBlank; } }

        public Brush PreDrawBout(ElimBoutViewModel bout, int x, int y, bool editable, bool bFirstCol)
        {
            return null;
        }

        public Brush PreDrawCompetitor(CompetitorViewModel c)
        {
            return null;
        }

        #endregion
    }
}
