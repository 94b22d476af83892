namespace ValneTix.UI.Forms
{
    partial class IneligibleFencerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IneligibleFencerForm));
            this.butOk = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lbStrings = new System.Windows.Forms.ListBox();
            this.butStartAnyway = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butOk.Name = "butOk";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lbStrings
            // 
            resources.ApplyResources(this.lbStrings, "lbStrings");
            this.lbStrings.Name = "lbStrings";
            this.lbStrings.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // butStartAnyway
            // 
            resources.ApplyResources(this.butStartAnyway, "butStartAnyway");
            this.butStartAnyway.Name = "butStartAnyway";
            this.butStartAnyway.Click += new System.EventHandler(this.butStartAnyway_Click);
            // 
            // IneligibleFencerForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butOk;
            this.ControlBox = false;
            this.Controls.Add(this.butStartAnyway);
            this.Controls.Add(this.lbStrings);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.butOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IneligibleFencerForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ListBox lbStrings;
        private System.Windows.Forms.Button butStartAnyway;
    }
}
