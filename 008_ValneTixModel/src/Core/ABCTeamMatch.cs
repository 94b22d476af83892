/*
 * Holds one three-bout team match between two teams, with a fencer slot and a score slot per team
 * for each of the spots A, B and C, plus a per-spot flag marking it as not fenced. Every mutator
 * that actually changes a value stamps m_lastChange with the current UTC time and calls
 * RecordChange(true) on the parent bout, so the bout hears of each edit. The score slots stay null
 * until SetDefaults creates them or the database fills them, so SetDefaults must run before
 * ClearMatchScores, Completed, GetScores or the tallies. Spot-ordered reads list C first, then B,
 * then A. Touch totals skip spots flagged as not fenced.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// ABC TeamMatches have 3 fixed spots, A, B and C.  We enforce this in managing score objects.
    /// </summary>
    public class ABCTeamMatch : FTEntity, ITeamMatch
    {
        /// <summary>
        /// Set once at construction, then refreshed by every mutator that changes something;
        /// LastChange exposes it.
        /// </summary>
        private DateTime m_lastChange = DateTime.UtcNow;
        private Bout m_bout;
        private Team m_team1;
        private Team m_team2;
        private int m_quickID;
        private bool m_bTeam1OnLeft;

        /// <summary>
        /// One fencer per team per spot; the digit is the team (1 or 2) and the letter the spot.
        /// Setting a spot's NotFenced flag to true nulls both of its fencers.
        /// </summary>
        private EventFencer m_fencer1A;
        private EventFencer m_fencer1B;
        private EventFencer m_fencer1C;
        private EventFencer m_fencer2A;
        private EventFencer m_fencer2B;
        private EventFencer m_fencer2C;

        /// <summary>
        /// Score slots, named like the fencer slots. They start null and must be filled by
        /// SetDefaults, the setters or the database before they are read.
        /// </summary>
        private BoutScore m_score1A;
        private BoutScore m_score1B;
        private BoutScore m_score1C;
        private BoutScore m_score2A;
        private BoutScore m_score2B;
        private BoutScore m_score2C;

        /// <summary>
        /// When a spot's flag is true, that spot counts as done in Completed and adds nothing to
        /// the touch totals.
        /// </summary>
        private bool m_bNotFencedA;
        private bool m_bNotFencedB;
        private bool m_bNotFencedC;

        // For database
        protected ABCTeamMatch()
        {
        }

        /// <summary>
        /// Leaves every fencer and score slot null, so SetDefaults is needed before scores are
        /// used. The bout passed in receives every later change notice, so it must not be null if
        /// any setter will run.
        /// </summary>
        public ABCTeamMatch(Team t1, Team t2, Bout bout, int quickID)
        {
            m_team1 = t1;
            m_team2 = t2;
            m_bout = bout;
            m_quickID = quickID;
        }

        /// <summary>
        /// Replaces all six scores with new BoutScore objects rather than clearing them, so any
        /// array from an earlier GetScores call no longer points at the match's scores. The
        /// bRandomSide argument is not read here.
        /// </summary>
        public virtual void SetDefaults(bool bRandomSide)
        {
            m_fencer1A = null;
            m_fencer1B = null;
            m_fencer1C = null;
            m_fencer2A = null;
            m_fencer2B = null;
            m_fencer2C = null;
            m_score1A = new BoutScore();
            m_score1B = new BoutScore();
            m_score1C = new BoutScore();
            m_score2A = new BoutScore();
            m_score2B = new BoutScore();
            m_score2C = new BoutScore();
            m_bNotFencedB = false;
            m_bNotFencedC = false;
            m_bNotFencedA = false;

            m_lastChange = DateTime.UtcNow;
            // The parent bout is notified even when nothing was set before, so a reset always
            // counts as a change.
            m_bout.RecordChange(true);
        }

        /// <summary>
        /// Clears the existing score objects in place, which keeps earlier GetScores arrays
        /// pointing at live data. Fencer assignments are left as they are. It throws if the scores
        /// are still null.
        /// </summary>
        public virtual void ClearMatchScores()
        {
            m_score1A.Clear();
            m_score1B.Clear();
            m_score1C.Clear();
            m_score2A.Clear();
            m_score2B.Clear();
            m_score2C.Clear();
            m_bNotFencedB = false;
            m_bNotFencedC = false;
            m_bNotFencedA = false;

            m_lastChange = DateTime.UtcNow;
            m_bout.RecordChange(true);
        }

        public virtual Bout ParentBout
        {
            get { return m_bout; }
        }

        /// <summary>
        /// Encounter 0 is slot C, 1 is slot B, and any other index is slot A, matching the order
        /// GetScores uses. When team 1 is on the left, team 1's fencer goes in the left-hand
        /// place.
        /// </summary>
        public virtual ITeamEncounter GetEncounter(int index)
        {
            EventFencer fRight;
            EventFencer fLeft;
            if (index == 0)
            {
                fRight = m_bTeam1OnLeft ? m_fencer1C : m_fencer2C;
                fLeft = m_bTeam1OnLeft ? m_fencer2C : m_fencer1C;
            }
            else if (index == 1)
            {
                fRight = m_bTeam1OnLeft ? m_fencer1B : m_fencer2B;
                fLeft = m_bTeam1OnLeft ? m_fencer2B : m_fencer1B;
            }
            else
            {
                fRight = m_bTeam1OnLeft ? m_fencer1A : m_fencer2A;
                fLeft = m_bTeam1OnLeft ? m_fencer2A : m_fencer1A;
            }

            // The match keeps no reference to what it returns: each call builds a new encounter
            // with a null parent and Guid.Empty, so changes made to it are not stored here.
            return new TeamEncounter(null, index, 0, 0, fLeft, fRight, Guid.Empty);
        }

        public virtual int GetFencerPosition(EventFencer f)
        {
            return 0;
        }

        public virtual Team TeamLeft
        {
            get
            {
                return m_team2;
            }
        }

        public virtual Team TeamRight
        {
            get
            {
                return m_team1;
            }
        }

        public virtual Team Team1
        {
            get { return m_team1; }
        }

        public virtual Team Team2
        {
            get { return m_team2; }
        }

        public virtual int QuickID
        {
            get { return m_quickID; }
        }

        public virtual bool Team1OnLeft
        {
            get { return m_bTeam1OnLeft; }
            set
            {
                // Only a real change stamps the time and notifies the bout, so setting the same
                // side twice causes one notice, not two.
                if (m_bTeam1OnLeft != value)
                {
                    m_bTeam1OnLeft = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        /// <summary>
        /// A spot is done when it is flagged not fenced or when both of its scores are determined;
        /// the match is complete only when all three spots are done. For example, A and B scored
        /// and C flagged not fenced gives true; C left undetermined and not flagged gives false.
        /// </summary>
        public virtual bool Completed
        {
            get
            {
                return (m_bNotFencedA || (!m_bNotFencedA && !m_score1A.Undetermined && !m_score2A.Undetermined)) &&
                    (m_bNotFencedB || (!m_bNotFencedB && !m_score1B.Undetermined && !m_score2B.Undetermined)) &&
                    (m_bNotFencedC || (!m_bNotFencedC && !m_score1C.Undetermined && !m_score2C.Undetermined));
            }
        }

        public virtual bool AnyFencersSet
        {
            get
            {
                return Completed;
            }
        }

        public virtual bool DidSideDraw
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The competitor is compared with team 1 by reference. Any other competitor, including one
        /// not in this match, gets team 2's scores. Index 0 is spot C, 1 is B and 2 is A, the same
        /// order GetEncounter uses.
        /// </summary>
        public virtual BoutScore[] GetScores(Competitor c)
        {
            BoutScore[] s = new BoutScore[3];
            if (c == m_team1)
            {
                s[0] = m_score1C;
                s[1] = m_score1B;
                s[2] = m_score1A;
            }
            else
            {
                s[0] = m_score2C;
                s[1] = m_score2B;
                s[2] = m_score2A;
            }
            return s;
        }

        public virtual IEnumerable<EventFencer> AllReserves
        {
            get
            {
                return new List<EventFencer>();
            }
        }

        public virtual IEnumerable<EventFencer> LeftReserves
        {
            get
            {
                return new List<EventFencer>();
            }
        }

        public virtual IEnumerable<EventFencer> RightReserves
        {
            get
            {
                return new List<EventFencer>();
            }
        }

        /// <summary>
        /// Every fencer and score setter below follows this pattern: it compares with != and, only
        /// on a difference, stores the value, stamps the time and notifies the parent bout.
        /// </summary>
        public virtual EventFencer Fencer1A
        {
            get
            {
                return m_fencer1A;
            }
            set
            {
                if (m_fencer1A != value)
                {
                    m_fencer1A = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual EventFencer Fencer1B
        {
            get
            {
                return m_fencer1B;
            }
            set
            {
                if (m_fencer1B != value)
                {
                    m_fencer1B = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual EventFencer Fencer1C
        {
            get
            {
                return m_fencer1C;
            }
            set
            {
                if (m_fencer1C != value)
                {
                    m_fencer1C = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }
        
        public virtual EventFencer Fencer2A
        {
            get
            {
                return m_fencer2A;
            }
            set
            {
                if (m_fencer2A != value)
                {
                    m_fencer2A = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual EventFencer Fencer2B
        {
            get
            {
                return m_fencer2B;
            }
            set
            {
                if (m_fencer2B != value)
                {
                    m_fencer2B = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual EventFencer Fencer2C
        {
            get
            {
                return m_fencer2C;
            }
            set
            {
                if (m_fencer2C != value)
                {
                    m_fencer2C = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score1A
        {
            get
            {
                return m_score1A;
            }
            set
            {
                if (m_score1A != value)
                {
                    m_score1A = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score1B
        {
            get
            {
                return m_score1B;
            }
            set
            {
                if (m_score1B != value)
                {
                    m_score1B = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score1C
        {
            get
            {
                return m_score1C;
            }
            set
            {
                if (m_score1C != value)
                {
                    m_score1C = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score2A
        {
            get
            {
                return m_score2A;
            }
            set
            {
                if (m_score2A != value)
                {
                    m_score2A = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score2B
        {
            get
            {
                return m_score2B;
            }
            set
            {
                if (m_score2B != value)
                {
                    m_score2B = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual BoutScore Score2C
        {
            get
            {
                return m_score2C;
            }
            set
            {
                if (m_score2C != value)
                {
                    m_score2C = value;
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Setting the flag to true wipes the spot: both fencers become null and both scores become
        /// new BoutScore objects, replacing the old instances. Setting it back to false restores
        /// nothing; the slot stays empty until set again.
        /// </summary>
        public virtual bool NotFencedA
        {
            get { return m_bNotFencedA; }
            set
            {
                if (m_bNotFencedA != value)
                {
                    m_bNotFencedA = value;
                    if (value)
                    {
                        m_fencer1A = null;
                        m_fencer2A = null;
                        m_score1A = new BoutScore();
                        m_score2A = new BoutScore();
                    }
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual bool NotFencedB
        {
            get { return m_bNotFencedB; }
            set
            {
                if (m_bNotFencedB != value)
                {
                    m_bNotFencedB = value;
                    if (value)
                    {
                        m_fencer1B = null;
                        m_fencer2B = null;
                        m_score1B = new BoutScore();
                        m_score2B = new BoutScore();
                    }
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        public virtual bool NotFencedC
        {
            get { return m_bNotFencedC; }
            set
            {
                if (m_bNotFencedC != value)
                {
                    m_bNotFencedC = value;
                    if (value)
                    {
                        m_fencer1C = null;
                        m_fencer2C = null;
                        m_score1C = new BoutScore();
                        m_score2C = new BoutScore();
                    }
                    m_lastChange = DateTime.UtcNow;
                    m_bout.RecordChange(true);
                }
            }
        }

        /// <summary>
        /// Counts the Victory flags on the chosen team's three scores. As in GetScores, a
        /// competitor that is not team 1 by reference is counted as team 2.
        /// </summary>
        public virtual int GetNumVictories(Competitor c)
        {
            int vics = 0;
            if (c == m_team1)
            {
                if (m_score1A.Victory)
                    vics++;
                if (m_score1B.Victory)
                    vics++;
                if (m_score1C.Victory)
                    vics++;
            }
            else
            {
                if (m_score2A.Victory)
                    vics++;
                if (m_score2B.Victory)
                    vics++;
                if (m_score2C.Victory)
                    vics++;
            }
            return vics;
        }

        /// <summary>
        /// Sums the chosen team's own scores over the spots that are not flagged. For example, team
        /// 1 scoring A=5, B=3, C=4 with C flagged not fenced gives 5 + 3 = 8.
        /// </summary>
        public virtual int GetTouchesScored(Competitor c)
        {
            int ts = 0;
            if (c == m_team1)
            {
                if (!m_bNotFencedA)
                    ts += m_score1A.Score;
                if (!m_bNotFencedB)
                    ts += m_score1B.Score;
                if (!m_bNotFencedC)
                    ts += m_score1C.Score;
            }
            else
            {
                if (!m_bNotFencedA)
                    ts += m_score2A.Score;
                if (!m_bNotFencedB)
                    ts += m_score2B.Score;
                if (!m_bNotFencedC)
                    ts += m_score2C.Score;
            }
            return ts;
        }

        /// <summary>
        /// Mirror of GetTouchesScored: sums the opposing team's scores over the same unflagged
        /// spots, so team 1's received total equals team 2's scored total.
        /// </summary>
        public virtual int GetTouchesReceived(Competitor c)
        {
            int tr = 0;
            if (c == m_team1)
            {
                if (!m_bNotFencedA)
                    tr += m_score2A.Score;
                if (!m_bNotFencedB)
                    tr += m_score2B.Score;
                if (!m_bNotFencedC)
                    tr += m_score2C.Score;
            }
            else
            {
                if (!m_bNotFencedA)
                    tr += m_score1A.Score;
                if (!m_bNotFencedB)
                    tr += m_score1B.Score;
                if (!m_bNotFencedC)
                    tr += m_score1C.Score;
            }
            return tr;
        }

        public virtual DateTime LastChange
        {
            get { return m_lastChange; }
        }

        public virtual int EncounterVersion
        {
            get
            {
                return 0; 
            }
        }

        /// <summary>
        /// Fixed at three, matching the A, B and C spots that GetEncounter and GetScores cover.
        /// </summary>
        public virtual int NumEncounters
        {
            get { return 3; }
        }
    }
}
