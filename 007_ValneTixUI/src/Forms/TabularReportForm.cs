using System;
using System.Windows.Forms;

using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Read-only grid view of a tabular report from the Reports menu, which the user can print
    /// (through the print preview) or save as a CSV file.
    /// </summary>
    internal class TabularReportForm : Form, ILocalizable
    {
        private readonly TabularReport m_report;
        private readonly GridManager m_gridMgr = new GridManager();
        private DataGridView gridReport;
        private Button butPrint;
        private Button butSave;
        private Button butClose;

        public TabularReportForm(TabularReport report)
        {
            m_report = report;
            InitializeComponent();
            FontFixer.FixFonts(this);
            Text = report.Title;

            m_gridMgr.InitialzeGrid(gridReport, false, report.ShowRowNumbers, GridManager.GridFontSize.Small, GridColumnID.LastName);
            report.CreateGridColumns(m_gridMgr);
            report.CreateGridRows(m_gridMgr);
        }

        /// <summary>
        /// Shows the report in the viewer, modal to the owner.
        /// </summary>
        public static void ShowReport(IWin32Window owner, TabularReport report)
        {
            using (TabularReportForm dlg = new TabularReportForm(report))
                dlg.ShowDialog(owner);
        }

        private void TabularReportForm_Shown(object sender, EventArgs e)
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

        private void InitializeComponent()
        {
            gridReport = new DataGridView { Left = 12, Top = 12, Width = 760, Height = 480, ReadOnly = true,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize };
            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            butPrint = new Button { Text = Strings.Button_Print, Left = 535, Top = 504, Width = 75, Anchor = bottomRight };
            butPrint.Click += new EventHandler(butPrint_Click);
            butSave = new Button { Text = Strings.Button_Export, Left = 616, Top = 504, Width = 75, Anchor = bottomRight };
            butSave.Click += new EventHandler(butSave_Click);
            butClose = new Button { Text = Strings.Button_Close, Left = 697, Top = 504, Width = 75, Anchor = bottomRight, DialogResult = DialogResult.OK };
            SuspendLayout();
            Controls.AddRange(new Control[] { gridReport, butPrint, butSave, butClose });
            CancelButton = butClose;
            ClientSize = new System.Drawing.Size(784, 540);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "TabularReportForm";
            Shown += new EventHandler(TabularReportForm_Shown);
            ResumeLayout(false);
        }
    }
}
