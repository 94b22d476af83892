/*
 * A six-encounter veteran team match in which each team fields fencers by age band "V50", "V60" or
 * "V70", with an optional reserve per band. SetDefaults clears the reserves and the age order,
 * rebuilds six empty encounters and bumps the version that refreshes embedded encounters in json.
 * SetupMatch stores the reserves and the age order, then fills the encounters in two rounds of
 * three. Each encounter gets an age band and, for each team, the band member who is not that
 * band's reserve. Scores are cleared per side to -1, the match score goes on the last encounter,
 * and LastChange reports the newest change.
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
    public class VetTeamMatch : FTEntity, ITeamMatch
    {
        [UsedImplicitly]
        protected VetTeamMatch()
        {
        }
        public VetTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
        {
            m_teamRight = teamRight;
            m_teamLeft = teamLeft;
            m_bout = bout;
            m_quickID = quickID;
        }
        public virtual void SetDefaults(bool bRandomSide)
        {
            m_reserveLeft50 = null;
            m_reserveLeft60 = null;
            m_reserveLeft70 = null;
            m_reserveRight50 = null;
            m_reserveRight60 = null;
            m_reserveRight70 = null;
            m_ageOrder = "";
            m_encounters.Clear();
            m_encVersion++;  // increment so embedded encounters also get updated in json
            for (int i = 0; i < 6; i++)
            {
                m_encounters.Add(new VetTeamEncounter(this, i));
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
        public virtual string AgeOrder
        {
            get { return m_ageOrder; }
        }
        /// <summary>
        /// With one member in the band, that member plays even if marked reserve. With more, the
        /// first member plays unless it is the reserve, in which case the second does; members X
        /// and Y with reserve X give Y.
        /// </summary>
        public virtual EventFencer GetLeftActiveFencer(string age)
        {
            IList<EventFencer> ageMembers = m_teamLeft.GetTeamMembersByVetAge(age);
            if( ageMembers.Count == 1 ) {
                return ageMembers[0];
            }
            EventFencer reserve = GetLeftReserve(age);
            if( ageMembers[0] != reserve ) {
                return ageMembers[0];
            }
            return ageMembers[1];
        }
        public virtual EventFencer GetRightActiveFencer(string age)
        {
            IList<EventFencer> ageMembers = m_teamRight.GetTeamMembersByVetAge(age);
            if( ageMembers.Count == 1 ) {
                return ageMembers[0];
            }
            EventFencer reserve = GetRightReserve(age);
            if( ageMembers[0] != reserve ) {
                return ageMembers[0];
            }
            return ageMembers[1];
        }
        /// <summary>
        /// Only "V50", "V60" and "V70" are recognised; any other age gives null.
        /// </summary>
        public virtual EventFencer GetLeftReserve(string age)
        {
            switch( age ) {
                case "V50": return m_reserveLeft50;
                case "V60": return m_reserveLeft60;
                case "V70": return m_reserveLeft70;
            }
            return null;
        }
        public virtual EventFencer GetRightReserve(string age)
        {
            switch( age ) {
                case "V50": return m_reserveRight50;
                case "V60": return m_reserveRight60;
                case "V70": return m_reserveRight70;
            }
            return null;
        }
        /// <summary>
        /// Reserves are listed in V50, V60, V70 order with nulls skipped, in a new list on each
        /// call.
        /// </summary>
        public virtual IEnumerable<EventFencer> LeftReserves
        {
            get {
                List<EventFencer> l = new List<EventFencer>();
                if( m_reserveLeft50 != null ) {
                    l.Add(m_reserveLeft50);
                }
                if( m_reserveLeft60 != null ) {
                    l.Add(m_reserveLeft60);
                }
                if( m_reserveLeft70 != null ) {
                    l.Add(m_reserveLeft70);
                }
                return l;
            }
        }
        public virtual IEnumerable<EventFencer> RightReserves
        {
            get
            {
                List<EventFencer> l = new List<EventFencer>();
                if( m_reserveRight50 != null ) {
                    l.Add(m_reserveRight50);
                }
                if( m_reserveRight60 != null ) {
                    l.Add(m_reserveRight60);
                }
                if( m_reserveRight70 != null ) {
                    l.Add(m_reserveRight70);
                }
                return l;
            }
        }
        /// <summary>
        /// Left reserves come before right reserves, each in band order.
        /// </summary>
        public virtual IEnumerable<EventFencer> AllReserves
        {
            get
            {
                List<EventFencer> l = new List<EventFencer>();
                l.AddRange(LeftReserves);
                l.AddRange(RightReserves);
                return l;
            }
        }
        public virtual IEnumerable<VetTeamEncounter> Encounters
        {
            get { return m_encounters; }
        }
        /// <summary>
        /// Both this and DidSideDraw follow whether SetupMatch stored a non-empty age order.
        /// </summary>
        public virtual bool AnyFencersSet
        {
            get { return !string.IsNullOrEmpty(m_ageOrder); }
        }
        public virtual bool DidSideDraw
        {
            get { return !string.IsNullOrEmpty(m_ageOrder); }
        }
        public virtual ITeamEncounter GetEncounter(int index) {
            return m_encounters[index];
        }
        /// <summary>
        /// Every fencer reports position 0 in this format.
        /// </summary>
        public virtual int GetFencerPosition(EventFencer f)
        {
            return 0;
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
            foreach( VetTeamEncounter te in m_encounters ) {
                if( t == m_teamRight ) {
                    te.ScoreRight = -1;
                } else {
                    te.ScoreLeft = -1;
                }
            }
        }
        public virtual void SetMatchScore(Competitor t, int score)
        {
            VetTeamEncounter te = m_encounters.Last();
            if( t == m_teamRight ) {
                te.ScoreRight = score;
            } else {
                te.ScoreLeft = score;
            }
        }
        /// <summary>
        /// Each reserve list must be null or hold at least three entries in V50, V60, V70 order;
        /// entries may be null. ageOrder is split on spaces and hyphens and needs at least three
        /// tokens, of which only the first three are used.
        /// </summary>
        public virtual void SetupMatch(string ageOrder, List<EventFencer> leftReserves, List<EventFencer> rightReserves)
        {
            m_ageOrder = ageOrder;
            // Reserves are stored before any encounter is filled because GetLeftActiveFencer and
            // GetRightActiveFencer read them.
            m_reserveLeft50 = leftReserves == null ? null : leftReserves[0];
            m_reserveLeft60 = leftReserves == null ? null : leftReserves[1];
            m_reserveLeft70 = leftReserves == null ? null : leftReserves[2];
            m_reserveRight50 = rightReserves == null ? null : rightReserves[0];
            m_reserveRight60 = rightReserves == null ? null : rightReserves[1];
            m_reserveRight70 = rightReserves == null ? null : rightReserves[2];
            // Clearing the band and fencers first leaves no trace of an earlier setup in any
            // encounter.
            foreach( VetTeamEncounter e in m_encounters ) {
                e.AgeCategory = "";
                e.FencerRight = null;
                e.FencerLeft = null;
            }
            string[] ageArr = ageOrder.Split(new char[] {' ','-'}, StringSplitOptions.RemoveEmptyEntries);
            // The three bands repeat in both rounds: "V60-V50-V70" gives indexes 0 to 2 V60, V50,
            // V70, and indexes 3 to 5 the same again.
            for( int i = 0;i < 2;i++ ) {
                for( int j = 0;j < 3;j++ ) {
                    string age = ageArr[j];
                    // ElementAtOrDefault gives null when fewer encounters exist, for example
                    // before SetDefaults, and those slots are skipped.
                    VetTeamEncounter ve = m_encounters.ElementAtOrDefault(i * 3 + j);
                    if( ve != null ) {
                        ve.AgeCategory = age;
                        ve.FencerLeft = GetLeftActiveFencer(age);
                        ve.FencerRight = GetRightActiveFencer(age);
                    }
                }
            }
        }
        public virtual DateTime LastChange
        {
            get
            {
                DateTime maxlastChange = m_lastChange;   // this bout could be the latest change
                foreach( VetTeamEncounter te in m_encounters )
                {
                    DateTime lastChange = te.LastChangeForSave;
                    if( lastChange > maxlastChange ) {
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
        IList<VetTeamEncounter> 
            m_encounters = new List<VetTeamEncounter>();
        private EventFencer m_reserveLeft50;
        private EventFencer m_reserveLeft60;
        private EventFencer m_reserveLeft70;
        private EventFencer m_reserveRight50;
        private EventFencer m_reserveRight60;
        private EventFencer m_reserveRight70;
        private int m_encVersion;
        private string m_ageOrder = "";
        private DateTime m_lastChange = DateTime.UtcNow;   // for syncing
    }
}
