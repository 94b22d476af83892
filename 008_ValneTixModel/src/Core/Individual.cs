/*
 * A competitor in an individual event with one fencer. The first EventFencer in m_evFencers holds
 * the event-time affiliations, rating and ranks, and most properties read or write through it. The
 * parameterless and Guid constructors add no fencer, so those properties fail until one exists,
 * because First() throws on an empty sequence. The membership authority starts as the event's
 * authority.
 */
using System;
using System.Linq;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public class Individual : Competitor
	{
		private IndividualEvent m_event;
		private Authority m_memAuth;
		private string m_maskNum = String.Empty;

		public Individual()
		{
		}

		public Individual(IndividualEvent ev, Guid guid)
			: base(guid)
		{
			m_event = ev;
			m_memAuth = ev.Authority;
		}

		/// <summary>
		/// Creates the single EventFencer at index 0, which copies the person's affiliations at
		/// this moment.
		/// </summary>
		public Individual(IndividualEvent ev, Person f)
		{
			m_event = ev;
			m_memAuth = ev.Authority;
			m_evFencers.Add(new EventFencer(this, f, 0));
		}

		public override bool IsTeam
		{
			get
			{
				return false;
			}
		}

		public virtual IndividualEvent ParentEvent
		{
			get { return m_event; }
		}

		public override FencingEvent ParentBaseEvent
		{
			get
			{
				return m_event;
			}
		}

		public override object AcceptVisitor(ICompetitorVisitor visitor, params object[] args)
		{
			return visitor.VisitIndividual(this, args);
		}

		public override FencingClub Club1
		{
			get { return m_evFencers.First().Club1InEvent; }
		}

		public override FencingClub Club2
		{
			get { return m_evFencers.First().Club2InEvent; }
		}

		public override Division Division
		{
			get { return m_evFencers.First().DivisionInEvent; }
		}

		public override Country Country
		{
			get { return m_evFencers.First().CountryInEvent; }
		}

		public override string TrueCountry
		{
			get { return m_evFencers.First().Fencer.TrueCountry; }
			set { m_evFencers.First().Fencer.TrueCountry = value; }
		}

		public override int Region
		{
			get { return m_evFencers.First().Fencer.Region; }
		}

		public virtual Person Fencer
		{
			get { return m_evFencers.First().Fencer; }
		}

		public virtual Membership Membership
		{
			get { return m_evFencers.First().Fencer.GetMembership(m_memAuth); }
		}

		/// <summary>
		/// Chooses whose membership the Membership property looks up. Null is rejected.
		/// </summary>
		public virtual Authority MembershipAuthority
		{
			get { return m_memAuth; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				if (m_memAuth != value)
				{
					m_memAuth = value;
					RecordChange(false);
				}
			}
		}

		public virtual string MaskNum
		{
			get { return m_maskNum; }
			set
			{
				if (m_maskNum != value)
				{
					m_maskNum = value.ClampLength(250);
					RecordChange(false);
				}
			}
		}

		/// <summary>
		/// Reads the fencer's FredID; writes are ignored.
		/// </summary>
		public override int ExternalID
		{
			get
			{
				return m_evFencers.First().Fencer.FredID;
			}
			set
			{
				// can't set this, do nothing
			}
		}

		/// <summary>
		/// When bRankingsOnly is set, only the rating and ranks are refreshed; otherwise affiliations are refreshed too.
		/// </summary>
		public override void Snapshot(bool bRankingsOnly)
		{
			foreach (EventFencer ef in m_evFencers)
			{
				// EventFencer.Snapshot always refreshes affiliations, so a rankings-only snapshot
				// puts the entry-time ones back afterwards.
				FencingClub club1 = ef.Club1InEvent;
				FencingClub club2 = ef.Club2InEvent;
				Division div = ef.DivisionInEvent;
				Country country = ef.CountryInEvent;
				ef.Snapshot(ParentEvent, false);
				if (bRankingsOnly)
				{
					// Restoring through the setters records a change only where the refreshed
					// value differs.
					ef.Club1InEvent = club1;
					ef.Club2InEvent = club2;
					ef.DivisionInEvent = div;
					ef.CountryInEvent = country;
				}
			}
		}

		public virtual WeaponRating RatingInEvent
		{
			get { return m_evFencers.First().RatingInEvent; }
			set { m_evFencers.First().RatingInEvent = value; }
		}

		public virtual float PrimaryRankInEvent
		{
			get { return m_evFencers.First().PrimaryRankInEvent; }
			set { m_evFencers.First().PrimaryRankInEvent = value; }
		}

		public virtual float SecondaryRankInEvent
		{
			get { return m_evFencers.First().SecondaryRankInEvent; }
			set { m_evFencers.First().SecondaryRankInEvent = value; }
		}

		/// <summary>
		/// The fencer is shielded from pass-2 pool swaps when the seed strategy has a primary point
		/// list and the primary rank is at least 0.0001, meaning ranked at all.
		/// </summary>
		public override bool ProtectedFromPass2PoolSwaps
		{
			get
			{
				if (ParentEvent.SeedStrategy.PrimaryPointList == null)
					return false;
				if (m_evFencers.First().PrimaryRankInEvent < 0.0001f)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Stricter than ProtectedFromPass2PoolSwaps, because the rank must also be at most
		/// NumToProtect. Example: with NumToProtect 8, rank 5 is protected in seeding, while rank
		/// 12 is only shielded from pass-2 swaps.
		/// </summary>
		public override bool ProtectedInSeeding
		{
			get
			{
				if (ParentEvent.SeedStrategy.PrimaryPointList == null)
					return false;
				if (m_evFencers.First().PrimaryRankInEvent < 0.0001f)
					return false;

				return (m_evFencers.First().PrimaryRankInEvent <= ParentEvent.SeedStrategy.NumToProtect);
			}
		}

		public override string ToString()
		{
			return Fencer.LastName + " " + Fencer.FirstName;
		}
	}
}
