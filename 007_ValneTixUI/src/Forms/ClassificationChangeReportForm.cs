/*
 * Shows an already built classification change report in a read-only grid, with buttons to print
 * or save it. The constructor creates the designer controls and binds the shared GridManager to
 * gridReport. Only after that does it let the report add its columns and then its rows through the
 * manager. Column widths are fitted once the form is shown. Print and save both send the report's
 * header through the same manager.
 */
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{

    class ClassificationChangeReportForm : Form
    {
        private ClassificationChangeReport m_report;
        private GridManager m_gridMgr = new GridManager();

        public ClassificationChangeReportForm(ClassificationChangeReport report)
        {
            m_report = report;
            InitializeComponent();
            FontFixer.FixFonts(this);

            // The manager must be bound to gridReport first, because the report writes its columns
            // and rows only through m_gridMgr.
            m_gridMgr.InitialzeGrid(gridReport, false, report.ShowRowNumbers,
                GridManager.GridFontSize.Small, GridColumnID.LastName);

            report.CreateGridColumns(m_gridMgr);
            report.CreateGridRows(m_gridMgr);
        }

        private void EarnedRatingsReportForm_Shown(object sender, EventArgs e)
        {
            m_gridMgr.ResizeColumnsToContents();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            m_gridMgr.Print(m_report.Header, m_report.NumPrintMajorColumns, null);
        }

        private void butSave_Click(object sender, EventArgs e)
        {
            m_gridMgr.Save(m_report.Header, null, null);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private Label label7;
        private Label label8;
        private DataGridView gridReport;
        /// <summary>
        /// butOk is also the CancelButton, so pressing Esc closes the form with OK as well.
        /// </summary>
        protected Button butOk;
        private Button butPrint;
        private Button butSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ClassificationChangeReportForm));
            this.label7 = new Label();
            this.label8 = new Label();
            this.gridReport = new DataGridView();
            this.butOk = new Button();
            this.butPrint = new Button();
            this.butSave = new Button();
            ((ISupportInitialize)(this.gridReport)).BeginInit();
            this.SuspendLayout();
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // gridReport
            // 
            resources.ApplyResources(this.gridReport, "gridReport");
            this.gridReport.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridReport.Name = "gridReport";
            this.gridReport.ReadOnly = true;
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Name = "butOk";
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.Click += new EventHandler(this.butPrint_Click);
            // 
            // butSave
            // 
            resources.ApplyResources(this.butSave, "butSave");
            this.butSave.Name = "butSave";
            this.butSave.Click += new EventHandler(this.butSave_Click);
            // 
            // ClassificationChangeReportForm
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butOk;
            this.ControlBox = false;
            this.Controls.Add(this.butSave);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridReport);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClassificationChangeReportForm";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.EarnedRatingsReportForm_Shown);
            ((ISupportInitialize)(this.gridReport)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
