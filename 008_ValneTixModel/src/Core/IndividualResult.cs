/*
 * Final result for one individual competitor. The old rating is the one snapshotted into the
 * event, read when the result is built, and the new rating comes from the caller. Hide is always
 * passed as false. MemberNum falls back to an empty string when there is no membership or member
 * number.
 */
using System;

namespace ValneTix.Model.Core
{
	public class IndividualResult : FinalResult
	{
		private Person m_fencer;
		private Individual m_ind;
		private WeaponRating m_oldRating;
		private WeaponRating m_newRating;

		public IndividualResult(FencingEvent ev, Individual ind, Seed place, bool bBlackCard, bool bScratch, int qualFor, WeaponRating newRating)
			: base (ev, ind, place, bBlackCard, bScratch, qualFor, false)
		{
			m_fencer = ind.Fencer;
			m_ind = ind;
			m_oldRating = ind.RatingInEvent;
			m_newRating = newRating;
		}

		public override void AcceptVisitor(IResultVisitor visitor, params object[] args)
		{
			visitor.VisitIndividualResult(this, args);
		}

		public int BirthYear
		{
			get { return m_fencer.BirthYear; }
		}

		public DateTime? BirthDate
		{
			get { return m_fencer.BirthDate; }
		}

		public string MemberNum
		{
			get
			{
				Membership mem = m_ind.Membership;
				if (mem == null || mem.MemberNum == null)
					return String.Empty;
				return mem.MemberNum;
			}
		}

		public override WeaponRating OldRating
		{
			get { return m_oldRating; }
		}

		public override WeaponRating NewRating
		{
			get { return m_newRating; }
		}
	}
}
