/*
 * Builds a paged dialog at run time: BuildPages creates one hidden panel per page inside
 * pagePanel, and ShowPage makes one of them visible. The values start from the presenter's
 * NewEventParams through LoadParams and are written back in two steps. First, ApplyTypePage copies
 * the type, weapon and wheelchair choices whenever a page after the first is shown, and refreshes
 * the seeding label and qualifier list from them. Second, Finish checks the fee, applies the type
 * page again, copies the remaining pages and asks the presenter to add the event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Walks the user through the settings of a new event (type and weapon, gender, level, age,
    /// date and fee, seeding, qualifier) and adds the event to the tournament on Finish. The level
    /// and qualifier pages are shown only where the presenter says the authority uses them.
    /// </summary>
    internal class NewEventWizard : FTForm, ILocalizable
    {
        /// <summary>
        /// Holds the event being set up; the controls read their starting values from its
        /// EventParams and write the user's choices back to it.
        /// </summary>
        private readonly NewEventPresenter m_pres;
        /// <summary>
        /// Pages and their titles are parallel lists filled together by AddPage, so a page's index
        /// in one list is its title's index in the other. There are five to seven pages, depending
        /// on whether the level and qualifier pages are added.
        /// </summary>
        private readonly List<Panel> m_pages = new List<Panel>();
        private readonly List<string> m_titles = new List<string>();
        /// <summary>
        /// Index into m_pages of the page on screen, kept up to date by ShowPage.
        /// </summary>
        private int m_curPage;

        private Panel titlePanel;
        private Label lblTitle;
        private Panel pagePanel;
        private Button butBack;
        private Button butNext;
        private Button butFinish;
        private Button butCancel;

        private RadioButton rbIndividual;
        private RadioButton rbTeam;
        private ComboBox cbTeamType;
        private RadioButton rbFoil;
        private RadioButton rbEpee;
        private RadioButton rbSaber;
        private ComboBox cbWheelchair;
        private RadioButton rbMen;
        private RadioButton rbWomen;
        private RadioButton rbMixed;
        private ComboBox cbLevel;
        private ComboBox cbAge;
        private DateTimePicker dtEvent;
        private TextBox txtFee;
        private Label lblSeedMethod;
        private RadioButton rbQualNo;
        private RadioButton rbQualYes;
        private ComboBox cbQualRule;

        public NewEventWizard(long tournID)
        {
            m_pres = new NewEventPresenter(tournID);
            SetPresenter(m_pres);

            // The order matters: BuildPages adds pages into pagePanel, which InitializeComponent
            // creates; LoadParams fills controls that BuildPages creates; and ShowPage(0) needs
            // the finished page list.
            InitializeComponent();
            BuildPages();
            FontFixer.FixFonts(this);

            Text = Strings.NewEventWizard_Title;
            LoadParams();
            ShowPage(0);
        }

        #region Pages

        /// <summary>
        /// Creates a page that fills pagePanel and stays hidden until ShowPage picks it, with an
        /// instructions label across the top when text is given. The page and its title are
        /// appended to the lists together.
        /// </summary>
        private Panel AddPage(string title, string instructions)
        {
            Panel p = new Panel();
            p.Dock = DockStyle.Fill;
            p.Visible = false;
            if (!string.IsNullOrEmpty(instructions))
            {
                Label lbl = new Label();
                lbl.Location = new Point(10, 8);
                lbl.Size = new Size(430, 34);
                lbl.Text = instructions;
                p.Controls.Add(lbl);
            }
            pagePanel.Controls.Add(p);
            m_pages.Add(p);
            m_titles.Add(title);
            return p;
        }

        /// <summary>
        /// Positions a control and adds it to a panel, returning it typed so a field can be
        /// assigned in one line. A width of 0 keeps the control's own width and a null text keeps
        /// its own text; radio buttons and labels size themselves to their text.
        /// </summary>
        private static T Place<T>(Panel p, T c, int x, int y, int width, string text) where T : Control
        {
            c.Location = new Point(x, y);
            if (width > 0)
                c.Width = width;
            if (text != null)
                c.Text = text;
            if (c is RadioButton || c is Label)
                c.AutoSize = true;
            p.Controls.Add(c);
            return c;
        }

        private void BuildPages()
        {
            bool bLicensed = ClientLicenseManager.Instance.IsValidAndUnexpired;

            // Type and weapon
            Panel p = AddPage(Strings.NewEventWizard_TypeWeap_Title, Strings.NewEventWizard_TypeWeap_Instructions);
            // Radio buttons on one panel form one group, so the individual/team pair sits on its
            // own panel, apart from the weapon buttons below.
            Panel typePanel = Place(p, new Panel(), 10, 46, 430, null);
            typePanel.Height = 56;
            rbIndividual = Place(typePanel, new RadioButton(), 0, 0, 0, Strings.NewEventWizard_TypeWeap_IndividualEvent);
            rbTeam = Place(typePanel, new RadioButton(), 0, 26, 0, Strings.NewEventWizard_TypeWeap_TeamEvent);
            // The trial version runs no team events.
            rbTeam.Enabled = bLicensed;
            // The handler reads cbTeamType only when it fires, after the next line has assigned
            // it, and keeps the team-type list usable only while Team is checked.
            rbTeam.CheckedChanged += delegate { cbTeamType.Enabled = rbTeam.Checked; };
            cbTeamType = Place(typePanel, new ComboBox(), 150, 24, 250, null);
            cbTeamType.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (var tt in new[] {
                new ItemInList<TeamType>(TeamType.Relay, Strings.NewEventForm__45_touch_relay),
                new ItemInList<TeamType>(TeamType.MixedGender, Strings.NewEventForm_Mixed_gender),
                new ItemInList<TeamType>(TeamType.DiscreteBout, Strings.NewEventForm_Best5of9),
                new ItemInList<TeamType>(TeamType.VetWorlds, Strings.NewEventForm_Vet_Worlds),
                new ItemInList<TeamType>(TeamType.ABC, Strings.NewEventForm_CBA_format),
                new ItemInList<TeamType>(TeamType.SixWeapon, Strings.NewEventForm__3_weapon_mixed_gender),
                new ItemInList<TeamType>(TeamType.ParaMixed, Strings.NewEventForm_Parafencing_Mixed_Gender),
                new ItemInList<TeamType>(TeamType.ParaRelay, Strings.NewEventForm_Parafencing_AAB_Relay) })
                cbTeamType.Items.Add(tt);
            // Starts on the first entry, the relay, and stays disabled until Team is checked.
            cbTeamType.SelectedIndex = 0;
            cbTeamType.Enabled = false;

            Place(p, new Label(), 10, 112, 0, Strings.NewEventWizard_TypeWeap_WhatWeapon);
            Panel weapPanel = Place(p, new Panel(), 10, 132, 430, null);
            weapPanel.Height = 26;
            rbFoil = Place(weapPanel, new RadioButton(), 0, 0, 0, EventNameBuilder.BuildWeaponName(Weapon.Foil, TeamType.None));
            rbEpee = Place(weapPanel, new RadioButton(), 120, 0, 0, EventNameBuilder.BuildWeaponName(Weapon.Epee, TeamType.None));
            rbSaber = Place(weapPanel, new RadioButton(), 240, 0, 0, EventNameBuilder.BuildWeaponName(Weapon.Saber, TeamType.None));

            // Created and filled for every authority, so LoadParams and ApplyTypePage can always
            // use it. It is placed on the page only when AuthDataFactory.IsWPForIWAS holds for the
            // authority's abbreviation.
            cbWheelchair = new ComboBox();
            cbWheelchair.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (WheelchairCategory wc in Enum.GetValues(typeof(WheelchairCategory)))
                cbWheelchair.Items.Add(wc);
            if (AuthDataFactory.IsWPForIWAS(m_pres.Authority.Abbreviation))
            {
                Place(p, new Label(), 10, 172, 0, Strings.NewEventWizard_TypeWeap_Wheelchair);
                Place(p, cbWheelchair, 160, 169, 150, null);
            }

            // Gender
            p = AddPage(Strings.NewEventWizard_Gender_Title, null);
            rbMen = Place(p, new RadioButton(), 20, 20, 0, Strings.NewEventWizard_Gender_Men);
            rbWomen = Place(p, new RadioButton(), 20, 46, 0, Strings.NewEventWizard_Gender_Women);
            rbMixed = Place(p, new RadioButton(), 20, 72, 0, Strings.NewEventWizard_Gender_Mixed);

            // Level
            cbLevel = new ComboBox();
            // Like the wheelchair list, this is built even when the level page is skipped, so
            // LoadParams can select into it; Finish reads it only when ShowLevelPage is true.
            cbLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (var lvl in new[] {
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.Open, Strings.NewEventWizard_Level_Open),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.DivIA, Strings.NewEventWizard_Level_DivisionIA),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.DivI, Strings.NewEventWizard_Level_DivisionI),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.DivII, Strings.NewEventWizard_Level_DivisionII),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.DivIII, Strings.NewEventWizard_Level_DivisionIII),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.EAndUnder, Strings.NewEventWizard_Level_EAndUnder),
                new ItemInList<UsfaEventLevel>(UsfaEventLevel.Unrated, Strings.NewEventWizard_Level_Unrated) })
                cbLevel.Items.Add(lvl);
            if (m_pres.ShowLevelPage)
            {
                p = AddPage(Strings.NewEventWizard_Level_Title, null);
                Place(p, cbLevel, 20, 20, 250, null);
            }

            // Age
            p = AddPage(Strings.NewEventWizard_AgeTitle, null);
            Place(p, new Label(), 20, 23, 0, Strings.NewEventWizard_AgeCategory);
            cbAge = Place(p, new ComboBox(), 160, 20, 250, null);
            cbAge.DropDownStyle = ComboBoxStyle.DropDownList;
            // The first entry, shown as a dash, stands for no age limit and is the entry
            // LoadParams falls back to.
            cbAge.Items.Add(new ItemInList<AgeLimit>(null, "-"));
            foreach (AgeLimit age in m_pres.AgeLimits)
                cbAge.Items.Add(new ItemInList<AgeLimit>(age, EventNameBuilder.BuildAgeLimitLongName(age)));

            // Date, time and fee
            p = AddPage(Strings.NewEventWizard_DateFee_Title, null);
            Place(p, new Label(), 20, 23, 0, Strings.NewEventWizard_DateFee_DateTime);
            dtEvent = Place(p, new DateTimePicker(), 160, 20, 200, null);
            dtEvent.Format = DateTimePickerFormat.Custom;
            // Joins the user's short date and short time patterns, so the picker edits both the
            // date and the time.
            dtEvent.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                                   CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            Place(p, new Label(), 20, 55, 0, Strings.NewEventWizard_DateFee_EventFee);
            txtFee = Place(p, new TextBox(), 160, 52, 80, null);

            // Seeding
            p = AddPage(Strings.NewEventWizard_Seed_Title, Strings.NewEventWizard_Seed_Seeding);
            Place(p, new Label(), 20, 50, 0, Strings.NewEventWizard_Seed_Method);
            lblSeedMethod = Place(p, new Label(), 160, 50, 0, "");

            // Qualifier
            cbQualRule = new ComboBox();
            // These qualifier controls exist even when there is no qualifier page; rbQualNo then
            // stays checked from LoadParams, so Finish stores no qualifier rule.
            cbQualRule.DropDownStyle = ComboBoxStyle.DropDownList;
            rbQualNo = new RadioButton();
            rbQualYes = new RadioButton();
            if (m_pres.ShowQualPage)
            {
                p = AddPage(Strings.NewEventWizard_Qual_Title, Strings.NewEventWizard_Qual_Instructions);
                Place(p, rbQualNo, 20, 50, 0, Strings.NewEventWizard_Qual_No);
                Place(p, rbQualYes, 20, 76, 0, Strings.NewEventWizard_Qual_Yes);
                // The trial version runs no qualifiers.
                rbQualYes.Enabled = bLicensed;
                rbQualYes.CheckedChanged += delegate { cbQualRule.Enabled = rbQualYes.Checked; };
                Place(p, cbQualRule, 140, 74, 300, null);
                Label note = Place(p, new Label(), 20, 110, 0, Strings.NewEventWizard_Qual_Note);
                // Place turns AutoSize on for labels; turning it off again lets the note wrap
                // inside the fixed 420 by 60 area.
                note.AutoSize = false;
                note.Size = new Size(420, 60);
            }
        }

        /// <summary>
        /// Copies the presenter's starting values onto the controls. Checking a radio button
        /// unchecks the others in its group, and checking Team fires the handler that enables the
        /// team-type list.
        /// </summary>
        private void LoadParams()
        {
            NewEventParams nep = m_pres.EventParams;
            rbIndividual.Checked = !nep.IsTeamEvent;
            rbTeam.Checked = nep.IsTeamEvent;
            rbFoil.Checked = nep.Weapon == Weapon.Foil;
            rbEpee.Checked = nep.Weapon == Weapon.Epee;
            rbSaber.Checked = nep.Weapon == Weapon.Saber;
            cbWheelchair.SelectedItem = nep.Wheelchair;
            rbMen.Checked = nep.GenderMix == GenderMix.Mens;
            rbWomen.Checked = nep.GenderMix == GenderMix.Womens;
            rbMixed.Checked = nep.GenderMix == GenderMix.Mixed;
            // If the stored level is not in the list, FindIndex gives -1 and the list is left with
            // no selection; Finish then keeps the stored level.
            cbLevel.SelectedIndex = cbLevel.Items.Cast<ItemInList<UsfaEventLevel>>().ToList()
                .FindIndex(i => i.Value == nep.EventLevel);
            // Only real age limits are matched. With no stored limit, or none found, FindIndex
            // gives -1 and Math.Max picks index 0, the dash entry.
            cbAge.SelectedIndex = Math.Max(0, cbAge.Items.Cast<ItemInList<AgeLimit>>().ToList()
                .FindIndex(i => i.Value != null && i.Value == nep.AgeLimit));
            dtEvent.Value = nep.DateAndTime;
            // Written with two decimals in the current culture, for example 25 as 25.00; Finish
            // parses it back with the same culture.
            txtFee.Text = nep.EntryFee.ToString("0.00");
            rbQualNo.Checked = true;
            cbQualRule.Enabled = false;
        }

        /// <summary>
        /// Example with all seven pages: ShowPage(6) shows the qualifier page, enables Back and
        /// disables Next, since 6 is the last index.
        /// </summary>
        private void ShowPage(int idx)
        {
            // Leaving the first page fixes the event type, which the seeding and qualifier
            // pages depend on.
            if (idx > 0)
                ApplyTypePage();

            for (int i = 0; i < m_pages.Count; i++)
                m_pages[i].Visible = i == idx;
            m_curPage = idx;
            lblTitle.Text = m_titles[idx];
            butBack.Enabled = idx > 0;
            butNext.Enabled = idx < m_pages.Count - 1;
        }

        /// <summary>
        /// Copies the first page into the event parameters, then refreshes the controls that depend
        /// on it: the seeding label, and the qualifier rules listed for the date now in the date
        /// picker. A later change of date therefore shows up in the rules only after another page
        /// change or Finish.
        /// </summary>
        private void ApplyTypePage()
        {
            NewEventParams nep = m_pres.EventParams;
            if (rbTeam.Checked)
            {
                // The team type decides the team seeding, so it is set before IsTeamEvent.
                nep.TeamType = ((ItemInList<TeamType>)cbTeamType.SelectedItem).Value;
                nep.IsTeamEvent = true;
            }
            else
                nep.IsTeamEvent = false;
            // Epee or saber if checked, otherwise foil, so an unchecked weapon group counts as
            // foil.
            nep.Weapon = rbEpee.Checked ? Weapon.Epee : rbSaber.Checked ? Weapon.Saber : Weapon.Foil;
            if (cbWheelchair.SelectedItem != null)
                nep.Wheelchair = (WheelchairCategory)cbWheelchair.SelectedItem;

            // Reads the seeding only after the type has been set, so the label matches the type
            // chosen; with no strategy the label is blank.
            lblSeedMethod.Text = nep.SeedStrategy == null ? "" : SeedStrategyForm.TypeName(nep.SeedStrategy.SeedStratType);

            cbQualRule.Items.Clear();
            foreach (QualificationRule rule in QualificationRules.GetAllRules(dtEvent.Value))
                cbQualRule.Items.Add(new ItemInList<QualificationRule>(rule, rule.ToString()));
            // If there are no rules for that date, the list stays empty and Finish stores no rule
            // even when Yes is checked.
            if (cbQualRule.Items.Count > 0)
                cbQualRule.SelectedIndex = 0;
            // Team events are never qualifiers.
            rbQualYes.Enabled = !nep.IsTeamEvent && ClientLicenseManager.Instance.IsValidAndUnexpired;
            // Checking No whenever Yes is disabled keeps a disabled Yes from reaching Finish still
            // checked.
            if (!rbQualYes.Enabled)
                rbQualNo.Checked = true;
        }

        #endregion

        /// <summary>
        /// The page checks in Back and Next repeat the button states that ShowPage sets.
        /// </summary>
        private void butBack_Click(object sender, EventArgs e)
        {
            if (m_curPage > 0)
                ShowPage(m_curPage - 1);
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            if (m_curPage < m_pages.Count - 1)
                ShowPage(m_curPage + 1);
        }

        /// <summary>
        /// Finish is never disabled, so it can be pressed from any page, including the first; that
        /// is why the type page is applied again here. An invalid fee stops before anything is
        /// written.
        /// </summary>
        private void butFinish_Click(object sender, EventArgs e)
        {
            float fee;
            // The currency style accepts a currency symbol and group separators in the current
            // culture. Text that does not parse, or a value below zero such as -5, shows the
            // warning and leaves the wizard open.
            if (!float.TryParse(txtFee.Text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out fee) || fee < 0)
            {
                UIUtil.ShowWarning(ErrorCodeStrings.Get(FTErrorCode.Validation_TournInvalidRegFee));
                return;
            }

            ApplyTypePage();
            NewEventParams nep = m_pres.EventParams;
            nep.GenderMix = rbMen.Checked ? GenderMix.Mens : rbWomen.Checked ? GenderMix.Womens : GenderMix.Mixed;
            if (m_pres.ShowLevelPage && cbLevel.SelectedItem != null)
                nep.EventLevel = ((ItemInList<UsfaEventLevel>)cbLevel.SelectedItem).Value;
            nep.AgeLimit = ((ItemInList<AgeLimit>)cbAge.SelectedItem).Value;
            nep.DateAndTime = dtEvent.Value;
            nep.EntryFee = fee;
            // 0 means no qualifier rule; it is stored unless Yes is checked and a rule is
            // selected.
            nep.QualRuleID = rbQualYes.Checked && cbQualRule.SelectedItem != null
                ? ((ItemInList<QualificationRule>)cbQualRule.SelectedItem).Value.ID : 0;
            // Only team events get a format here: the default for their FIE type, team type, age
            // limit and wheelchair setting.
            if (nep.IsTeamEvent)
                nep.FormatID = EventFormats.GetDefaultFormat(nep.FIEType, nep.TeamType, nep.AgeLimit, 0,
                    AuthDataFactory.IsWPForIWAS(m_pres.Authority.Abbreviation), nep.Wheelchair);

            // The presenter adds the event from the parameters filled in above, and setting
            // DialogResult to OK then closes the wizard.
            m_pres.AddNewEvent(UIPreferences.DefaultDivisionAbbr);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds only the frame: a title band in the window colour, the panel the pages are added
        /// into, and the four buttons. butCancel is the form's cancel button, but no accept button
        /// is set, so Enter does not finish the wizard.
        /// </summary>
        private void InitializeComponent()
        {
            this.titlePanel = new Panel();
            this.lblTitle = new Label();
            this.pagePanel = new Panel();
            this.butBack = new Button();
            this.butNext = new Button();
            this.butFinish = new Button();
            this.butCancel = new Button();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();

            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblTitle.Location = new Point(10, 12);
            this.lblTitle.Size = new Size(430, 24);
            this.titlePanel.BackColor = SystemColors.Window;
            this.titlePanel.Controls.Add(this.lblTitle);
            this.titlePanel.Location = new Point(0, 0);
            this.titlePanel.Size = new Size(464, 48);

            this.pagePanel.Location = new Point(4, 54);
            this.pagePanel.Size = new Size(456, 210);

            this.butBack.Location = new Point(134, 276);
            this.butBack.Size = new Size(75, 23);
            this.butBack.Text = "< Back";
            this.butBack.Click += new EventHandler(this.butBack_Click);

            this.butNext.Location = new Point(215, 276);
            this.butNext.Size = new Size(75, 23);
            this.butNext.Text = "Next >";
            this.butNext.Click += new EventHandler(this.butNext_Click);

            this.butFinish.Location = new Point(296, 276);
            this.butFinish.Size = new Size(75, 23);
            this.butFinish.Text = "Finish";
            this.butFinish.Click += new EventHandler(this.butFinish_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new Point(377, 276);
            this.butCancel.Size = new Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.CancelButton = this.butCancel;
            this.ClientSize = new Size(464, 311);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.butFinish);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewEventWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.titlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
