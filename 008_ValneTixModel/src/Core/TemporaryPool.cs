using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A pool which exists only in memory and isn't
    /// saved to the database.
    /// </summary>
    public class TemporaryPool : FTEntity, IPool
    {
        #region Constructors

        [UsedImplicitly]
        protected TemporaryPool()
        { }

        /// <summary>
        /// Initializes a new pool, of max size, containing no fencers.
        /// </summary>
        /// <param name="pr">Parent pool round.</param>
        /// <param name="maxSize">Max size of the pool.</param>
        /// <param name="poolNum">Pool number.</param>
        public TemporaryPool(
            PoolRound pr, int maxSize, int poolNum)
        {
            m_parentRound = pr;
            m_poolNum = poolNum;
            // The list is filled with maxSize nulls, so MaxSize counts slots rather than fencers,
            // and AddCompetitor fills the first empty slot.
            m_competitors = new List<Competitor>(maxSize);
            for (int k = 0; k < maxSize; k++)
            {
                m_competitors.Add(null);
            }
        }

        /// <summary>
        /// Initializes a pool containing the competitors in the particular list.
        /// </summary>
        /// <param name="pr">Parent pool round.</param>
        /// <param name="inList">Initial fencers in the pool.</param>
        /// <param name="poolNum">Pool number.</param>
        public TemporaryPool(
            PoolRound pr, IEnumerable<Competitor> inList, int poolNum)
        {
            m_parentRound = pr;
            m_poolNum = poolNum;
            // The list is copied from inList and may include nulls, which then count toward
            // MaxSize.
            m_competitors = new List<Competitor>(inList);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the parent pool round to which this pool belongs.
        /// </summary>
        public virtual PoolRound ParentRound
        {
            get { return m_parentRound; }
        }

        /// <summary>
        /// Gets the maximum number of fencers to be allowed in
        /// this pool.
        /// </summary>
        public virtual int MaxSize
        {
            get { return m_competitors.Count; }
        }

        /// <summary>
        /// Gets the current number of fencers in the pool.
        /// </summary>
        public virtual int CurSize
        {
            get
            {
                return m_competitors.Count(c => c != null);
            }
        }

        /// <summary>
        /// Gets all fencers in this pool by the OriginalPoolSlot.
        /// </summary>
        public virtual IList<Competitor> CompetitorsWithPossibleNulls
        {
            get { return m_competitors; }
        }

        /// <summary>
        /// Gets all (non-empty) fencers in this pool.
        /// </summary>
        public virtual IEnumerable<Competitor> AllCompetitors
        {
            get
            {
                return m_competitors.Where(c => c != null).ToList();
            }
        }

        /// <summary>
        /// Gets all fencers in this pool
        /// who are currently active.
        /// </summary>
        public virtual IEnumerable<Competitor> ActiveCompetitors
        {
            get
            {
                // There is no separate active state kept here, so every non-null fencer counts as
                // active.
                return AllCompetitors;
            }
        }

        /// <summary>
        /// Gets the number identifying this pool in the round.
        /// </summary>
        public virtual int PoolNum
        {
            get { return m_poolNum; }
        }

        /// <summary>
        /// Gets/sets whether or not team order is used to fence
        /// bouts in this pool.
        /// </summary>
        public virtual bool UseTeamOrder
        {
            get
            {
                return m_bUseTeamOrder;
            }
            set
            {
                if (m_bUseTeamOrder != value)
                {
                    m_bUseTeamOrder = value;
                    // m_lastChange is stamped only when the value actually changes. Assigning the
                    // same value again leaves LastChange as it was.
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Gets/inits the strip number on which
        /// this pool will fence.
        /// </summary>
        public virtual string StripNum
        {
            get { return m_strip; }
            set 
            {
                if (m_strip != value)
                {
                    // Checking for a change compares the raw value, but the stored value is
                    // clamped to 250 characters. A value over 250 characters therefore differs
                    // each time it is set and stamps the time again. value must not be null.
                    m_strip = value.ClampLength(250);
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Gets/inits the time at which this pool is to
        /// fence.
        /// </summary>
        public virtual DateTime? ScheduledTime
        {
            get { return m_scheduledTime; }
            set 
            {
                if (m_scheduledTime != value)
                {
                    m_scheduledTime = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Gets/inits the first referee assigned to referee
        /// bouts in this pool.
        /// </summary>
        public virtual Referee Referee1
        {
            get { return m_referee1; }
            set 
            {
                if (m_referee1 != value)
                {
                    m_referee1 = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Gets/inits the second referee assigned to referee
        /// bouts in this pool.
        /// </summary>
        public virtual Referee Referee2
        {
            get { return m_referee2; }
            set
            {
                if (m_referee2 != value)
                {
                    m_referee2 = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Returns the slot number (row number) of the specified competitor
        /// or -1 if the competitor is not in this pool.
        /// </summary>
        /// <param name="c">Fencer to find.</param>
        /// <returns>Fencer's row number or -1 if the fencer is not here.</returns>
        public virtual int GetSlot(Competitor c)
        {
            return m_competitors.IndexOf(c);
        }

        /// <summary>
        /// Accesses a fencer by pool ranking number.
        /// Note that fencers who never fenced in the pool (original row position steal)
        /// have pool rankings > size of the pool.
        /// </summary>
        /// <param name="index">Index of the fencer to access.</param>
        /// <returns>The desired fencer.</returns>
        public virtual Competitor this[int index]
        {
            get
            {
                // Don't return anything after...
                if (index >= m_competitors.Count) { return null; }
                return m_competitors[index];
            }
            set
            {
                if (m_competitors[index] != value)
                {
                    m_competitors[index] = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Adds a new fencer to the pool, in the first available (blank) row.
        /// </summary>
        /// <param name="c">Fencer to add.</param>
        public virtual void AddCompetitor(Competitor c)
        {
            // When no slot is null, the fencer is silently not added.
            for (int k = 0; k < m_competitors.Count; k++)
            {
                if (m_competitors[k] == null)
                {
                    m_competitors[k] = c;
                    m_lastChange = DateTime.UtcNow;
                    break;
                }
            }
        }

        /// <summary>
        /// Swaps an existing fencer in the pool for
        /// another new fencer...(ranking is irrelevant for this situation).
        /// </summary>
        /// <param name="curComp">Fencer to remove.</param>
        /// <param name="newComp">Fencer to add.</param>
        public virtual void SwapCompetitors(Competitor curComp, Competitor newComp)
        {
            for (int k = 0; k < m_competitors.Count; k++)
            {
                if (m_competitors[k] == curComp)
                {
                    m_competitors[k] = newComp;
                    m_lastChange = DateTime.UtcNow;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes a fencer from the snake, returning the object
        /// that was removed.  If the fencer isn't in the snake, returns null.
        /// </summary>
        /// <param name="compID">ID of the fencer to remove.</param>
        /// <returns>Fencer that was removed.</returns>
        public virtual Competitor RemoveCompetitor(long compID)
        {
            foreach (Competitor c in m_competitors)
            {
                if (c != null && c.ID == compID)
                {
                    // Removing the entry shrinks the list and so lowers MaxSize; the slot is not
                    // just set to null. Returning right away keeps the foreach from continuing
                    // over the changed list.
                    m_competitors.Remove(c);
                    m_lastChange = DateTime.UtcNow;
                    return c;
                }
            }

            return null;
        }

        /// <summary>
        /// Inserts the specified fencer at the specified position in the pool.
        /// Only use this when recombining two pools (e.g., see MergePools in SharkPoolSnaker)
        /// because nulls appearing in the middle of a list of competitors when the pool
        /// order is serialized will cause issues. (E.g. Prints overlapping fencer names).
        /// </summary>
        /// <param name="c">Competitor to insert.</param>
        /// <param name="pos">Position in the insertion list.</param>
        public virtual void InsertCompetitor(Competitor c, int pos)
        {
            if (pos >= m_competitors.Count)
            {
                // A position at or past the end appends, so the list grows rather than leaving
                // gaps.
                m_competitors.Add(c);
            }
            else
            {
                m_competitors.Insert(pos, c);
            }
            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Removes all null entries from the fencer list, removing
        /// all empty spaces in the pool.
        /// </summary>
        public virtual void RemoveNullCompetitors()
        {
            List<Competitor> real = (from c in m_competitors
                                     where c != null
                                     select c).ToList();
            // The old list is cleared before the field is replaced. Any caller still holding
            // CompetitorsWithPossibleNulls sees it become empty instead of the new list.
            m_competitors.Clear();
            m_competitors = real;
            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Sets or clears the team order boolean as appropriate for this pool.
        /// </summary>
        public virtual void SetInitialTeamOrderFlag(
            AffiliationType atype)
        {
            // The counts come in sorted by value, so index 0 is assumed to be the largest
            // affiliation.
            ValueSortedDictionary<IAffiliation, int> affilCounts =
                (atype == AffiliationType.Club) ?
                CompetitorListUtil.GetClubCounts(m_competitors, false) :
                CompetitorListUtil.GetCountryCounts(m_competitors);

            if (affilCounts.Count > 0)
            {
                // Team order is turned off only when one affiliation holds more than half the
                // pool, using integer division. For example, in a pool of 6, 4 clubmates turn it
                // off but 3 do not.
                if (affilCounts.GetByIndex(0) > (m_competitors.Count / 2))
                {
                    m_bUseTeamOrder = false;
                }
                else
                {
                    m_bUseTeamOrder = true;
                }
                // Option for 7.
                if (affilCounts.GetByIndex(0) == 4 && m_competitors.Count == 7)
                {
                    m_bUseTeamOrder = true;
                }
                // The flag is written directly, not through UseTeamOrder, so the time is stamped
                // even when nothing changed. With no affiliation counts, the flag and the time
                // stay as they were.
                m_lastChange = DateTime.UtcNow;
            }
        }

        public virtual DateTime LastChange => m_lastChange;

        #endregion

        #region Private

        // Backing Fields
        private PoolRound m_parentRound;
        private int m_poolNum;
        private bool m_bUseTeamOrder;
        private string m_strip = "";
        private DateTime? m_scheduledTime;
        private Referee m_referee1;
        private Referee m_referee2;
        private DateTime m_lastChange = DateTime.UtcNow;
        private IList<Competitor> m_competitors;

        #endregion
    }
}
