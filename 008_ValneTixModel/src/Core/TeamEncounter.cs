/*
 * Models one bout inside a team match and keeps a link to its parent TeamMatch, so it can ask the
 * match which fencers are alternates or reserves. Slot numbers, scores and fencers live in the
 * base class. This class labels a reserve's position "R" instead of its number, and swaps its own
 * sides when the match swaps its teams.
 */
using System;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class TeamEncounter : TeamEncounterBase
    {
        private TeamMatch m_match;

        protected TeamEncounter() { }
        public TeamEncounter(TeamMatch match, int encIndex, int rightNum, int leftNum, EventFencer fencerRight, EventFencer fencerLeft, Guid g)
            : base(encIndex, rightNum, leftNum, fencerRight, fencerLeft, g)
        {
            m_match = match;
        }

        public virtual TeamMatch ParentMatch { get { return m_match; } }

        public virtual bool IsAltRight
        {
            get { return m_fencerRight != null && m_fencerRight == m_match.AlternateRight; }
        }
        public virtual bool IsAltLeft
        {
            get { return m_fencerLeft != null && m_fencerLeft == m_match.AlternateLeft; }
        }

        public override string GetLeftPosition()
        {
            if(!m_match.AllReserves.Contains(m_fencerLeft))
                return m_numLeft.ToString();
            return "R";
        }
        public override string GetRightPosition()
        {
            if(!m_match.AllReserves.Contains(m_fencerRight))
                return m_numRight.ToString();
            return "R";
        }

        /// <summary>
        /// TeamMatch.FixTeamSides calls this on each encounter. Numbers, scores and fencers must
        /// move together, or a score would be credited to the other team.
        /// </summary>
        public virtual void FixTeamSides()
        {
            int tmpI = m_numRight;
            m_numRight = m_numLeft;
            m_numLeft = tmpI;
            tmpI = m_scoreRight;
            m_scoreRight = m_scoreLeft;
            m_scoreLeft = tmpI;

            EventFencer tmpF = m_fencerLeft;
            m_fencerLeft = m_fencerRight;
            m_fencerRight = tmpF;
        }
    }
}
