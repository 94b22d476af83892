/*
 * Edits penalty cards for one of three contexts: the bouts of a pool, the encounters of a team
 * match, or a single bout. The constructor copies each bout's or encounter's cards into working
 * lists, and picking an entry in cbBouts shows that list in the grid and relabels the fencer
 * choices. Add and delete change only these lists. butOk_Click writes every list back to its bout
 * or encounter and records the change, while Cancel leaves the stored cards untouched. Whether
 * m_teamMatch is set decides, in every handler, which dictionary and selection are used.
 */
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms {
  public partial class PenaltyCardsForm : Form, ILocalizable {
    /// <summary>
    /// Working card lists per bout, used when no team match is given; keys are the pool bouts or
    /// the single bout.
    /// </summary>
    Dictionary<Bout, List<PenaltyCard>> m_cardsByBout = new Dictionary<Bout, List<PenaltyCard>>();
    /// <summary>
    /// Working card lists per team encounter, used only when m_teamMatch is set; m_selEncounter
    /// indexes into it.
    /// </summary>
    Dictionary<ITeamEncounter, List<PenaltyCard>> m_cardsByEncounter = new Dictionary<ITeamEncounter, List<PenaltyCard>>();
    EditElimBoutScorePresenter m_pres;
    ITeamMatch m_teamMatch;
    Bout m_selBout;
    TeamEncounterBase m_selEncounter;
    GridManager m_gridMgr;

    /// <summary>
    /// pool takes precedence over teamMatch, and bout is used only when both are null. Each path
    /// requires at least one bout or encounter, since SelectedIndex = 0 needs an item. Setting it
    /// fires cbBouts_SelectedIndexChanged, which fills the grid before the referee list exists.
    /// </summary>
    public PenaltyCardsForm(EliminationBout bout, PoolData pool, ITeamMatch teamMatch, EditElimBoutScorePresenter pres) {
      InitializeComponent();
      FontFixer.FixFonts(this);
      m_pres = pres;

      m_gridMgr = new GridManager();
      // Four unsortable text columns (fencer, referee, card, reason) share width 2:2:1:3, and the
      // last one takes any remaining space.
      m_gridMgr.InitialzeGrid(gridCards, false, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal0, UI.Properties.Strings.General_Fencer, string.Empty);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal0, 2);
      m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal0);
      m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal0, false);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, UI.Properties.Strings.General_Referee, string.Empty);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 2);
      m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal1);
      m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal1, false);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal2, UI.Properties.Strings.General_Card, string.Empty);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal2, 1);
      m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal2);
      m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal2, false);
      m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal3, UI.Properties.Strings.PenaltyCardsForm_Reason, string.Empty);
      m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal3, 3);
      m_gridMgr.SetColumnUnsortable(GridColumnID.ColOrdinal3);
      m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal3, false);
      m_gridMgr.SetLastColumnToFill();

      m_teamMatch = null;
      if (pool != null) {
        // Each entry is a tuple whose Item1 is the bout; the tuples themselves go into cbBouts so
        // cbBouts_Format can show the competitor numbers from Item2.
        var bouts = pool.GetOrderedBouts();
        foreach (var boutPair in bouts) {
          Bout b = boutPair.Item1;
          m_cardsByBout.Add(b, new List<PenaltyCard>());
          foreach (PenaltyCard card in b.Cards) {
            // The working list gets a new PenaltyCard built from each stored card; b.Cards itself
            // is changed only in butOk_Click.
            m_cardsByBout[b].Add(new PenaltyCard(card));
          }
        }
        cbBouts.Items.AddRange(bouts.ToArray());
        cbBouts.SelectedIndex = 0;

        if (pool.Referee1 != null) {
          cbReferee.Items.Add(pool.Referee1);
        }
        if (pool.Referee2 != null) {
          cbReferee.Items.Add(pool.Referee2);
        }
      } else if (teamMatch != null) {
        m_teamMatch = teamMatch;
        for (int i = 0; i < teamMatch.NumEncounters; ++i) {
          ITeamEncounter enc = teamMatch.GetEncounter(i);
          m_cardsByEncounter.Add(enc, new List<PenaltyCard>());
          foreach (PenaltyCard card in enc.Cards) {
            m_cardsByEncounter[enc].Add(new PenaltyCard(card));
          }

          cbBouts.Items.Add(enc);
        }
        cbBouts.SelectedIndex = 0;
        // Team matches offer every referee of the parent bout, not per-encounter referees.
        foreach (Referee r in teamMatch.ParentBout.AllReferees) {
          cbReferee.Items.Add(r);
        }
      } else {
        m_cardsByBout.Add(bout, new List<PenaltyCard>());
        foreach (PenaltyCard card in bout.Cards) {
          m_cardsByBout[bout].Add(new PenaltyCard(card));
        }
        cbBouts.Items.Add(bout);
        cbBouts.SelectedIndex = 0;
        // With only one bout there is nothing to choose, so the combo is locked.
        cbBouts.Enabled = false;
        foreach (Referee r in bout.AllReferees) {
          cbReferee.Items.Add(r);
        }
      }
      // Selecting the first referee here covers the ResetAdd that ran while cbReferee was still
      // empty.
      if (cbReferee.Items.Count > 0) {
        cbReferee.SelectedIndex = 0;
      }
    }

    private void PopulateList() {
      gridCards.Rows.Clear();
      // Rows follow CardIndex order, not insertion order, so a renumbering in butDelete_Click
      // directly changes the shown order.
      IEnumerable<PenaltyCard> cards = (m_teamMatch != null) ? m_cardsByEncounter[m_selEncounter] : m_cardsByBout[m_selBout];
      foreach (PenaltyCard card in cards.OrderBy(a => a.CardIndex)) {
        // butDelete_Click reads the card back from row.Tag, so the row created here has to carry
        // its PenaltyCard.
        DataGridViewRow row = m_gridMgr.CreateRow(card);
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal0, NameBuilder.MakeShortName(card.Fencer));
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, NameBuilder.MakeShortName(card.Referee, true));
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal2, GetCardName(card.Card));
        m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal3, card.Reason ?? "");
        gridCards.Rows.Add(row);
      }
    }

    /// <summary>
    /// Cards of an unlisted type get an empty name. butAdd_Click offers no PYellow choice, so "P-"
    /// yellow appears only for cards already on the bout.
    /// </summary>
    private string GetCardName(CardType card) {
      if (card == CardType.Yellow) { return UI.Properties.Strings.General_Yellow; }
      else if (card == CardType.Red) { return UI.Properties.Strings.General_Red; }
      else if (card == CardType.G3Red) { return UI.Properties.Strings.General_G3Red; }
      else if (card == CardType.Black) { return UI.Properties.Strings.General_Black; }
      else if (card == CardType.PYellow) { return "P-" + UI.Properties.Strings.General_Yellow; }
      else if (card == CardType.PRed) { return "P-" + UI.Properties.Strings.General_Red; }
      else if (card == CardType.PBlack) { return "P-" + UI.Properties.Strings.General_Black; }
      else { return ""; }
    }

    private void SelectBout(Bout b) {
      m_selBout = b;
      PopulateList();
      ResetAdd();
      // Only the first event fencer of each competitor is named; rbFencer1 always stands for
      // Competitor1 and rbFencer2 for Competitor2.
      Person p1 = b.Competitor1.EventFencers.First().Fencer;
      Person p2 = b.Competitor2.EventFencers.First().Fencer;
      rbFencer1.Text = NameBuilder.MakeShortName(p1);
      rbFencer2.Text = NameBuilder.MakeShortName(p2);
    }

    private void SelectEncounter(TeamEncounterBase enc) {
      m_selEncounter = enc;
      PopulateList();
      ResetAdd();
      rbFencer1.Text = NameBuilder.MakeShortName(enc.FencerLeft.Fencer);
      rbFencer2.Text = NameBuilder.MakeShortName(enc.FencerRight.Fencer);
    }

    /// <summary>
    /// Restores the add panel defaults: first fencer, first referee if any, yellow card, empty
    /// reason.
    /// </summary>
    private void ResetAdd() {
      rbFencer1.Checked = true;
      if (cbReferee.Items.Count > 0) {
        cbReferee.SelectedIndex = 0;
      }
      rbYellow.Checked = true;
      txtReason.Text = "";
    }

    /// <summary>
    /// Items come in three shapes: team encounters, pool tuples of bout and numbering pair, or a
    /// plain bout; anything else keeps its default text.
    /// </summary>
    private void cbBouts_Format(object sender, ListControlConvertEventArgs e) {
      if (m_teamMatch != null) {
        ITeamEncounter enc = e.ListItem as ITeamEncounter;
        if (enc != null) {
          e.Value = string.Format(UI.Properties.Strings.PenaltyCardsForm_Encounter__0____1__vs__2_, enc.EncounterNum, NameBuilder.MakeShortName(enc.FencerLeft), NameBuilder.MakeShortName(enc.FencerRight));
        }
      } else {
        var boutTuple = e.ListItem as Tuple<PoolBout, PoolBoutPair>;
        if (boutTuple != null) {
          PoolBout poolBout = boutTuple.Item1;
          PoolBoutPair boutCompDesc = boutTuple.Item2;
          e.Value = string.Format(UI.Properties.Strings.PenaltyCardsForm_Bout__0__vs___1____2__vs__3_, boutCompDesc.CompetitorNum1, boutCompDesc.CompetitorNum2, NameBuilder.BuildName(poolBout.Competitor1, true), NameBuilder.BuildName(poolBout.Competitor2, true));
        } else {
          Bout bout = e.ListItem as Bout;
          if (bout != null) {
            e.Value = string.Format("{0} vs {1}", NameBuilder.BuildName(bout.Competitor1, true), NameBuilder.BuildName(bout.Competitor2, true));
          }
        }
      }
    }

    /// <summary>
    /// Mirrors the item shapes of cbBouts_Format; a plain bout is passed on as is.
    /// </summary>
    private void cbBouts_SelectedIndexChanged(object sender, EventArgs e) {
      if (m_teamMatch != null) {
        TeamEncounterBase enc = cbBouts.SelectedItem as TeamEncounterBase;
        if (enc != null) {
          SelectEncounter(enc);
        }
      } else {
        var tuple = cbBouts.SelectedItem as Tuple<PoolBout, PoolBoutPair>;
        if (tuple != null) {
          SelectBout(tuple.Item1);
        } else {
          SelectBout(cbBouts.SelectedItem as Bout);
        }
      }
    }

    private void cbReferee_Format(object sender, ListControlConvertEventArgs e) {
      Referee r = e.ListItem as Referee;
      if (r != null) {
        e.Value = NameBuilder.MakeShortName(r, true);
      }
    }

    /// <summary>
    /// The card goes to whichever bout or encounter is selected, with the fencer chosen by the
    /// radio button.
    /// </summary>
    private void butAdd_Click(object sender, EventArgs e) {
      Person fencer;
      if (m_teamMatch != null) {
        fencer = (rbFencer1.Checked) ? m_selEncounter.FencerLeft.Fencer : m_selEncounter.FencerRight.Fencer;
      } else {
        fencer = (rbFencer1.Checked) ? m_selBout.Competitor1.EventFencers.First().Fencer : m_selBout.Competitor2.EventFencers.First().Fencer;
      }
      Referee referee = cbReferee.SelectedItem as Referee;
      CardType card;
      // No explicit PBlack test: when no other card button is checked the card falls through to
      // PBlack.
      if (rbYellow.Checked) { card = CardType.Yellow; }
      else if (rbRed.Checked) { card = CardType.Red; }
      else if (rbBlack.Checked) { card = CardType.Black; }
      else if (rbG3Red.Checked) { card = CardType.G3Red; }
      else if (rbPRed.Checked) { card = CardType.PRed; }
      else { card = CardType.PBlack; }
      string reason = txtReason.Text.Trim();
      if (m_teamMatch != null) {
        // The new card's index is the current list count, so with 0..n-1 kept by butDelete_Click
        // it lands at the end; e.g. two cards give index 2.
        PenaltyCard nCard = new PenaltyCard(null, m_selEncounter, m_cardsByEncounter[m_selEncounter].Count, fencer, referee, card, reason);
        m_cardsByEncounter[m_selEncounter].Add(nCard);
      } else {
        PenaltyCard newCard = new PenaltyCard(m_selBout, null, m_cardsByBout[m_selBout].Count, fencer, referee, card, reason);
        m_cardsByBout[m_selBout].Add(newCard);
      }
      PopulateList();
      ResetAdd();
    }

    /// <summary>
    /// Acts only with exactly one selected row; MultiSelect is off, so at most one row can be
    /// selected.
    /// </summary>
    private void butDelete_Click(object sender, EventArgs e) {
      if (gridCards.SelectedRows.Count == 1) {
        DataGridViewRow row = gridCards.SelectedRows[0];
        int selRow = row.Index;
        if (m_teamMatch != null) {
          m_cardsByEncounter[m_selEncounter].Remove(row.Tag as PenaltyCard);
          // Renumbers the remaining cards 0..n-1 in list order so later additions get a free
          // index.
          int i = 0;
          foreach (PenaltyCard card1 in m_cardsByEncounter[m_selEncounter]) {
            card1.CardIndex = i;
            i++;
          }
        } else {
          m_cardsByBout[m_selBout].Remove(row.Tag as PenaltyCard);
          int i = 0;
          foreach (PenaltyCard card1 in m_cardsByBout[m_selBout]) {
            card1.CardIndex = i;
            i++;
          }
        }
        gridCards.Rows.Clear();
        PopulateList();
        // Keeps the selection at the same position or moves it to the new last row; deleting row 2
        // of three leaves two rows, so row 1 is selected, and an empty grid selects nothing.
        if (selRow >= gridCards.RowCount) {
          selRow = gridCards.RowCount - 1;
        }
        if (selRow >= 0) {
          gridCards.Rows[selRow].Selected = true;
        }
      }
    }

    /// <summary>
    /// Writes back every list, not only the selected one, replacing each stored Cards collection
    /// with the working cards.
    /// </summary>
    private void butOk_Click(object sender, EventArgs e) {
      if (m_teamMatch != null) {
        foreach (ITeamEncounter enc in m_cardsByEncounter.Keys) {
          // Remove and re-add cards for this encounter only
          enc.Cards.Clear();
          foreach (PenaltyCard card in m_cardsByEncounter[enc]) {
            enc.Cards.Add(card);
          }
          // RecordChange is called on the parent bout once per encounter.
          m_teamMatch.ParentBout.RecordChange(false);
        }
      } else {
        foreach (Bout b in m_cardsByBout.Keys) {
          if (m_pres != null) {
            // eb is null for a bout that is not an EliminationBout, and it is still passed to
            // RefreshBout.
            EliminationBout eb = b as EliminationBout;
            // The appeals are saved before RefreshBout and put back after it, so whatever
            // RefreshBout does to VideoAppeals does not survive.
            List<VideoAppeal> storedAppeals = new List<VideoAppeal>((IEnumerable<VideoAppeal>)b.VideoAppeals);  // copy to new list
            m_pres.RefreshBout(eb);
            b.VideoAppeals.Clear();
            foreach (VideoAppeal appeal in storedAppeals) {
              b.VideoAppeals.Add(appeal);  // Restore VideoAppeals after RefreshBout() call
            }
          }
          b.Cards.Clear();
          foreach (PenaltyCard card in m_cardsByBout[b]) {
            b.Cards.Add(card);
          }
          b.RecordChange(false);
        }
      }
      // Setting DialogResult closes the modal dialog with OK; Cancel closes through butCancel's
      // DialogResult without this write-back.
      this.DialogResult = DialogResult.OK;
    }
  }
}
