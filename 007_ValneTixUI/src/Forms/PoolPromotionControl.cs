using System;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks how many competitors the pools promote (shown also as a percentage of the field) and
    /// whether ties at the cut are fenced off (barrage), where the rules allow it.
    /// </summary>
    internal class PoolPromotionControl : UserControl
    {
        private readonly Label lblNumComps = new Label();
        private readonly NumericUpDown numPromote = new NumericUpDown();
        private readonly Label lblPercent = new Label();
        private readonly CheckBox chkBarrage = new CheckBox();
        private int m_numComps;

        public PoolPromotionControl()
        {
            lblNumComps.Location = new Point(0, 4);
            lblNumComps.Size = new Size(260, 18);
            numPromote.Location = new Point(0, 26);
            numPromote.Size = new Size(70, 20);
            numPromote.ValueChanged += (s, e) => UpdatePercent();
            lblPercent.Location = new Point(76, 28);
            lblPercent.Size = new Size(80, 18);
            chkBarrage.Location = new Point(160, 26);
            chkBarrage.Size = new Size(100, 20);
            chkBarrage.Text = "Barrage";
            Controls.AddRange(new Control[] { lblNumComps, numPromote, lblPercent, chkBarrage });
            Size = new Size(264, 50);
        }

        public void Initialize(int numComps, int numToPromote, bool bBarrage, bool bAllowBarrage)
        {
            m_numComps = numComps;
            lblNumComps.Text = string.Format(Strings.PoolPromotionControl_NumCompetitors, numComps);
            numPromote.Minimum = 0;
            numPromote.Maximum = Math.Max(numComps, numToPromote);
            numPromote.Value = numToPromote;
            chkBarrage.Checked = bBarrage && bAllowBarrage;
            chkBarrage.Enabled = bAllowBarrage;
            UpdatePercent();
        }

        public int NumToPromote
        {
            get { return (int)numPromote.Value; }
        }

        public bool Barrage
        {
            get { return chkBarrage.Checked; }
        }

        private void UpdatePercent()
        {
            lblPercent.Text = m_numComps > 0 ? string.Format("({0:0.#}%)", 100.0 * (double)numPromote.Value / m_numComps) : "";
        }
    }
}
