/*
 * Holds one pool size's template of bout pairings, together with flags for teammate and wheelchair
 * ordering and the chair-strip settings. All values are set once in the constructor and are
 * afterwards only read through getters. GetBoutNum maps two competitor numbers back to that bout's
 * place in the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Represents a set of rules for the order in which bouts
    /// should be fenced in a pool.  Serves a template for
    /// creating PoolBoutSet's for pools of this size.
    /// </summary>
    public class BoutOrder
    {
        #region Constructors

        /// <summary>
        /// The bouts array is kept by reference, not copied, so later changes to the caller's array
        /// show up in Bouts and GetBoutNum. Both strip start indexes default to 0.
        /// </summary>
        public BoutOrder(int id, int poolSize, PoolBoutPair[] bouts, 
            bool bUseTeamOrder, bool bWheelchair, int numChairStrips,
            int indexStartStrip2 = 0, int indexStartStrip3 = 0)
        {
            m_id = id;
            m_size = poolSize;
            m_bouts = bouts;
            m_bTeammateOrder = bUseTeamOrder;
            m_bWheelchair = bWheelchair;
            m_numChairStrips = numChairStrips;
            m_indexStartStrip2 = indexStartStrip2;
            m_indexStartStrip3 = indexStartStrip3;
        }

        #endregion

        #region Properties

        public int ID
        {
            get { return m_id; }
        }

        public int PoolSize
        {
            get { return m_size; }
        }

        public IEnumerable<PoolBoutPair> Bouts
        {
            get { return m_bouts; }
        }

        public bool IsTeammateOrder
        {
            get { return m_bTeammateOrder; }
        }

        public bool IsWheelchairOrder
        {
            get { return m_bWheelchair; }
        }

        public int NumChairStrips
        {
            get { return m_numChairStrips; }
        }

        public int IndexStartStrip2
        {
            get { return m_indexStartStrip2; }
        }

        public int IndexStartStrip3
        {
            get { return m_indexStartStrip3; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A pair matches with its numbers in either order, so (3,1) finds a pair stored as (1,3).
        /// The result is 1-based: a match at array index 4 gives bout 5.
        /// </summary>
        public int GetBoutNum(int c1, int c2)
        {
            PoolBoutPair found = m_bouts.FirstOrDefault(b =>
                (b.CompetitorNum1 == c1 && b.CompetitorNum2 == c2) ||
                (b.CompetitorNum1 == c2 && b.CompetitorNum2 == c1));
            return Array.IndexOf(m_bouts, found) + 1;
        }

        #endregion

        #region Private

        private int m_id;
        private int m_size;
        private PoolBoutPair[] m_bouts;
        private bool m_bTeammateOrder;
        private bool m_bWheelchair;
        private int m_numChairStrips;
        private int m_indexStartStrip2;
        private int m_indexStartStrip3;

        #endregion
    }
}
