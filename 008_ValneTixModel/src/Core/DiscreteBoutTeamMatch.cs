/*
 * Models one team match: nine individual encounters between two teams, each fencer filling
 * numbered positions 1 to 6, plus up to two reserves for each trio. SetDefaults or
 * SetEncounterSides must run first, because only they build the encounter list, using MatchOrder
 * and PosToFencer. SetFencerPositions refills the ten fencer slots and then rewrites the fencers
 * and position numbers in the encounters that already exist, so their scores survive. m_bRight123
 * decides whether the right team holds positions 1-3, and it swaps each MatchOrder pair
 * accordingly. Team totals come from counting victories in the encounters' left and right scores,
 * and m_lastChange is updated on every change.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Linq;
using ValneTix.Common;


namespace ValneTix.Model.Core
{
    /// <summary>
    /// Records everything that happens in one team match in a DEB event.
    /// </summary>
    [UsedImplicitly]
    public class DiscreteBoutTeamMatch : FTEntity, ITeamMatch
    {
        /// <summary>
        /// Res123 and Res456 are reserve slots for the 1-3 trio and the 4-6 trio; each reserve slot
        /// holds up to two fencers, stored as the a and b fields.
        /// </summary>
        public enum TeamPositions { Pos1, Pos2, Pos3, Res123, Pos4, Pos5, Pos6, Res456 };

        /// <summary>
        /// Position pairs in encounter order, indexed by pass number; Item1 is always from 1-3 and
        /// Item2 from 4-6. For example, pass 0 pits position 3 against 6, and RightIs123 decides
        /// which of the two fences on the right.
        /// </summary>
        public static readonly Tuple<int, int>[] MatchOrder = new Tuple<int, int>[] { 
            new Tuple<int, int>(3, 6), new Tuple<int, int>(1, 5), new Tuple<int, int>(2, 4),
            new Tuple<int, int>(1, 6), new Tuple<int, int>(3, 4), new Tuple<int, int>(2, 5),
            new Tuple<int, int>(1, 4), new Tuple<int, int>(2, 6), new Tuple<int, int>(3, 5)
        };

        [UsedImplicitly]
        protected DiscreteBoutTeamMatch() { }

        /// <summary>
        /// Creates no encounters; the list stays empty until SetDefaults or SetEncounterSides is
        /// called.
        /// </summary>
        public DiscreteBoutTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
        {
            m_teamRight = teamRight;
            m_teamLeft = teamLeft;
            m_bout = bout;
            m_quickID = quickID;
        }

        /// <summary>
        /// Empties all ten slots before rebuilding the encounters, so every new encounter starts
        /// with null fencers. With bRandomSide, the right team gets 1-3 when RandomNumber.Next(2)
        /// returns 0.
        /// </summary>
        public virtual void SetDefaults( bool bRandomSide )
        {
            m_fencer1 = null;
            m_fencer2 = null;
            m_fencer3 = null;
            m_fencer4 = null;
            m_fencer5 = null;
            m_fencer6 = null;
            m_fencerRes123a = null;
            m_fencerRes123b = null;
            m_fencerRes456a = null;
            m_fencerRes456b = null;

            if (bRandomSide)
            {
                m_bRight123 = RandomNumber.Next(2) == 0;
            }
            else
            {
                m_bRight123 = true;
            }

            SetEncounterSides(m_bRight123);
            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Throws away the existing encounters, along with their scores and ids, and builds
        /// NumEncounters new ones with fresh Guids, bumping EncounterVersion by one. Example with
        /// bRightIs123 false: pass 0 puts position 6 on the right and 3 on the left.
        /// </summary>
        public virtual void SetEncounterSides( bool bRightIs123 )
        {
            m_bRight123 = bRightIs123;
            m_encounters.Clear();
            m_encVersion += 1;
            for ( int iPass = 0; iPass < NumEncounters; iPass++ )
            {
                // Figure out fencer numbers.
                int nRightNum;
                int nLeftNum;
                if (m_bRight123)
                {
                    nRightNum = MatchOrder[iPass].Item1;
                    nLeftNum = MatchOrder[iPass].Item2;
                }
                else
                {
                    nRightNum = MatchOrder[iPass].Item2;
                    nLeftNum = MatchOrder[iPass].Item1;
                }

                // Figure out fencers
                EventFencer rightFencer = PosToFencer(nRightNum);
                EventFencer leftFencer = PosToFencer(nLeftNum);

                DiscreteBoutTeamEncounter newEnc = new DiscreteBoutTeamEncounter(this, iPass, nRightNum, nLeftNum,
                                                                        rightFencer, leftFencer, Guid.NewGuid());
                m_encounters.Add(newEnc);
            }

            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Both encounter loops index MatchOrder by pass, so this count must not exceed
        /// MatchOrder's nine entries.
        /// </summary>
        public virtual int NumEncounters => 9;

        public virtual Bout ParentBout => m_bout;

        public virtual Team TeamLeft => m_teamLeft;

        public virtual Team TeamRight => m_teamRight;

        public virtual int QuickID => m_quickID;

        public virtual IEnumerable<DiscreteBoutTeamEncounter> Encounters => m_encounters;

        public virtual bool RightIs123 => m_bRight123;

        public virtual EventFencer Fencer1 => m_fencer1;

        public virtual EventFencer Fencer2 => m_fencer2;

        public virtual EventFencer Fencer3 => m_fencer3;

        public virtual EventFencer FencerRes123a => m_fencerRes123a;

        public virtual EventFencer FencerRes123b => m_fencerRes123b;

        public virtual EventFencer Fencer4 => m_fencer4;

        public virtual EventFencer Fencer5 => m_fencer5;

        public virtual EventFencer Fencer6 => m_fencer6;

        public virtual EventFencer FencerRes456a => m_fencerRes456a;

        public virtual EventFencer FencerRes456b => m_fencerRes456b;

        /// <summary>
        /// Builds a new list on each read, in the order 123a, 123b, 456a, 456b, skipping empty
        /// slots.
        /// </summary>
        public virtual IEnumerable<EventFencer> AllReserves
        {
            get
            {
                List<EventFencer> reserves = new List<EventFencer>();
                if (m_fencerRes123a != null)
                    reserves.Add(m_fencerRes123a);
                if (m_fencerRes123b != null)
                    reserves.Add(m_fencerRes123b);
                if (m_fencerRes456a != null)
                    reserves.Add(m_fencerRes456a);
                if (m_fencerRes456b != null)
                    reserves.Add(m_fencerRes456b);

                return reserves;
            }
        }

        /// <summary>
        /// In order
        /// </summary>
        public virtual IEnumerable<EventFencer> LeftReserves
        {
            // When the right team holds 1-3, the left side's reserves are the 456 pair; otherwise
            // they are the 123 pair, with a before b.
            get
            {
                List<EventFencer> reserves = new List<EventFencer>();
                if (m_bRight123)
                {
                    if (m_fencerRes456a != null)
                        reserves.Add(m_fencerRes456a);
                    if (m_fencerRes456b != null)
                        reserves.Add(m_fencerRes456b);
                }
                else
                {
                    if (m_fencerRes123a != null)
                        reserves.Add(m_fencerRes123a);
                    if (m_fencerRes123b != null)
                        reserves.Add(m_fencerRes123b);
                }

                return reserves;
            }
        }

        /// <summary>
        /// In order
        /// </summary>
        public virtual IEnumerable<EventFencer> RightReserves
        {
            // The mirror of LeftReserves: when the right team holds 1-3, the 123 pair, otherwise
            // the 456 pair.
            get
            {
                List<EventFencer> reserves = new List<EventFencer>();
                if (m_bRight123)
                {
                    if (m_fencerRes123a != null)
                        reserves.Add(m_fencerRes123a);
                    if (m_fencerRes123b != null)
                        reserves.Add(m_fencerRes123b);
                }
                else
                {
                    if (m_fencerRes456a != null)
                        reserves.Add(m_fencerRes456a);
                    if (m_fencerRes456b != null)
                        reserves.Add(m_fencerRes456b);
                }
                return reserves;
            }
        }

        public virtual bool AnyFencersSet => m_fencer1 != null || m_fencer2 != null || m_fencer3 != null ||
                                            m_fencer4 != null || m_fencer5 != null || m_fencer6 != null ||
                                            m_fencerRes123a != null || m_fencerRes123b != null ||
                                            m_fencerRes456a != null || m_fencerRes456b != null;

        /// <summary>
        /// The timestamp moves only on a real change, so setting the same value leaves LastChange
        /// untouched.
        /// </summary>
        public virtual bool DidSideDraw
        {
            get { return m_bDidSideDraw; }
            set
            {
                if (value != m_bDidSideDraw)
                {
                    m_bDidSideDraw = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// The index is the pass number given when the encounter list was built, 0 to NumEncounters
        /// - 1.
        /// </summary>
        public virtual ITeamEncounter GetEncounter(int index)
        {
            return m_encounters[index];
        }

        public virtual void ClearMatchScores()
        {
            ClearMatchScores(m_teamRight);
            ClearMatchScores(m_teamLeft);
        }

        /// <summary>
        /// Any competitor other than the right team clears the left scores of every encounter.
        /// </summary>
        private void ClearMatchScores(Competitor t)
        {
            foreach (DiscreteBoutTeamEncounter e in m_encounters)
            {
                if (t == m_teamRight)
                {
                    e.BoutScoreRight.Clear();
                }
                else
                {
                    e.BoutScoreLeft.Clear();
                }
            }
        }

        /// <summary>
        /// Any competitor that is not the left team gets the right team's count.
        /// </summary>
        public virtual int NumVictories(Competitor c)
        {
            if (m_teamLeft == c)
            {
                return m_encounters.Count(e => e.BoutScoreLeft.State == BoutScore.ScoreState.Victory);
            }
            
            return m_encounters.Count(e => e.BoutScoreRight.State == BoutScore.ScoreState.Victory);
        }

        /// <summary>
        /// The win flag is set only for a strictly greater count, so a tie marks neither side. For
        /// example, 5 left wins against 4 right wins gives left (5, true) and right (4, false).
        /// </summary>
        public virtual void GetFinalScore(out BoutScore left, out BoutScore right)
        {
            int numLeftVictories = NumVictories(m_teamLeft);
            int numRightVictories = NumVictories(m_teamRight);

            left = new BoutScore(numLeftVictories, numLeftVictories > numRightVictories);
            right = new BoutScore(numRightVictories, numRightVictories > numLeftVictories);
        }

        /// <summary>
        /// Entries whose position is null are skipped. For a reserve position, the first fencer
        /// seen fills a and any later one overwrites b; for the same numbered position, the last
        /// fencer seen wins. Which fencer counts as first follows the order in which the
        /// dictionary's Keys enumerate.
        /// </summary>
        public virtual void SetFencerPositions(Dictionary<EventFencer, TeamPositions?> fensAtPos, bool bRightIs123)
        {
            m_bRight123 = bRightIs123;

            m_fencer1 = null;
            m_fencer2 = null;
            m_fencer3 = null;
            m_fencer4 = null;
            m_fencer5 = null;
            m_fencer6 = null;
            m_fencerRes123a = null;
            m_fencerRes123b = null;
            m_fencerRes456a = null;
            m_fencerRes456b = null;

            foreach (EventFencer fencer in fensAtPos.Keys)
            {
                TeamPositions? pos = fensAtPos[fencer];
                if (pos == null)
                    continue;
                TeamPositions position = pos.Value;
                switch (position)
                {
                    case TeamPositions.Pos1:
                        m_fencer1 = fencer;
                        break;
                    case TeamPositions.Pos2:
                        m_fencer2 = fencer;
                        break;
                    case TeamPositions.Pos3:
                        m_fencer3 = fencer;
                        break;
                    case TeamPositions.Pos4:
                        m_fencer4 = fencer;
                        break;
                    case TeamPositions.Pos5:
                        m_fencer5 = fencer;
                        break;
                    case TeamPositions.Pos6:
                        m_fencer6 = fencer;
                        break;
                    case TeamPositions.Res123:
                        if (m_fencerRes123a == null)
                        {
                            m_fencerRes123a = fencer;
                        }
                        else
                        {
                            m_fencerRes123b = fencer;
                        }

                        break;
                    case TeamPositions.Res456:
                        if (m_fencerRes456a == null)
                        {
                            m_fencerRes456a = fencer;
                        }
                        else
                        {
                            m_fencerRes456b = fencer;
                        }

                        break;
                }
            }

            // Apply to the already existent encounters.
            UpdateFencersInEncounters();

            m_lastChange = DateTime.UtcNow;
        }

        /// <summary>
        /// Uses each encounter's place in the list as its MatchOrder index and applies the same
        /// side rule as SetEncounterSides. For example, with m_bRight123 true, encounter 1 gets
        /// left 5 and right 1, so a side flip renumbers the encounters in place.
        /// </summary>
        private void UpdateFencersInEncounters( )
        {
            int iCurEnc = 0;
            foreach (DiscreteBoutTeamEncounter e in m_encounters)
            {
                e.NumLeft = m_bRight123 == false ? MatchOrder[iCurEnc].Item1 : MatchOrder[iCurEnc].Item2;
                e.FencerLeft = PosToFencer(e.NumLeft);
                e.NumRight = m_bRight123 == false ? MatchOrder[iCurEnc].Item2 : MatchOrder[iCurEnc].Item1;
                e.FencerRight = PosToFencer(e.NumRight);
                iCurEnc++;
            }
        }

        /// <summary>
        /// Makes no random choice here: it leaves the match unchanged if either team has fewer than
        /// three EventFencers. Otherwise it rebuilds empty encounters through SetDefaults(false),
        /// which drops their scores, then places the first three TeamMembers of the right team at
        /// 1-3 and of the left team at 4-6.
        /// </summary>
        public virtual void SetRandomFencerPositions( )
        {
            if (m_teamLeft.EventFencers.Count() < 3 || m_teamRight.EventFencers.Count() < 3)
                return;

            SetDefaults(false);
            
            Dictionary<EventFencer, TeamPositions?> fensAtPos = new Dictionary<EventFencer, TeamPositions?>();
            fensAtPos.Add(m_teamRight.TeamMembers.ElementAt(0), TeamPositions.Pos1);
            fensAtPos.Add(m_teamRight.TeamMembers.ElementAt(1), TeamPositions.Pos2);
            fensAtPos.Add(m_teamRight.TeamMembers.ElementAt(2), TeamPositions.Pos3);
            fensAtPos.Add(m_teamLeft.TeamMembers.ElementAt(0), TeamPositions.Pos4);
            fensAtPos.Add(m_teamLeft.TeamMembers.ElementAt(1), TeamPositions.Pos5);
            fensAtPos.Add(m_teamLeft.TeamMembers.ElementAt(2), TeamPositions.Pos6);

            SetFencerPositions(fensAtPos, true);
        }

        /// <summary>
        /// Returns the position number, or 0 for a reserve fencer.
        /// </summary>
        public virtual int GetFencerPosition(EventFencer f)
        {
            if (m_fencer1 == f) return 1;
            if (m_fencer2 == f) return 2;
            if (m_fencer3 == f) return 3;
            if (m_fencer4 == f) return 4;
            if (m_fencer5 == f) return 5;
            if (m_fencer6 == f) return 6;
            if (m_fencerRes123a == f) return 0;
            if (m_fencerRes123b == f) return 0;
            if (m_fencerRes456a == f) return 0;
            if (m_fencerRes456b == f) return 0;

            return -1;
        }

        /// <summary>
        /// Returns the fencer that is in the numbered spot, or null.
        /// </summary>
        public virtual EventFencer PosToFencer(int posNum)
        {
            // Only 1 to 6 map to fencers; reserves have no number, so 0, 7 or negative numbers
            // return null.
            switch (posNum)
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

        /// <summary>
        /// The newest of the match's own timestamp and every encounter's LastChangeForSave.
        /// </summary>
        public virtual DateTime LastChange
        {
            get
            {
                DateTime ret = m_lastChange;
                foreach (DiscreteBoutTeamEncounter e in m_encounters)
                {
                    DateTime dt = e.LastChangeForSave;
                    if (dt > ret)
                    {
                        ret = dt;
                    }
                }
                return ret;
            }
        }

        public virtual int EncounterVersion => m_encVersion;

        private Bout m_bout;

        private Team m_teamRight;

        private Team m_teamLeft;

        private int m_quickID;

        /// <summary>
        /// Kept in pass order; each element's index is its MatchOrder index.
        /// </summary>
        private IList<DiscreteBoutTeamEncounter> m_encounters = new List<DiscreteBoutTeamEncounter>();

        /// <summary>
        /// True when the right team fences positions 1-3 and the left team 4-6.
        /// </summary>
        private bool m_bRight123 = true;

        private bool m_bDidSideDraw;

        private EventFencer m_fencer1;

        private EventFencer m_fencer2;

        private EventFencer m_fencer3;

        private EventFencer m_fencerRes123a;

        private EventFencer m_fencerRes123b;

        private EventFencer m_fencer4;

        private EventFencer m_fencer5;

        private EventFencer m_fencer6;

        private EventFencer m_fencerRes456a;

        private EventFencer m_fencerRes456b;


        /// <summary>
        /// Starts at construction time, so a new match already reports a LastChange.
        /// </summary>
        private DateTime m_lastChange = DateTime.UtcNow;

        /// <summary>
        /// Starts at 0 and grows by one on each SetEncounterSides call.
        /// </summary>
        private int m_encVersion;
    }
}
