namespace ValneTix.UI.Forms
{
    partial class PoolRoundSetupForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoolRoundSetupForm));
            this.lblNumComps = new System.Windows.Forms.Label();
            this.lbPools = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOpts = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.promoCtl = new PoolPromotionControl();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNumComps
            // 
            resources.ApplyResources(this.lblNumComps, "lblNumComps");
            this.lblNumComps.Name = "lblNumComps";
            // 
            // lbPools
            // 
            resources.ApplyResources(this.lbPools, "lbPools");
            this.lbPools.Name = "lbPools";
            this.lbPools.SelectedIndexChanged += new System.EventHandler(this.lbPools_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // butOpts
            // 
            resources.ApplyResources(this.butOpts, "butOpts");
            this.butOpts.Name = "butOpts";
            this.butOpts.UseVisualStyleBackColor = true;
            this.butOpts.Click += new System.EventHandler(this.butOpts_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.lblNumComps);
            this.panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Name = "label5";
            // 
            // promoCtl
            // 
            resources.ApplyResources(this.promoCtl, "promoCtl");
            this.promoCtl.Name = "promoCtl";
            // 
            // PoolRoundSetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.promoCtl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.butOpts);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbPools);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PoolRoundSetupForm";
            this.ShowInTaskbar = false;
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lbPools;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label lblNumComps;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOpts;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private PoolPromotionControl promoCtl;
    }
}
