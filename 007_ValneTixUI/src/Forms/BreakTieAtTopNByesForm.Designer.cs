using System.Windows.Forms;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	partial class BreakTieAtTopNByesForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Button butOk;
		private Button butCancel;
		private Label label3;
		private CheckedListBox lbComps;
		private CheckBox chkManual;
		private Button butPrintScoresheet;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreakTieAtTopNByesForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbComps = new System.Windows.Forms.CheckedListBox();
            this.chkManual = new System.Windows.Forms.CheckBox();
            this.butPrintScoresheet = new System.Windows.Forms.Button();
            this.SuspendLayout();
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbComps
            // 
            resources.ApplyResources(this.lbComps, "lbComps");
            this.lbComps.CheckOnClick = true;
            this.lbComps.FormattingEnabled = true;
            this.lbComps.Name = "lbComps";
            this.lbComps.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbComps_Format);
            // 
            // chkManual
            // 
            resources.ApplyResources(this.chkManual, "chkManual");
            this.chkManual.Name = "chkManual";
            this.chkManual.UseVisualStyleBackColor = true;
            this.chkManual.CheckedChanged += new System.EventHandler(this.chkManual_CheckedChanged);
            // 
            // butPrintScoresheet
            // 
            resources.ApplyResources(this.butPrintScoresheet, "butPrintScoresheet");
            this.butPrintScoresheet.Name = "butPrintScoresheet";
            this.butPrintScoresheet.UseVisualStyleBackColor = true;
            this.butPrintScoresheet.Click += new System.EventHandler(this.butPrintScoresheet_Click);
            // 
            // BreakTieAtTopNByesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butPrintScoresheet);
            this.Controls.Add(this.chkManual);
            this.Controls.Add(this.lbComps);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "BreakTieAtTopNByesForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
