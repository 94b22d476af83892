using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks the database: the local one on this computer, or the server's, logged in for full use
    /// (FTUser) or for check-in only (FTCheckIn). Without a valid licence only check-in may use the
    /// server. An empty ServerName means the local database.
    /// </summary>
    internal class LoginForm : Form, ILocalizable
    {
        private const string kFullUser = "FTUser";
        private const string kCheckInUser = "FTCheckIn";

        [FTPreference("Login")]
        private static string LastServer = "";

        private readonly TestConnectionFunc m_testConnection;

        private Label lblLicense;
        private RadioButton rbLocal;
        private RadioButton rbServer;
        private RadioButton rbCheckIn;
        private Label lblServer;
        private TextBox txtServer;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button butOk;
        private Button butCancel;

        public LoginForm(bool bCheckInOnly, TestConnectionFunc func)
        {
            m_testConnection = func;

            this.InitializeComponent();
            FontFixer.FixFonts(this);

            this.Text = Strings.LoginForm_Login;
            if (ClientLicenseManager.Instance.IsValidAndUnexpired)
                this.lblLicense.Text = string.Format(Strings.LoginForm_LicensedTo, ClientLicenseManager.Instance.Name);
            else
                this.lblLicense.Text = Strings.General_TrialVersion;

            this.rbServer.Enabled = !bCheckInOnly;
            this.txtServer.Text = LastServer;
            this.rbLocal.Checked = true;
            this.UpdateControls();
        }

        public string ServerName { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // The preference skips this choice and opens the local database.
            if (UIPreferences.SkipLoginScreen)
            {
                this.ServerName = this.UserName = this.Password = "";
                this.DialogResult = DialogResult.OK;
            }
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void UpdateControls()
        {
            bool bServer = !this.rbLocal.Checked;
            this.txtServer.Enabled = bServer;
            this.txtPassword.Enabled = bServer;
        }

        /// <summary>
        /// A server login is tried before the dialog closes; a failure keeps it open.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            if (this.rbLocal.Checked)
            {
                this.ServerName = this.UserName = this.Password = "";
                this.DialogResult = DialogResult.OK;
                return;
            }

            string server = this.txtServer.Text.Trim();
            string user = this.rbServer.Checked ? kFullUser : kCheckInUser;
            if (server.Length == 0)
            {
                this.txtServer.Focus();
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                m_testConnection(server + "\\VALNETIX", user, this.txtPassword.Text);
            }
            catch (FTException ex)
            {
                UIUtil.ShowError(ErrorCodeStrings.Get(ex.ErrorCode), "Login");
                return;
            }
            catch (Exception ex)
            {
                UIUtil.ShowError(ex.Message, "Login");
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            LastServer = server;
            this.ServerName = server;
            this.UserName = user;
            this.Password = this.txtPassword.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this.lblLicense = new Label();
            this.rbLocal = new RadioButton();
            this.rbServer = new RadioButton();
            this.rbCheckIn = new RadioButton();
            this.lblServer = new Label();
            this.txtServer = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            //
            // lblLicense
            //
            resources.ApplyResources(this.lblLicense, "lblLicense");
            this.lblLicense.Name = "lblLicense";
            //
            // rbLocal
            //
            resources.ApplyResources(this.rbLocal, "rbLocal");
            this.rbLocal.Name = "rbLocal";
            this.rbLocal.CheckedChanged += new EventHandler(this.OnModeChanged);
            //
            // rbServer
            //
            resources.ApplyResources(this.rbServer, "rbServer");
            this.rbServer.Name = "rbServer";
            this.rbServer.CheckedChanged += new EventHandler(this.OnModeChanged);
            //
            // rbCheckIn
            //
            resources.ApplyResources(this.rbCheckIn, "rbCheckIn");
            this.rbCheckIn.Name = "rbCheckIn";
            this.rbCheckIn.CheckedChanged += new EventHandler(this.OnModeChanged);
            //
            // lblServer
            //
            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.Name = "lblServer";
            //
            // txtServer
            //
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.Name = "txtServer";
            //
            // lblPassword
            //
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            //
            // txtPassword
            //
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // butOk
            //
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.Click += new EventHandler(this.butOk_Click);
            //
            // butCancel
            //
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            //
            // LoginForm
            //
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.rbLocal);
            this.Controls.Add(this.rbServer);
            this.Controls.Add(this.rbCheckIn);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
