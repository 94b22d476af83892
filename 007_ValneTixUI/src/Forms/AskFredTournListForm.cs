using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Lists the tournaments fetched from AskFRED, newest first, for the user to pick one.
    /// </summary>
    internal class AskFredTournListForm : Form, ILocalizable
    {
        private FredTournament m_tourn;

        private Label lblInstructions;
        private ListView lvTournaments;
        private ColumnHeader colName;
        private ColumnHeader colDates;
        private Button butOk;
        private Button butCancel;

        public AskFredTournListForm(IEnumerable<FredTournament> tourneys)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            foreach (FredTournament ft in tourneys.OrderByDescending(t => t.StartDate))
            {
                ListViewItem item = new ListViewItem(ft.Name);
                item.SubItems.Add(ft.Dates);
                item.Tag = ft;
                lvTournaments.Items.Add(item);
            }
        }

        /// <summary>
        /// The chosen tournament; set only when the dialog closes with OK.
        /// </summary>
        public FredTournament Tournament
        {
            get { return m_tourn; }
        }

        private void lvTournaments_SelectedIndexChanged(object sender, EventArgs e)
        {
            butOk.Enabled = lvTournaments.SelectedItems.Count == 1;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            if (lvTournaments.SelectedItems.Count != 1)
                return;
            m_tourn = (FredTournament)lvTournaments.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lvTournaments = new ListView();
            this.colName = new ColumnHeader();
            this.colDates = new ColumnHeader();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblInstructions.AutoSize = true;
            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Text = "Select the tournament to import:";

            this.colName.Text = "Tournament";
            this.colName.Width = 300;
            this.colDates.Text = "Location / dates";
            this.colDates.Width = 160;
            this.lvTournaments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvTournaments.Columns.AddRange(new ColumnHeader[] { this.colName, this.colDates });
            this.lvTournaments.FullRowSelect = true;
            this.lvTournaments.HideSelection = false;
            this.lvTournaments.Location = new System.Drawing.Point(12, 30);
            this.lvTournaments.MultiSelect = false;
            this.lvTournaments.Size = new System.Drawing.Size(480, 260);
            this.lvTournaments.View = View.Details;
            this.lvTournaments.SelectedIndexChanged += new EventHandler(this.lvTournaments_SelectedIndexChanged);
            this.lvTournaments.DoubleClick += new EventHandler(this.butOk_Click);

            this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOk.Enabled = false;
            this.butOk.Location = new System.Drawing.Point(336, 300);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(417, 300);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(504, 335);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lvTournaments);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.MinimizeBox = false;
            this.Name = "AskFredTournListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AskFRED";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
