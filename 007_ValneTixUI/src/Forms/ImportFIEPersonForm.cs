using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.DBSync;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Lists the people read from an FIE XML file, all checked at first, so the user can choose
    /// which fencers (or referees) to import. SelectedPeople holds the checked ones after OK.
    /// </summary>
    internal class ImportFIEPersonForm : Form, ILocalizable
    {
        private bool m_bReferees;

        /// <summary>
        /// clubs, when given, supplies the club names shown for the people.
        /// </summary>
        public ImportFIEPersonForm(List<ExternalPerson> people, bool bReferees, IEnumerable<ExternalClub> clubs)
        {
            m_bReferees = bReferees;
            InitializeComponent();
            FontFixer.FixFonts(this);

            if (bReferees)
            {
                this.Text = Strings.ImportFIEPersonForm_Import_Referees_from_FIE_XML;
                lblInstructions.Text = Strings.ImportFIEPersonForm_Select_the_referee_s__to_import;
            }

            // Rows are sorted by last name, then first name, whatever the input order;
            // SelectedPeople returns them in this order.
            foreach (ExternalPerson p in people.OrderBy(pp => pp.LastName).ThenBy(pp => pp.FirstName))
            {
                // This is a linear search for each person, matching on Club1ID. With no clubs, or
                // no match, the club column is blank.
                ExternalClub club = clubs == null ? null : clubs.FirstOrDefault(c => c.ID == p.Club1ID);
                ListViewItem li = new ListViewItem(p.LastName);
                li.SubItems.Add(p.FirstName);
                li.SubItems.Add(p.CountryAbbr);
                // An unknown gender or birth date is shown blank.
                li.SubItems.Add(p.IsMale.HasValue ? (p.IsMale.Value ? Strings.General_Male : Strings.General_Female) : "");
                li.SubItems.Add(p.BirthDate.HasValue ? p.BirthDate.Value.ToShortDateString() : "");
                li.SubItems.Add(club == null ? "" : club.Name);
                // Every row starts checked, matching chkAll's initial Checked state.
                li.Checked = true;
                // Tag carries the person, so SelectedPeople reads the choice straight from the
                // checked rows.
                li.Tag = p;
                lvPeople.Items.Add(li);
            }
        }

        public List<ExternalPerson> SelectedPeople
        {
            // Each read builds a new list from the rows checked at that moment.
            get { return lvPeople.CheckedItems.Cast<ListViewItem>().Select(li => (ExternalPerson)li.Tag).ToList(); }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // At least one person must be checked; otherwise the form stays open.
            if (lvPeople.CheckedItems.Count == 0)
            {
                UIUtil.ShowWarning(m_bReferees ? Strings.ImportFIEPersonForm_No_referees_are_selected_for_importing_
                    : Strings.ImportFIEPersonForm_No_fencers_are_selected_for_importing_);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a single row does not clear chkAll; only this box sets every row at once.
            foreach (ListViewItem li in lvPeople.Items)
                li.Checked = chkAll.Checked;
        }

        #region Windows Form Designer generated code

        private Label lblInstructions;
        private ListView lvPeople;
        private CheckBox chkAll;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lvPeople = new ListView();
            this.chkAll = new CheckBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(600, 20);
            this.lblInstructions.Text = "Select the fencer(s) to import";
            // 
            // lvPeople
            // 
            this.lvPeople.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvPeople.CheckBoxes = true;
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_LastName, 140);
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_FirstName, 120);
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_Country, 60);
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_Gender, 60);
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_Born, 80);
            this.lvPeople.Columns.Add(Strings.GridColumnHeader_Club, 140);
            this.lvPeople.FullRowSelect = true;
            this.lvPeople.Location = new System.Drawing.Point(12, 32);
            this.lvPeople.Size = new System.Drawing.Size(620, 340);
            this.lvPeople.View = View.Details;
            // 
            // chkAll
            // 
            this.chkAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkAll.Checked = true;
            this.chkAll.Location = new System.Drawing.Point(12, 382);
            this.chkAll.Size = new System.Drawing.Size(200, 22);
            this.chkAll.Text = "All";
            this.chkAll.CheckedChanged += new EventHandler(this.chkAll_CheckedChanged);
            // 
            // butOk
            // 
            this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butOk.Location = new System.Drawing.Point(476, 380);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(557, 380);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // ImportFIEPersonForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(644, 415);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lvPeople);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.MinimizeBox = false;
            this.Name = "ImportFIEPersonForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.RegRoundControl_Import_FIE_XML;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
