using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Edits one club, or creates a new one when the club ID matches no club. OK validates the
    /// entries, warns about similar clubs and saves; EditedClubID then holds the saved club's ID.
    /// </summary>
    internal class EditClubForm : FTForm, ILocalizable
    {
        private EditClubPresenter m_pres;
        private IAuthorityData m_authData;

        public EditClubForm(IUnitOfWork uow, long clubID, IAuthorityData authData)
        {
            m_authData = authData;
            m_pres = new EditClubPresenter(uow, clubID, UIPreferences.DefaultCountryAbbr, UIPreferences.DefaultDivisionAbbr);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            FencingClub club = m_pres.Club;
            txtName.Text = club.Name;
            txtAbbr.Text = club.Abbreviation;
            txtLocation.Text = club.Location;
            txtMemNum.Text = club.MemberNum;

            // A leading null gives the "no division" and "no country" choices.
            cbDivision.Items.Add("");
            foreach (Division d in m_pres.GetDivisionList(authData.AuthAbbr))
                cbDivision.Items.Add(d);
            cbDivision.SelectedItem = club.Division;
            if (cbDivision.SelectedIndex < 0)
                cbDivision.SelectedIndex = 0;
            // Clubs of authorities without divisions never get one.
            cbDivision.Enabled = authData.HasDivisions;

            cbCountry.Items.Add("");
            foreach (Country c in m_pres.CountryList)
                cbCountry.Items.Add(c);
            cbCountry.SelectedItem = club.Country;
            if (cbCountry.SelectedIndex < 0)
                cbCountry.SelectedIndex = 0;
        }

        /// <summary>
        /// The ID of the club edited; for a new club it is set once the club is saved.
        /// </summary>
        public long EditedClubID
        {
            get { return m_pres.Club.ID; }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            string abbr = txtAbbr.Text.Trim();
            string memNum = txtMemNum.Text.Trim();
            try
            {
                m_pres.ValidateClubName(name);
                m_pres.ValidateClubAbbr(abbr);
                m_pres.ValidateMemberNum(memNum);
            }
            catch (FTValidationException fte)
            {
                UIUtil.ShowValidationError(fte);
                return;
            }

            // A name or abbreviation close to another club's is only kept when the user accepts
            // it in the similar-club list.
            if (name != m_pres.Club.Name && !ConfirmSimilar(m_pres.GetSimilarClubsByName(name)))
                return;
            if (abbr != m_pres.Club.Abbreviation && !ConfirmSimilar(m_pres.GetSimilarClubsByAbbr(abbr)))
                return;

            FencingClub club = m_pres.Club;
            club.Name = name;
            club.Abbreviation = abbr;
            club.Location = txtLocation.Text.Trim();
            club.MemberNum = memNum;
            club.Division = cbDivision.SelectedItem as Division;
            club.Country = cbCountry.SelectedItem as Country;
            m_pres.OnAcceptChanges();

            this.DialogResult = DialogResult.OK;
        }

        private static bool ConfirmSimilar(IEnumerable<FencingClub> similar)
        {
            if (!similar.Any())
                return true;
            using (SimilarClubForm dlg = new SimilarClubForm(similar))
            {
                return dlg.ShowDialog() != DialogResult.Cancel;
            }
        }

        private void butListMembers_Click(object sender, EventArgs e)
        {
            List<string> names = m_pres.GetClubMembers().Select(p => NameBuilder.MakeLongName(p)).OrderBy(s => s).ToList();
            if (names.Count == 0)
            {
                UIUtil.ShowInfo(Strings.EditClubForm_NoMembers, Strings.EditClubForm_ClubMembersTitle);
                return;
            }
            ReportHeader header = new ReportHeader(Strings.EditClubForm_ClubMembersTitle + " - " + m_pres.Club.Name, null, null);
            using (StringListForm dlg = new StringListForm(header, names))
            {
                dlg.ShowDialog();
            }
        }

        #region Windows Form Designer generated code

        private Label lblName;
        private Label lblAbbr;
        private Label lblLocation;
        private Label lblMemNum;
        private Label lblDivision;
        private Label lblCountry;
        private TextBox txtName;
        private TextBox txtAbbr;
        private TextBox txtLocation;
        private TextBox txtMemNum;
        private ComboBox cbDivision;
        private ComboBox cbCountry;
        private Button butListMembers;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblAbbr = new Label();
            this.lblLocation = new Label();
            this.lblMemNum = new Label();
            this.lblDivision = new Label();
            this.lblCountry = new Label();
            this.txtName = new TextBox();
            this.txtAbbr = new TextBox();
            this.txtLocation = new TextBox();
            this.txtMemNum = new TextBox();
            this.cbDivision = new ComboBox();
            this.cbCountry = new ComboBox();
            this.butListMembers = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each
            // 
            Label[] labels = { lblName, lblAbbr, lblLocation, lblMemNum, lblDivision, lblCountry };
            string[] texts = { Strings.EditClubForm_ClubName, Strings.EditClubForm_Abbr, Strings.EditClubForm_Location,
                Strings.EditClubForm_MemNum, Strings.EditClubForm_Div, Strings.EditClubForm_Country };
            Control[] fields = { txtName, txtAbbr, txtLocation, txtMemNum, cbDivision, cbCountry };
            for (int ii = 0; ii < labels.Length; ++ii)
            {
                labels[ii].Location = new System.Drawing.Point(12, 15 + ii * 30);
                labels[ii].Size = new System.Drawing.Size(110, 20);
                labels[ii].Text = texts[ii];
                fields[ii].Location = new System.Drawing.Point(128, 12 + ii * 30);
                fields[ii].Size = new System.Drawing.Size(280, 21);
                this.Controls.Add(labels[ii]);
                this.Controls.Add(fields[ii]);
            }
            this.txtAbbr.MaxLength = 15;
            this.cbDivision.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // butListMembers
            // 
            this.butListMembers.Location = new System.Drawing.Point(12, 195);
            this.butListMembers.Size = new System.Drawing.Size(120, 25);
            this.butListMembers.Text = Strings.EditClubForm_ListMembers;
            this.butListMembers.Click += new EventHandler(this.butListMembers_Click);
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(252, 195);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(333, 195);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // EditClubForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(420, 232);
            this.Controls.Add(this.butListMembers);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditClubForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.EditClubForm_Title;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
