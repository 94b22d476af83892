using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.DBSync;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	internal class SelectDBSyncModeForm : Form, ILocalizable
	{
		private System.ComponentModel.IContainer components = null;

		private Label label1;
		private RadioButton rbAcceptExternal;
		private RadioButton rbAcceptInternal;
		private Label label2;
		private Label label3;
		private RadioButton rbPrompt;
		private Label label4;
		private Button butOk;

		//*****************************************************************************
		public SelectDBSyncModeForm()
		{
			InitializeComponent();
			FontFixer.FixFonts(this);   // *localized*
		}

		//*****************************************************************************
		public ObjectSyncMode GetSyncMode()
		{
			if(rbAcceptExternal.Checked)
				return ObjectSyncMode.AcceptExternal;
			if(rbAcceptInternal.Checked)
				return ObjectSyncMode.AcceptInternal;
			else	// rbPrompt
				return ObjectSyncMode.ManualUnlessInternalUnknown;
		}

		//*****************************************************************************
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//*****************************************************************************
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDBSyncModeForm));
			this.label1 = new Label();
			this.rbAcceptExternal = new RadioButton();
			this.rbAcceptInternal = new RadioButton();
			this.label2 = new Label();
			this.label3 = new Label();
			this.rbPrompt = new RadioButton();
			this.label4 = new Label();
			this.butOk = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// rbAcceptExternal
			// 
			resources.ApplyResources(this.rbAcceptExternal, "rbAcceptExternal");
			this.rbAcceptExternal.Checked = true;
			this.rbAcceptExternal.Name = "rbAcceptExternal";
			this.rbAcceptExternal.TabStop = true;
			this.rbAcceptExternal.UseVisualStyleBackColor = true;
			// 
			// rbAcceptInternal
			// 
			resources.ApplyResources(this.rbAcceptInternal, "rbAcceptInternal");
			this.rbAcceptInternal.Name = "rbAcceptInternal";
			this.rbAcceptInternal.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// rbPrompt
			// 
			resources.ApplyResources(this.rbPrompt, "rbPrompt");
			this.rbPrompt.Name = "rbPrompt";
			this.rbPrompt.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.DialogResult = DialogResult.OK;
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			// 
			// SelectDBSyncModeForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.rbPrompt);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.rbAcceptInternal);
			this.Controls.Add(this.rbAcceptExternal);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "SelectDBSyncModeForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
