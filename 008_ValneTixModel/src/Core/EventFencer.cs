/*
 * Records one person's entry within a competitor for an event. It holds the rating, both seeding
 * ranks and the club, division and country used while the event runs, so later edits to the Person
 * do not shift the event. The constructors copy the affiliations at creation. Snapshot re-reads
 * them, plus the rating and ranks unless bAffilOnly is set, from the person and the tournament.
 * Setters call RecordChange only when the value differs.
 */
using System;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	public class EventFencer : FTPublishableEntity
	{
		[UsedImplicitly]
		private int m_index;
		private Competitor m_parentComp;
		private Person m_fencer;
		private WeaponRating m_rating;
		private float m_primaryRank;
		private float m_secondaryRank;
		private string m_weapon;

		private FencingClub m_club1;
		private FencingClub m_club2;
		private Division m_division;
		private Country m_country;

		public EventFencer()
		{
			m_index = 0;
		}

		/// <summary>
		/// Takes the person's affiliations now. The rating and ranks keep their defaults until they
		/// are set or Snapshot runs.
		/// </summary>
		public EventFencer(Competitor c, Person f, int index, Guid guid)
			: base(guid)
		{
			m_index = index;
			m_parentComp = c;
			m_fencer = f;

			// Copy off the fencer's affiliations, which may change before the event is run.
			m_club1 = f.Club1;
			m_club2 = f.Club2;
			m_division = f.Division;
			m_country = f.Country;
		}

		public EventFencer(Competitor c, Person f, int index)
		{
			m_index = index;
			m_parentComp = c;
			m_fencer = f;

			// Copy off the fencer's affiliations, which may change before the event is run.
			m_club1 = f.Club1;
			m_club2 = f.Club2;
			m_division = f.Division;
			m_country = f.Country;
		}

		/// <summary>
		/// Like the other constructors, but the rating and both ranks come from the caller.
		/// </summary>
		public EventFencer(Competitor c, Person f, WeaponRating rating, float priRank, float secRank, int index)
		{
			m_index = index;
			m_parentComp = c;
			m_fencer = f;
			m_rating = rating;
			m_primaryRank = priRank;
			m_secondaryRank = secRank;

			// Copy off the fencer's affiliations, which may change before the event is run.
			m_club1 = f.Club1;
			m_club2 = f.Club2;
			m_division = f.Division;
			m_country = f.Country;
		}

		public virtual Competitor ParentCompetitor
		{
			get { return m_parentComp; }
		}

		public virtual Person Fencer
		{
			get { return m_fencer; }
		}

		public virtual WeaponRating RatingInEvent
		{
			get { return m_rating; }
			set
			{
				if (m_rating != value)
				{
					m_rating = value;
					RecordChange(true);
				}
			}
		}

		public virtual float PrimaryRankInEvent
		{
			get { return m_primaryRank; }
			set
			{
				// Floats are compared within 0.0001, so tiny rounding differences record no
				// change.
				if (Math.Abs(value - m_primaryRank) > 0.0001f)
				{
					m_primaryRank = value;
					RecordChange(true);
				}
			}
		}

		public virtual float SecondaryRankInEvent
		{
			get { return m_secondaryRank; }
			set
			{
				if (Math.Abs(value - m_secondaryRank) > 0.0001f)
				{
					m_secondaryRank = value;
					RecordChange(true);
				}
			}
		}

		public virtual FencingClub Club1InEvent
		{
			get { return m_club1; }
			set
			{
				if (value != m_club1)
				{
					m_club1 = value;
					RecordChange(true);
				}
			}
		}

		public virtual FencingClub Club2InEvent
		{
			get { return m_club2; }
			set
			{
				if (value != m_club2)
				{
					m_club2 = value;
					RecordChange(true);
				}
			}
		}

		public virtual Division DivisionInEvent
		{
			get { return m_division; }
			set
			{
				if (value != m_division)
				{
					m_division = value;
					RecordChange(true);
				}
			}
		}

		public virtual Country CountryInEvent
		{
			get { return m_country; }
			set
			{
				if (value != m_country)
				{
					m_country = value;
					RecordChange(true);
				}
			}
		}

		public virtual string WeaponOrReserve
		{
			get { return m_weapon; }
			set
			{
				// The ClampLength(1) result is what gets compared and stored, so a value that
				// clamps to the current one records nothing.
				string weapon = value.ClampLength(1);
				if (weapon != m_weapon)
				{
					m_weapon = weapon;
					RecordChange(true);
				}
			}
		}

		/// <summary>
		/// Unless bAffilOnly is set, the rating and ranks go through their setters. A missing
		/// ranking or no seed strategy gives 0. Affiliations are written straight to the fields,
		/// and a division is kept only if it belongs to the event's authority. One RecordChange
		/// then runs whether or not anything changed.
		/// </summary>
		public virtual void Snapshot(FencingEvent ev, bool bAffilOnly)
		{
			if (!bAffilOnly)
			{
				// Snapshot the fencer's rating and other properties.
				RatingInEvent = m_fencer.GetWeaponRating(ev.Weapon, ev.Authority);
				if (ev.SeedStrategy != null)
				{
					RankValue rank = ev.ParentTournament.GetWeaponRanking(m_fencer, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
					if (rank != null)
						PrimaryRankInEvent = rank.Value;
					else
						PrimaryRankInEvent = 0f;

					rank = ev.ParentTournament.GetWeaponRanking(m_fencer, ev.Weapon, ev.SeedStrategy.SecondaryPointList);
					if (rank != null)
						SecondaryRankInEvent = rank.Value;
					else
						SecondaryRankInEvent = 0f;
				}
				else
				{
					PrimaryRankInEvent = 0;
					SecondaryRankInEvent = 0;
				}
			}

			m_club1 = m_fencer.Club1;
			m_club2 = m_fencer.Club2;
			m_country = m_fencer.Country;
			if (m_fencer.Division != null && m_fencer.Division.Authority == ev.Authority)
				m_division = m_fencer.Division;
			else
				m_division = null;

			RecordChange(true);
		}
	}
}
