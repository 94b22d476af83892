/*
 * Lets the user reorder a pool's active competitors with up and down buttons, then returns the new
 * order through ReorderedCompetitors. Each list row wraps a Competitor with a display name plus an
 * affiliation built from the club, division and country flags. UpdateButtons runs again after
 * every selection change and every move, so the buttons reflect the current position.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using ValneTix.UI.Controls;
using ValneTix.Model.Core;

#endregion

namespace ValneTix.UI.Forms {
  internal class ReorderPoolCompsForm : Form, ILocalizable {

    public ReorderPoolCompsForm(PoolData pd, bool bClubs, bool bDivs, bool bCountry) {
      InitializeComponent();
      FontFixer.FixFonts(this);

      foreach(Competitor comp in pd.ActiveCompetitors) {
        string sClubDiv = NameBuilder.BuildName(comp, false) + " " + AffiliationBuilder.Build(comp, true, bClubs, bDivs, bCountry);
        lbCompetitors.Items.Add(new ItemInList<Competitor>(comp, sClubDiv));
      }

      // Rows at indices below m_numActive form one block and the remaining rows another;
      // UpdateButtons keeps moves inside the selected row's block.
      m_numActive = pd.ActiveCompetitors.Count();

      UpdateButtons();
    }

    private void UpdateButtons() {
      if(lbCompetitors.SelectedItem == null) {
        butUp.Enabled = false;
        butDown.Enabled = false;
        return;
      }

      // Example: with 5 rows and m_numActive 5, selecting index 0 gives nMin 0 and nMax 4, so only
      // Down is enabled; selecting index 4 enables only Up.
      int nMin = (lbCompetitors.SelectedIndex < m_numActive) ? 0 : m_numActive;
      int nMax = (lbCompetitors.SelectedIndex < m_numActive) ? m_numActive - 1 : lbCompetitors.Items.Count - 1;

      butUp.Enabled = lbCompetitors.SelectedIndex > nMin;
      butDown.Enabled = lbCompetitors.SelectedIndex < nMax;
    }

    private void lbCompetitors_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateButtons();
    }

    private void butUp_Click(object sender, EventArgs e) {
      if(lbCompetitors.SelectedIndex == -1) return;

      int nIndex = lbCompetitors.SelectedIndex;
      if(nIndex == 0) return;

      // Removing the row and inserting it at the neighbouring index swaps it with its neighbour.
      // Reselecting keeps the moved row highlighted, so repeated clicks keep moving it.
      object oTemp = lbCompetitors.SelectedItem;
      lbCompetitors.Items.Remove(oTemp);
      lbCompetitors.Items.Insert(nIndex - 1, oTemp);
      lbCompetitors.SelectedIndex = nIndex - 1;

      UpdateButtons();
    }

    private void butDown_Click(object sender, EventArgs e) {
      if(lbCompetitors.SelectedIndex == -1) return;

      int nIndex = lbCompetitors.SelectedIndex;
      if(nIndex == lbCompetitors.Items.Count - 1) return;

      object oTemp = lbCompetitors.SelectedItem;
      lbCompetitors.Items.Remove(oTemp);
      lbCompetitors.Items.Insert(nIndex + 1, oTemp);
      lbCompetitors.SelectedIndex = nIndex + 1;

      UpdateButtons();
    }

    /// <summary>
    /// Builds a fresh list from the rows' current order each time it is read. The pool itself is
    /// not changed by this form, so the caller must apply this order after OK.
    /// </summary>
    public IEnumerable<Competitor> ReorderedCompetitors {
      get {
        List<Competitor> comps = new List<Competitor>();
        foreach(ItemInList<Competitor> item in lbCompetitors.Items) {
          comps.Add(item.Value);
        }
        return comps;
      }
    }

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReorderPoolCompsForm));
      this.butDown = new System.Windows.Forms.Button();
      this.butUp = new System.Windows.Forms.Button();
      this.lbCompetitors = new System.Windows.Forms.ListBox();
      this.butOk = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.button1 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // butDown
      // 
      resources.ApplyResources(this.butDown, "butDown");
      this.butDown.Image = global::ValneTix.UI.Properties.Graphics.DownArrow;
      this.butDown.Name = "butDown";
      this.butDown.UseVisualStyleBackColor = true;
      this.butDown.Click += new System.EventHandler(this.butDown_Click);
      // 
      // butUp
      // 
      resources.ApplyResources(this.butUp, "butUp");
      this.butUp.Image = global::ValneTix.UI.Properties.Graphics.UpArrow;
      this.butUp.Name = "butUp";
      this.butUp.UseVisualStyleBackColor = true;
      this.butUp.Click += new System.EventHandler(this.butUp_Click);
      // 
      // lbCompetitors
      // 
      resources.ApplyResources(this.lbCompetitors, "lbCompetitors");
      this.lbCompetitors.Name = "lbCompetitors";
      this.lbCompetitors.SelectedIndexChanged += new System.EventHandler(this.lbCompetitors_SelectedIndexChanged);
      // 
      // butOk
      // 
      resources.ApplyResources(this.butOk, "butOk");
      this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.butOk.Name = "butOk";
      this.butOk.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      // 
      // ReorderPoolCompsForm
      // 
      this.AcceptButton = this.butOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.Controls.Add(this.button1);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lbCompetitors);
      this.Controls.Add(this.butUp);
      this.Controls.Add(this.butDown);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ReorderPoolCompsForm";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private Button butDown;
    private Button butUp;
    private ListBox lbCompetitors;
    private Button butOk;
    private int m_numActive;
    private Label label2;
    private Button button1;
    #endregion
  }
}
