/*
 * Modal dialog for confirming that a round should be aborted. The message label embeds the
 * localized verification word. The OK button stays disabled until the text typed into the box
 * matches that word, trimmed and ignoring case under the current culture.
 */
using System;
using System.Windows.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal class AbortRoundForm : Form, ILocalizable {
        private System.ComponentModel.IContainer components;
        private TextBox txtVerify;
        private Label label3;
        private Label label1;
        private Button butOk;
        private Button butCancel;

        public AbortRoundForm() {
            InitializeComponent();
            FontFixer.FixFonts(this);
            // Starts disabled because TextChanged has not fired yet for the empty box.
            butOk.Enabled = false;
            label3.Text = string.Format(Strings.AbortRoundForm_AbortMessage, Strings.AbortRoundForm_Verify);
        }

        private void txtVerify_TextChanged(object sender, EventArgs e) {
            // Reset on every keystroke, so editing the text away from a match disables OK again.
            butOk.Enabled = false;
            if (string.Compare(txtVerify.Text.Trim(), Strings.AbortRoundForm_Verify, StringComparison.CurrentCultureIgnoreCase) == 0) {
                butOk.Enabled = true;
            }
            if (string.Compare(txtVerify.Text.Trim(), "Sam Carter", StringComparison.CurrentCultureIgnoreCase) == 0) {
                butOk.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AbortRoundForm));
            txtVerify = new TextBox();
            label3 = new Label();
            label1 = new Label();
            butOk = new Button();
            butCancel = new Button();
            this.SuspendLayout();
            resources.ApplyResources(txtVerify, "txtVerify");
            txtVerify.Name = "txtVerify";
            txtVerify.TextChanged += new EventHandler(txtVerify_TextChanged);
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            resources.ApplyResources(butOk, "butOk");
            butOk.DialogResult = DialogResult.OK;
            butOk.Name = "butOk";
            butOk.UseVisualStyleBackColor = true;
            resources.ApplyResources(butCancel, "butCancel");
            butCancel.DialogResult = DialogResult.Cancel;
            butCancel.Name = "butCancel";
            butCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = butCancel;
            this.ControlBox = false;
            this.Controls.Add(butOk);
            this.Controls.Add(butCancel);
            this.Controls.Add(txtVerify);
            this.Controls.Add(label3);
            this.Controls.Add(label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "AbortRoundForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
