/*
 * Presents a dialog for choosing which pools of a round to print and which columns and details to
 * include, then builds a PoolPrintDocument and sends it to preview or the printer. The constructor
 * fills the pool list and the time filter, and restores the checkboxes from the static preference
 * fields. SavePrefs copies the boxes back into those fields before printing and again when the
 * form closes, so choices carry over to the next instance. The pool list index and the m_pools
 * index are kept identical, and the time filter and DoPrint rely on this to map checked rows back
 * to pools.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.Common;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;
using ValneTix.UI.Printing;

#endregion            

namespace ValneTix.UI.Forms {
  internal class PrintPoolsForm : Form, ILocalizable {

    /// <summary>
    /// When singlePool is non-null, the list holds only that pool; otherwise every pool of
    /// poolRound is listed in round order. When bHasDivs or bHasRatings is false, the matching box
    /// is forced off and disabled.
    /// </summary>
    public PrintPoolsForm(PoolRound poolRound, PoolData singlePool, bool bHasDivs, bool bHasRatings) {
      m_poolRound = poolRound;

      InitializeComponent();
      FontFixer.FixFonts(this);

      m_pools = new List<PoolData>();
      if(singlePool != null) {
        m_pools.Add(singlePool);
        lbPools.Items.Add(string.Format(Strings.General_PoolNum, singlePool.PoolNum));
      }
      else {
        foreach(PoolData pd in poolRound.Pools) {
          m_pools.Add(pd);
          lbPools.Items.Add(string.Format(Strings.General_PoolNum, pd.PoolNum));
        }
      }
      lbPools.SelectAll();

      rbLandscape.Checked = s_bPrintLandscape;
      rbPortrait.Checked = !s_bPrintLandscape;
      chkPrintRatings.Checked = s_bPrintRatings;
      chkPrintTotals.Checked = s_bPrintTotalsCols;
      chkPrintBoutOrder.Checked = s_bPrintBouts;
      chkPrintBoutNums.Checked = s_bPrintBoutNums;
      chkPrintClubs.Checked = s_bPrintClubs;
      chkPrintFullClubs.Checked = s_bPrintFullClubs;
      // The full-club-name option only makes sense when clubs are shown, so it follows the clubs
      // box here and in chkPrintClubs_CheckedChanged.
      chkPrintFullClubs.Enabled = s_bPrintClubs;
      chkPrintDivs.Checked = s_bPrintDivisions;
      chkPrintCountries.Checked = s_bPrintCountries;
      chkPrintHandedness.Checked = s_bPrintHandedness;
      if(!bHasDivs) {
        chkPrintDivs.Enabled = false;
        chkPrintDivs.Checked = false;
      }
      if(!bHasRatings) {
        chkPrintRatings.Enabled = false;
        chkPrintRatings.Checked = false;
      }
      // Wheelchair events always start with handedness ticked, whatever the saved preference.
      // Because SavePrefs copies the boxes, this value and the forced-off divisions and ratings
      // are written back to the static fields on close.
      if(poolRound.ParentEvent.Wheelchair != WheelchairCategory.None) {
        chkPrintHandedness.Checked = true;
      }

      cbPoolTime.Items.Add(Strings.PrintPoolsForm_All_times);
      // Index 0 is the all-times entry. Each further entry is one distinct scheduled time after
      // DropSeconds, in first-seen order. Pools with no scheduled time get no entry and can only
      // be reached through all times.
      foreach(DateTime dt in m_pools.Where(p => p.ScheduledTime.HasValue).Select(p => p.ScheduledTime.Value.DropSeconds()).Distinct().ToList()) {
        cbPoolTime.Items.Add(dt.ToShortTimeString());
      }
      // Setting the index raises SelectedIndexChanged, so the pool list is also reset through
      // cbPoolTime_SelectedIndexChanged.
      cbPoolTime.SelectedIndex = 0;
    }

    private void PrintPoolsForm_FormClosing(object sender, FormClosingEventArgs e) {
      SavePrefs();
    }

    private void cbPoolTime_SelectedIndexChanged(object sender, EventArgs e) {
      if(cbPoolTime.SelectedIndex == 0) {  // ALL TIMES
        lbPools.SelectAll();
      }
      else {
        for(int i = 0; i < m_pools.Count; ++i) {
          PoolData pd = m_pools.ElementAt(i);
          // Matching uses the short time string, the same text the combo shows, so two times that
          // format alike are selected together. Choosing a specific time unchecks every pool not
          // at that time, rather than adding to the current selection.
          bool bCheck = pd.ScheduledTime.HasValue && pd.ScheduledTime.Value.DropSeconds().ToShortTimeString() == cbPoolTime.Text;
          lbPools.SetItemChecked(i, bCheck);
        }
      }
    }

    private void chkPrintClubs_CheckedChanged(object sender, EventArgs e) {
      chkPrintFullClubs.Enabled = chkPrintClubs.Checked;
    }

    private void butSelAll_Click(object sender, EventArgs e) {
      lbPools.SelectAll();
    }

    private void butSelNone_Click(object sender, EventArgs e) {
      lbPools.SelectNone();
    }

    /// <summary>
    /// Opens TogglePrintedForm over every pool in the round, even when the form was opened for a
    /// single pool, so printed flags can be changed without printing.
    /// </summary>
    private void butBulkPrintStatus_Click(object sender, EventArgs e) {
      List<PrintableItem> printables = new List<PrintableItem>();
      foreach(PoolData pool in m_poolRound.Pools) {
        PrintableItem pi = new PrintableItem();
        pi.Name = string.Format(Strings.General_PoolNum, pool.PoolNum);
        pi.Item = pool;
        printables.Add(pi);
      }

      using(TogglePrintedForm form = new TogglePrintedForm(printables.ToArray())) {
        form.ShowDialog();
      }
    }

    private void butPreview_Click(object sender, EventArgs e) {
      DoPrint(true);
    }

    private void butPrint_Click(object sender, EventArgs e) {
      DoPrint(false);
    }

    /// <summary>
    /// Shared by Print and Preview. When no pool is checked, it only shows a message and returns.
    /// </summary>
    private void DoPrint(bool bPreview) {
      if(lbPools.CheckedItems.Count == 0) {
        MessageBox.Show(Strings.PrintPoolsForm_SelectPool, Strings.PrintPoolsForm_PrintPools);
        return;
      }

      List<PoolData> pools = new List<PoolData>();
      // CheckedIndices map straight into m_pools because both hold pools in the same order.
      // IsPrinted is set here, before the document is built, for preview as well as print, unless
      // the do-not-mark box is ticked.
      foreach(int index in lbPools.CheckedIndices) {
        PoolData pd = m_pools[index];
        pools.Add(pd);

        if(!chkDontMarkPrinted.Checked) {
          pd.IsPrinted = true;
        }
      }

      SavePrefs();

      // Headings come from the round's event and tournament. The column options are copied from
      // the current boxes, not from the static fields.
      PoolPrintDocument pdoc = new PoolPrintDocument(pools, 
                                                     m_poolRound.ParentEvent.ParentTournament.Name, 
                                                     EventNameBuilder.Build(m_poolRound.ParentEvent),
                                                     EventDateBuilder.BuildShortDate(m_poolRound.ParentEvent, false),
                                                     EventNameBuilder.BuildEventCode(m_poolRound.ParentEvent, true));
      pdoc.PrintLandscape = rbLandscape.Checked;
      pdoc.PrintRatings = chkPrintRatings.Checked;
      pdoc.PrintTotalsCols = chkPrintTotals.Checked;
      pdoc.PrintBouts = chkPrintBoutOrder.Checked;
      pdoc.PrintBoutNums = chkPrintBoutNums.Checked;
      pdoc.PrintClubs = chkPrintClubs.Checked;
      pdoc.PrintFullClubNames = chkPrintFullClubs.Checked;
      pdoc.PrintCountries = chkPrintCountries.Checked;
      pdoc.PrintDivisions = chkPrintDivs.Checked;
      pdoc.PrintHandedness = chkPrintHandedness.Checked;
      if(bPreview) {
        PrintUtil.PrintDocumentWithPreview(pdoc);
      }
      else {
        // With multiple documents, we risk having hardcopy documents mixed up, so always
        // show the print dialog to make sure everything prints in the right job.
        PrintUtil.PrintDocument(pdoc, false);  // Always show print dialog, so we have a hard copy
      }

      // Setting DialogResult ends a modal dialog, which raises FormClosing and runs SavePrefs
      // again.
      DialogResult = DialogResult.OK;
    }

    private void SavePrefs() {
      s_bPrintLandscape = rbLandscape.Checked;
      s_bPrintRatings = chkPrintRatings.Checked;
      s_bPrintTotalsCols = chkPrintTotals.Checked;
      s_bPrintBouts = chkPrintBoutOrder.Checked;
      s_bPrintBoutNums = chkPrintBoutNums.Checked;
      s_bPrintClubs = chkPrintClubs.Checked;
      s_bPrintFullClubs = chkPrintFullClubs.Checked;
      s_bPrintDivisions = chkPrintDivs.Checked;
      s_bPrintCountries = chkPrintCountries.Checked;
      s_bPrintHandedness = chkPrintHandedness.Checked;
    }

    /// <summary>
    /// Overwrites the saved values of six options; landscape, bout order, bout numbers and full
    /// club names keep their current values. The change takes effect the next time a form is
    /// constructed, since the constructor reads these fields.
    /// </summary>
    public static void ApplyFIESettings() {
      s_bPrintRatings = false;
      s_bPrintTotalsCols = false;
      s_bPrintClubs = false;
      s_bPrintDivisions = false;
      s_bPrintCountries = true;
      s_bPrintHandedness = false;
    }

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPoolsForm));
      this.chkPrintRatings = new System.Windows.Forms.CheckBox();
      this.rbLandscape = new System.Windows.Forms.RadioButton();
      this.rbPortrait = new System.Windows.Forms.RadioButton();
      this.lbPools = new CheckedListBoxWithMenu();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.butPrint = new System.Windows.Forms.Button();
      this.chkPrintTotals = new System.Windows.Forms.CheckBox();
      this.butSelAll = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.chkPrintFullClubs = new System.Windows.Forms.CheckBox();
      this.chkPrintHandedness = new System.Windows.Forms.CheckBox();
      this.chkPrintCountries = new System.Windows.Forms.CheckBox();
      this.chkPrintDivs = new System.Windows.Forms.CheckBox();
      this.chkPrintClubs = new System.Windows.Forms.CheckBox();
      this.butSelNone = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.chkPrintBoutNums = new System.Windows.Forms.CheckBox();
      this.chkPrintBoutOrder = new System.Windows.Forms.CheckBox();
      this.butPreview = new System.Windows.Forms.Button();
      this.label3 = new System.Windows.Forms.Label();
      this.cbPoolTime = new System.Windows.Forms.ComboBox();
      this.chkDontMarkPrinted = new System.Windows.Forms.CheckBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.butBulkPrintStatus = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // chkPrintRatings
      // 
      resources.ApplyResources(this.chkPrintRatings, "chkPrintRatings");
      this.chkPrintRatings.Name = "chkPrintRatings";
      this.chkPrintRatings.UseVisualStyleBackColor = true;
      // 
      // rbLandscape
      // 
      resources.ApplyResources(this.rbLandscape, "rbLandscape");
      this.rbLandscape.Name = "rbLandscape";
      this.rbLandscape.TabStop = true;
      this.rbLandscape.UseVisualStyleBackColor = true;
      // 
      // rbPortrait
      // 
      resources.ApplyResources(this.rbPortrait, "rbPortrait");
      this.rbPortrait.Name = "rbPortrait";
      this.rbPortrait.TabStop = true;
      this.rbPortrait.UseVisualStyleBackColor = true;
      // 
      // lbPools
      // 
      this.lbPools.CheckOnClick = true;
      this.lbPools.FormattingEnabled = true;
      resources.ApplyResources(this.lbPools, "lbPools");
      this.lbPools.Name = "lbPools";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // butPrint
      // 
      resources.ApplyResources(this.butPrint, "butPrint");
      this.butPrint.Name = "butPrint";
      this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
      // 
      // chkPrintTotals
      // 
      resources.ApplyResources(this.chkPrintTotals, "chkPrintTotals");
      this.chkPrintTotals.Name = "chkPrintTotals";
      this.chkPrintTotals.UseVisualStyleBackColor = true;
      // 
      // butSelAll
      // 
      resources.ApplyResources(this.butSelAll, "butSelAll");
      this.butSelAll.Name = "butSelAll";
      this.butSelAll.UseVisualStyleBackColor = true;
      this.butSelAll.Click += new System.EventHandler(this.butSelAll_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.chkPrintFullClubs);
      this.groupBox1.Controls.Add(this.chkPrintHandedness);
      this.groupBox1.Controls.Add(this.chkPrintCountries);
      this.groupBox1.Controls.Add(this.chkPrintDivs);
      this.groupBox1.Controls.Add(this.chkPrintClubs);
      this.groupBox1.Controls.Add(this.chkPrintRatings);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // chkPrintFullClubs
      // 
      resources.ApplyResources(this.chkPrintFullClubs, "chkPrintFullClubs");
      this.chkPrintFullClubs.Name = "chkPrintFullClubs";
      this.chkPrintFullClubs.UseVisualStyleBackColor = true;
      // 
      // chkPrintHandedness
      // 
      resources.ApplyResources(this.chkPrintHandedness, "chkPrintHandedness");
      this.chkPrintHandedness.Name = "chkPrintHandedness";
      this.chkPrintHandedness.UseVisualStyleBackColor = true;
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
      this.chkPrintClubs.CheckedChanged += new System.EventHandler(this.chkPrintClubs_CheckedChanged);
      // 
      // butSelNone
      // 
      resources.ApplyResources(this.butSelNone, "butSelNone");
      this.butSelNone.Name = "butSelNone";
      this.butSelNone.UseVisualStyleBackColor = true;
      this.butSelNone.Click += new System.EventHandler(this.butSelNone_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.chkPrintBoutNums);
      this.groupBox2.Controls.Add(this.chkPrintBoutOrder);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.rbPortrait);
      this.groupBox2.Controls.Add(this.rbLandscape);
      this.groupBox2.Controls.Add(this.chkPrintTotals);
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // chkPrintBoutNums
      // 
      resources.ApplyResources(this.chkPrintBoutNums, "chkPrintBoutNums");
      this.chkPrintBoutNums.Name = "chkPrintBoutNums";
      this.chkPrintBoutNums.UseVisualStyleBackColor = true;
      // 
      // chkPrintBoutOrder
      // 
      resources.ApplyResources(this.chkPrintBoutOrder, "chkPrintBoutOrder");
      this.chkPrintBoutOrder.Name = "chkPrintBoutOrder";
      this.chkPrintBoutOrder.UseVisualStyleBackColor = true;
      // 
      // butPreview
      // 
      resources.ApplyResources(this.butPreview, "butPreview");
      this.butPreview.Name = "butPreview";
      this.butPreview.Click += new System.EventHandler(this.butPreview_Click);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // cbPoolTime
      // 
      resources.ApplyResources(this.cbPoolTime, "cbPoolTime");
      this.cbPoolTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbPoolTime.FormattingEnabled = true;
      this.cbPoolTime.Name = "cbPoolTime";
      this.cbPoolTime.SelectedIndexChanged += new System.EventHandler(this.cbPoolTime_SelectedIndexChanged);
      // 
      // chkDontMarkPrinted
      // 
      resources.ApplyResources(this.chkDontMarkPrinted, "chkDontMarkPrinted");
      this.chkDontMarkPrinted.Name = "chkDontMarkPrinted";
      this.chkDontMarkPrinted.UseVisualStyleBackColor = true;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.butBulkPrintStatus);
      this.groupBox3.Controls.Add(this.chkDontMarkPrinted);
      resources.ApplyResources(this.groupBox3, "groupBox3");
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.TabStop = false;
      // 
      // butBulkPrintStatus
      // 
      resources.ApplyResources(this.butBulkPrintStatus, "butBulkPrintStatus");
      this.butBulkPrintStatus.Name = "butBulkPrintStatus";
      this.butBulkPrintStatus.UseVisualStyleBackColor = true;
      this.butBulkPrintStatus.Click += new System.EventHandler(this.butBulkPrintStatus_Click);
      // 
      // PrintPoolsForm
      // 
      this.AcceptButton = this.butPrint;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.cbPoolTime);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.butPreview);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.butSelNone);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.butSelAll);
      this.Controls.Add(this.butPrint);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.lbPools);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PrintPoolsForm";
      this.ShowInTaskbar = false;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintPoolsForm_FormClosing);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private CheckBox chkPrintRatings;
    private RadioButton rbLandscape;
    private RadioButton rbPortrait;
    private CheckedListBoxWithMenu lbPools;
    private Label label1;
    private Label label2;
    private Button butPrint;
    private CheckBox chkPrintTotals;
    private Button butSelAll;
    private GroupBox groupBox1;
    private CheckBox chkPrintCountries;
    private CheckBox chkPrintDivs;
    private CheckBox chkPrintClubs;
    private Button butSelNone;
    /// <summary>
    /// Pools offered in the list, in the same order as the lbPools items.
    /// </summary>
    private System.Collections.Generic.List<PoolData> m_pools;
    /// <summary>
    /// The round the dialog was opened for; it supplies the headings and the full pool set for bulk
    /// printed-status editing.
    /// </summary>
    private PoolRound m_poolRound;
    private GroupBox groupBox2;
    private CheckBox chkPrintBoutOrder;
    private Button butPreview;
    private Label label3;
    private ComboBox cbPoolTime;
    private CheckBox chkPrintBoutNums;
    private CheckBox chkPrintHandedness;
    private CheckBox chkPrintFullClubs;
    private CheckBox chkDontMarkPrinted;
    private GroupBox groupBox3;
    private Button butBulkPrintStatus;
    #endregion

    #region Preferences

    /// <summary>
    /// These fields are static, so their values are shared by all instances for the life of the
    /// process; the constructor reads them and SavePrefs writes them.
    /// </summary>
    [FTPreference("PoolPrinting", "PrintRatings")]
    static public bool s_bPrintRatings = false;

    [FTPreference("PoolPrinting", "PrintLandscape")]
    static public bool s_bPrintLandscape = false;

    [FTPreference("PoolPrinting", "PrintTotalsCols")]
    static public bool s_bPrintTotalsCols = false;

    /// <summary>
    /// Bout order is the only option on by default.
    /// </summary>
    [FTPreference("PoolPrinting", "PrintBoutOrder")]
    static public bool s_bPrintBouts = true;

    [FTPreference("PoolPrinting", "PrintBoutNums")]
    static public bool s_bPrintBoutNums = false;

    [FTPreference("PoolPrinting", "PrintClubs")]
    static public bool s_bPrintClubs = false;

    [FTPreference("PoolPrinting", "PrintFullClubNames")]
    static public bool s_bPrintFullClubs = false;

    [FTPreference("PoolPrinting", "PrintDivisions")]
    static public bool s_bPrintDivisions = false;

    [FTPreference("PoolPrinting", "PrintCountries")]
    static public bool s_bPrintCountries = false;

    [FTPreference("PoolPrinting", "PrintHandedness")]
    static public bool s_bPrintHandedness = false;

    #endregion
  }
}
