namespace ValneTix.UI.Forms
{
    partial class DBTeamMatchScoreControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBTeamMatchScoreControl));
            this.cbNameRight9 = new System.Windows.Forms.ComboBox();
            this.cbNameRight8 = new System.Windows.Forms.ComboBox();
            this.cbNameRight7 = new System.Windows.Forms.ComboBox();
            this.cbNameRight6 = new System.Windows.Forms.ComboBox();
            this.cbNameRight5 = new System.Windows.Forms.ComboBox();
            this.cbNameRight4 = new System.Windows.Forms.ComboBox();
            this.cbNameRight3 = new System.Windows.Forms.ComboBox();
            this.cbNameRight2 = new System.Windows.Forms.ComboBox();
            this.txtNameRight9 = new System.Windows.Forms.TextBox();
            this.txtNameRight8 = new System.Windows.Forms.TextBox();
            this.txtNameRight7 = new System.Windows.Forms.TextBox();
            this.txtNameRight6 = new System.Windows.Forms.TextBox();
            this.txtNameRight5 = new System.Windows.Forms.TextBox();
            this.cbNameRight1 = new System.Windows.Forms.ComboBox();
            this.txtNameRight4 = new System.Windows.Forms.TextBox();
            this.txtNameRight3 = new System.Windows.Forms.TextBox();
            this.txtNameRight2 = new System.Windows.Forms.TextBox();
            this.txtNameRight1 = new System.Windows.Forms.TextBox();
            this.txtScoreRight9 = new System.Windows.Forms.TextBox();
            this.txtScoreRight8 = new System.Windows.Forms.TextBox();
            this.txtScoreRight7 = new System.Windows.Forms.TextBox();
            this.txtScoreRight6 = new System.Windows.Forms.TextBox();
            this.txtScoreRight5 = new System.Windows.Forms.TextBox();
            this.txtScoreRight4 = new System.Windows.Forms.TextBox();
            this.txtScoreRight3 = new System.Windows.Forms.TextBox();
            this.txtScoreRight2 = new System.Windows.Forms.TextBox();
            this.txtScoreRight1 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft9 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft8 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft7 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft6 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft5 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft4 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft3 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft2 = new System.Windows.Forms.TextBox();
            this.txtScoreLeft1 = new System.Windows.Forms.TextBox();
            this.cbNameLeft9 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft8 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft7 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft6 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft5 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft4 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft3 = new System.Windows.Forms.ComboBox();
            this.cbNameLeft2 = new System.Windows.Forms.ComboBox();
            this.txtNameLeft9 = new System.Windows.Forms.TextBox();
            this.txtNameLeft8 = new System.Windows.Forms.TextBox();
            this.txtNameLeft7 = new System.Windows.Forms.TextBox();
            this.txtNameLeft6 = new System.Windows.Forms.TextBox();
            this.txtNameLeft5 = new System.Windows.Forms.TextBox();
            this.cbNameLeft1 = new System.Windows.Forms.ComboBox();
            this.txtTeamRight = new System.Windows.Forms.TextBox();
            this.txtTeamLeft = new System.Windows.Forms.TextBox();
            this.txtNameLeft4 = new System.Windows.Forms.TextBox();
            this.txtNameLeft3 = new System.Windows.Forms.TextBox();
            this.txtNameLeft2 = new System.Windows.Forms.TextBox();
            this.txtNameLeft1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cbNameRight9
            // 
            this.cbNameRight9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight9.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight9, "cbNameRight9");
            this.cbNameRight9.Name = "cbNameRight9";
            // 
            // cbNameRight8
            // 
            this.cbNameRight8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight8.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight8, "cbNameRight8");
            this.cbNameRight8.Name = "cbNameRight8";
            // 
            // cbNameRight7
            // 
            this.cbNameRight7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight7.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight7, "cbNameRight7");
            this.cbNameRight7.Name = "cbNameRight7";
            // 
            // cbNameRight6
            // 
            this.cbNameRight6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight6.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight6, "cbNameRight6");
            this.cbNameRight6.Name = "cbNameRight6";
            // 
            // cbNameRight5
            // 
            this.cbNameRight5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight5.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight5, "cbNameRight5");
            this.cbNameRight5.Name = "cbNameRight5";
            // 
            // cbNameRight4
            // 
            this.cbNameRight4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight4.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight4, "cbNameRight4");
            this.cbNameRight4.Name = "cbNameRight4";
            // 
            // cbNameRight3
            // 
            this.cbNameRight3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight3.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight3, "cbNameRight3");
            this.cbNameRight3.Name = "cbNameRight3";
            // 
            // cbNameRight2
            // 
            this.cbNameRight2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight2.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight2, "cbNameRight2");
            this.cbNameRight2.Name = "cbNameRight2";
            // 
            // txtNameRight9
            // 
            resources.ApplyResources(this.txtNameRight9, "txtNameRight9");
            this.txtNameRight9.Name = "txtNameRight9";
            this.txtNameRight9.ReadOnly = true;
            this.txtNameRight9.TabStop = false;
            // 
            // txtNameRight8
            // 
            resources.ApplyResources(this.txtNameRight8, "txtNameRight8");
            this.txtNameRight8.Name = "txtNameRight8";
            this.txtNameRight8.ReadOnly = true;
            this.txtNameRight8.TabStop = false;
            // 
            // txtNameRight7
            // 
            resources.ApplyResources(this.txtNameRight7, "txtNameRight7");
            this.txtNameRight7.Name = "txtNameRight7";
            this.txtNameRight7.ReadOnly = true;
            this.txtNameRight7.TabStop = false;
            // 
            // txtNameRight6
            // 
            resources.ApplyResources(this.txtNameRight6, "txtNameRight6");
            this.txtNameRight6.Name = "txtNameRight6";
            this.txtNameRight6.ReadOnly = true;
            this.txtNameRight6.TabStop = false;
            // 
            // txtNameRight5
            // 
            resources.ApplyResources(this.txtNameRight5, "txtNameRight5");
            this.txtNameRight5.Name = "txtNameRight5";
            this.txtNameRight5.ReadOnly = true;
            this.txtNameRight5.TabStop = false;
            // 
            // cbNameRight1
            // 
            this.cbNameRight1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameRight1.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameRight1, "cbNameRight1");
            this.cbNameRight1.Name = "cbNameRight1";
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
            // txtScoreRight9
            // 
            resources.ApplyResources(this.txtScoreRight9, "txtScoreRight9");
            this.txtScoreRight9.Name = "txtScoreRight9";
            this.toolTip1.SetToolTip(this.txtScoreRight9, resources.GetString("txtScoreRight9.ToolTip"));
            this.txtScoreRight9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight9.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight9.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight8
            // 
            resources.ApplyResources(this.txtScoreRight8, "txtScoreRight8");
            this.txtScoreRight8.Name = "txtScoreRight8";
            this.txtScoreRight8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight8.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight8.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight7
            // 
            resources.ApplyResources(this.txtScoreRight7, "txtScoreRight7");
            this.txtScoreRight7.Name = "txtScoreRight7";
            this.txtScoreRight7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight7.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight7.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight6
            // 
            resources.ApplyResources(this.txtScoreRight6, "txtScoreRight6");
            this.txtScoreRight6.Name = "txtScoreRight6";
            this.txtScoreRight6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight6.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight5
            // 
            resources.ApplyResources(this.txtScoreRight5, "txtScoreRight5");
            this.txtScoreRight5.Name = "txtScoreRight5";
            this.txtScoreRight5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight5.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight4
            // 
            resources.ApplyResources(this.txtScoreRight4, "txtScoreRight4");
            this.txtScoreRight4.Name = "txtScoreRight4";
            this.txtScoreRight4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight4.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight3
            // 
            resources.ApplyResources(this.txtScoreRight3, "txtScoreRight3");
            this.txtScoreRight3.Name = "txtScoreRight3";
            this.txtScoreRight3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight3.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight2
            // 
            resources.ApplyResources(this.txtScoreRight2, "txtScoreRight2");
            this.txtScoreRight2.Name = "txtScoreRight2";
            this.txtScoreRight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight2.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreRight1
            // 
            resources.ApplyResources(this.txtScoreRight1, "txtScoreRight1");
            this.txtScoreRight1.Name = "txtScoreRight1";
            this.txtScoreRight1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreRight1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreRight1.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft9
            // 
            resources.ApplyResources(this.txtScoreLeft9, "txtScoreLeft9");
            this.txtScoreLeft9.Name = "txtScoreLeft9";
            this.toolTip1.SetToolTip(this.txtScoreLeft9, resources.GetString("txtScoreLeft9.ToolTip"));
            this.txtScoreLeft9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft9.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft9.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft8
            // 
            resources.ApplyResources(this.txtScoreLeft8, "txtScoreLeft8");
            this.txtScoreLeft8.Name = "txtScoreLeft8";
            this.txtScoreLeft8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft8.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft8.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft7
            // 
            resources.ApplyResources(this.txtScoreLeft7, "txtScoreLeft7");
            this.txtScoreLeft7.Name = "txtScoreLeft7";
            this.txtScoreLeft7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft7.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft7.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft6
            // 
            resources.ApplyResources(this.txtScoreLeft6, "txtScoreLeft6");
            this.txtScoreLeft6.Name = "txtScoreLeft6";
            this.txtScoreLeft6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft6.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft6.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft5
            // 
            resources.ApplyResources(this.txtScoreLeft5, "txtScoreLeft5");
            this.txtScoreLeft5.Name = "txtScoreLeft5";
            this.txtScoreLeft5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft5.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft5.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft4
            // 
            resources.ApplyResources(this.txtScoreLeft4, "txtScoreLeft4");
            this.txtScoreLeft4.Name = "txtScoreLeft4";
            this.txtScoreLeft4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft4.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft3
            // 
            resources.ApplyResources(this.txtScoreLeft3, "txtScoreLeft3");
            this.txtScoreLeft3.Name = "txtScoreLeft3";
            this.txtScoreLeft3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft3.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft2
            // 
            resources.ApplyResources(this.txtScoreLeft2, "txtScoreLeft2");
            this.txtScoreLeft2.Name = "txtScoreLeft2";
            this.txtScoreLeft2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft2.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // txtScoreLeft1
            // 
            resources.ApplyResources(this.txtScoreLeft1, "txtScoreLeft1");
            this.txtScoreLeft1.Name = "txtScoreLeft1";
            this.txtScoreLeft1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScoreBox_KeyPressHandler);
            this.txtScoreLeft1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScoreBox_KeyUp);
            this.txtScoreLeft1.Leave += new System.EventHandler(this.ScoreBox_Leave);
            // 
            // cbNameLeft9
            // 
            this.cbNameLeft9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft9.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft9, "cbNameLeft9");
            this.cbNameLeft9.Name = "cbNameLeft9";
            // 
            // cbNameLeft8
            // 
            this.cbNameLeft8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft8.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft8, "cbNameLeft8");
            this.cbNameLeft8.Name = "cbNameLeft8";
            // 
            // cbNameLeft7
            // 
            this.cbNameLeft7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft7.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft7, "cbNameLeft7");
            this.cbNameLeft7.Name = "cbNameLeft7";
            // 
            // cbNameLeft6
            // 
            this.cbNameLeft6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft6.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft6, "cbNameLeft6");
            this.cbNameLeft6.Name = "cbNameLeft6";
            // 
            // cbNameLeft5
            // 
            this.cbNameLeft5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft5.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft5, "cbNameLeft5");
            this.cbNameLeft5.Name = "cbNameLeft5";
            // 
            // cbNameLeft4
            // 
            this.cbNameLeft4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft4.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft4, "cbNameLeft4");
            this.cbNameLeft4.Name = "cbNameLeft4";
            // 
            // cbNameLeft3
            // 
            this.cbNameLeft3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft3.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft3, "cbNameLeft3");
            this.cbNameLeft3.Name = "cbNameLeft3";
            // 
            // cbNameLeft2
            // 
            this.cbNameLeft2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft2.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft2, "cbNameLeft2");
            this.cbNameLeft2.Name = "cbNameLeft2";
            // 
            // txtNameLeft9
            // 
            resources.ApplyResources(this.txtNameLeft9, "txtNameLeft9");
            this.txtNameLeft9.Name = "txtNameLeft9";
            this.txtNameLeft9.ReadOnly = true;
            this.txtNameLeft9.TabStop = false;
            // 
            // txtNameLeft8
            // 
            resources.ApplyResources(this.txtNameLeft8, "txtNameLeft8");
            this.txtNameLeft8.Name = "txtNameLeft8";
            this.txtNameLeft8.ReadOnly = true;
            this.txtNameLeft8.TabStop = false;
            // 
            // txtNameLeft7
            // 
            resources.ApplyResources(this.txtNameLeft7, "txtNameLeft7");
            this.txtNameLeft7.Name = "txtNameLeft7";
            this.txtNameLeft7.ReadOnly = true;
            this.txtNameLeft7.TabStop = false;
            // 
            // txtNameLeft6
            // 
            resources.ApplyResources(this.txtNameLeft6, "txtNameLeft6");
            this.txtNameLeft6.Name = "txtNameLeft6";
            this.txtNameLeft6.ReadOnly = true;
            this.txtNameLeft6.TabStop = false;
            // 
            // txtNameLeft5
            // 
            resources.ApplyResources(this.txtNameLeft5, "txtNameLeft5");
            this.txtNameLeft5.Name = "txtNameLeft5";
            this.txtNameLeft5.ReadOnly = true;
            this.txtNameLeft5.TabStop = false;
            // 
            // cbNameLeft1
            // 
            this.cbNameLeft1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNameLeft1.FormattingEnabled = true;
            resources.ApplyResources(this.cbNameLeft1, "cbNameLeft1");
            this.cbNameLeft1.Name = "cbNameLeft1";
            // 
            // txtTeamRight
            // 
            resources.ApplyResources(this.txtTeamRight, "txtTeamRight");
            this.txtTeamRight.Name = "txtTeamRight";
            this.txtTeamRight.ReadOnly = true;
            this.txtTeamRight.TabStop = false;
            // 
            // txtTeamLeft
            // 
            resources.ApplyResources(this.txtTeamLeft, "txtTeamLeft");
            this.txtTeamLeft.Name = "txtTeamLeft";
            this.txtTeamLeft.ReadOnly = true;
            this.txtTeamLeft.TabStop = false;
            // 
            // txtNameLeft4
            // 
            resources.ApplyResources(this.txtNameLeft4, "txtNameLeft4");
            this.txtNameLeft4.Name = "txtNameLeft4";
            this.txtNameLeft4.ReadOnly = true;
            this.txtNameLeft4.TabStop = false;
            // 
            // txtNameLeft3
            // 
            resources.ApplyResources(this.txtNameLeft3, "txtNameLeft3");
            this.txtNameLeft3.Name = "txtNameLeft3";
            this.txtNameLeft3.ReadOnly = true;
            this.txtNameLeft3.TabStop = false;
            // 
            // txtNameLeft2
            // 
            resources.ApplyResources(this.txtNameLeft2, "txtNameLeft2");
            this.txtNameLeft2.Name = "txtNameLeft2";
            this.txtNameLeft2.ReadOnly = true;
            this.txtNameLeft2.TabStop = false;
            // 
            // txtNameLeft1
            // 
            resources.ApplyResources(this.txtNameLeft1, "txtNameLeft1");
            this.txtNameLeft1.Name = "txtNameLeft1";
            this.txtNameLeft1.ReadOnly = true;
            this.txtNameLeft1.TabStop = false;
            // 
            // DBTeamMatchScoreControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbNameRight9);
            this.Controls.Add(this.cbNameRight8);
            this.Controls.Add(this.cbNameRight7);
            this.Controls.Add(this.cbNameRight6);
            this.Controls.Add(this.cbNameRight5);
            this.Controls.Add(this.cbNameRight4);
            this.Controls.Add(this.cbNameRight3);
            this.Controls.Add(this.cbNameRight2);
            this.Controls.Add(this.txtNameRight9);
            this.Controls.Add(this.txtNameRight8);
            this.Controls.Add(this.txtNameRight7);
            this.Controls.Add(this.txtNameRight6);
            this.Controls.Add(this.txtNameRight5);
            this.Controls.Add(this.cbNameRight1);
            this.Controls.Add(this.txtNameRight4);
            this.Controls.Add(this.txtNameRight3);
            this.Controls.Add(this.txtNameRight2);
            this.Controls.Add(this.txtNameRight1);
            this.Controls.Add(this.txtScoreRight9);
            this.Controls.Add(this.txtScoreRight8);
            this.Controls.Add(this.txtScoreRight7);
            this.Controls.Add(this.txtScoreRight6);
            this.Controls.Add(this.txtScoreRight5);
            this.Controls.Add(this.txtScoreRight4);
            this.Controls.Add(this.txtScoreRight3);
            this.Controls.Add(this.txtScoreRight2);
            this.Controls.Add(this.txtScoreRight1);
            this.Controls.Add(this.txtScoreLeft9);
            this.Controls.Add(this.txtScoreLeft8);
            this.Controls.Add(this.txtScoreLeft7);
            this.Controls.Add(this.txtScoreLeft6);
            this.Controls.Add(this.txtScoreLeft5);
            this.Controls.Add(this.txtScoreLeft4);
            this.Controls.Add(this.txtScoreLeft3);
            this.Controls.Add(this.txtScoreLeft2);
            this.Controls.Add(this.txtScoreLeft1);
            this.Controls.Add(this.cbNameLeft9);
            this.Controls.Add(this.cbNameLeft8);
            this.Controls.Add(this.cbNameLeft7);
            this.Controls.Add(this.cbNameLeft6);
            this.Controls.Add(this.cbNameLeft5);
            this.Controls.Add(this.cbNameLeft4);
            this.Controls.Add(this.cbNameLeft3);
            this.Controls.Add(this.cbNameLeft2);
            this.Controls.Add(this.txtNameLeft9);
            this.Controls.Add(this.txtNameLeft8);
            this.Controls.Add(this.txtNameLeft7);
            this.Controls.Add(this.txtNameLeft6);
            this.Controls.Add(this.txtNameLeft5);
            this.Controls.Add(this.cbNameLeft1);
            this.Controls.Add(this.txtTeamRight);
            this.Controls.Add(this.txtTeamLeft);
            this.Controls.Add(this.txtNameLeft4);
            this.Controls.Add(this.txtNameLeft3);
            this.Controls.Add(this.txtNameLeft2);
            this.Controls.Add(this.txtNameLeft1);
            this.Name = "DBTeamMatchScoreControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbNameRight9;
        private System.Windows.Forms.ComboBox cbNameRight8;
        private System.Windows.Forms.ComboBox cbNameRight7;
        private System.Windows.Forms.ComboBox cbNameRight6;
        private System.Windows.Forms.ComboBox cbNameRight5;
        private System.Windows.Forms.ComboBox cbNameRight4;
        private System.Windows.Forms.ComboBox cbNameRight3;
        private System.Windows.Forms.ComboBox cbNameRight2;
        private System.Windows.Forms.TextBox txtNameRight9;
        private System.Windows.Forms.TextBox txtNameRight8;
        private System.Windows.Forms.TextBox txtNameRight7;
        private System.Windows.Forms.TextBox txtNameRight6;
        private System.Windows.Forms.TextBox txtNameRight5;
        private System.Windows.Forms.ComboBox cbNameRight1;
        private System.Windows.Forms.TextBox txtNameRight4;
        private System.Windows.Forms.TextBox txtNameRight3;
        private System.Windows.Forms.TextBox txtNameRight2;
        private System.Windows.Forms.TextBox txtNameRight1;
        private System.Windows.Forms.TextBox txtScoreRight9;
        private System.Windows.Forms.TextBox txtScoreRight8;
        private System.Windows.Forms.TextBox txtScoreRight7;
        private System.Windows.Forms.TextBox txtScoreRight6;
        private System.Windows.Forms.TextBox txtScoreRight5;
        private System.Windows.Forms.TextBox txtScoreRight4;
        private System.Windows.Forms.TextBox txtScoreRight3;
        private System.Windows.Forms.TextBox txtScoreRight2;
        private System.Windows.Forms.TextBox txtScoreRight1;
        private System.Windows.Forms.TextBox txtScoreLeft9;
        private System.Windows.Forms.TextBox txtScoreLeft8;
        private System.Windows.Forms.TextBox txtScoreLeft7;
        private System.Windows.Forms.TextBox txtScoreLeft6;
        private System.Windows.Forms.TextBox txtScoreLeft5;
        private System.Windows.Forms.TextBox txtScoreLeft4;
        private System.Windows.Forms.TextBox txtScoreLeft3;
        private System.Windows.Forms.TextBox txtScoreLeft2;
        private System.Windows.Forms.TextBox txtScoreLeft1;
        private System.Windows.Forms.ComboBox cbNameLeft9;
        private System.Windows.Forms.ComboBox cbNameLeft8;
        private System.Windows.Forms.ComboBox cbNameLeft7;
        private System.Windows.Forms.ComboBox cbNameLeft6;
        private System.Windows.Forms.ComboBox cbNameLeft5;
        private System.Windows.Forms.ComboBox cbNameLeft4;
        private System.Windows.Forms.ComboBox cbNameLeft3;
        private System.Windows.Forms.ComboBox cbNameLeft2;
        private System.Windows.Forms.TextBox txtNameLeft9;
        private System.Windows.Forms.TextBox txtNameLeft8;
        private System.Windows.Forms.TextBox txtNameLeft7;
        private System.Windows.Forms.TextBox txtNameLeft6;
        private System.Windows.Forms.TextBox txtNameLeft5;
        private System.Windows.Forms.ComboBox cbNameLeft1;
        private System.Windows.Forms.TextBox txtTeamRight;
        private System.Windows.Forms.TextBox txtTeamLeft;
        private System.Windows.Forms.TextBox txtNameLeft4;
        private System.Windows.Forms.TextBox txtNameLeft3;
        private System.Windows.Forms.TextBox txtNameLeft2;
        private System.Windows.Forms.TextBox txtNameLeft1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
