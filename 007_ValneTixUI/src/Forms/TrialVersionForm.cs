/*
 * Dialog offering to enter a licence key or to continue; both paths end the form with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shown at start when no valid licence is installed: the program runs as a trial with its
    /// limits (one event, at most 16 fencers, no team or qualifier events) until a key is entered.
    /// </summary>
    internal class TrialVersionForm : Form, ILocalizable
    {
        private Label lblTitle;
        private Label lblLimits;
        private Button butEnterKey;
        private Button butContinue;

        public TrialVersionForm()
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);
        }

        private void butEnterKey_Click(object sender, EventArgs e)
        {
            // This form closes only when the licence dialog returns OK; a cancelled licence dialog
            // leaves it open.
            using (EnterLicenseForm dlg = new EnterLicenseForm(ClientLicenseManager.Instance.ID, false))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Continue is both the accept and the cancel button, so Enter and Esc both close the form
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TrialVersionForm));
            this.lblTitle = new Label();
            this.lblLimits = new Label();
            this.butEnterKey = new Button();
            this.butContinue = new Button();
            this.SuspendLayout();
            //
            // lblTitle
            //
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            //
            // lblLimits
            //
            resources.ApplyResources(this.lblLimits, "lblLimits");
            this.lblLimits.Name = "lblLimits";
            //
            // butEnterKey
            //
            resources.ApplyResources(this.butEnterKey, "butEnterKey");
            this.butEnterKey.Name = "butEnterKey";
            this.butEnterKey.Click += new EventHandler(this.butEnterKey_Click);
            //
            // butContinue
            //
            resources.ApplyResources(this.butContinue, "butContinue");
            this.butContinue.DialogResult = DialogResult.OK;
            this.butContinue.Name = "butContinue";
            //
            // TrialVersionForm
            //
            this.AcceptButton = this.butContinue;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butContinue;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLimits);
            this.Controls.Add(this.butEnterKey);
            this.Controls.Add(this.butContinue);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialVersionForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
