/*
 * An encounter in a para relay team match that labels each side's fencer by relay slot. A fencer
 * who is the match's reserve on that side shows as "R". Otherwise the label comes from fixed
 * tables indexed by encounter number, following the pairing that ParaRelayTeamMatch.SetupMatch
 * uses.
 */
using System;
using System.Resources;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class ParaRelayTeamEncounter : TeamEncounterBase
    {
        private ParaRelayTeamMatch m_match;
        [UsedImplicitly]
        protected ParaRelayTeamEncounter()
        {
        }
        public ParaRelayTeamEncounter(ParaRelayTeamMatch match, int encIndex) :
            base(encIndex, 0, 0, null, null, Guid.NewGuid()) {
            m_match = match;
        }
        public ParaRelayTeamEncounter(ParaRelayTeamMatch match, int encIndex, EventFencer fencerRight, EventFencer fencerLeft, Guid g) :
            base(encIndex, 0, 0, fencerRight, fencerLeft, g) {
            m_match = match;
        }
        public virtual ParaRelayTeamMatch ParentMatch
        {
            get { return m_match; }
        }
        public override string GetLeftPosition()
        {
            if (m_fencerLeft != null && m_fencerLeft == m_match.ReserveLeft) {
                return "R";
            }
            // The table is read at EncounterNum minus one, so EncounterNum 3 on the left gives
            // "A2"; a value outside 1 to 6 throws.
            return kPosStrLeft[EncounterNum - 1];
        }
        public override string GetRightPosition()
        {
            if (m_fencerRight != null && m_fencerRight == m_match.ReserveRight) {
                return "R";
            }
            return kPosStrRight[EncounterNum - 1];
        }
        /// <summary>
        /// Entry k is the slot for the encounter at index k. Left and right line up with
        /// SetupMatch, so index 0 pairs left A1 with right A2 and index 4 pairs A1 with A1.
        /// </summary>
        private static string[] kPosStrLeft= new string[] { "A1", "B", "A2", "B", "A1", "A2" };
        private static string[] kPosStrRight = new string[] { "A2", "B", "A1", "B", "A1", "A2" };
    }
}
