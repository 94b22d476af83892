/*
 * An encounter in a veteran team match that also carries an age category string. Each side shows
 * "R" when its fencer is one of the match's reserves on either side; otherwise it shows the number
 * held in the base class.
 */
using System;
using System.Linq;
using System.Resources;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class VetTeamEncounter : TeamEncounterBase
    {
        private VetTeamMatch m_match;
        [UsedImplicitly]
        protected VetTeamEncounter()
        {
        }
        public VetTeamEncounter(VetTeamMatch match, int encIndex) :
            base(encIndex, 0, 0, null, null, Guid.NewGuid()) {
            m_match = match;
            m_ageCategory = "";
        }
        public VetTeamEncounter(VetTeamMatch match, int encIndex, EventFencer fencerRight, EventFencer fencerLeft, string age, Guid g) :
            base(encIndex, 0, 0, fencerRight, fencerLeft, g) {
            m_match = match;
            m_ageCategory = age;
        }
        public virtual VetTeamMatch ParentMatch
        {
            get { return m_match; }
        }
        /// <summary>
        /// Empty until VetTeamMatch.SetupMatch assigns a band such as "V60".
        /// </summary>
        public override string AgeCategory
        {
            get { return m_ageCategory; }
            set { m_ageCategory = value; }
        }
        public override string GetLeftPosition()
        {
            // AllReserves holds both sides' reserves and no nulls, so a null fencer never shows
            // "R". The list is rebuilt on each call.
            if( m_match.AllReserves.Contains(m_fencerLeft) ) {
                return "R";
            }
            return m_numLeft.ToString();
        }
        public override string GetRightPosition()
        {
            if( m_match.AllReserves.Contains(m_fencerRight) ) {
                return "R";
            }
            return m_numRight.ToString();
        }

        private string m_ageCategory = "";
    }
}
