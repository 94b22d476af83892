/*
 * Builds a display record for one fencer's entry in an event. Clubs, division and country are
 * taken as recorded for that event, with empty strings for missing ones. Rating and the two ranks
 * are filled only when the event's seeding uses them. When results from other events are passed
 * in, Rank1 is replaced by the rank OtherEventResultTeamFormula computes from them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "Fencer", Namespace = "http://www.valnetix.com")]
	public class FencerDTO
	{
		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public string PrimaryClubName { get; private set; }

		[DataMember]
		public string PrimaryClubAbbr { get; private set; }

		[DataMember]
		public string SecondaryClubName { get; private set; }

		[DataMember]
		public string SecondaryClubAbbr { get; private set; }

		[DataMember]
		public string DivisionAbbr { get; private set; }

		[DataMember]
		public string CountryAbbr { get; private set; }

		[DataMember]
		public string Rating { get; private set; }

		[DataMember]
		public string Rank1 { get; private set; }

		[DataMember]
		public string Rank2 { get; private set; }

		public FencerDTO(EventFencer ef, FencingEvent ev, IEnumerable<FinalResult> otherEventResults, IEnumerable<FinalResult> otherEventResults2)
		{
			Name = PersonNameBuilder.BuildShort(ef.Fencer);
			PrimaryClubAbbr = ef.Club1InEvent == null ? "" : ef.Club1InEvent.Abbreviation;
			PrimaryClubName = ef.Club1InEvent == null ? "" : ef.Club1InEvent.Name;
			SecondaryClubAbbr = ef.Club2InEvent == null ? "" : ef.Club2InEvent.Abbreviation;
			SecondaryClubName = ef.Club2InEvent == null ? "" : ef.Club2InEvent.Name;
			DivisionAbbr = ef.DivisionInEvent == null ? "" : ef.DivisionInEvent.Abbreviation;
			CountryAbbr = ef.CountryInEvent == null ? "" : ef.CountryInEvent.Abbreviation;
			Rating = "";
			// Rating stays empty when seeding ignores ratings. Otherwise it is the entry's rating,
			// or the authority's unrated string when the entry has none.
			if (ev.SeedStrategy.UsesRatings)
			{
				if (ef.RatingInEvent != null)
				{
					Rating = ef.RatingInEvent.StrVal;
				}
				else
				{
					IAuthorityData ad = AuthDataFactory.GetAuthData(ev.Authority);
					if (ad.WeaponRatingFactory != null)
					{
						Rating = ad.WeaponRatingFactory.UnratedStr;
					}
				}
			}

			Rank1 = "";
			// A rank of zero or less shows as empty, as does any rank whose point list the seeding
			// lacks.
			if (ev.SeedStrategy.PrimaryPointList != null && ef.PrimaryRankInEvent > 0)
			{
				Rank1 = ef.PrimaryRankInEvent.ToString();
			}

			Rank2 = "";
			if (ev.SeedStrategy.SecondaryPointList != null && ef.SecondaryRankInEvent > 0)
			{
				Rank2 = ef.SecondaryRankInEvent.ToString();
			}

			// Only otherEventResults is checked for null. When it is present, this overrides any
			// Rank1 set above.
			if (otherEventResults != null)
			{
				var rank = OtherEventResultTeamFormula.GetFencerRank(ef.Fencer, otherEventResults, otherEventResults2);
				Rank1 = rank.ToString();
			}
		}
	}
}
