namespace ValneTix.UI.Forms
{
    partial class DualScreenConfirmCheckInForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DualScreenConfirmCheckInForm));
            this.lblIndRank = new System.Windows.Forms.Label();
            this.lblIndRating = new System.Windows.Forms.Label();
            this.lblIndCountry = new System.Windows.Forms.Label();
            this.lblIndDivision = new System.Windows.Forms.Label();
            this.lblIndClub2 = new System.Windows.Forms.Label();
            this.lblIndClub1 = new System.Windows.Forms.Label();
            this.lblIndRankTitle = new System.Windows.Forms.Label();
            this.lblIndRatingTitle = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblIndDivTitle = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.lblEventName = new System.Windows.Forms.Label();
            this.lblIndName = new System.Windows.Forms.Label();
            this.lblNameTitle = new System.Windows.Forms.Label();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.lblMsg4 = new System.Windows.Forms.Label();
            this.lblMsg3 = new System.Windows.Forms.Label();
            this.panelInd = new System.Windows.Forms.Panel();
            this.lblBirth = new System.Windows.Forms.Label();
            this.lblIndBirthdate = new System.Windows.Forms.Label();
            this.panelTeam = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTeamName = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblCaptain = new System.Windows.Forms.Label();
            this.lblTeamMembers = new System.Windows.Forms.Label();
            this.lblTeamClub = new System.Windows.Forms.Label();
            this.lblTeamCountry = new System.Windows.Forms.Label();
            this.lblTeamDiv = new System.Windows.Forms.Label();
            this.panelInd.SuspendLayout ();
            this.panelTeam.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // lblIndRank
            // 
            resources.ApplyResources ( this.lblIndRank, "lblIndRank" );
            this.lblIndRank.ForeColor = System.Drawing.Color.Blue;
            this.lblIndRank.Name = "lblIndRank";
            // 
            // lblIndRating
            // 
            resources.ApplyResources ( this.lblIndRating, "lblIndRating" );
            this.lblIndRating.ForeColor = System.Drawing.Color.Blue;
            this.lblIndRating.Name = "lblIndRating";
            // 
            // lblIndCountry
            // 
            resources.ApplyResources ( this.lblIndCountry, "lblIndCountry" );
            this.lblIndCountry.ForeColor = System.Drawing.Color.Blue;
            this.lblIndCountry.Name = "lblIndCountry";
            // 
            // lblIndDivision
            // 
            resources.ApplyResources ( this.lblIndDivision, "lblIndDivision" );
            this.lblIndDivision.ForeColor = System.Drawing.Color.Blue;
            this.lblIndDivision.Name = "lblIndDivision";
            // 
            // lblIndClub2
            // 
            resources.ApplyResources ( this.lblIndClub2, "lblIndClub2" );
            this.lblIndClub2.ForeColor = System.Drawing.Color.Blue;
            this.lblIndClub2.Name = "lblIndClub2";
            // 
            // lblIndClub1
            // 
            resources.ApplyResources ( this.lblIndClub1, "lblIndClub1" );
            this.lblIndClub1.ForeColor = System.Drawing.Color.Blue;
            this.lblIndClub1.Name = "lblIndClub1";
            // 
            // lblIndRankTitle
            // 
            resources.ApplyResources ( this.lblIndRankTitle, "lblIndRankTitle" );
            this.lblIndRankTitle.Name = "lblIndRankTitle";
            // 
            // lblIndRatingTitle
            // 
            resources.ApplyResources ( this.lblIndRatingTitle, "lblIndRatingTitle" );
            this.lblIndRatingTitle.Name = "lblIndRatingTitle";
            // 
            // label7
            // 
            resources.ApplyResources ( this.label7, "label7" );
            this.label7.Name = "label7";
            // 
            // lblIndDivTitle
            // 
            resources.ApplyResources ( this.lblIndDivTitle, "lblIndDivTitle" );
            this.lblIndDivTitle.Name = "lblIndDivTitle";
            // 
            // label5
            // 
            resources.ApplyResources ( this.label5, "label5" );
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources ( this.label4, "label4" );
            this.label4.Name = "label4";
            // 
            // lblMsg1
            // 
            resources.ApplyResources ( this.lblMsg1, "lblMsg1" );
            this.lblMsg1.ForeColor = System.Drawing.Color.Red;
            this.lblMsg1.Name = "lblMsg1";
            // 
            // lblEventName
            // 
            this.lblEventName.BackColor = System.Drawing.Color.Khaki;
            this.lblEventName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources ( this.lblEventName, "lblEventName" );
            this.lblEventName.Name = "lblEventName";
            // 
            // lblIndName
            // 
            resources.ApplyResources ( this.lblIndName, "lblIndName" );
            this.lblIndName.ForeColor = System.Drawing.Color.Blue;
            this.lblIndName.Name = "lblIndName";
            // 
            // lblNameTitle
            // 
            resources.ApplyResources ( this.lblNameTitle, "lblNameTitle" );
            this.lblNameTitle.Name = "lblNameTitle";
            // 
            // lblMsg2
            // 
            resources.ApplyResources ( this.lblMsg2, "lblMsg2" );
            this.lblMsg2.Name = "lblMsg2";
            // 
            // lblMsg4
            // 
            resources.ApplyResources ( this.lblMsg4, "lblMsg4" );
            this.lblMsg4.ForeColor = System.Drawing.Color.Red;
            this.lblMsg4.Name = "lblMsg4";
            // 
            // lblMsg3
            // 
            resources.ApplyResources ( this.lblMsg3, "lblMsg3" );
            this.lblMsg3.Name = "lblMsg3";
            // 
            // panelInd
            // 
            this.panelInd.Controls.Add ( this.lblBirth );
            this.panelInd.Controls.Add ( this.lblIndBirthdate );
            this.panelInd.Controls.Add ( this.lblIndDivTitle );
            this.panelInd.Controls.Add ( this.label4 );
            this.panelInd.Controls.Add ( this.label5 );
            this.panelInd.Controls.Add ( this.lblIndName );
            this.panelInd.Controls.Add ( this.label7 );
            this.panelInd.Controls.Add ( this.lblNameTitle );
            this.panelInd.Controls.Add ( this.lblIndRatingTitle );
            this.panelInd.Controls.Add ( this.lblIndRankTitle );
            this.panelInd.Controls.Add ( this.lblIndRank );
            this.panelInd.Controls.Add ( this.lblIndClub1 );
            this.panelInd.Controls.Add ( this.lblIndRating );
            this.panelInd.Controls.Add ( this.lblIndClub2 );
            this.panelInd.Controls.Add ( this.lblIndCountry );
            this.panelInd.Controls.Add ( this.lblIndDivision );
            resources.ApplyResources ( this.panelInd, "panelInd" );
            this.panelInd.Name = "panelInd";
            // 
            // lblBirth
            // 
            resources.ApplyResources ( this.lblBirth, "lblBirth" );
            this.lblBirth.Name = "lblBirth";
            // 
            // lblIndBirthdate
            // 
            resources.ApplyResources ( this.lblIndBirthdate, "lblIndBirthdate" );
            this.lblIndBirthdate.ForeColor = System.Drawing.Color.Blue;
            this.lblIndBirthdate.Name = "lblIndBirthdate";
            // 
            // panelTeam
            // 
            this.panelTeam.Controls.Add ( this.label1 );
            this.panelTeam.Controls.Add ( this.label2 );
            this.panelTeam.Controls.Add ( this.label3 );
            this.panelTeam.Controls.Add ( this.lblTeamName );
            this.panelTeam.Controls.Add ( this.label8 );
            this.panelTeam.Controls.Add ( this.label9 );
            this.panelTeam.Controls.Add ( this.label11 );
            this.panelTeam.Controls.Add ( this.lblCaptain );
            this.panelTeam.Controls.Add ( this.lblTeamMembers );
            this.panelTeam.Controls.Add ( this.lblTeamClub );
            this.panelTeam.Controls.Add ( this.lblTeamCountry );
            this.panelTeam.Controls.Add ( this.lblTeamDiv );
            resources.ApplyResources ( this.panelTeam, "panelTeam" );
            this.panelTeam.Name = "panelTeam";
            // 
            // label1
            // 
            resources.ApplyResources ( this.label1, "label1" );
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources ( this.label2, "label2" );
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources ( this.label3, "label3" );
            this.label3.Name = "label3";
            // 
            // lblTeamName
            // 
            resources.ApplyResources ( this.lblTeamName, "lblTeamName" );
            this.lblTeamName.ForeColor = System.Drawing.Color.Blue;
            this.lblTeamName.Name = "lblTeamName";
            // 
            // label8
            // 
            resources.ApplyResources ( this.label8, "label8" );
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources ( this.label9, "label9" );
            this.label9.Name = "label9";
            // 
            // label11
            // 
            resources.ApplyResources ( this.label11, "label11" );
            this.label11.Name = "label11";
            // 
            // lblCaptain
            // 
            resources.ApplyResources ( this.lblCaptain, "lblCaptain" );
            this.lblCaptain.ForeColor = System.Drawing.Color.Blue;
            this.lblCaptain.Name = "lblCaptain";
            // 
            // lblTeamMembers
            // 
            resources.ApplyResources ( this.lblTeamMembers, "lblTeamMembers" );
            this.lblTeamMembers.ForeColor = System.Drawing.Color.Blue;
            this.lblTeamMembers.Name = "lblTeamMembers";
            // 
            // lblTeamClub
            // 
            resources.ApplyResources ( this.lblTeamClub, "lblTeamClub" );
            this.lblTeamClub.ForeColor = System.Drawing.Color.Blue;
            this.lblTeamClub.Name = "lblTeamClub";
            // 
            // lblTeamCountry
            // 
            resources.ApplyResources ( this.lblTeamCountry, "lblTeamCountry" );
            this.lblTeamCountry.ForeColor = System.Drawing.Color.Blue;
            this.lblTeamCountry.Name = "lblTeamCountry";
            // 
            // lblTeamDiv
            // 
            resources.ApplyResources ( this.lblTeamDiv, "lblTeamDiv" );
            this.lblTeamDiv.ForeColor = System.Drawing.Color.Blue;
            this.lblTeamDiv.Name = "lblTeamDiv";
            // 
            // DualScreenConfirmCheckInForm
            // 
            resources.ApplyResources ( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add ( this.lblMsg3 );
            this.Controls.Add ( this.lblMsg4 );
            this.Controls.Add ( this.lblMsg2 );
            this.Controls.Add ( this.lblEventName );
            this.Controls.Add ( this.lblMsg1 );
            this.Controls.Add ( this.panelInd );
            this.Controls.Add ( this.panelTeam );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DualScreenConfirmCheckInForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelInd.ResumeLayout ( false );
            this.panelInd.PerformLayout ();
            this.panelTeam.ResumeLayout ( false );
            this.panelTeam.PerformLayout ();
            this.ResumeLayout ( false );
            this.PerformLayout ();
        }
        #endregion

        private System.Windows.Forms.Label lblIndRank;
        private System.Windows.Forms.Label lblIndRating;
        private System.Windows.Forms.Label lblIndCountry;
        private System.Windows.Forms.Label lblIndDivision;
        private System.Windows.Forms.Label lblIndClub2;
        private System.Windows.Forms.Label lblIndClub1;
        private System.Windows.Forms.Label lblIndRankTitle;
        private System.Windows.Forms.Label lblIndRatingTitle;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblIndDivTitle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMsg1;
        private System.Windows.Forms.Label lblEventName;
        private System.Windows.Forms.Label lblIndName;
        private System.Windows.Forms.Label lblNameTitle;
        private System.Windows.Forms.Label lblMsg2;
        private System.Windows.Forms.Label lblMsg4;
        private System.Windows.Forms.Label lblMsg3;
        private System.Windows.Forms.Panel panelInd;
        private System.Windows.Forms.Panel panelTeam;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTeamName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblCaptain;
        private System.Windows.Forms.Label lblTeamMembers;
        private System.Windows.Forms.Label lblTeamClub;
        private System.Windows.Forms.Label lblTeamCountry;
        private System.Windows.Forms.Label lblTeamDiv;
        private System.Windows.Forms.Label lblBirth;
        private System.Windows.Forms.Label lblIndBirthdate;
    }
}
