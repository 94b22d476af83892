namespace NorroRel
{
    partial class MenuForm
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
            this.butSelectFeed = new System.Windows.Forms.Button();
            this.butDisplayOptions = new System.Windows.Forms.Button();
            this.butProgramOptions = new System.Windows.Forms.Button();
            this.butFeedState = new System.Windows.Forms.Button();
            this.gbRemote = new System.Windows.Forms.GroupBox();
            this.chkRemoteControl = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRemoteCode = new System.Windows.Forms.TextBox();
            this.butExit = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.gbRemote.SuspendLayout();
            this.SuspendLayout();
            // 
            // butSelectFeed
            // 
            this.butSelectFeed.Location = new System.Drawing.Point(12, 12);
            this.butSelectFeed.Name = "butSelectFeed";
            this.butSelectFeed.Size = new System.Drawing.Size(236, 30);
            this.butSelectFeed.Text = "Select &feed...";
            this.butSelectFeed.UseVisualStyleBackColor = true;
            this.butSelectFeed.DialogResult = System.Windows.Forms.DialogResult.Yes;
            // 
            // butDisplayOptions
            // 
            this.butDisplayOptions.Location = new System.Drawing.Point(12, 48);
            this.butDisplayOptions.Name = "butDisplayOptions";
            this.butDisplayOptions.Size = new System.Drawing.Size(236, 30);
            this.butDisplayOptions.Text = "&Display options...";
            this.butDisplayOptions.UseVisualStyleBackColor = true;
            this.butDisplayOptions.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // butProgramOptions
            // 
            this.butProgramOptions.Location = new System.Drawing.Point(12, 84);
            this.butProgramOptions.Name = "butProgramOptions";
            this.butProgramOptions.Size = new System.Drawing.Size(236, 30);
            this.butProgramOptions.Text = "&Program options...";
            this.butProgramOptions.UseVisualStyleBackColor = true;
            this.butProgramOptions.DialogResult = System.Windows.Forms.DialogResult.No;
            // 
            // butFeedState
            // 
            this.butFeedState.Location = new System.Drawing.Point(12, 120);
            this.butFeedState.Name = "butFeedState";
            this.butFeedState.Size = new System.Drawing.Size(236, 30);
            this.butFeedState.Text = "Feed &state...";
            this.butFeedState.UseVisualStyleBackColor = true;
            this.butFeedState.Click += new System.EventHandler(this.butFeedState_Click);
            // 
            // gbRemote
            // 
            this.gbRemote.Controls.Add(this.chkRemoteControl);
            this.gbRemote.Controls.Add(this.label1);
            this.gbRemote.Controls.Add(this.txtRemoteCode);
            this.gbRemote.Location = new System.Drawing.Point(12, 156);
            this.gbRemote.Name = "gbRemote";
            this.gbRemote.Size = new System.Drawing.Size(236, 80);
            this.gbRemote.TabStop = false;
            this.gbRemote.Text = "Remote control";
            // 
            // chkRemoteControl
            // 
            this.chkRemoteControl.AutoSize = true;
            this.chkRemoteControl.Location = new System.Drawing.Point(10, 20);
            this.chkRemoteControl.Name = "chkRemoteControl";
            this.chkRemoteControl.Text = "Use &remote control";
            this.chkRemoteControl.UseVisualStyleBackColor = true;
            this.chkRemoteControl.CheckedChanged += new System.EventHandler(this.chkRemoteControl_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 50);
            this.label1.Name = "label1";
            this.label1.Text = "Monitor code:";
            // 
            // txtRemoteCode
            // 
            this.txtRemoteCode.Location = new System.Drawing.Point(110, 47);
            this.txtRemoteCode.Name = "txtRemoteCode";
            this.txtRemoteCode.Size = new System.Drawing.Size(116, 20);
            // 
            // butExit
            // 
            this.butExit.Location = new System.Drawing.Point(12, 248);
            this.butExit.Name = "butExit";
            this.butExit.Size = new System.Drawing.Size(115, 30);
            this.butExit.UseVisualStyleBackColor = true;
            this.butExit.Click += new System.EventHandler(this.butExit_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(133, 248);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(115, 30);
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // MenuForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(260, 290);
            this.Controls.Add(this.butSelectFeed);
            this.Controls.Add(this.butDisplayOptions);
            this.Controls.Add(this.butProgramOptions);
            this.Controls.Add(this.butFeedState);
            this.Controls.Add(this.gbRemote);
            this.Controls.Add(this.butExit);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MenuForm_FormClosing);
            this.gbRemote.ResumeLayout(false);
            this.gbRemote.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button butSelectFeed;
        private System.Windows.Forms.Button butDisplayOptions;
        private System.Windows.Forms.Button butProgramOptions;
        private System.Windows.Forms.Button butFeedState;
        private System.Windows.Forms.GroupBox gbRemote;
        private System.Windows.Forms.CheckBox chkRemoteControl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRemoteCode;
        private System.Windows.Forms.Button butExit;
        private System.Windows.Forms.Button butCancel;
    }
}
