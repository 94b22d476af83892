/*
 * Builds the serializable view of a display feed. FeedDTO copies the feed's settings and
 * announcement, clears the divisions display flag when the tournament's authority has no
 * divisions, and wraps each of the feed's events in a FeedEventDTO. FeedEventDTO summarises one
 * event: its current round, the round before it, the seeding rank type, the checked-in count and
 * how long the current round has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "Feed", Namespace = "http://www.valnetix.com")]
	public class FeedDTO
	{
		[DataMember]
		public long ID { get; private set; }

		[DataMember]
		public long TournamentID { get; private set; }

		[DataMember]
		public String Name { get; private set; }

		[DataMember]
		public FeedItemType OmittedItems { get; private set; }

		[DataMember]
		public FeedDisplayOption DisplayOptions { get; private set; }

		[DataMember]
		public List<FeedEventDTO> Events { get; private set; }

		[DataMember]
		public String AnnouncementMessage { get; private set; }

		[DataMember]
		public Priority AnnouncementPriority { get; private set; }

		[DataMember]
		public DateTime AnnouncementOffTime { get; private set; }

		public FeedDTO(Feed f)
		{
			ID = f.ID;
			TournamentID = f.ParentTournament.ID;
			Name = f.Name;
			OmittedItems = f.OmittedItems;
			DisplayOptions = f.DisplayOptions;
			AnnouncementMessage = f.AnnouncementMessage;
			AnnouncementPriority = f.AnnouncementPriority;
			AnnouncementOffTime = f.AnnouncementOffTime;

			// Some authority dependent display options
			IAuthorityData ad = AuthDataFactory.GetAuthData(f.ParentTournament.Authority);
			// Authorities without divisions have that display option cleared,
			// whatever the feed stored.
			if (!ad.HasDivisions)
			{
				// AND with the complement removes only this flag and keeps the other options.
				DisplayOptions &= ~FeedDisplayOption.ShowDivisions;
			}

			// Entries keep the order in which the feed enumerates its events.
			Events = new List<FeedEventDTO>();
			foreach (var ev in f.Events)
			{
				Events.Add(new FeedEventDTO(ev));
			}
		}
	}

	[DataContract(Name = "FeedEvent", Namespace = "http://www.valnetix.com")]
	public class FeedEventDTO
	{
		[DataMember]
		public long EventID { get; private set; }

		[DataMember]
		public long RoundID { get; private set; }

		[DataMember]
		public long LastRoundID { get; private set; }

		[DataMember]
		public bool LastRoundIsElim { get; private set; }

		[DataMember]
		public EventState State { get; private set; }

		[DataMember]
		public int NumCompetitors { get; private set; }

		[DataMember]
		public int MinsSinceRoundStart { get; private set; }

		[DataMember]
		public int RoundNum { get; private set; }

		[DataMember]
		public bool IsStarted { get; private set; }

		[DataMember]
		public bool IsTeamEvent { get; private set; }

		[DataMember]
		public bool IsQualifier { get; private set; }

		[DataMember]
		public string RankType { get; private set; }

		[DataMember]
		public bool UseCountryRegion { get; private set; }

		public FeedEventDTO(FencingEvent ev)
		{
			EventID = ev.ID;
			RoundID = ev.CurrentRound.ID;
			State = ev.GetState();
			RoundNum = ev.CurrentRound.RoundNum;
			IsStarted = ev.IsStarted;
			IsTeamEvent = ev.Type == EventType.Team;
			IsQualifier = ev.IsQualifier;
			UseCountryRegion = ev.ParentTournament.UseCountryRegion;

			// Same rank type choice as in EventDTO.
			switch (ev.Type)
			{
				case EventType.Individual:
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

			// The previous round is looked up by position RoundNum - 1 in Rounds; for example,
			// RoundNum 2 reads the element at index 1. Round 0, or an index past the end, leaves
			// LastRoundID at 0 and LastRoundIsElim false.
			if (ev.CurrentRound.RoundNum > 0)
			{
				Round lastRd = ev.Rounds.ElementAtOrDefault(ev.CurrentRound.RoundNum - 1);
				if (lastRd != null)
				{
					LastRoundID = lastRd.ID;
					LastRoundIsElim = lastRd.RoundType == RoundType.Elimination;
				}
			}

			// Counts only competitors who have checked in, not every entrant.
			NumCompetitors = ev.CheckedInCompetitors.Count();

			// Whole minutes from the round's start to local now, truncated toward zero. A start
			// time in the future gives a negative value.
			MinsSinceRoundStart = (int)(DateTime.Now - ev.CurrentRound.StartTime).TotalMinutes;
		}
	}
}
