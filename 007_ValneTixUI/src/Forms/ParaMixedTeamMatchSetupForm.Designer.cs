namespace ValneTix.UI.Forms
{
    partial class ParaMixedTeamMatchSetupForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParaMixedTeamMatchSetupForm));
            this.butOk = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.butCancel = new System.Windows.Forms.Button();
            this.cbWomenB = new System.Windows.Forms.ComboBox();
            this.cbMenB = new System.Windows.Forms.ComboBox();
            this.cbWomenA = new System.Windows.Forms.ComboBox();
            this.cbMenA = new System.Windows.Forms.ComboBox();
            this.txtTeamLeft = new System.Windows.Forms.TextBox();
            this.txtTeamRight = new System.Windows.Forms.TextBox();
            this.imgErr = new System.Windows.Forms.PictureBox();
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
            this.lblErr = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgErr)).BeginInit();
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
            // cbWomenB
            // 
            resources.ApplyResources(this.cbWomenB, "cbWomenB");
            this.cbWomenB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWomenB.FormattingEnabled = true;
            this.cbWomenB.Items.AddRange(new object[] {
            resources.GetString("cbWomenB.Items"),
            resources.GetString("cbWomenB.Items1"),
            resources.GetString("cbWomenB.Items2"),
            resources.GetString("cbWomenB.Items3")});
            this.cbWomenB.Name = "cbWomenB";
            this.cbWomenB.SelectedIndexChanged += new System.EventHandler(this.cbOrder_SelectedIndexChanged);
            this.cbWomenB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbOrder_KeyPress);
            // 
            // cbMenB
            // 
            resources.ApplyResources(this.cbMenB, "cbMenB");
            this.cbMenB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMenB.FormattingEnabled = true;
            this.cbMenB.Items.AddRange(new object[] {
            resources.GetString("cbMenB.Items"),
            resources.GetString("cbMenB.Items1"),
            resources.GetString("cbMenB.Items2"),
            resources.GetString("cbMenB.Items3")});
            this.cbMenB.Name = "cbMenB";
            this.cbMenB.SelectedIndexChanged += new System.EventHandler(this.cbOrder_SelectedIndexChanged);
            this.cbMenB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbOrder_KeyPress);
            // 
            // cbWomenA
            // 
            resources.ApplyResources(this.cbWomenA, "cbWomenA");
            this.cbWomenA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWomenA.FormattingEnabled = true;
            this.cbWomenA.Items.AddRange(new object[] {
            resources.GetString("cbWomenA.Items"),
            resources.GetString("cbWomenA.Items1"),
            resources.GetString("cbWomenA.Items2"),
            resources.GetString("cbWomenA.Items3")});
            this.cbWomenA.Name = "cbWomenA";
            this.cbWomenA.SelectedIndexChanged += new System.EventHandler(this.cbOrder_SelectedIndexChanged);
            this.cbWomenA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbOrder_KeyPress);
            // 
            // cbMenA
            // 
            resources.ApplyResources(this.cbMenA, "cbMenA");
            this.cbMenA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMenA.FormattingEnabled = true;
            this.cbMenA.Items.AddRange(new object[] {
            resources.GetString("cbMenA.Items"),
            resources.GetString("cbMenA.Items1"),
            resources.GetString("cbMenA.Items2"),
            resources.GetString("cbMenA.Items3")});
            this.cbMenA.Name = "cbMenA";
            this.cbMenA.SelectedIndexChanged += new System.EventHandler(this.cbOrder_SelectedIndexChanged);
            this.cbMenA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbOrder_KeyPress);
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
            // imgErr
            // 
            resources.ApplyResources(this.imgErr, "imgErr");
            this.imgErr.Image = ValneTix.UI.Properties.Graphics.Warning;
            this.imgErr.Name = "imgErr";
            this.imgErr.TabStop = false;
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
            // lblErr
            // 
            resources.ApplyResources(this.lblErr, "lblErr");
            this.lblErr.ForeColor = System.Drawing.Color.Red;
            this.lblErr.Name = "lblErr";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // ParaMixedTeamMatchSetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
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
            this.Controls.Add(this.imgErr);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.txtTeamRight);
            this.Controls.Add(this.txtTeamLeft);
            this.Controls.Add(this.cbMenA);
            this.Controls.Add(this.cbWomenA);
            this.Controls.Add(this.cbMenB);
            this.Controls.Add(this.cbWomenB);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParaMixedTeamMatchSetupForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.imgErr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ComboBox cbWomenB;
        private System.Windows.Forms.ComboBox cbMenB;
        private System.Windows.Forms.ComboBox cbWomenA;
        private System.Windows.Forms.ComboBox cbMenA;
        private System.Windows.Forms.TextBox txtTeamLeft;
        private System.Windows.Forms.TextBox txtTeamRight;
        private System.Windows.Forms.PictureBox imgErr;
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
        private UI.Controls.PrintTeamScoresheetsControl printTeamScoresheetsControl1;
        private System.Windows.Forms.Label lblErr;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
    }
}
