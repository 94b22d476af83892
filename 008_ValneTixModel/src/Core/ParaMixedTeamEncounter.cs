/*
 * An encounter in a para mixed team match that keeps a link to its parent match. It labels each
 * side by that side's fencer, as a gender letter followed by the wheelchair classification.
 */
using System;
using System.Resources;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class ParaMixedTeamEncounter : TeamEncounterBase
    {
        private ParaMixedTeamMatch m_match;
        [UsedImplicitly]
        protected ParaMixedTeamEncounter()
        {
        }
        public ParaMixedTeamEncounter(ParaMixedTeamMatch match, int encIndex) :
            base(encIndex, 0, 0, null, null, Guid.NewGuid()) {
            m_match = match;
        }
        public ParaMixedTeamEncounter(ParaMixedTeamMatch match, int encIndex, EventFencer fencerRight, EventFencer fencerLeft, Guid g) :
            base(encIndex, 0, 0, fencerRight, fencerLeft, g) {
            m_match = match;
        }
        public virtual ParaMixedTeamMatch ParentMatch
        {
            get { return m_match; }
        }
        public override string GetLeftPosition()
        {
            // A male fencer classed B gives "M B". The fencer is read without a null check, so it
            // must be assigned first, as ParaMixedTeamMatch.SetupMatch does.
            return string.Format("{0} {1}", m_fencerLeft.Fencer.IsMale ? "M" : "F", m_fencerLeft.Fencer.IWASClassification);
        }
        public override string GetRightPosition()
        {
            return string.Format("{0} {1}", m_fencerRight.Fencer.IsMale ? "M" : "F", m_fencerRight.Fencer.IWASClassification);
        }
    }
}
