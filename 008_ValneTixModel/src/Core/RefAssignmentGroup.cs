/*
 * Pairs a fixed snapshot of competitors with an ordered referee list that callers edit through
 * add, remove, clear and replace calls. Competitors are copied at construction, so later changes
 * to the source sequence do not reach the group. AddReferee skips null and any referee the list
 * already contains by Equals. ReplaceReferee swaps in place, which keeps each referee's position
 * in the list. Parent is set once and is typed as object, so the group does not depend on any
 * particular owner type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class RefAssignmentGroup
    {
        private readonly List<Competitor> m_competitors;
        private readonly List<Referee> m_referees;

        public RefAssignmentGroup(object parent, IEnumerable<Competitor> comps)
        {
            Parent = parent;
            // The copy decouples the group from the caller's sequence.
            m_competitors = new List<Competitor>(comps);
            m_referees = new List<Referee>();
        }

        public int GroupNum
        {
            get;
            set;
        }
        public string StripNum
        {
            get;
            set;
        }
        public int NumBouts
        {
            get;
            set;
        }
        public DateTime? ScheduledTime
        {
            get;
            set;
        }

        public object Parent
        {
            get;
        }
        
        /// <summary>
        /// Both this and AllReferees return the live internal lists, so readers see later edits.
        /// </summary>
        public IEnumerable<Competitor> Competitors
        {
            get { return m_competitors; }
        }
        public int NumCompetitors
        {
            get { return m_competitors.Count; }
        }
        public IEnumerable<Referee> AllReferees
        {
            get { return m_referees; }
        }

        public void AddReferee(Referee r)
        {
            if (r == null)
            {
                return;
            }
            if (!m_referees.Contains(r))
            {
                m_referees.Add(r);
            }
        }

        public void RemoveReferee(Referee r)
        {
            if (r == null)
            {
                return;
            }
            m_referees.Remove(r);
        }

        public void ClearReferees()
        {
            m_referees.Clear();
        }

        /// <summary>
        /// Nothing changes when toReplace is absent or replaceWith is null; a null toReplace simply
        /// finds no match unless the list already holds null.
        /// </summary>
        public void ReplaceReferee(Referee toReplace, Referee replaceWith)
        {
            int index = m_referees.IndexOf(toReplace);
            if ((index != -1) && (replaceWith != null))
            {
                m_referees[index] = replaceWith;
            }
        }

    }
}
