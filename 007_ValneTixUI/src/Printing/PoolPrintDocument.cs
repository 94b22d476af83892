using System.Collections.Generic;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Pool score sheets: for each pool a first page with the pool grid (and the bout order where
    /// it fits), then as many pages as the rest of the bout order needs. Built from blank sheet
    /// options it prints one empty sheet of the given pool size.
    /// </summary>
    internal class PoolPrintDocument : PrintDocument
    {
        private readonly List<PoolData> m_pools;
        private readonly BlankPoolSheetOptions m_blankOpts;
        private readonly string m_tournName;
        private readonly string m_eventName;
        private readonly string m_eventDate;
        private readonly string m_eventCode;

        private IPrintPoolRenderer m_renderer;
        private bool m_bPreview;
        private int m_poolIndex;
        private int m_nextBout;
        private int m_pageNum;

        public PoolPrintDocument(List<PoolData> pools, string tournName, string eventName, string eventDate, string eventCode)
        {
            m_pools = pools;
            m_tournName = tournName;
            m_eventName = eventName;
            m_eventDate = eventDate;
            m_eventCode = eventCode;
            PrintBouts = true;
            PrintTotalsCols = true;
            DocumentName = Strings.PoolPrintDocument_Pools;
        }

        public PoolPrintDocument(BlankPoolSheetOptions bpOpts)
        {
            m_blankOpts = bpOpts;
            PrintLandscape = bpOpts.Landscape;
            PrintTotalsCols = bpOpts.TotalCols;
            PrintBouts = true;
            DocumentName = Strings.PoolPrintDocument_PoolScoresheet;
        }

        public bool PrintLandscape { get; set; }
        public bool PrintRatings { get; set; }
        public bool PrintTotalsCols { get; set; }
        public bool PrintBouts { get; set; }
        public bool PrintBoutNums { get; set; }
        public bool PrintClubs { get; set; }
        public bool PrintFullClubNames { get; set; }
        public bool PrintDivisions { get; set; }
        public bool PrintCountries { get; set; }
        public bool PrintHandedness { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_renderer = PrintLandscape ? (IPrintPoolRenderer)new PrintPoolRendererLandscape(this) : new PrintPoolRendererPortrait(this);
            m_poolIndex = 0;
            m_nextBout = -1;
            m_pageNum = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            e.PageSettings.Landscape = PrintLandscape;
            base.OnQueryPageSettings(e);
        }

        /// <summary>
        /// The renderer returns the index of the next bout to print and the number of bouts; while
        /// bouts remain, the next page continues the bout order of the same pool.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (m_blankOpts == null && m_pools.Count == 0)
                return;

            m_renderer.Initialize(e, m_bPreview);
            m_pageNum++;

            (int next, int numBouts) res;
            if (m_blankOpts != null)
            {
                res = m_nextBout < 0 ? m_renderer.DrawBlankFirstPage(m_blankOpts)
                                     : m_renderer.DrawBlankBoutOrderPage(m_blankOpts, m_nextBout, m_pageNum);
            }
            else
            {
                PoolData pool = m_pools[m_poolIndex];
                res = m_nextBout < 0 ? m_renderer.DrawFirstPage(pool, m_tournName, m_eventName, m_eventDate, m_eventCode)
                                     : m_renderer.DrawBoutOrderPage(pool, m_nextBout, m_pageNum, m_eventName);
            }

            if (PrintBouts && res.next < res.numBouts)
            {
                m_nextBout = res.next;
                e.HasMorePages = true;
                return;
            }

            m_nextBout = -1;
            m_pageNum = 0;
            m_poolIndex++;
            e.HasMorePages = m_blankOpts == null && m_poolIndex < m_pools.Count;
        }
    }
}
