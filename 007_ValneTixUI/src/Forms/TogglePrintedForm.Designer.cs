namespace ValneTix.UI.Forms
{
	partial class TogglePrintedForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TogglePrintedForm));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lbItems = new System.Windows.Forms.CheckedListBox();
            this.butSelAll = new System.Windows.Forms.Button();
            this.butSelNone = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lbItems
            // 
            resources.ApplyResources(this.lbItems, "lbItems");
            this.lbItems.CheckOnClick = true;
            this.lbItems.FormattingEnabled = true;
            this.lbItems.Name = "lbItems";
            this.lbItems.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbEvents_Format);
            // 
            // butSelAll
            // 
            resources.ApplyResources(this.butSelAll, "butSelAll");
            this.butSelAll.Name = "butSelAll";
            this.butSelAll.UseVisualStyleBackColor = true;
            this.butSelAll.Click += new System.EventHandler(this.butSelAll_Click);
            // 
            // butSelNone
            // 
            resources.ApplyResources(this.butSelNone, "butSelNone");
            this.butSelNone.Name = "butSelNone";
            this.butSelNone.UseVisualStyleBackColor = true;
            this.butSelNone.Click += new System.EventHandler(this.butSelNone_Click);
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
            // TogglePrintedForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butSelNone);
            this.Controls.Add(this.butSelAll);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TogglePrintedForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.CheckedListBox lbItems;
        private System.Windows.Forms.Button butSelAll;
        private System.Windows.Forms.Button butSelNone;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
	}
}
