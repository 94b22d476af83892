/*
 * Modal dialog that lets the user choose where one competitor goes in a pool layout. The
 * constructor fills a drop-down with every pool except the source, sorted by pool number. The
 * Format handler shows each pool as its number and competitor count. Clicking OK records the
 * chosen pool, and the caller then reads DestPoolNum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
  internal class LayoutMoveToPoolForm : Form, ILocalizable
  {
    private LayoutPoolControl m_destPool;

    public LayoutMoveToPoolForm(IEnumerable<LayoutPoolControl> pools, LayoutPoolControl srcPool, LayoutPoolCompetitorViewModel compToMove)
    {
      InitializeComponent();
      FontFixer.FixFonts(this);

      lblTitle.Text = string.Format(Strings.LayoutMoveToPoolForm_MoveTo, compToMove.Name);
      // Sorting before filtering keeps the list in ascending pool order, so the preselected first
      // entry is the lowest-numbered pool other than the source.
      List<LayoutPoolControl> orderedPools = pools.OrderBy(p => p.PoolNum).ToList();
      foreach (LayoutPoolControl pool in orderedPools)
      {
        // The source pool is left out because moving a competitor to the pool it is already in is
        // not offered.
        if (pool != srcPool)
        {
          cbPools.Items.Add(pool);
        }
      }
      cbPools.SelectedIndex = 0;
    }

    private void cbPools_Format(object sender, ListControlConvertEventArgs e)
    {
      // The items are the pool controls themselves, so this handler supplies the visible text. Any
      // non-pool item keeps its default text.
      LayoutPoolControl pool = e.ListItem as LayoutPoolControl;
      if (pool != null)
      {
        e.Value = string.Format(Strings.MoveBetweenPoolsForm_PoolAndSize, pool.PoolNum, pool.NumCompetitors);
      }
    }

    private void butOk_Click(object sender, EventArgs e)
    {
      // m_destPool is assigned only here, so DestPoolNum should be read only after the dialog
      // returns OK.
      m_destPool = (LayoutPoolControl)cbPools.SelectedItem;
      DialogResult = DialogResult.OK;
    }

    public int DestPoolNum
    {
      get { return m_destPool.PoolNum; }
    }

    //
    // ----- DESIGNER -----------------------------------------------------------------
    //
    private System.ComponentModel.IContainer components = null;
    private Label lblTitle;
    private ComboBox cbPools;
    private Button butOk;
    private Button butCancel;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutMoveToPoolForm));
      lblTitle = new Label();
      cbPools = new ComboBox();
      butOk = new Button();
      butCancel = new Button();
      SuspendLayout();

      resources.ApplyResources(lblTitle, "lblTitle");
      lblTitle.Name = "lblTitle";

      resources.ApplyResources(cbPools, "cbPools");
      cbPools.DropDownStyle = ComboBoxStyle.DropDownList;
      cbPools.FormattingEnabled = true;
      cbPools.Name = "cbPools";
      cbPools.Format += new ListControlConvertEventHandler(cbPools_Format);

      resources.ApplyResources(butOk, "butOk");
      butOk.Name = "butOk";
      butOk.UseVisualStyleBackColor = true;
      butOk.Click += new EventHandler(butOk_Click);

      resources.ApplyResources(butCancel, "butCancel");
      butCancel.DialogResult = DialogResult.Cancel;
      butCancel.Name = "butCancel";
      butCancel.UseVisualStyleBackColor = true;

      AcceptButton = butOk;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = butCancel;
      ControlBox = false;
      Controls.Add(butCancel);
      Controls.Add(butOk);
      Controls.Add(cbPools);
      Controls.Add(lblTitle);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Name = "LayoutMoveToPoolForm";
      ShowInTaskbar = false;
      ResumeLayout(false);
    }
  }
}
