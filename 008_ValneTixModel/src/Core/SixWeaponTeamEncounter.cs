/*
 * Extends the base team encounter with a link to its six-weapon team match, and uses that match's
 * reserves to label each side's position.
 */
using System;
using System.Linq;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary> Describes an encounter between two six weapon fencers </summary>
    [Serializable]
    public class SixWeaponTeamEncounter : TeamEncounterBase
    {
        [UsedImplicitly]
        protected SixWeaponTeamEncounter()
        {
        }

        /// <summary>    TeamEncounter constructor
        /// </summary>
        public SixWeaponTeamEncounter(
            SixWeaponTeamMatch match,
            int encIndex,
            int rightNum,
            int leftNum,
            EventFencer fencerRight,
            EventFencer fencerLeft,
            Guid guid)
            : base( encIndex, rightNum, leftNum, fencerRight, fencerLeft, guid)
        {
            m_match = match;
        }

        public virtual SixWeaponTeamMatch ParentMatch
        {
            get { return m_match; }
        }

        /// <summary>
        /// Returns "R" when the left fencer is among the match's reserves; otherwise returns the
        /// left number stored by the base constructor, for example "3".
        /// </summary>
        public override string GetLeftPosition()
        {
            if( m_match.AllReserves.Contains(m_fencerLeft) )
            {
                return "R";
            }
            return m_numLeft.ToString();
        }

        /// <summary>
        /// Same rule for the right side, using the right fencer and number.
        /// </summary>
        public override string GetRightPosition()
        {
            if (m_match.AllReserves.Contains(m_fencerRight))
            {
                return "R";
            }
            return m_numRight.ToString();
        }

        private SixWeaponTeamMatch m_match;
    }
}
