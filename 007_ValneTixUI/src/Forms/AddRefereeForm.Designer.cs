namespace ValneTix.UI.Forms
{
    partial class AddRefereeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        [ValneTix.Common.FTPreference("DisplayedColumns", "AddRefereeForm")]
        private static string s_persistedCols = "Select/1,Edit/1,LastName/1,Suffix/1,FirstName/1,MiddleName/0,NickName/0,"
            + "ClubName/0,Club2Name/0,Country/1,Division/1,FoilRefRating/1,EpeeRefRating/1,SaberRefRating/1";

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRefereeForm));
            this.gridRefs = new System.Windows.Forms.DataGridView();
            this.butCancel = new System.Windows.Forms.Button();
            this.butAdd = new System.Windows.Forms.Button();
            this.butNew = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbTop = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMemNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chCountry = new System.Windows.Forms.ComboBox();
            this.txtNickname = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.cbRating = new System.Windows.Forms.ComboBox();
            this.cbRatingOp = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.cbWeapon = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.butSearch = new System.Windows.Forms.Button();
            this.butClear = new System.Windows.Forms.Button();
            this.cbDivision = new System.Windows.Forms.ComboBox();
            this.cbClub = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblGridTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridRefs
            // 
            resources.ApplyResources(this.gridRefs, "gridRefs");
            this.gridRefs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridRefs.Name = "gridRefs";
            this.gridRefs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gridRefs_CellValidating);
            this.gridRefs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRefs_CellValueChanged);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.Text = Properties.Strings.Button_Cancel;
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butAdd
            // 
            resources.ApplyResources(this.butAdd, "butAdd");
            this.butAdd.Name = "butAdd";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // butNew
            // 
            resources.ApplyResources(this.butNew, "butNew");
            this.butNew.Name = "butNew";
            this.butNew.UseVisualStyleBackColor = true;
            this.butNew.Click += new System.EventHandler(this.butNew_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cbTop);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.txtMemNum);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.chCountry);
            this.panel1.Controls.Add(this.txtNickname);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.txtLastName);
            this.panel1.Controls.Add(this.cbRating);
            this.panel1.Controls.Add(this.cbRatingOp);
            this.panel1.Controls.Add(this.txtFirstName);
            this.panel1.Controls.Add(this.cbWeapon);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.butSearch);
            this.panel1.Controls.Add(this.butClear);
            this.panel1.Controls.Add(this.cbDivision);
            this.panel1.Controls.Add(this.cbClub);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Name = "panel1";
            // 
            // cbTop
            // 
            resources.ApplyResources(this.cbTop, "cbTop");
            this.cbTop.FormattingEnabled = true;
            this.cbTop.Items.AddRange(new object[] {
            resources.GetString("cbTop.Items"),
            resources.GetString("cbTop.Items1"),
            resources.GetString("cbTop.Items2"),
            resources.GetString("cbTop.Items3"),
            resources.GetString("cbTop.Items4")});
            this.cbTop.Name = "cbTop";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtMemNum
            // 
            resources.ApplyResources(this.txtMemNum, "txtMemNum");
            this.txtMemNum.Name = "txtMemNum";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chCountry
            // 
            resources.ApplyResources(this.chCountry, "chCountry");
            this.chCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.chCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.chCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chCountry.FormattingEnabled = true;
            this.chCountry.Name = "chCountry";
            // 
            // txtNickname
            // 
            resources.ApplyResources(this.txtNickname, "txtNickname");
            this.txtNickname.Name = "txtNickname";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            // 
            // cbRating
            // 
            resources.ApplyResources(this.cbRating, "cbRating");
            this.cbRating.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRating.FormattingEnabled = true;
            this.cbRating.Name = "cbRating";
            // 
            // cbRatingOp
            // 
            resources.ApplyResources(this.cbRatingOp, "cbRatingOp");
            this.cbRatingOp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRatingOp.FormattingEnabled = true;
            this.cbRatingOp.Name = "cbRatingOp";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            // 
            // cbWeapon
            // 
            resources.ApplyResources(this.cbWeapon, "cbWeapon");
            this.cbWeapon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWeapon.FormattingEnabled = true;
            this.cbWeapon.Name = "cbWeapon";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // butSearch
            // 
            resources.ApplyResources(this.butSearch, "butSearch");
            this.butSearch.BackColor = System.Drawing.Color.LightGreen;
            this.butSearch.Name = "butSearch";
            this.butSearch.Text = Properties.Strings.Button_Search;
            this.butSearch.UseVisualStyleBackColor = false;
            // 
            // butClear
            // 
            resources.ApplyResources(this.butClear, "butClear");
            this.butClear.Name = "butClear";
            this.butClear.Text = Properties.Strings.Button_Clear;
            this.butClear.UseVisualStyleBackColor = true;
            // 
            // cbDivision
            // 
            resources.ApplyResources(this.cbDivision, "cbDivision");
            this.cbDivision.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbDivision.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDivision.FormattingEnabled = true;
            this.cbDivision.Name = "cbDivision";
            // 
            // cbClub
            // 
            resources.ApplyResources(this.cbClub, "cbClub");
            this.cbClub.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbClub.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbClub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbClub.FormattingEnabled = true;
            this.cbClub.Name = "cbClub";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblGridTitle
            // 
            resources.ApplyResources(this.lblGridTitle, "lblGridTitle");
            this.lblGridTitle.Name = "lblGridTitle";
            // 
            // AddRefereeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblGridTitle);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butNew);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.gridRefs);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRefereeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddRefereeForm_FormClosing);
            this.Load += new System.EventHandler(this.AddRefereeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gridRefs;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.Button butNew;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cbTop;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMemNum;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox chCountry;
        private System.Windows.Forms.TextBox txtNickname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.ComboBox cbRating;
        private System.Windows.Forms.ComboBox cbRatingOp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.ComboBox cbWeapon;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butSearch;
        private System.Windows.Forms.Button butClear;
        private System.Windows.Forms.ComboBox cbDivision;
        private System.Windows.Forms.ComboBox cbClub;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblGridTitle;
    }
}
