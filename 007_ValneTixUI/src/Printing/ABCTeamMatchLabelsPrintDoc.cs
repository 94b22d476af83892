/*
 * Prints labels for the team-match score sheets of a pool. The constructor builds one three-line
 * label per bout in the pool's bout order: a title, the bout line and the match's ID. Each page
 * lays the same labels out in a grid of 3 × 10 small or 2 × 5 large labels. The label type,
 * margins and page count come from static settings on PrintABCMatchLabelsForm, read when each page
 * prints.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Forms;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// Labels for the team match score sheets of a pool, one per match in bout order, on label
    /// sheets of small (3 x 10) or large (2 x 5) labels, shifted by the margins and repeated for
    /// the number of pages set in PrintABCMatchLabelsForm.
    /// </summary>
    internal class ABCTeamMatchLabelsPrintDoc : PrintDocument
    {
        /// <summary>
        /// Each entry holds three strings, drawn top to bottom in the three thirds of a label.
        /// </summary>
        private readonly List<string[]> m_labels = new List<string[]>();
        private bool m_bPreview;
        private int m_pageNum;

        public ABCTeamMatchLabelsPrintDoc(PoolData pd)
        {
            DocumentName = Strings.ABCTeamMatchLabelsPrintDoc_Pool_Match_Labels;

            FencingEvent ev = pd.ParentRound.ParentEvent;
            string title = string.Format(Strings.ABCTeamMatchLabelsPrintDoc__0___1___Round___2_, ev.ParentTournament.Name,
                EventNameBuilder.Build(ev), pd.ParentRound.RoundNum);
            // Bout numbers count from 1 in printing order, which can differ from the bouts' stored
            // numbering.
            int boutNum = 1;
            foreach (PoolBout bout in pd.GetOrderedBouts().Select(t => t.Item1))
            {
                string line = string.Format(Strings.ABCTeamMatchLabelsPrintDoc_Pool___0_____Bout___1_____2__vs__3__, pd.PoolNum, boutNum++,
                    NameBuilder.BuildName(bout.Competitor1, true), NameBuilder.BuildName(bout.Competitor2, true));
                // A bout with no team match gets an empty third line.
                string id = bout.ABCTeamMatch != null ? "ID# " + bout.ABCTeamMatch.QuickID : "";
                m_labels.Add(new[] { title, line, id });
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // Preview draws from the paper's corner and printing from the printable area's corner;
            // the flag is read in OnPrintPage.
            m_bPreview = e.PrintAction == PrintAction.PrintToPreview;
            // Reset at each print or preview run, so the page count starts again.
            m_pageNum = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Graphics gfx = e.Graphics;
            bool bSmall = PrintABCMatchLabelsForm.LabelType == 0;
            int cols = bSmall ? 3 : 2;
            int rows = bSmall ? 10 : 5;

            // Label sheets start at the paper's corner, half an inch down
            RectangleF sheet = new RectangleF(PrintABCMatchLabelsForm.LabelMarginX + 19, PrintABCMatchLabelsForm.LabelMarginY + 50,
                e.PageBounds.Width - 38, e.PageBounds.Height - 100);
            // When printing, the origin is the printable corner, so moving back by the hard
            // margins puts the labels where the preview shows them.
            if (!m_bPreview)
                sheet.Offset(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
            // In hundredths of an inch: on 850 × 1100 paper with zero margins the sheet is 812 ×
            // 1000, so small labels are about 270.7 × 100.
            float w = sheet.Width / cols;
            float h = sheet.Height / rows;
            Font titleFont = FTFonts.GetSansSerifFont(bSmall ? 6 : 9);
            Font lineFont = FTFonts.GetSansSerifFont(bSmall ? 7 : 11, true);

            // Only one sheet's worth is drawn, 30 small or 10 large labels; label 4 of a small
            // sheet lands in column 1, row 1.
            for (int i = 0; i < m_labels.Count && i < cols * rows; i++)
            {
                // Each label is inset 6 on the sides and 4 at top and bottom from its cell.
                RectangleF label = new RectangleF(sheet.Left + (i % cols) * w + 6, sheet.Top + (i / cols) * h + 4, w - 12, h - 8);
                float third = label.Height / 3;
                gfx.DrawString(m_labels[i][0], titleFont, Brushes.Black, new RectangleF(label.Left, label.Top, label.Width, third), FTStringAlign.CenterXY);
                PrintUtil.FitStringInRect(gfx, m_labels[i][1], lineFont, new RectangleF(label.Left, label.Top + third, label.Width, third), FTStringAlign.CenterXY);
                gfx.DrawString(m_labels[i][2], titleFont, Brushes.Black, new RectangleF(label.Left, label.Top + 2 * third, label.Width, third), FTStringAlign.CenterXY);
            }

            m_pageNum++;
            // Every page repeats the same labels; with LabelNumPages at 1 or less only one page
            // prints.
            e.HasMorePages = m_pageNum < PrintABCMatchLabelsForm.LabelNumPages;
        }
    }
}
