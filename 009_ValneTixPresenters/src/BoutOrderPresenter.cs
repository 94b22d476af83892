/*
 * Holds a working copy of a pool's competitor list and bout order so a view can switch between a
 * teammate order and a non-teammate order. OnChangeOrder replaces only the working order,
 * consulting the view for limits, confirmation and outcome. Nothing reaches the pool until
 * AcceptChanges writes the competitor list and the chosen order back, and it does that only while
 * the parent round is unfinished.
 */
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
  public class BoutOrderPresenter : UowPresenter
  {
    public BoutOrderPresenter(IBoutOrderView view, IUnitOfWork existingUOW, PoolData pd)
      : base(existingUOW)
    {
      m_view = view;
      m_pool = pd;
      m_competitors = pd.AllCompetitors.ToList();
      m_curOrder = pd.BoutOrder;
    }

    public BoutOrder CurBoutOrder
    {
      get
      {
        return m_curOrder;
      }
    }

    public bool ReadOnly
    {
      get
      {
        return ((Round)m_pool.ParentRound).Finished;
      }
    }

    public List<string> StripNums
    {
      get
      {
        return PoolStripNumParser.ParseStripNums(m_pool.StripNum).ToList();
      }
    }

    /// <summary>
    /// posNum is 1-based: posNum 1 returns m_competitors[0], and 0 or a value above the count makes
    /// the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public Competitor GetPoolCompetitor(int posNum)
    {
      return m_competitors[posNum - 1];
    }

    public bool IsWDX(Competitor c)
    {
      return m_pool.WDXCompetitors.Contains(c);
    }

    public void OnChangeOrder()
    {
      var isWCC = ((Round)m_pool.ParentRound).ParentEvent.Wheelchair != WheelchairCategory.None;

      if (!m_curOrder.IsTeammateOrder) 
      {
        int minTeammateOrderPoolSize = PoolBoutOrders.MinTeammateOrderPoolSize;
        int maxTeammateOrderPoolSize = PoolBoutOrders.MaxTeammateOrderPoolSize;

        // The range check is inclusive at both ends, and wheelchair events are refused whatever
        // their size; the view is given the limits and the wheelchair flag, and the current order
        // stays unchanged.
        if (m_competitors.Count < minTeammateOrderPoolSize || m_competitors.Count > maxTeammateOrderPoolSize || isWCC)
        {
          m_view.AnnounceNoTeammateOrder(minTeammateOrderPoolSize, maxTeammateOrderPoolSize, isWCC);
          return;
        }

        if (m_view.ConfirmChangeToTeammateOrder())
        {
          m_curOrder = PoolBoutOrderer.GetBoutOrder(m_competitors, true, false, 1, m_pool.ParentRound.TeammateType, 0);
          // The orderer can still hand back a non-teammate order after the user confirmed, so the
          // result is checked and the view told.
          if (!m_curOrder.IsTeammateOrder)
          {
            m_view.AnnounceTeammateOrderNotSelected();
          }
        }
      }
      else
      {
        // Leaving a teammate order needs no confirmation, and here the wheelchair flag is passed
        // to the orderer.
        m_curOrder = PoolBoutOrderer.GetBoutOrder(m_competitors, false, isWCC, 1, m_pool.ParentRound.TeammateType, 0);
      }
    }

    public bool AcceptChanges()
    {
      // A finished round rejects the write, and the caller sees false.
      if (ReadOnly) return false;

      m_pool.SetCompetitorOrder(m_competitors);
      m_pool.BoutOrder = m_curOrder;
      return true;
    }

    private BoutOrder m_curOrder;
    private IBoutOrderView m_view;
    private PoolData m_pool;
    private List<Competitor> m_competitors;
  }
}
