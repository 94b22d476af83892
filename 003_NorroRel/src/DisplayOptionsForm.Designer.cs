namespace NorroRel
{
    partial class DisplayOptionsForm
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

        private void InitializeComponent()
        {
            this.lblPane = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.trkFontSize = new System.Windows.Forms.TrackBar();
            this.lblSmall = new System.Windows.Forms.Label();
            this.lblMedium = new System.Windows.Forms.Label();
            this.lblLarge = new System.Windows.Forms.Label();
            this.trkScroll = new System.Windows.Forms.TrackBar();
            this.lblSlow = new System.Windows.Forms.Label();
            this.lblNormal = new System.Windows.Forms.Label();
            this.trkPixels = new System.Windows.Forms.TrackBar();
            this.trkPoolMult = new System.Windows.Forms.TrackBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.udMinSecs = new System.Windows.Forms.NumericUpDown();
            this.cbColor = new System.Windows.Forms.ComboBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.txtPoolNum = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPartNum = new System.Windows.Forms.TextBox();
            this.txtTeamMatchID = new System.Windows.Forms.TextBox();
            this.chkSwapTeamSides = new System.Windows.Forms.CheckBox();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPixels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPoolMult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinSecs)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPane
            // 
            this.lblPane.Location = new System.Drawing.Point(12, 8);
            this.lblPane.Name = "lblPane";
            this.lblPane.Size = new System.Drawing.Size(416, 40);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 61);
            this.label1.Name = "label1";
            this.label1.Text = "Font size:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 111);
            this.label2.Name = "label2";
            this.label2.Text = "Scroll speed:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 161);
            this.label3.Name = "label3";
            this.label3.Text = "Scroll step (pixels):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 195);
            this.label4.Name = "label4";
            this.label4.Text = "Pool scroll multiplier:";
            // 
            // trkFontSize
            // 
            this.trkFontSize.AutoSize = false;
            this.trkFontSize.Location = new System.Drawing.Point(150, 56);
            this.trkFontSize.Maximum = 200;
            this.trkFontSize.Minimum = 100;
            this.trkFontSize.Name = "trkFontSize";
            this.trkFontSize.Size = new System.Drawing.Size(278, 26);
            this.trkFontSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkFontSize.Value = 125;
            // 
            // lblSmall
            // 
            this.lblSmall.AutoSize = true;
            this.lblSmall.Location = new System.Drawing.Point(150, 82);
            this.lblSmall.Name = "lblSmall";
            // 
            // lblMedium
            // 
            this.lblMedium.AutoSize = true;
            this.lblMedium.Location = new System.Drawing.Point(265, 82);
            this.lblMedium.Name = "lblMedium";
            // 
            // lblLarge
            // 
            this.lblLarge.AutoSize = true;
            this.lblLarge.Location = new System.Drawing.Point(390, 82);
            this.lblLarge.Name = "lblLarge";
            // 
            // trkScroll
            // 
            this.trkScroll.AutoSize = false;
            this.trkScroll.Location = new System.Drawing.Point(150, 106);
            this.trkScroll.Maximum = 50;
            this.trkScroll.Minimum = 5;
            this.trkScroll.Name = "trkScroll";
            this.trkScroll.Size = new System.Drawing.Size(278, 26);
            this.trkScroll.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkScroll.Value = 30;
            // 
            // lblSlow
            // 
            this.lblSlow.AutoSize = true;
            this.lblSlow.Location = new System.Drawing.Point(150, 132);
            this.lblSlow.Name = "lblSlow";
            // 
            // lblNormal
            // 
            this.lblNormal.AutoSize = true;
            this.lblNormal.Location = new System.Drawing.Point(380, 132);
            this.lblNormal.Name = "lblNormal";
            // 
            // trkPixels
            // 
            this.trkPixels.AutoSize = false;
            this.trkPixels.LargeChange = 1;
            this.trkPixels.Location = new System.Drawing.Point(150, 156);
            this.trkPixels.Maximum = 8;
            this.trkPixels.Minimum = 1;
            this.trkPixels.Name = "trkPixels";
            this.trkPixels.Size = new System.Drawing.Size(278, 26);
            this.trkPixels.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkPixels.Value = 1;
            // 
            // trkPoolMult
            // 
            this.trkPoolMult.AutoSize = false;
            this.trkPoolMult.LargeChange = 1;
            this.trkPoolMult.Location = new System.Drawing.Point(150, 190);
            this.trkPoolMult.Maximum = 30;
            this.trkPoolMult.Minimum = 10;
            this.trkPoolMult.Name = "trkPoolMult";
            this.trkPoolMult.Size = new System.Drawing.Size(278, 26);
            this.trkPoolMult.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkPoolMult.Value = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 233);
            this.label5.Name = "label5";
            this.label5.Text = "Minimum seconds per page:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 265);
            this.label6.Name = "label6";
            this.label6.Text = "Background:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 295);
            this.label7.Name = "label7";
            this.label7.Text = "Language:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 325);
            this.label8.Name = "label8";
            this.label8.Text = "Pool number:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 355);
            this.label9.Name = "label9";
            this.label9.Text = "Team match ID:";
            // 
            // udMinSecs
            // 
            this.udMinSecs.Location = new System.Drawing.Point(180, 230);
            this.udMinSecs.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.udMinSecs.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udMinSecs.Name = "udMinSecs";
            this.udMinSecs.Size = new System.Drawing.Size(60, 20);
            this.udMinSecs.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // cbColor
            // 
            this.cbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbColor.FormattingEnabled = true;
            this.cbColor.Location = new System.Drawing.Point(150, 262);
            this.cbColor.Name = "cbColor";
            this.cbColor.Size = new System.Drawing.Size(150, 21);
            this.cbColor.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbColor_Format);
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.Location = new System.Drawing.Point(150, 292);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(220, 21);
            // 
            // txtPoolNum
            // 
            this.txtPoolNum.Location = new System.Drawing.Point(150, 322);
            this.txtPoolNum.Name = "txtPoolNum";
            this.txtPoolNum.Size = new System.Drawing.Size(60, 20);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(230, 325);
            this.label10.Name = "label10";
            this.label10.Text = "Tableau part:";
            // 
            // txtPartNum
            // 
            this.txtPartNum.Location = new System.Drawing.Point(320, 322);
            this.txtPartNum.Name = "txtPartNum";
            this.txtPartNum.Size = new System.Drawing.Size(60, 20);
            // 
            // txtTeamMatchID
            // 
            this.txtTeamMatchID.Location = new System.Drawing.Point(150, 352);
            this.txtTeamMatchID.Name = "txtTeamMatchID";
            this.txtTeamMatchID.Size = new System.Drawing.Size(60, 20);
            // 
            // chkSwapTeamSides
            // 
            this.chkSwapTeamSides.AutoSize = true;
            this.chkSwapTeamSides.Location = new System.Drawing.Point(230, 353);
            this.chkSwapTeamSides.Name = "chkSwapTeamSides";
            this.chkSwapTeamSides.Text = "Swap team sides";
            this.chkSwapTeamSides.UseVisualStyleBackColor = true;
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(262, 390);
            this.butOk.Name = "butOk";
            this.butOk.Size = new System.Drawing.Size(80, 26);
            this.butOk.Text = "OK";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(348, 390);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(80, 26);
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // DisplayOptionsForm
            // 
            this.AcceptButton = this.butOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(440, 428);
            this.Controls.Add(this.lblPane);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.trkFontSize);
            this.Controls.Add(this.lblSmall);
            this.Controls.Add(this.lblMedium);
            this.Controls.Add(this.lblLarge);
            this.Controls.Add(this.trkScroll);
            this.Controls.Add(this.lblSlow);
            this.Controls.Add(this.lblNormal);
            this.Controls.Add(this.trkPixels);
            this.Controls.Add(this.trkPoolMult);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.udMinSecs);
            this.Controls.Add(this.cbColor);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.txtPoolNum);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtPartNum);
            this.Controls.Add(this.txtTeamMatchID);
            this.Controls.Add(this.chkSwapTeamSides);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayOptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display options";
            ((System.ComponentModel.ISupportInitialize)(this.trkFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPixels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkPoolMult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMinSecs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPane;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TrackBar trkFontSize;
        private System.Windows.Forms.Label lblSmall;
        private System.Windows.Forms.Label lblMedium;
        private System.Windows.Forms.Label lblLarge;
        private System.Windows.Forms.TrackBar trkScroll;
        private System.Windows.Forms.Label lblSlow;
        private System.Windows.Forms.Label lblNormal;
        private System.Windows.Forms.TrackBar trkPixels;
        private System.Windows.Forms.TrackBar trkPoolMult;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown udMinSecs;
        private System.Windows.Forms.ComboBox cbColor;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.TextBox txtPoolNum;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPartNum;
        private System.Windows.Forms.TextBox txtTeamMatchID;
        private System.Windows.Forms.CheckBox chkSwapTeamSides;
        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
    }
}
