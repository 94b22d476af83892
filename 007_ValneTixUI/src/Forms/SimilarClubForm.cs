using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Lists clubs whose name or abbreviation is close to the one just entered, so the user can
    /// see a possible duplicate before keeping it. OK keeps the value, Cancel rejects it.
    /// </summary>
    internal class SimilarClubForm : Form, ILocalizable
    {
        public SimilarClubForm(IEnumerable<FencingClub> matches)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            foreach (FencingClub club in matches)
            {
                // Sub-items follow the column order: name, abbreviation, division, country, location.
                ListViewItem li = new ListViewItem(club.Name);
                li.SubItems.Add(club.Abbreviation);
                li.SubItems.Add(club.Division == null ? "" : club.Division.Abbreviation);
                li.SubItems.Add(club.Country == null ? "" : club.Country.Abbreviation);
                li.SubItems.Add(club.Location);
                lvMatches.Items.Add(li);
            }
        }

        #region Windows Form Designer generated code

        private Label lblInstructions;
        private ListView lvMatches;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lvMatches = new ListView();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(560, 40);
            this.lblInstructions.Text = Strings.SimilarClubForm_Instructions;
            // 
            // lvMatches
            // 
            this.lvMatches.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvMatches.Columns.Add(Strings.SimilarClubForm_ClubName, 200);
            this.lvMatches.Columns.Add(Strings.SimilarClubForm_ClubAbbreviation, 90);
            this.lvMatches.Columns.Add(Strings.SimilarClubForm_ClubDivision, 80);
            this.lvMatches.Columns.Add(Strings.SimilarClubForm_Country, 60);
            this.lvMatches.Columns.Add(Strings.SimilarClubForm_ClubLocation, 120);
            this.lvMatches.FullRowSelect = true;
            this.lvMatches.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvMatches.Location = new System.Drawing.Point(12, 52);
            this.lvMatches.Size = new System.Drawing.Size(560, 200);
            this.lvMatches.View = View.Details;
            // 
            // butOk
            // 
            this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Location = new System.Drawing.Point(416, 262);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(497, 262);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // SimilarClubForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(584, 297);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lvMatches);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimilarClubForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.SimilarClubForm_Title;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
