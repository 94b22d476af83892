/*
 * Builds one row of a seeded report for a competitor in a round. The constructor first calls the
 * competitor's AcceptVisitor, so the matching visit method fills FencerID, TeamID, Name and Rank
 * for an individual or a team. It then sets the seed text, withdrawal flags, status, club,
 * division, country and pool statistics. Missing clubs, division or country become an empty string
 * and id 0. The parameterless constructor leaves every field at its default.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	/// <summary>
	/// Competitor visitor for supporting GetSeededEventReportForTournament.  We could have a visitor to support a
	/// different operation, like GetReportForTournament.  We only know it's one of many kinds of competitors.
	/// </summary>
	[DataContract(Name = "SeededCompetitor", Namespace = "http://www.scoresuite.example")]
	public class SeededCompetitorDTO : ICompetitorVisitor
	{
		#region ===================================== Data Memebers ===========================================
		[DataMember]
		public Int64 FencerID { get; set; }
		[DataMember]
		public Int64 TeamID { get; set; }
		[DataMember]
		public string Seed { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Rank { get; set; }
		[DataMember]
		public string PrimaryClubAbbr { get; set; }
		[DataMember]
		public long PrimaryClubID { get; set; }
		[DataMember]
		public string SecondaryClubAbbr { get; set; }
		[DataMember]
		public long SecondaryClubID { get; set; }
		[DataMember]
		public string DivisionAbbr { get; set; }
		[DataMember]
		public long DivisionID { get; set; }
		[DataMember]
		public string CountryAbbr { get; set; }
		[DataMember]
		public long CountryID { get; set; }
		[DataMember]
		public Boolean IsExcluded { get; set; }
		[DataMember]
		public Boolean IsNoShow { get; set; }
		[DataMember]
		public String Status { get; set; }
		[DataMember]
		public bool HasPoolResults { get; set; }
		[DataMember]
		public int PoolVictories { get; set; }
		[DataMember]
		public float PoolWinPercentage { get; set; }
		[DataMember]
		public int PoolTouchesScored { get; set; }
		[DataMember]
		public int PoolTouchesReceived { get; set; }
		[DataMember]
		public int PoolIndicator { get; set; }
		#endregion ============================================================================================

		#region ======================================= CTORS ========================================
		[UsedImplicitly]
		public SeededCompetitorDTO()
		{
		}

		/// <summary>
		/// r, comp and s are dereferenced and must not be null; wdx and res may be null. GetStatus
		/// also reads r.ParentEvent.
		/// </summary>
		public SeededCompetitorDTO(Round r, Competitor comp, Seed s, WDXReason? wdx, PoolResult res)
		{
			comp.AcceptVisitor(this);
			Seed = s.ToString();
			// Only these two reasons set a flag; a medical withdrawal sets neither, though
			// GetStatus still reports it as "Eliminated".
			IsExcluded = wdx.HasValue && (wdx.Value == WDXReason.Exclude);
			IsNoShow = wdx.HasValue && (wdx.Value == WDXReason.ScratchNoShow);
			Status = GetStatus(comp, r, s, wdx);
			PrimaryClubAbbr = comp.Club1 == null ? "" : comp.Club1.ShortName;
			PrimaryClubID = comp.Club1 == null ? 0L : comp.Club1.ID;
			SecondaryClubAbbr = comp.Club2 == null ? "" : comp.Club2.ShortName;
			SecondaryClubID = comp.Club2 == null ? 0L : comp.Club2.ID;
			DivisionAbbr = comp.Division == null ? "" : comp.Division.Abbreviation;
			DivisionID = comp.Division == null ? 0L : comp.Division.ID;
			CountryAbbr = comp.Country == null ? "" : comp.Country.Abbreviation;
			CountryID = comp.Country == null ? 0L : comp.Country.ID;

			// Without pool results the pool fields keep their default 0, so HasPoolResults is what
			// tells a reader "no results" apart from real zeros.
			HasPoolResults = res != null;
			if (res != null)
			{
				PoolVictories = res.Victories;
				PoolWinPercentage = res.WinPercentage;
				PoolTouchesScored = res.TouchesScored;
				PoolTouchesReceived = res.TouchesReceived;
				PoolIndicator = res.Indicator;
			}
		}
		#endregion ======================================================================================

		#region ============================================  Visitor methods =======================================
		public object VisitIndividual(Individual ind, params object[] args)
		{
			FencerID = ind.Fencer.ID;
			TeamID = 0;
			Name = PersonNameBuilder.Build(ind.Fencer);

			// Rank is the rating text, if the strategy uses ratings, followed by point ranks
			// joined with "/". For example, rating "A23" with primary 5 and secondary 12 gives
			// "A23/5/12", and with no primary rank it gives "A23/--/12".
			StringBuilder b = new StringBuilder();
			bool usesPrimary = ind.ParentEvent.SeedStrategy.PrimaryPointList != null;
			bool usesSecondary = ind.ParentEvent.SeedStrategy.SecondaryPointList != null;

			if (ind.ParentEvent.SeedStrategy.UsesRatings)
			{
				if (ind.RatingInEvent != null)
				{
					b.Append(ind.RatingInEvent.StrVal);
				}
				else
				{
					// With no rating in the event, the authority's unrated text is used; if that
					// authority has no rating factory, nothing is appended.
					var authData = AuthDataFactory.GetAuthData(ind.ParentEvent.Authority);

					if (authData.WeaponRatingFactory != null)
					{
						b.Append(authData.WeaponRatingFactory.UnratedStr);
					}
				}
			}

			// strings are empty if the event doesn't support them
			var primRank = "";
			// A rank of zero or below counts as absent and leaves the string empty, so it adds no
			// separator.
			if (usesPrimary && ind.PrimaryRankInEvent > 0.0f)
			{
				primRank = ind.PrimaryRankInEvent.ToString();
			}

			var secRank = "";
			if (usesSecondary && ind.SecondaryRankInEvent > 0.0f)
			{
				secRank = ind.SecondaryRankInEvent.ToString();
			}

			// When only the secondary list is configured, neither branch runs and Rank holds the
			// rating text alone.
			if (usesPrimary && usesSecondary)
			{
				bool hasPrimary = !string.IsNullOrEmpty(primRank);
				bool hasSecondary = !string.IsNullOrEmpty(secRank);

				if ((hasPrimary || hasSecondary) && b.Length > 0)
				{
					b.Append("/");
				}

				if (hasPrimary)
				{
					b.Append(primRank);

					if (hasSecondary)
					{
						b.Append("/");
						b.Append(secRank);
					}
				}
				else if (hasSecondary)
				{
					// "--" marks a missing primary rank
					b.Append("--/");
					b.Append(secRank);
				}
			}
			else if (usesPrimary && !string.IsNullOrEmpty(primRank))
			{
				if (b.Length > 0)
				{
					b.Append("/");
				}
				b.Append(primRank);
			}

			Rank = b.ToString();
			return null;
		}

		public object VisitTeam(Team t, params object[] args)
		{
			FencerID = 0;
			TeamID = t.ID;
			Name = t.Name;
			// Teams show either their team rank or their team points, chosen by the event's
			// seeding strategy; no rating is used.
			if (t.ParentEvent.SeedStrategy.UsesTeamRank)
			{
				Rank = t.TeamRank.ToString();
			}
			else
			{
				Rank = t.TeamPoints.ToString();
			}

			return null;
		}
		#endregion ==================================================================================================

		#region ============================================ Helpers =============================================
		/// <summary>
		/// The checks run in order and the first match wins. For example, seed 3 in a round with 4
		/// byes is "Exempt from this round" whatever wdx holds, unless the seed did not finish. A
		/// reason other than the three listed falls through to the elimination check, where -1
		/// means not eliminated. A first round with no elimination gives "".
		/// </summary>
		private static string GetStatus(Competitor c, Round r, Seed s, WDXReason? wdx)
		{
			if (!s.DidNotFinish && s.Value <= r.NumByes)
				return "Exempt from this round";

			if (wdx.HasValue)
			{
				switch (wdx.Value)
				{
					case WDXReason.MedicalWithdraw:
						return "Eliminated";
					case WDXReason.Exclude:
						return "Excluded";
					case WDXReason.ScratchNoShow:
						return "Eliminated";
					default:
						break;
				}
			}

			int r2OfE = r.ParentEvent.GetRoundOfElimination(c);
			if (r2OfE != -1 && r2OfE < r.RoundNum)
				return "Eliminated";

			if (r.RoundNum < 2)
				return "";

			return "Advanced";
		}
		#endregion ==================================================================================================
	}
}
