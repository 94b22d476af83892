/*
 * Prints a one-page staff list for a tournament from text given to the constructor: a title block,
 * then label-and-names entries whose labels use FIE or non-FIE wording according to the
 * tournament's authority. OnPrintPage threads a running y position through DrawText and DrawEntry.
 * Each of them draws at y and returns the y for the next item, so the order of the calls is the
 * top-to-bottom order on the page.
 */
using System.Drawing;
using System.Drawing.Printing;
using ValneTix.Model.Core;
using Strings = ValneTix.UI.Properties.Strings;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// One page listing the officials of a tournament: the bout committee (the Directoire
    /// Technique under FIE rules), the referee assigners and the FIE observer.
    /// </summary>
    class TournamentStaffPrintDoc : PrintDocument
    {
        private readonly Tournament m_tourn;
        /// <summary>
        /// The name texts are kept as given and drawn unchanged. A null or empty text prints as a
        /// dash, except the observer, which is then left out.
        /// </summary>
        private readonly string m_chair;
        private readonly string m_staff;
        private readonly string m_assigners;
        private readonly string m_observer;

        public TournamentStaffPrintDoc(Tournament t, string chair, string staff, string assigners, string observer)
        {
            m_tourn = t;
            m_chair = chair;
            m_staff = staff;
            m_assigners = assigners;
            m_observer = observer;
            DocumentName = Strings.TournamentStaffPrintDoc_Tournament_Staff;
        }

        protected override void OnPrintPage(PrintPageEventArgs ppea)
        {
            Graphics g = ppea.Graphics;
            RectangleF rc = ppea.MarginBounds;
            float y = rc.Top;

            y = DrawText(g, m_tourn.Name, 16, true, rc, y);
            y = DrawText(g, Strings.TournamentStaffPrintDoc_Tournament_Staff, 14, true, rc, y) + 20;

            // Read at print time, so changing the authority between construction and printing
            // changes the labels.
            bool bFIE = m_tourn.Authority.UseFIERules;
            y = DrawText(g, bFIE ? Strings.TournamentStaffPrintDoc_Directoire_Technique : Strings.TournamentStaffPrintDoc_Bout_Committee,
                13, true, rc, y) + 6;
            y = DrawEntry(g, bFIE ? Strings.TournamentStaffPrintDoc_President : Strings.TournamentStaffPrintDoc_BC_Chair, m_chair, rc, y);
            y = DrawEntry(g, bFIE ? Strings.TournamentStaffPrintDoc_Members : Strings.TournamentStaffPrintDoc_BC_Staff, m_staff, rc, y);
            y = DrawEntry(g, bFIE ? Strings.TournamentStaffPrintDoc_Refereeing_Delegate : Strings.TournamentStaffPrintDoc_Referee_Assigners,
                m_assigners, rc, y);
            // The observer is the last entry, so the y it returns is not needed.
            if (!string.IsNullOrEmpty(m_observer))
                DrawEntry(g, Strings.TournamentStaffPrintDoc_FIE_Observer, m_observer, rc, y);

            // Everything goes on one page; nothing here continues onto a second page.
            ppea.HasMorePages = false;
        }

        private static float DrawText(Graphics g, string text, float size, bool bBold, RectangleF rc, float y)
        {
            Font f = FTFonts.GetSansSerifFont(size, bBold);
            RectangleF rcText = new RectangleF(rc.Left, y, rc.Width, rc.Bottom - y);
            g.DrawString(text ?? "", f, Brushes.Black, rcText);
            // The height is measured at the width the text was drawn in, so a title that wraps to
            // two lines moves y down by both lines, plus a 4-unit gap.
            return y + g.MeasureString(text ?? "", f, (int)rc.Width).Height + 4;
        }

        /// <summary>
        /// The label on the left, the names (one a line, as typed) indented beside it.
        /// </summary>
        private static float DrawEntry(Graphics g, string label, string names, RectangleF rc, float y)
        {
            Font fLabel = FTFonts.GetSansSerifFont(11, true);
            Font fNames = FTFonts.GetSansSerifFont(11);
            // The label takes the left third of the width and the names the other two thirds.
            float labelWidth = rc.Width / 3;
            g.DrawString(label, fLabel, Brushes.Black, new RectangleF(rc.Left, y, labelWidth, rc.Bottom - y));
            string text = string.IsNullOrEmpty(names) ? "-" : names;
            g.DrawString(text, fNames, Brushes.Black, new RectangleF(rc.Left + labelWidth, y, rc.Width - labelWidth, rc.Bottom - y));
            // The taller of the two columns sets the row height, so a label or name list that
            // wraps does not overlap the next entry; 10 units of space follow.
            float h = System.Math.Max(g.MeasureString(label, fLabel, (int)labelWidth).Height,
                g.MeasureString(text, fNames, (int)(rc.Width - labelWidth)).Height);
            return y + h + 10;
        }
    }
}
