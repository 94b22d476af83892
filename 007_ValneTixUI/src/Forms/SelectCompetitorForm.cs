using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks a given number of competitors from a list (one by default).
    /// </summary>
    internal class SelectCompetitorForm : Form, ILocalizable
    {
        private readonly int m_numToSelect;
        private Label lblPrompt;
        private ListBox lbComps;
        private Button butOk;
        private Button butCancel;

        public SelectCompetitorForm(string prompt, IEnumerable<Competitor> comps, int numToSelect = 1)
        {
            m_numToSelect = numToSelect;
            InitializeComponent();
            FontFixer.FixFonts(this);
            lblPrompt.Text = prompt;
            lbComps.SelectionMode = numToSelect > 1 ? SelectionMode.MultiExtended : SelectionMode.One;
            foreach (Competitor c in comps.OrderBy(c => NameBuilder.BuildName(c, true)))
                lbComps.Items.Add(new ItemInList<Competitor>(c, NameBuilder.BuildName(c, true)));
            UpdateOk();
        }

        public Competitor SelectedCompetitor
        {
            get { return SelectedCompetitors.FirstOrDefault(); }
        }

        public List<Competitor> SelectedCompetitors
        {
            get { return lbComps.SelectedItems.Cast<ItemInList<Competitor>>().Select(i => i.Value).ToList(); }
        }

        private void UpdateOk()
        {
            butOk.Enabled = lbComps.SelectedItems.Count == m_numToSelect;
        }

        private void InitializeComponent()
        {
            lblPrompt = new Label { Dock = DockStyle.Top, Height = 36, Padding = new Padding(6) };
            lbComps = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            lbComps.SelectedIndexChanged += (s, e) => UpdateOk();
            lbComps.DoubleClick += (s, e) => { if (butOk.Enabled) DialogResult = DialogResult.OK; };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            butCancel = new Button { Text = Strings.Button_Cancel, DialogResult = DialogResult.Cancel };
            butOk = new Button { Text = Strings.Button_OK, DialogResult = DialogResult.OK };
            buttons.Controls.Add(butCancel);
            buttons.Controls.Add(butOk);

            SuspendLayout();
            Controls.Add(lbComps);
            Controls.Add(lblPrompt);
            Controls.Add(buttons);
            AcceptButton = butOk;
            CancelButton = butCancel;
            ClientSize = new System.Drawing.Size(360, 380);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SelectCompetitorForm";
            ResumeLayout(false);
        }
    }
}
