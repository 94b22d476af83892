/*
 * A four-encounter match between two para teams, with the fencing order given by a four-digit
 * string. SetDefaults must run first: it creates the empty encounters, resets the order and bumps
 * the version that refreshes embedded encounters in json. SetupMatch then places each team's
 * fencer of a given gender and wheelchair category into the encounter the order string names.
 * Scores are cleared per side to -1, and a match score is written onto the last encounter.
 * LastChange reports the newest of the match's own time and its encounters' save times. No
 * reserves or fencer positions are kept; those members return empty lists or 0.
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
    public class ParaMixedTeamMatch : FTEntity, ITeamMatch
    {
        [UsedImplicitly]
        protected ParaMixedTeamMatch()
        {
        }
        /// <summary>
        /// The constructor creates no encounters, so call SetDefaults before GetEncounter,
        /// SetupMatch or SetMatchScore.
        /// </summary>
        public ParaMixedTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
        {
            m_teamRight = teamRight;
            m_teamLeft = teamLeft;
            m_bout = bout;
            m_quickID = quickID;
        }
        /// <summary>
        /// Rebuilds encounters at indexes 0 to 3 and empties the order, so AnyFencersSet and
        /// DidSideDraw report false until a valid SetupMatch.
        /// </summary>
        public virtual void SetDefaults(bool bRandomSide)
        {
            m_order = "";
            m_encounters.Clear();
            m_encVersion++;  // increment so embedded encounters also get updated in json
            for (int i = 0; i < 4; i++)
            {
                m_encounters.Add(new ParaMixedTeamEncounter(this, i));
            }
            m_lastChange = DateTime.UtcNow;
        }
        public virtual int NumEncounters
        {
            get { return 4; }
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
        public virtual string Order
        {
            get { return m_order; }
        }
        public virtual IEnumerable<ParaMixedTeamEncounter> Encounters
        {
            get { return m_encounters; }
        }
        /// <summary>
        /// Both this and DidSideDraw become true only once SetupMatch has stored an order of length
        /// four.
        /// </summary>
        public virtual bool AnyFencersSet
        {
            get { return !string.IsNullOrEmpty(m_order); }
        }
        public virtual bool DidSideDraw
        {
            get { return !string.IsNullOrEmpty(m_order); }
        }
        /// <summary>
        /// Each reserve property returns a new empty list on every call.
        /// </summary>
        public virtual IEnumerable<EventFencer> LeftReserves
        {
            get { return new List<EventFencer>(); }
        }
        public virtual IEnumerable<EventFencer> RightReserves
        {
            get { return new List<EventFencer>(); }
        }
        public virtual IEnumerable<EventFencer> AllReserves
        {
            get { return new List<EventFencer>(); }
        }
        public virtual ITeamEncounter GetEncounter(int index)
        {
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
        /// t is compared with == to the right team; any other competitor, including the left team,
        /// has the left scores set to -1 instead.
        /// </summary>
        public virtual void ClearMatchScores(Competitor t)
        {
            foreach (ParaMixedTeamEncounter te in m_encounters) {
                if (t == m_teamRight) {
                    te.ScoreRight = -1;
                }
                else {
                    te.ScoreLeft = -1;
                }
            }
        }
        /// <summary>
        /// Only the last encounter gets the score, which is the fourth after SetDefaults; Last
        /// throws if there are no encounters.
        /// </summary>
        public virtual void SetMatchScore(Competitor t, int score)
        {
            ParaMixedTeamEncounter te = m_encounters.Last();
            if (t == m_teamRight) {
                te.ScoreRight = score;
            } else {
                te.ScoreLeft = score;
            }
        }

        /// <summary>
        /// A null order or one not exactly four characters long is ignored and leaves the earlier
        /// setup in place. Character i is the 1-based encounter for slot i, and the slots run women
        /// B, men B, women A, men A. For example, "3142" puts women B at index 2, men B at index 0,
        /// women A at index 3 and men A at index 1. A non-digit makes int.Parse throw after m_order
        /// has already been stored.
        /// </summary>
        public virtual void SetupMatch(string order)
        {
            if (order == null || order.Length != 4)
                return;
            m_order = order;
            GenderMix[] genderMixes = new GenderMix[] {GenderMix.Womens, GenderMix.Mens, GenderMix.Womens, GenderMix.Mens };
            WheelchairCategory[] wheelchairCategories = new WheelchairCategory[] { WheelchairCategory.B, WheelchairCategory.B, WheelchairCategory.A, WheelchairCategory.A };

            // Clearing first means an encounter that the order never names, for example with
            // "1123", keeps no fencer from an earlier setup.
            foreach (ParaMixedTeamEncounter e in m_encounters) {
                e.FencerRight = null;
                e.FencerLeft = null;
            }
            for (int i = 0; i < 4;i++)
            {
                int iEncIndex = int.Parse(m_order.Substring(i, 1)) - 1;
                m_encounters[iEncIndex].FencerRight = GetFencer(m_teamRight, genderMixes[i], wheelchairCategories[i]);
                m_encounters[iEncIndex].FencerLeft = GetFencer(m_teamLeft, genderMixes[i], wheelchairCategories[i]);
            }
        }
        public virtual DateTime LastChange
        {
            get
            {
                DateTime maxlastChange = m_lastChange;   // this bout could be the latest change
                foreach (ParaMixedTeamEncounter te in m_encounters)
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
        public virtual EventFencer GetFencer(Team t, GenderMix gender, WheelchairCategory cat)
        {
            bool bIsMale = gender == GenderMix.Mens;
            // Returns the team's first fencer with both the classification and the sex; First
            // throws if no team member matches.
            return t.EventFencers.First(f => f.Fencer.IWASClassification == cat && f.Fencer.IsMale == bIsMale);
        }
        private Bout m_bout;
        private Team m_teamRight;
        private Team m_teamLeft;
        private int m_quickID;
        IList<ParaMixedTeamEncounter>
            m_encounters = new List<ParaMixedTeamEncounter>();
        private int m_encVersion;
        private string m_order = "";
        private DateTime m_lastChange = DateTime.UtcNow;   // for syncing
    }
}
