/*
 * Flattens a Competitor into a serializable record for elimination displays. The constructor fills
 * the fields that every competitor has, then calls AcceptVisitor so that VisitIndividual or
 * VisitTeam fills Name and Rating, plus FIEID for individuals. For NCAA events the club and
 * country fields are swapped.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "ElimCompetitor", Namespace = "http://www.valnetix.com")]
	public class ElimCompetitorDTO: ICompetitorVisitor
	{
		[DataMember]
		public long ID { get; set; }

		[DataMember]
		public long FIEID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Position { get; set; }

		[DataMember]
		public string ClubAbbr { get; set; }

		[DataMember]
		public string DivAbbr { get; set; }

		[DataMember]
		public string CountryAbbr { get; set; }

		[DataMember]
		public string Rating { get; set; }

		[DataMember]
		public int NumLeftys { get; set; }

		[UsedImplicitly]
		public ElimCompetitorDTO()
		{
		}

		public ElimCompetitorDTO(Competitor c)
		{
			ID = c.ID;
			ClubAbbr = c.Club1 != null ? c.Club1.ShortName : "UNAT";
			DivAbbr = c.Division != null ? c.Division.Abbreviation : "";
			NumLeftys = c.NumLeftys;
			// Under NCAA the club short name moves into CountryAbbr and ClubAbbr is blanked, so an
			// unattached competitor there shows CountryAbbr "UNAT".
			if (c.ParentBaseEvent.Authority.Abbreviation == "NCAA")
			{
				CountryAbbr = ClubAbbr;
				ClubAbbr = "";
			}
			else
			{
				CountryAbbr = c.Country == null ? "" : c.Country.Abbreviation;
			}

			// Dispatches on the competitor's concrete kind. The visit methods write straight into
			// this object, and their return value is ignored.
			c.AcceptVisitor(this);
		}

		#region ICompetitorVisitor Members

		public object VisitIndividual(Individual ind, params object[] args)
		{
			FIEID = ind.Fencer.FIEID;
			Name = PersonNameBuilder.BuildShort(ind.Fencer);
			Rating = "";
			// With no rating in the event, the authority's unrated string is used if the authority
			// has a rating factory; otherwise Rating stays empty.
			if (ind.RatingInEvent == null)
			{
				IAuthorityData ad = AuthDataFactory.GetAuthData(ind.ParentEvent.Authority);
				if (ad.WeaponRatingFactory != null)
				{
					Rating = ad.WeaponRatingFactory.UnratedStr;
				}
			}
			else
			{
				Rating = ind.RatingInEvent.StrVal;
			}

			return null;
		}

		public object VisitTeam(Team t, params object[] args)
		{
			Name = t.Name;
			Rating = "";
			return null;
		}

		#endregion
	}
}
