using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Determines optimal pool sizes for a given number of competitors.
    /// </summary>
    public static class PoolSizer
    {
        #region Methods

        /// <summary>
        /// Gets a list of optimal pool set sizes in this round of poolplay
        /// given the specified number of competitors and the pool size constraints.
        /// </summary>
        /// <param name="numCompetitors">Number of competitors to place into pools.</param>
        /// <param name="minSize">Minimum pool size.</param>
        /// <param name="maxSize">Maximum pool size.</param>
        /// <returns>List of pool sizes.</returns>
        public static List<PoolSizeSet> GetPoolSizes(
            int numCompetitors, int minSize, int maxSize)
        {
            List<PoolSizeSet> output = new List<PoolSizeSet>();
            // k is the number of pools tried. A larger k means smaller pools, so the loop stops
            // once the base size drops below minSize.
            for (int k = 1; k <= numCompetitors; k++)
            {
                // Competitors are split as evenly as possible. For example, 23 competitors in k=4
                // pools gives min1=5 and a remainder of 3, so one pool of 5 and three pools of 6.
                int min1 = numCompetitors / k;
                if (min1 < minSize) { break; }
                int max1 = min1 + 1;
                int countOfMin1 = k - (numCompetitors % k);
                int countOfMax1 = numCompetitors % k;
                if (min1 <= maxSize)
                {
                    // Larger pools only occur when there is a remainder, so max1 only has to fit
                    // within maxSize in that case.
                    if (countOfMax1 == 0 || max1 <= maxSize)
                    {
                        // The results come out in ascending order of pool count because k only
                        // increases. When numCompetitors is 0 or below, or minSize is above
                        // numCompetitors, the list is empty.
                        PoolSizeSet sizeSet = new PoolSizeSet(countOfMin1, min1, countOfMax1, max1);
                        output.Add(sizeSet);
                    }
                }
            }
            return output;
        }

        #endregion
    }

    /// <summary>
    /// Represents the optimal pool sizes for a given specific number of competitors.
    /// Pool size sets with fewer pools are preferred over those with more.
    /// </summary>
    public class PoolSizeSet : IComparable<PoolSizeSet>
    {
        #region Properties

        /// <summary>
        /// Gets the number of pools having the first pool size.
        /// </summary>
        public int Pool1Count { get { return m_pool1Count; } }

        /// <summary>
        /// Gets the number of competitors in each pool of the first size.
        /// </summary>
        public int Pool1Size { get { return m_pool1Size; } }

        /// <summary>
        /// Gets the number of pools having the second pool size.
        /// </summary>
        public int Pool2Count { get { return m_pool2Count; } }

        /// <summary>
        /// Gets the number of competitors in each pool of the second size.
        /// </summary>
        public int Pool2Size { get { return m_pool2Size; } }

        /// <summary>
        /// Gets the number of pools which will be laid out in total,
        /// across both sizes.
        /// </summary>
        public int NumPools { get { return m_pool1Count + m_pool2Count; } }

        /// <summary>
        /// Gets the minimum pool size.
        /// </summary>
        public int MinSize
        {
            get
            {
                if (m_pool2Count == 0) { return m_pool1Size; }
                if (m_pool1Count == 0) { return m_pool2Size; }
                return Math.Min(m_pool1Size, m_pool2Size);
            }
        }

        /// <summary>
        /// Gets the maximum pool size.
        /// </summary>
        public int MaxSize
        {
            get
            {
                if (m_pool2Count == 0) { return m_pool1Size; }
                if (m_pool1Count == 0) { return m_pool2Size; }
                return Math.Max(m_pool1Size, m_pool2Size);
            }
        }
        #endregion

        #region Constructors

        [UsedImplicitly]
        protected PoolSizeSet()
        { }

        public PoolSizeSet(int p1Count, int p1Size, int p2Count, int p2Size)
        {
            // The size shared by more pools becomes Pool1. On a tie in count, the larger size goes
            // to Pool1. For example, (1,5,3,6) is stored as 3 pools of 6 and 1 pool of 5.
            if (p1Count > p2Count)
            {
                m_pool1Count = p1Count;
                m_pool1Size = p1Size;
                m_pool2Count = p2Count;
                m_pool2Size = p2Size;
            }
            else if (p1Count < p2Count)
            {
                m_pool1Count = p2Count;
                m_pool1Size = p2Size;
                m_pool2Count = p1Count;
                m_pool2Size = p1Size;
            }
            else
            {
                m_pool1Count = p1Count;
                m_pool2Count = p2Count;
                if (p1Size > p2Size)
                {
                    m_pool1Size = p1Size;
                    m_pool2Size = p2Size;
                }
                else
                {
                    m_pool1Size = p2Size;
                    m_pool2Size = p1Size;
                }
            }
        }

        #endregion

        #region IComparable Implementation

        /// <summary>
        /// Sorts based on which set has fewer total pools.
        /// </summary>
        /// <param name="other">Other pool size set.</param>
        /// <returns>Comparison value (standard IComparable protocol).</returns>
        public int CompareTo(PoolSizeSet other)
        {
            // Fewer pools sort first. Sets with equal NumPools compare as equal no matter what
            // sizes they have.
            return NumPools - other.NumPools;
        }

        #endregion

        #region Private

        private readonly int m_pool1Count;
        private readonly int m_pool1Size;
        private readonly int m_pool2Count;
        private readonly int m_pool2Size;

        #endregion
    }
}
