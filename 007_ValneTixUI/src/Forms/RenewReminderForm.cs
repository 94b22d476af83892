/*
 * Shows a licence renewal prompt whose content depends on the days left; the renew button, also
 * the Enter key, returns OK, and the cancel button returns Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Prompt the user to renew their license.
    /// </summary>
    internal class RenewReminderForm : Form, ILocalizable
    {
        private IContainer components;
        private Label label1;
        private Button butRenew;
        private Label lblNumDays;
        private Label label3;
        private Label label4;
        private Button butCancel;
        private Panel panelExpireDays;
        private Panel panelExpired;
        private Label label5;

        public RenewReminderForm(int daysRemaining)
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            // Any negative count means expired and shows only panelExpired; zero or more shows the
            // days panel, so 0 gives the days message with 0 rather than the expired text.
            if (daysRemaining < 0)
            {
                panelExpireDays.Visible = false;
            }
            else
            {
                panelExpired.Visible = false;

                // The count fills the localised format string; for example 5 gives that string
                // with 5 in place of its placeholder.
                this.lblNumDays.Text = string.Format(UI.Properties.Strings.RenewLicenseForm_NumDaysRemaining,
                    daysRemaining);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RenewReminderForm));
            this.label1 = new Label();
            this.butRenew = new Button();
            this.lblNumDays = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.butCancel = new Button();
            this.panelExpireDays = new Panel();
            this.panelExpired = new Panel();
            this.label5 = new Label();
            this.panelExpireDays.SuspendLayout();
            this.panelExpired.SuspendLayout();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // butRenew
            //
            resources.ApplyResources(this.butRenew, "butRenew");
            this.butRenew.DialogResult = DialogResult.OK;
            this.butRenew.Name = "butRenew";
            this.butRenew.UseVisualStyleBackColor = true;
            //
            // lblNumDays
            //
            resources.ApplyResources(this.lblNumDays, "lblNumDays");
            this.lblNumDays.Name = "lblNumDays";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // butCancel
            //
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            //
            // panelExpireDays
            //
            resources.ApplyResources(this.panelExpireDays, "panelExpireDays");
            this.panelExpireDays.Controls.Add(this.lblNumDays);
            this.panelExpireDays.Controls.Add(this.label1);
            this.panelExpireDays.Name = "panelExpireDays";
            //
            // panelExpired
            //
            resources.ApplyResources(this.panelExpired, "panelExpired");
            this.panelExpired.Controls.Add(this.label5);
            this.panelExpired.Name = "panelExpired";
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // RenewReminderForm
            //
            this.AcceptButton = this.butRenew;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.butRenew);
            this.Controls.Add(this.panelExpireDays);
            this.Controls.Add(this.panelExpired);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "RenewReminderForm";
            this.ShowIcon = false;
            this.TopMost = true;
            this.panelExpireDays.ResumeLayout(false);
            this.panelExpireDays.PerformLayout();
            this.panelExpired.ResumeLayout(false);
            this.panelExpired.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
