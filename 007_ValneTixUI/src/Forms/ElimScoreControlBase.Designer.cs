namespace ValneTix.UI.Forms
{
    partial class ElimScoreControlBase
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblName1 = new System.Windows.Forms.Label();
            this.lblVs = new System.Windows.Forms.Label();
            this.lblName2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.chkTopWithdraw = new System.Windows.Forms.CheckBox();
            this.chkBotWithdraw = new System.Windows.Forms.CheckBox();
            this.chkTopExclude = new System.Windows.Forms.CheckBox();
            this.chkBotExclude = new System.Windows.Forms.CheckBox();
            this.chkTopScratch = new System.Windows.Forms.CheckBox();
            this.chkBotScratch = new System.Windows.Forms.CheckBox();
            this.lblReferee = new System.Windows.Forms.Label();
            this.cbReferee = new System.Windows.Forms.ComboBox();
            this.lblVideo = new System.Windows.Forms.Label();
            this.cbVideo = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName1
            // 
            this.lblName1.Location = new System.Drawing.Point(8, 28);
            this.lblName1.Name = "lblName1";
            this.lblName1.Size = new System.Drawing.Size(260, 20);
            // 
            // lblVs
            // 
            this.lblVs.Location = new System.Drawing.Point(8, 50);
            this.lblVs.Name = "lblVs";
            this.lblVs.Size = new System.Drawing.Size(260, 16);
            this.lblVs.Text = "vs";
            this.lblVs.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblName2
            // 
            this.lblName2.Location = new System.Drawing.Point(8, 68);
            this.lblName2.Name = "lblName2";
            this.lblName2.Size = new System.Drawing.Size(260, 20);
            // 
            // pictureBox1, pictureBox2, pictureBox3: headings of the W, X and NS columns
            // 
            this.pictureBox1.Location = new System.Drawing.Point(380, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabStop = false;
            this.pictureBox2.Location = new System.Drawing.Point(410, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabStop = false;
            this.pictureBox3.Location = new System.Drawing.Point(440, 6);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabStop = false;
            // 
            // check boxes: withdrawn, excluded, no show, for the top and bottom rows
            // 
            this.chkTopWithdraw.Location = new System.Drawing.Point(380, 28);
            this.chkTopWithdraw.Name = "chkTopWithdraw";
            this.chkTopWithdraw.Size = new System.Drawing.Size(20, 20);
            this.chkTopWithdraw.TabStop = false;
            this.chkBotWithdraw.Location = new System.Drawing.Point(380, 68);
            this.chkBotWithdraw.Name = "chkBotWithdraw";
            this.chkBotWithdraw.Size = new System.Drawing.Size(20, 20);
            this.chkBotWithdraw.TabStop = false;
            this.chkTopExclude.Location = new System.Drawing.Point(410, 28);
            this.chkTopExclude.Name = "chkTopExclude";
            this.chkTopExclude.Size = new System.Drawing.Size(20, 20);
            this.chkTopExclude.TabStop = false;
            this.chkBotExclude.Location = new System.Drawing.Point(410, 68);
            this.chkBotExclude.Name = "chkBotExclude";
            this.chkBotExclude.Size = new System.Drawing.Size(20, 20);
            this.chkBotExclude.TabStop = false;
            this.chkTopScratch.Location = new System.Drawing.Point(440, 28);
            this.chkTopScratch.Name = "chkTopScratch";
            this.chkTopScratch.Size = new System.Drawing.Size(20, 20);
            this.chkTopScratch.TabStop = false;
            this.chkBotScratch.Location = new System.Drawing.Point(440, 68);
            this.chkBotScratch.Name = "chkBotScratch";
            this.chkBotScratch.Size = new System.Drawing.Size(20, 20);
            this.chkBotScratch.TabStop = false;
            // 
            // lblReferee, cbReferee
            // 
            this.lblReferee.Location = new System.Drawing.Point(8, 100);
            this.lblReferee.Name = "lblReferee";
            this.lblReferee.Size = new System.Drawing.Size(80, 20);
            this.lblReferee.Text = ValneTix.UI.Properties.Strings.General_Referee;
            this.cbReferee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReferee.Location = new System.Drawing.Point(90, 98);
            this.cbReferee.Name = "cbReferee";
            this.cbReferee.Size = new System.Drawing.Size(240, 21);
            this.cbReferee.SelectedIndexChanged += new System.EventHandler(this.cbReferee_SelectedIndexChanged);
            // 
            // lblVideo, cbVideo
            // 
            this.lblVideo.Location = new System.Drawing.Point(8, 126);
            this.lblVideo.Name = "lblVideo";
            this.lblVideo.Size = new System.Drawing.Size(80, 20);
            this.lblVideo.Text = ValneTix.UI.Properties.Strings.General_Video;
            this.cbVideo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideo.Location = new System.Drawing.Point(90, 124);
            this.cbVideo.Name = "cbVideo";
            this.cbVideo.Size = new System.Drawing.Size(240, 21);
            this.cbVideo.SelectedIndexChanged += new System.EventHandler(this.cbVideo_SelectedIndexChanged);
            // 
            // ElimScoreControlBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblName1);
            this.Controls.Add(this.lblVs);
            this.Controls.Add(this.lblName2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.chkTopWithdraw);
            this.Controls.Add(this.chkBotWithdraw);
            this.Controls.Add(this.chkTopExclude);
            this.Controls.Add(this.chkBotExclude);
            this.Controls.Add(this.chkTopScratch);
            this.Controls.Add(this.chkBotScratch);
            this.Controls.Add(this.lblReferee);
            this.Controls.Add(this.cbReferee);
            this.Controls.Add(this.lblVideo);
            this.Controls.Add(this.cbVideo);
            this.Name = "ElimScoreControlBase";
            this.Size = new System.Drawing.Size(480, 156);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.HelpProvider helpProvider1;
        protected System.Windows.Forms.ToolTip toolTip1;
        protected System.Windows.Forms.Label lblName1;
        protected System.Windows.Forms.Label lblVs;
        protected System.Windows.Forms.Label lblName2;
        protected System.Windows.Forms.PictureBox pictureBox1;
        protected System.Windows.Forms.PictureBox pictureBox2;
        protected System.Windows.Forms.PictureBox pictureBox3;
        protected System.Windows.Forms.CheckBox chkTopWithdraw;
        protected System.Windows.Forms.CheckBox chkBotWithdraw;
        protected System.Windows.Forms.CheckBox chkTopExclude;
        protected System.Windows.Forms.CheckBox chkBotExclude;
        protected System.Windows.Forms.CheckBox chkTopScratch;
        protected System.Windows.Forms.CheckBox chkBotScratch;
        protected System.Windows.Forms.Label lblReferee;
        protected System.Windows.Forms.ComboBox cbReferee;
        protected System.Windows.Forms.Label lblVideo;
        protected System.Windows.Forms.ComboBox cbVideo;
    }
}
