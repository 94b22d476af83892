using System.ComponentModel;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    partial class ElimBoutPrintingOptionsForm
    {
        private IContainer components;
        private Button butOk;
        private Button butCancel;
        private CheckBox chkNoBarcodes;
        private CheckBox chkExpandScoreBoxes;
        private CheckBox chkFillPage;
        private GroupBox groupBox1;
        private CheckBox chkPrintCountries;
        private CheckBox chkPrintDivs;
        private CheckBox chkPrintClubs;
        private CheckBox chkPrintRatings;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox chkPrintReverse;
        private CheckBox chkPrintTimes;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ElimBoutPrintingOptionsForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.chkNoBarcodes = new System.Windows.Forms.CheckBox();
            this.chkExpandScoreBoxes = new System.Windows.Forms.CheckBox();
            this.chkFillPage = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkPrintCountries = new System.Windows.Forms.CheckBox();
            this.chkPrintDivs = new System.Windows.Forms.CheckBox();
            this.chkPrintClubs = new System.Windows.Forms.CheckBox();
            this.chkPrintRatings = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkPrintTimes = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkPrintReverse = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            // 
            // chkNoBarcodes
            // 
            resources.ApplyResources(this.chkNoBarcodes, "chkNoBarcodes");
            this.chkNoBarcodes.Name = "chkNoBarcodes";
            // 
            // chkExpandScoreBoxes
            // 
            resources.ApplyResources(this.chkExpandScoreBoxes, "chkExpandScoreBoxes");
            this.chkExpandScoreBoxes.Name = "chkExpandScoreBoxes";
            // 
            // chkFillPage
            // 
            resources.ApplyResources(this.chkFillPage, "chkFillPage");
            this.chkFillPage.Name = "chkFillPage";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkPrintCountries);
            this.groupBox1.Controls.Add(this.chkPrintDivs);
            this.groupBox1.Controls.Add(this.chkPrintClubs);
            this.groupBox1.Controls.Add(this.chkPrintRatings);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkPrintCountries
            // 
            resources.ApplyResources(this.chkPrintCountries, "chkPrintCountries");
            this.chkPrintCountries.Name = "chkPrintCountries";
            this.chkPrintCountries.UseVisualStyleBackColor = true;
            // 
            // chkPrintDivs
            // 
            resources.ApplyResources(this.chkPrintDivs, "chkPrintDivs");
            this.chkPrintDivs.Name = "chkPrintDivs";
            this.chkPrintDivs.UseVisualStyleBackColor = true;
            // 
            // chkPrintClubs
            // 
            resources.ApplyResources(this.chkPrintClubs, "chkPrintClubs");
            this.chkPrintClubs.Name = "chkPrintClubs";
            this.chkPrintClubs.UseVisualStyleBackColor = true;
            // 
            // chkPrintRatings
            // 
            resources.ApplyResources(this.chkPrintRatings, "chkPrintRatings");
            this.chkPrintRatings.Name = "chkPrintRatings";
            this.chkPrintRatings.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.chkPrintTimes);
            this.groupBox2.Controls.Add(this.chkNoBarcodes);
            this.groupBox2.Controls.Add(this.chkExpandScoreBoxes);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkPrintTimes
            // 
            resources.ApplyResources(this.chkPrintTimes, "chkPrintTimes");
            this.chkPrintTimes.Name = "chkPrintTimes";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.chkPrintReverse);
            this.groupBox3.Controls.Add(this.chkFillPage);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chkPrintReverse
            // 
            resources.ApplyResources(this.chkPrintReverse, "chkPrintReverse");
            this.chkPrintReverse.Name = "chkPrintReverse";
            this.chkPrintReverse.UseVisualStyleBackColor = true;
            // 
            // ElimBoutPrintingOptionsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ElimBoutPrintingOptionsForm";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
