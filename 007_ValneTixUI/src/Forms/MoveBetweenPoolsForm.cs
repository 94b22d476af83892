/*
 * Dialog for moving a competitor from one pool of a round to another, optionally swapping with a
 * competitor in the target pool. The constructor fills one drop-down with the source pool's
 * movable competitors and another with the other pools, then builds grid columns suited to an
 * individual or team event. Changing the target pool refills the grid by visiting each of that
 * pool's active competitors, so VisitIndividual or VisitTeam adds one row per competitor. The swap
 * checkbox and the grid selection are kept in step by two handlers. OK validates the choices,
 * stores them in CompToMove, DestPool and SwapWith, and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
  internal class MoveBetweenPoolsForm : Form, ICompetitorVisitor, ILocalizable
  {
    /// <summary>
    /// Owns the column layout of gridCompetitors. Columns are added in InitializeGridColumns, and
    /// cells are set by column ID in the visit methods.
    /// </summary>
    private GridManager m_gridMgr;
    private PoolRound m_round;
		/// <summary>
		/// The three result fields below stay null until butOk_Click passes its checks.
		/// </summary>
		private PoolData m_srcPool;
    private Competitor m_srcComp;
    private PoolData m_destPool;
    private Competitor m_swapWith;

    public MoveBetweenPoolsForm(PoolData srcPool, PoolRound pr, long selCompID, bool bShowClubs, bool bShowDivs, bool bShowCountries)
    {
      InitializeComponent();
      FontFixer.FixFonts(this);

      m_round = pr;
      m_srcPool = srcPool;

      m_gridMgr = new GridManager();
			// The grid must be initialized before InitializeGridColumns adds columns through the
			// same manager.
			m_gridMgr.InitialzeGrid(gridCompetitors, false, false, GridManager.GridFontSize.Tiny, GridColumnID.LastName);
      InitializeGridColumns();

			gridCompetitors.ScrollBars = ScrollBars.Vertical;
      // Each entry pairs a competitor with display text made of the name plus affiliation. Because
      // ValueMember is "Value", SelectedValue yields the Competitor itself.
      List<ItemInList<Competitor>> comps = new List<ItemInList<Competitor>>();
      foreach (Competitor comp in srcPool.MovableCompetitors)
      {
        string sAffiliation = AffiliationBuilder.Build(comp, true, bShowClubs, bShowDivs, bShowCountries);
        comps.Add(new ItemInList<Competitor>(comp, NameBuilder.BuildName(comp, false) + " " + sAffiliation));
      }
      cbComps.DisplayMember = "DisplayString";
      cbComps.ValueMember = "Value";
      cbComps.DataSource = comps;

      // The competitor with the given ID is preselected if it is movable. Otherwise the combo
      // keeps its default first item.
      Competitor  src = srcPool.MovableCompetitors.SingleOrDefault(c => c.ID == selCompID);
      if (src != null)
      {
        cbComps.SelectedValue = src;
      }
      
      List<ItemInList<PoolData>> pools = new List<ItemInList<PoolData>>();
      foreach (PoolData pd in pr.Pools)
      {
        if (pd != srcPool)
        {
          string sDisplay = string.Format(Strings.MoveBetweenPoolsForm_PoolAndSize, pd.PoolNum, pd.PoolSize);
          pools.Add(new ItemInList<PoolData>(pd, sDisplay));
        }
      }
      cbPools.DisplayMember = "DisplayString";
      cbPools.ValueMember = "Value";
      cbPools.DataSource = pools;
      // The first other pool is selected before the SelectedIndexChanged handler is attached, so
      // PopulateGrid is called once explicitly below rather than through the handler.
      cbPools.SelectedIndex = 0;

      PopulateGrid();
      // Handlers are attached only after the grid is filled, so building the rows cannot toggle
      // the swap checkbox.
      gridCompetitors.SelectionChanged += new EventHandler(gridCompetitors_SelectionChanged);
      chkSwap.CheckStateChanged += new EventHandler(chkSwap_CheckStateChanged);
      cbPools.SelectedIndexChanged += new EventHandler(cbPools_SelectedIndexChanged);
      
      chkSwap.Checked = false;
			// Any selection the grid made while filling is cleared here. The now-attached
			// SelectionChanged handler sees zero selected rows and leaves the swap box unchecked.
			gridCompetitors.ClearSelection();
    }

    private void InitializeGridColumns()
    {
		  // Team events skip the second club, rating and point-list rank columns. Instead they get
		  // a single team rank or team points column.
		  bool bTeamEvent = (m_round.ParentEvent.Type == EventType.Team);

      // FillWeight values are relative shares of the width. For example, a team event gets 5, 15,
      // 7, 10, 7 and 5, totalling 49, so the name column takes 15 of 49 parts, about 31%.
      DataGridViewColumn col = m_gridMgr.AddTextColumn(GridColumnID.Seed, Strings.GridColumnHeader_Seed, Strings.GridColumnDesc_Seed);
      col.FillWeight = 5;
      col = m_gridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, Strings.GridColumnDesc_Name);
      col.FillWeight = 15;
      col = m_gridMgr.AddTextColumn(GridColumnID.ClubAbbr, Strings.GridColumnHeader_Club, Strings.GridColumnDesc_PrimaryClub);
      col.FillWeight = 7;
      if (!bTeamEvent)
      {
        col = m_gridMgr.AddTextColumn(GridColumnID.Club2Abbr, Strings.GridColumnHeader_Club2, Strings.GridColumnDesc_SecondaryClub);
        col.FillWeight = 7;
      }
      col = m_gridMgr.AddTextColumn(GridColumnID.Division, Strings.GridColumnHeader_Division, Strings.GridColumnDesc_Division);
      col.FillWeight = 10;
      col = m_gridMgr.AddTextColumn(GridColumnID.Country, Strings.GridColumnHeader_Country, Strings.GridColumnDesc_Country);
      col.FillWeight = 7;

      if (!bTeamEvent)
      {
        // A rating column is added only when the event's authority provides a weapon rating
        // factory. VisitIndividual applies the same test before filling it.
        IAuthorityData authData = AuthDataFactory.GetAuthData(m_round.ParentEvent.Authority);
        if (authData.WeaponRatingFactory != null)
        {
          col = m_gridMgr.AddTextColumn(GridColumnID.WeaponRating, Strings.GridColumnHeader_Rating, Strings.GridColumnDesc_Rating);
          col.FillWeight = 5;
        }

        SeedStrategy seedStrat = m_round.ParentEvent.SeedStrategy;
        // A secondary rank column only appears alongside a primary one, matching the nesting used
        // when cells are filled in VisitIndividual.
        if (seedStrat != null && seedStrat.PrimaryPointList != null)
        {
          col = m_gridMgr.AddTextColumn(GridColumnID.Rank1, Strings.GridColumnHeader_Rank, Strings.GridColumnDesc_PrimaryRank);
          col.FillWeight = 5;
          if (seedStrat.SecondaryPointList != null)
          {
            col = m_gridMgr.AddTextColumn(GridColumnID.Rank2, Strings.GridColumnHeader_Rank2, Strings.GridColumnDesc_SecondaryRank);
            col.FillWeight = 5;
          }
        }
      }
      else
      {
        if (m_round.ParentEvent.SeedStrategy.UsesTeamRank)
        {
					col = m_gridMgr.AddTextColumn(GridColumnID.TeamRank, Strings.GridColumnHeader_Rank, Strings.GridColumnDesc_TeamRank);
				}
        else
        {
 					col = m_gridMgr.AddTextColumn(GridColumnID.TeamPoints, Strings.GridColumnHeader_Pts, Strings.GridColumnDesc_TeamPoints);
				}
				// This applies to whichever of the two team columns was just added.
				col.FillWeight = 5;
      }

			// Called after every column exists, so it covers all of them.
			m_gridMgr.SetGridUnsortable();
  }
    //
    // ----- Populate Pool Grid -------------------------------------------------------
    //
    private void PopulateGrid()
    {
      // The old rows are removed first so that switching pools never mixes competitors from two
      // pools.
      gridCompetitors.Rows.Clear();
      PoolData pool = cbPools.SelectedValue as PoolData;
      if (pool != null)
      {
        foreach (Competitor comp in pool.ActiveCompetitors)
        {
          // Double dispatch: each competitor calls back VisitIndividual or VisitTeam on this form
          // according to its own type. The pool argument is passed along but not read by either
          // method.
          comp.AcceptVisitor(this, pool);
        }
      }
    }

    public object VisitIndividual(Individual ind, params object[] args)
    {
      IAuthorityData authData = AuthDataFactory.GetAuthData(m_round.ParentEvent.Authority);
      // When the authority has no rating factory, unrated competitors would show an empty string,
      // but the rating cell is then not written at all.
      string unratedStr = "";
      if (authData.WeaponRatingFactory != null)
      {
        unratedStr = authData.WeaponRatingFactory.UnratedStr;
      }

      DataGridViewRow row = m_gridMgr.CreateRow(ind);
      Seed seed = m_round.GetSeed(ind);
      
      m_gridMgr.SetCellValue(row, GridColumnID.Seed, seed.ToString());
      m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.BuildName(ind, false));
      m_gridMgr.SetCellValue(row, GridColumnID.ClubAbbr, (ind.Club1 == null ? "" : ind.Club1.ShortName));
      m_gridMgr.SetCellValue(row, GridColumnID.Division, (ind.Division == null ? "" : ind.Division.Abbreviation));
      m_gridMgr.SetCellValue(row, GridColumnID.Country, (ind.Country == null ? "" : ind.Country.Abbreviation));

      m_gridMgr.SetCellValue(row, GridColumnID.Club2Abbr, (ind.Club2 == null ? "" : ind.Club2.ShortName));
      if (authData.WeaponRatingFactory != null)
      {
        m_gridMgr.SetCellValue(row, GridColumnID.WeaponRating, (ind.RatingInEvent == null ? unratedStr : ind.RatingInEvent.ToString()));
      }
      SeedStrategy seedStrat = m_round.ParentEvent.SeedStrategy;
      if (seedStrat.PrimaryPointList != null)
      {
        // Ranks at or below 0.0001 are treated as no rank and shown blank. For example, 0 gives an
        // empty cell, while 12 shows "12".
        m_gridMgr.SetCellValue(row, GridColumnID.Rank1, (ind.PrimaryRankInEvent > 0.0001f ? ind.PrimaryRankInEvent.ToString() : ""));
        if (seedStrat.SecondaryPointList != null)
        {
          m_gridMgr.SetCellValue(row, GridColumnID.Rank2, (ind.SecondaryRankInEvent > 0.0001f ? ind.SecondaryRankInEvent.ToString() : ""));
        }
      }

      gridCompetitors.Rows.Add(row);
      return null;
    }


    public object VisitTeam(Team t, params object[] args)
    {
      DataGridViewRow row = m_gridMgr.CreateRow(t);
      // The team is passed as a Competitor to look up its seed for this round.
      Seed seed = m_round.GetSeed(t as Competitor);

      m_gridMgr.SetCellValue(row, GridColumnID.Seed, seed.ToString());
      m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.BuildName(t, false));
      m_gridMgr.SetCellValue(row, GridColumnID.ClubAbbr, (t.Club1 == null ? "" : t.Club1.ShortName));
      m_gridMgr.SetCellValue(row, GridColumnID.Division, (t.Division == null ? "" : t.Division.Abbreviation));
      m_gridMgr.SetCellValue(row, GridColumnID.Country, (t.Country == null ? "" : t.Country.Abbreviation));

      // A team rank below 0.0001 is shown blank. Team points are always written as a number.
      m_gridMgr.SetCellValue(row, GridColumnID.TeamRank, t.TeamRank < 0.0001f ? "" : t.TeamRank.ToString());
      m_gridMgr.SetCellValue(row, GridColumnID.TeamPoints, t.TeamPoints.ToString());

      gridCompetitors.Rows.Add(row);
      return null;
    }
    
      
    //
    // ----- EVENT HANDLERS -----------------------------------------------------------
    //
    private void cbPools_SelectedIndexChanged(object sender, EventArgs e)
    {
      // After repopulating, unchecking the swap box also clears any selection, so a row from the
      // previous pool cannot stay selected as the swap target.
      PopulateGrid();
      chkSwap.Checked = false;
    }

    private void chkSwap_CheckStateChanged(object sender, EventArgs e)
    {
      // Checking the box with rows present selects the first row when nothing is selected.
      // Checking it on an empty grid drops into the else branch, which forces it back to
      // unchecked.
      if (chkSwap.Checked && gridCompetitors.Rows.Count > 0)
      {
        if (gridCompetitors.SelectedRows.Count == 0)
        {
          gridCompetitors.Rows[0].Selected = true;
        }
      }
      else
      {
        gridCompetitors.ClearSelection();
        // Setting Checked to false re-raises this event only if the box was checked. The second
        // pass finds it unchecked and ends in the same branch, so the loop stops.
        chkSwap.Checked = false;
      }
    }

    private void gridCompetitors_SelectionChanged(object sender, EventArgs e)
    {
      // Selecting any row turns swapping on, which makes picking a grid row equivalent to asking
      // for a swap.
      if (!chkSwap.Checked && gridCompetitors.SelectedRows.Count > 0)
      {
        chkSwap.Checked = true;
      }
    }

    private void butOk_Click(object sender, EventArgs e)
    {
      Competitor comp = (Competitor)cbComps.SelectedValue;
      // Movability is checked again at OK time. On failure a warning is shown and the dialog stays
      // open with no result fields set.
      if (!m_srcPool.MovableCompetitors.Contains(comp))
      {
        UIUtil.ShowWarning(string.Format(Strings.MoveBetweenPoolsForm_CantMove, NameBuilder.BuildName(comp, false)));
        return;
      }
      PoolData destPool = (PoolData)cbPools.SelectedValue;
      Competitor swapWith = null;
      if (chkSwap.Checked && gridCompetitors.SelectedRows.Count > 0)
      {
        // The swap target is read from the selected row's Tag. A null Tag leaves swapWith null,
        // which results in a plain move.
        swapWith = gridCompetitors.SelectedRows[0].Tag as Competitor;
        if (swapWith != null)
        {
          if (!destPool.MovableCompetitors.Contains(swapWith))
          {
            UIUtil.ShowWarning(string.Format(Strings.MoveBetweenPoolsForm_CantMove, NameBuilder.BuildName(swapWith, false)));
            return;
          }
        }
      }
      // The results are stored together only after both checks pass. A null SwapWith means no swap
      // was requested.
      m_srcComp = comp;
      m_destPool = destPool;
      m_swapWith = swapWith;
      DialogResult = DialogResult.OK;
    }

    public Competitor CompToMove
    {
      get { return m_srcComp; }
    }

    public PoolData DestPool
    {
      get { return m_destPool; }
    }

    public Competitor SwapWith
    {
      get { return m_swapWith; }
    }

    //
    // ----- DESIGNER -----------------------------------------------------------------
    //
    private System.ComponentModel.IContainer components = null;
    private ComboBox cbPools;
    private CheckBox chkSwap;
    private Label lblTitle;
    private Button butOk;
    private Button butCancel;
    private DataGridView gridCompetitors;
    private Label label1;
    private ComboBox cbComps;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveBetweenPoolsForm));
      cbPools = new ComboBox();
      chkSwap = new CheckBox();
      lblTitle = new Label();
      butOk = new Button();
      butCancel = new Button();
      gridCompetitors = new DataGridView();
      label1 = new Label();
      cbComps = new ComboBox();
      ((System.ComponentModel.ISupportInitialize)gridCompetitors).BeginInit();
      SuspendLayout();

      resources.ApplyResources(cbPools, "cbPools");
      cbPools.DropDownStyle = ComboBoxStyle.DropDownList;
      cbPools.FormattingEnabled = true;
      cbPools.Name = "cbPools";

      resources.ApplyResources(chkSwap, "chkSwap");
      chkSwap.Name = "chkSwap";
      chkSwap.UseVisualStyleBackColor = true;

      resources.ApplyResources(lblTitle, "lblTitle");
      lblTitle.AutoEllipsis = true;
      lblTitle.Name = "lblTitle";

      resources.ApplyResources(butOk, "butOk");
      butOk.Name = "butOk";
      butOk.UseVisualStyleBackColor = true;
      butOk.Click += new EventHandler(butOk_Click);

      resources.ApplyResources(butCancel, "butCancel");
      butCancel.DialogResult = DialogResult.Cancel;
      butCancel.Name = "butCancel";
      butCancel.UseVisualStyleBackColor = true;

      resources.ApplyResources(gridCompetitors, "gridCompetitors");
      gridCompetitors.AllowDrop = true;
      gridCompetitors.BackgroundColor = System.Drawing.SystemColors.Control;
      gridCompetitors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      gridCompetitors.Name = "gridCompetitors";
      gridCompetitors.ReadOnly = true;

      resources.ApplyResources(label1, "label1");
      label1.AutoEllipsis = true;
      label1.Name = "label1";

      resources.ApplyResources(cbComps, "cbComps");
      cbComps.DropDownStyle = ComboBoxStyle.DropDownList;
      cbComps.FormattingEnabled = true;
      cbComps.Name = "cbComps";

      AcceptButton = butOk;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = butCancel;
      ControlBox = false;
      Controls.Add(label1);
      Controls.Add(cbComps);
      Controls.Add(gridCompetitors);
      Controls.Add(butCancel);
      Controls.Add(butOk);
      Controls.Add(lblTitle);
      Controls.Add(chkSwap);
      Controls.Add(cbPools);
      Name = "MoveBetweenPoolsForm";
      ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)gridCompetitors).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
