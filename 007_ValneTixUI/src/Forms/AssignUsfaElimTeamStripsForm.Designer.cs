 using System;
 using System.Windows.Forms;
namespace ValneTix.UI.Forms
{
    partial class AssignUsfaElimTeamStripsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignUsfaElimTeamStripsForm));
            this.butStripColors = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.butPrint = new System.Windows.Forms.Button();
            this.butClearAll = new System.Windows.Forms.Button();
            this.butApplyStrips = new System.Windows.Forms.Button();
            this.lblMatches = new System.Windows.Forms.Label();
            this.txtStrips = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOk = new System.Windows.Forms.Button();
            this.gridStrips = new System.Windows.Forms.DataGridView();
            this.cbRound = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridStrips)).BeginInit();
            this.SuspendLayout();
            // 
            // butStripColors
            // 
            resources.ApplyResources(this.butStripColors, "butStripColors");
            this.butStripColors.Image = ValneTix.UI.Properties.Graphics.StripColors;
            this.butStripColors.Name = "butStripColors";
            this.butStripColors.UseVisualStyleBackColor = true;
            this.butStripColors.Click += new System.EventHandler(this.butStripColors_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butClearAll
            // 
            resources.ApplyResources(this.butClearAll, "butClearAll");
            this.butClearAll.Name = "butClearAll";
            this.butClearAll.UseVisualStyleBackColor = true;
            this.butClearAll.Click += new System.EventHandler(this.butClearAll_Click);
            // 
            // butApplyStrips
            // 
            resources.ApplyResources(this.butApplyStrips, "butApplyStrips");
            this.butApplyStrips.BackColor = System.Drawing.Color.LightGreen;
            this.butApplyStrips.Name = "butApplyStrips";
            this.butApplyStrips.UseVisualStyleBackColor = false;
            this.butApplyStrips.Click += new System.EventHandler(this.butApplyStrips_Click);
            // 
            // lblMatches
            // 
            resources.ApplyResources(this.lblMatches, "lblMatches");
            this.lblMatches.Name = "lblMatches";
            // 
            // txtStrips
            // 
            resources.ApplyResources(this.txtStrips, "txtStrips");
            this.txtStrips.Name = "txtStrips";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // gridStrips
            // 
            resources.ApplyResources(this.gridStrips, "gridStrips");
            this.gridStrips.Name = "gridStrips";
            // 
            // cbRound
            // 
            resources.ApplyResources(this.cbRound, "cbRound");
            this.cbRound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRound.FormattingEnabled = true;
            this.cbRound.Name = "cbRound";
            this.cbRound.SelectedIndexChanged += new System.EventHandler(this.cbRound_SelectedIndexChanged);
            this.cbRound.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbRound_Format);
            // 
            // AssignUsfaElimTeamStripsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.cbRound);
            this.Controls.Add(this.butStripColors);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butClearAll);
            this.Controls.Add(this.butApplyStrips);
            this.Controls.Add(this.lblMatches);
            this.Controls.Add(this.txtStrips);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridStrips);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AssignUsfaElimTeamStripsForm";
            ((System.ComponentModel.ISupportInitialize)(this.gridStrips)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butStripColors;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butClearAll;
        private System.Windows.Forms.Button butApplyStrips;
        private System.Windows.Forms.Label lblMatches;
        private System.Windows.Forms.TextBox txtStrips;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.DataGridView gridStrips;
        private ComboBox cbRound;
    }
}
