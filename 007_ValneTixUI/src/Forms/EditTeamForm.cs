/*
 * Fills its fields from the presenter's Team and shows the members in a list view whose item Tags
 * hold the Person objects. Adding members and editing a member go through the presenter, which
 * calls back AddFencersToGrid, ConfirmAddFencerAlreadyOnTeam, EditPersonDetails and
 * UpdatePersonAfterEdit. Removal only changes the list view. On OK the members are read back from
 * it, then validated, and the name, affiliations, captain and members are written. OnAcceptChanges
 * runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Edits a team of a team event, or makes a new one when no team is given: its name, club,
    /// affiliations, captain, team points or rank and its members. OK validates and saves; a new
    /// team is then in Team, ready to be added to the event.
    /// </summary>
    internal class EditTeamForm : FTForm, IEditTeamView, ILocalizable
    {
        private EditTeamPresenter m_pres;
        private IAuthorityData m_authData;

        public EditTeamForm(IUnitOfWork uow, Team t, TeamEvent ev, long tournID)
        {
            // The default team name string is handed to the presenter with the preferred country,
            // division and club.
            m_pres = new EditTeamPresenter(this, uow, t, ev, tournID, UIPreferences.DefaultCountryAbbr,
                UIPreferences.DefaultDivisionAbbr, UIPreferences.DefaultClubID, Strings.EditTeamForm_DefaultTeamName);
            SetPresenter(m_pres);
            // The authority data is passed on to the new-club and add-fencer dialogs.
            m_authData = AuthDataFactory.GetAuthData(ev.Authority);

            InitializeComponent();
            FontFixer.FixFonts(this);

            Team team = m_pres.Team;
            txtName.Text = team.Name;
            txtCaptain.Text = team.Captain;
            FillClubList();
            SelectOrFirst(cbClub, team.Club1);
            cbDivision.Items.Add("");
            cbDivision.Items.AddRange(m_pres.OnGetDivisions(ev.Authority).Where(d => d != null).ToArray());
            SelectOrFirst(cbDivision, team.Division);
            cbCountry.Items.Add("");
            cbCountry.Items.AddRange(m_pres.OnGetCountries(false).Where(c => c != null).ToArray());
            SelectOrFirst(cbCountry, team.Country);

            txtPoints.Text = team.TeamPoints.ToString();
            // Points and rank are editable only when the event's seeding uses them, and
            // butOk_Click sends them only when enabled.
            txtPoints.Enabled = ev.SeedStrategy.UsesTeamPoints;
            txtRank.Text = team.TeamRank.ToString();
            txtRank.Enabled = ev.SeedStrategy.UsesTeamRank;

            AddFencersToGrid(team.GetAllPeople(false).ToList());
            // Once the team has fenced, its members are fixed.
            if (!m_pres.CanChangeFencers)
            {
                butAddMembers.Enabled = false;
                butRemove.Enabled = false;
                lblMembers.Text = Strings.EditTeamForm_CantChangeFencers;
            }
        }

        /// <summary>
        /// The team edited, or the new team once OK was pressed.
        /// </summary>
        public Team Team
        {
            get { return m_pres.Team; }
        }

        private static void SelectOrFirst(ComboBox cb, object item)
        {
            cb.SelectedItem = item;
            if (cb.SelectedIndex < 0)
                cb.SelectedIndex = 0;
        }

        private void FillClubList()
        {
            cbClub.Items.Clear();
            cbClub.Items.Add("");
            cbClub.Items.AddRange(m_pres.OnGetClubs().Where(c => c != null).ToArray());
        }

        /// <summary>
        /// Rebuilt from the list view on each read, in display order; every item's Tag must be a
        /// Person, as SetItem sets it.
        /// </summary>
        private List<Person> Members
        {
            get { return lvMembers.Items.Cast<ListViewItem>().Select(li => (Person)li.Tag).ToList(); }
        }

        /// <summary>
        /// Clears and rebuilds the columns, so the same call fills a new row and refreshes a row
        /// after its person was edited.
        /// </summary>
        private static void SetItem(ListViewItem li, Person per)
        {
            li.SubItems.Clear();
            li.Text = NameBuilder.MakeLongName(per);
            li.SubItems.Add(per.IsMale ? Strings.General_Male : Strings.General_Female);
            li.SubItems.Add(per.Club1 == null ? "" : per.Club1.Name);
            li.Tag = per;
        }

        #region Buttons

        private void butNewClub_Click(object sender, EventArgs e)
        {
            m_pres.OnNewClub();
        }

        private void butAddMembers_Click(object sender, EventArgs e)
        {
            // Remaining places on the team, never below zero: a maximum of 4 with 3 listed gives
            // 1, and with 5 listed gives 0.
            int room = Math.Max(0, m_pres.CurEvent.MaxTeamMembers - lvMembers.Items.Count);
            using (AddFencerForm dlg = new AddFencerForm(m_pres.UnitOfWork, m_pres.CurEvent, m_pres.Tournament.ID, room, m_authData,
                cbClub.SelectedItem as FencingClub, cbDivision.SelectedItem as Division, cbCountry.SelectedItem as Country))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    m_pres.OnAddFencers(dlg.FencersToAdd, Members);
            }
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            if (lvMembers.CheckedItems.Count == 0)
            {
                UIUtil.ShowWarning(Strings.EditTeamForm_NoCheckedForRemove);
                return;
            }
            // The checked items are copied first because removing from the collection being
            // enumerated would throw.
            foreach (ListViewItem li in lvMembers.CheckedItems.Cast<ListViewItem>().ToList())
                lvMembers.Items.Remove(li);
        }

        private void lvMembers_DoubleClick(object sender, EventArgs e)
        {
            // Only a single selection is edited; the list item goes along as the argument later
            // given to UpdatePersonAfterEdit.
            if (lvMembers.SelectedItems.Count == 1)
                m_pres.OnEditPerson((Person)lvMembers.SelectedItems[0].Tag, lvMembers.SelectedItems[0]);
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            float points, rank;
            // Text that does not parse counts as 0.
            if (!float.TryParse(txtPoints.Text, out points))
                points = 0f;
            if (!float.TryParse(txtRank.Text, out rank))
                rank = 0f;
            List<Person> members = Members;
            try
            {
                m_pres.OnValidateTeamName(name);
                m_pres.OnValidateFencers(members);
                // Disabled fields are not sent, so their stored values stay as they were.
                if (txtPoints.Enabled)
                    m_pres.OnSetTeamPoints(points);
                if (txtRank.Enabled)
                    m_pres.OnSetTeamRank(rank);
            }
            catch (FTValidationException fte)
            {
                UIUtil.ShowValidationError(fte);
                return;
            }

            Team t = m_pres.Team;
            m_pres.OnSetTeamName(name);
            t.SetClub(cbClub.SelectedItem as FencingClub);
            t.SetDivision(cbDivision.SelectedItem as Division);
            t.SetCountry(cbCountry.SelectedItem as Country);
            t.Captain = txtCaptain.Text.Trim();
            // An empty dictionary is passed as the second argument.
            m_pres.OnSetTeamFencers(members, new Dictionary<Person, string>());
            m_pres.OnAcceptChanges();
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region IEditTeamView

        public long EditNewClub()
        {
            using (EditClubForm dlg = new EditClubForm(m_pres.UnitOfWork, 0, m_authData))
            {
                // Returns 0 when the club dialog is not closed with OK.
                return dlg.ShowDialog() == DialogResult.OK ? dlg.EditedClubID : 0;
            }
        }

        public void UpdateClubLists(FencingClub newClub)
        {
            FillClubList();
            SelectOrFirst(cbClub, newClub);
        }

        /// <summary>
        /// Yes returns true; No returns false with bCancel false; Cancel returns false and sets
        /// bCancel.
        /// </summary>
        public bool ConfirmAddFencerAlreadyOnTeam(Person per, out bool bCancel)
        {
            DialogResult res = MessageBox.Show(string.Format(Strings.EditTeamForm_AlreadyOnTeam, NameBuilder.MakeLongName(per)),
                Strings.EditTeamForm_AlreadyOnTeamTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            bCancel = res == DialogResult.Cancel;
            return res == DialogResult.Yes;
        }

        public void AddFencersToGrid(List<Person> people)
        {
            foreach (Person per in people)
            {
                ListViewItem li = new ListViewItem();
                SetItem(li, per);
                lvMembers.Items.Add(li);
            }
        }

        /// <summary>
        /// id is updated from the dialog even when it was cancelled; the return value tells whether
        /// OK was pressed.
        /// </summary>
        public bool EditPersonDetails(ref long id)
        {
            using (EditPersonForm dlg = new EditPersonForm(m_pres.UnitOfWork, id, m_pres.CurEvent.Authority, m_pres.Tournament))
            {
                DialogResult result = dlg.ShowDialog();
                id = dlg.EditedPersonID;
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// arg is the ListViewItem passed from the double-click handler.
        /// </summary>
        public void UpdatePersonAfterEdit(Person per, object arg)
        {
            SetItem((ListViewItem)arg, per);
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtName, txtCaptain, txtPoints, txtRank;
        private ComboBox cbClub, cbDivision, cbCountry;
        private Label lblMembers;
        private ListView lvMembers;
        private Button butNewClub, butAddMembers, butRemove, butOk, butCancel;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtName = Field<TextBox>(Strings.EditTeamForm_Name, 0);
            this.cbClub = Field<ComboBox>(Strings.EditTeamForm_Club, 1);
            this.cbDivision = Field<ComboBox>(Strings.EditTeamForm_Division, 2);
            this.cbCountry = Field<ComboBox>(Strings.EditTeamForm_Country, 3);
            this.txtCaptain = Field<TextBox>(Strings.EditTeamForm_Captain, 4);
            this.txtPoints = Field<TextBox>(Strings.GridColumnHeader_TeamPoints, 5);
            this.txtRank = Field<TextBox>(Strings.GridColumnHeader_TeamRank, 6);
            foreach (ComboBox cb in new ComboBox[] { cbClub, cbDivision, cbCountry })
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClub.Width = 180;
            this.butNewClub = NewButton(Strings.EditTeamForm_NewClub, 316, 38, 84, this.butNewClub_Click);
            // 
            // lblMembers, lvMembers: the team members, checked ones are removed by Remove
            // 
            this.lblMembers = new Label();
            this.lblMembers.Location = new System.Drawing.Point(420, 12);
            this.lblMembers.Size = new System.Drawing.Size(360, 20);
            this.lblMembers.Text = Strings.EditTeamForm_TeamMembers;
            this.lvMembers = new ListView();
            this.lvMembers.CheckBoxes = true;
            this.lvMembers.Columns.Add(Strings.GridColumnHeader_Name, 170);
            this.lvMembers.Columns.Add(Strings.GridColumnHeader_Gender, 60);
            this.lvMembers.Columns.Add(Strings.GridColumnHeader_Club, 120);
            this.lvMembers.FullRowSelect = true;
            this.lvMembers.Location = new System.Drawing.Point(420, 36);
            this.lvMembers.Size = new System.Drawing.Size(360, 170);
            this.lvMembers.View = View.Details;
            this.lvMembers.DoubleClick += new EventHandler(this.lvMembers_DoubleClick);
            this.Controls.Add(this.lblMembers);
            this.Controls.Add(this.lvMembers);
            this.butAddMembers = NewButton(Strings.EditTeamForm_AddMembers, 420, 212, 140, this.butAddMembers_Click);
            this.butRemove = NewButton(Strings.EditTeamForm_RemoveChecked, 566, 212, 140, this.butRemove_Click);
            this.butOk = NewButton(Strings.Button_OK, 624, 250, 75, this.butOk_Click);
            this.butCancel = NewButton(Strings.Button_Cancel, 705, 250, 75, null);
            this.butCancel.DialogResult = DialogResult.Cancel;
            // 
            // EditTeamForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(792, 287);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditTeamForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.EditTeamForm_Title;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a labelled control in the left column: label at x 12, control at x 128, rows 28
        /// pixels apart, so row 5 puts the control at y 152.
        /// </summary>
        private T Field<T>(string title, int row) where T : Control, new()
        {
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(12, 15 + row * 28);
            lbl.Size = new System.Drawing.Size(110, 20);
            lbl.Text = title;
            T ctl = new T();
            ctl.Location = new System.Drawing.Point(128, 12 + row * 28);
            ctl.Size = new System.Drawing.Size(272, 21);
            this.Controls.Add(lbl);
            this.Controls.Add(ctl);
            return ctl;
        }

        /// <summary>
        /// A null handler attaches no click event; the Cancel button relies on its DialogResult
        /// instead.
        /// </summary>
        private Button NewButton(string text, int x, int y, int width, EventHandler click)
        {
            Button but = new Button();
            but.Location = new System.Drawing.Point(x, y);
            but.Size = new System.Drawing.Size(width, 25);
            but.Text = text;
            if (click != null)
                but.Click += click;
            this.Controls.Add(but);
            return but;
        }

        #endregion
    }
}
