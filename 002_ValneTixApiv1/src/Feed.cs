/*
 * Data shapes that the client fills from a feed request: a Feed carries its tournament, the item
 * kinds it lists in OmittedItems, display flags, one FeedEvent per event with that event's round
 * and state, and an announcement with a priority and a switch-off time. The two flag enums give
 * each member its own bit, so several choices fit in one value.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Api.v1
{
	public class Feed
	{
		public long			ID { get; set; }
		public long			TournamentID { get; set; }
		public string		Name { get; set; }
		/// <summary>
		/// A bit set of FeedItemType, e.g. CheckInList | NoShowList is 3 and holds both kinds at
		/// once.
		/// </summary>
		public FeedItemType OmittedItems { get; set; }
		public FeedDisplayOption DisplayOptions { get; set; }
		public List<FeedEvent> Events { get; set; }
		public string			AnnouncementMessage { get; set; }
		public Priority		AnnouncementPriority { get; set; }
		public DateTime		AnnouncementOffTime { get; set; }
	}

	public class FeedEvent
	{
		public long		EventID { get; set; }
		public long		RoundID { get; set; }
		public long		LastRoundID { get; set; }
		public bool		LastRoundIsElim { get; set; }
		public EventState	State { get; set; }
		public int		NumCompetitors { get; set; }
		public int		MinsSinceRoundStart { get; set; }
		public int		RoundNum { get; set; }
		public bool		IsStarted { get; set; }
		public bool		IsTeamEvent { get; set; }
		public bool		IsQualifier { get; set; }
		public string	RankType { get; set; }
		public bool		UseCountryRegion { get; set; }
	}

	public enum Priority { Low, Medium, High }

	/// <summary>
	/// Each member is a distinct power of two, so members combine with | and are tested with
	/// HasFlag; no member has the value 0, so an empty set is just 0.
	/// </summary>
	[Flags]
	public enum FeedItemType
	{
		CheckInList = 1,
		NoShowList = 2,
		InitialSeeding = 4,
		RoundSeeding = 8,
		CompPoolStripAssignments = 16,
		RefStripAssignments = 32,
		PoolScores = 64,
		DETableau = 128,
		CompDEStripAssignments = 256,
		EventFormat = 512,
		ResultsSoFar = 1024,
		FinalResults = 2048,
		Announcement = 4096,
		TeamMatch = 8192,
		PoolSummary = 16384,
		FencersByCountry = 32768,
		TemporaryPoolResults = 65536,
		CallRoomBouts = 131072
	}

	/// <summary>
	/// Same one-bit-per-member scheme written in hex; 0x004 and 0x008 are simply 4 and 8.
	/// </summary>
	[Flags]
	public enum FeedDisplayOption
	{
		ShowReferees = 0x0001,
		ShowStrips = 0x0002,
		ShowBoutTimes = 0x004,
		ShowEntireTableau = 0x008,
		ShowClubs = 0x10,
		ShowDivisions = 0x20,
		ShowCountries = 0x40,
		ShowClassifications = 0x80,
		ShowPoolsWithoutScores = 0x100,
		ShowRefereeStrips = 0x200,
		ShowFencersByCountryInPools = 0x0400,
		ShowFencersByCountryInDEs = 0x0800,
		ShowRefsInUnfencedDEBouts = 0x1000,
		ShowCallRoom = 0x2000,
		ShowCheckedInOnly = 0x4000
	}
}
