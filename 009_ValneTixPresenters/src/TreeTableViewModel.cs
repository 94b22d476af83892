/*
 * Holds one table of an elimination tree display as a list of bout models in table order. It can
 * be built from a scored table, from a bare size with optional seeds, or from a pre-assigned
 * table, in which case table 1 marks slots fed by bye bouts. The model offers a lookup by
 * competitor ID and filtered views of the bouts.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
  public class TreeTableViewModel : ViewModelBase 
  {
    public TreeTableViewModel(ElimTreeViewModel tree, TreeTable table, int tableNum, ICompetitorNameBuilder nb, IRefereeNameBuilder rnb, Dictionary<EliminationBout, Referee[]> provisionalRefs, bool bOverrideFIE, string overrideConfed)
    {
      Tree = tree;
      TableNum = tableNum;
      TableSize = table.TableSize;
      Bouts = new List<ElimBoutViewModel>();
      foreach (EliminationBout eb in table.Bouts)
      {
        // provRefs is null when no dictionary is given or when this bout has no entry in it.
        var provRefs = provisionalRefs == null ? null : (provisionalRefs.ContainsKey(eb) ? provisionalRefs[eb] : null);
        Bouts.Add(new ElimBoutViewModel(this, table.ParentTree.TreeNum, table.TableNum, eb, nb, rnb, provisionalRefs == null ? null : provRefs, bOverrideFIE, overrideConfed));
      }
    }

    /// <summary>
    /// Create an empty, unscored table. In some cases, one or more bouts will be a bot, so no competitor can be assigned initially
    /// </summary>
    public TreeTableViewModel(ElimTreeViewModel tree, int tableNum, int size, int[] seeds)
    {
      Tree = tree;
      TableNum = tableNum;
      TableSize = size;
      // Seeds are read in pairs: bout bn takes seeds[2bn] for the top and seeds[2bn+1] for the
      // bottom, so size 16 gives 8 bouts, and bout 1 uses seeds[2] and seeds[3]. seeds must then
      // have at least size entries.
      int numBouts = size / 2;
      Bouts = new List<ElimBoutViewModel>();

      for (int bn = 0; bn < numBouts; bn++)
      {
        string ts = seeds == null ? string.Empty : seeds[bn * 2].ToString();
        string bs = seeds == null ? string.Empty : seeds[bn * 2 + 1].ToString();
        Bouts.Add(new ElimBoutViewModel(this, tree.TreeNum, tableNum, bn, ts, bs));
      }
    }

    /// <summary>
    /// For table > 0, populate the blank fields with bot acronyms
    /// </summary>
    public TreeTableViewModel(ElimTreeViewModel tree, ITreeTable table, ITreeTable prevTable, int tableNum, int[] seeds)
    {
      Tree = tree;
      TableNum = tableNum;
      TableSize = table.TableSize;
      Bouts = new List<ElimBoutViewModel>();
      int pos = 0;
      foreach (var eb in table.IBouts)
      {
        string ts = seeds == null ? string.Empty : seeds[pos * 2].ToString();
        string bs = seeds == null ? string.Empty : seeds[pos * 2 + 1].ToString();
        var evm = new ElimBoutViewModel(this, 0, tableNum, eb, pos, ts, bs);
        Bouts.Add(evm);
        // Only table 1 looks back. Bout pos is fed by bouts 2pos and 2pos+1 of prevTable, so pos 2
        // checks previous bouts 4 and 5. A bye on either side of a feeder sets that slot to a
        // blank competitor, and prevTable must be non-null here.
        if (tableNum == 1)
        {
          var topBout = prevTable.IBouts.ElementAt(pos * 2);
          if (topBout.TopBye || topBout.BottomBye)
          {
            evm.TopCompetitor = new CompetitorViewModel(); // set to bot
          }
          var bottomBout = prevTable.IBouts.ElementAt((pos * 2) + 1);
          if (bottomBout.TopBye || bottomBout.BottomBye)
          {
            evm.BottomCompetitor = new CompetitorViewModel(); // set to bot
          }
        }
        pos += 1;
      }
    }

    public ElimBoutViewModel FindBoutWithComp(long compID)
    {
      // The first bout in table order whose top or bottom competitor has the ID is returned; null
      // means no match.
      foreach (var b in Bouts)
      {
        if (b.TopCompetitor != null && b.TopCompetitor.ID == compID) return b;
        if (b.BottomCompetitor != null && b.BottomCompetitor.ID == compID) return b;
      }
      return null;
    }

    public IEnumerable<ElimBoutViewModel> AllBouts { get { return Bouts; } }
    /// <summary>
    /// ActiveBouts and UnprintedBouts build a new filtered list on each get, while AllBouts exposes
    /// the live Bouts list.
    /// </summary>
    public IEnumerable<ElimBoutViewModel> ActiveBouts { get { return Bouts.Where(b => b.IsActive).ToList(); } }
    public IEnumerable<ElimBoutViewModel> UnprintedBouts { get { return Bouts.Where(b => !b.Printed).ToList(); } }

    public ElimTreeViewModel Tree { get; private set; }
    public int TableSize { get; private set; }
    public int TableNum { get; private set; }

    public List<ElimBoutViewModel> Bouts { get; private set; }
  }
}
