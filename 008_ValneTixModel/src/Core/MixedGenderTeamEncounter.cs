/*
 * Ties one encounter of a mixed-gender team match to the match that owns it, so that each side's
 * position label can be worked out from the match's current reserve slots.
 */
using ValneTix;


using JetBrains.Annotations;
using System.Linq;

namespace ValneTix.Model.Core
{
	public class MixedGenderTeamEncounter : TeamEncounterBase
	{
		private MixedGenderTeamMatch m_match;

		// NHibernate.
		[UsedImplicitlyAttribute]
		protected MixedGenderTeamEncounter()
		{
		}

		public MixedGenderTeamEncounter(MixedGenderTeamMatch match, int encIndex, int rightNum, int leftNum, EventFencer fencerRight, EventFencer fencerLeft, System.Guid g)
			: base(encIndex, rightNum, leftNum, fencerRight, fencerLeft, g)
		{
			m_match = match;
        }

        public virtual MixedGenderTeamMatch ParentMatch { get { return m_match; } }

        public override string GetLeftPosition()
        {
            // A fencer found in any of the match's four reserve slots is shown as "R". Otherwise
            // the stored slot number is shown, such as 5.
            return m_match.AllReserves.Contains(m_fencerLeft) ? "R" : m_numLeft.ToString();
        }

        public override string GetRightPosition()
        {
            return m_match.AllReserves.Contains(m_fencerRight) ? "R" : m_numRight.ToString();
        }
    }
}
