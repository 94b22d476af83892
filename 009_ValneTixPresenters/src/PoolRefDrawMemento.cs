/*
 * Records, for each referee group, its number and a copy of its referee list, along with a draw
 * number and conflict score. RestoreTo later puts those referees back into matching groups.
 */
using ValneTix.Model.Core;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Presenters
{
  public class PoolRefDrawMemento
  {
    public PoolRefDrawMemento(int drawNum, List<RefAssignmentGroup> pools, int score)
    {
      m_pools = new List<PoolDrawInfo>();
      foreach (var pool in pools)
      {
        PoolDrawInfo pdi = new PoolDrawInfo();
        pdi.PoolNum = pool.GroupNum;
        pdi.Referees = new List<Referee>();
        // A new list is used, so later changes to the group's list leave the snapshot as it is,
        // but the Referee objects themselves are shared.
        pdi.Referees.AddRange(pool.AllReferees);
        m_pools.Add(pdi);
      }
      DrawNum = drawNum;
      ConflictScore = score;
    }

    public void RestoreTo(List<RefAssignmentGroup> pools)
    {
      foreach (var pool in pools)
      {
        // Groups are matched by number. Groups with no snapshot entry are left untouched, and
        // SingleOrDefault throws if two entries share a number.
        var pdi = m_pools.SingleOrDefault(p => p.PoolNum == pool.GroupNum);
        if (pdi != null)
        {
          pool.ClearReferees();
          foreach (var b in pdi.Referees)
          {
            pool.AddReferee(b);
          }
        }
      }
    }
  
    public int DrawNum { get; }
    public int ConflictScore { get; }

    private class PoolDrawInfo
    {
      public int PoolNum {get;set;}
      public List<Referee> Referees {get;set;}
    }

    List<PoolDrawInfo> m_pools;
  }
}
