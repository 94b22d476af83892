/*
 * A dialog that lets the user choose which of several tied pool results are promoted. The
 * constructor fills a checked list with the tied results and writes an instruction text. OK closes
 * the dialog only when the number of checked items equals the required tie count; the caller then
 * reads ResultsToPromote. The print button builds a one-pool scoresheet from every listed
 * competitor, using print options shared with PrintPoolsForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
  internal class BreakTieAtFixedPoolPromotionForm : Form, ILocalizable
  {
    /// <summary>
    /// The exact number of competitors that must be checked before OK is accepted; butOk_Click
    /// compares the checked count against it.
    /// </summary>
    private int m_numTiesToPromote;
    /// <summary>
    /// Supplies the parent event for the printed scoresheet's tournament name, event name and date;
    /// it is cast to PoolRound when printing, so that cast fails for any other kind of round.
    /// </summary>
    private Round m_round;

    public BreakTieAtFixedPoolPromotionForm(List<TempPoolResult> tiedResults,
      int numToPromoteFromRound, int numTiesToPromote, Round round)
    {
      m_numTiesToPromote = numTiesToPromote;
      m_round = round;
      InitializeComponent();
      FontFixer.FixFonts(this);

      // The list holds the TempPoolResult objects themselves; lbComps_Format supplies their
      // display text.
      lbComps.Items.AddRange(tiedResults.ToArray());
      // The format gets three arguments in this order: places promoted from the round, number of
      // tied results, number to choose among them.
      label3.Text = string.Format(Strings.BreakTieAtFixedPoolPromotionForm_Instructions,
        numToPromoteFromRound, tiedResults.Count, numTiesToPromote);
    }

    public List<TempPoolResult> ResultsToPromote
    {
      get
      {
        // Builds a new list from the checked items on every read, in list order; it is empty when
        // nothing is checked.
        List<TempPoolResult> results = new List<TempPoolResult>();
        foreach (TempPoolResult result in lbComps.CheckedItems)
          results.Add(result);
        return results;
      }
    }

    private void butOk_Click(object sender, System.EventArgs e)
    {
      // For example, with 2 to promote and 3 checked, a warning shows and the dialog stays open;
      // butOk has no DialogResult of its own, so only the else branch closes the form.
      if (lbComps.CheckedItems.Count != m_numTiesToPromote)
      {
        string str;
        // The singular and plural warnings differ; only the plural one embeds the count.
        if (m_numTiesToPromote > 1)
          str = string.Format(Strings.BreakTieAtFixedPoolPromotionForm_SelectMultipleCompetitors, m_numTiesToPromote);
        else
          str = Strings.BreakTieAtFixedPoolPromotionForm_SelectOneCompetitor;
        UIUtil.ShowWarning(str);
      }
      else
        this.DialogResult = DialogResult.OK;
    }

    private void lbComps_Format(object sender, ListControlConvertEventArgs e)
    {
      // Items that are not TempPoolResult keep their default text.
      TempPoolResult result = e.ListItem as TempPoolResult;
      if (result != null)
        e.Value = NameBuilder.BuildName(result.Competitor, true) + " " +
          AffiliationBuilder.Build(result.Competitor, true);
    }

    private void butPrintScoresheet_Click(object sender, EventArgs e)
    {
      FencingEvent evt = m_round.ParentEvent;
      List<PoolData> pools = new List<PoolData>();
      PoolData pool = new PoolData(1, (PoolRound)m_round, 0, Guid.NewGuid());
      pools.Add(pool);
      // Every listed competitor goes into the pool, not only the checked ones.
      foreach (TempPoolResult result in lbComps.Items)
        pool.AddCompetitor(result.Competitor);
      // The bout order is chosen only after all competitors are added; it uses the wheelchair flag
      // and the pool's strip number.
      pool.SelectBoutOrder(true, evt.Wheelchair != WheelchairCategory.None,
        pool.StripNum);

      PoolPrintDocument pdoc = new PoolPrintDocument(
        pools,
        evt.ParentTournament.Name, EventNameBuilder.Build(evt),
        EventDateBuilder.BuildShortDate(evt, false), "");
      // Print flags come from PrintPoolsForm's static settings, except the totals columns, which
      // are always printed here.
      pdoc.PrintLandscape = PrintPoolsForm.s_bPrintLandscape;
      pdoc.PrintRatings = PrintPoolsForm.s_bPrintRatings;
      pdoc.PrintTotalsCols = true;
      pdoc.PrintBouts = PrintPoolsForm.s_bPrintBouts;
      pdoc.PrintClubs = PrintPoolsForm.s_bPrintClubs;
      pdoc.PrintDivisions = PrintPoolsForm.s_bPrintDivisions;
      pdoc.PrintCountries = PrintPoolsForm.s_bPrintCountries;
      pdoc.PrintHandedness = PrintPoolsForm.s_bPrintHandedness;

      PrintUtil.PrintDocument(pdoc, false);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckedListBox lbComps;
    private System.Windows.Forms.Button butPrintScoresheet;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreakTieAtFixedPoolPromotionForm));
			butOk = new System.Windows.Forms.Button();
			butCancel = new System.Windows.Forms.Button();
			label3 = new System.Windows.Forms.Label();
			lbComps = new System.Windows.Forms.CheckedListBox();
			butPrintScoresheet = new System.Windows.Forms.Button();
      this.SuspendLayout();
			// 
			// butOk
			// 
			resources.ApplyResources(butOk, "butOk");
			butOk.Name = "butOk";
			butOk.UseVisualStyleBackColor = true;
			butOk.Click += new System.EventHandler(butOk_Click);
			// 
			// butCancel
			// 
			butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(butCancel, "butCancel");
			butCancel.Name = "butCancel";
			butCancel.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// lbComps
			// 
			lbComps.CheckOnClick = true;
			lbComps.FormattingEnabled = true;
			resources.ApplyResources(lbComps, "lbComps");
			lbComps.Name = "lbComps";
			lbComps.Format += new System.Windows.Forms.ListControlConvertEventHandler(lbComps_Format);
			// 
			// butPrintScoresheet
			// 
			resources.ApplyResources(butPrintScoresheet, "butPrintScoresheet");
			butPrintScoresheet.Name = "butPrintScoresheet";
			butPrintScoresheet.UseVisualStyleBackColor = true;
			butPrintScoresheet.Click += new System.EventHandler(butPrintScoresheet_Click);
			// 
			// BreakTieAtFixedPoolPromotionForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = butCancel;
			ControlBox = false;
			Controls.Add(butPrintScoresheet);
			Controls.Add(lbComps);
			Controls.Add(label3);
			Controls.Add(butCancel);
			Controls.Add(butOk);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			Name = "BreakTieAtFixedPoolPromotionForm";
			ShowInTaskbar = false;
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
