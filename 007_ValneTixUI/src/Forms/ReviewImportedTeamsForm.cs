/*
 * Lets the user page through a list of imported school teams and edit each one in place. The
 * constructor fills the division list and shows the starting team. After that, every move between
 * teams and the closing of the form first write the on-screen values back into the current team
 * object and then load the next one. The only state shared between these steps is the list and the
 * index of the team shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Steps through the school teams read by the roster import, one at a time, so the user can
    /// correct a team's details and choose whether it is imported. Changes go straight into the
    /// imported team objects.
    /// </summary>
    internal class ReviewImportedTeamsForm : Form, ILocalizable
    {
        private List<ImportedSchoolTeam> m_teams;
        /// <summary>
        /// A value of -1 means no team has been shown yet, so the first SaveTeam call writes
        /// nothing.
        /// </summary>
        private int m_index = -1;

        public ReviewImportedTeamsForm(List<Division> divs, List<ImportedSchoolTeam> teams, int startIndex, bool bUsesTeamPoints)
        {
            m_teams = teams;
            InitializeComponent();
            FontFixer.FixFonts(this);

            // The blank first entry stands for no division. Picking it makes SaveTeam store an
            // empty string rather than null.
            cbDivision.Items.Add("");
            cbDivision.Items.AddRange(divs.Where(d => d != null).Select(d => d.Abbreviation).ToArray());
            txtPoints.Enabled = bUsesTeamPoints;
            ShowTeam(startIndex);
        }

        private void ShowTeam(int index)
        {
            // Saving before m_index changes writes the edits into the team being left, not into
            // the team about to be shown.
            SaveTeam();
            m_index = index;
            ImportedSchoolTeam team = m_teams[index];
            lblTitle.Text = string.Format(Strings.ReviewImportedTeamsForm_Team__0__of__1_, index + 1, m_teams.Count);
            chkImport.Checked = team.Import;
            txtName.Text = team.SchoolName;
            txtAbbr.Text = team.SchoolAbbr;
            cbDivision.SelectedItem = team.DivDistrict ?? "";
            // A division that is not in the list leaves SelectedIndex at -1, so the blank entry is
            // chosen instead. Saving later then sets that team's division to "".
            if (cbDivision.SelectedIndex < 0)
                cbDivision.SelectedIndex = 0;
            txtCoach.Text = team.CoachName;
            txtPoints.Text = team.SeedingPoints.ToString();
            lbFencers.Items.Clear();
            foreach (ImportedSchoolFencer f in team.Fencers)
                lbFencers.Items.Add(f.LastName + ", " + f.FirstName + (f.IsLeftHanded ? " (" + Strings.General_Left + ")" : ""));
            butPrev.Enabled = index > 0;
            butNext.Enabled = index < m_teams.Count - 1;
        }

        private void SaveTeam()
        {
            if (m_index < 0)
                return;
            ImportedSchoolTeam team = m_teams[m_index];
            team.Import = chkImport.Checked;
            team.SchoolName = txtName.Text.Trim();
            team.SchoolAbbr = txtAbbr.Text.Trim();
            team.DivDistrict = cbDivision.SelectedItem as string;
            team.CoachName = txtCoach.Text.Trim();
            int points;
            // Text that does not parse, such as "12a", leaves the previous SeedingPoints
            // unchanged.
            if (int.TryParse(txtPoints.Text, out points))
                team.SeedingPoints = points;
        }

        private void butPrev_Click(object sender, EventArgs e)
        {
            ShowTeam(m_index - 1);
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            ShowTeam(m_index + 1);
        }

        private void ReviewImportedTeamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without this call, edits to the team on screen would be lost, because only
            // navigating otherwise saves them.
            SaveTeam();
        }

        #region Windows Form Designer generated code

        private Label lblTitle;
        private CheckBox chkImport;
        private TextBox txtName, txtAbbr, txtCoach, txtPoints;
        private ComboBox cbDivision;
        private ListBox lbFencers;
        private Button butPrev, butNext, butClose;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTitle = new Label();
            this.lblTitle.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Size = new System.Drawing.Size(300, 20);
            this.chkImport = new CheckBox();
            this.chkImport.Location = new System.Drawing.Point(320, 8);
            this.chkImport.Size = new System.Drawing.Size(150, 22);
            this.chkImport.Text = Strings.Button_Import;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.chkImport);
            this.txtName = Field<TextBox>(Strings.EditTeamForm_Name, 0);
            this.txtAbbr = Field<TextBox>(Strings.GridColumnHeader_ClubAbbr, 1);
            this.cbDivision = Field<ComboBox>(Strings.EditTeamForm_Division, 2);
            this.cbDivision.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txtCoach = Field<TextBox>(Strings.EditTeamForm_Captain, 3);
            this.txtPoints = Field<TextBox>(Strings.GridColumnHeader_TeamPoints, 4);
            this.lbFencers = new ListBox();
            this.lbFencers.Location = new System.Drawing.Point(12, 180);
            this.lbFencers.Size = new System.Drawing.Size(456, 120);
            this.Controls.Add(this.lbFencers);
            this.butPrev = new Button();
            this.butPrev.Location = new System.Drawing.Point(12, 310);
            this.butPrev.Size = new System.Drawing.Size(75, 25);
            this.butPrev.Text = Strings.Wizard_Back;
            this.butPrev.Click += new EventHandler(this.butPrev_Click);
            this.butNext = new Button();
            this.butNext.Location = new System.Drawing.Point(93, 310);
            this.butNext.Size = new System.Drawing.Size(75, 25);
            this.butNext.Text = Strings.Wizard_Next;
            this.butNext.Click += new EventHandler(this.butNext_Click);
            this.butClose = new Button();
            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(393, 310);
            this.butClose.Size = new System.Drawing.Size(75, 25);
            this.butClose.Text = Strings.Button_Close;
            this.Controls.Add(this.butPrev);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.butClose);
            // 
            // ReviewImportedTeamsForm
            // 
            this.AcceptButton = this.butClose;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(480, 345);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReviewImportedTeamsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.EditTeamForm_Title;
            this.FormClosing += new FormClosingEventHandler(this.ReviewImportedTeamsForm_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places a caption label and a new control of type T on the given row, 27 pixels per row.
        /// For example, row 2 puts the label at y 97 and the control at y 94.
        /// </summary>
        private T Field<T>(string title, int row) where T : Control, new()
        {
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(12, 43 + row * 27);
            lbl.Size = new System.Drawing.Size(110, 20);
            lbl.Text = title;
            T ctl = new T();
            ctl.Location = new System.Drawing.Point(128, 40 + row * 27);
            ctl.Size = new System.Drawing.Size(340, 21);
            this.Controls.Add(lbl);
            this.Controls.Add(ctl);
            return ctl;
        }

        #endregion
    }
}
