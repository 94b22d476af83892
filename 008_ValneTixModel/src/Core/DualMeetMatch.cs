using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// A dual meet match represents one weapon's contribution to a dual-meet round.  It contains a collection
    /// of nine bout encounters and the number of victories for each team.
    /// </summary>
    public class DualMeetMatch : FTEntity
    {
        private DualMeetRound m_round;      // Parent round
        private Weapon m_weapon;            // Weapon for this match
        private string m_stripNum;
        private Referee m_referee;
        private IList<DualMeetEncounter> m_encounters = new List<DualMeetEncounter>();

        private DateTime m_lastChange = DateTime.UtcNow;

        [UsedImplicitly]
        public DualMeetMatch()
        {
        }

        /// <summary>
        /// Construct with data
        /// </summary>
        /// <param name="dmr">Parent round</param>
        /// <param name="w">Weapon</param>
        public DualMeetMatch(DualMeetRound dmr, Weapon w)
        {
            m_round = dmr;
            m_weapon = w;
        }

        /// <summary>
        /// Bidirectional relationship to parent round enclosing this match
        /// </summary>
        public virtual DualMeetRound ParentRound { get { return m_round; } }

        /// <summary>
        /// The weapon being fenced in this match
        /// </summary>
        public virtual Weapon Weapon { get{ return m_weapon; } }

        /// <summary>
        /// The strip number on which this match will take place (may be null)
        /// </summary>
        public virtual string StripNum { get { return m_stripNum; } set { if (value != m_stripNum) { m_stripNum = value.ClampLength(255); m_lastChange = DateTime.UtcNow; } } }

        /// <summary>
        /// The referee for this match
        /// </summary>
        public virtual Referee Referee { get { return m_referee; } set { if (m_referee != value) { m_referee = value; m_lastChange = DateTime.UtcNow; } } }

        /// <summary>
        /// The matches between teams
        /// </summary>
        public virtual IEnumerable<DualMeetEncounter> Encounters { get { return m_encounters; } }

        /// <summary>
        /// Number of victories by the home team
        /// </summary>
        public virtual int NumHomeVictories 
        { 
            get 
            {
                return m_encounters.Count(e => e.Completed && e.HomeScore.Victory);
            }
        }

        /// <summary>
        /// Number of victories by the away team
        /// </summary>
        public virtual int NumAwayVictories
        {
            get
            {
                return m_encounters.Count(e => e.Completed && e.AwayScore.Victory);
            }
        }

        /// <summary>
        /// Total number of touches by home team, used as tiebreaker if needed
        /// </summary>
        public virtual int HomeIndicator 
        {
            get
            {
                // Only completed bouts count, so a half-entered score never changes the
                // tiebreaker.
                return m_encounters.Where(e => e.Completed).Sum(e => e.HomeScore.Score);
            }
        }

        /// <summary>
        /// Total number of touches by away team, used as tiebreaker if needed
        /// </summary>
        public virtual int AwayIndicator
        {
            get
            {
                return m_encounters.Where(e => e.Completed).Sum(e => e.AwayScore.Score);
            }
        }

        /// <summary>
        /// The winning team in this match, based on victories.  Null if the match isn't over.
        /// </summary>
        public virtual Team WinningTeam
        {
            get
            {
                // Only if everything is over is there a winner
                bool bCompleted = m_encounters.All(e => e.Completed);
                if (!bCompleted)
                {
                    return null;
                }

                // Determine winner in head-to-head match
                if (NumHomeVictories > NumAwayVictories)
                {
                    return m_round.HomeTeam;
                }
                else
                {
                    return m_round.AwayTeam;
                }
            }
        }

        /// <summary>
        /// Sets up nine encounters for the match, depending on the team's choice of letters/numbers, NJ/VA ordering).  
        /// Also assigns fencers to each of these encounters.
        /// </summary>
        /// <param name="bUseLetters">if true, use letters; otherwise numbers</param>
        /// <param name="bUseNJOrder">If true, use NJ ordering; otherwise use VA ordering</param>
        /// <param name="leftFencers">The fencers from the left-side team (whether home or away)</param>
        /// <param name="rightFencers">The fencers from the right-side team (whether home or away)</param>
        public virtual void CreateEncounters(bool bUseLetters, bool bUseNJOrder, EventFencer[] leftFencers, EventFencer[] rightFencers)
        {
            // Whichever team is home should be on the left
            EventFencer[] homeFencers = m_round.Team1IsHome ? leftFencers : rightFencers;
            EventFencer[] awayFencers = !m_round.Team1IsHome ? leftFencers : rightFencers;
            string[] encLets;
            if (bUseLetters)
            {
                // Letters repeat: indexes 0-2 name the home positions and 3-5 the away positions.
                encLets = new string[] { "A", "B", "C", "A", "B", "C" };
            }
            else
            {
                encLets = new string[] { "1", "2", "3", "4", "5", "6" };
            }

            if (bUseNJOrder)
            {
                // Each home fencer meets each away fencer once over 9 bouts. Encounter indexes are
                // 0-8 and must stay in order, because round victories are read in blocks of three.
                m_encounters.Add(new DualMeetEncounter(this, 0, encLets[0], encLets[3], homeFencers[0], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 1, encLets[1], encLets[4], homeFencers[1], awayFencers[1]));
                m_encounters.Add(new DualMeetEncounter(this, 2, encLets[2], encLets[5], homeFencers[2], awayFencers[2]));
                m_encounters.Add(new DualMeetEncounter(this, 3, encLets[1], encLets[3], homeFencers[1], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 4, encLets[2], encLets[4], homeFencers[2], awayFencers[1]));
                m_encounters.Add(new DualMeetEncounter(this, 5, encLets[0], encLets[5], homeFencers[0], awayFencers[2]));
                m_encounters.Add(new DualMeetEncounter(this, 6, encLets[2], encLets[3], homeFencers[2], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 7, encLets[0], encLets[4], homeFencers[0], awayFencers[1]));
                m_encounters.Add(new DualMeetEncounter(this, 8, encLets[1], encLets[5], homeFencers[1], awayFencers[2]));
            }
            else
            {
                // Same nine pairings in a different order, starting with the third positions.
                m_encounters.Add(new DualMeetEncounter(this, 0, encLets[2], encLets[5], homeFencers[2], awayFencers[2]));
                m_encounters.Add(new DualMeetEncounter(this, 1, encLets[0], encLets[4], homeFencers[0], awayFencers[1]));
                m_encounters.Add(new DualMeetEncounter(this, 2, encLets[1], encLets[3], homeFencers[1], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 3, encLets[0], encLets[5], homeFencers[0], awayFencers[2]));
                m_encounters.Add(new DualMeetEncounter(this, 4, encLets[2], encLets[3], homeFencers[2], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 5, encLets[1], encLets[4], homeFencers[1], awayFencers[1]));
                m_encounters.Add(new DualMeetEncounter(this, 6, encLets[0], encLets[3], homeFencers[0], awayFencers[0]));
                m_encounters.Add(new DualMeetEncounter(this, 7, encLets[1], encLets[5], homeFencers[1], awayFencers[2]));
                m_encounters.Add(new DualMeetEncounter(this, 8, encLets[2], encLets[4], homeFencers[2], awayFencers[1]));
            }
            m_lastChange = DateTime.UtcNow;
        }

        public virtual DateTime LastChange
        {
            get
            {
                // Start with our own last change date
                DateTime ret = m_lastChange;

                // Get latest date from any of our encounters and use it instead, if newer
                foreach (DualMeetEncounter dme in m_encounters)
                {
                    DateTime enc = dme.LastChange;
                    if (enc > ret)
                    {
                        ret = enc;
                    }
                }

                return ret;
            }
        }
    }
}
