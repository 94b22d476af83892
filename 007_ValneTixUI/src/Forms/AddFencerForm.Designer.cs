using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
    partial class AddFencerForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFencerForm));
            label1 = new Label();
            gridFencers = new DataGridView();
            lblFencers = new Label();
            butCancel = new Button();
            butAdd = new Button();
            butNew = new Button();
            panel1 = new Panel();
            cbTop = new ComboBox();
            label14 = new Label();
            label13 = new Label();
            txtRating = new TextBox();
            txtMemNum = new TextBox();
            label12 = new Label();
            label9 = new Label();
            cbCountry = new ComboBox();
            txtNickName = new TextBox();
            label8 = new Label();
            butClear = new Button();
            butSearch = new Button();
            label6 = new Label();
            label7 = new Label();
            label10 = new Label();
            cbBirthYearOp = new ComboBox();
            cbRatingOp = new ComboBox();
            cbWeapon = new ComboBox();
            txtBirthYearTo = new TextBox();
            cbRating = new ComboBox();
            label4 = new Label();
            label5 = new Label();
            txtFirstName = new TextBox();
            lblAnd = new Label();
            cbGender = new ComboBox();
            txtBirthYearFrom = new TextBox();
            txtLastName = new TextBox();
            label2 = new Label();
            label3 = new Label();
            cbClub = new ComboBox();
            cbDivision = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(gridFencers)).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources((object)label1, "label1");
            label1.Name = "label1";
            // 
            // gridFencers
            // 
            resources.ApplyResources((object)gridFencers, "gridFencers");
            gridFencers.BackgroundColor = System.Drawing.SystemColors.Control;
            gridFencers.Name = "gridFencers";
            // 
            // lblFencers
            // 
            resources.ApplyResources((object)lblFencers, "lblFencers");
            lblFencers.Name = "lblFencers";
            // 
            // butCancel
            // 
            resources.ApplyResources((object)butCancel, "butCancel");
            butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            butCancel.Name = "butCancel";
            butCancel.Text = global::ValneTix.UI.Properties.Strings.Button_Cancel;
            butCancel.UseVisualStyleBackColor = true;
            // 
            // butAdd
            // 
            resources.ApplyResources((object)butAdd, "butAdd");
            butAdd.Name = "butAdd";
            butAdd.Text = global::ValneTix.UI.Properties.Strings.AddFencerForm_AddChecked;
            butAdd.UseVisualStyleBackColor = true;
            butAdd.Click += new System.EventHandler(butAdd_Click);
            // 
            // butNew
            // 
            resources.ApplyResources((object)butNew, "butNew");
            butNew.Name = "butNew";
            butNew.Text = global::ValneTix.UI.Properties.Strings.AddFencerForm_NewFencer;
            butNew.UseVisualStyleBackColor = true;
            butNew.Click += new System.EventHandler(butNew_Click);
            // 
            // panel1
            // 
            resources.ApplyResources((object)panel1, "panel1");
            panel1.BorderStyle = BorderStyle.FixedSingle;
            panel1.Controls.Add(cbTop);
            panel1.Controls.Add(label14);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(txtRating);
            panel1.Controls.Add(txtMemNum);
            panel1.Controls.Add(label12);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(cbCountry);
            panel1.Controls.Add(txtNickName);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(butClear);
            panel1.Controls.Add(butSearch);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(cbBirthYearOp);
            panel1.Controls.Add(cbRatingOp);
            panel1.Controls.Add(cbWeapon);
            panel1.Controls.Add(txtBirthYearTo);
            panel1.Controls.Add(cbRating);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(txtFirstName);
            panel1.Controls.Add(lblAnd);
            panel1.Controls.Add(cbGender);
            panel1.Controls.Add(txtBirthYearFrom);
            panel1.Controls.Add(txtLastName);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(cbClub);
            panel1.Controls.Add(cbDivision);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label5);
            panel1.Name = "panel1";
            // 
            // cbTop
            // 
            resources.ApplyResources((object)cbTop, "cbTop");
            cbTop.FormattingEnabled = true;
            cbTop.Items.AddRange(new object[] {
            resources.GetString("cbTop.Items"),
            resources.GetString("cbTop.Items1"),
            resources.GetString("cbTop.Items2"),
            resources.GetString("cbTop.Items3"),
            resources.GetString("cbTop.Items4")});
            cbTop.Name = "cbTop";
            // 
            // label14
            // 
            resources.ApplyResources((object)label14, "label14");
            label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources((object)label13, "label13");
            label13.Name = "label13";
            // 
            // txtRating
            // 
            resources.ApplyResources((object)txtRating, "txtRating");
            txtRating.Name = "txtRating";
            // 
            // txtMemNum
            // 
            resources.ApplyResources((object)txtMemNum, "txtMemNum");
            txtMemNum.Name = "txtMemNum";
            // 
            // label12
            // 
            resources.ApplyResources((object)label12, "label12");
            label12.Name = "label12";
            // 
            // label9
            // 
            resources.ApplyResources((object)label9, "label9");
            label9.Name = "label9";
            // 
            // cbCountry
            // 
            resources.ApplyResources((object)cbCountry, "cbCountry");
            cbCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            cbCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            cbCountry.FormattingEnabled = true;
            cbCountry.Name = "cbCountry";
            // 
            // txtNickName
            // 
            resources.ApplyResources((object)txtNickName, "txtNickName");
            txtNickName.Name = "txtNickName";
            // 
            // label8
            // 
            resources.ApplyResources((object)label8, "label8");
            label8.Name = "label8";
            // 
            // butClear
            // 
            resources.ApplyResources((object)butClear, "butClear");
            butClear.Name = "butClear";
            butClear.Text = global::ValneTix.UI.Properties.Strings.Button_Clear;
            butClear.UseVisualStyleBackColor = true;
            // 
            // butSearch
            // 
            resources.ApplyResources((object)butSearch, "butSearch");
            butSearch.BackColor = System.Drawing.Color.LightGreen;
            butSearch.Name = "butSearch";
            butSearch.Text = global::ValneTix.UI.Properties.Strings.Button_Search;
            butSearch.UseVisualStyleBackColor = false;
            // 
            // label6
            // 
            resources.ApplyResources((object)label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources((object)label7, "label7");
            label7.Name = "label7";
            // 
            // label10
            // 
            resources.ApplyResources((object)label10, "label10");
            label10.Name = "label10";
            // 
            // cbBirthYearOp
            // 
            resources.ApplyResources((object)cbBirthYearOp, "cbBirthYearOp");
            cbBirthYearOp.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBirthYearOp.FormattingEnabled = true;
            cbBirthYearOp.Name = "cbBirthYearOp";
            // 
            // cbRatingOp
            // 
            resources.ApplyResources((object)cbRatingOp, "cbRatingOp");
            cbRatingOp.DropDownStyle = ComboBoxStyle.DropDownList;
            cbRatingOp.FormattingEnabled = true;
            cbRatingOp.Name = "cbRatingOp";
            // 
            // cbWeapon
            // 
            resources.ApplyResources((object)cbWeapon, "cbWeapon");
            cbWeapon.DropDownStyle = ComboBoxStyle.DropDownList;
            cbWeapon.FormattingEnabled = true;
            cbWeapon.Name = "cbWeapon";
            // 
            // txtBirthYearTo
            // 
            resources.ApplyResources((object)txtBirthYearTo, "txtBirthYearTo");
            txtBirthYearTo.Name = "txtBirthYearTo";
            // 
            // cbRating
            // 
            resources.ApplyResources((object)cbRating, "cbRating");
            cbRating.DropDownStyle = ComboBoxStyle.DropDownList;
            cbRating.FormattingEnabled = true;
            cbRating.Name = "cbRating";
            // 
            // label4
            // 
            resources.ApplyResources((object)label4, "label4");
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources((object)label5, "label5");
            label5.Name = "label5";
            // 
            // txtFirstName
            // 
            resources.ApplyResources((object)txtFirstName, "txtFirstName");
            txtFirstName.Name = "txtFirstName";
            // 
            // lblAnd
            // 
            resources.ApplyResources((object)lblAnd, "lblAnd");
            lblAnd.Name = "lblAnd";
            // 
            // cbGender
            // 
            resources.ApplyResources((object)cbGender, "cbGender");
            cbGender.DropDownStyle = ComboBoxStyle.DropDownList;
            cbGender.FormattingEnabled = true;
            cbGender.Name = "cbGender";
            // 
            // txtBirthYearFrom
            // 
            resources.ApplyResources((object)txtBirthYearFrom, "txtBirthYearFrom");
            txtBirthYearFrom.Name = "txtBirthYearFrom";
            // 
            // txtLastName
            // 
            resources.ApplyResources((object)txtLastName, "txtLastName");
            txtLastName.Name = "txtLastName";
            // 
            // label2
            // 
            resources.ApplyResources((object)label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources((object)label3, "label3");
            label3.Name = "label3";
            // 
            // cbClub
            // 
            resources.ApplyResources((object)cbClub, "cbClub");
            cbClub.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            cbClub.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            cbClub.DropDownStyle = ComboBoxStyle.DropDownList;
            cbClub.FormattingEnabled = true;
            cbClub.Name = "cbClub";
            // 
            // cbDivision
            // 
            resources.ApplyResources((object)cbDivision, "cbDivision");
            cbDivision.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            cbDivision.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            cbDivision.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDivision.FormattingEnabled = true;
            cbDivision.Name = "cbDivision";
            // 
            // AddFencerForm
            // 
            resources.ApplyResources((object)this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(panel1);
            this.Controls.Add(butNew);
            this.Controls.Add(butAdd);
            this.Controls.Add(butCancel);
            this.Controls.Add(lblFencers);
            this.Controls.Add(gridFencers);
            this.Controls.Add(label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFencerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(AddFencerForm_FormClosing);
            this.Load += new System.EventHandler(AddFencerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(gridFencers)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gridFencers;
        private System.Windows.Forms.Label lblFencers;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.Button butNew;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbCountry;
        private System.Windows.Forms.TextBox txtNickName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button butClear;
        private System.Windows.Forms.Button butSearch;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbBirthYearOp;
        private System.Windows.Forms.ComboBox cbRatingOp;
        private System.Windows.Forms.ComboBox cbWeapon;
        private System.Windows.Forms.TextBox txtBirthYearTo;
        private System.Windows.Forms.ComboBox cbRating;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblAnd;
        private System.Windows.Forms.ComboBox cbGender;
        private System.Windows.Forms.TextBox txtBirthYearFrom;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbClub;
        private System.Windows.Forms.ComboBox cbDivision;
        private System.Windows.Forms.TextBox txtMemNum;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtRating;
        private System.Windows.Forms.ComboBox cbTop;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
    }
}
