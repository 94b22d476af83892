/*
 * Flattens a team match into serializable data. TeamMatchDTO copies the ids, team type and reserve
 * names, then builds one TeamEncounterDTO per encounter index. When the parent bout's LeftySwapped
 * flag is set, both classes exchange each left/right pair: team ids, reserves, positions, scores,
 * fencers and countries. Both must read the flag the same way so the ids and the encounters stay
 * on matching sides. An empty fencer slot becomes zero ids and empty strings.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	#region Class TeamEncounter
	[DataContract(Name = "TeamEncounter", Namespace = "http://www.scoresuite.example")]
	public class TeamEncounterDTO
	{
		#region === Data Members ===================
		[DataMember]
		public int EncounterNum { get; set; }
		[DataMember]
		public string PositionRight { get; set; }
		[DataMember]
		public string PositionLeft { get; set; }
		[DataMember]
		public int ScoreRight { get; set; }
		[DataMember]
		public int ScoreLeft { get; set; }
		[DataMember]
		public Int64 FencerIDRight { get; set; }
		[DataMember]
		public Int64 FencerFIEIDRight { get; set; }
		[DataMember]
		public string FencerNameRight { get; set; }
		[DataMember]
		public string CountryRight { get; set; }
		[DataMember]
		public Int64 FencerIDLeft { get; set; }
		[DataMember]
		public Int64 FencerFIEIDLeft { get; set; }
		[DataMember]
		public string FencerNameLeft { get; set; }
		[DataMember]
		public string CountryLeft { get; set; }
		#endregion ==============================

		#region === CTORS ================================
		public TeamEncounterDTO() { }

		/// <summary>
		/// If either argument is null, every field keeps its default: zeros and null strings, not
		/// empty strings.
		/// </summary>
		public TeamEncounterDTO(ITeamEncounter enc, ITeamMatch match)
		{
			if (enc != null && match != null)
			{
				EncounterNum = enc.EncounterNum;

				// With the swap, an encounter with ScoreLeft 5 and ScoreRight 3 yields ScoreRight
				// 5 and ScoreLeft 3, and the left fencer fills the Right fields, carrying the left
				// team's country.
				if (match.ParentBout.LeftySwapped)
				{
					PositionRight = enc.GetLeftPosition();
					PositionLeft = enc.GetRightPosition();
					ScoreRight = enc.ScoreLeft;
					ScoreLeft = enc.ScoreRight;

					// An empty slot gives zero ids and empty strings instead of dereferencing a
					// null fencer.
					if (enc.FencerLeft == null)
					{
						FencerIDRight = 0;
						FencerFIEIDRight = 0;
						FencerNameRight = "";
						CountryRight = "";
					}
					else
					{
						FencerIDRight = enc.FencerLeft.Fencer.ID;
						FencerFIEIDRight = enc.FencerLeft.Fencer.FIEID;
						FencerNameRight = PersonNameBuilder.BuildShort(enc.FencerLeft.Fencer);
						// The country comes from the fencer's team, not from the fencer.
						CountryRight = (match.TeamLeft.Country == null) ? "" : match.TeamLeft.Country.Abbreviation;
					}

					if (enc.FencerRight == null)
					{
						FencerIDLeft = 0;
						FencerFIEIDLeft = 0;
						FencerNameLeft = "";
						CountryLeft = "";
					}
					else
					{
						FencerIDLeft = enc.FencerRight.Fencer.ID;
						FencerFIEIDLeft = enc.FencerRight.Fencer.FIEID;
						FencerNameLeft = PersonNameBuilder.BuildShort(enc.FencerRight.Fencer);
						CountryLeft = (match.TeamRight.Country == null) ? "" : match.TeamRight.Country.Abbreviation;
					}
				}
				else
				{
					PositionRight = enc.GetRightPosition();
					PositionLeft = enc.GetLeftPosition();
					ScoreRight = enc.ScoreRight;
					ScoreLeft = enc.ScoreLeft;

					if (enc.FencerRight == null)
					{
						FencerIDRight = 0;
						FencerFIEIDRight = 0;
						FencerNameRight = "";
						CountryRight = "";
					}
					else
					{
						FencerIDRight = enc.FencerRight.Fencer.ID;
						FencerFIEIDRight = enc.FencerRight.Fencer.FIEID;
						FencerNameRight = PersonNameBuilder.BuildShort(enc.FencerRight.Fencer);
						CountryRight = (match.TeamRight.Country == null) ? "" : match.TeamRight.Country.Abbreviation;
					}

					if (enc.FencerLeft == null)
					{
						FencerIDLeft = 0;
						FencerFIEIDLeft = 0;
						FencerNameLeft = "";
						CountryLeft = "";
					}
					else
					{
						FencerIDLeft = enc.FencerLeft.Fencer.ID;
						FencerFIEIDLeft = enc.FencerLeft.Fencer.FIEID;
						FencerNameLeft = PersonNameBuilder.BuildShort(enc.FencerLeft.Fencer);
						CountryLeft = (match.TeamLeft.Country == null) ? "" : match.TeamLeft.Country.Abbreviation;
					}
				}
			}
		}
		#endregion ========================================
	}
	#endregion Class TeamEncounter

	#region Class TeamMatch
	[DataContract(Name = "TeamMatch", Namespace = "http://www.scoresuite.example")]
	public class TeamMatchDTO
	{
		#region === Data Members ===================
		[DataMember]
		public Int64 ParentBoutID { get; set; }
		[DataMember]
		public Int64 TeamMatchID { get; set; }
		[DataMember]
		public Int64 TeamRightID { get; set; }
		[DataMember]
		public Int64 TeamLeftID { get; set; }
		[DataMember]
		public string TeamType { get; set; }
		[DataMember]
		public TeamEncounterDTO[] Encounters { get; set; }
		[DataMember]
		public string[] LeftReserveNames { get; set; }
		[DataMember]
		public string[] RightReserveNames { get; set; }
		#endregion ==============================

		#region == CTORS ==============================
		public TeamMatchDTO() { }

		public TeamMatchDTO(ITeamMatch match)
		{
			ParentBoutID = match.ParentBout.ID;
			TeamMatchID = match.ID;
			// The team type is sent as the enum member's name.
			TeamType = match.ParentBout.ParentRound.ParentEvent.TeamType.ToString();
			// The array is sized to NumEncounters and filled by index from 0. A null encounter
			// still yields an entry, left at its defaults.
			Encounters = new TeamEncounterDTO[match.NumEncounters];

			if (match.ParentBout.LeftySwapped)
			{
				TeamRightID = match.TeamLeft.ID;
				TeamLeftID = match.TeamRight.ID;
				// Reserves use the full name form, while the encounter fencers use the short form.
				LeftReserveNames = match.RightReserves.Select(ef => PersonNameBuilder.Build(ef.Fencer)).ToArray();
				RightReserveNames = match.LeftReserves.Select(ef => PersonNameBuilder.Build(ef.Fencer)).ToArray();
			}
			else
			{
				TeamRightID = match.TeamRight.ID;
				TeamLeftID = match.TeamLeft.ID;
				LeftReserveNames = match.LeftReserves.Select(ef => PersonNameBuilder.Build(ef.Fencer)).ToArray();
				RightReserveNames = match.RightReserves.Select(ef => PersonNameBuilder.Build(ef.Fencer)).ToArray();
			}

			for (int i = 0; i < match.NumEncounters; ++i)
			{
				TeamEncounterDTO encounterDto = new TeamEncounterDTO(match.GetEncounter(i), match);
				Encounters[i] = encounterDto;
			}
		}
		#endregion ================================
	}
	#endregion Class TeamMatch
}
