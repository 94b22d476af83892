namespace ValneTix.UI.Forms
{
	partial class StringListForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringListForm));
            this.butOk = new System.Windows.Forms.Button();
            this.txtStrings = new System.Windows.Forms.TextBox();
            this.butPrint = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.butPreview = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Text = global::ValneTix.UI.Properties.Strings.Button_OK;
            // 
            // txtStrings
            // 
            resources.ApplyResources(this.txtStrings, "txtStrings");
            this.txtStrings.Name = "txtStrings";
            this.txtStrings.ReadOnly = true;
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Text = global::ValneTix.UI.Properties.Strings.Button_Print;
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Text = global::ValneTix.UI.Properties.Strings.Button_Export;
            this.butSave.UseVisualStyleBackColor = true;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butPreview
            // 
            resources.ApplyResources(this.butPreview, "butPreview");
            this.butPreview.Name = "butPreview";
            this.butPreview.UseVisualStyleBackColor = true;
            this.butPreview.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // StringListForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butOk;
            this.ControlBox = false;
            this.Controls.Add(this.butPreview);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.txtStrings);
            this.Controls.Add(this.butOk);
            this.Name = "StringListForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.StringListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.Button butOk;
		private System.Windows.Forms.TextBox txtStrings;
		private System.Windows.Forms.Button butPrint;
		private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butPreview;
	}
}
