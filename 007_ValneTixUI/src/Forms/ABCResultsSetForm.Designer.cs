namespace ValneTix.UI.Forms
{
	partial class ABCResultsSetForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lbResults;
		private System.Windows.Forms.Button butNew;
		private System.Windows.Forms.Button butDelete;
		private System.Windows.Forms.Button butClose;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABCResultsSetForm));
			this.label1 = new System.Windows.Forms.Label();
			this.lbResults = new System.Windows.Forms.ListBox();
			this.butNew = new System.Windows.Forms.Button();
			this.butDelete = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// lbResults
			// 
			resources.ApplyResources(this.lbResults, "lbResults");
			this.lbResults.FormattingEnabled = true;
			this.lbResults.Name = "lbResults";
			this.lbResults.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbResults_Format);
			// 
			// butNew
			// 
			resources.ApplyResources(this.butNew, "butNew");
			this.butNew.Name = "butNew";
			this.butNew.UseVisualStyleBackColor = true;
			this.butNew.Click += new System.EventHandler(this.butNew_Click);
			// 
			// butDelete
			// 
			resources.ApplyResources(this.butDelete, "butDelete");
			this.butDelete.Name = "butDelete";
			this.butDelete.UseVisualStyleBackColor = true;
			this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
			// 
			// butClose
			// 
			resources.ApplyResources(this.butClose, "butClose");
			this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butClose.Name = "butClose";
			this.butClose.UseVisualStyleBackColor = true;
			// 
			// ABCResultsSetForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.butDelete);
			this.Controls.Add(this.butNew);
			this.Controls.Add(this.lbResults);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ABCResultsSetForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
