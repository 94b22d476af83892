namespace ValneTix.UI.Forms
{
    partial class ParaMixedTeamMatchScoreControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParaMixedTeamMatchScoreControl));
            this.err4 = new System.Windows.Forms.PictureBox();
            this.err3 = new System.Windows.Forms.PictureBox();
            this.err2 = new System.Windows.Forms.PictureBox();
            this.err1 = new System.Windows.Forms.PictureBox();
            this.txtNameRight4 = new System.Windows.Forms.TextBox();
            this.txtNameRight3 = new System.Windows.Forms.TextBox();
            this.txtNameRight2 = new System.Windows.Forms.TextBox();
            this.txtNameRight1 = new System.Windows.Forms.TextBox();
            this.txtScoreRight4 = new System.Windows.Forms.TextBox();
            this.txtScoreRight3 = new System.Windows.Forms.TextBox();
            this.txtScoreRight2 = new System.Windows.Forms.TextBox();
            this.txtScoreRight1 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft4 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft3 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft2 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft1 = new System.Windows.Forms.TextBox();
            this.txtTeamRight = new System.Windows.Forms.TextBox();
            this.txtTeamLeft = new System.Windows.Forms.TextBox();
            this.txtNameLeft4 = new System.Windows.Forms.TextBox();
            this.txtNameLeft3 = new System.Windows.Forms.TextBox();
            this.txtNameLeft2 = new System.Windows.Forms.TextBox();
            this.txtNameLeft1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.but20Left = new System.Windows.Forms.Button();
            this.but20right = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.err4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err1)).BeginInit();
            this.SuspendLayout();
            // 
            // err4
            // 
            resources.ApplyResources(this.err4, "err4");
            this.err4.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.err4.Name = "err4";
            this.err4.TabStop = false;
            this.toolTip1.SetToolTip(this.err4, resources.GetString("err4.ToolTip"));
            // 
            // err3
            // 
            resources.ApplyResources(this.err3, "err3");
            this.err3.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.err3.Name = "err3";
            this.err3.TabStop = false;
            this.toolTip1.SetToolTip(this.err3, resources.GetString("err3.ToolTip"));
            // 
            // err2
            // 
            resources.ApplyResources(this.err2, "err2");
            this.err2.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.err2.Name = "err2";
            this.err2.TabStop = false;
            this.toolTip1.SetToolTip(this.err2, resources.GetString("err2.ToolTip"));
            // 
            // err1
            // 
            resources.ApplyResources(this.err1, "err1");
            this.err1.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.err1.Name = "err1";
            this.err1.TabStop = false;
            this.toolTip1.SetToolTip(this.err1, resources.GetString("err1.ToolTip"));
            // 
            // txtNameRight4
            // 
            resources.ApplyResources(this.txtNameRight4, "txtNameRight4");
            this.txtNameRight4.Name = "txtNameRight4";
            this.txtNameRight4.ReadOnly = true;
            this.txtNameRight4.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameRight4, resources.GetString("txtNameRight4.ToolTip"));
            // 
            // txtNameRight3
            // 
            resources.ApplyResources(this.txtNameRight3, "txtNameRight3");
            this.txtNameRight3.Name = "txtNameRight3";
            this.txtNameRight3.ReadOnly = true;
            this.txtNameRight3.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameRight3, resources.GetString("txtNameRight3.ToolTip"));
            // 
            // txtNameRight2
            // 
            resources.ApplyResources(this.txtNameRight2, "txtNameRight2");
            this.txtNameRight2.Name = "txtNameRight2";
            this.txtNameRight2.ReadOnly = true;
            this.txtNameRight2.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameRight2, resources.GetString("txtNameRight2.ToolTip"));
            // 
            // txtNameRight1
            // 
            resources.ApplyResources(this.txtNameRight1, "txtNameRight1");
            this.txtNameRight1.Name = "txtNameRight1";
            this.txtNameRight1.ReadOnly = true;
            this.txtNameRight1.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameRight1, resources.GetString("txtNameRight1.ToolTip"));
            // 
            // txtScoreRight4
            // 
            resources.ApplyResources(this.txtScoreRight4, "txtScoreRight4");
            this.txtScoreRight4.Name = "txtScoreRight4";
            this.toolTip1.SetToolTip(this.txtScoreRight4, resources.GetString("txtScoreRight4.ToolTip"));
            this.txtScoreRight4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight4.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight3
            // 
            resources.ApplyResources(this.txtScoreRight3, "txtScoreRight3");
            this.txtScoreRight3.Name = "txtScoreRight3";
            this.toolTip1.SetToolTip(this.txtScoreRight3, resources.GetString("txtScoreRight3.ToolTip"));
            this.txtScoreRight3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight3.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight2
            // 
            resources.ApplyResources(this.txtScoreRight2, "txtScoreRight2");
            this.txtScoreRight2.Name = "txtScoreRight2";
            this.toolTip1.SetToolTip(this.txtScoreRight2, resources.GetString("txtScoreRight2.ToolTip"));
            this.txtScoreRight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight2.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight1
            // 
            resources.ApplyResources(this.txtScoreRight1, "txtScoreRight1");
            this.txtScoreRight1.Name = "txtScoreRight1";
            this.toolTip1.SetToolTip(this.txtScoreRight1, resources.GetString("txtScoreRight1.ToolTip"));
            this.txtScoreRight1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight1.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft4
            // 
            resources.ApplyResources(this.txtScoreLeft4, "txtScoreLeft4");
            this.txtScoreLeft4.Name = "txtScoreLeft4";
            this.toolTip1.SetToolTip(this.txtScoreLeft4, resources.GetString("txtScoreLeft4.ToolTip"));
            this.txtScoreLeft4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft4.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft3
            // 
            resources.ApplyResources(this.txtScoreLeft3, "txtScoreLeft3");
            this.txtScoreLeft3.Name = "txtScoreLeft3";
            this.toolTip1.SetToolTip(this.txtScoreLeft3, resources.GetString("txtScoreLeft3.ToolTip"));
            this.txtScoreLeft3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft3.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft2
            // 
            resources.ApplyResources(this.txtScoreLeft2, "txtScoreLeft2");
            this.txtScoreLeft2.Name = "txtScoreLeft2";
            this.toolTip1.SetToolTip(this.txtScoreLeft2, resources.GetString("txtScoreLeft2.ToolTip"));
            this.txtScoreLeft2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft2.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft1
            // 
            resources.ApplyResources(this.txtScoreLeft1, "txtScoreLeft1");
            this.txtScoreLeft1.Name = "txtScoreLeft1";
            this.toolTip1.SetToolTip(this.txtScoreLeft1, resources.GetString("txtScoreLeft1.ToolTip"));
            this.txtScoreLeft1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft1.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtTeamRight
            // 
            resources.ApplyResources(this.txtTeamRight, "txtTeamRight");
            this.txtTeamRight.Name = "txtTeamRight";
            this.txtTeamRight.ReadOnly = true;
            this.txtTeamRight.TabStop = false;
            this.toolTip1.SetToolTip(this.txtTeamRight, resources.GetString("txtTeamRight.ToolTip"));
            // 
            // txtTeamLeft
            // 
            resources.ApplyResources(this.txtTeamLeft, "txtTeamLeft");
            this.txtTeamLeft.Name = "txtTeamLeft";
            this.txtTeamLeft.ReadOnly = true;
            this.txtTeamLeft.TabStop = false;
            this.toolTip1.SetToolTip(this.txtTeamLeft, resources.GetString("txtTeamLeft.ToolTip"));
            // 
            // txtNameLeft4
            // 
            resources.ApplyResources(this.txtNameLeft4, "txtNameLeft4");
            this.txtNameLeft4.Name = "txtNameLeft4";
            this.txtNameLeft4.ReadOnly = true;
            this.txtNameLeft4.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameLeft4, resources.GetString("txtNameLeft4.ToolTip"));
            // 
            // txtNameLeft3
            // 
            resources.ApplyResources(this.txtNameLeft3, "txtNameLeft3");
            this.txtNameLeft3.Name = "txtNameLeft3";
            this.txtNameLeft3.ReadOnly = true;
            this.txtNameLeft3.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameLeft3, resources.GetString("txtNameLeft3.ToolTip"));
            // 
            // txtNameLeft2
            // 
            resources.ApplyResources(this.txtNameLeft2, "txtNameLeft2");
            this.txtNameLeft2.Name = "txtNameLeft2";
            this.txtNameLeft2.ReadOnly = true;
            this.txtNameLeft2.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameLeft2, resources.GetString("txtNameLeft2.ToolTip"));
            // 
            // txtNameLeft1
            // 
            resources.ApplyResources(this.txtNameLeft1, "txtNameLeft1");
            this.txtNameLeft1.Name = "txtNameLeft1";
            this.txtNameLeft1.ReadOnly = true;
            this.txtNameLeft1.TabStop = false;
            this.toolTip1.SetToolTip(this.txtNameLeft1, resources.GetString("txtNameLeft1.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // but20Left
            // 
            resources.ApplyResources(this.but20Left, "but20Left");
            this.but20Left.Name = "but20Left";
            this.but20Left.TabStop = false;
            this.toolTip1.SetToolTip(this.but20Left, resources.GetString("but20Left.ToolTip"));
            this.but20Left.UseVisualStyleBackColor = true;
            this.but20Left.Click += new System.EventHandler(this.but20Left_Click);
            // 
            // but20right
            // 
            resources.ApplyResources(this.but20right, "but20right");
            this.but20right.Name = "but20right";
            this.but20right.TabStop = false;
            this.toolTip1.SetToolTip(this.but20right, resources.GetString("but20right.ToolTip"));
            this.but20right.UseVisualStyleBackColor = true;
            this.but20right.Click += new System.EventHandler(this.but20right_Click);
            // 
            // ParaMixedTeamMatchScoreControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.but20right);
            this.Controls.Add(this.but20Left);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.err4);
            this.Controls.Add(this.err3);
            this.Controls.Add(this.err2);
            this.Controls.Add(this.txtNameRight4);
            this.Controls.Add(this.txtNameRight3);
            this.Controls.Add(this.txtNameRight2);
            this.Controls.Add(this.txtNameRight1);
            this.Controls.Add(this.txtScoreRight4);
            this.Controls.Add(this.txtScoreRight3);
            this.Controls.Add(this.txtScoreRight2);
            this.Controls.Add(this.txtScoreRight1);
            this.Controls.Add(this.txtScoreLeft4);
            this.Controls.Add(this.txtScoreLeft3);
            this.Controls.Add(this.txtScoreLeft2);
            this.Controls.Add(this.txtScoreLeft1);
            this.Controls.Add(this.txtTeamRight);
            this.Controls.Add(this.txtTeamLeft);
            this.Controls.Add(this.txtNameLeft4);
            this.Controls.Add(this.txtNameLeft3);
            this.Controls.Add(this.txtNameLeft2);
            this.Controls.Add(this.txtNameLeft1);
            this.Controls.Add(this.err1);
            this.Name = "ParaMixedTeamMatchScoreControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.err4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtNameRight4;
        private System.Windows.Forms.TextBox txtNameRight3;
        private System.Windows.Forms.TextBox txtNameRight2;
        private System.Windows.Forms.TextBox txtNameRight1;
        private System.Windows.Forms.TextBox txtScoreRight4;
        private System.Windows.Forms.TextBox txtScoreRight3;
        private System.Windows.Forms.TextBox txtScoreRight2;
        private System.Windows.Forms.TextBox txtScoreRight1;
        private System.Windows.Forms.TextBox txtScoreLeft4;
        private System.Windows.Forms.TextBox txtScoreLeft3;
        private System.Windows.Forms.TextBox txtScoreLeft2;
        private System.Windows.Forms.TextBox txtScoreLeft1;
        private System.Windows.Forms.TextBox txtTeamRight;
        private System.Windows.Forms.TextBox txtTeamLeft;
        private System.Windows.Forms.TextBox txtNameLeft4;
        private System.Windows.Forms.TextBox txtNameLeft3;
        private System.Windows.Forms.TextBox txtNameLeft2;
        private System.Windows.Forms.TextBox txtNameLeft1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button but20Left;
        private System.Windows.Forms.Button but20right;
        private System.Windows.Forms.PictureBox err4;
        private System.Windows.Forms.PictureBox err3;
        private System.Windows.Forms.PictureBox err2;
        private System.Windows.Forms.PictureBox err1;



       
    }
}
