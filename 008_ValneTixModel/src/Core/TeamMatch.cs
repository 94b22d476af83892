/*
 * Holds one team match: two teams, six numbered fencer slots plus up to two alternates per side,
 * and the nine encounters between them. Positions 1-3 belong to whichever team m_bRight123 puts on
 * the right, and 4-6 belong to the other team. SetEncounterSides builds the encounters from the
 * MatchOrder tables. SetFencers then copies each positioned fencer into every encounter that uses
 * its number. FixTeamSides, SwapReserve and the score setters edit those encounters in place, and
 * LastChange reports the newest edit across the match and its encounters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace ValneTix.Model.Core
{   
/*************************** Team Match info ***************************/
    /// <summary>
    /// Group of encounters for a single team match. Note: Team objects may swap sides, but match objects don't.
    /// Team encounters in a match always go in the opposite direction from the individual encounters in the match.
    /// </summary>
    public class TeamMatch : FTEntity, ITeamMatch
    {
        private Bout m_bout;

        private Team m_teamRight;
        private Team m_teamLeft;

        private int m_quickID;
        private bool m_bDidSideDraw;
        private bool m_bOrderReqLeft;
        private bool m_bOrderReqRight; //this isn't stored, it's used during scheduling to indicate a bout order request from the team in the right side fencer slot

        /// <summary>
        /// True when the right team holds positions 1-3 and the left team holds 4-6. Flipping it
        /// changes which team owns the six slots without moving any fencer.
        /// </summary>
        private bool m_bRight123 = true;
        private EventFencer m_fencer1; //as an individual in right slot, n = 1, alt = R
        private EventFencer m_fencer2; //n = 2, n/a
        private EventFencer m_fencer3; //n = 3, n/a
        private EventFencer m_fencer4; //as an individual in left slot, n = 4, alt = L
        private EventFencer m_fencer5; //n = 5, n/a
        private EventFencer m_fencer6; //n = 6, n/a
        private EventFencer m_fencerRightAlt; //null if no R exists
        private EventFencer m_fencerLeftAlt; //null if no L exists
        private EventFencer m_fencerRightAlt2;
        private EventFencer m_fencerLeftAlt2;

        private IList<TeamEncounter> m_encounters = new List<TeamEncounter>();

        private DateTime m_lastChange = DateTime.UtcNow;

        /// <summary>
        /// Incremented each time the encounter list is rebuilt. Comparing two readings of
        /// EncounterVersion shows whether the encounter objects were replaced in between.
        /// </summary>
        private int m_encVersion = 0;

        protected TeamMatch() { }
        public TeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
        {
            m_teamRight = teamRight;
            m_teamLeft = teamLeft;
            m_bout = bout;
            m_quickID = quickID;
        }

        #region Set Defaults
        /// <summary>
        /// Empties every numbered and alternate slot, clears both order requests and rebuilds the
        /// encounters with the right team on 1-3. Because the slots are already null, the new
        /// encounters start with no fencers.
        /// </summary>
        public virtual void SetDefaults(bool bRandomSide)
        {
            m_fencer1 = null;
            m_fencer2 = null;
            m_fencer3 = null;
            m_fencer4 = null;
            m_fencer5 = null;
            m_fencer6 = null;

            m_fencerLeftAlt = null;
            m_fencerRightAlt = null;
            m_fencerLeftAlt2 = null;
            m_fencerRightAlt2 = null;

            m_bOrderReqLeft = false;
            m_bOrderReqRight = false;

            SetEncounterSides(true);

            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Discards the current encounters, including their scores and identifiers, and creates
        /// NumEncounters new ones. Encounter n takes its two numbers from the MatchOrder arrays at
        /// index n; for example, n=0 with bRightIs123 true gives right 3 against left 6. Fencers
        /// are looked up by number, so fencers already placed carry over into the new list.
        /// </summary>
        public virtual void SetEncounterSides(bool bRightIs123)
        {
            m_bRight123 = bRightIs123;

            m_encounters.Clear();
            m_encVersion++;

            for(int n1 = 0; n1 < NumEncounters; ++n1)
            {
                int numRight = (bRightIs123 ? MatchOrder123[n1] : MatchOrder456[n1]);
                int numLeft = (bRightIs123 ? MatchOrder456[n1] : MatchOrder123[n1]);

                EventFencer fencerRight = GetTeamFencer(numRight);
                EventFencer fencerLeft = GetTeamFencer(numLeft);

                m_encounters.Add(new TeamEncounter(this, n1, numRight, numLeft, fencerRight, fencerLeft, Guid.NewGuid()));
            }

            m_lastChange = DateTime.UtcNow;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Index n gives the two numbers that meet in encounter n. Each of 1-6 appears three times,
        /// and every 1-3 number meets every 4-6 number exactly once. MatchOrder pairs the two
        /// arrays element by element.
        /// </summary>
        public static readonly int[] MatchOrder123 = new int[] { 3, 1, 2, 1, 3, 2, 1, 2, 3 };
        public static readonly int[] MatchOrder456 = new int[] { 6, 5, 4, 6, 4, 5, 4, 6, 5 };
        public static readonly Tuple<int,int>[] MatchOrder = new Tuple<int, int>[]
            { new Tuple<int, int>(3, 6),
              new Tuple<int, int>(1, 5),
              new Tuple<int, int>(2, 4),
              new Tuple<int, int>(1, 6),
              new Tuple<int, int>(3, 4),
              new Tuple<int, int>(2, 5),
              new Tuple<int, int>(1, 4),
              new Tuple<int, int>(2, 6),
              new Tuple<int, int>(3, 5) };

        /// <summary>
        /// Must equal the length of the MatchOrder tables, because SetEncounterSides indexes them
        /// up to this count.
        /// </summary>
        public virtual int NumEncounters { get { return 9; } }

        public virtual Bout ParentBout { get { return m_bout; } }
        public virtual Team TeamLeft { get { return m_teamLeft; } }
        public virtual Team TeamRight { get { return m_teamRight; } }

        public virtual int QuickID { get { return m_quickID; } }

        public virtual EventFencer AlternateRight { get { return m_fencerRightAlt; } }

        public virtual EventFencer AlternateLeft { get { return m_fencerLeftAlt; } }
        public virtual EventFencer AlternateRight2 { get { return m_fencerRightAlt2; } }
        public virtual EventFencer AlternateLeft2 { get { return m_fencerLeftAlt2; } }

        public virtual IEnumerable<EventFencer> LeftReserves
        {
            get
            {
                var ret = new List<EventFencer>();
                if(m_fencerLeftAlt != null)
                    ret.Add(m_fencerLeftAlt);
                if(m_fencerLeftAlt2 != null)
                    ret.Add(m_fencerLeftAlt2);
                        
                return ret;
            }
        }
        public virtual IEnumerable<EventFencer> RightReserves
        {
            get
            {
                var ret = new List<EventFencer>();
                if(m_fencerRightAlt != null)
                    ret.Add(m_fencerRightAlt);
                if(m_fencerRightAlt2 != null)
                    ret.Add(m_fencerRightAlt2);
                
                return ret;
            }
        }
        public virtual IEnumerable<TeamEncounter> Encounters { get { return m_encounters; } }

        public virtual bool RightIs123
        {
            get { return m_bRight123; }
            // When the list is complete, this renumbers the existing encounters in place and keeps
            // their fencers, scores and identifiers. It does not reassign fencers or bump the
            // encounter version, as SetEncounterSides does. With any other list length only the
            // flag changes.
            set
            {
                if(value != m_bRight123)
                {
                    m_bRight123 = value;
                    if(m_encounters != null && m_encounters.Count == NumEncounters)
                    {
                        for(int n = 0; n < NumEncounters; ++n)
                        {
                            TeamEncounter e = m_encounters[n];
                            e.NumLeft = (m_bRight123 ? MatchOrder456[n] : MatchOrder123[n]);
                            e.NumRight = (m_bRight123 ? MatchOrder123[n] : MatchOrder456[n]);
                        }
                    }
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Collects the alternates that are set, left before right within each rank. TeamEncounter
        /// uses this list to show a reserve's position as "R".
        /// </summary>
        public virtual IEnumerable<EventFencer> AllReserves
        {
            get
            {
                var ret = new List<EventFencer>();
                if(m_fencerLeftAlt != null)
                    ret.Add(m_fencerLeftAlt);
                if(m_fencerRightAlt != null)
                    ret.Add(m_fencerRightAlt);
                if(m_fencerLeftAlt2 != null)
                    ret.Add(m_fencerLeftAlt2);
                if(m_fencerRightAlt2 != null)
                    ret.Add(m_fencerRightAlt2);
                
                return ret;
            }
        }
        #endregion

        #region Fencers
        public virtual bool AnyFencersSet
        {
            get { return m_fencer1 != null || m_fencer2 != null || m_fencer3 != null ||
                    m_fencer4 != null || m_fencer5 != null || m_fencer6 != null ||
                    m_fencerLeftAlt != null || m_fencerRightAlt != null || m_fencerLeftAlt2 != null || m_fencerRightAlt2 != null; }
        }

        /// <summary>
        /// Checks the three slots of whichever block the team holds. Any team other than the left
        /// one, including a team from another match, is treated as the right team. Example: with
        /// the right team on 1-3, the left team is complete once slots 4, 5 and 6 are set.
        /// </summary>
        public virtual bool AllFencersSet(Team t)
        {
            if(t == m_teamLeft)
            {
                if(m_bRight123)
                    return m_fencer4 != null && m_fencer5 != null && m_fencer6 != null;
                else
                    return m_fencer1 != null && m_fencer2 != null && m_fencer3 != null;
            }
            //else team right
            if(m_bRight123)
                return m_fencer1 != null && m_fencer2 != null && m_fencer3 != null;
            else
                return m_fencer4 != null && m_fencer5 != null && m_fencer6 != null;
        }

        /// <summary>
        /// As in AllFencersSet and OrderRequestedFor, any team that is not the right one gets the
        /// left side's answer.
        /// </summary>
        public virtual bool IsTeam123(Team t)
        {
            if(t == m_teamRight)
                return m_bRight123;
            else
                return !m_bRight123;
        }
        #endregion

        #region OrderRequests and Sides Drawn
        /// <summary>
        /// These setters stamp m_lastChange only when the value actually changes.
        /// </summary>
        public virtual bool DidSideDraw
        {
            get { return m_bDidSideDraw; }
            set
            {
                if(value != m_bDidSideDraw)
                {
                    m_bDidSideDraw = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }
        public virtual bool OrderRequestedLeft
        {
            get { return m_bOrderReqLeft; }
            set {
                if (value != m_bOrderReqLeft)
                {
                    m_bOrderReqLeft = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }
        public virtual bool OrderRequestedRight
        {
            get { return m_bOrderReqRight; }
            set
            {
                if (value != m_bOrderReqRight)
                {
                    m_bOrderReqRight = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }
        public virtual bool OrderRequestedFor(Team t)
        {
            if(t == m_teamRight)
                return m_bOrderReqRight;
            else
                return m_bOrderReqLeft;
        }
        #endregion

        #region Get and set scores
        /// <summary>
        /// An index at or past the count returns the last encounter. A negative index, or any index
        /// on an empty list, is not clamped and fails in the list indexer.
        /// </summary>
        public virtual ITeamEncounter GetEncounter(int index)
        {
            if (index >= m_encounters.Count)
                index = m_encounters.Count - 1;
            return m_encounters[index];
        }

        public virtual void ClearMatchScores()
        {
            ClearMatchScores(m_teamRight);
            ClearMatchScores(m_teamLeft);
        }

        /// <summary>
        /// A score of -1 marks an encounter with no score on that side. Only the right team is
        /// matched, so any other competitor clears the left scores.
        /// </summary>
        public virtual void ClearMatchScores(Competitor t)
        {
            foreach(TeamEncounter e in m_encounters)
            {
                if(t == m_teamRight)
                    e.ScoreRight = -1;
                else
                    e.ScoreLeft = -1;

            }
        }

        //scores entered from the Team Match Scores scoreboard, used when there is no bout sheet
        public virtual void SetMatchScore(Competitor t, int score)
        {
            // Only the final encounter is written. Earlier encounters keep whatever scores they
            // had.
            TeamEncounter e = m_encounters.Last();
            if(t == m_teamRight)
                e.ScoreRight = score;
            else
                e.ScoreLeft = score;
        }
        #endregion

        #region Populating
        /// <summary>
        /// With bPartial false, every slot and every encounter fencer is cleared first, so
        /// positions missing from the dictionary end up empty. With bPartial true, only the given
        /// positions change. Positions 1-6 are pushed into the encounters by number, while
        /// alternates are stored but placed in no encounter. A null value clears its slot and the
        /// matching encounter fencers.
        /// </summary>
        public virtual void SetFencers(Dictionary<TeamPositions, EventFencer> fensAtPos, bool bPartial)
        {
            if(!bPartial)
            {
                m_fencer1 = null;
                m_fencer2 = null;
                m_fencer3 = null;
                m_fencer4 = null;
                m_fencer5 = null;
                m_fencer6 = null;
                m_fencerRightAlt = null;
                m_fencerLeftAlt = null;
                m_fencerRightAlt2 = null;
                m_fencerLeftAlt2 = null;

                foreach(TeamEncounter e in m_encounters)
                {
                    e.FencerRight = null;
                    e.FencerLeft = null;
                }
            }

            foreach(TeamPositions pos in fensAtPos.Keys)
            {
                EventFencer ef = fensAtPos[pos];
                switch(pos)
                {
                    case TeamPositions.Pos1:
                        m_fencer1 = ef;
                        UpdateFencerInEncounters(ef, 1);
                        break;
                    case TeamPositions.Pos2:
                        m_fencer2 = ef;
                        UpdateFencerInEncounters(ef, 2);
                        break;
                    case TeamPositions.Pos3:
                        m_fencer3 = ef;
                        UpdateFencerInEncounters(ef, 3);
                        break;
                    case TeamPositions.AltLeft:
                        m_fencerLeftAlt = ef;
                        break;
                    case TeamPositions.AltLeft2:
                        m_fencerLeftAlt2 = ef;
                        break;
                    case TeamPositions.Pos4:
                        m_fencer4 = ef;
                        UpdateFencerInEncounters(ef, 4);
                        break;
                    case TeamPositions.Pos5:
                        m_fencer5 = ef;
                        UpdateFencerInEncounters(ef, 5);
                        break;
                    case TeamPositions.Pos6:
                        m_fencer6 = ef;
                        UpdateFencerInEncounters(ef, 6);
                        break;
                    case TeamPositions.AltRight:
                        m_fencerRightAlt = ef;
                        break;
                    case TeamPositions.AltRight2:
                        m_fencerRightAlt2 = ef;
                        break;
                }
            }
        }
        /// <summary>
        /// Sets f on whichever side of each encounter uses that number. Example: with the right
        /// team on 1-3, position 1 fills the right side of zero-based encounters 1, 3 and 6. One
        /// number never appears on both sides of an encounter.
        /// </summary>
        private void UpdateFencerInEncounters(EventFencer f, int pos)
        {
            foreach(TeamEncounter e in m_encounters)
            {
                if(e.NumRight == pos)
                    e.FencerRight = f;
                else if(e.NumLeft == pos)
                    e.FencerLeft = f;
            }
        }


        /// <summary>
        /// Returns 0 for any alternate, 1-6 for a numbered fencer and -1 if the fencer is not
        /// found. Alternates are checked first, so a fencer in both an alternate and a numbered
        /// slot reports 0. A null argument matches the first empty slot in this order.
        /// </summary>
        public virtual int GetFencerPosition(EventFencer f)
        {
            if(m_fencerRightAlt == f)
                return 0;
            else if(m_fencerLeftAlt == f)
                return 0;
            else if(m_fencerRightAlt2 == f)
                return 0;
            else if(m_fencerLeftAlt2 == f)
                return 0;
            else if(m_fencer1 == f)
                return 1;
            else if(m_fencer2 == f)
                return 2;
            else if(m_fencer3 == f)
                return 3;
            else if(m_fencer4 == f)
                return 4;
            else if(m_fencer5 == f)
                return 5;
            else if(m_fencer6 == f)
                return 6;
            return -1;
        }

        //used for computing winner after tie-breakers have been entered; uses match order numbers, not team positions
        public virtual EventFencer GetTeamFencer(int posNum)
        {
            // Any number outside 1-6 returns null, including the 0 that GetFencerPosition gives
            // for alternates.
            switch(posNum)
            {
                case 1:
                    return m_fencer1;
                case 2:
                    return m_fencer2;
                case 3:
                    return m_fencer3;
                case 4:
                    return m_fencer4;
                case 5:
                    return m_fencer5;
                case 6:
                    return m_fencer6;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Acts only when the right team is the bout's Competitor2, and moves that team to the
        /// left. The numbered slots stay put, and flipping the flag keeps them with their team.
        /// Example: if the right team held 1-3, after the swap it is on the left and the flag says
        /// the left holds 1-3. Alternates are tied to a side, so they are exchanged explicitly.
        /// Each encounter then swaps sides, so encounter 0's right 3 against left 6 becomes right 6
        /// against left 3.
        /// </summary>
        public virtual void FixTeamSides()
        {
            if(m_teamRight.ID == m_bout.Competitor2.ID)
            {
                Team tmpT = m_teamLeft;
                m_teamLeft = m_teamRight;
                m_teamRight = tmpT;
                // After the swap each side holds the positions the other side held.
                m_bRight123 = !m_bRight123;

                EventFencer tmpEF = m_fencerLeftAlt;
                m_fencerLeftAlt = m_fencerRightAlt;
                m_fencerRightAlt = tmpEF;
                tmpEF = m_fencerLeftAlt2;
                m_fencerLeftAlt2 = m_fencerRightAlt2;
                m_fencerRightAlt2 = tmpEF;

                foreach(TeamEncounter e in m_encounters)
                {
                    e.FixTeamSides();
                }
            }
        }

        //finds the team of the given fencer, whose reserve must be the first alternate,
        // and swaps the reserve onto that team at *all* encounters starting with the specified one
        public virtual TeamEncounter SwapReserve(long curFencerID, int encNum)
        {
            var m_log = LogManager.GetLogger(typeof(TeamMatch));

            // The fencer ID only picks the team, and the left team is searched first. Which fencer
            // gets replaced is decided by encounter encNum further down.
            bool bResLeft = false, bFoundFencer = false;
            foreach (EventFencer f in m_teamLeft.TeamMembers)
            {
                if (f.Fencer.ID == curFencerID)
                {
                    bFoundFencer = true;
                    bResLeft = true;
                    break;
                }
            }
            if (!bFoundFencer)  //check right side
            {
                foreach (EventFencer f in m_teamRight.TeamMembers)
                {
                    if (f.Fencer.ID == curFencerID)
                    {
                        bFoundFencer = true;
                        break;
                    }
                }
            }
            if (!bFoundFencer)
            {
                m_log.WarnFormat("Person {0} is not on either team in match {1}", curFencerID, ID);
                return null;
            }

            // Only the first alternate of that side is used. A second alternate is never swapped
            // in here.
            EventFencer altRes = bResLeft ? AlternateLeft : AlternateRight;
            if (altRes == null)
            {
                m_log.WarnFormat("Attempted swap for a team that does not have a reserve in match {0}", ID);
                return null;
            }

            // encNum is one-based, and a value outside 1 to the encounter count fails in the list
            // indexer. oldRes is whoever fences for that side in this encounter.
            TeamEncounter encFirst = m_encounters[encNum - 1];
            EventFencer oldRes = bResLeft ? encFirst.FencerLeft : encFirst.FencerRight;
            // From encNum onward, every encounter where oldRes fences for that side gets the
            // alternate. If oldRes already is the alternate, the swap runs backwards and restores
            // the fencer held at that number. Example: the left team holds 4-6 and encounter 4 has
            // fencer 6 on the left. Fencer 6 is then replaced in encounters 4 and 8, and encounter
            // 1 is left as it was.
            for (int i = encNum - 1; i < m_encounters.Count; ++i)
            {
                TeamEncounter e = m_encounters[i];
                if (bResLeft)
                {
                    if (e.FencerLeft == oldRes)
                    {
                        if (e.FencerLeft != altRes)
                            e.FencerLeft = altRes;
                        else
                            e.FencerLeft = GetTeamFencer(e.NumLeft);
                    }
                }
                else
                {
                    if (e.FencerRight == oldRes)
                    {
                        if (e.FencerRight != altRes)
                            e.FencerRight = altRes;
                        else
                            e.FencerRight = GetTeamFencer(e.NumRight);
                    }
                }
            }
            return encFirst;
        }

        /// <summary>
        /// Takes the newest of the match's own stamp and every encounter's LastChangeForSave.
        /// Encounter edits therefore count even from methods such as SwapReserve that never stamp
        /// m_lastChange.
        /// </summary>
        public virtual DateTime LastChange
        {
            get
            {
                DateTime ret = m_lastChange;
                foreach(TeamEncounter e in m_encounters)
                {
                    DateTime dt = e.LastChangeForSave;
                    if(dt > ret)
                        ret = dt;
                }

                return ret;
            }
        }

        public virtual int EncounterVersion { get { return m_encVersion; } }
    }
}
