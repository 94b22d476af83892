/*
 * Fixed dialog showing a title, instructions and a read-only blue text box, all filled from form
 * resources; OK serves as both accept and cancel button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	internal class USFAExportResultsForm : Form
	{
		private IContainer components = null;
		private Button butOk;
		private Label lblTitle;
		private Label lblInstructions;
		private TextBox txtLink;

		public USFAExportResultsForm()
		{
			InitializeComponent();
			FontFixer.FixFonts(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(USFAExportResultsForm));
			this.butOk = new Button();
			this.lblTitle = new Label();
			this.lblInstructions = new Label();
			this.txtLink = new TextBox();
			this.SuspendLayout();

			this.butOk.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			this.butOk.Text = Properties.Strings.Button_OK;

			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";

			resources.ApplyResources(this.lblInstructions, "lblInstructions");
			this.lblInstructions.Name = "lblInstructions";

			this.txtLink.ForeColor = Color.Blue;
			resources.ApplyResources(this.txtLink, "txtLink");
			this.txtLink.Name = "txtLink";
			this.txtLink.ReadOnly = true;

			this.AcceptButton = this.butOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.butOk;
			this.ControlBox = false;
			this.Controls.Add(this.txtLink);
			this.Controls.Add(this.lblInstructions);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "USFAExportResultsForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
