/*
 * Passes page drawing to an ElimTreePrinter, built over either the given tableau view model or a
 * new blank one of the given size. The document itself only tracks the preview flag and the page
 * index. It sets each page's orientation from the render parameters and asks for pages until the
 * index reaches the printer's page count.
 */
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Presenters;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Prints an elimination tableau, or a blank one of a given size, in the layout of the render
    /// parameters (portrait or landscape, so many tables and lines a page).
    /// </summary>
    internal class ElimTreePrintDocument : PrintDocument
    {
        private readonly ElimTreePrinter m_printer;
        private readonly bool m_bLandscape;
        private bool m_bPreview;
        private int m_pageIndex;

        public ElimTreePrintDocument(ElimTreeViewModel tree, ElimTreePrinterRenderParams renderParams, bool bRefTableau)
        {
            m_printer = new ElimTreePrinter(tree, renderParams, bRefTableau, false);
            m_bLandscape = renderParams.Landscape;
            DocumentName = Strings.ElimTreePrintDocument_EliminationTableau;
        }

        public ElimTreePrintDocument(int size, ElimTreePrinterRenderParams renderParams)
        {
            // The last argument is true here and false in the other constructor; it marks the
            // blank-tableau case for the printer.
            m_printer = new ElimTreePrinter(new ElimTreeViewModel(size), renderParams, false, true);
            m_bLandscape = renderParams.Landscape;
            DocumentName = Strings.ElimTreePrintDocument_EliminationTableau;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            m_pageIndex = 0;
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            // The orientation comes from the render parameters on every page, overriding any
            // orientation in the page settings.
            e.PageSettings.Landscape = m_bLandscape;
            base.OnQueryPageSettings(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // With no pages to print, HasMorePages stays false, so output is one empty page.
            if (m_printer.NumPages == 0)
                return;

            RectangleF bounds = PrintUtil.GetPageRectangle(e, m_bPreview);
            m_printer.PrintPage(e.Graphics, bounds, m_pageIndex);
            m_pageIndex++;
            // The index is reset in OnBeginPrint, so a preview followed by a print starts again at
            // page 0.
            e.HasMorePages = m_pageIndex < m_printer.NumPages;
        }
    }
}
