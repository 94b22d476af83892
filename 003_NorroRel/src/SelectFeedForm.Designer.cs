using System.ComponentModel;
using System.Windows.Forms;

namespace NorroRel
{
	partial class SelectFeedForm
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
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFeedForm));
			lblStatus = new Label();
			butOk = new Button();
			butCancel = new Button();
			tvTournFeeds = new TreeView();
			chkShowNoFeeds = new CheckBox();
			SuspendLayout();
			// 
			// lblStatus
			// 
			resources.ApplyResources(lblStatus, "lblStatus");
			lblStatus.Name = "lblStatus";
			// 
			// butOk
			// 
			resources.ApplyResources(butOk, "butOk");
			butOk.DialogResult = DialogResult.OK;
			butOk.Name = "butOk";
			butOk.UseVisualStyleBackColor = true;
			// 
			// butCancel
			// 
			resources.ApplyResources(butCancel, "butCancel");
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";
			butCancel.UseVisualStyleBackColor = true;
			// 
			// tvTournFeeds
			// 
			resources.ApplyResources(tvTournFeeds, "tvTournFeeds");
			tvTournFeeds.HideSelection = false;
			tvTournFeeds.Name = "tvTournFeeds";
			tvTournFeeds.AfterSelect += tvTournFeeds_AfterSelect;
			tvTournFeeds.DoubleClick += tvTournFeeds_DoubleClick;
			// 
			// chkShowNoFeeds
			// 
			resources.ApplyResources(chkShowNoFeeds, "chkShowNoFeeds");
			chkShowNoFeeds.Name = "chkShowNoFeeds";
			chkShowNoFeeds.UseVisualStyleBackColor = true;
			chkShowNoFeeds.CheckedChanged += chkShowNoFeeds_CheckedChanged;
			// 
			// SelectFeedForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			ControlBox = false;
			Controls.Add(chkShowNoFeeds);
			Controls.Add(tvTournFeeds);
			Controls.Add(lblStatus);
			Controls.Add(butCancel);
			Controls.Add(butOk);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "SelectFeedForm";
			FormClosing += SelectFeedForm_FormClosing;
			Load += SelectFeedForm_Load;
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private Label lblStatus;
		private Button butOk;
		private Button butCancel;
		private TreeView tvTournFeeds;
		private CheckBox chkShowNoFeeds;
	}
}
