using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shows who the installed licence is for, its ID and when it expires.
    /// </summary>
    internal class LicenseInfoForm : Form, ILocalizable
    {
        private Label lblNameCaption;
        private Label lblName;
        private Label lblIDCaption;
        private Label lblID;
        private Label lblExpiresCaption;
        private Label lblExpires;
        private Button butClose;

        public LicenseInfoForm()
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            ClientLicenseManager lic = ClientLicenseManager.Instance;
            if (!lic.LicenseFound || !lic.IsValid)
            {
                lblName.Text = Strings.LicenseInfoForm_NoLicenseInstalled;
                lblID.Text = "";
                lblExpires.Text = "";
                return;
            }

            lblName.Text = lic.Name;
            lblID.Text = lic.ID;
            if (lic.ExpirationDate == System.DateTime.MaxValue)
                lblExpires.Text = Strings.LicenseInfoForm_Never;
            else if (lic.IsExpired)
                lblExpires.Text = string.Format(Strings.LicenseInfoForm_ExpiredOn, lic.ExpirationDate.ToShortDateString());
            else
                lblExpires.Text = lic.ExpirationDate.ToShortDateString();
        }

        private void InitializeComponent()
        {
            this.lblNameCaption = new Label();
            this.lblName = new Label();
            this.lblIDCaption = new Label();
            this.lblID = new Label();
            this.lblExpiresCaption = new Label();
            this.lblExpires = new Label();
            this.butClose = new Button();
            this.SuspendLayout();

            this.lblNameCaption.AutoSize = true;
            this.lblNameCaption.Location = new System.Drawing.Point(12, 15);
            this.lblNameCaption.Text = "Licensed to:";
            this.lblName.Location = new System.Drawing.Point(110, 15);
            this.lblName.Size = new System.Drawing.Size(250, 16);

            this.lblIDCaption.AutoSize = true;
            this.lblIDCaption.Location = new System.Drawing.Point(12, 40);
            this.lblIDCaption.Text = "Licence ID:";
            this.lblID.Location = new System.Drawing.Point(110, 40);
            this.lblID.Size = new System.Drawing.Size(250, 16);

            this.lblExpiresCaption.AutoSize = true;
            this.lblExpiresCaption.Location = new System.Drawing.Point(12, 65);
            this.lblExpiresCaption.Text = "Expires:";
            this.lblExpires.Location = new System.Drawing.Point(110, 65);
            this.lblExpires.Size = new System.Drawing.Size(250, 16);

            this.butClose.DialogResult = DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(285, 95);
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.Text = "Close";

            this.AcceptButton = this.butClose;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(372, 130);
            this.Controls.Add(this.lblNameCaption);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblIDCaption);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.lblExpiresCaption);
            this.Controls.Add(this.lblExpires);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Licence Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
