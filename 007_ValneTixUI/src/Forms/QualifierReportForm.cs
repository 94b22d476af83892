/*
 * Builds a tournament's qualifier report and shows it in a read-only grid, with print and save
 * buttons. The constructor creates the report from the given tournament after the designer
 * controls exist. It then binds the GridManager to gridReport and lets the report add its columns
 * and then its rows. Column widths are fitted when the form is first shown.
 */
using System;
using System.Windows.Forms;

using ValneTix.UI.Controls;
using System.ComponentModel;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{

    class QualifierReportForm : Form
    {
        private ValneTix.UI.Reports.TournamentQualifierReport m_report;
        private GridManager m_gridMgr = new GridManager();

        public QualifierReportForm(Tournament t)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            m_report = new ValneTix.UI.Reports.TournamentQualifierReport(t);
            m_gridMgr.InitialzeGrid(gridReport, false, m_report.ShowRowNumbers,
                GridManager.GridFontSize.Small, GridColumnID.LastName);

            m_report.CreateGridColumns(m_gridMgr);
            m_report.CreateGridRows(m_gridMgr);
        }

        /// <summary>
        /// Sizing runs here, after the rows are in place and the form is on screen, not in the
        /// constructor.
        /// </summary>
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
        /// butOk is also the CancelButton, so Esc closes the form with OK too.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QualifierReportForm));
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
            // QualifierReportForm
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
            this.Name = "QualifierReportForm";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.EarnedRatingsReportForm_Shown);
            ((ISupportInitialize)(this.gridReport)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
