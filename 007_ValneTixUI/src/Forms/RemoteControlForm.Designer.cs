namespace ValneTix.UI.Forms
{
    partial class RemoteControlForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteControlForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtPoolNum = new System.Windows.Forms.TextBox();
            this.txtPartNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.trkScroll = new System.Windows.Forms.TrackBar();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.trkFontSize = new System.Windows.Forms.TrackBar();
            this.label18 = new System.Windows.Forms.Label();
            this.txtTeamMatchID = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.trkPixels = new System.Windows.Forms.TrackBar();
            this.label17 = new System.Windows.Forms.Label();
            this.butRemove = new System.Windows.Forms.Button();
            this.butAdd = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.lbConfigs = new System.Windows.Forms.ListBox();
            this.gbMonitor = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbColor = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.trkPoolMult = new System.Windows.Forms.TrackBar();
            this.label21 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.udMinSecs = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblFeed = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.butSelectFeed = new System.Windows.Forms.Button();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.chkShowClock = new System.Windows.Forms.CheckBox();
            this.chkShowURL = new System.Windows.Forms.CheckBox();
            this.chkShowFooter = new System.Windows.Forms.CheckBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelCopy = new System.Windows.Forms.Panel();
            this.cbCopyFrom = new System.Windows.Forms.ComboBox();
            this.butCopy = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.gbFooter = new System.Windows.Forms.GroupBox();
            this.gbDisplayLimits = new System.Windows.Forms.GroupBox();
            this.chkSwapTeamSides = new System.Windows.Forms.CheckBox();
            this.panelLeft = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.trkScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPixels)).BeginInit();
            this.gbMonitor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkPoolMult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinSecs)).BeginInit();
            this.panelFooter.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelCopy.SuspendLayout();
            this.gbFooter.SuspendLayout();
            this.gbDisplayLimits.SuspendLayout();
            this.panelLeft.SuspendLayout();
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtPoolNum
            // 
            resources.ApplyResources(this.txtPoolNum, "txtPoolNum");
            this.txtPoolNum.Name = "txtPoolNum";
            // 
            // txtPartNum
            // 
            resources.ApplyResources(this.txtPartNum, "txtPartNum");
            this.txtPartNum.Name = "txtPartNum";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // trkScroll
            // 
            resources.ApplyResources(this.trkScroll, "trkScroll");
            this.trkScroll.Maximum = 50;
            this.trkScroll.Minimum = 5;
            this.trkScroll.Name = "trkScroll";
            this.trkScroll.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkScroll.Value = 30;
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
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // trkFontSize
            // 
            resources.ApplyResources(this.trkFontSize, "trkFontSize");
            this.trkFontSize.Maximum = 200;
            this.trkFontSize.Minimum = 100;
            this.trkFontSize.Name = "trkFontSize";
            this.trkFontSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkFontSize.Value = 125;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // txtTeamMatchID
            // 
            resources.ApplyResources(this.txtTeamMatchID, "txtTeamMatchID");
            this.txtTeamMatchID.Name = "txtTeamMatchID";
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
            // trkPixels
            // 
            resources.ApplyResources(this.trkPixels, "trkPixels");
            this.trkPixels.LargeChange = 1;
            this.trkPixels.Maximum = 8;
            this.trkPixels.Minimum = 1;
            this.trkPixels.Name = "trkPixels";
            this.trkPixels.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkPixels.Value = 1;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // butRemove
            // 
            resources.ApplyResources(this.butRemove, "butRemove");
            this.butRemove.Name = "butRemove";
            this.butRemove.UseVisualStyleBackColor = true;
            this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
            // 
            // butAdd
            // 
            resources.ApplyResources(this.butAdd, "butAdd");
            this.butAdd.Name = "butAdd";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // lbConfigs
            // 
            resources.ApplyResources(this.lbConfigs, "lbConfigs");
            this.lbConfigs.FormattingEnabled = true;
            this.lbConfigs.Name = "lbConfigs";
            this.lbConfigs.Sorted = true;
            this.lbConfigs.SelectedIndexChanged += new System.EventHandler(this.lbConfigs_SelectedIndexChanged);
            // 
            // gbMonitor
            // 
            resources.ApplyResources(this.gbMonitor, "gbMonitor");
            this.gbMonitor.Controls.Add(this.label28);
            this.gbMonitor.Controls.Add(this.label23);
            this.gbMonitor.Controls.Add(this.cbLanguage);
            this.gbMonitor.Controls.Add(this.label25);
            this.gbMonitor.Controls.Add(this.cbColor);
            this.gbMonitor.Controls.Add(this.label19);
            this.gbMonitor.Controls.Add(this.trkFontSize);
            this.gbMonitor.Controls.Add(this.label20);
            this.gbMonitor.Controls.Add(this.label12);
            this.gbMonitor.Controls.Add(this.trkPoolMult);
            this.gbMonitor.Controls.Add(this.label14);
            this.gbMonitor.Controls.Add(this.label21);
            this.gbMonitor.Controls.Add(this.label11);
            this.gbMonitor.Controls.Add(this.label13);
            this.gbMonitor.Controls.Add(this.label16);
            this.gbMonitor.Controls.Add(this.trkScroll);
            this.gbMonitor.Controls.Add(this.label3);
            this.gbMonitor.Controls.Add(this.label4);
            this.gbMonitor.Controls.Add(this.udMinSecs);
            this.gbMonitor.Controls.Add(this.label17);
            this.gbMonitor.Controls.Add(this.label2);
            this.gbMonitor.Controls.Add(this.label1);
            this.gbMonitor.Controls.Add(this.label10);
            this.gbMonitor.Controls.Add(this.trkPixels);
            this.gbMonitor.Controls.Add(this.label5);
            this.gbMonitor.Controls.Add(this.lblFeed);
            this.gbMonitor.Controls.Add(this.txtDescription);
            this.gbMonitor.Controls.Add(this.butSelectFeed);
            this.gbMonitor.Name = "gbMonitor";
            this.gbMonitor.TabStop = false;
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cbLanguage
            // 
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Name = "cbLanguage";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // cbColor
            // 
            this.cbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbColor, "cbColor");
            this.cbColor.FormattingEnabled = true;
            this.cbColor.Name = "cbColor";
            this.cbColor.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbColor_Format);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // trkPoolMult
            // 
            resources.ApplyResources(this.trkPoolMult, "trkPoolMult");
            this.trkPoolMult.LargeChange = 1;
            this.trkPoolMult.Maximum = 30;
            this.trkPoolMult.Minimum = 10;
            this.trkPoolMult.Name = "trkPoolMult";
            this.trkPoolMult.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkPoolMult.Value = 10;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // udMinSecs
            // 
            resources.ApplyResources(this.udMinSecs, "udMinSecs");
            this.udMinSecs.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.udMinSecs.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udMinSecs.Name = "udMinSecs";
            this.udMinSecs.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblFeed
            // 
            this.lblFeed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblFeed, "lblFeed");
            this.lblFeed.Name = "lblFeed";
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // butSelectFeed
            // 
            resources.ApplyResources(this.butSelectFeed, "butSelectFeed");
            this.butSelectFeed.Name = "butSelectFeed";
            this.butSelectFeed.UseVisualStyleBackColor = true;
            this.butSelectFeed.Click += new System.EventHandler(this.butSelectFeed_Click);
            // 
            // panelFooter
            // 
            resources.ApplyResources(this.panelFooter, "panelFooter");
            this.panelFooter.Controls.Add(this.chkShowClock);
            this.panelFooter.Controls.Add(this.chkShowURL);
            this.panelFooter.Name = "panelFooter";
            // 
            // chkShowClock
            // 
            resources.ApplyResources(this.chkShowClock, "chkShowClock");
            this.chkShowClock.Name = "chkShowClock";
            this.chkShowClock.UseVisualStyleBackColor = true;
            // 
            // chkShowURL
            // 
            resources.ApplyResources(this.chkShowURL, "chkShowURL");
            this.chkShowURL.Name = "chkShowURL";
            this.chkShowURL.UseVisualStyleBackColor = true;
            // 
            // chkShowFooter
            // 
            resources.ApplyResources(this.chkShowFooter, "chkShowFooter");
            this.chkShowFooter.Name = "chkShowFooter";
            this.chkShowFooter.UseVisualStyleBackColor = true;
            this.chkShowFooter.CheckedChanged += new System.EventHandler(this.chkShowFooter_CheckedChanged);
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.butCancel);
            this.panelBottom.Controls.Add(this.butOk);
            this.panelBottom.Name = "panelBottom";
            // 
            // panelRight
            // 
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Controls.Add(this.gbMonitor);
            this.panelRight.Controls.Add(this.panelCopy);
            this.panelRight.Controls.Add(this.gbFooter);
            this.panelRight.Controls.Add(this.gbDisplayLimits);
            this.panelRight.Name = "panelRight";
            // 
            // panelCopy
            // 
            resources.ApplyResources(this.panelCopy, "panelCopy");
            this.panelCopy.Controls.Add(this.cbCopyFrom);
            this.panelCopy.Controls.Add(this.butCopy);
            this.panelCopy.Controls.Add(this.label15);
            this.panelCopy.Name = "panelCopy";
            // 
            // cbCopyFrom
            // 
            this.cbCopyFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbCopyFrom, "cbCopyFrom");
            this.cbCopyFrom.FormattingEnabled = true;
            this.cbCopyFrom.Name = "cbCopyFrom";
            // 
            // butCopy
            // 
            resources.ApplyResources(this.butCopy, "butCopy");
            this.butCopy.Name = "butCopy";
            this.butCopy.UseVisualStyleBackColor = true;
            this.butCopy.Click += new System.EventHandler(this.butCopy_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // gbFooter
            // 
            resources.ApplyResources(this.gbFooter, "gbFooter");
            this.gbFooter.Controls.Add(this.chkShowFooter);
            this.gbFooter.Controls.Add(this.panelFooter);
            this.gbFooter.Name = "gbFooter";
            this.gbFooter.TabStop = false;
            // 
            // gbDisplayLimits
            // 
            resources.ApplyResources(this.gbDisplayLimits, "gbDisplayLimits");
            this.gbDisplayLimits.Controls.Add(this.chkSwapTeamSides);
            this.gbDisplayLimits.Controls.Add(this.label6);
            this.gbDisplayLimits.Controls.Add(this.label9);
            this.gbDisplayLimits.Controls.Add(this.label8);
            this.gbDisplayLimits.Controls.Add(this.txtPartNum);
            this.gbDisplayLimits.Controls.Add(this.label7);
            this.gbDisplayLimits.Controls.Add(this.txtPoolNum);
            this.gbDisplayLimits.Controls.Add(this.label18);
            this.gbDisplayLimits.Controls.Add(this.txtTeamMatchID);
            this.gbDisplayLimits.Name = "gbDisplayLimits";
            this.gbDisplayLimits.TabStop = false;
            // 
            // chkSwapTeamSides
            // 
            resources.ApplyResources(this.chkSwapTeamSides, "chkSwapTeamSides");
            this.chkSwapTeamSides.Name = "chkSwapTeamSides";
            this.chkSwapTeamSides.UseVisualStyleBackColor = true;
            // 
            // panelLeft
            // 
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Controls.Add(this.butRemove);
            this.panelLeft.Controls.Add(this.butAdd);
            this.panelLeft.Controls.Add(this.label22);
            this.panelLeft.Controls.Add(this.lbConfigs);
            this.panelLeft.Name = "panelLeft";
            // 
            // RemoteControlForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RemoteControlForm";
            ((System.ComponentModel.ISupportInitialize)(this.trkScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPixels)).EndInit();
            this.gbMonitor.ResumeLayout(false);
            this.gbMonitor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkPoolMult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinSecs)).EndInit();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panelCopy.ResumeLayout(false);
            this.panelCopy.PerformLayout();
            this.gbFooter.ResumeLayout(false);
            this.gbFooter.PerformLayout();
            this.gbDisplayLimits.ResumeLayout(false);
            this.gbDisplayLimits.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtPoolNum;
        private System.Windows.Forms.TextBox txtPartNum;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TrackBar trkScroll;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TrackBar trkFontSize;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar trkPixels;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown udMinSecs;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbColor;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtTeamMatchID;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TrackBar trkPoolMult;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ListBox lbConfigs;
        private System.Windows.Forms.GroupBox gbMonitor;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button butRemove;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.CheckBox chkShowClock;
        private System.Windows.Forms.CheckBox chkShowURL;
        private System.Windows.Forms.CheckBox chkShowFooter;
        private System.Windows.Forms.Button butSelectFeed;
        private System.Windows.Forms.Label lblFeed;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.GroupBox gbFooter;
        private System.Windows.Forms.GroupBox gbDisplayLimits;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button butCopy;
        private System.Windows.Forms.ComboBox cbCopyFrom;
        private System.Windows.Forms.Panel panelCopy;
        private System.Windows.Forms.CheckBox chkSwapTeamSides;
    }
}
