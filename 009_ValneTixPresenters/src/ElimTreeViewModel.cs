/*
 * Builds a display model of an elimination tree as a list of table models indexed by table number,
 * with 0 as the first table. It can be built from a scored tree, from a bare bracket size for an
 * empty bracket, or from a tree with pre-assigned strips. Lookups index that list directly, and
 * GetLastBoutWithComp searches it from the last table back.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
  public class ElimTreeViewModel : ViewModelBase
  {
    public ElimTreeViewModel(EliminationTree tree, ICompetitorNameBuilder nb, IRefereeNameBuilder rnb, Dictionary<EliminationBout, Referee[]> provisionalRefs, bool bOverrideFIE, string overrideConfed)
    {
      ElimType = tree.ParentRound.ElimType;
      TreeNum = tree.TreeNum;
      EntirelyByes = tree.EntirelyByes;
      // Finals notation is used only when the round has no byes.
      UseFinalsNotation = ((Round)tree.ParentRound).NumByes == 0;
      m_tables = new List<TreeTableViewModel>();
      foreach (var table in tree.Tables)
      {
        m_tables.Add(new TreeTableViewModel(this, table, table.TableNum, nb, rnb, provisionalRefs, bOverrideFIE, overrideConfed));
      }
    }

    /// <summary>
    /// An elimination tree where one or more tables are filled with bots, which are represented by nulls
    /// </summary>
    public ElimTreeViewModel(int size)
    {
      ElimType = EliminationType.SingleElim; // Actual tree type won't be known until the brackets are finished, use a placeholder
      TreeNum = 0;
      UseFinalsNotation = true;
      var seedingTables = EliminationTree.BuildSeedTables(size);
      m_tables = new List<TreeTableViewModel>();
      int tableNum = 0;
      // Each pass halves the size with integer division, so size 16 gives tables of 16, 8, 4 and 2
      // numbered 0 to 3, and the loop stops at 1. Only table 0 gets seeds, taken from the last
      // seed table.
      while (size > 1)
      {
        m_tables.Add(new TreeTableViewModel(this, tableNum, size, tableNum == 0 ? seedingTables.Last() : null));
        size = size / 2;
        tableNum++;
      }
    }

    /// <summary>
    /// ElimType, TreeNum, UseFinalsNotation and EntirelyByes keep their default values here.
    /// </summary>
    public ElimTreeViewModel(PreAssignStripsElimTree tree)
    {
      var seeding = EliminationTree.BuildSeedTables(tree.ITables.First().TableSize);
      // After the reverse, seeding[0] is the last table built, which matches the seeds the
      // size-only constructor gives table 0. The seeding list needs at least as many entries as
      // there are tables, or seeding[tn] throws.
      seeding.Reverse();
      m_tables = new List<TreeTableViewModel>();
      int tn = 0;
      ITreeTable prevTable = null;
      foreach (var table in tree.ITables)
      {
        m_tables.Add(new TreeTableViewModel(this, table, prevTable, tn, seeding[tn]));
        ++tn;
        prevTable = table;
      }
    }

    public EliminationType ElimType { get; private set; }
    public int TreeNum { get; private set; }
    public bool UseFinalsNotation { get; private set; }
    public bool EntirelyByes { get; private set; }
    public int NumTables { get { return m_tables.Count; } }

    public int GetTableSize(int tn)
    {
      return m_tables[tn].TableSize;
    }

    public TreeTableViewModel GetTable(int tn)
    {
      return m_tables[tn];
    }

    /// <summary>
    /// Both indices are 0-based, and either one out of range throws.
    /// </summary>
    public ElimBoutViewModel GetTableBout(int tn, int bn)
    {
      return m_tables[tn].Bouts[bn];
    }

    public ElimBoutViewModel GetLastBoutWithComp(long compID)
    {
      // Iterate backwards over tables since we generally want the most recent representative
      for (int tn = m_tables.Count - 1; tn >= 0; tn--)
      {
        // Within a table, the first bout in order that holds the competitor wins.
        var bvm = m_tables[tn].FindBoutWithComp(compID);
        if (bvm != null) return bvm;
      }
      return null;
    }

    public IEnumerable<ElimBoutViewModel> GetActiveBouts()
    {
      // A new list is returned, and each table filters its active bouts at the moment of the call.
      List<ElimBoutViewModel> ret = new List<ElimBoutViewModel>();
      foreach (var table in m_tables)
      {
        ret.AddRange(table.ActiveBouts);
      }
      return ret;
    }

    private List<TreeTableViewModel> m_tables;
  }
}
