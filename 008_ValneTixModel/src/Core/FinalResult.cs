/*
 * Base for one competitor's final line in an event's results. Place, black-card and scratch flags,
 * qualification bits and the hide flag are set at construction. Subclasses add the old and new
 * ratings and visitor dispatch. The affiliation getters read through the competitor on each call.
 */
using System;

namespace ValneTix.Model.Core
{
	public abstract class FinalResult
	{
		private FencingEvent m_event;
		private Competitor m_competitor;
		private Seed m_place;
		private bool m_bBlackCarded;
		private bool m_bScratched;
		private int m_qualFor;
		private bool m_bHide;

		public const string kAutoQualified = "Auto";

		public abstract void AcceptVisitor(IResultVisitor visitor, params object[] args);

		protected FinalResult(FencingEvent ev, Competitor c, Seed s, bool bBlackCard, bool bScratch, int qualFor, bool bHide)
		{
			m_event = ev;
			m_competitor = c;
			m_place = s;
			m_bBlackCarded = bBlackCard;
			m_bScratched = bScratch;
			m_qualFor = qualFor;
			m_bHide = bHide;
		}

		public Competitor Competitor
		{
			get { return m_competitor; }
		}

		public FencingEvent Event
		{
			get { return m_event; }
		}

		public Seed FinalPlace
		{
			get { return m_place; }
			set { m_place = value; }
		}

		public bool Hide
		{
			get
			{
				return m_bHide;
			}
		}

		public bool BlackCarded
		{
			get { return m_bBlackCarded; }
		}

		public bool ScratchedNoShow
		{
			get { return m_bScratched; }
		}

		/// <summary>
		/// True for any nonzero qualification bits, unless the competitor was already prequalified.
		/// </summary>
		public bool EarnedQualification
		{
			get { return m_qualFor != 0 && !m_competitor.PreQualified; }
		}

		/// <summary>
		/// Earning points, when requested, takes precedence and adds the built string only if the
		/// Veteran bit is also set. Next, a prequalified competitor gets kAutoQualified. No bits
		/// gives an empty string; otherwise the string is built from the bits.
		/// </summary>
		public string GetQualificationString(bool bIncludePoints)
		{
			if (bIncludePoints && (m_qualFor & EventQualFor.EarnsPoints.Value) != 0)
			{
				string s = "Earns points";
				if ((m_qualFor & EventQualFor.Veteran.Value) != 0)
					s += ", " + EventQualFor.BuildQualString(m_qualFor, true, m_event.GenderMix, m_event.Weapon);
				return s;
			}

			if (m_competitor.PreQualified)
				return kAutoQualified;

			if (m_qualFor == 0)
				return String.Empty;

			return EventQualFor.BuildQualString(m_qualFor, true, m_event.GenderMix, m_event.Weapon);
		}

		public Division Division
		{
			get { return m_competitor.Division; }
		}

		public Country Country
		{
			get { return m_competitor.Country; }
		}

		public FencingClub Club1
		{
			get { return m_competitor.Club1; }
		}

		public FencingClub Club2
		{
			get { return m_competitor.Club2; }
		}

		public abstract WeaponRating NewRating { get; }

		public abstract WeaponRating OldRating { get; }
	}
}
