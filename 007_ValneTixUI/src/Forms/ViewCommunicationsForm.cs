/*
 * A dialog listing a tournament's official communications in item-number order, with buttons to
 * add, edit or produce a C67 PDF. The constructor sets up three unsortable grid columns through
 * GridManager and fills them. Each add or edit opens EditCommunicationForm and then rebuilds the
 * grid from the tournament's collection. Each row's Tag holds its OfficialCommunication, which the
 * edit and C67 handlers read back. OK returns DialogResult.OK only if some edit dialog was
 * confirmed; otherwise it returns Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
  internal class ViewCommunicationsForm : Form, ILocalizable
  {
    /// <summary>
    /// Set whenever an EditCommunicationForm closes with OK and never reset here, so it records
    /// whether anything was confirmed while this dialog was open.
    /// </summary>
    private bool m_bChanged = false;
    private Tournament m_tournament;
    private GridManager m_gridMgr;

    public ViewCommunicationsForm(Tournament tourn)
    {
      m_tournament = tourn;

      InitializeComponent();
      FontFixer.FixFonts(this);

      m_gridMgr = new GridManager();
      m_gridMgr.InitialzeGrid(grid, false, false,
        GridManager.GridFontSize.Small, GridColumnID.LastName);
      // Relative fill weights of 1, 3 and 8 size the number, time and title columns.
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, "#", Strings.ViewCommunicationsForm_ItemNumber);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 1);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, Strings.GridColumnHeader_Time, Strings.ViewCommunicationsForm_DateAndTime);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 3);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal2, Strings.ViewCommunicationsForm_Title, Strings.ViewCommunicationsForm_CommunicationTitle);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal2, 8);
      m_gridMgr.SetGridUnsortable();

      PopulateGrid();
      // Starts with no row selected, so the edit and C67 buttons do nothing until the user picks a
      // row.
      grid.ClearSelection();
    }

    private void grid_DoubleClick(object sender, System.EventArgs e)
    {
      // Acts only when exactly one row is selected; with none or several, nothing happens.
      if (grid.SelectedRows.Count == 1)
      {
        EditCommunication((OfficialCommunication)grid.SelectedRows[0].Tag);
        // The grid is rebuilt even if the edit was cancelled.
        PopulateGrid();
      }
    }

    private void butNew_Click(object sender, System.EventArgs e)
    {
      // The new item number is the count plus one; for example, 4 existing items give item 5. Gaps
      // and duplicates in existing numbers are not checked.
      OfficialCommunication comm = new OfficialCommunication(m_tournament, DateTime.Now,
        m_tournament.Communications.Count() + 1);
      // The communication joins the tournament only if the edit dialog returns OK; otherwise it is
      // dropped.
      if (EditCommunication(comm) == true)
      {
        m_tournament.AddCommunication(comm);
        PopulateGrid();
      }
    }

    private void butEdit_Click(object sender, System.EventArgs e)
    {
      if (grid.SelectedRows.Count == 1)
      {
        EditCommunication((OfficialCommunication)grid.SelectedRows[0].Tag);
        PopulateGrid();
      }
    }

    private void butC67_Click(object sender, EventArgs e)
    {
      // The C67 PDF is built for the selected row's communication and uploaded under its
      // tournament's ID.
      if (grid.SelectedRows.Count == 1)
      {
        var comm = (OfficialCommunication)grid.SelectedRows[0].Tag;
        var c67 = new C67_Communication(comm, null);
        PrintUtil.CreateAndUploadPDF(c67, comm.Tournament.ID, true);
      }
    }

    private void butOk_Click(object sender, System.EventArgs e)
    {
      // butOk is also the form's CancelButton, so Escape goes through this handler too; the result
      // depends only on m_bChanged.
      if (m_bChanged == true)
        DialogResult = DialogResult.OK;
      else
        DialogResult = DialogResult.Cancel;
    }

    private void PopulateGrid()
    {
      // Rebuilds every row from the current collection, sorted by ItemNum here because the grid
      // itself is unsortable.
      grid.Rows.Clear();
      foreach (OfficialCommunication comm in 
        m_tournament.Communications.OrderBy(c => c.ItemNum).ToList())
      {
        var row = m_gridMgr.CreateRow(comm);
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal0, comm.ItemNum.ToString());
        // The "g" format gives the current culture's short date and short time.
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, comm.Time.ToString("g"));
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal2, comm.Title);
        grid.Rows.Add(row);
      }
    }

    /// <summary>
    /// Returns true only when the dialog returns OK; the using block disposes the dialog either
    /// way. The dialog gets the tournament's events as a list.
    /// </summary>
    private bool EditCommunication(OfficialCommunication comm)
    {
      EditCommunicationForm dlg =
        new EditCommunicationForm(comm, m_tournament.Events.ToList());

      using (dlg)
      {
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          m_bChanged = true;
          return true;
        }
      }

      return false;
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.DataGridView grid;
    private System.Windows.Forms.Button butEdit;
    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Button butNew;
    private System.Windows.Forms.Button butC67;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewCommunicationsForm));
			grid = new System.Windows.Forms.DataGridView();
			butEdit = new System.Windows.Forms.Button();
			butOk = new System.Windows.Forms.Button();
			butNew = new System.Windows.Forms.Button();
			butC67 = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			resources.ApplyResources(grid, "grid");
			grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			grid.Name = "grid";
			grid.ReadOnly = true;
			grid.DoubleClick += new System.EventHandler(grid_DoubleClick);
			// 
			// butEdit
			// 
			resources.ApplyResources(butEdit, "butEdit");
			butEdit.Name = "butEdit";
			butEdit.UseVisualStyleBackColor = true;
			butEdit.Click += new System.EventHandler(butEdit_Click);
			// 
			// butOk
			// 
			resources.ApplyResources(butOk, "butOk");
			butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			butOk.Name = "butOk";
			butOk.UseVisualStyleBackColor = true;
			butOk.Click += new System.EventHandler(butOk_Click);
			// 
			// butNew
			// 
			resources.ApplyResources(butNew, "butNew");
			butNew.Name = "butNew";
			butNew.UseVisualStyleBackColor = true;
			butNew.Click += new System.EventHandler(butNew_Click);
			// 
			// butC67
			// 
			resources.ApplyResources(butC67, "butC67");
			butC67.Name = "butC67";
			butC67.UseVisualStyleBackColor = true;
			butC67.Click += new System.EventHandler(butC67_Click);
			// 
			// ViewCommunicationsForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = butOk;
			ControlBox = false;
			this.Controls.Add(butC67);
			Controls.Add(butNew);
			Controls.Add(grid);
			Controls.Add(butEdit);
			Controls.Add(butOk);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Name = "ViewCommunicationsForm";
			ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
