namespace ValneTix.UI.Forms
{
	partial class ABCIndividualResultsForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.DataGridView gridResults;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Label label1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABCIndividualResultsForm));
			this.butOk = new System.Windows.Forms.Button();
			this.gridResults = new System.Windows.Forms.DataGridView();
			this.butSave = new System.Windows.Forms.Button();
			this.butPrint = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
			this.SuspendLayout();
			// 
			// butOk
			// 
			resources.ApplyResources(this.butOk, "butOk");
			this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.butOk.Name = "butOk";
			this.butOk.UseVisualStyleBackColor = true;
			// 
			// gridResults
			// 
			resources.ApplyResources(this.gridResults, "gridResults");
			this.gridResults.BackgroundColor = System.Drawing.SystemColors.Control;
			this.gridResults.Name = "gridResults";
			this.gridResults.ReadOnly = true;
			// 
			// butSave
			// 
			resources.ApplyResources(this.butSave, "butSave");
			this.butSave.Name = "butSave";
			this.butSave.Text = Properties.Strings.Button_Export;
			this.butSave.Click += new System.EventHandler(this.butSave_Click);
			// 
			// butPrint
			// 
			resources.ApplyResources(this.butPrint, "butPrint");
			this.butPrint.Name = "butPrint";
			this.butPrint.Text = Properties.Strings.Button_Print;
			this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ABCIndividualResultsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butSave);
			this.Controls.Add(this.butPrint);
			this.Controls.Add(this.gridResults);
			this.Controls.Add(this.butOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ABCIndividualResultsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PromoteABCFencersForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
