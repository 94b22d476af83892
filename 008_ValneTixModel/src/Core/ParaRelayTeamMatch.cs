/*
 * A six-encounter para relay match in which each team names fencers for slots A1, A2 and B, plus
 * an optional reserve. SetDefaults must run first: it clears the reserves, rebuilds six empty
 * encounters and bumps the version that refreshes embedded encounters in json. SetupMatch then
 * stores each team's slots and pairs them across the encounters in a fixed pattern, which
 * ParaRelayTeamEncounter mirrors when it labels positions. The reserve lists, the label lookups
 * and the position numbers all read the same eight fencer fields. Scores are cleared per side to
 * -1, a match score goes on the last encounter, and LastChange reports the newest change across
 * the match and its encounters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using log4net;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public class ParaRelayTeamMatch : FTEntity, ITeamMatch
    {
        [UsedImplicitly]
        protected ParaRelayTeamMatch()
        {
        }
        /// <summary>
        /// No encounters exist until SetDefaults runs; SetupMatch and GetEncounter index into them.
        /// </summary>
        public ParaRelayTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
        {
            m_teamRight = teamRight;
            m_teamLeft = teamLeft;
            m_bout = bout;
            m_quickID = quickID;
        }
        /// <summary>
        /// Only the reserves are cleared here; the A1, A2 and B fields keep earlier values, so
        /// AnyFencersSet can still be true afterwards.
        /// </summary>
        public virtual void SetDefaults(bool bRandomSide)
        {
            m_reserveLeft = null;
            m_reserveRight = null;
            m_encounters.Clear();
            m_encVersion++;  // increment so embedded encounters also get updated in json
            for (int i = 0; i < 6; i++)
            {
                m_encounters.Add(new ParaRelayTeamEncounter(this, i));
            }
            m_lastChange = DateTime.UtcNow;
        }
        public virtual int NumEncounters
        {
            get { return 6; }
        }
        public virtual Bout ParentBout
        {
            get { return m_bout; }
        }
        public virtual Team TeamLeft
        {
            get { return m_teamLeft; }
        }
        public virtual Team TeamRight
        {
            get { return m_teamRight; }
        }
        public virtual int QuickID
        {
            get { return m_quickID; }
        }
        public virtual EventFencer FencerA1Left
        {
            get { return m_a1Left; }
        }
        public virtual EventFencer FencerA2Left
        {
            get { return m_a2Left; }
        }
        public virtual EventFencer FencerBLeft
        {
            get { return m_bLeft; }
        }
        public virtual EventFencer ReserveLeft
        {
            get { return m_reserveLeft; }
        }
        public virtual EventFencer FencerA1Right
        {
            get { return m_a1Right; }
        }
        public virtual EventFencer FencerA2Right
        {
            get { return m_a2Right; }
        }
        public virtual EventFencer FencerBRight
        {
            get { return m_bRight; }
        }
        public virtual EventFencer ReserveRight
        {
            get { return m_reserveRight; }
        }
        /// <summary>
        /// Lists the left reserve before the right one and skips any that are null. A new list is
        /// built on each call, so changing it leaves the match fields unchanged.
        /// </summary>
        public virtual IEnumerable<EventFencer> AllReserves
        {
            get
            {
                List<EventFencer> l = new List<EventFencer>();
                if (m_reserveLeft != null) {
                    l.Add(m_reserveLeft);
                }
                if (m_reserveRight != null) {
                    l.Add(m_reserveRight);
                }
                return l;
            }
        }
        public virtual IEnumerable<EventFencer> LeftReserves
        {
            get
            {
                List<EventFencer> l = new List<EventFencer>();
                if (m_reserveLeft != null) {
                    l.Add(m_reserveLeft);
                }
                return l;
            }
        }
        public virtual IEnumerable<EventFencer> RightReserves
        {
            get
            {
                List<EventFencer> l = new List<EventFencer>();
                if (m_reserveRight != null) {
                    l.Add(m_reserveRight);
                }
                return l;
            }
        }
        public virtual IEnumerable<ParaRelayTeamEncounter> Encounters
        {
            get { return m_encounters; }
        }
        /// <summary>
        /// True when any of the eight slot fields on either side is set, reserves included.
        /// </summary>
        public virtual bool AnyFencersSet
        {
            get { return m_a1Left != null || m_a2Left != null || m_bLeft != null || m_reserveLeft != null ||
                         m_a1Right != null || m_a2Right != null || m_bRight != null || m_reserveRight != null; }
        }
        /// <summary>
        /// Always true for relay matches, whatever has been set up.
        /// </summary>
        public virtual bool DidSideDraw
        {
            get { return true; }
        }
        public virtual ITeamEncounter GetEncounter(int index)
        {
            return m_encounters[index];
        }
        /// <summary>
        /// Returns 1 for A1, 2 for A2, 3 for B, 0 for a reserve, and -1 for null or a fencer in no
        /// slot. The checks run in that order, so a fencer stored in two slots gets the first
        /// number that matches.
        /// </summary>
        public virtual int GetFencerPosition(EventFencer f)
        {
            if (f != null) {
                if (f == m_a1Left || f == m_a1Right) {
                    return 1;
                }
                if (f == m_a2Left || f == m_a2Right) {
                    return 2;
                }
                if (f == m_bLeft || f == m_bRight) {
                    return 3;
                }
                if (f == m_reserveLeft || f == m_reserveRight) {
                    return 0;
                }
            }
            return -1;
        }
        public virtual void ClearMatchScores()
        {
            ClearMatchScores(m_teamRight);
            ClearMatchScores(m_teamLeft);
        }
        /// <summary>
        /// Only the right team clears the right scores; any other competitor clears the left scores
        /// to -1.
        /// </summary>
        public virtual void ClearMatchScores(Competitor t)
        {
            foreach (ParaRelayTeamEncounter te in m_encounters) {
                if (t == m_teamRight) {
                    te.ScoreRight = -1;
                }
                else {
                    te.ScoreLeft = -1;
                }
            }
        }
        /// <summary>
        /// The score goes on the last encounter, the sixth after SetDefaults.
        /// </summary>
        public virtual void SetMatchScore(Competitor t, int score)
        {
            ParaRelayTeamEncounter te = m_encounters.Last();
            if (t == m_teamRight) {
                te.ScoreRight = score;
            } else {
                te.ScoreLeft = score;
            }
        }
        /// <summary>
        /// Each list needs at least three fencers in the order A1, A2, B; a fourth becomes the
        /// reserve and any further entries are ignored. The six encounters from SetDefaults must
        /// exist, or the indexing below throws.
        /// </summary>
        public virtual void SetupMatch(List<EventFencer> leftFen, List<EventFencer> rightFen)
        {
            m_a1Left = leftFen[0];
            m_a2Left = leftFen[1];
            m_bLeft = leftFen[2];
            m_reserveLeft = leftFen.Count > 3 ? leftFen[3] : null;
            m_a1Right = rightFen[0];
            m_a2Right = rightFen[1];
            m_bRight = rightFen[2];
            m_reserveRight = rightFen.Count > 3 ? rightFen[3] : null;
            // Clearing every encounter first removes fencers from an earlier setup before the
            // fixed pattern is applied.
            foreach (ParaRelayTeamEncounter e in m_encounters) {
                e.FencerRight = null;
                e.FencerLeft = null;
            }
            // The pattern is index 0 left A1 against right A2, index 1 B against B, index 2 left
            // A2 against right A1, index 3 B against B, index 4 A1 against A1, index 5 A2 against
            // A2. Reserves are not placed in any encounter here.
            m_encounters[0].FencerLeft = m_a1Left;
            m_encounters[0].FencerRight = m_a2Right;
            m_encounters[1].FencerLeft = m_bLeft;
            m_encounters[1].FencerRight = m_bRight;
            m_encounters[2].FencerLeft = m_a2Left;
            m_encounters[2].FencerRight = m_a1Right;
            m_encounters[3].FencerLeft = m_bLeft;
            m_encounters[3].FencerRight = m_bRight;
            m_encounters[4].FencerLeft = m_a1Left;
            m_encounters[4].FencerRight = m_a1Right;
            m_encounters[5].FencerLeft = m_a2Left;
            m_encounters[5].FencerRight = m_a2Right;
        }
        /// <summary>
        /// Accepts the same labels ParaRelayTeamEncounter produces; any other label, or a slot not
        /// yet set, gives null.
        /// </summary>
        public virtual EventFencer GetLeftFencerByPos(string pos)
        {
            switch (pos)
            {
                case "A1": return m_a1Left;
                case "A2": return m_a2Left;
                case "B": return m_bLeft;
                case "R": return m_reserveLeft;
                default: break;
            }
            return null;
        }
        public virtual EventFencer GetRightFencerByPos(string pos)
        {
            switch (pos)
            {
                case "A1": return m_a1Right;
                case "A2": return m_a2Right;
                case "B": return m_bRight;
                case "R": return m_reserveRight;
                default: break;
            }
            return null;
        }
        /// <summary>
        /// Starts from the match's own time and keeps the latest encounter save time, so a change
        /// to any encounter moves the result forward.
        /// </summary>
        public virtual DateTime LastChange
        {
            get
            {
                DateTime maxlastChange = m_lastChange;   // this bout could be the latest change
                foreach (ParaRelayTeamEncounter te in m_encounters)
                {
                    DateTime lastChange = te.LastChangeForSave;
                    if (lastChange > maxlastChange) {
                        maxlastChange = lastChange;
                    }
                }
                return maxlastChange;
            }
        }
        public virtual int EncounterVersion
        {
            get { return m_encVersion; }
        }
        private Bout m_bout;
        private Team m_teamRight;
        private Team m_teamLeft;
        private int m_quickID;
        IList<ParaRelayTeamEncounter>
            m_encounters = new List<ParaRelayTeamEncounter>();
        private EventFencer m_a1Left;
        private EventFencer m_a2Left;
        private EventFencer m_bLeft;
        private EventFencer m_reserveLeft;
        private EventFencer m_a1Right;
        private EventFencer m_a2Right;
        private EventFencer m_bRight;
        private EventFencer m_reserveRight;
        private int m_encVersion;
        private DateTime m_lastChange = DateTime.UtcNow;   // for syncing
    }
}
