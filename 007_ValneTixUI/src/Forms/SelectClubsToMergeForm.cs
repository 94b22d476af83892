using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks the duplicate club to merge away and the club it is merged into. The target list
    /// starts with an unattached entry, which merges the club into no club at all.
    /// </summary>
    internal class SelectClubsToMergeForm : Form, ILocalizable
    {
        public SelectClubsToMergeForm(List<FencingClub> clubs)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            foreach (FencingClub club in clubs)
            {
                // The presenter's list may hold a leading null for "no club"; only real clubs are offered.
                if (club == null)
                    continue;
                cbFrom.Items.Add(club);
                cbTo.Items.Add(club);
            }
            cbTo.Items.Insert(0, Strings.SelectClubsToMergeForm__Unattached_);
        }

        /// <summary>
        /// The club that is merged away.
        /// </summary>
        public FencingClub MergeFrom
        {
            get { return cbFrom.SelectedItem as FencingClub; }
        }

        /// <summary>
        /// The club merged into, or null for the unattached entry.
        /// </summary>
        public FencingClub MergeTo
        {
            get { return cbTo.SelectedItem as FencingClub; }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            if (MergeFrom == null || cbTo.SelectedIndex < 0 || MergeFrom == MergeTo)
            {
                UIUtil.ShowWarning(Strings.SelectClubsToMergeForm_Please_select_two_different_clubs_to_merge_);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private Label lblFrom;
        private Label lblTo;
        private ComboBox cbFrom;
        private ComboBox cbTo;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblFrom = new Label();
            this.lblTo = new Label();
            this.cbFrom = new ComboBox();
            this.cbTo = new ComboBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(12, 15);
            this.lblFrom.Size = new System.Drawing.Size(110, 20);
            this.lblFrom.Text = "Duplicate club:";
            // 
            // cbFrom
            // 
            this.cbFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFrom.Location = new System.Drawing.Point(128, 12);
            this.cbFrom.Size = new System.Drawing.Size(300, 21);
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(12, 45);
            this.lblTo.Size = new System.Drawing.Size(110, 20);
            this.lblTo.Text = "Merge into:";
            // 
            // cbTo
            // 
            this.cbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTo.Location = new System.Drawing.Point(128, 42);
            this.cbTo.Size = new System.Drawing.Size(300, 21);
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(272, 78);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(353, 78);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // SelectClubsToMergeForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(440, 113);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.cbFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.cbTo);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectClubsToMergeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.ClubDatabaseForm_Merge_Duplicate_Clubs;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
