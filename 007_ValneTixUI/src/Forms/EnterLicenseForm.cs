/*
 * Lets the user type a registration key and applies it through the shared ClientLicenseManager.
 * The key is accepted only when the change succeeds and the resulting licence is valid and
 * unexpired; a rejected key leaves the dialog open for another try.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Takes a registration key; a valid, unexpired key replaces the installed licence (and is
    /// saved), anything else leaves the licence as it was. For a renewal the current licence ID is
    /// shown, since the new key is bought for it.
    /// </summary>
    internal class EnterLicenseForm : Form, ILocalizable
    {
        private Label lblPrompt;
        private Label lblID;
        private TextBox txtKey;
        private Button butOk;
        private Button butCancel;

        public EnterLicenseForm(string licenseID, bool bRenew)
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            // Shown only when renewing with a known ID. The ID is appended to the resource text
            // either way, so a null ID adds just a space.
            this.lblID.Visible = bRenew && !string.IsNullOrEmpty(licenseID);
            this.lblID.Text += " " + licenseID;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            string key = this.txtKey.Text.Trim();
            // && reads IsValidAndUnexpired only after ChangeLicense reports success, so both must
            // hold.
            if (ClientLicenseManager.Instance.ChangeLicense(key) && ClientLicenseManager.Instance.IsValidAndUnexpired)
            {
                MessageBox.Show(this, Strings.EnterLicenseForm_LicenseAccepted, Strings.EnterLicenseForm_ValidLicense,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
                return;
            }

            MessageBox.Show(this, Strings.EnterLicenseForm_InvalidLicense1 + "\n\n" + Strings.EnterLicenseForm_InvalidLicense2,
                Strings.EnterLicenseForm_InvalidLicenseCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnterLicenseForm));
            this.lblPrompt = new Label();
            this.lblID = new Label();
            this.txtKey = new TextBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            //
            // lblPrompt
            //
            resources.ApplyResources(this.lblPrompt, "lblPrompt");
            this.lblPrompt.Name = "lblPrompt";
            //
            // lblID
            //
            resources.ApplyResources(this.lblID, "lblID");
            this.lblID.Name = "lblID";
            //
            // txtKey
            //
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.Multiline = true;
            this.txtKey.Name = "txtKey";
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
            // EnterLicenseForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterLicenseForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
