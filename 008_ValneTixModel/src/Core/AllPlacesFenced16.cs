/*
 * Builds and reads the tree layout of an all-places-fenced elimination that needs at least nine
 * competitors. A main ABCD tree sends its losers down into repechage trees. InitializeTrees
 * creates up to eight trees in the parent round and links each feeder bout's LoserNextBout into
 * them. The Tree* properties later find those trees by fixed index, so every other member depends
 * on the order in which they were created. The rest of the class reads the trees to build table
 * lists for reports, referees, strips and the call room, to rank advancing and eliminated
 * competitors, and to trace a repechage bout back to the bout that fed it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace ValneTix.Model.Core {
  /// <summary>
  /// How InitializeTrees links the trees: losers of ABCD's 16-table go to EFG, its 8-table losers
  /// to IJ and its 4-table losers to H. Losers of EFG's 8-table and 4-table go to MN and L, losers
  /// of IJ's 4-table go to K, and losers of MN's 4-table go to O.
  /// </summary>
  public class AllPlacesFenced16 : APFBase {
    #region Constructors

    /// <summary>
    /// Marked as used implicitly, so it is reached by reflection rather than by direct calls; no
    /// trees exist until InitializeTrees runs.
    /// </summary>
    [UsedImplicitly]
    protected AllPlacesFenced16() {
    }

    /// <summary>
    /// Only binds the round; the trees are added later by InitializeTrees.
    /// </summary>
    public AllPlacesFenced16(EliminationRound parentRound) : base(parentRound) {
    }

    #endregion

    #region Transient Properties

    /// <summary>
    /// Each tree property looks its tree up in the parent round by index on every read. The
    /// optional trees K, L, MN and O are checked against null throughout the class when they were
    /// not created.
    /// </summary>
    public EliminationTree TreeABCD => ParentRound.GetTree(kTreeNumABCD);

    public EliminationTree TreeEFG => ParentRound.GetTree(kTreeNumEFG);

    public EliminationTree TreeH => ParentRound.GetTree(kTreeNumH);

    public EliminationTree TreeIJ => ParentRound.GetTree(kTreeNumIJ);

    public EliminationTree TreeK => ParentRound.GetTree(kTreeNumK);

    public EliminationTree TreeL => ParentRound.GetTree(kTreeNumL);

    public EliminationTree TreeMN => ParentRound.GetTree(kTreeNumMN);

    public EliminationTree TreeO => ParentRound.GetTree(kTreeNumO);

    /// <summary>
    /// The last ABCD table is its 2-table final, so its winner is the overall winner.
    /// </summary>
    public override TreeTable LastWinnerTable => TreeABCD.Tables.Last();

    /// <summary>
    /// True after a partial start: InitializeTrees still builds EFG but skips K and every later
    /// optional tree.
    /// </summary>
    public override bool IsPartialAPF => TreeEFG != null && TreeK == null;

    #endregion

    #region Overridden Properties

    /// <summary>
    /// H takes the two ABCD 4-table losers when fencing off for third is on.
    /// </summary>
    public override EliminationTree FenceOffTree => TreeH;

    protected override EliminationTree SemifinalsTree => TreeABCD;

    #endregion

    #region Constructor helpers

    /// <summary>
    /// A count of 8 or fewer is rejected and reported to the responder with 16 and 9, where 9 is
    /// the smallest count that passes.
    /// </summary>
    public override bool ValidateStart(int numActive, IChangeRoundResponder resp) {
      if(numActive <= 8) {
        resp.OnTooFewApfCompetitors(16, 9);
        return false;
      }
      return true;
    }

    /// <summary>
    /// The order of the AddTree calls fixes each tree's index and must match the kTreeNum constants
    /// at the bottom of the class. Changing that order, or creating a tree out of turn, makes the
    /// Tree* properties return the wrong tree.
    /// </summary>
    public override List<ElimSwapLog> InitializeTrees(List<Competitor> activeComps, NewRoundParams nrp) {
      int n = activeComps.Count;
      int numTablesABCD = 2;
      int iTop = 1;
      // Finds the smallest power of two, starting at 2, that holds n, and counts the tables. For n
      // = 13 the loop runs 2→4→8→16, giving 16 with iTop = 4. For n = 20 it stops at 32 with iTop
      // = 5.
      while(numTablesABCD < n) {
        numTablesABCD *= 2;
        iTop++;
      }
      // Index of ABCD's 16-table, counting from the biggest table at index 0. For n = 13 this is 4
      // - 4 = 0, and for n = 20 it is 1. Because ValidateStart requires more than 8 competitors,
      // ABCD always starts at 16 or larger, so this is never negative.
      int iBottom = iTop - 4;

      // Arguments are the name, the first table size and the number of tables. For example, EFG
      // gets tables of 8, 4 and 2, and IJ gets 4 and 2.
      EliminationTree treeABCD = ParentRound.AddTree("ABCD", numTablesABCD, iTop);
      EliminationTree treeEFG = ParentRound.AddTree("EFG", 8, 3);
      EliminationTree treeH = ParentRound.AddTree("H", 2, 1);
      EliminationTree treeIJ = ParentRound.AddTree("IJ", 4, 2);
      EliminationTree treeK = null;
      // The optional trees use nested conditions: K needs a full start, L also needs n ≥ 11, MN n
      // ≥ 13 and O n ≥ 15. This way the trees that exist are always a prefix of K, L, MN, O, and
      // their indices stay 4 to 7.
      if(!nrp.PartialAPF) {
        treeK = ParentRound.AddTree("K", 2, 1);
      }
      EliminationTree treeL = null;
      if(n >= 11 && !nrp.PartialAPF) {
        treeL = ParentRound.AddTree("L", 2, 1);
      }
      EliminationTree treeMN = null;
      if(n >= 13 && !nrp.PartialAPF) {
        treeMN = ParentRound.AddTree("MN", 4, 2);
      }
      EliminationTree treeO = null;
      if(n >= 15 && !nrp.PartialAPF) {
        treeO = ParentRound.AddTree("O", 2, 1);
      }

      // i / 2 sends the losers of two neighbouring feeder bouts into one target bout. Here ABCD
      // 16-bouts 0–7 feed EFG 8-bouts 0, 0, 1, 1, 2, 2, 3, 3. GetPrevBout reverses this same
      // mapping.
      for(var i = 0; i < 8; i++) {
        treeABCD.GetTableBout(iBottom, i).LoserNextBout = treeEFG.GetTableBout(0, i / 2);
      }

      // The four ABCD 8-table bouts feed IJ's two 4-table bouts.
      for(var i = 0; i < 4; i++) {
        treeABCD.GetTableBout(iBottom + 1, i).LoserNextBout = treeIJ.GetTableBout(0, i / 2);
      }

      // The two semifinals feed the single H bout only when third place is fenced off.
      if(nrp.FenceOffForThird) {
        for(var i = 0; i < 2; i++) {
          treeABCD.GetTableBout(iBottom + 2, i).LoserNextBout = treeH.GetTableBout(0, i / 2);
        }
      } else {
        treeH.PopulateTree(new List<Competitor>(), 0, 0);		// blank them out - else they default to the top of the pool
      }

      // EFG's 8-table losers (4 bouts) go to MN's two 4-bouts. This is linked only when MN exists,
      // that is with 13 or more competitors.
      if(treeMN != null) {
        for(var i = 0; i < 4; i++) {
          treeEFG.GetTableBout(0, i).LoserNextBout = treeMN.GetTableBout(0, i / 2);
        }
      }
      // Losers of EFG's second table, its 4-table, go to L.
      if(treeL != null) {
        for(var i = 0; i < 2; i++) {
          treeEFG.GetTableBout(1, i).LoserNextBout = treeL.GetTableBout(0, i / 2);
        }
      }
      // Losers of IJ's first table, its 4-table, go to K.
      if(treeK != null) {
        for(var i = 0; i < 2; i++) {
          treeIJ.GetTableBout(0, i).LoserNextBout = treeK.GetTableBout(0, i / 2);
        }
      }
      // Losers of MN's 4-table go to O. This is checked against both trees, since O can exist only
      // with MN.
      if(treeMN != null && treeO != null) {
        for(var i = 0; i < 2; i++) {
          treeMN.GetTableBout(0, i).LoserNextBout = treeO.GetTableBout(0, i / 2);
        }
      }

      // Only ABCD is seeded with competitors; every repechage tree fills later from the
      // LoserNextBout links set above.
      return treeABCD.PopulateTree(activeComps, nrp.RandomizeStartSeed, nrp.RandomizeEndSeed);
    }

    public override bool IsFinalTree(EliminationTree tree) {
      return tree.Name == "ABCD";
    }

    /// <summary>
    /// Medal bouts are the ABCD final and every bout in H.
    /// </summary>
    public override bool IsMedalBout(EliminationBout bout) {
      if(bout.ParentTable.ParentTree.Name == "ABCD" && bout.ParentTable.TableSize == 2) {
        return true;
      }
      if(bout.ParentTable.ParentTree.Name == "H") {
        return true;
      }
      return false;
    }
    #endregion

    #region Refs & Strips

    /// <summary>
    /// The trees argument is ignored; the order is built from the round's own trees. MN is checked
    /// only inside L, and O only inside MN, which relies on the nested creation rule in
    /// InitializeTrees.
    /// </summary>
    public override IEnumerable<EliminationTree> GetOrderedTrees(IList<EliminationTree> trees) {
      var treeOrder = new List<EliminationTree>();
      treeOrder.Add(TreeABCD);
      treeOrder.Add(TreeH);
      treeOrder.Add(TreeIJ);
      if(TreeK != null) {
        treeOrder.Add(TreeK);
      }
      treeOrder.Add(TreeEFG);
      if(TreeL != null) {
        treeOrder.Add(TreeL);
        if(TreeMN != null) {
          treeOrder.Add(TreeMN);
          if(TreeO != null) {
            treeOrder.Add(TreeO);
          }
        }
      }
      return treeOrder;
    }

    /// <summary>
    /// Walks ABCD from its biggest table down, then lists the repechage tables by tree. The
    /// repechage order is IJ, K, EFG's three tables, L, MN's two tables, then O.
    /// </summary>
    public override IEnumerable<TreeTable> GetRefReportTables() {
      var tables = new List<TreeTable>();

      foreach(var tt in TreeABCD.Tables) {
        if(tt.TableSize == 2) {       // add an H between the 4-bout and the 2-bout
          tables.Add(TreeH.Tables.First());
        }
        tables.Add(tt);
      }
      // IJ has two tables, so First and Last are its 4-table and 2-table.
      tables.Add(TreeIJ.Tables.First());
      tables.Add(TreeIJ.Tables.Last());
      if(TreeK != null) {
        tables.Add(TreeK.Tables.First());
      }
      tables.Add(TreeEFG.Tables.First());
      // EFG has three tables, 8, 4 and 2; ElementAt(1) is the 4-table.
      tables.Add(TreeEFG.Tables.ElementAt(1));
      tables.Add(TreeEFG.Tables.Last());
      if(TreeL != null) {
        tables.Add(TreeL.Tables.First());
      }
      if(TreeMN != null) {
        tables.Add(TreeMN.Tables.First());
        tables.Add(TreeMN.Tables.Last());
      }
      if(TreeO != null) {
        tables.Add(TreeO.Tables.First());
      }
      return tables;
    }

    /// <summary>
    /// Match ordering is chosen per ABCD table size only.
    /// </summary>
    public override IEnumerable<TreeTable> GetTablesForMatchOrdering() {
      return TreeABCD.Tables;
    }

    /// <summary>
    /// The ordering chosen for one table size is copied to the table of that size in every tree.
    /// For example, setting it for ABCD's 4-table also sets the 4-tables of EFG, IJ and MN. Trees
    /// that were not created are passed as they are.
    /// </summary>
    public override void SetMatchOrdering(TreeTable tt, MatchOrdering ordering) {
      SetOrderingInTable(TreeABCD, tt.TableSize, ordering);
      SetOrderingInTable(TreeEFG, tt.TableSize, ordering);
      SetOrderingInTable(TreeH, tt.TableSize, ordering);
      SetOrderingInTable(TreeIJ, tt.TableSize, ordering);
      SetOrderingInTable(TreeK, tt.TableSize, ordering);
      SetOrderingInTable(TreeL, tt.TableSize, ordering);
      SetOrderingInTable(TreeMN, tt.TableSize, ordering);
      SetOrderingInTable(TreeO, tt.TableSize, ordering);
    }

    /// <summary>
    /// Returns candidate groupings for referee assignment. The groups are: every ABCD table above 8
    /// on its own, the front and back 8-tables singly and together, all 4-tables, all repechage
    /// 2-tables with and without H, gold with and without bronze, and finally one set of every real
    /// bout.
    /// </summary>
    public override List<TreeTableSet> GetRefAssignmentTableSets() {
      var trees = new List<TreeTableSet>();

      foreach(var tt in TreeABCD.Tables) {
        // Tables of 16 and up have no repechage partner of equal size, so each is offered alone.
        if(tt.TableSize > 8) {
          trees.Add(new TreeTableSet(tt));
        }
      }
      var tt8 = TreeABCD.GetTableOfSize(8);
      List<TreeTable> l8 = new List<TreeTable>();
      l8.Add(tt8);
      trees.Add(new TreeTableSet(l8, TreeTableSet.TableSetType.APF16_Front8));

      var tt88 = TreeEFG.GetTableOfSize(8);
      l8 = new List<TreeTable>();
      l8.Add(tt88);
      trees.Add(new TreeTableSet(l8, TreeTableSet.TableSetType.APF16_Back8));

      // The same two 8-tables are reused here so they can be assigned together.
      l8 = new List<TreeTable>();
      l8.Add(tt8);
      l8.Add(tt88);
      trees.Add(new TreeTableSet(l8, TreeTableSet.TableSetType.APF16_8s));

      // The 4-set holds ABCD's semifinals plus the IJ, EFG and optional MN 4-tables.
      var tt4T = TreeABCD.GetTableOfSize(4);
      var tt4B = TreeIJ.GetTableOfSize(4);
      var tt4BBack = TreeEFG.GetTableOfSize(4);
      var tt4x2 = TreeMN == null ? null : TreeMN.GetTableOfSize(4);
      var l4 = new List<TreeTable>();
      l4.Add(tt4T);
      l4.Add(tt4B);
      l4.Add(tt4BBack);
      if(tt4x2 != null) {
        l4.Add(tt4x2);
      }
      trees.Add(new TreeTableSet(l4, TreeTableSet.TableSetType.APF16_4s));

      // Optional 2-tables are null when their tree is absent and are skipped, so a partial start
      // leaves only the IJ and EFG 2-tables.
      var tt2B = TreeIJ.GetTableOfSize(2);
      var tt2Blame = TreeK == null ? null : TreeK.GetTableOfSize(2);
      var tt2BBack = TreeEFG.GetTableOfSize(2);
      var tt2BBackLame = TreeL == null ? null : TreeL.GetTableOfSize(2);
      var tt2x2 = TreeMN == null ? null : TreeMN.GetTableOfSize(2);
      var tt2x2back = TreeO == null ? null : TreeO.GetTableOfSize(2);
      var l2 = new List<TreeTable>();
      l2.Add(tt2B);
      if(tt2Blame != null) {
        l2.Add(tt2Blame);
      }
      l2.Add(tt2BBack);
      if(tt2BBackLame != null) {
        l2.Add(tt2BBackLame);
      }
      if(tt2x2 != null) {
        l2.Add(tt2x2);
      }
      if(tt2x2back != null) {
        l2.Add(tt2x2back);
      }
      trees.Add(new TreeTableSet(l2, TreeTableSet.TableSetType.APF16_2s));

      // This list matches the 2s list but starts with H's bronze bout.
      var tt2H = TreeH.GetTableOfSize(2);
      var l22 = new List<TreeTable>();
      l22.Add(tt2H);
      l22.Add(tt2B);
      if(tt2Blame != null) {
        l22.Add(tt2Blame);
      }
      l22.Add(tt2BBack);
      if(tt2BBackLame != null) {
        l22.Add(tt2BBackLame);
      }
      if(tt2x2 != null) {
        l22.Add(tt2x2);
      }
      if(tt2x2back != null) {
        l22.Add(tt2x2back);
      }
      trees.Add(new TreeTableSet(l22, TreeTableSet.TableSetType.APF16_2sPlusBronze));

      // The first argument is null, and the second and third are the final and H; the Gold set
      // passes null for H.
      var t2f = TreeABCD.GetTableOfSize(2);
      trees.Add(new TreeTableSet(null, t2f, tt2H, TreeTableSet.TableSetType.GoldAndBronze));
      trees.Add(new TreeTableSet(null, t2f, null, TreeTableSet.TableSetType.Gold));

      // Gathers the bouts without byes from every table used above, in order from the big ABCD
      // tables down to the last 2-tables. The set is added only when at least one such bout
      // exists.
      List<EliminationBout> bouts = new List<EliminationBout>();
      foreach(var tt in TreeABCD.Tables) {
        if(tt.TableSize > 8) {
          bouts.AddRange(tt.GetBoutsWithoutByes(true));
        }
      }
      bouts.AddRange(tt8.GetBoutsWithoutByes(true));
      bouts.AddRange(tt88.GetBoutsWithoutByes(true));
      bouts.AddRange(tt4T.GetBoutsWithoutByes(true));
      bouts.AddRange(tt4B.GetBoutsWithoutByes(true));
      bouts.AddRange(tt4BBack.GetBoutsWithoutByes(true));
      if(tt4x2 != null) {
        bouts.AddRange(tt4x2.GetBoutsWithoutByes(true));
      }
      bouts.AddRange(t2f.GetBoutsWithoutByes(true));
      bouts.AddRange(tt2H.GetBoutsWithoutByes(true));
      bouts.AddRange(tt2B.GetBoutsWithoutByes(true));
      if(tt2Blame != null) {
        bouts.AddRange(tt2Blame.GetBoutsWithoutByes(true));
      }
      bouts.AddRange(tt2BBack.GetBoutsWithoutByes(true));
      if(tt2BBackLame != null) {
        bouts.AddRange(tt2BBackLame.GetBoutsWithoutByes(true));
      }
      if(tt2x2 != null) {
        bouts.AddRange(tt2x2.GetBoutsWithoutByes(true));
      }
      if(tt2x2back != null) {
        bouts.AddRange(tt2x2back.GetBoutsWithoutByes(true));
      }
      if(bouts.Any()) {
        trees.Add(new TreeTableSet(bouts));
      }
      return trees;
    }

    /// <summary>
    /// A list of table sets that can be assigned any strip by the FRED or some other fancy computer algorithm:
    /// ++The front 8-bout.
    /// ++The back 8-bout.
    /// ++The 4-bouts.
    /// ++For 9-10: the 2-bouts.
    /// ++For 11-12: the final 2-bout and the back two-ish 2-bouts.
    /// ++For 13-14: the final 2-bout, back two-ish 2-bouts, and the 4s.
    /// ++For 15-16: the final 2-bout and any other 2-bouts.
    /// ++Any other tables in the tableau (which would only be for more than 16). Bouts will be in them that are assigned
    ///  appropriately, and the First and Fourth will be in the final 2-bout.
    /// </summary>
    public override List<EliminationBout> GetStripAssignmentBouts(int numComps, int apfRoundNum) {
      // The round-specific main-tableau bouts are added first, and the repechage bouts for the
      // competitor count follow.
      var stripBouts = new List<EliminationBout>();
      // the first round in the APF16 carries over some assignments from the last round
      if(apfRoundNum == 2) {
        // Round 2 takes all four ABCD 8-table bouts, round 3 the two semifinals plus both IJ
        // 4-bouts, and round 4 the IJ and, if present, K 2-bouts.
        var tt8f = TreeABCD.GetTableOfSize(8);
        stripBouts.Add(tt8f.Bouts.ElementAt(0));
        stripBouts.Add(tt8f.Bouts.ElementAt(1));
        stripBouts.Add(tt8f.Bouts.ElementAt(2));
        stripBouts.Add(tt8f.Bouts.ElementAt(3));
      } else if(apfRoundNum == 3) {
        var tt4T = TreeABCD.GetTableOfSize(4);
        var tt4B = TreeIJ.GetTableOfSize(4);
        stripBouts.Add(tt4T.Bouts.ElementAt(0));
        stripBouts.Add(tt4T.Bouts.ElementAt(1));
        stripBouts.Add(tt4B.Bouts.ElementAt(0));
        stripBouts.Add(tt4B.Bouts.ElementAt(1));
      } else if(apfRoundNum == 4) {
        var tt2BB = TreeIJ.GetTableOfSize(2);
        stripBouts.AddRange(tt2BB.Bouts);
        if(TreeK != null) {
          var tt2F = TreeK.GetTableOfSize(2);
          stripBouts.AddRange(tt2F.Bouts);
        }
      }

      // These are fetched up front for every count. The optional ones are null when their tree
      // does not exist.
      var tt8 = TreeEFG.GetTableOfSize(8);
      var tt4F = TreeEFG.GetTableOfSize(4);
      var tt4x2 = TreeMN == null ? null : TreeMN.GetTableOfSize(4);
      var tt2B = TreeEFG.GetTableOfSize(2);
      var tt2Blame = TreeL == null ? null : TreeL.GetTableOfSize(2);
      var tt2Blamer = TreeMN == null ? null : TreeMN.GetTableOfSize(2);
      var tt2x2 = TreeO == null ? null : TreeO.GetTableOfSize(2);

      // Above 9, the repechage bouts added grow with the count. For example, round 2 adds one EFG
      // 8-bout at 13, two at 14, three at 15 and all four at 16 or more. Those indices start at 1,
      // except at 16 or more, where they start at 0.
      if(numComps == 9) {
        ;                           // APF is bad with 9 - should never see
      } else if(numComps == 10) {
        if(apfRoundNum == 2) {
          stripBouts.AddRange(tt2B.Bouts);
        }                                   // if not round 2, APF is bad
      } else if(numComps == 11) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
        } else if(apfRoundNum == 3) {
          stripBouts.AddRange(tt2B.Bouts);
        }
      } else if(numComps == 12) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt4F.Bouts.ElementAt(0));
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
        } else if(apfRoundNum == 3) {
          stripBouts.AddRange(tt2B.Bouts);
          if(tt2Blame != null) {
            stripBouts.AddRange(tt2Blame.Bouts);
          }
        }
      } else if(numComps == 13) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt8.Bouts.ElementAt(1));
        } else if(apfRoundNum == 3) {
          stripBouts.Add(tt4F.Bouts.ElementAt(0));
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
        } else if(apfRoundNum == 4) {
          stripBouts.AddRange(tt2B.Bouts);
          if(tt2Blame != null) {
            stripBouts.AddRange(tt2Blame.Bouts);
          }
        }
      } else if(numComps == 14) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt8.Bouts.ElementAt(1));
          stripBouts.Add(tt8.Bouts.ElementAt(2));
        } else if(apfRoundNum == 3) {
          stripBouts.Add(tt4F.Bouts.ElementAt(0));
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
          if(tt2Blamer != null) {
            stripBouts.AddRange(tt2Blamer.Bouts);
          }
        } else if(apfRoundNum == 4) {
          stripBouts.AddRange(tt2B.Bouts);
          if(tt2Blame != null) {
            stripBouts.AddRange(tt2Blame.Bouts);
          }
        }
      } else if(numComps == 15) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt8.Bouts.ElementAt(1));
          stripBouts.Add(tt8.Bouts.ElementAt(2));
          stripBouts.Add(tt8.Bouts.ElementAt(3));
        } else if(apfRoundNum == 3) {
          stripBouts.Add(tt4F.Bouts.ElementAt(0));
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
          if(tt4x2 != null) {
            stripBouts.Add(tt4x2.Bouts.ElementAt(1));
          }
        } else if(apfRoundNum == 4) {
          stripBouts.AddRange(tt2B.Bouts);
          if(tt2Blame != null) {
            stripBouts.AddRange(tt2Blame.Bouts);
          }
          if(tt2Blamer != null) {
            stripBouts.AddRange(tt2Blamer.Bouts);
          }
        }
      } else if(numComps >= 16) {
        if(apfRoundNum == 2) {
          stripBouts.Add(tt8.Bouts.ElementAt(0));
          stripBouts.Add(tt8.Bouts.ElementAt(1));
          stripBouts.Add(tt8.Bouts.ElementAt(2));
          stripBouts.Add(tt8.Bouts.ElementAt(3));
        } else if(apfRoundNum == 3) {
          stripBouts.Add(tt4F.Bouts.ElementAt(0));
          stripBouts.Add(tt4F.Bouts.ElementAt(1));
          if(tt4x2 != null) {
            stripBouts.Add(tt4x2.Bouts.ElementAt(0));
            stripBouts.Add(tt4x2.Bouts.ElementAt(1));
          }
        } else if(apfRoundNum == 4) {
          stripBouts.AddRange(tt2B.Bouts);
          if(tt2Blame != null) {
            stripBouts.AddRange(tt2Blame.Bouts);
          }
          if(tt2Blamer != null) {
            stripBouts.AddRange(tt2Blamer.Bouts);
          }
          if(tt2x2 != null) {
            stripBouts.AddRange(tt2x2.Bouts);
          }
        }
      }
      return stripBouts;
    }

    /// <summary>
    /// Need to make a list of the tables in reverse order. This is the process:
    /// ++ABCD from the biggest down to 8
    /// ++the front 8 (all competitors)
    /// ++the back 8 (all comps)
    /// ++ABCD's 4 (H winners to front, IJ winners to back)
    /// ++IJ's 4
    /// ++EFG's back 4
    /// ++ABCD's 2 (ABs, CDs) (plus 3/4 place)
    /// ++K/EFG 2 in order of N,B,A,C (ie EFG's back2, IJ's back 2, H's 2, ABCD's 2, then K, then (QP?) B, A, D, C, O)
    /// </summary>
    public override List<ITreeTable> GetTablesInStripAssignmentOrder() {
      // Unlike the summary's heading, the list starts at ABCD's biggest table and ends at the
      // 2-tables. The 4-tables come as ABCD, IJ, EFG, MN, and the 2-tables as ABCD, H, IJ, K, EFG,
      // L, MN, O, with absent trees skipped.
      var tables = new List<ITreeTable>();
      foreach(var tt in TreeABCD.Tables) {
        if(tt.TableSize > 8) {
          tables.Add(tt);
        }
      }
      var tt8f = TreeABCD.GetTableOfSize(8);
      tables.Add(tt8f);
      var tt8b = TreeEFG.GetTableOfSize(8);
      tables.Add(tt8b);

      var tt4T = TreeABCD.GetTableOfSize(4);
      var tt4BBack = TreeEFG.GetTableOfSize(4);
      var tt4x2 = TreeMN == null ? null : TreeMN.GetTableOfSize(4);
      var tt4B = TreeIJ.GetTableOfSize(4);
      tables.Add(tt4T);
      tables.Add(tt4B);
      tables.Add(tt4BBack);
      if(tt4x2 != null) {
        tables.Add(tt4x2);
      }

      // All 2-tables, including the final and H, come after every 4-table.
      var tt2T = TreeABCD.GetTableOfSize(2);
      var tt2H = TreeH.GetTableOfSize(2);
      var tt2B = TreeIJ.GetTableOfSize(2);
      var tt2BBlame = TreeK == null ? null : TreeK.GetTableOfSize(2);
      var tt2BBack = TreeEFG.GetTableOfSize(2);
      var tt2BBackBlame = TreeL == null ? null : TreeL.GetTableOfSize(2);
      var tt2x2 = TreeMN == null ? null : TreeMN.GetTableOfSize(2);
      var tt2x2back = TreeO == null ? null : TreeO.GetTableOfSize(2);
      tables.Add(tt2T);
      tables.Add(tt2H);
      tables.Add(tt2B);
      if(tt2BBlame != null) {
        tables.Add(tt2BBlame);
      }
      tables.Add(tt2BBack);
      if(tt2BBackBlame != null) {
        tables.Add(tt2BBackBlame);
      }
      if(tt2x2 != null) {
        tables.Add(tt2x2);
      }
      if(tt2x2back != null) {
        tables.Add(tt2x2back);
      }

      return tables;
    }

    /// <summary>
    /// Halves from callRoomFrom down to 2 and keeps whichever ABCD tables exist. For example, 64
    /// gives 64, 32, 16, 8, 4 and 2. Repechage trees are added only when the call room starts above
    /// the table that feeds them: H above 2, IJ and K above 4, and EFG, L, MN and O above 8.
    /// </summary>
    public override List<ITreeTable> GetCallRoomTables(int callRoomFrom) {
      var tables = new List<ITreeTable>();
      // Tables are listed only from callRoomFrom down. For example, with a 32-competitor ABCD and
      // callRoomFrom = 8, only its 8-, 4- and 2-tables are listed, and EFG is not added because 8
      // is not above 8.
      for(var tableSize = callRoomFrom; tableSize > 1; tableSize /= 2) {
        var tt = TreeABCD.GetTableOfSize(tableSize);
        if(tt != null) {
          tables.Add(tt);
        }
      }
      // H is fed by the semifinals, so it belongs in the call room only when the call room starts
      // above the final.
      if(callRoomFrom > 2 && TreeH != null) {
        tables.AddRange(TreeH.Tables);
      }
      if(callRoomFrom > 4 && TreeIJ != null) {
        tables.AddRange(TreeIJ.Tables);
        if(TreeK != null) {
          tables.AddRange(TreeK.Tables);
        }
      }
      // The call room adds EFG and the trees below it only from the 16-table up, because EFG is
      // fed by ABCD's 16-table.
      if(callRoomFrom > 8 && TreeEFG != null) {
        tables.AddRange(TreeEFG.Tables.ToList());
        if(TreeL != null) {
          tables.AddRange(TreeL.Tables);
        }
        if(TreeMN != null) {
          tables.AddRange(TreeMN.Tables);
          if(TreeO != null) {
            tables.AddRange(TreeO.Tables);
          }
        }
      }

      return tables;
    }

    public override ValueSortedDictionary<Competitor, Seed> GetAdvancingCompetitors() {
      var advancingComps = new ValueSortedDictionary<Competitor, Seed>();
      // NumTables - 1 is the final, so the winner or winners seeded from it are numbered from seed
      // 1.
      var compList = TreeABCD.GetTableWinnersSeeded(TreeABCD.NumTables - 1, false);
      AssignSeeds(1, compList, advancingComps);
      return advancingComps;
    }

    /// <summary>
    /// Places are assigned by walking the tables from the top of ABCD down through each repechage
    /// chain. Each collector call gets the table a competitor left and the repechage table they
    /// went to, if any. Any collector returning false stops the walk, and the places gathered so
    /// far are returned.
    /// </summary>
    public override ValueSortedDictionary<Competitor, Seed> GetEliminatedCompetitors() {
      var eliminatedOrder = new ValueSortedDictionary<Competitor, Seed>();

      // One past the competitor count of the first ABCD table. It is passed by ref to every
      // collector, so each call continues from where the previous one left it.
      int freeplace = TreeABCD.Tables.First().GetTableCompetitors().Count() + 1;

      int iTable = 0;
      // Only tables of 32 and up are handled with no repechage target. The loop stops at the
      // 16-table, so iTable ends as its index, the same value as iBottom in InitializeTrees.
      foreach(var tableABCD in TreeABCD.Tables) {
        if(tableABCD.TableSize < 32) {
          break;
        }
        if(!CollectWDXCompetitors(tableABCD, null, eliminatedOrder, ref freeplace)) {
          return eliminatedOrder;
        }
        iTable++;
      }
      // B1 is ABCD's 16-table, and its losers are followed into EFG. The EFG 8-table's losers then
      // go to MN, MN's to O, and O and MN's 2-table are collected before the rest of EFG.
      var tableB1 = TreeABCD.Tables.ElementAt(iTable);
      var tableE1 = TreeEFG.Tables.First();
      if(!CollectWDXCompetitors(tableB1, tableE1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      // MN and O may be null for smaller counts; they are passed as null to the collectors in that
      // case.
      var tableM1 = TreeMN == null ? null : TreeMN.Tables.First();
      if(!CollectWDXCompetitors(tableE1, tableM1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      var tableO1 = TreeO == null ? null : TreeO.Tables.First();
      if(!CollectWDXCompetitors(tableM1, tableO1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      if(!CollectRemainingCompetitors(tableO1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      var tableN = TreeMN == null ? null : TreeMN.Tables.Last();
      if(!CollectRemainingCompetitors(tableN, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      // The next chain is EFG's 4-table with its losers in L, then L, then EFG's final 2-table.
      var tableF1 = TreeEFG.Tables.ElementAt(1);
      var tableL1 = TreeL == null ? null : TreeL.Tables.First();
      if(!CollectWDXCompetitors(tableF1, tableL1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      if(!CollectRemainingCompetitors(tableL1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      var tableG1 = TreeEFG.Tables.Last();
      if(!CollectRemainingCompetitors(tableG1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }

      // iTable + 1 is ABCD's 8-table, whose losers went to IJ, and IJ's 4-table losers went to K.
      var tableC1 = TreeABCD.Tables.ElementAt(iTable + 1);
      var tableI1 = TreeIJ.Tables.First();
      if(!CollectWDXCompetitors(tableC1, tableI1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      var tableK1 = TreeK == null ? null : TreeK.Tables.First();
      if(!CollectWDXCompetitors(tableI1, tableK1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      if(!CollectRemainingCompetitors(tableK1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      var tableJ1 = TreeIJ.Tables.Last();
      if(!CollectRemainingCompetitors(tableJ1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }

      // iTable + 2 is ABCD's semifinal table, whose losers went to H.
      var tableD1 = TreeABCD.Tables.ElementAt(iTable + 2);
      var tableH1 = TreeH.Tables.First();
      if(!CollectWDXCompetitors(tableD1, tableH1, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }
      if(!CollectRemainingCompetitors(tableH1, true, eliminatedOrder, ref freeplace)) {
        return eliminatedOrder;
      }

      // The final is collected last with false instead of true, and its result is not checked
      // because nothing follows it.
      CollectRemainingCompetitors(TreeABCD.Tables.Last(), false, eliminatedOrder, ref freeplace);

      // Without a bronze bout, Adjust3TSeeds is called on the finished order to settle the third
      // places.
      if(!FenceOffForThird) {
        Adjust3TSeeds(eliminatedOrder, null);
      }
      return eliminatedOrder;
    }
    #endregion

    #region Visitor

    /// <summary>
    /// Dispatches to the visitor's APF16 handler, passing the arguments through.
    /// </summary>
    public override object AcceptVisitor(IElimTypeVisitor visitor, params object[] args) {
      return visitor.VisitAPF16(this, args);
    }

    #endregion

    #region Popup Implementation

    /// <summary>
    /// Finds the bout whose loser fills the top slot (bTop) or bottom slot of a repechage bout,
    /// using the inverse of the i / 2 links in InitializeTrees. For example, IJ bout 1, bottom
    /// slot, maps to ABCD 8-table bout 1 * 2 + 1 = 3. ElementAtOrDefault gives null for an index
    /// out of range, and ABCD bouts return null.
    /// </summary>
    public static EliminationBout GetPrevBout(EliminationBout bout, bool bTop) {
      var eRound = bout.ParentRound as EliminationRound;
      var elimTypes = eRound.Behavior as AllPlacesFenced16;
      var parentTree = bout.ParentTable.ParentTree;

      // H, K, L and O each have a single first-table bout fed by two bouts, so the feeder index is
      // 0 or 1.
      if(ReferenceEquals(parentTree, elimTypes.TreeH)) {
        var tt = elimTypes.TreeABCD.GetTableOfSize(4);
        return tt.Bouts.ElementAtOrDefault(bTop ? 0 : 1);
      }
      if(ReferenceEquals(parentTree, elimTypes.TreeIJ)) {
        var tt = elimTypes.TreeABCD.GetTableOfSize(8);
        return tt.Bouts.ElementAtOrDefault(bout.BoutIndex * 2 + (bTop ? 0 : 1));
      }
      if(ReferenceEquals(parentTree, elimTypes.TreeK)) {
        var tt = elimTypes.TreeIJ.GetTableOfSize(4);
        return tt.Bouts.ElementAtOrDefault(bTop ? 0 : 1);
      }
      // EFG is fed by ABCD's 16-table, whatever size the ABCD tree starts at.
      if(ReferenceEquals(parentTree, elimTypes.TreeEFG)) {
        var tt = elimTypes.TreeABCD.GetTableOfSize(16);
        return tt.Bouts.ElementAtOrDefault(bout.BoutIndex * 2 + (bTop ? 0 : 1));
      }
      if(ReferenceEquals(parentTree, elimTypes.TreeL)) {
        var tt = elimTypes.TreeEFG.GetTableOfSize(4);
        return tt.Bouts.ElementAtOrDefault(bTop ? 0 : 1);
      }
      if(ReferenceEquals(parentTree, elimTypes.TreeMN)) {
        var tt = elimTypes.TreeEFG.GetTableOfSize(8);
        return tt.Bouts.ElementAtOrDefault(bout.BoutIndex * 2 + (bTop ? 0 : 1));
      }
      if(ReferenceEquals(parentTree, elimTypes.TreeO)) {
        var tt = elimTypes.TreeMN.GetTableOfSize(4);
        return tt.Bouts.ElementAtOrDefault(bTop ? 0 : 1);
      }
      return null;
    }
    #endregion

    #region Constants

    /// <summary>
    /// Positions of the trees in the parent round, which follow the AddTree order in
    /// InitializeTrees.
    /// </summary>
    const int kTreeNumABCD = 0;
    const int kTreeNumEFG = 1;
    const int kTreeNumH = 2;
    const int kTreeNumIJ = 3;
    const int kTreeNumK = 4;
    const int kTreeNumL = 5;
    const int kTreeNumMN = 6;
    const int kTreeNumO = 7;
    #endregion
  }
}
