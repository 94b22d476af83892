/*
 * Read-only dialog showing a pool assignment report for a round, either for referees or for
 * competitors depending on bRefs. The chosen report sets the window title, builds the grid's
 * columns and rows through a GridManager, and supplies the header used when printing. Column
 * widths are set once the form is first shown.
 */
using System;
using ValneTix.UI.Printing;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
  internal class PoolAssignmentsForm : Form, ILocalizable
  {
    private GridManager m_gridMgr;
    
    /// <summary>
    /// The report object serves three purposes: it gives the title, it fills the grid, and it
    /// provides the print header. It is therefore created before any of those steps.
    /// </summary>
    private TabularReport m_report;
    
    public PoolAssignmentsForm(PoolRound round, bool bRefs)
    {
      InitializeComponent();
      FontFixer.FixFonts(this);
      if (bRefs)
      {
        m_report = new RefPoolAssignmentReport(round);
      }
      else
      {
        m_report = new PoolAssignmentReport(round);
      }
      Text = m_report.Header.Title;

      m_gridMgr = new GridManager();
      m_gridMgr.InitialzeGrid(gridByName, false, false, GridManager.GridFontSize.Small, GridColumnID.ColOrdinal0);

      // Columns must exist before rows are created, so these two calls keep this order.
      m_report.CreateGridColumns(m_gridMgr);
      m_report.CreateGridRows(m_gridMgr);

    }

    private void ViewPoolAssignmentsForm_Shown(object sender, EventArgs e)
    {
      // In fill mode the weights are relative. They sum to 100 here, so the first column gets 40%
      // of the width and each of the next four gets 15%. At least five columns are expected.
      gridByName.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      gridByName.Columns[0].FillWeight = 40;
      gridByName.Columns[1].FillWeight = 15;
      gridByName.Columns[2].FillWeight = 15;
      gridByName.Columns[3].FillWeight = 15;
      gridByName.Columns[4].FillWeight = 15;
    }

    private void butPrint_Click(object sender, EventArgs e)
    {
      // Printing uses the grid contents already built, with the report's header and the pool strip
      // assignment print settings.
      m_gridMgr.Print(m_report.Header, 1, DefaultPrintSettings.PoolStripAssignments);
    }

    //
    // ----- DESIGNER -----------------------------------------------------------------
    //
    private System.ComponentModel.IContainer components = null;
    private Button butOk;
    private Button butPrint;
    private DataGridView gridByName;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoolAssignmentsForm));
      butOk = new Button();
      butPrint = new Button();
      gridByName = new DataGridView();
      ((System.ComponentModel.ISupportInitialize)gridByName).BeginInit();
      SuspendLayout();

      resources.ApplyResources(butOk, "butOk");
      butOk.DialogResult = DialogResult.OK;
      butOk.Name = "butOk";

      resources.ApplyResources(butPrint, "butPrint");
      butPrint.Name = "butPrint";
      butPrint.Click += new EventHandler(butPrint_Click);

      resources.ApplyResources(gridByName, "gridByName");
      gridByName.BackgroundColor = System.Drawing.SystemColors.Control;
      gridByName.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      gridByName.Name = "gridByName";
      gridByName.ReadOnly = true;

      AcceptButton = butOk;
      resources.ApplyResources(this, "$this");
      CancelButton = butOk;
      ControlBox = false;
      Controls.Add(gridByName);
      Controls.Add(butPrint);
      Controls.Add(butOk);
      Name = "PoolAssignmentsForm";
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Show;
      Shown += new EventHandler(ViewPoolAssignmentsForm_Shown);
      ((System.ComponentModel.ISupportInitialize)gridByName).EndInit();
      ResumeLayout(false);
    }
  }
}
