/*
 * Shows a fixed about dialog whose layout and texts come from form resources, then fills in the
 * version line. OK is both the accept and cancel button, so Enter and Escape each close it with
 * DialogResult.OK.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	internal class AboutBox : Form, ILocalizable
	{
		private IContainer components = null;
		private Button butOk;
		private Label label1;
		private Label label2;
		private Label lblCopyright;
		private Label label4;
		private Label label5;
		private Label lblVersion;
		private PictureBox pictureBox1;
		private Label label9;

		public AboutBox()
		{
			InitializeComponent();
			FontFixer.FixFonts(this);

			string prefix = "";
			// The Games prefix is added only when a license instance exists, is valid and
			// unexpired, and reports the games version.
			if ((ClientLicenseManager.Instance != null) &&
			    ClientLicenseManager.Instance.IsValidAndUnexpired)
			{
				if (ClientLicenseManager.Instance.GamesVersion)
					prefix = "Games ";
			}

			var v = new System.Version(Application.ProductVersion);
			lblVersion.Text = $@"{prefix}{Properties.Strings.General_Version} {VersionFormatter.Format(v)}      Build {v.Revision}";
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
			var resources = new ComponentResourceManager(typeof(AboutBox));
			this.butOk = new Button();
			this.pictureBox1 = new PictureBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.lblCopyright = new Label();
			this.lblVersion = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.label9 = new Label();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			this.SuspendLayout();

			this.butOk.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";

			this.pictureBox1.Image = Properties.Graphics.Splash;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;

			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";

			resources.ApplyResources(this.lblCopyright, "lblCopyright");
			this.lblCopyright.Name = "lblCopyright";

			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";

			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";

			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";

			this.label9.BorderStyle = BorderStyle.Fixed3D;
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";

			this.AcceptButton = this.butOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.butOk;
			this.ControlBox = false;
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			((ISupportInitialize)this.pictureBox1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
