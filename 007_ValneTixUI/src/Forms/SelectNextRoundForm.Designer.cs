using System;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    partial class SelectNextRoundForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button butOk;
        private Button butCancel;
        private Label label1;
        private RadioButton butPools;
        private RadioButton butDE;
        private RadioButton butNone;
        private RadioButton butRep;
        private Label lblNumComps;
        private Label sep2;
        private Label sep1;
        private Panel titlePanel;
        private RadioButton butAPF;
        private CheckBox chkByes;
        private NumericUpDown numByes;
        private Label lblByes2;
        private Label lblByes1;
        private Label lblRemainingFence;
        private ComboBox cbApfFrom;
        private ComboBox cbRepFrom;
        private CheckBox chkSPF;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectNextRoundForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.butPools = new System.Windows.Forms.RadioButton();
            this.butDE = new System.Windows.Forms.RadioButton();
            this.butNone = new System.Windows.Forms.RadioButton();
            this.butRep = new System.Windows.Forms.RadioButton();
            this.lblNumComps = new System.Windows.Forms.Label();
            this.sep2 = new System.Windows.Forms.Label();
            this.sep1 = new System.Windows.Forms.Label();
            this.titlePanel = new System.Windows.Forms.Panel();
            this.butAPF = new System.Windows.Forms.RadioButton();
            this.chkByes = new System.Windows.Forms.CheckBox();
            this.numByes = new System.Windows.Forms.NumericUpDown();
            this.lblByes2 = new System.Windows.Forms.Label();
            this.lblByes1 = new System.Windows.Forms.Label();
            this.lblRemainingFence = new System.Windows.Forms.Label();
            this.cbApfFrom = new System.Windows.Forms.ComboBox();
            this.cbRepFrom = new System.Windows.Forms.ComboBox();
            this.chkSPF = new System.Windows.Forms.CheckBox();
            this.titlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numByes)).BeginInit();
            this.SuspendLayout();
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butPools
            // 
            resources.ApplyResources(this.butPools, "butPools");
            this.butPools.Name = "butPools";
            this.butPools.CheckedChanged += new System.EventHandler(this.OnRoundTypeChanged);
            // 
            // butDE
            // 
            resources.ApplyResources(this.butDE, "butDE");
            this.butDE.Name = "butDE";
            this.butDE.CheckedChanged += new System.EventHandler(this.OnRoundTypeChanged);
            // 
            // butNone
            // 
            resources.ApplyResources(this.butNone, "butNone");
            this.butNone.Name = "butNone";
            this.butNone.CheckedChanged += new System.EventHandler(this.OnRoundTypeChanged);
            // 
            // butRep
            // 
            resources.ApplyResources(this.butRep, "butRep");
            this.butRep.Name = "butRep";
            this.butRep.CheckedChanged += new System.EventHandler(this.OnRoundTypeChanged);
            // 
            // lblNumComps
            // 
            resources.ApplyResources(this.lblNumComps, "lblNumComps");
            this.lblNumComps.Name = "lblNumComps";
            // 
            // sep2
            // 
            resources.ApplyResources(this.sep2, "sep2");
            this.sep2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sep2.Name = "sep2";
            // 
            // sep1
            // 
            resources.ApplyResources(this.sep1, "sep1");
            this.sep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sep1.Name = "sep1";
            // 
            // titlePanel
            // 
            resources.ApplyResources(this.titlePanel, "titlePanel");
            this.titlePanel.BackColor = System.Drawing.Color.White;
            this.titlePanel.Controls.Add(this.label1);
            this.titlePanel.Name = "titlePanel";
            // 
            // butAPF
            // 
            resources.ApplyResources(this.butAPF, "butAPF");
            this.butAPF.Name = "butAPF";
            this.butAPF.CheckedChanged += new System.EventHandler(this.OnRoundTypeChanged);
            // 
            // chkByes
            // 
            resources.ApplyResources(this.chkByes, "chkByes");
            this.chkByes.Name = "chkByes";
            this.chkByes.UseVisualStyleBackColor = true;
            this.chkByes.CheckedChanged += new System.EventHandler(this.chkByes_CheckedChanged);
            // 
            // numByes
            // 
            resources.ApplyResources(this.numByes, "numByes");
            this.numByes.Name = "numByes";
            this.numByes.ValueChanged += new System.EventHandler(this.numByes_ValueChanged);
            // 
            // lblByes2
            // 
            resources.ApplyResources(this.lblByes2, "lblByes2");
            this.lblByes2.Name = "lblByes2";
            // 
            // lblByes1
            // 
            resources.ApplyResources(this.lblByes1, "lblByes1");
            this.lblByes1.Name = "lblByes1";
            // 
            // lblRemainingFence
            // 
            resources.ApplyResources(this.lblRemainingFence, "lblRemainingFence");
            this.lblRemainingFence.Name = "lblRemainingFence";
            // 
            // cbApfFrom
            // 
            resources.ApplyResources(this.cbApfFrom, "cbApfFrom");
            this.cbApfFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbApfFrom.FormattingEnabled = true;
            this.cbApfFrom.Name = "cbApfFrom";
            this.cbApfFrom.SelectedIndexChanged += new System.EventHandler(this.cbApfFrom_SelectedIndexChanged);
            // 
            // cbRepFrom
            // 
            resources.ApplyResources(this.cbRepFrom, "cbRepFrom");
            this.cbRepFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRepFrom.FormattingEnabled = true;
            this.cbRepFrom.Name = "cbRepFrom";
            // 
            // chkSPF
            // 
            resources.ApplyResources(this.chkSPF, "chkSPF");
            this.chkSPF.Name = "chkSPF";
            this.chkSPF.UseVisualStyleBackColor = true;
            // 
            // SelectNextRoundForm
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.chkSPF);
            this.Controls.Add(this.cbRepFrom);
            this.Controls.Add(this.cbApfFrom);
            this.Controls.Add(this.lblRemainingFence);
            this.Controls.Add(this.lblByes1);
            this.Controls.Add(this.lblByes2);
            this.Controls.Add(this.numByes);
            this.Controls.Add(this.chkByes);
            this.Controls.Add(this.sep2);
            this.Controls.Add(this.sep1);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.lblNumComps);
            this.Controls.Add(this.butRep);
            this.Controls.Add(this.butNone);
            this.Controls.Add(this.butDE);
            this.Controls.Add(this.butPools);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butAPF);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelectNextRoundForm";
            this.ShowInTaskbar = false;
            this.titlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numByes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
