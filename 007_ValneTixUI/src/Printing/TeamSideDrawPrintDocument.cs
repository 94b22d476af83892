/*
 * Prints one portrait page that shows a report header and a two-column table of string pairs. The
 * table starts with two shaded heading cells, "123" and "456", followed by one bordered row per
 * tuple, with Item1 on the left and Item2 on the right. OnBeginPrint records whether the run is a
 * preview, and OnPrintPage uses that flag to get the page rectangle from PrintUtil.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    class TeamSideDrawPrintDocument : PrintDocument
    {
        /// <summary>
        /// Set in OnBeginPrint before any page is drawn, then passed to PrintUtil.GetPageRectangle
        /// so preview and real printing can get different page bounds.
        /// </summary>
        private bool m_bPreview;
        ReportHeader m_header;
        List<Tuple<string, string>> m_matches;

        public TeamSideDrawPrintDocument(List<Tuple<string, string>> matches, ReportHeader header)
        {
            DocumentName = header.Title;
            m_matches = matches;
            m_header = header;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            if (e.PrintAction == PrintAction.PrintToPreview)
            {
                // This mode lets the preview know to display properly.
                m_bPreview = true;
            }
            else
            {
                m_bPreview = false;
            }
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs ev)
        {
            // Forces portrait on every page before the base handler runs, so the two half-width
            // columns always split the narrower page width.
            ev.PageSettings.Landscape = false;
            base.OnQueryPageSettings(ev);
        }

        protected override void OnPrintPage(PrintPageEventArgs ppea)
        {
            RectangleF rcPage = PrintUtil.GetPageRectangle(ppea, m_bPreview);

            RectangleF rcPos;
            //
            // DRAW HEADER
            //
            float fTop = PrintUtil.PrintDocumentHeader(ppea.Graphics,
                m_header, rcPage.Left, rcPage.Y, rcPage.Right, false, true);

            // Leaves a 16-unit gap between the header's bottom edge and the table.
            fTop += 16;

            // Left
            rcPos = new RectangleF(
                rcPage.Left, fTop, rcPage.Width / 2, 50);
            // Right
            RectangleF rcPos2 = new RectangleF(
                rcPage.Left + rcPage.Width / 2, fTop, rcPage.Width / 2, 50);

            // mark side area gray
            ppea.Graphics.FillRectangle(Brushes.LightGray, rcPos.X, rcPos.Y, rcPos.Width, rcPos.Height);
            ppea.Graphics.FillRectangle(Brushes.LightGray, rcPos2.X, rcPos.Y, rcPos.Width, rcPos.Height);

            // draw borders
            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, rcPos.X, rcPos.Y, rcPos.Width, rcPos.Height);
            ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, rcPos2.X, rcPos2.Y, rcPos2.Width, rcPos2.Height);

            PrintUtil.DrawStringInRect(ppea.Graphics, false, "123", rcPos, 32, true, false, FTStringAlign.CenterXY, true);
            PrintUtil.DrawStringInRect(ppea.Graphics, false, "456", rcPos2, 32, true, false, FTStringAlign.CenterXY, true);

            foreach (Tuple<string, string> match in this.m_matches)
            {
                // Moves down one 50-unit row before drawing, so the first tuple lands directly
                // under the heading cells. For example, the third tuple is drawn at fTop + 150.
                rcPos.Offset(0, rcPos.Height);
                rcPos2.Offset(0, rcPos2.Height);
                PrintUtil.DrawStringInRect(ppea.Graphics, false, match.Item1, rcPos, 32, false, false, FTStringAlign.CenterXY, true);
                PrintUtil.DrawStringInRect(ppea.Graphics, false, match.Item2, rcPos2, 32, false, false, FTStringAlign.CenterXY, true);

                // draw borders
                ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, rcPos.X, rcPos.Y, rcPos.Width, rcPos.Height);
                ppea.Graphics.DrawRectangle(FTPens.ThinBlackPen, rcPos2.X, rcPos2.Y, rcPos2.Width, rcPos2.Height);
            }

            // Everything is drawn on this one page, so rows that run past the bottom are not
            // carried to another page.
            ppea.HasMorePages = false;
        }
    }
}
