using System;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// There are 9 types of team bouts, defined by DiscreteBoutType.  Poorly 
    /// designed but too late now.  What we wish is there were separate Scores
    /// classes for each type - it would have been much nicer.  Or something
    /// that derives from BoutScore.  But wasted time.
    ///
    /// type               reserve  subs  order
    ///
    /// SingleRoundRobin   no       no    initial name order
    /// Hyphenated         no       no    matchups from assigned order
    /// DoubleHyphenated   no       no    matchups from assigned order
    /// Capped             (2)      no    Winner stays until needs sub?  home-away
    /// CappedS            (2)      no    winner stays until needs sub
    /// MultiBout          (2)      no    Same as RR?
    /// RoundRobinR        1        yes   assigned order, but swap with reserve after buzzer once
    /// RoundRobinRR       2        yes   assigned order, but swap with reserve after buzzer
    /// DoubleRoundRobin   no       no    initial and reverse name order
    /// </summary>
    public class DiscreteBoutTeamEncounter : TeamEncounterBase
    {
        /// <summary>
        /// Encounter scores belong to this object and SetScores copies the given values into them,
        /// so callers keep their own BoutScore instances.
        /// </summary>
        private DiscreteBoutTeamMatch m_match;
        private BoutScore m_boutScoreLeft = new BoutScore();
        private BoutScore m_boutScoreRight = new BoutScore();

        // For database
        protected DiscreteBoutTeamEncounter()
        {
        }

        public DiscreteBoutTeamEncounter(DiscreteBoutTeamMatch match, int encIndex, int rightNum, int leftNum, EventFencer fencerRight, EventFencer fencerLeft, Guid g)
            : base(encIndex, rightNum, leftNum, fencerRight, fencerLeft, g)
        {
            m_match = match;
        }

        public virtual DiscreteBoutTeamMatch ParentMatch
        {
            get { return m_match; }
        }

        public override BoutScore BoutScoreLeft
        {
            get { return m_boutScoreLeft; }
        }

        public override BoutScore BoutScoreRight
        {
            get { return m_boutScoreRight; }
        }

        /// <summary>
        /// Both scores are copied before one change is recorded, so the change covers both sides
        /// together.
        /// </summary>
        public virtual void SetScores(BoutScore leftScore, BoutScore rightScore)
        {
            m_boutScoreLeft.Set(leftScore);
            m_boutScoreRight.Set(rightScore);
            RecordChange(true);
        }

        public virtual void ClearScores()
        {
            m_boutScoreLeft.Clear();
            m_boutScoreRight.Clear();
            RecordChange(true);
        }

        /// <summary>
        /// One determined side is enough to count as having scores.
        /// </summary>
        public override bool HasScores
        {
            get
            {
                return !m_boutScoreLeft.Undetermined || !m_boutScoreRight.Undetermined;
            }
        }

        /// <summary>
        /// A left fencer who is one of the match's reserves is shown as "R" in place of the
        /// position number.
        /// </summary>
        public override string GetLeftPosition()
        {
            if (!m_match.AllReserves.Contains(m_fencerLeft))
                return m_numLeft.ToString();
            else
                return "R";
        }

        /// <summary>
        /// A right fencer who is one of the match's reserves is shown as "R" in place of the
        /// position number.
        /// </summary>
        public override string GetRightPosition()
        {
            if (!m_match.AllReserves.Contains(m_fencerRight))
                return m_numRight.ToString();
            else
                return "R";
        }

    }
}
