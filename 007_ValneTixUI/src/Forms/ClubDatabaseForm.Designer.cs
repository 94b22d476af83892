using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    partial class ClubDatabaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Button butNew;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.DataGridView gridClubs;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butSave;
        private System.Windows.Forms.Button butImportClubs;
        private System.Windows.Forms.Button butMerge;
        private System.Windows.Forms.Button butDelete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClubDatabaseForm));
            this.butClose = new System.Windows.Forms.Button();
            this.butNew = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.gridClubs = new System.Windows.Forms.DataGridView();
            this.butPrint = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.butSave = new System.Windows.Forms.Button();
            this.butImportClubs = new System.Windows.Forms.Button();
            this.butMerge = new System.Windows.Forms.Button();
            this.butDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridClubs)).BeginInit();
            this.SuspendLayout();
            // 
            // butClose
            // 
            resources.ApplyResources(this.butClose, "butClose");
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butClose.Name = "butClose";
            this.butClose.Text = Strings.Button_Close;
            // 
            // butNew
            // 
            resources.ApplyResources(this.butNew, "butNew");
            this.butNew.Name = "butNew";
            this.butNew.Text = Strings.ClubDatabaseForm_New;
            this.butNew.Click += new System.EventHandler(this.butNew_Click);
            // 
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Name = "lblCount";
            // 
            // gridClubs
            // 
            resources.ApplyResources(this.gridClubs, "gridClubs");
            this.gridClubs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridClubs.Name = "gridClubs";
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Text = Strings.Button_Print;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Name = "label1";
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Text = Strings.Button_Export;
            this.butSave.Click += new System.EventHandler(this.butSave_Click);
            // 
            // butImportClubs
            // 
            resources.ApplyResources(this.butImportClubs, "butImportClubs");
            this.butImportClubs.Name = "butImportClubs";
            this.butImportClubs.UseVisualStyleBackColor = true;
            this.butImportClubs.Click += new System.EventHandler(this.butImportClubs_Click);
            // 
            // butMerge
            // 
            resources.ApplyResources(this.butMerge, "butMerge");
            this.butMerge.Name = "butMerge";
            this.butMerge.UseVisualStyleBackColor = true;
            this.butMerge.Click += new System.EventHandler(this.butMerge_Click);
            // 
            // butDelete
            // 
            resources.ApplyResources(this.butDelete, "butDelete");
            this.butDelete.Name = "butDelete";
            this.butDelete.Text = Strings.ClubDatabaseForm_Delete;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // ClubDatabaseForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.butMerge);
            this.Controls.Add(this.butImportClubs);
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.gridClubs);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.butNew);
            this.Controls.Add(this.butClose);
            this.MinimizeBox = false;
            this.Name = "ClubDatabaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClubDatabaseForm_FormClosing);
            this.Load += new System.EventHandler(this.ClubDatabaseForm_Load);
            this.Shown += new System.EventHandler(this.ClubDatabaseForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridClubs)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
