using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Asked on the first start (no preference file yet): the program's language and the fencing
    /// authority, with its country, that new tournaments default to.
    /// </summary>
    internal class StartupDefaultsForm : Form, ILocalizable
    {
        private readonly StartupDefaultsPresenter m_pres = new StartupDefaultsPresenter();

        private Label lblIntro;
        private Label lblLanguage;
        private ComboBox cbLanguage;
        private Label lblAuthority;
        private ComboBox cbAuthority;
        private Button butOk;

        public StartupDefaultsForm()
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            CultureInfo[] cultures = CultureManager.GetAvailableCultures().ToArray();
            this.cbLanguage.Items.AddRange(cultures);
            this.cbLanguage.SelectedItem = cultures.FirstOrDefault(c => c.Name == UIPreferences.Language) ?? cultures[0];

            this.cbAuthority.Items.AddRange(m_pres.Authorities.ToArray());
            this.cbAuthority.SelectedIndex = 0;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            UIPreferences.Language = ((CultureInfo)this.cbLanguage.SelectedItem).Name;

            StartupDefaultsPresenter.TempAuth auth = (StartupDefaultsPresenter.TempAuth)this.cbAuthority.SelectedItem;
            UIPreferences.DefaultAuthAbbr = auth.Abbreviation;
            UIPreferences.DefaultCountryAbbr = auth.CountryAbbr;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartupDefaultsForm));
            this.lblIntro = new Label();
            this.lblLanguage = new Label();
            this.cbLanguage = new ComboBox();
            this.lblAuthority = new Label();
            this.cbAuthority = new ComboBox();
            this.butOk = new Button();
            this.SuspendLayout();
            //
            // lblIntro
            //
            resources.ApplyResources(this.lblIntro, "lblIntro");
            this.lblIntro.Name = "lblIntro";
            //
            // lblLanguage
            //
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            //
            // cbLanguage
            //
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLanguage.Name = "cbLanguage";
            //
            // lblAuthority
            //
            resources.ApplyResources(this.lblAuthority, "lblAuthority");
            this.lblAuthority.Name = "lblAuthority";
            //
            // cbAuthority
            //
            resources.ApplyResources(this.cbAuthority, "cbAuthority");
            this.cbAuthority.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAuthority.Name = "cbAuthority";
            //
            // butOk
            //
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Click += new EventHandler(this.butOk_Click);
            //
            // StartupDefaultsForm
            //
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.lblAuthority);
            this.Controls.Add(this.cbAuthority);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "StartupDefaultsForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
