using System;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Asks for the AskFRED user name and password.
    /// </summary>
    internal class AskFredLoginForm : Form, ILocalizable
    {
        private string m_username = "";
        private string m_password = "";

        private Label lblInstructions;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button butOk;
        private Button butCancel;

        public AskFredLoginForm()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
        }

        /// <summary>
        /// Kept after the form is disposed; callers read it once the dialog has closed.
        /// </summary>
        public string Username
        {
            get { return m_username; }
        }

        public string Password
        {
            get { return m_password; }
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            butOk.Enabled = txtUsername.Text.Trim().Length > 0 && txtPassword.Text.Length > 0;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            m_username = txtUsername.Text.Trim();
            m_password = txtPassword.Text;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblInstructions = new Label();
            this.lblUsername = new Label();
            this.txtUsername = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblInstructions.Location = new System.Drawing.Point(12, 9);
            this.lblInstructions.Size = new System.Drawing.Size(300, 32);
            this.lblInstructions.Text = "Enter your AskFRED user name and password.";

            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(12, 50);
            this.lblUsername.Text = "User name:";
            this.txtUsername.Location = new System.Drawing.Point(100, 47);
            this.txtUsername.Size = new System.Drawing.Size(212, 20);
            this.txtUsername.TextChanged += new EventHandler(this.txt_TextChanged);

            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 79);
            this.lblPassword.Text = "Password:";
            this.txtPassword.Location = new System.Drawing.Point(100, 76);
            this.txtPassword.Size = new System.Drawing.Size(212, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new EventHandler(this.txt_TextChanged);

            this.butOk.Enabled = false;
            this.butOk.Location = new System.Drawing.Point(156, 112);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(237, 112);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(324, 147);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskFredLoginForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AskFRED";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
