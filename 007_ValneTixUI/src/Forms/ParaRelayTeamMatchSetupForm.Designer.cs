using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
    partial class ParaRelayTeamMatchSetupForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValneTix.UI.Forms.ParaRelayTeamMatchSetupForm));
            this.butOk = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.cbPosLeft1 = new System.Windows.Forms.ComboBox();
            this.cbPosLeft2 = new System.Windows.Forms.ComboBox();
            this.cbPosLeft3 = new System.Windows.Forms.ComboBox();
            this.cbPosLeft4 = new System.Windows.Forms.ComboBox();
            this.cbPosRight1 = new System.Windows.Forms.ComboBox();
            this.cbPosRight4 = new System.Windows.Forms.ComboBox();
            this.cbPosRight3 = new System.Windows.Forms.ComboBox();
            this.cbPosRight2 = new System.Windows.Forms.ComboBox();
            this.txtNameLeft1 = new System.Windows.Forms.TextBox();
            this.txtNameLeft2 = new System.Windows.Forms.TextBox();
            this.txtNameLeft3 = new System.Windows.Forms.TextBox();
            this.txtNameLeft4 = new System.Windows.Forms.TextBox();
            this.txtTeamLeft = new System.Windows.Forms.TextBox();
            this.txtTeamRight = new System.Windows.Forms.TextBox();
            this.txtNameRight4 = new System.Windows.Forms.TextBox();
            this.txtNameRight3 = new System.Windows.Forms.TextBox();
            this.txtNameRight2 = new System.Windows.Forms.TextBox();
            this.txtNameRight1 = new System.Windows.Forms.TextBox();
            this.lblErrLeft = new System.Windows.Forms.Label();
            this.imgErrLeft = new System.Windows.Forms.PictureBox();
            this.imgErrRight = new System.Windows.Forms.PictureBox();
            this.lblErrRight = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtStrip = new System.Windows.Forms.TextBox();
            this.cbReferee1 = new System.Windows.Forms.ComboBox();
            this.cbReferee2 = new System.Windows.Forms.ComboBox();
            this.cbReferee3 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbReferee4 = new System.Windows.Forms.ComboBox();
            this.dtTime = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.printTeamScoresheetsControl1 = new ValneTix.UI.Controls.PrintTeamScoresheetsControl();
            ((System.ComponentModel.ISupportInitialize)(this.imgErrLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgErrRight)).BeginInit();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            // 
            // cbPosLeft1
            // 
            resources.ApplyResources(this.cbPosLeft1, "cbPosLeft1");
            this.cbPosLeft1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosLeft1.FormattingEnabled = true;
            this.cbPosLeft1.Name = "cbPosLeft1";
            this.cbPosLeft1.SelectedIndexChanged += new System.EventHandler(this.cbPosLeft_SelectedIndexChanged);
            this.cbPosLeft1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosLeft_KeyPress);
            // 
            // cbPosLeft2
            // 
            resources.ApplyResources(this.cbPosLeft2, "cbPosLeft2");
            this.cbPosLeft2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosLeft2.FormattingEnabled = true;
            this.cbPosLeft2.Name = "cbPosLeft2";
            this.cbPosLeft2.SelectedIndexChanged += new System.EventHandler(this.cbPosLeft_SelectedIndexChanged);
            this.cbPosLeft2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosLeft_KeyPress);
            // 
            // cbPosLeft3
            // 
            resources.ApplyResources(this.cbPosLeft3, "cbPosLeft3");
            this.cbPosLeft3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosLeft3.FormattingEnabled = true;
            this.cbPosLeft3.Name = "cbPosLeft3";
            this.cbPosLeft3.SelectedIndexChanged += new System.EventHandler(this.cbPosLeft_SelectedIndexChanged);
            this.cbPosLeft3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosLeft_KeyPress);
            // 
            // cbPosLeft4
            // 
            resources.ApplyResources(this.cbPosLeft4, "cbPosLeft4");
            this.cbPosLeft4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosLeft4.FormattingEnabled = true;
            this.cbPosLeft4.Name = "cbPosLeft4";
            this.cbPosLeft4.SelectedIndexChanged += new System.EventHandler(this.cbPosLeft_SelectedIndexChanged);
            this.cbPosLeft4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosLeft_KeyPress);
            // 
            // cbPosRight1
            // 
            resources.ApplyResources(this.cbPosRight1, "cbPosRight1");
            this.cbPosRight1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosRight1.FormattingEnabled = true;
            this.cbPosRight1.Name = "cbPosRight1";
            this.cbPosRight1.SelectedIndexChanged += new System.EventHandler(this.cbPosRight_SelectedIndexChanged);
            this.cbPosRight1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosRight_KeyPress);
            // 
            // cbPosRight4
            // 
            resources.ApplyResources(this.cbPosRight4, "cbPosRight4");
            this.cbPosRight4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosRight4.FormattingEnabled = true;
            this.cbPosRight4.Name = "cbPosRight4";
            this.cbPosRight4.SelectedIndexChanged += new System.EventHandler(this.cbPosRight_SelectedIndexChanged);
            this.cbPosRight4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosRight_KeyPress);
            // 
            // cbPosRight3
            // 
            resources.ApplyResources(this.cbPosRight3, "cbPosRight3");
            this.cbPosRight3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosRight3.FormattingEnabled = true;
            this.cbPosRight3.Name = "cbPosRight3";
            this.cbPosRight3.SelectedIndexChanged += new System.EventHandler(this.cbPosRight_SelectedIndexChanged);
            this.cbPosRight3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosRight_KeyPress);
            // 
            // cbPosRight2
            // 
            resources.ApplyResources(this.cbPosRight2, "cbPosRight2");
            this.cbPosRight2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosRight2.FormattingEnabled = true;
            this.cbPosRight2.Name = "cbPosRight2";
            this.cbPosRight2.SelectedIndexChanged += new System.EventHandler(this.cbPosRight_SelectedIndexChanged);
            this.cbPosRight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPosRight_KeyPress);
            // 
            // txtNameLeft1
            // 
            resources.ApplyResources(this.txtNameLeft1, "txtNameLeft1");
            this.txtNameLeft1.Name = "txtNameLeft1";
            this.txtNameLeft1.ReadOnly = true;
            this.txtNameLeft1.TabStop = false;
            // 
            // txtNameLeft2
            // 
            resources.ApplyResources(this.txtNameLeft2, "txtNameLeft2");
            this.txtNameLeft2.Name = "txtNameLeft2";
            this.txtNameLeft2.ReadOnly = true;
            this.txtNameLeft2.TabStop = false;
            // 
            // txtNameLeft3
            // 
            resources.ApplyResources(this.txtNameLeft3, "txtNameLeft3");
            this.txtNameLeft3.Name = "txtNameLeft3";
            this.txtNameLeft3.ReadOnly = true;
            this.txtNameLeft3.TabStop = false;
            // 
            // txtNameLeft4
            // 
            resources.ApplyResources(this.txtNameLeft4, "txtNameLeft4");
            this.txtNameLeft4.Name = "txtNameLeft4";
            this.txtNameLeft4.ReadOnly = true;
            this.txtNameLeft4.TabStop = false;
            // 
            // txtTeamLeft
            // 
            resources.ApplyResources(this.txtTeamLeft, "txtTeamLeft");
            this.txtTeamLeft.Name = "txtTeamLeft";
            this.txtTeamLeft.ReadOnly = true;
            this.txtTeamLeft.TabStop = false;
            // 
            // txtTeamRight
            // 
            resources.ApplyResources(this.txtTeamRight, "txtTeamRight");
            this.txtTeamRight.Name = "txtTeamRight";
            this.txtTeamRight.ReadOnly = true;
            this.txtTeamRight.TabStop = false;
            // 
            // txtNameRight4
            // 
            resources.ApplyResources(this.txtNameRight4, "txtNameRight4");
            this.txtNameRight4.Name = "txtNameRight4";
            this.txtNameRight4.ReadOnly = true;
            this.txtNameRight4.TabStop = false;
            // 
            // txtNameRight3
            // 
            resources.ApplyResources(this.txtNameRight3, "txtNameRight3");
            this.txtNameRight3.Name = "txtNameRight3";
            this.txtNameRight3.ReadOnly = true;
            this.txtNameRight3.TabStop = false;
            // 
            // txtNameRight2
            // 
            resources.ApplyResources(this.txtNameRight2, "txtNameRight2");
            this.txtNameRight2.Name = "txtNameRight2";
            this.txtNameRight2.ReadOnly = true;
            this.txtNameRight2.TabStop = false;
            // 
            // txtNameRight1
            // 
            resources.ApplyResources(this.txtNameRight1, "txtNameRight1");
            this.txtNameRight1.Name = "txtNameRight1";
            this.txtNameRight1.ReadOnly = true;
            this.txtNameRight1.TabStop = false;
            // 
            // lblErrLeft
            // 
            resources.ApplyResources(this.lblErrLeft, "lblErrLeft");
            this.lblErrLeft.ForeColor = System.Drawing.Color.Red;
            this.lblErrLeft.Name = "lblErrLeft";
            // 
            // imgErrLeft
            // 
            resources.ApplyResources(this.imgErrLeft, "imgErrLeft");
            this.imgErrLeft.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.imgErrLeft.Name = "imgErrLeft";
            this.imgErrLeft.TabStop = false;
            // 
            // imgErrRight
            // 
            resources.ApplyResources(this.imgErrRight, "imgErrRight");
            this.imgErrRight.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.imgErrRight.Name = "imgErrRight";
            this.imgErrRight.TabStop = false;
            // 
            // lblErrRight
            // 
            resources.ApplyResources(this.lblErrRight, "lblErrRight");
            this.lblErrRight.ForeColor = System.Drawing.Color.Red;
            this.lblErrRight.Name = "lblErrRight";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtStrip
            // 
            resources.ApplyResources(this.txtStrip, "txtStrip");
            this.txtStrip.Name = "txtStrip";
            // 
            // cbReferee1
            // 
            resources.ApplyResources(this.cbReferee1, "cbReferee1");
            this.cbReferee1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee1.FormattingEnabled = true;
            this.cbReferee1.Name = "cbReferee1";
            this.cbReferee1.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee1.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee2
            // 
            resources.ApplyResources(this.cbReferee2, "cbReferee2");
            this.cbReferee2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee2.FormattingEnabled = true;
            this.cbReferee2.Name = "cbReferee2";
            this.cbReferee2.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee2.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // cbReferee3
            // 
            resources.ApplyResources(this.cbReferee3, "cbReferee3");
            this.cbReferee3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee3.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee3.FormattingEnabled = true;
            this.cbReferee3.Name = "cbReferee3";
            this.cbReferee3.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee3.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbReferee4
            // 
            resources.ApplyResources(this.cbReferee4, "cbReferee4");
            this.cbReferee4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbReferee4.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbReferee4.FormattingEnabled = true;
            this.cbReferee4.Name = "cbReferee4";
            this.cbReferee4.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            this.cbReferee4.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
            // 
            // dtTime
            // 
            resources.ApplyResources(this.dtTime, "dtTime");
            this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTime.Name = "dtTime";
            this.dtTime.ShowCheckBox = true;
            this.dtTime.ShowUpDown = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // printTeamScoresheetsControl1
            // 
            resources.ApplyResources(this.printTeamScoresheetsControl1, "printTeamScoresheetsControl1");
            this.printTeamScoresheetsControl1.IncludeVideo = false;
            this.printTeamScoresheetsControl1.Name = "printTeamScoresheetsControl1";
            this.printTeamScoresheetsControl1.PrintClicked += new ValneTix.UI.Controls.PrintTeamScoresheetsControl.PrintClickedFunc(this.butPrintScoresheet_Click);
            // 
            // ParaRelayTeamMatchSetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.printTeamScoresheetsControl1);
            this.Controls.Add(this.dtTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbReferee4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbReferee1);
            this.Controls.Add(this.cbReferee3);
            this.Controls.Add(this.txtStrip);
            this.Controls.Add(this.cbReferee2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imgErrRight);
            this.Controls.Add(this.lblErrRight);
            this.Controls.Add(this.imgErrLeft);
            this.Controls.Add(this.lblErrLeft);
            this.Controls.Add(this.txtTeamRight);
            this.Controls.Add(this.txtNameRight4);
            this.Controls.Add(this.txtNameRight3);
            this.Controls.Add(this.txtNameRight2);
            this.Controls.Add(this.txtNameRight1);
            this.Controls.Add(this.txtTeamLeft);
            this.Controls.Add(this.txtNameLeft4);
            this.Controls.Add(this.txtNameLeft3);
            this.Controls.Add(this.txtNameLeft2);
            this.Controls.Add(this.txtNameLeft1);
            this.Controls.Add(this.cbPosRight2);
            this.Controls.Add(this.cbPosRight3);
            this.Controls.Add(this.cbPosRight4);
            this.Controls.Add(this.cbPosRight1);
            this.Controls.Add(this.cbPosLeft4);
            this.Controls.Add(this.cbPosLeft3);
            this.Controls.Add(this.cbPosLeft2);
            this.Controls.Add(this.cbPosLeft1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParaRelayTeamMatchSetupForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ParaRelayTeamMatchSetupForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgErrLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgErrRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ComboBox cbPosLeft1;
        private System.Windows.Forms.ComboBox cbPosLeft2;
        private System.Windows.Forms.ComboBox cbPosLeft3;
        private System.Windows.Forms.ComboBox cbPosLeft4;
        private System.Windows.Forms.ComboBox cbPosRight1;
        private System.Windows.Forms.ComboBox cbPosRight4;
        private System.Windows.Forms.ComboBox cbPosRight3;
        private System.Windows.Forms.ComboBox cbPosRight2;
        private System.Windows.Forms.TextBox txtNameLeft1;
        private System.Windows.Forms.TextBox txtNameLeft2;
        private System.Windows.Forms.TextBox txtNameLeft3;
        private System.Windows.Forms.TextBox txtNameLeft4;
        private System.Windows.Forms.TextBox txtTeamLeft;
        private System.Windows.Forms.TextBox txtTeamRight;
        private System.Windows.Forms.TextBox txtNameRight4;
        private System.Windows.Forms.TextBox txtNameRight3;
        private System.Windows.Forms.TextBox txtNameRight2;
        private System.Windows.Forms.TextBox txtNameRight1;
        private System.Windows.Forms.Label lblErrLeft;
        private System.Windows.Forms.PictureBox imgErrLeft;
        private System.Windows.Forms.PictureBox imgErrRight;
        private System.Windows.Forms.Label lblErrRight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtStrip;
        private System.Windows.Forms.ComboBox cbReferee1;
        private System.Windows.Forms.ComboBox cbReferee2;
        private System.Windows.Forms.ComboBox cbReferee3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbReferee4;
        private System.Windows.Forms.DateTimePicker dtTime;
        private System.Windows.Forms.Label label6;
        private PrintTeamScoresheetsControl printTeamScoresheetsControl1;
    }
}
