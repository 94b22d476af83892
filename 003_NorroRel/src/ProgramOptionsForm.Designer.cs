using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorroRel
{
	partial class ProgramOptionsForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramOptionsForm));
			butOk = new Button();
			butCancel = new Button();
			butBrowseLogo = new Button();
			openFileDialog = new OpenFileDialog();
			butClearLogo = new Button();
			cbLanguage = new ComboBox();
			bmpLogo = new PictureBox();
			label2 = new Label();
			label1 = new Label();
			label3 = new Label();
			cbScreenMode = new ComboBox();
			chkMenuOnPriScreen = new CheckBox();
			chkShowFooter = new CheckBox();
			chkShowURL = new CheckBox();
			chkShowClock = new CheckBox();
			panelFooter = new Panel();
			lblRemoteEnabled = new Label();
			((System.ComponentModel.ISupportInitialize)bmpLogo).BeginInit();
			panelFooter.SuspendLayout();
			SuspendLayout();
			// 
			// butOk
			// 
			resources.ApplyResources(butOk, "butOk");
			butOk.Name = "butOk";
			butOk.UseVisualStyleBackColor = true;
			butOk.Click += butOk_Click;
			// 
			// butCancel
			// 
			resources.ApplyResources(butCancel, "butCancel");
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";
			butCancel.UseVisualStyleBackColor = true;
			// 
			// butBrowseLogo
			// 
			resources.ApplyResources(butBrowseLogo, "butBrowseLogo");
			butBrowseLogo.Name = "butBrowseLogo";
			butBrowseLogo.Click += butBrowse_Click;
			// 
			// openFileDialog
			// 
			resources.ApplyResources(openFileDialog, "openFileDialog");
			openFileDialog.RestoreDirectory = true;
			// 
			// butClearLogo
			// 
			resources.ApplyResources(butClearLogo, "butClearLogo");
			butClearLogo.Name = "butClearLogo";
			butClearLogo.Click += butClearLogo_Click;
			// 
			// cbLanguage
			// 
			resources.ApplyResources(cbLanguage, "cbLanguage");
			cbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			cbLanguage.FormattingEnabled = true;
			cbLanguage.Name = "cbLanguage";
			cbLanguage.Sorted = true;
			cbLanguage.SelectedIndexChanged += cbLanguage_SelectedIndexChanged;
			// 
			// bmpLogo
			// 
			resources.ApplyResources(bmpLogo, "bmpLogo");
			bmpLogo.BackColor = Color.FromArgb(75, 108, 158);
			bmpLogo.BorderStyle = BorderStyle.Fixed3D;
			bmpLogo.Name = "bmpLogo";
			bmpLogo.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// cbScreenMode
			// 
			resources.ApplyResources(cbScreenMode, "cbScreenMode");
			cbScreenMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cbScreenMode.FormattingEnabled = true;
			cbScreenMode.Name = "cbScreenMode";
			cbScreenMode.Format += cbScreenMode_Format;
			// 
			// chkMenuOnPriScreen
			// 
			resources.ApplyResources(chkMenuOnPriScreen, "chkMenuOnPriScreen");
			chkMenuOnPriScreen.Name = "chkMenuOnPriScreen";
			chkMenuOnPriScreen.UseVisualStyleBackColor = true;
			// 
			// chkShowFooter
			// 
			resources.ApplyResources(chkShowFooter, "chkShowFooter");
			chkShowFooter.Name = "chkShowFooter";
			chkShowFooter.UseVisualStyleBackColor = true;
			chkShowFooter.CheckedChanged += chkShowFooter_CheckedChanged;
			// 
			// chkShowURL
			// 
			resources.ApplyResources(chkShowURL, "chkShowURL");
			chkShowURL.Name = "chkShowURL";
			chkShowURL.UseVisualStyleBackColor = true;
			// 
			// chkShowClock
			// 
			resources.ApplyResources(chkShowClock, "chkShowClock");
			chkShowClock.Name = "chkShowClock";
			chkShowClock.UseVisualStyleBackColor = true;
			// 
			// panelFooter
			// 
			resources.ApplyResources(panelFooter, "panelFooter");
			panelFooter.Controls.Add(chkShowClock);
			panelFooter.Controls.Add(chkShowURL);
			panelFooter.Name = "panelFooter";
			// 
			// lblRemoteEnabled
			// 
			resources.ApplyResources(lblRemoteEnabled, "lblRemoteEnabled");
			lblRemoteEnabled.ForeColor = Color.Green;
			lblRemoteEnabled.Name = "lblRemoteEnabled";
			// 
			// ProgramOptionsForm
			// 
			AcceptButton = butOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = butCancel;
			ControlBox = false;
			Controls.Add(lblRemoteEnabled);
			Controls.Add(panelFooter);
			Controls.Add(chkShowFooter);
			Controls.Add(chkMenuOnPriScreen);
			Controls.Add(cbScreenMode);
			Controls.Add(label3);
			Controls.Add(bmpLogo);
			Controls.Add(butBrowseLogo);
			Controls.Add(cbLanguage);
			Controls.Add(butClearLogo);
			Controls.Add(label1);
			Controls.Add(label2);
			Controls.Add(butCancel);
			Controls.Add(butOk);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "ProgramOptionsForm";
			((System.ComponentModel.ISupportInitialize)bmpLogo).EndInit();
			panelFooter.ResumeLayout(false);
			panelFooter.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private Button butOk;
		private Button butCancel;
		private Button butBrowseLogo;
		private PictureBox bmpLogo;
		private OpenFileDialog openFileDialog;
		private Button butClearLogo;
		private ComboBox cbLanguage;
		private Label label2;
		private Label label1;
		private Label label3;
		private ComboBox cbScreenMode;
		private CheckBox chkMenuOnPriScreen;
		private CheckBox chkShowFooter;
		private CheckBox chkShowURL;
		private CheckBox chkShowClock;
		private Panel panelFooter;
		private Label lblRemoteEnabled;
	}
}
