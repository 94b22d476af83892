/*
 * Shows a modal preferences dialog. The constructor reads current values from static preference
 * holders (UIPreferences, MembershipChecker, NameBuilder, Printing.PrintLogo and this class's own
 * color fields) and from a presenter seeded with the stored defaults, then fills the controls.
 * butOk_Click writes every value back. No other handler writes preferences, so Cancel leaves them
 * unchanged. Choosing an authority drives the country selection and the division list through
 * UpdateDivisionList. ColorNameToColor turns the stored color names into Color values for callers
 * elsewhere.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	internal class EditPrefsForm : FTForm, ILocalizable
	{
		public EditPrefsForm()
		{
			// The presenter receives the stored default abbreviations and club ID. Its
			// DefaultAuth, DefaultCountry, DefaultDivision and DefaultClub are the objects
			// selected in the combo boxes below.
			m_pres = new EditPrefsPresenter(	UIPreferences.DefaultAuthAbbr,
												UIPreferences.DefaultCountryAbbr, 
												UIPreferences.DefaultDivisionAbbr, 
												UIPreferences.DefaultClubID);

			SetPresenter(m_pres);
			// InitializeComponent hooks cbAuths_SelectedIndexChanged, and that handler uses m_pres
			// through UpdateDivisionList. So m_pres must be assigned before any selection is set.
			InitializeComponent();

			FontFixer.FixFonts(this);
			
			cbConfed.Items.Add("");

			foreach (Authority auth in m_pres.Authorities)
			{
				cbAuths.Items.Add(auth);
				// Only authorities that have reference ratings and whose abbreviation is in
				// kConfederations become confederation choices. Every authority still goes into
				// cbAuths.
				if (!String.IsNullOrEmpty(auth.RefRatings) && AuthDataFactory.kConfederations.Contains<string>(auth.Abbreviation))
					cbConfed.Items.Add(auth.Abbreviation);
			}

			cbAuths.SelectedItem = m_pres.DefaultAuth;        
			chkShowFIE.Checked = UIPreferences.OverrideRefRatingsFIE;
			if (String.IsNullOrEmpty(UIPreferences.OverrideRefRatingsConfed))
			{
				cbConfed.SelectedIndex = 0;
				chkShowConfed.Checked = false;
			}
			else
			{
				cbConfed.SelectedItem = UIPreferences.OverrideRefRatingsConfed;
				chkShowConfed.Checked = true;
			}

			cbCountry.Items.Add("");
			foreach (Country country in m_pres.Countries)
			{
				cbCountry.Items.Add(country);
			}
			cbCountry.SelectedItem = m_pres.DefaultCountry;

			UpdateDivisionList(m_pres.DefaultDivision);
			
			cbClubs.Items.Add("");
			foreach(FencingClub club in m_pres.GetClubList())
			{
				cbClubs.Items.Add(club);
			}
			cbClubs.SelectedItem = m_pres.DefaultClub;

			chkSyncName.Checked				= MembershipChecker.MembershipSyncName;
			chkSyncGender.Checked			= MembershipChecker.MembershipSyncGender;
			chkSyncBirthdate.Checked		= MembershipChecker.MembershipSyncBirthdate;
			chkSyncClubs.Checked			= MembershipChecker.MembershipSyncClubs;
            chkSyncDivs.Checked             = MembershipChecker.MembershipSyncDiv;
            chkSyncRegion.Checked           = MembershipChecker.MembershipSyncRegion;
            chkSyncCountry.Checked          = MembershipChecker.MembershipSyncCountry;
            chkSyncRatings.Checked          = MembershipChecker.MembershipSyncRatings;
            chkSyncRefRatings.Checked       = MembershipChecker.MembershipSyncRefRatings;

            chkSkipLogin.Checked = UIPreferences.SkipLoginScreen;

            cbSaveAfterRound.Checked = UIPreferences.SaveAfterRound;
			cbLoadLast.Checked = UIPreferences.LoadLastTournamentAtStart;

			cbNamesUppercase.Checked = NameBuilder.NamesUppercase;
            rbBirthYearOnly.Checked = UIPreferences.BirthYearsOnly;
            rbFullBirthdate.Checked = !UIPreferences.BirthYearsOnly;

            chkShowHtmlLR.Checked = UIPreferences.ShowHtmlLiveResultsTab;
            chkFencingRef.Checked = (UIPreferences.EnableFencingRef && AppInitializer.UseServer);
            chkFencingRef.Enabled = AppInitializer.UseServer;
            chkDontShowPrintDialog.Checked = UIPreferences.DontShowPrintDialog;
            
            // A stored value of 0 means autosave is off. The spinner still shows 5 so that
            // re-enabling starts from a usable value. Any non-zero stored value must lie in the
            // spinner's range of 2 to 15, because NumericUpDown rejects values outside it.
            if (UIPreferences.AutosaveMinutes == 0)
			{
				chkAutosave.Checked = false;
				numAutosave.Value = 5;
			}
			else
			{
				chkAutosave.Checked = true;
				numAutosave.Value = UIPreferences.AutosaveMinutes;
			}
			numAutosave.Enabled = chkAutosave.Checked;

			// An empty stored path stands for the default tournaments folder. butOk_Click turns
			// that folder back into "" on save.
			if (UIPreferences.DefaultTournPath == "")
			{
				txtTournPath.Text = PathManager.MyTournamentsPath;
			}
			else
			{
				txtTournPath.Text = UIPreferences.DefaultTournPath;
			}
			
			// cbLanguage is sorted and displays each CultureInfo's DisplayName. The selection
			// works only if CurrentCulture equals one of the listed cultures.
			cbLanguage.Items.AddRange(CultureManager.GetAvailableCultures().ToArray());
			cbLanguage.SelectedItem = CultureManager.CurrentCulture;

            // The position in this array is the logo type saved as an integer in
            // PrintLogo.LogoType1..3. For example, index 2 is the FIE logo. Reordering it would
            // change the meaning of saved values.
            string[] logoTypes =
            {
                Properties.Strings.General_None,
                Properties.Strings.EditPrefsForm_ValneTix_logo,
                Properties.Strings.EditPrefsForm_FIE_logo, 
                Properties.Strings.EditPrefsForm_Custom_logo__1,
                Properties.Strings.EditPrefsForm_Custom_logo__2,
                Properties.Strings.EditPrefsForm_Custom_logo__3
            };
            foreach (string s in logoTypes)
			{
				cbLogo1.Items.Add(s);
				cbLogo2.Items.Add(s);
				cbLogo3.Items.Add(s);
			}
			
			// The stored logo types must be 0 to 5 to fit the six entries added above.
			cbLogo1.SelectedIndex = Printing.PrintLogo.LogoType1;
			cbLogo2.SelectedIndex = Printing.PrintLogo.LogoType2;
			cbLogo3.SelectedIndex = Printing.PrintLogo.LogoType3;
			txtCustom1.Text = Printing.PrintLogo.LogoFilename1;
			txtCustom2.Text = Printing.PrintLogo.LogoFilename2;
			txtCustom3.Text = Printing.PrintLogo.LogoFilename3;

			cbColorsMF.Items.AddRange(kColors);
            cbColorsME.Items.AddRange(kColors);
			cbColorsMS.Items.AddRange(kColors);
			cbColorsWF.Items.AddRange(kColors);
			cbColorsWE.Items.AddRange(kColors);
			cbColorsWS.Items.AddRange(kColors);
			chkColors.Checked		= EditPrefsForm.ColorBackgrounds;
			panelColors.Enabled		= EditPrefsForm.ColorBackgrounds;
			// On these DropDownList combos, setting Text selects the kColors item with that name.
			cbColorsMF.Text			= EditPrefsForm.BGColorMF;
			cbColorsME.Text			= EditPrefsForm.BGColorME;
			cbColorsMS.Text			= EditPrefsForm.BGColorMS;
			cbColorsWF.Text			= EditPrefsForm.BGColorWF;
			cbColorsWE.Text			= EditPrefsForm.BGColorWE;
			cbColorsWS.Text			= EditPrefsForm.BGColorWS;
        }
		
		/// <summary>
		/// Rebuilds cbDivision for the authority currently in cbAuths, always putting a blank entry
		/// first. If the presenter returns no divisions, only the blank remains and the box is
		/// disabled. Otherwise sel is reselected when the list contains it, else the blank is
		/// selected. For example, with three divisions and sel not among them, the box holds four
		/// items and the blank is selected.
		/// </summary>
		private void UpdateDivisionList(Division sel)
		{
			cbDivision.Items.Clear();
			cbDivision.Items.Add("");
            Authority chosenAuth = cbAuths.SelectedItem as Authority;
            foreach (Division div in m_pres.GetDivisionList(chosenAuth))
			{
				cbDivision.Items.Add(div);
			}

			if (cbDivision.Items.Count == 1)
			{
				cbDivision.Enabled = false;
			}
			else
			{
				cbDivision.Enabled = true;

				if ((sel == null) || (!cbDivision.Items.Contains(sel)))
					cbDivision.SelectedItem = "";
				else
					cbDivision.SelectedItem = sel;
			}
		}

		/// <summary>
		/// Displays Country items by their NameAbbr. The blank string entry has no Country and
		/// keeps its own text.
		/// </summary>
		private void cbCountry_Format(object sender, ListControlConvertEventArgs e)
		{
			Country c = (e.ListItem as Country);
			if (c != null)
				e.Value = c.NameAbbr;
		}

		/// <summary>
		/// Keeps the affiliation tab consistent: picking an authority selects its country and
		/// refreshes that authority's divisions.
		/// </summary>
		private void cbAuths_SelectedIndexChanged(object sender, EventArgs e)
		{
            Authority chosenAuth = cbAuths.SelectedItem as Authority;

            if (chosenAuth == null)
				return;

			cbCountry.SelectedItem = chosenAuth.Country;
			// Passing the current division keeps it selected when the new authority's list also
			// contains it. If that list lacks it, the box falls back to blank.
			UpdateDivisionList(cbDivision.SelectedItem as Division);
		}

		private void chkAutosave_CheckedChanged(object sender, EventArgs e)
		{
			numAutosave.Enabled = chkAutosave.Checked;
		}

		private void butBrowseDir_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtTournPath.Text = folderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// The three custom-logo browse buttons share this handler, and sender decides which text
		/// box receives the path. Any sender other than the first two buttons fills txtCustom3.
		/// </summary>
		private void butBrowse_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			
			if (sender == butBrowseCustom1)
				txtCustom1.Text = openFileDialog.FileName;
			else if (sender == butBrowseCustom2)
				txtCustom2.Text = openFileDialog.FileName;
			else
				txtCustom3.Text = openFileDialog.FileName;
		}

		/// <summary>
		/// Copies every control back into the static preferences. Closing happens afterwards
		/// through butOk's DialogResult of OK.
		/// </summary>
		private void butOk_Click(object sender, EventArgs e)
		{
            Authority auth = cbAuths.SelectedItem as Authority;
            // The blank entries are not of the expected type, so "as" yields null for them and
            // they are saved as "" (or as club ID 0 below).
            UIPreferences.DefaultAuthAbbr = auth == null ? "" : auth.Abbreviation;
			
			Country country = cbCountry.SelectedItem as Country;
			UIPreferences.DefaultCountryAbbr = country == null ? "" : country.Abbreviation;

			Division div = (cbDivision.SelectedItem as Division);
			// A division is saved with its authority to make it unambiguous. For example,
			// authority "ABC" and division "D1" are stored as "ABC|D1".
			UIPreferences.DefaultDivisionAbbr = div == null ? "" : string.Format("{0}|{1}", div.Authority.Abbreviation, div.Abbreviation);

			FencingClub club = cbClubs.SelectedItem as FencingClub;
			UIPreferences.DefaultClubID = club == null ? 0 : club.ID;

			MembershipChecker.MembershipSyncName		= chkSyncName.Checked;
			MembershipChecker.MembershipSyncGender		= chkSyncGender.Checked;
			MembershipChecker.MembershipSyncBirthdate	= chkSyncBirthdate.Checked;
			MembershipChecker.MembershipSyncClubs		= chkSyncClubs.Checked;
            MembershipChecker.MembershipSyncDiv         = chkSyncDivs.Checked;
            MembershipChecker.MembershipSyncRegion      = chkSyncRegion.Checked;
            MembershipChecker.MembershipSyncCountry     = chkSyncCountry.Checked;
            MembershipChecker.MembershipSyncRatings     = chkSyncRatings.Checked;
            MembershipChecker.MembershipSyncRefRatings  = chkSyncRefRatings.Checked;

            UIPreferences.SkipLoginScreen				= chkSkipLogin.Checked;
            UIPreferences.LoadLastTournamentAtStart     = cbLoadLast.Checked;
            UIPreferences.SaveAfterRound                = cbSaveAfterRound.Checked;
			// 0 records "autosave off", which matches how the constructor reads it back.
			UIPreferences.AutosaveMinutes				= chkAutosave.Checked ? (int)numAutosave.Value : 0;
            UIPreferences.BirthYearsOnly                = rbBirthYearOnly.Checked;

            NameBuilder.NamesUppercase = cbNamesUppercase.Checked;

            Printing.PrintLogo.LogoType1 = cbLogo1.SelectedIndex;
			Printing.PrintLogo.LogoType2 = cbLogo2.SelectedIndex;
			Printing.PrintLogo.LogoType3 = cbLogo3.SelectedIndex;

			Printing.PrintLogo.LogoFilename1 = txtCustom1.Text.Trim();
			Printing.PrintLogo.LogoFilename2 = txtCustom2.Text.Trim();
			Printing.PrintLogo.LogoFilename3 = txtCustom3.Text.Trim();

			UIPreferences.DontShowPrintDialog = chkDontShowPrintDialog.Checked;
            UIPreferences.ShowHtmlLiveResultsTab = chkShowHtmlLR.Checked;
            UIPreferences.EnableFencingRef = (chkFencingRef.Checked && AppInitializer.UseServer);

            // The comparison ignores case by lowercasing both sides. For example, the default
            // folder typed in different casing is still saved as "", so the setting keeps
            // following PathManager.MyTournamentsPath.
            if (txtTournPath.Text.ToLower() == PathManager.MyTournamentsPath.ToLower())
            {
                UIPreferences.DefaultTournPath = "";
            }
            else
            {
                UIPreferences.DefaultTournPath = txtTournPath.Text;
            }

            UIPreferences.OverrideRefRatingsFIE = chkShowFIE.Checked;
            // A confederation is stored only when its box is ticked and a non-blank entry is
            // chosen. Otherwise "" is stored, which the constructor reads back as the blank entry
            // with the box unticked.
            if (chkShowConfed.Checked && !String.IsNullOrEmpty(cbConfed.Text))
                UIPreferences.OverrideRefRatingsConfed = cbConfed.Text;
            else
                UIPreferences.OverrideRefRatingsConfed = "";

			CultureInfo culture = cbLanguage.SelectedItem as CultureInfo;
			// With no language selected, the stored language is left as it was.
			if (culture != null)
				UIPreferences.Language = culture.Name;

			EditPrefsForm.ColorBackgrounds = chkColors.Checked;
			EditPrefsForm.BGColorMF = cbColorsMF.Text;
			EditPrefsForm.BGColorME = cbColorsME.Text;
			EditPrefsForm.BGColorMS = cbColorsMS.Text;
			EditPrefsForm.BGColorWF = cbColorsWF.Text;
			EditPrefsForm.BGColorWE = cbColorsWE.Text;
			EditPrefsForm.BGColorWS = cbColorsWS.Text;
        }

		/// <summary>
		/// These names are the color choices in every color combo. They must match the case labels
		/// in ColorNameToColor and the defaults of the BGColor fields.
		/// </summary>
		static string[] kColors = { "Blue", "Green", "Orange", "Purple", "Red", "Yellow" };
		/// <summary>
		/// Maps a stored color name to a fixed pale Color. For example, "Green" gives ARGB (255,
		/// 208, 255, 208). Any other name, including "" or null, falls through to
		/// SystemColors.Info.
		/// </summary>
		static public Color ColorNameToColor(string name)
		{
			switch (name)
			{
				case "Blue":	return Color.FromArgb(255, 208, 248, 255);
				case "Green":	return Color.FromArgb(255, 208, 255, 208);
				case "Orange":	return Color.NavajoWhite;
				case "Purple":  return Color.Lavender;
				case "Red":		return Color.MistyRose;
				case "Yellow":	return Color.LemonChiffon;
			}
			return System.Drawing.SystemColors.Info;
		}
		
		/// <summary>
		/// These static fields are read by the constructor and written by butOk_Click. Each BGColor
		/// default is one of the kColors names.
		/// </summary>
		[FTPreference("Display")]
		public static bool ColorBackgrounds = false;
		[FTPreference("Display")]
		public static string BGColorMF = "Blue";
		[FTPreference("Display")]
		public static string BGColorME = "Purple";
		[FTPreference("Display")]
		public static string BGColorMS = "Red";
		[FTPreference("Display")]
		public static string BGColorWF = "Yellow";
		[FTPreference("Display")]
		public static string BGColorWE = "Green";
		[FTPreference("Display")]
		public static string BGColorWS = "Orange";

		/// <summary>
		/// Assigned once in the constructor before InitializeComponent. Supplies the authority,
		/// country, club and division lists.
		/// </summary>
		private EditPrefsPresenter m_pres;

		/// <summary>
		/// The per-category color combos are usable only while colored backgrounds are on. The
		/// constructor sets the same state from the saved flag.
		/// </summary>
		private void chkColors_CheckedChanged(object sender, EventArgs e)
		{
			panelColors.Enabled = chkColors.Checked;
		}

        #region Initialize Component

        /// <summary>
        /// Builds the six tab pages and their controls. It wires the handlers used above: OK click,
        /// authority change, country formatting, the autosave and color toggles, and the browse
        /// buttons. It limits numAutosave to 2..15 with a start value of 5. With ControlBox off,
        /// the dialog closes through OK, Cancel, Enter (AcceptButton) or Escape (CancelButton).
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPrefsForm));
            this.butCancel = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.tabPrefs = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.chkFencingRef = new System.Windows.Forms.CheckBox();
            this.chkShowHtmlLR = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.rbFullBirthdate = new System.Windows.Forms.RadioButton();
            this.rbBirthYearOnly = new System.Windows.Forms.RadioButton();
            this.chkSkipLogin = new System.Windows.Forms.CheckBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.butBrowseDir = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtTournPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numAutosave = new System.Windows.Forms.NumericUpDown();
            this.chkAutosave = new System.Windows.Forms.CheckBox();
            this.cbNamesUppercase = new System.Windows.Forms.CheckBox();
            this.cbSaveAfterRound = new System.Windows.Forms.CheckBox();
            this.cbLoadLast = new System.Windows.Forms.CheckBox();
            this.tabPageAffil = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.cbAuths = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbCountry = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbClubs = new System.Windows.Forms.ComboBox();
            this.cbDivision = new System.Windows.Forms.ComboBox();
            this.tabPagePrint = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.txtCustom3 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.butBrowseCustom3 = new System.Windows.Forms.Button();
            this.txtCustom2 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.butBrowseCustom2 = new System.Windows.Forms.Button();
            this.txtCustom1 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.chkDontShowPrintDialog = new System.Windows.Forms.CheckBox();
            this.cbLogo3 = new System.Windows.Forms.ComboBox();
            this.cbLogo2 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbLogo1 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.butBrowseCustom1 = new System.Windows.Forms.Button();
            this.tabMemCheck = new System.Windows.Forms.TabPage();
            this.chkSyncRegion = new System.Windows.Forms.CheckBox();
            this.chkSyncRefRatings = new System.Windows.Forms.CheckBox();
            this.chkSyncRatings = new System.Windows.Forms.CheckBox();
            this.chkSyncDivs = new System.Windows.Forms.CheckBox();
            this.chkSyncBirthdate = new System.Windows.Forms.CheckBox();
            this.chkSyncCountry = new System.Windows.Forms.CheckBox();
            this.chkSyncGender = new System.Windows.Forms.CheckBox();
            this.chkSyncName = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkSyncClubs = new System.Windows.Forms.CheckBox();
            this.tabPageRefs = new System.Windows.Forms.TabPage();
            this.cbConfed = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chkShowConfed = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.chkShowFIE = new System.Windows.Forms.CheckBox();
            this.tabPageColors = new System.Windows.Forms.TabPage();
            this.panelColors = new System.Windows.Forms.Panel();
            this.cbColorsWS = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbColorsMS = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbColorsWE = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbColorsME = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbColorsWF = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbColorsMF = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.chkColors = new System.Windows.Forms.CheckBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tabPrefs.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutosave)).BeginInit();
            this.tabPageAffil.SuspendLayout();
            this.tabPagePrint.SuspendLayout();
            this.tabMemCheck.SuspendLayout();
            this.tabPageRefs.SuspendLayout();
            this.tabPageColors.SuspendLayout();
            this.panelColors.SuspendLayout();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // tabPrefs
            // 
            resources.ApplyResources(this.tabPrefs, "tabPrefs");
            this.tabPrefs.Controls.Add(this.tabPageGeneral);
            this.tabPrefs.Controls.Add(this.tabPageAffil);
            this.tabPrefs.Controls.Add(this.tabPagePrint);
            this.tabPrefs.Controls.Add(this.tabMemCheck);
            this.tabPrefs.Controls.Add(this.tabPageRefs);
            this.tabPrefs.Controls.Add(this.tabPageColors);
            this.tabPrefs.Name = "tabPrefs";
            this.tabPrefs.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Controls.Add(this.chkFencingRef);
            this.tabPageGeneral.Controls.Add(this.chkShowHtmlLR);
            this.tabPageGeneral.Controls.Add(this.panel1);
            this.tabPageGeneral.Controls.Add(this.chkSkipLogin);
            this.tabPageGeneral.Controls.Add(this.cbLanguage);
            this.tabPageGeneral.Controls.Add(this.label8);
            this.tabPageGeneral.Controls.Add(this.butBrowseDir);
            this.tabPageGeneral.Controls.Add(this.label5);
            this.tabPageGeneral.Controls.Add(this.txtTournPath);
            this.tabPageGeneral.Controls.Add(this.label3);
            this.tabPageGeneral.Controls.Add(this.numAutosave);
            this.tabPageGeneral.Controls.Add(this.chkAutosave);
            this.tabPageGeneral.Controls.Add(this.cbNamesUppercase);
            this.tabPageGeneral.Controls.Add(this.cbSaveAfterRound);
            this.tabPageGeneral.Controls.Add(this.cbLoadLast);
            this.tabPageGeneral.Name = "tabPageGeneral";
            // 
            // chkFencingRef
            // 
            resources.ApplyResources(this.chkFencingRef, "chkFencingRef");
            this.chkFencingRef.Name = "chkFencingRef";
            // 
            // chkShowHtmlLR
            // 
            resources.ApplyResources(this.chkShowHtmlLR, "chkShowHtmlLR");
            this.chkShowHtmlLR.Name = "chkShowHtmlLR";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.rbFullBirthdate);
            this.panel1.Controls.Add(this.rbBirthYearOnly);
            this.panel1.Name = "panel1";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // rbFullBirthdate
            // 
            resources.ApplyResources(this.rbFullBirthdate, "rbFullBirthdate");
            this.rbFullBirthdate.Name = "rbFullBirthdate";
            this.rbFullBirthdate.TabStop = true;
            this.rbFullBirthdate.UseVisualStyleBackColor = true;
            // 
            // rbBirthYearOnly
            // 
            resources.ApplyResources(this.rbBirthYearOnly, "rbBirthYearOnly");
            this.rbBirthYearOnly.Name = "rbBirthYearOnly";
            this.rbBirthYearOnly.TabStop = true;
            this.rbBirthYearOnly.UseVisualStyleBackColor = true;
            // 
            // chkSkipLogin
            // 
            resources.ApplyResources(this.chkSkipLogin, "chkSkipLogin");
            this.chkSkipLogin.Name = "chkSkipLogin";
            // 
            // cbLanguage
            // 
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Sorted = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // butBrowseDir
            // 
            resources.ApplyResources(this.butBrowseDir, "butBrowseDir");
            this.butBrowseDir.Name = "butBrowseDir";
            this.butBrowseDir.UseVisualStyleBackColor = true;
            this.butBrowseDir.Click += new System.EventHandler(this.butBrowseDir_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtTournPath
            // 
            resources.ApplyResources(this.txtTournPath, "txtTournPath");
            this.txtTournPath.Name = "txtTournPath";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numAutosave
            // 
            resources.ApplyResources(this.numAutosave, "numAutosave");
            this.numAutosave.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numAutosave.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numAutosave.Name = "numAutosave";
            this.numAutosave.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // chkAutosave
            // 
            resources.ApplyResources(this.chkAutosave, "chkAutosave");
            this.chkAutosave.Name = "chkAutosave";
            this.chkAutosave.CheckedChanged += new System.EventHandler(this.chkAutosave_CheckedChanged);
            // 
            // cbNamesUppercase
            // 
            resources.ApplyResources(this.cbNamesUppercase, "cbNamesUppercase");
            this.cbNamesUppercase.Name = "cbNamesUppercase";
            // 
            // cbSaveAfterRound
            // 
            resources.ApplyResources(this.cbSaveAfterRound, "cbSaveAfterRound");
            this.cbSaveAfterRound.Name = "cbSaveAfterRound";
            // 
            // cbLoadLast
            // 
            resources.ApplyResources(this.cbLoadLast, "cbLoadLast");
            this.cbLoadLast.Name = "cbLoadLast";
            // 
            // tabPageAffil
            // 
            resources.ApplyResources(this.tabPageAffil, "tabPageAffil");
            this.tabPageAffil.Controls.Add(this.label7);
            this.tabPageAffil.Controls.Add(this.cbAuths);
            this.tabPageAffil.Controls.Add(this.label4);
            this.tabPageAffil.Controls.Add(this.cbCountry);
            this.tabPageAffil.Controls.Add(this.label2);
            this.tabPageAffil.Controls.Add(this.label1);
            this.tabPageAffil.Controls.Add(this.cbClubs);
            this.tabPageAffil.Controls.Add(this.cbDivision);
            this.tabPageAffil.Name = "tabPageAffil";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbAuths
            // 
            resources.ApplyResources(this.cbAuths, "cbAuths");
            this.cbAuths.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbAuths.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbAuths.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuths.Name = "cbAuths";
            this.cbAuths.Sorted = true;
            this.cbAuths.SelectedIndexChanged += new System.EventHandler(this.cbAuths_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbCountry
            // 
            resources.ApplyResources(this.cbCountry, "cbCountry");
            this.cbCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCountry_Format);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbClubs
            // 
            resources.ApplyResources(this.cbClubs, "cbClubs");
            this.cbClubs.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbClubs.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbClubs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClubs.Name = "cbClubs";
            this.cbClubs.Sorted = true;
            // 
            // cbDivision
            // 
            resources.ApplyResources(this.cbDivision, "cbDivision");
            this.cbDivision.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbDivision.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDivision.Name = "cbDivision";
            // 
            // tabPagePrint
            // 
            resources.ApplyResources(this.tabPagePrint, "tabPagePrint");
            this.tabPagePrint.Controls.Add(this.label16);
            this.tabPagePrint.Controls.Add(this.txtCustom3);
            this.tabPagePrint.Controls.Add(this.label15);
            this.tabPagePrint.Controls.Add(this.butBrowseCustom3);
            this.tabPagePrint.Controls.Add(this.txtCustom2);
            this.tabPagePrint.Controls.Add(this.label14);
            this.tabPagePrint.Controls.Add(this.butBrowseCustom2);
            this.tabPagePrint.Controls.Add(this.txtCustom1);
            this.tabPagePrint.Controls.Add(this.label13);
            this.tabPagePrint.Controls.Add(this.label12);
            this.tabPagePrint.Controls.Add(this.label11);
            this.tabPagePrint.Controls.Add(this.chkDontShowPrintDialog);
            this.tabPagePrint.Controls.Add(this.cbLogo3);
            this.tabPagePrint.Controls.Add(this.cbLogo2);
            this.tabPagePrint.Controls.Add(this.label6);
            this.tabPagePrint.Controls.Add(this.cbLogo1);
            this.tabPagePrint.Controls.Add(this.label10);
            this.tabPagePrint.Controls.Add(this.butBrowseCustom1);
            this.tabPagePrint.Name = "tabPagePrint";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // txtCustom3
            // 
            resources.ApplyResources(this.txtCustom3, "txtCustom3");
            this.txtCustom3.Name = "txtCustom3";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // butBrowseCustom3
            // 
            resources.ApplyResources(this.butBrowseCustom3, "butBrowseCustom3");
            this.butBrowseCustom3.Name = "butBrowseCustom3";
            this.butBrowseCustom3.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // txtCustom2
            // 
            resources.ApplyResources(this.txtCustom2, "txtCustom2");
            this.txtCustom2.Name = "txtCustom2";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // butBrowseCustom2
            // 
            resources.ApplyResources(this.butBrowseCustom2, "butBrowseCustom2");
            this.butBrowseCustom2.Name = "butBrowseCustom2";
            this.butBrowseCustom2.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // txtCustom1
            // 
            resources.ApplyResources(this.txtCustom1, "txtCustom1");
            this.txtCustom1.Name = "txtCustom1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // chkDontShowPrintDialog
            // 
            resources.ApplyResources(this.chkDontShowPrintDialog, "chkDontShowPrintDialog");
            this.chkDontShowPrintDialog.Name = "chkDontShowPrintDialog";
            this.chkDontShowPrintDialog.UseVisualStyleBackColor = true;
            // 
            // cbLogo3
            // 
            resources.ApplyResources(this.cbLogo3, "cbLogo3");
            this.cbLogo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogo3.FormattingEnabled = true;
            this.cbLogo3.Name = "cbLogo3";
            // 
            // cbLogo2
            // 
            resources.ApplyResources(this.cbLogo2, "cbLogo2");
            this.cbLogo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogo2.FormattingEnabled = true;
            this.cbLogo2.Name = "cbLogo2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbLogo1
            // 
            resources.ApplyResources(this.cbLogo1, "cbLogo1");
            this.cbLogo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogo1.FormattingEnabled = true;
            this.cbLogo1.Name = "cbLogo1";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // butBrowseCustom1
            // 
            resources.ApplyResources(this.butBrowseCustom1, "butBrowseCustom1");
            this.butBrowseCustom1.Name = "butBrowseCustom1";
            this.butBrowseCustom1.Click += new System.EventHandler(this.butBrowse_Click);
            // 
            // tabMemCheck
            // 
            resources.ApplyResources(this.tabMemCheck, "tabMemCheck");
            this.tabMemCheck.Controls.Add(this.chkSyncRegion);
            this.tabMemCheck.Controls.Add(this.chkSyncRefRatings);
            this.tabMemCheck.Controls.Add(this.chkSyncRatings);
            this.tabMemCheck.Controls.Add(this.chkSyncDivs);
            this.tabMemCheck.Controls.Add(this.chkSyncBirthdate);
            this.tabMemCheck.Controls.Add(this.chkSyncCountry);
            this.tabMemCheck.Controls.Add(this.chkSyncGender);
            this.tabMemCheck.Controls.Add(this.chkSyncName);
            this.tabMemCheck.Controls.Add(this.label9);
            this.tabMemCheck.Controls.Add(this.chkSyncClubs);
            this.tabMemCheck.Name = "tabMemCheck";
            // 
            // chkSyncRegion
            // 
            resources.ApplyResources(this.chkSyncRegion, "chkSyncRegion");
            this.chkSyncRegion.Name = "chkSyncRegion";
            this.chkSyncRegion.UseVisualStyleBackColor = true;
            // 
            // chkSyncRefRatings
            // 
            resources.ApplyResources(this.chkSyncRefRatings, "chkSyncRefRatings");
            this.chkSyncRefRatings.Name = "chkSyncRefRatings";
            this.chkSyncRefRatings.UseVisualStyleBackColor = true;
            // 
            // chkSyncRatings
            // 
            resources.ApplyResources(this.chkSyncRatings, "chkSyncRatings");
            this.chkSyncRatings.Name = "chkSyncRatings";
            this.chkSyncRatings.UseVisualStyleBackColor = true;
            // 
            // chkSyncDivs
            // 
            resources.ApplyResources(this.chkSyncDivs, "chkSyncDivs");
            this.chkSyncDivs.Name = "chkSyncDivs";
            this.chkSyncDivs.UseVisualStyleBackColor = true;
            // 
            // chkSyncBirthdate
            // 
            resources.ApplyResources(this.chkSyncBirthdate, "chkSyncBirthdate");
            this.chkSyncBirthdate.Name = "chkSyncBirthdate";
            this.chkSyncBirthdate.UseVisualStyleBackColor = true;
            // 
            // chkSyncCountry
            // 
            resources.ApplyResources(this.chkSyncCountry, "chkSyncCountry");
            this.chkSyncCountry.Name = "chkSyncCountry";
            this.chkSyncCountry.UseVisualStyleBackColor = true;
            // 
            // chkSyncGender
            // 
            resources.ApplyResources(this.chkSyncGender, "chkSyncGender");
            this.chkSyncGender.Name = "chkSyncGender";
            this.chkSyncGender.UseVisualStyleBackColor = true;
            // 
            // chkSyncName
            // 
            resources.ApplyResources(this.chkSyncName, "chkSyncName");
            this.chkSyncName.Name = "chkSyncName";
            this.chkSyncName.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // chkSyncClubs
            // 
            resources.ApplyResources(this.chkSyncClubs, "chkSyncClubs");
            this.chkSyncClubs.Name = "chkSyncClubs";
            this.chkSyncClubs.UseVisualStyleBackColor = true;
            // 
            // tabPageRefs
            // 
            resources.ApplyResources(this.tabPageRefs, "tabPageRefs");
            this.tabPageRefs.Controls.Add(this.cbConfed);
            this.tabPageRefs.Controls.Add(this.label18);
            this.tabPageRefs.Controls.Add(this.chkShowConfed);
            this.tabPageRefs.Controls.Add(this.label19);
            this.tabPageRefs.Controls.Add(this.chkShowFIE);
            this.tabPageRefs.Name = "tabPageRefs";
            // 
            // cbConfed
            // 
            resources.ApplyResources(this.cbConfed, "cbConfed");
            this.cbConfed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbConfed.Name = "cbConfed";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // chkShowConfed
            // 
            resources.ApplyResources(this.chkShowConfed, "chkShowConfed");
            this.chkShowConfed.Name = "chkShowConfed";
            this.chkShowConfed.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // chkShowFIE
            // 
            resources.ApplyResources(this.chkShowFIE, "chkShowFIE");
            this.chkShowFIE.Name = "chkShowFIE";
            this.chkShowFIE.UseVisualStyleBackColor = true;
            // 
            // tabPageColors
            // 
            resources.ApplyResources(this.tabPageColors, "tabPageColors");
            this.tabPageColors.Controls.Add(this.panelColors);
            this.tabPageColors.Controls.Add(this.chkColors);
            this.tabPageColors.Name = "tabPageColors";
            this.tabPageColors.UseVisualStyleBackColor = true;
            // 
            // panelColors
            // 
            resources.ApplyResources(this.panelColors, "panelColors");
            this.panelColors.Controls.Add(this.cbColorsWS);
            this.panelColors.Controls.Add(this.label24);
            this.panelColors.Controls.Add(this.cbColorsMS);
            this.panelColors.Controls.Add(this.label25);
            this.panelColors.Controls.Add(this.cbColorsWE);
            this.panelColors.Controls.Add(this.label22);
            this.panelColors.Controls.Add(this.cbColorsME);
            this.panelColors.Controls.Add(this.label23);
            this.panelColors.Controls.Add(this.cbColorsWF);
            this.panelColors.Controls.Add(this.label21);
            this.panelColors.Controls.Add(this.cbColorsMF);
            this.panelColors.Controls.Add(this.label20);
            this.panelColors.Name = "panelColors";
            // 
            // cbColorsWS
            // 
            resources.ApplyResources(this.cbColorsWS, "cbColorsWS");
            this.cbColorsWS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsWS.FormattingEnabled = true;
            this.cbColorsWS.Name = "cbColorsWS";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // cbColorsMS
            // 
            resources.ApplyResources(this.cbColorsMS, "cbColorsMS");
            this.cbColorsMS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsMS.FormattingEnabled = true;
            this.cbColorsMS.Name = "cbColorsMS";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // cbColorsWE
            // 
            resources.ApplyResources(this.cbColorsWE, "cbColorsWE");
            this.cbColorsWE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsWE.FormattingEnabled = true;
            this.cbColorsWE.Name = "cbColorsWE";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // cbColorsME
            // 
            resources.ApplyResources(this.cbColorsME, "cbColorsME");
            this.cbColorsME.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsME.FormattingEnabled = true;
            this.cbColorsME.Name = "cbColorsME";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cbColorsWF
            // 
            resources.ApplyResources(this.cbColorsWF, "cbColorsWF");
            this.cbColorsWF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsWF.FormattingEnabled = true;
            this.cbColorsWF.Name = "cbColorsWF";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // cbColorsMF
            // 
            resources.ApplyResources(this.cbColorsMF, "cbColorsMF");
            this.cbColorsMF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColorsMF.FormattingEnabled = true;
            this.cbColorsMF.Name = "cbColorsMF";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // chkColors
            // 
            resources.ApplyResources(this.chkColors, "chkColors");
            this.chkColors.Name = "chkColors";
            this.chkColors.UseVisualStyleBackColor = true;
            this.chkColors.CheckedChanged += new System.EventHandler(this.chkColors_CheckedChanged);
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.RestoreDirectory = true;
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            // 
            // EditPrefsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.tabPrefs);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPrefsForm";
            this.ShowInTaskbar = false;
            this.tabPrefs.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAutosave)).EndInit();
            this.tabPageAffil.ResumeLayout(false);
            this.tabPageAffil.PerformLayout();
            this.tabPagePrint.ResumeLayout(false);
            this.tabPagePrint.PerformLayout();
            this.tabMemCheck.ResumeLayout(false);
            this.tabMemCheck.PerformLayout();
            this.tabPageRefs.ResumeLayout(false);
            this.tabPageRefs.PerformLayout();
            this.tabPageColors.ResumeLayout(false);
            this.tabPageColors.PerformLayout();
            this.panelColors.ResumeLayout(false);
            this.panelColors.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.TabControl tabPrefs;
        private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.TabPage tabPageAffil;
		private System.Windows.Forms.TabPage tabPagePrint;
		private System.Windows.Forms.CheckBox cbSaveAfterRound;
		private System.Windows.Forms.CheckBox cbLoadLast;
		private System.Windows.Forms.Button butBrowseCustom1;
		/// <summary>
		/// Holds a blank string first and then Division objects, which is why readers cast with
		/// "as".
		/// </summary>
		private System.Windows.Forms.ComboBox cbDivision;
		private System.Windows.Forms.ComboBox cbClubs;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.CheckBox cbNamesUppercase;
		private System.Windows.Forms.CheckBox chkAutosave;
		private System.Windows.Forms.NumericUpDown numAutosave;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtTournPath;
		private System.Windows.Forms.Button butBrowseDir;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Holds a blank string first and then Country objects, formatted by cbCountry_Format.
		/// </summary>
		private System.Windows.Forms.ComboBox cbCountry;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Holds only Authority objects and is sorted, so the order differs from the presenter's
		/// list.
		/// </summary>
		private System.Windows.Forms.ComboBox cbAuths;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cbLanguage;
		private System.Windows.Forms.CheckBox chkSkipLogin;
		private System.Windows.Forms.CheckBox chkDontShowPrintDialog;
		private System.Windows.Forms.TabPage tabMemCheck;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox chkSyncClubs;

		private System.Windows.Forms.CheckBox chkSyncBirthdate;
		private System.Windows.Forms.CheckBox chkSyncCountry;
		private System.Windows.Forms.CheckBox chkSyncGender;
		private System.Windows.Forms.CheckBox chkSyncName;
		private System.Windows.Forms.CheckBox chkSyncRatings;
		private System.Windows.Forms.CheckBox chkSyncDivs;
		private System.Windows.Forms.ComboBox cbLogo1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cbLogo3;
		private System.Windows.Forms.ComboBox cbLogo2;
		private System.Windows.Forms.TextBox txtCustom3;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button butBrowseCustom3;
		private System.Windows.Forms.TextBox txtCustom2;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button butBrowseCustom2;
		private System.Windows.Forms.TextBox txtCustom1;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.RadioButton rbFullBirthdate;
        private System.Windows.Forms.RadioButton rbBirthYearOnly;
        private System.Windows.Forms.CheckBox chkSyncRegion;
        private System.Windows.Forms.CheckBox chkSyncRefRatings;
        private System.Windows.Forms.TabPage tabPageRefs;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cbConfed;
        private System.Windows.Forms.CheckBox chkShowConfed;
        private System.Windows.Forms.CheckBox chkShowFIE;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox chkShowHtmlLR;
        private System.Windows.Forms.TabPage tabPageColors;
        private System.Windows.Forms.Panel panelColors;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox chkColors;
        private System.Windows.Forms.ComboBox cbColorsMF;
        private System.Windows.Forms.ComboBox cbColorsWS;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cbColorsMS;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cbColorsWE;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cbColorsME;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cbColorsWF;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox chkFencingRef;
	}
}
