namespace ValneTix.UI.Forms
{
    partial class TeamMatchDrawSideForm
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
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeamMatchDrawSideForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.butDraw = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.gridMatches = new System.Windows.Forms.DataGridView();
            this.butPrint = new System.Windows.Forms.Button();
            this.cbTables = new System.Windows.Forms.ComboBox();
            this.butPreview = new System.Windows.Forms.Button();
            this.chkShowOnDSD = new System.Windows.Forms.CheckBox();
            this.lblRandomMatch = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridMatches)).BeginInit();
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
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butDraw
            // 
            resources.ApplyResources(this.butDraw, "butDraw");
            this.butDraw.BackColor = System.Drawing.Color.LightGreen;
            this.butDraw.Name = "butDraw";
            this.butDraw.UseVisualStyleBackColor = false;
            this.butDraw.Click += new System.EventHandler(this.butDraw_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // gridMatches
            // 
            resources.ApplyResources(this.gridMatches, "gridMatches");
            this.gridMatches.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridMatches.Name = "gridMatches";
            this.gridMatches.ReadOnly = true;
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // cbTables
            // 
            resources.ApplyResources(this.cbTables, "cbTables");
            this.cbTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTables.FormattingEnabled = true;
            this.cbTables.Name = "cbTables";
            this.cbTables.SelectedIndexChanged += new System.EventHandler(this.cbTables_SelectedIndexChanged);
            this.cbTables.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbTables_Format);
            // 
            // butPreview
            // 
            resources.ApplyResources(this.butPreview, "butPreview");
            this.butPreview.Name = "butPreview";
            this.butPreview.UseVisualStyleBackColor = true;
            this.butPreview.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // chkShowOnDSD
            // 
            resources.ApplyResources(this.chkShowOnDSD, "chkShowOnDSD");
            this.chkShowOnDSD.Name = "chkShowOnDSD";
            this.chkShowOnDSD.UseVisualStyleBackColor = true;
            this.chkShowOnDSD.CheckedChanged += new System.EventHandler(this.chkShowOnDSD_CheckedChanged);
            // 
            // lblRandomMatch
            // 
            resources.ApplyResources(this.lblRandomMatch, "lblRandomMatch");
            this.lblRandomMatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRandomMatch.Name = "lblRandomMatch";
            // 
            // TeamMatchDrawSideForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkShowOnDSD);
            this.Controls.Add(this.butPreview);
            this.Controls.Add(this.cbTables);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.lblRandomMatch);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.gridMatches);
            this.Controls.Add(this.butDraw);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeamMatchDrawSideForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridMatches)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butDraw;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView gridMatches;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.ComboBox cbTables;
        private System.Windows.Forms.Button butPreview;
        private System.Windows.Forms.CheckBox chkShowOnDSD;
        private System.Windows.Forms.Label lblRandomMatch;
    }
}
