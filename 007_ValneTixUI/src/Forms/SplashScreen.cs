using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shown while the program opens its database and rule files; says whom the licence is for.
    /// </summary>
    internal class SplashScreen : Form, ILocalizable
    {
        private PictureBox picSplash;
        private Label lblTitle;
        private Label lblLicense;

        public SplashScreen()
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            this.picSplash.Image = Properties.Graphics.Splash;
            if (ClientLicenseManager.Instance.IsValidAndUnexpired)
                this.lblLicense.Text = string.Format(Strings.SplashScreen_LicensedTo, ClientLicenseManager.Instance.Name);
            else
                this.lblLicense.Text = Strings.General_TrialVersion;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashScreen));
            this.picSplash = new PictureBox();
            this.lblTitle = new Label();
            this.lblLicense = new Label();
            ((ISupportInitialize)this.picSplash).BeginInit();
            this.SuspendLayout();
            //
            // picSplash
            //
            resources.ApplyResources(this.picSplash, "picSplash");
            this.picSplash.Name = "picSplash";
            this.picSplash.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picSplash.TabStop = false;
            //
            // lblTitle
            //
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            //
            // lblLicense
            //
            resources.ApplyResources(this.lblLicense, "lblLicense");
            this.lblLicense.Name = "lblLicense";
            //
            // SplashScreen
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picSplash);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            ((ISupportInitialize)this.picSplash).EndInit();
            this.ResumeLayout(false);
        }
    }
}
