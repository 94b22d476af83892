namespace ValneTix.UI.Forms
{
    partial class LayoutPoolOptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutPoolOptionsForm));
            this.chkMinConfDiv = new System.Windows.Forms.CheckBox();
            this.chkRandomize = new System.Windows.Forms.CheckBox();
            this.butOk = new System.Windows.Forms.Button();
            this.chkMinConfPriClub = new System.Windows.Forms.CheckBox();
            this.chkMinConfNat = new System.Windows.Forms.CheckBox();
            this.chkMinConfSecClub = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkTopSeedBigPools = new System.Windows.Forms.CheckBox();
            this.chkSwapRanked = new System.Windows.Forms.CheckBox();
            this.chkUseOptimizedAlg = new System.Windows.Forms.CheckBox();
            this.panelConflictOpts = new System.Windows.Forms.Panel();
            this.chkGroupedPools = new System.Windows.Forms.CheckBox();
            this.panelSharks = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.udNumSharks = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkSharksMinnows = new System.Windows.Forms.CheckBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbTeammates = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMaxScore = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.panelConflictOpts.SuspendLayout();
            this.panelSharks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udNumSharks)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkMinConfDiv
            // 
            resources.ApplyResources(this.chkMinConfDiv, "chkMinConfDiv");
            this.chkMinConfDiv.Name = "chkMinConfDiv";
            // 
            // chkRandomize
            // 
            resources.ApplyResources(this.chkRandomize, "chkRandomize");
            this.chkRandomize.Name = "chkRandomize";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // chkMinConfPriClub
            // 
            resources.ApplyResources(this.chkMinConfPriClub, "chkMinConfPriClub");
            this.chkMinConfPriClub.Name = "chkMinConfPriClub";
            this.chkMinConfPriClub.CheckedChanged += new System.EventHandler(this.chkMinConfPriClub_CheckedChanged);
            // 
            // chkMinConfNat
            // 
            resources.ApplyResources(this.chkMinConfNat, "chkMinConfNat");
            this.chkMinConfNat.Name = "chkMinConfNat";
            // 
            // chkMinConfSecClub
            // 
            resources.ApplyResources(this.chkMinConfSecClub, "chkMinConfSecClub");
            this.chkMinConfSecClub.Name = "chkMinConfSecClub";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.chkTopSeedBigPools);
            this.groupBox4.Controls.Add(this.chkSwapRanked);
            this.groupBox4.Controls.Add(this.chkUseOptimizedAlg);
            this.groupBox4.Controls.Add(this.panelConflictOpts);
            this.groupBox4.Controls.Add(this.chkGroupedPools);
            this.groupBox4.Controls.Add(this.panelSharks);
            this.groupBox4.Controls.Add(this.chkSharksMinnows);
            this.groupBox4.Controls.Add(this.chkRandomize);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // chkTopSeedBigPools
            // 
            resources.ApplyResources(this.chkTopSeedBigPools, "chkTopSeedBigPools");
            this.chkTopSeedBigPools.Name = "chkTopSeedBigPools";
            // 
            // chkSwapRanked
            // 
            resources.ApplyResources(this.chkSwapRanked, "chkSwapRanked");
            this.chkSwapRanked.Name = "chkSwapRanked";
            // 
            // chkUseOptimizedAlg
            // 
            resources.ApplyResources(this.chkUseOptimizedAlg, "chkUseOptimizedAlg");
            this.chkUseOptimizedAlg.Name = "chkUseOptimizedAlg";
            // 
            // panelConflictOpts
            // 
            resources.ApplyResources(this.panelConflictOpts, "panelConflictOpts");
            this.panelConflictOpts.Controls.Add(this.chkMinConfPriClub);
            this.panelConflictOpts.Controls.Add(this.label2);
            this.panelConflictOpts.Controls.Add(this.chkMinConfNat);
            this.panelConflictOpts.Controls.Add(this.chkMinConfDiv);
            this.panelConflictOpts.Controls.Add(this.chkMinConfSecClub);
            this.panelConflictOpts.Name = "panelConflictOpts";
            // 
            // chkGroupedPools
            // 
            resources.ApplyResources(this.chkGroupedPools, "chkGroupedPools");
            this.chkGroupedPools.Name = "chkGroupedPools";
            this.chkGroupedPools.CheckedChanged += new System.EventHandler(this.chkGroupedPools_CheckedChanged);
            // 
            // panelSharks
            // 
            resources.ApplyResources(this.panelSharks, "panelSharks");
            this.panelSharks.Controls.Add(this.label5);
            this.panelSharks.Controls.Add(this.udNumSharks);
            this.panelSharks.Controls.Add(this.label4);
            this.panelSharks.Name = "panelSharks";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // udNumSharks
            // 
            resources.ApplyResources(this.udNumSharks, "udNumSharks");
            this.udNumSharks.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.udNumSharks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udNumSharks.Name = "udNumSharks";
            this.udNumSharks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkSharksMinnows
            // 
            resources.ApplyResources(this.chkSharksMinnows, "chkSharksMinnows");
            this.chkSharksMinnows.Name = "chkSharksMinnows";
            this.chkSharksMinnows.CheckedChanged += new System.EventHandler(this.chkSharksMinnows_CheckedChanged);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbTeammates);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtMaxScore);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbTeammates
            // 
            resources.ApplyResources(this.cbTeammates, "cbTeammates");
            this.cbTeammates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTeammates.FormattingEnabled = true;
            this.cbTeammates.Name = "cbTeammates";
            this.cbTeammates.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbTeammates_Format);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtMaxScore
            // 
            resources.ApplyResources(this.txtMaxScore, "txtMaxScore");
            this.txtMaxScore.Name = "txtMaxScore";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // LayoutPoolOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutPoolOptionsForm";
            this.ShowInTaskbar = false;
            this.groupBox4.ResumeLayout(false);
            this.panelConflictOpts.ResumeLayout(false);
            this.panelConflictOpts.PerformLayout();
            this.panelSharks.ResumeLayout(false);
            this.panelSharks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udNumSharks)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.CheckBox chkMinConfDiv;
        private System.Windows.Forms.CheckBox chkRandomize;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.CheckBox chkMinConfPriClub;
        private System.Windows.Forms.CheckBox chkMinConfNat;
        private System.Windows.Forms.CheckBox chkMinConfSecClub;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkSharksMinnows;
        private System.Windows.Forms.Panel panelSharks;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown udNumSharks;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.CheckBox chkGroupedPools;
        private System.Windows.Forms.Panel panelConflictOpts;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbTeammates;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMaxScore;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkUseOptimizedAlg;
        private System.Windows.Forms.CheckBox chkSwapRanked;
        private System.Windows.Forms.CheckBox chkTopSeedBigPools;
    }
}
