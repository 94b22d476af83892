/*
 * A modal dialog that picks what a pool summary printout includes. It also reports whether to
 * print a corrected copy and whether to preview instead of printing. The four static preference
 * fields seed the check boxes when the dialog is built. They are written back only when OK or
 * Preview is clicked, so Cancel leaves them as they were. After the dialog closes, the caller
 * reads Corrected and Preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
    internal class PoolSummaryPrintOptionsForm : Form,ILocalizable
    {
        private IContainer components;
        private CheckBox chkPrintCountries;
        private CheckBox chkPrintDivs;
        private CheckBox chkPrintClubs;
        private CheckBox chkPrintRefs;
        private Button butOk;
        private Button butCancel;
        private GroupBox groupBox1;
        private CheckBox chkCorrected;
        private Button butPreview;

        [FTPreference("PoolSummaryPrinting", "PrintClubs")]
        public static bool PrintClubs = true;
        [FTPreference("PoolSummaryPrinting", "PrintDivisions")]
        public static bool PrintDivisions = true;
        [FTPreference("PoolSummaryPrinting", "PrintCountries")]
        public static bool PrintCountries = true;
        [FTPreference("PoolSummaryPrinting", "PrintReferees")]
        public static bool PrintReferees = true;
        public PoolSummaryPrintOptionsForm(bool bShowDivs)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            chkPrintClubs.Checked = PrintClubs;
            // When divisions are hidden, the box is cleared and disabled, so closing with OK or
            // Preview stores false into PrintDivisions.
            if (bShowDivs)
                chkPrintDivs.Checked = PrintDivisions;
            else
            {
                chkPrintDivs.Checked = false;
                chkPrintDivs.Enabled = false;
            }
            chkPrintCountries.Checked = PrintCountries;
            chkPrintRefs.Checked = PrintReferees;
        }

        public bool Corrected
        {
            get
            {
                return chkCorrected.Checked;
            }
        }

        /// <summary>
        /// True only when the dialog was closed with the preview button; OK and Preview share one
        /// handler and both return DialogResult.OK.
        /// </summary>
        public bool Preview
        {
            get;
            private set;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // One handler serves both buttons, so the sender is compared to tell a preview from a
            // plain OK.
            Preview = (sender == butPreview);
            PrintClubs = chkPrintClubs.Checked;
            PrintDivisions = chkPrintDivs.Checked;
            PrintCountries = chkPrintCountries.Checked;
            PrintReferees = chkPrintRefs.Checked;
        }

        /// <summary>
        /// Overwrites the four static preferences with a fixed preset: clubs and divisions off,
        /// countries and referees on.
        /// </summary>
        public static void ApplyFIESettings()
        {
            PrintClubs = false;
            PrintDivisions = false;
            PrintCountries = true;
            PrintReferees = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both butOk and butPreview carry DialogResult.OK, so either one closes the dialog after
        /// butOk_Click has run.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PoolSummaryPrintOptionsForm));
            this.chkPrintCountries = new CheckBox();
            this.chkPrintDivs = new CheckBox();
            this.chkPrintClubs = new CheckBox();
            this.chkPrintRefs = new CheckBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.chkCorrected = new CheckBox();
            this.butPreview = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // chkPrintRefs
            // 
            resources.ApplyResources(this.chkPrintRefs, "chkPrintRefs");
            this.chkPrintRefs.Name = "chkPrintRefs";
            this.chkPrintRefs.UseVisualStyleBackColor = true;
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkCorrected);
            this.groupBox1.Controls.Add(this.chkPrintCountries);
            this.groupBox1.Controls.Add(this.chkPrintDivs);
            this.groupBox1.Controls.Add(this.chkPrintClubs);
            this.groupBox1.Controls.Add(this.chkPrintRefs);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkCorrected
            // 
            resources.ApplyResources(this.chkCorrected, "chkCorrected");
            this.chkCorrected.Name = "chkCorrected";
            this.chkCorrected.UseVisualStyleBackColor = true;
            // 
            // butPreview
            // 
            resources.ApplyResources(this.butPreview, "butPreview");
            this.butPreview.DialogResult = DialogResult.OK;
            this.butPreview.Name = "butPreview";
            this.butPreview.UseVisualStyleBackColor = true;
            this.butPreview.Click += new EventHandler(this.butOk_Click);
            // 
            // PoolSummaryPrintOptionsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butPreview);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "PoolSummaryPrintOptionsForm";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
