/*
 * Builds a serializable summary of a FencingEvent for clients. The constructor copies fields and
 * passes this object to the event as a visitor to get "Individual" or "Team". It then derives
 * display strings: renamed USFA age limits, the seeding rank type, point list abbreviations and a
 * status label. All setters are private, so the values are fixed once construction ends.
 */
using System;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "Event", Namespace = "http://www.valnetix.com")]
	public class EventDTO: IEventVisitor 
	{
		[DataMember]
		public long ID { get; private set; }

		[DataMember]
		public long TournamentID { get; private set; }

		[DataMember]
		public string EventType { get; private set; }

		[DataMember]
		public String TeamType { get; private set; }

		[DataMember]
		public DateTime RegCloseTime { get; private set; }

		[DataMember]
		public float EntryFee { get; private set; }

		[DataMember]
		public String Weapon { get; private set; }

		[DataMember]
		public String AgeLimit { get; private set; }

		[DataMember]
		public String GenderMix { get; private set; }

		[DataMember]
		public String RatingLevel { get; private set; }

		[DataMember]
		public String Wheelchair { get; private set; }

		[DataMember]
		public String State { get; private set; }

		[DataMember]
		public String RankType { get; private set; }

		[DataMember]
		public String PointList1Abbr { get; private set; }

		[DataMember]
		public String PointList2Abbr { get; private set; }

		[DataMember]
		public bool IsQualifier { get; private set; }

		[DataMember]
		public bool IsStarted { get; private set; }

		[DataMember]
		public bool IsFinished { get; private set; }

		[DataMember]
		public String AltName { get; private set; }

		[DataMember]
		public int CurRoundNum { get; private set; }

		[DataMember]
		public int DispIndex { get; private set; }

		[DataMember]
		public String LiveResultsURL { get; private set; }

		[DataMember]
		public bool IsToday { get; private set; }

		public EventDTO(FencingEvent ev)
		{
			ID = ev.ID;
			TournamentID = ev.ParentTournament.ID;
			// The visitor's return value, cast to string, names the event type.
			EventType = ev.AcceptVisitor(this) as String;
			TeamType = ev.TeamType.ToString();
			RegCloseTime = ev.DateAndTime;
			EntryFee = ev.EntryFee;
			Weapon = ev.Weapon.ToString();
			AgeLimit = ev.AgeLimit != null ? ev.AgeLimit.ShortName : "";
			// Only for USFA are the short names U-19 and U-16 rewritten as Junior and Cadet
			// labels; any other value passes through unchanged.
			if (ev.Authority.Abbreviation == "USFA")
			{
				if (AgeLimit == "U-19")
				{
					AgeLimit = "Junior (U19)";
				}

				if (AgeLimit == "U-16")
				{
					AgeLimit = "Cadet (U16)";
				}
			}

			GenderMix = ev.GenderMix.ToString();
			// Rating level is shown for USFA events only and is empty for other authorities.
			RatingLevel = ev.Authority.Abbreviation == "USFA" ? ev.RatingLevel.ToString() : "";
			// A None category is sent as an empty string rather than its enum name.
			Wheelchair = ev.Wheelchair != WheelchairCategory.None ? ev.Wheelchair.ToString() : "";
			IsQualifier = ev.IsQualifier;
			IsStarted = ev.IsStarted;
			IsFinished = ev.IsFinished;
			AltName = ev.AltName ?? "";
			CurRoundNum = ev.CurrentRound.RoundNum;
			// Shifts the display index to start at 1, so a stored 0 is sent as 1.
			DispIndex = ev.DisplayIndex+1;
			LiveResultsURL = ev.ParentTournament.FTLiveURL;
			// True when either day of the event falls on the server's local date; the second day
			// counts only when it is set.
			IsToday = ev.DateAndTime.Date == DateTime.Today.Date || (ev.Day2DateAndTime.HasValue && ev.Day2DateAndTime.Value.Date == DateTime.Today.Date);

			// For individual events, seeding by both ranks and ratings gives RankRating, ranks
			// alone gives Rank, and anything else gives Rating. Other event types use Points when
			// team points seed the event, else Rank.
			switch (ev.Type)
			{
				case ValneTix.Model.Core.EventType.Individual:
					if (ev.SeedStrategy.UsesRanks && ev.SeedStrategy.UsesRatings)
					{
						RankType = "RankRating";
					}
					else if (ev.SeedStrategy.UsesRanks)
					{
						RankType = "Rank";
					}
					else
					{
						RankType = "Rating";
					}

					break;
				default:
					RankType = ev.SeedStrategy.UsesTeamPoints ? "Points" : "Rank";
					break;
			}

			PointList1Abbr = ev.SeedStrategy.PrimaryPointList != null ? ev.SeedStrategy.PrimaryPointList.Abbreviation : "";
			PointList2Abbr = ev.SeedStrategy.SecondaryPointList != null ? ev.SeedStrategy.SecondaryPointList.Abbreviation : "";

			// Checks run from the latest stage to the earliest, so a finished event reads Finished
			// even though it has also started.
			if (ev.IsFinished)
			{
				State = "Finished";
			}
			else if (ev.IsStarted)
			{
				State = "In Progress";
			}
			else if (ev.IsRegistrationClosed)
			{
				State = "Registration Closed";
			}
			else
			{
				State = "Registration Open";
			}

		}

		#region IEventVisitor Members

		public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
		{
			return "Individual";
		}

		public object VisitTeamEvent(TeamEvent ev, params object[] args)
		{
			return "Team";
		}

		#endregion
	}
}
