/*
 * Fills pools in contiguous blocks rather than spreading seeds across them. The first Pool1Count
 * pools each take Pool1Size consecutive competitors from the front of the ordered list, and any
 * remaining competitors fill Pool2Size blocks starting at pool Pool1Count. One log line is written
 * per phase, and bTopSeedInLargestPool is not read.
 */
using ValneTix.Common;
using JetBrains.Annotations;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core
{
    public class GroupedPoolSnaker : IPoolSnaker
    {
        private readonly PoolSizeSet m_sizeSet;
        private readonly List<string> m_layoutLog;

        public GroupedPoolSnaker(PoolSizeSet ss, List<string> log)
        {
            m_sizeSet = ss;
            m_layoutLog = log;
        }

        public void PlaceCompetitors(List<Competitor> allComps, TemporaryPool[] pools, bool bTopSeedInLargestPool)
        {
            // For example, with Pool1Size 7 and Pool1Count 2, index is 14: competitors 0–6 go to
            // pool 0 and 7–13 to pool 1. allComps must hold at least this many entries.
            int index = m_sizeSet.Pool1Size * m_sizeSet.Pool1Count;
            m_layoutLog.Add(string.Format(StringRepository.GetString(StringCode.GroupedSnakerFirst), index, m_sizeSet.Pool1Count, m_sizeSet.Pool1Size));
            int i = 0;
            for (; i < index; ++i)
            {
                int poolIndex = i / m_sizeSet.Pool1Size;
                pools[poolIndex].AddCompetitor(allComps[i]);
            }
            // Continuing the example with Pool2Size 6, competitor 14 goes to (14-14)/6+2 = pool 2,
            // and competitor 20 goes to pool 3.
            if (i < allComps.Count)
            {
                int size = m_sizeSet.Pool2Size * m_sizeSet.Pool2Count;
                m_layoutLog.Add(string.Format(StringRepository.GetString(StringCode.GroupedSnakerRest), size, m_sizeSet.Pool2Count, m_sizeSet.Pool2Size));
                for (; i < allComps.Count; ++i)
                {
                    int poolIndex = (i - index) / m_sizeSet.Pool2Size + m_sizeSet.Pool1Count;
                    pools[poolIndex].AddCompetitor(allComps[i]);
                }
            }
        }
    }
}
