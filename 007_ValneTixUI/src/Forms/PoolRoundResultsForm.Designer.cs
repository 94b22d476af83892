namespace ValneTix.UI.Forms
{
    partial class PoolRoundResultsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoolRoundResultsForm));
            this.butCancel = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.gridSeeding = new System.Windows.Forms.DataGridView();
            this.butPrint = new System.Windows.Forms.Button();
            this.butSave = new System.Windows.Forms.Button();
            this.lblPromote = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.butChange = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridSeeding)).BeginInit();
            this.SuspendLayout();
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            // 
            // gridSeeding
            // 
            resources.ApplyResources(this.gridSeeding, "gridSeeding");
            this.gridSeeding.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridSeeding.Name = "gridSeeding";
            this.gridSeeding.ReadOnly = true;
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // lblPromote
            // 
            resources.ApplyResources(this.lblPromote, "lblPromote");
            this.lblPromote.Name = "lblPromote";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butChange
            // 
            resources.ApplyResources(this.butChange, "butChange");
            this.butChange.Name = "butChange";
            this.butChange.UseVisualStyleBackColor = true;
            this.butChange.Click += new System.EventHandler(this.butChange_Click);
            // 
            // PoolRoundResultsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butChange);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPromote);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.gridSeeding);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PoolRoundResultsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PoolPromotionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSeeding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.DataGridView gridSeeding;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Label lblPromote;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butChange;
    }
}
