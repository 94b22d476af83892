namespace ValneTix.UI.Forms
{
	partial class LateElimRoundOptionsForm
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LateElimRoundOptionsForm));
			this.butOk = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbScoresheet = new System.Windows.Forms.ComboBox();
			this.cbVideoFrom = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cbCallRoom = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			this.butOk.Click += new System.EventHandler(this.butOk_Click);
			// 
			// butCancel
			// 
			resources.ApplyResources(this.butCancel, "butCancel");
			this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butCancel.Name = "butCancel";
			this.butCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cbScoresheet
			// 
			resources.ApplyResources(this.cbScoresheet, "cbScoresheet");
			this.cbScoresheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbScoresheet.FormattingEnabled = true;
			this.cbScoresheet.Name = "cbScoresheet";
			// 
			// cbVideoFrom
			// 
			resources.ApplyResources(this.cbVideoFrom, "cbVideoFrom");
			this.cbVideoFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVideoFrom.Name = "cbVideoFrom";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// cbCallRoom
			// 
			resources.ApplyResources(this.cbCallRoom, "cbCallRoom");
			this.cbCallRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCallRoom.Name = "cbCallRoom";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// LateElimRoundOptionsForm
			// 
			this.AcceptButton = this.butOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butCancel;
			this.ControlBox = false;
			this.Controls.Add(this.cbCallRoom);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cbVideoFrom);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cbScoresheet);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LateElimRoundOptionsForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbScoresheet;
		private System.Windows.Forms.ComboBox cbVideoFrom;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox cbCallRoom;
		private System.Windows.Forms.Label label9;
	}
}
