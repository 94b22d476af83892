using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Edits the details of a tournament: name, dates, authority, registration fee, venue and
    /// location, and through sub-dialogs its staff and notes. A tournament ID of 0 creates a new
    /// tournament when the dialog is accepted; TournamentID then holds its ID.
    /// </summary>
    internal class EditTournamentForm : Form, ILocalizable
    {
        private readonly IUnitOfWork m_uow;
        private readonly Tournament m_tourn;
        private long m_tournID;
        private string m_authAbbr = "";

        // Values edited through the sub-dialogs; stored on the tournament only on OK.
        private string m_city;
        private string m_state;
        private Country m_country;
        private string m_notes;
        private string m_bcChair;
        private string m_bcStaff;
        private string m_refAssigners;
        private string m_observer;

        private Label lblInstructions;
        private Label lblName;
        private TextBox txtName;
        private Label lblStartDate;
        private DateTimePicker dtStart;
        private Label lblEndDate;
        private DateTimePicker dtEnd;
        private Label lblAuthority;
        private ComboBox cbAuthority;
        private Label lblRegFee;
        private TextBox txtRegFee;
        private Label lblVenue;
        private TextBox txtVenue;
        private Label lblLocation;
        private Label lblLocationValue;
        private Button butLocation;
        private Button butStaff;
        private Button butNotes;
        private Button butOk;
        private Button butCancel;

        public EditTournamentForm(long tournID)
        {
            m_tournID = tournID;
            // This form owns the unit of work and disposes it in Dispose. Every repository call
            // and the save go through it.
            m_uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork();

            InitializeComponent();
            FontFixer.FixFonts(this);

            Text = Strings.EditTournamentForm_Title;
            lblInstructions.Text = Strings.EditTournamentForm_Instructions;
            lblName.Text = Strings.EditTournamentForm_TournamentName;
            lblStartDate.Text = Strings.EditTournamentForm_StartDate;
            lblEndDate.Text = Strings.EditTournamentForm_EndDate;
            lblAuthority.Text = Strings.EditTournamentForm_Authority;
            lblRegFee.Text = Strings.EditTournamentForm_RegFee;
            lblLocation.Text = Strings.EditTournamentForm_Location;

            var authRepo = IoC.Resolve<IAuthorityRepository>();
            foreach (Authority auth in authRepo.GetAllAlphabetical(m_uow))
                cbAuthority.Items.Add(auth);

            if (tournID != 0)
            {
                m_tourn = IoC.Resolve<ITournamentRepository>().GetByID(m_uow, tournID);
                txtName.Text = m_tourn.Name;
                dtStart.Value = m_tourn.StartDate;
                dtEnd.Value = m_tourn.EndDate;
                cbAuthority.SelectedItem = m_tourn.Authority;
                // The rules of the events already made depend on the authority.
                cbAuthority.Enabled = !m_tourn.Events.Any();
                txtRegFee.Text = m_tourn.RegistrationFee.ToString("0.00");
                txtVenue.Text = m_tourn.Venue;
                m_city = m_tourn.City;
                m_state = m_tourn.State;
                m_country = m_tourn.Country;
                m_notes = m_tourn.Notes;
                m_bcChair = m_tourn.BoutCommitteeChair;
                m_bcStaff = m_tourn.BoutCommitteeStaff;
                m_refAssigners = m_tourn.RefereeAssigners;
                m_observer = m_tourn.FIEObserver;
            }
            else
            {
                txtName.Text = Strings.EditTournamentForm_DefaultTournName;
                dtStart.Value = DateTime.Today;
                dtEnd.Value = DateTime.Today;
                // Falls back to the first authority when the preferred one is missing. With no
                // authorities at all, nothing is selected and OK warns.
                cbAuthority.SelectedItem = authRepo.GetByAbbr(m_uow, UIPreferences.DefaultAuthAbbr);
                if (cbAuthority.SelectedIndex < 0 && cbAuthority.Items.Count > 0)
                    cbAuthority.SelectedIndex = 0;
                txtRegFee.Text = 0f.ToString("0.00");
                if (!string.IsNullOrEmpty(UIPreferences.DefaultCountryAbbr))
                    m_country = IoC.Resolve<ICountryRepository>().GetByAbbr(m_uow, UIPreferences.DefaultCountryAbbr);
            }

            // The staff dialog prints from a tournament, so a new one gets it only once saved.
            butStaff.Enabled = m_tourn != null;
            ShowLocation();
        }

        /// <summary>
        /// The ID of the tournament edited or, after OK on a new one, created.
        /// </summary>
        public long TournamentID
        {
            get { return m_tournID; }
        }

        /// <summary>
        /// The abbreviation of the authority chosen; set on OK.
        /// </summary>
        public string AuthorityAbbr
        {
            get { return m_authAbbr; }
        }

        private void ShowLocation()
        {
            // Only non-empty parts are shown. For example, "Lyon", a null state and country "FRA"
            // show as "Lyon, FRA".
            string[] parts = { m_city, m_state, m_country == null ? null : m_country.Abbreviation };
            lblLocationValue.Text = string.Join(", ", parts.Where(p => !string.IsNullOrEmpty(p)));
        }

        /// <summary>
        /// Shows the authority's name in the list instead of the object's ToString text.
        /// </summary>
        private void cbAuthority_Format(object sender, ListControlConvertEventArgs e)
        {
            Authority auth = e.ListItem as Authority;
            if (auth != null)
                e.Value = auth.Name;
        }

        private void butLocation_Click(object sender, EventArgs e)
        {
            // The location dialog takes its starting values from a tournament. A new tournament
            // has none yet, so a temporary one is built with the selected authority; it is never
            // saved.
            Tournament t = m_tourn ?? new Tournament((Authority)cbAuthority.SelectedItem);
            t.City = m_city;
            t.State = m_state;
            t.Country = m_country;
            Country[] countries = IoC.Resolve<ICountryRepository>().GetAllAlphabetical(m_uow, false).ToArray();
            using (TournamentLocationForm dlg = new TournamentLocationForm(t, countries))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The dialog's values are kept in the fields only. ShowLocation refreshes the
                // label, and OK stores them on the tournament.
                m_city = dlg.City;
                m_state = dlg.State;
                m_country = dlg.Country;
            }
            ShowLocation();
        }

        private void butStaff_Click(object sender, EventArgs e)
        {
            using (TournamentStaffForm dlg = new TournamentStaffForm(m_tourn))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                m_bcChair = dlg.Chair;
                m_bcStaff = dlg.Staff;
                m_refAssigners = dlg.Assigners;
                m_observer = dlg.Observer;
            }
        }

        private void butNotes_Click(object sender, EventArgs e)
        {
            using (TournamentNotesForm dlg = new TournamentNotesForm(m_notes))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    m_notes = dlg.Notes;
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // The checks run in this order and the first failure stops with a warning, so nothing
            // is saved until every value is accepted.
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                UIUtil.ShowWarning(ErrorCodeStrings.Get(FTErrorCode.Validation_TournNameRequired));
                txtName.Focus();
                return;
            }
            // Dates are compared without their time part. A one-day tournament, with end equal to
            // start, is allowed.
            if (dtEnd.Value.Date < dtStart.Value.Date)
            {
                UIUtil.ShowWarning(ErrorCodeStrings.Get(FTErrorCode.Validation_TournInvalidDates));
                return;
            }
            float fee;
            // Currency style with the current culture accepts a currency symbol and group
            // separators, so "1,250.00" under en-US reads as 1250. Negative fees are rejected.
            if (!float.TryParse(txtRegFee.Text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out fee) || fee < 0)
            {
                UIUtil.ShowWarning(ErrorCodeStrings.Get(FTErrorCode.Validation_TournInvalidRegFee));
                txtRegFee.Focus();
                return;
            }
            Authority auth = cbAuthority.SelectedItem as Authority;
            if (auth == null)
            {
                UIUtil.ShowWarning(ErrorCodeStrings.Get(FTErrorCode.Validation_TournAuthRequired));
                return;
            }

            // A new tournament is built only here, after validation, so cancelling the dialog
            // never creates one.
            Tournament t = m_tourn ?? new Tournament(auth);
            if (m_tourn == null)
            {
                // A new tournament gets the standard point lists, FIE's and its authority's, as a
                // tournament file without lists does when loaded.
                var plr = IoC.Resolve<IPointListRepository>();
                // FIE's lists are always added, and the chosen authority's lists are added after
                // them.
                Authority fie = IoC.Resolve<IAuthorityRepository>().GetByAbbr(m_uow, "FIE");
                var lists = plr.GetByAuthority(m_uow, fie).ToList();
                // This prevents FIE's lists from being added twice when FIE is itself the chosen
                // authority.
                if (auth != fie)
                    lists.AddRange(plr.GetByAuthority(m_uow, auth));
                foreach (StandardPointList sl in lists)
                    t.AddPointList(sl.AuthAndName, sl.AuthAndAbbr);
            }
            t.Name = name;
            t.StartDate = dtStart.Value.Date;
            t.EndDate = dtEnd.Value.Date;
            t.Authority = auth;
            t.RegistrationFee = fee;
            t.Venue = txtVenue.Text.Trim();
            t.City = m_city;
            t.State = m_state;
            t.Country = m_country;
            t.Notes = m_notes;
            t.BoutCommitteeChair = m_bcChair;
            t.BoutCommitteeStaff = m_bcStaff;
            t.RefereeAssigners = m_refAssigners;
            t.FIEObserver = m_observer;

            var tournRepo = IoC.Resolve<ITournamentRepository>();
            // The tournament is saved in its own transaction.
            m_uow.BeginTransaction();
            tournRepo.Persist(m_uow, t);
            m_uow.EndTransaction();

            // The ID is read only after Persist, so for a new tournament TournamentID holds the ID
            // it was saved with.
            m_tournID = t.ID;
            m_authAbbr = auth.Abbreviation;
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_uow.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblStartDate = new Label();
            this.dtStart = new DateTimePicker();
            this.lblEndDate = new Label();
            this.dtEnd = new DateTimePicker();
            this.lblAuthority = new Label();
            this.cbAuthority = new ComboBox();
            this.lblRegFee = new Label();
            this.txtRegFee = new TextBox();
            this.lblVenue = new Label();
            this.txtVenue = new TextBox();
            this.lblLocation = new Label();
            this.lblLocationValue = new Label();
            this.butLocation = new Button();
            this.butStaff = new Button();
            this.butNotes = new Button();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(400, 32);

            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 53);
            this.txtName.Location = new System.Drawing.Point(130, 50);
            this.txtName.Size = new System.Drawing.Size(282, 20);

            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(12, 82);
            this.dtStart.Format = DateTimePickerFormat.Short;
            this.dtStart.Location = new System.Drawing.Point(130, 79);
            this.dtStart.Size = new System.Drawing.Size(120, 20);

            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(12, 111);
            this.dtEnd.Format = DateTimePickerFormat.Short;
            this.dtEnd.Location = new System.Drawing.Point(130, 108);
            this.dtEnd.Size = new System.Drawing.Size(120, 20);

            this.lblAuthority.AutoSize = true;
            this.lblAuthority.Location = new System.Drawing.Point(12, 140);
            this.cbAuthority.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAuthority.FormattingEnabled = true;
            this.cbAuthority.Location = new System.Drawing.Point(130, 137);
            this.cbAuthority.Size = new System.Drawing.Size(282, 21);
            this.cbAuthority.Format += new ListControlConvertEventHandler(this.cbAuthority_Format);

            this.lblRegFee.AutoSize = true;
            this.lblRegFee.Location = new System.Drawing.Point(12, 170);
            this.txtRegFee.Location = new System.Drawing.Point(130, 167);
            this.txtRegFee.Size = new System.Drawing.Size(80, 20);

            this.lblVenue.AutoSize = true;
            this.lblVenue.Location = new System.Drawing.Point(12, 199);
            this.lblVenue.Text = "Venue:";
            this.txtVenue.Location = new System.Drawing.Point(130, 196);
            this.txtVenue.Size = new System.Drawing.Size(282, 20);

            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(12, 229);
            this.lblLocationValue.Location = new System.Drawing.Point(130, 229);
            this.lblLocationValue.Size = new System.Drawing.Size(200, 16);
            this.butLocation.Location = new System.Drawing.Point(337, 224);
            this.butLocation.Size = new System.Drawing.Size(75, 23);
            this.butLocation.Text = "Change...";
            this.butLocation.Click += new EventHandler(this.butLocation_Click);

            this.butStaff.Location = new System.Drawing.Point(12, 266);
            this.butStaff.Size = new System.Drawing.Size(90, 23);
            this.butStaff.Text = "Staff...";
            this.butStaff.Click += new EventHandler(this.butStaff_Click);

            this.butNotes.Location = new System.Drawing.Point(108, 266);
            this.butNotes.Size = new System.Drawing.Size(90, 23);
            this.butNotes.Text = "Notes...";
            this.butNotes.Click += new EventHandler(this.butNotes_Click);

            this.butOk.Location = new System.Drawing.Point(256, 266);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(337, 266);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(424, 301);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.dtStart);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.dtEnd);
            this.Controls.Add(this.lblAuthority);
            this.Controls.Add(this.cbAuthority);
            this.Controls.Add(this.lblRegFee);
            this.Controls.Add(this.txtRegFee);
            this.Controls.Add(this.lblVenue);
            this.Controls.Add(this.txtVenue);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.lblLocationValue);
            this.Controls.Add(this.butLocation);
            this.Controls.Add(this.butStaff);
            this.Controls.Add(this.butNotes);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditTournamentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
