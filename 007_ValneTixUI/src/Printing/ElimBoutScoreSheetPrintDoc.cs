/*
 * Prints elimination score sheets three to a portrait page, drawing each through a
 * TraditionalElimBoutScoreSheetRenderer. m_nextSheet advances across OnPrintPage calls. The
 * blank-sheet constructor fills the list with three nulls, giving one page of blank sheets. When
 * appeals are requested, a video appeal page follows once every sheet is out. OnBeginPrint resets
 * the cursor and the appeal flag, so a print after a preview starts over.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Elimination bout score sheets, three to a page: the sheets of the given bouts, or one page
    /// of blank sheets of a sheet type (optionally followed by a blank video appeal page).
    /// </summary>
    internal class ElimBoutScoreSheetPrintDoc : PrintDocument
    {
        private const int kSheetsPerPage = 3;

        // Height of a drawn sheet (its vertical bar code runs this long)
        private const float kSheetHeight = 250f;

        private readonly ElimBoutScoreSheetRendererBase m_renderer;
        private readonly List<EliminationBout> m_bouts;
        private readonly bool m_bAppeals;
        private bool m_bPreview;
        private int m_nextSheet;
        private bool m_bAppealPageNext;

        public ElimBoutScoreSheetPrintDoc(EliminationRound er, IEnumerable<EliminationBout> bouts, ScoreSheetScoreBoxType boxType)
        {
            m_renderer = new TraditionalElimBoutScoreSheetRenderer(er, er.ScoreSheet, boxType);
            m_bouts = bouts.ToList();
            // The bouts have already been copied into a new list, so reversing it leaves the
            // caller's sequence unchanged.
            if (ElimBoutPrintOptions.ReversePages)
                m_bouts.Reverse();
            DocumentName = Strings.ElimBoutScoreSheetPrintDoc_BoutScoresheets;
        }

        public ElimBoutScoreSheetPrintDoc(ScoreSheetType ssType, ScoreSheetScoreBoxType boxType, bool bAppeals)
        {
            m_renderer = new TraditionalElimBoutScoreSheetRenderer(null, ssType, boxType);
            // The null entries count as bouts, so bHaveBout is true for each and the renderer
            // draws a blank sheet.
            m_bouts = Enumerable.Repeat<EliminationBout>(null, kSheetsPerPage).ToList();
            m_bAppeals = bAppeals;
            DocumentName = Strings.ElimBoutScoreSheetPrintDoc_BoutScoresheets;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_nextSheet = 0;
            m_bAppealPageNext = false;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // Forces portrait before the base handler runs, whatever the page settings held.
            e.PageSettings.Landscape = false;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (m_bAppealPageNext)
            {
                // The appeal page is printed on its own and ends the document.
                new TeamMatchVideoAppealPageRenderer(null, "", m_bPreview).RenderVideo(e, false);
                e.HasMorePages = false;
                return;
            }

            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // Each slot is a third of the page. The form height is capped at kSheetHeight and
            // leaves 24 below for the cut line. A page 1000 high gives slots of 333.3 and forms of
            // min(309.3, 250) = 250.
            float sheetHeight = page.Height / kSheetsPerPage;
            for (int i = 0; i < kSheetsPerPage; i++)
            {
                bool bHaveBout = m_nextSheet < m_bouts.Count;
                // Once the bouts run out the page stops here, unless blank slips are wanted. In
                // that case the remaining slots get sheets with a null bout.
                if (!bHaveBout && !ElimBoutPrintOptions.FillPageWithBlankSlips)
                    break;

                RectangleF formRect = new RectangleF(page.Left, page.Top + i * sheetHeight, page.Width, System.Math.Min(sheetHeight - 24, kSheetHeight));
                m_renderer.DrawBout(e.Graphics, bHaveBout ? m_bouts[m_nextSheet] : null, null, formRect);
                // A dashed cut line sits 8 above the top of the next slot; none is drawn after the
                // last slot.
                if (i < kSheetsPerPage - 1)
                    e.Graphics.DrawLine(FTPens.ThinGrayDashedPen, page.Left, page.Top + (i + 1) * sheetHeight - 8, page.Right, page.Top + (i + 1) * sheetHeight - 8);
                if (bHaveBout)
                    m_nextSheet++;
            }

            // The appeal page is only set up after the page that prints the last sheet. Three
            // blank sheets fill page 1, and the appeal page becomes page 2.
            m_bAppealPageNext = m_bAppeals && m_nextSheet >= m_bouts.Count;
            e.HasMorePages = m_nextSheet < m_bouts.Count || m_bAppealPageNext;
        }
    }
}
