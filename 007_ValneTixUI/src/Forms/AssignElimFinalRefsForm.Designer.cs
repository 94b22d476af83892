namespace ValneTix.UI.Forms
{
	partial class AssignElimFinalRefsForm
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignElimFinalRefsForm));
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblNumRefs = new System.Windows.Forms.Label();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOk = new System.Windows.Forms.Button();
			this.gridSelectedRefs = new System.Windows.Forms.DataGridView();
			this.chkSemiVideo = new System.Windows.Forms.CheckBox();
			this.chkAssignSemisBronze = new System.Windows.Forms.CheckBox();
			this.chkSemiRefs = new System.Windows.Forms.CheckBox();
			this.chkSemiAssist = new System.Windows.Forms.CheckBox();
			this.gbSemisBronze = new System.Windows.Forms.GroupBox();
			this.chkSemisSimul = new System.Windows.Forms.CheckBox();
			this.gbFinals = new System.Windows.Forms.GroupBox();
			this.chkFinalsVideoDifferent = new System.Windows.Forms.CheckBox();
			this.chkFinalVideo = new System.Windows.Forms.CheckBox();
			this.chkFinalAssist = new System.Windows.Forms.CheckBox();
			this.chkFinalRef = new System.Windows.Forms.CheckBox();
			this.chkFinalsRefDifferent = new System.Windows.Forms.CheckBox();
			this.chkAssignFinals = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.udNumRefs = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.butDraw = new System.Windows.Forms.Button();
			this.butSelRefs = new System.Windows.Forms.Button();
			this.gridAssignedRefs = new System.Windows.Forms.DataGridView();
			this.label3 = new System.Windows.Forms.Label();
			this.butClear = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridSelectedRefs)).BeginInit();
			this.gbSemisBronze.SuspendLayout();
			this.gbFinals.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udNumRefs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAssignedRefs)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// lblNumRefs
			// 
			resources.ApplyResources(this.lblNumRefs, "lblNumRefs");
			this.lblNumRefs.Name = "lblNumRefs";
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// gridSelectedRefs
			// 
			resources.ApplyResources(this.gridSelectedRefs, "gridSelectedRefs");
			this.gridSelectedRefs.Name = "gridSelectedRefs";
			this.gridSelectedRefs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// chkSemiVideo
			// 
			resources.ApplyResources(this.chkSemiVideo, "chkSemiVideo");
			this.chkSemiVideo.Checked = true;
			this.chkSemiVideo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSemiVideo.Name = "chkSemiVideo";
			this.chkSemiVideo.UseVisualStyleBackColor = true;
			// 
			// chkAssignSemisBronze
			// 
			resources.ApplyResources(this.chkAssignSemisBronze, "chkAssignSemisBronze");
			this.chkAssignSemisBronze.Checked = true;
			this.chkAssignSemisBronze.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAssignSemisBronze.Name = "chkAssignSemisBronze";
			this.chkAssignSemisBronze.UseVisualStyleBackColor = true;
			this.chkAssignSemisBronze.CheckedChanged += new System.EventHandler(this.chkAssignSemisBronze_CheckedChanged);
			// 
			// chkSemiRefs
			// 
			resources.ApplyResources(this.chkSemiRefs, "chkSemiRefs");
			this.chkSemiRefs.Checked = true;
			this.chkSemiRefs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSemiRefs.Name = "chkSemiRefs";
			this.chkSemiRefs.UseVisualStyleBackColor = true;
			// 
			// chkSemiAssist
			// 
			resources.ApplyResources(this.chkSemiAssist, "chkSemiAssist");
			this.chkSemiAssist.Checked = true;
			this.chkSemiAssist.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSemiAssist.Name = "chkSemiAssist";
			this.chkSemiAssist.UseVisualStyleBackColor = true;
			// 
			// gbSemisBronze
			// 
			resources.ApplyResources(this.gbSemisBronze, "gbSemisBronze");
			this.gbSemisBronze.Controls.Add(this.chkSemisSimul);
			this.gbSemisBronze.Controls.Add(this.chkSemiVideo);
			this.gbSemisBronze.Controls.Add(this.chkSemiAssist);
			this.gbSemisBronze.Controls.Add(this.chkSemiRefs);
			this.gbSemisBronze.Name = "gbSemisBronze";
			this.gbSemisBronze.TabStop = false;
			// 
			// chkSemisSimul
			// 
			resources.ApplyResources(this.chkSemisSimul, "chkSemisSimul");
			this.chkSemisSimul.Name = "chkSemisSimul";
			this.chkSemisSimul.UseVisualStyleBackColor = true;
			// 
			// gbFinals
			// 
			resources.ApplyResources(this.gbFinals, "gbFinals");
			this.gbFinals.Controls.Add(this.chkFinalsVideoDifferent);
			this.gbFinals.Controls.Add(this.chkFinalVideo);
			this.gbFinals.Controls.Add(this.chkFinalAssist);
			this.gbFinals.Controls.Add(this.chkFinalRef);
			this.gbFinals.Controls.Add(this.chkFinalsRefDifferent);
			this.gbFinals.Name = "gbFinals";
			this.gbFinals.TabStop = false;
			// 
			// chkFinalsVideoDifferent
			// 
			resources.ApplyResources(this.chkFinalsVideoDifferent, "chkFinalsVideoDifferent");
			this.chkFinalsVideoDifferent.Checked = true;
			this.chkFinalsVideoDifferent.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkFinalsVideoDifferent.Name = "chkFinalsVideoDifferent";
			this.chkFinalsVideoDifferent.UseVisualStyleBackColor = true;
			// 
			// chkFinalVideo
			// 
			resources.ApplyResources(this.chkFinalVideo, "chkFinalVideo");
			this.chkFinalVideo.Checked = true;
			this.chkFinalVideo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkFinalVideo.Name = "chkFinalVideo";
			this.chkFinalVideo.UseVisualStyleBackColor = true;
			// 
			// chkFinalAssist
			// 
			resources.ApplyResources(this.chkFinalAssist, "chkFinalAssist");
			this.chkFinalAssist.Checked = true;
			this.chkFinalAssist.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkFinalAssist.Name = "chkFinalAssist";
			this.chkFinalAssist.UseVisualStyleBackColor = true;
			// 
			// chkFinalRef
			// 
			resources.ApplyResources(this.chkFinalRef, "chkFinalRef");
			this.chkFinalRef.Checked = true;
			this.chkFinalRef.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkFinalRef.Name = "chkFinalRef";
			this.chkFinalRef.UseVisualStyleBackColor = true;
			// 
			// chkFinalsRefDifferent
			// 
			resources.ApplyResources(this.chkFinalsRefDifferent, "chkFinalsRefDifferent");
			this.chkFinalsRefDifferent.Checked = true;
			this.chkFinalsRefDifferent.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkFinalsRefDifferent.Name = "chkFinalsRefDifferent";
			this.chkFinalsRefDifferent.UseVisualStyleBackColor = true;
			// 
			// chkAssignFinals
			// 
			resources.ApplyResources(this.chkAssignFinals, "chkAssignFinals");
			this.chkAssignFinals.Checked = true;
			this.chkAssignFinals.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAssignFinals.Name = "chkAssignFinals";
			this.chkAssignFinals.UseVisualStyleBackColor = true;
			this.chkAssignFinals.CheckedChanged += new System.EventHandler(this.chkAssignFinals_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// udNumRefs
			// 
			resources.ApplyResources(this.udNumRefs, "udNumRefs");
			this.udNumRefs.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.udNumRefs.Name = "udNumRefs";
			this.udNumRefs.Value = new decimal(new int[] { 4, 0, 0, 0 });
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// butDraw
			// 
			resources.ApplyResources(this.butDraw, "butDraw");
			this.butDraw.BackColor = System.Drawing.Color.LightGreen;
			this.butDraw.Name = "butDraw";
			this.butDraw.UseVisualStyleBackColor = false;
			this.butDraw.Click += new System.EventHandler(this.butDraw_Click);
			// 
			// butSelRefs
			// 
			resources.ApplyResources(this.butSelRefs, "butSelRefs");
			this.butSelRefs.Name = "butSelRefs";
			this.butSelRefs.UseVisualStyleBackColor = true;
			this.butSelRefs.Click += new System.EventHandler(this.butSelRefs_Click);
			// 
			// gridAssignedRefs
			// 
			resources.ApplyResources(this.gridAssignedRefs, "gridAssignedRefs");
			this.gridAssignedRefs.Name = "gridAssignedRefs";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// butClear
			// 
			resources.ApplyResources(this.butClear, "butClear");
			this.butClear.Name = "butClear";
			this.butClear.UseVisualStyleBackColor = true;
			this.butClear.Click += new System.EventHandler(this.butClear_Click);
			// 
			// AssignElimFinalRefsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.butClear);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.gridAssignedRefs);
			this.Controls.Add(this.butSelRefs);
			this.Controls.Add(this.butDraw);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.udNumRefs);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkAssignFinals);
			this.Controls.Add(this.gbFinals);
			this.Controls.Add(this.gbSemisBronze);
			this.Controls.Add(this.chkAssignSemisBronze);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblNumRefs);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.gridSelectedRefs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AssignElimFinalRefsForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.gridSelectedRefs)).EndInit();
			this.gbSemisBronze.ResumeLayout(false);
			this.gbSemisBronze.PerformLayout();
			this.gbFinals.ResumeLayout(false);
			this.gbFinals.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udNumRefs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridAssignedRefs)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblNumRefs;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.DataGridView gridSelectedRefs;
		private System.Windows.Forms.CheckBox chkSemiVideo;
		private System.Windows.Forms.CheckBox chkAssignSemisBronze;
		private System.Windows.Forms.CheckBox chkSemiRefs;
		private System.Windows.Forms.CheckBox chkSemiAssist;
		private System.Windows.Forms.GroupBox gbSemisBronze;
		private System.Windows.Forms.GroupBox gbFinals;
		private System.Windows.Forms.CheckBox chkFinalVideo;
		private System.Windows.Forms.CheckBox chkFinalAssist;
		private System.Windows.Forms.CheckBox chkFinalRef;
		private System.Windows.Forms.CheckBox chkAssignFinals;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown udNumRefs;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button butDraw;
		private System.Windows.Forms.Button butSelRefs;
		private System.Windows.Forms.CheckBox chkSemisSimul;
		private System.Windows.Forms.DataGridView gridAssignedRefs;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button butClear;
		private System.Windows.Forms.CheckBox chkFinalsRefDifferent;
		private System.Windows.Forms.CheckBox chkFinalsVideoDifferent;
	}
}
