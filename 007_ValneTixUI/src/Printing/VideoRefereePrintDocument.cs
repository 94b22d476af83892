/*
 * Prints a single-page grid for assigning officials to the elimination bouts of an event. It draws
 * a report header, then a title row and one row per bout, each cut into five cells: bout, strip,
 * referee, video referee and boom. OnBeginPrint must run before OnPrintPage, as PrintDocument
 * arranges, because it records whether the job is a preview. GetPageRectangle then uses that flag
 * to place the page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// The video round referee assignment form: a line for each bout from the round of 16 (or of
    /// 8) to the final, with the strip, the referee, the video referee and the boom operator.
    /// </summary>
    internal class VideoRefereePrintDocument : PrintDocument
    {
        private readonly FencingEvent m_event;
        private readonly bool m_bFrom16;
        /// <summary>
        /// Set in OnBeginPrint for each print job, so the same document can be previewed and then
        /// printed.
        /// </summary>
        private bool m_bPreview;

        public VideoRefereePrintDocument(FencingEvent ev, bool bFrom16)
        {
            m_event = ev;
            m_bFrom16 = bFrom16;
            DocumentName = Strings.VideoRefereePrintDocument_Video_Round_Ref_Assignments;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            RectangleF page = PrintUtil.GetPageRectangle(e, m_bPreview);
            // Without an event, the header carries only the title.
            ReportHeader hdr = m_event != null
                ? Report.GetEventReportHeader(Strings.VideoRefereePrintDocument_Video_Round_Ref_Assignments, null, m_event)
                : new ReportHeader(Strings.VideoRefereePrintDocument_Video_Round_Ref_Assignments, null, null);
            float y = PrintUtil.PrintDocumentHeader(gfx, hdr, page.Left, page.Top, page.Right, false);

            List<string> bouts = new List<string>();
            // With the round of 16 the list has 8 + 7 = 15 bouts; without it, 7: four round-of-8
            // bouts, two semifinals and the final.
            if (m_bFrom16)
            {
                bouts.AddRange(new[] { Strings.VideoRefereePrintDocument_Round16Bout1, Strings.VideoRefereePrintDocument_Round16Bout2,
                    Strings.VideoRefereePrintDocument_Round16Bout3, Strings.VideoRefereePrintDocument_Round16Bout4,
                    Strings.VideoRefereePrintDocument_Round16Bout5, Strings.VideoRefereePrintDocument_Round16Bout6,
                    Strings.VideoRefereePrintDocument_Round16Bout7, Strings.VideoRefereePrintDocument_Round16Bout8 });
            }
            bouts.AddRange(new[] { Strings.VideoRefereePrintDocument_Round8Bout1, Strings.VideoRefereePrintDocument_Round8Bout2,
                Strings.VideoRefereePrintDocument_Round8Bout3, Strings.VideoRefereePrintDocument_Round8Bout4,
                Strings.VideoRefereePrintDocument_Semifinal1, Strings.VideoRefereePrintDocument_Semifinal2,
                Strings.VideoRefereePrintDocument_Final });

            string[] titles = { "", Strings.General_Strip, Strings.General_Referee, Strings.General_Video, Strings.VideoRefereePrintDocument_Boom };
            // Fractions of the page width for the five columns; they add up to 1, so the grid
            // spans the whole width.
            float[] widths = { 0.2f, 0.1f, 0.25f, 0.25f, 0.2f };
            // The rows share the space left below the header, with one extra row for the titles,
            // and are capped at 44 units. With 15 bouts (16 rows) and 800 units left, 800 / 16 =
            // 50 is cut to 44; with 400 left each row gets 25. The grid shrinks rather than
            // running onto a second page.
            float rowHeight = System.Math.Min(44, (page.Bottom - y) / (bouts.Count + 1));
            Font boldFont = FTFonts.GetSansSerifFont(10, true);
            for (int r = 0; r <= bouts.Count; r++)
            {
                float x = page.Left;
                for (int c = 0; c < widths.Length; c++)
                {
                    RectangleF cell = new RectangleF(x, y, page.Width * widths[c], rowHeight);
                    // Row 0 is the title row. In the other rows only the first cell gets text, the
                    // bout name, and the rest stay blank.
                    string text = r == 0 ? titles[c] : (c == 0 ? bouts[r - 1] : "");
                    // The title row is outlined with the thick pen and bout rows with the thin
                    // one; the first column uses CenterY alignment, the rest CenterXY.
                    PrintUtil.DrawStringInBox(gfx, text, boldFont, cell, c == 0 ? FTStringAlign.CenterY : FTStringAlign.CenterXY, r == 0 ? FTPens.FatBlackPen : FTPens.ThinBlackPen);
                    x += cell.Width;
                }
                y += rowHeight;
            }
            e.HasMorePages = false;
        }
    }
}
