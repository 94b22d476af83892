namespace ValneTix.UI.Forms
{
    partial class MatchSimilarClubsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchSimilarClubsForm));
            this.butNext = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.butBack = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.lvExtClub = new System.Windows.Forms.ListView();
            this.colExtClubName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colExtClubAbbr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colExtClubLoc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colExtClubDiv = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colExtClubCountry = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lvMatches = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chkNoneAbove = new System.Windows.Forms.CheckBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // butNext
            // 
            resources.ApplyResources(this.butNext, "butNext");
            this.butNext.Name = "butNext";
            this.butNext.Click += new System.EventHandler(this.butNext_Click);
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
            // butBack
            // 
            resources.ApplyResources(this.butBack, "butBack");
            this.butBack.Name = "butBack";
            this.butBack.Click += new System.EventHandler(this.butBack_Click);
            // 
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Name = "lblCount";
            // 
            // lvExtClub
            // 
            resources.ApplyResources(this.lvExtClub, "lvExtClub");
            this.lvExtClub.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExtClubName,
            this.colExtClubAbbr,
            this.colExtClubLoc,
            this.colExtClubDiv,
            this.colExtClubCountry});
            this.lvExtClub.FullRowSelect = true;
            this.lvExtClub.GridLines = true;
            this.lvExtClub.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvExtClub.HideSelection = false;
            this.lvExtClub.MultiSelect = false;
            this.lvExtClub.Name = "lvExtClub";
            this.lvExtClub.Scrollable = false;
            this.lvExtClub.UseCompatibleStateImageBehavior = false;
            this.lvExtClub.View = System.Windows.Forms.View.Details;
            // 
            // colExtClubName
            // 
            resources.ApplyResources(this.colExtClubName, "colExtClubName");
            // 
            // colExtClubAbbr
            // 
            resources.ApplyResources(this.colExtClubAbbr, "colExtClubAbbr");
            // 
            // colExtClubLoc
            // 
            resources.ApplyResources(this.colExtClubLoc, "colExtClubLoc");
            // 
            // colExtClubDiv
            // 
            resources.ApplyResources(this.colExtClubDiv, "colExtClubDiv");
            // 
            // colExtClubCountry
            // 
            resources.ApplyResources(this.colExtClubCountry, "colExtClubCountry");
            // 
            // lvMatches
            // 
            resources.ApplyResources(this.lvMatches, "lvMatches");
            this.lvMatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader3,
            this.columnHeader5});
            this.lvMatches.FullRowSelect = true;
            this.lvMatches.GridLines = true;
            this.lvMatches.HideSelection = false;
            this.lvMatches.MultiSelect = false;
            this.lvMatches.Name = "lvMatches";
            this.lvMatches.UseCompatibleStateImageBehavior = false;
            this.lvMatches.View = System.Windows.Forms.View.Details;
            this.lvMatches.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvMatches_ColumnClick);
            this.lvMatches.SelectedIndexChanged += new System.EventHandler(this.lvMatches_SelectedIndexChanged);
            this.lvMatches.DoubleClick += new System.EventHandler(this.lvMatches_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // chkNoneAbove
            // 
            resources.ApplyResources(this.chkNoneAbove, "chkNoneAbove");
            this.chkNoneAbove.Name = "chkNoneAbove";
            this.chkNoneAbove.UseVisualStyleBackColor = true;
            this.chkNoneAbove.CheckedChanged += new System.EventHandler(this.chkNoneAbove_CheckedChanged);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // MatchSimilarClubsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.chkNoneAbove);
            this.Controls.Add(this.lvMatches);
            this.Controls.Add(this.lvExtClub);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.butBack);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MatchSimilarClubsForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butNext;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butBack;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.ListView lvExtClub;
        private System.Windows.Forms.ColumnHeader colExtClubName;
        private System.Windows.Forms.ColumnHeader colExtClubAbbr;
        private System.Windows.Forms.ColumnHeader colExtClubLoc;
        private System.Windows.Forms.ColumnHeader colExtClubCountry;
        private System.Windows.Forms.ColumnHeader colExtClubDiv;
        private System.Windows.Forms.ListView lvMatches;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.CheckBox chkNoneAbove;
        private System.Windows.Forms.Button butCancel;
    }
}
