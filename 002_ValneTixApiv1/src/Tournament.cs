/*
 * Tournament details as returned by the tournament reads, including its feeds, plus the EventState
 * stages that FeedEvent.State takes.
 */
using System;
using System.Collections.Generic;

namespace ValneTix.Api.v1
{
	public class Tournament
	{
		public long ID { get; set; }
		public string Guid { get; set; }
		public string Name { get; set; }
		public string Venue { get; set; }
		public string AuthorityName { get; set; }
		public string AuthorityAbbr { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public float RegFee { get; set; }
		public List<Feed> Feeds { get; set; }
		public bool AllFinished { get; set; }
		public string FTLiveURL { get; set; }
	}

	/// <summary>
	/// Values follow declaration order from 0, e.g. Finished is 12 and Unknown is 13; the two
	/// WithRSF elimination states after it are 14 and 15, so inserting or reordering members
	/// renumbers them.
	/// </summary>
	public enum EventState
	{
		NotFencedToday,
		RegistrationOpen,
		RegistrationClosed,
		RegistrationClosedNoneAbsent,
		SetupPools,
		PoolsNoScores,
		PoolsWithScores,
		EliminationHeld,
		EliminationNoStripsNoRSF,
		EliminationNoScoresNoRSF,
		EliminationWithScoresNoRSF,
		EliminationWithScoresWithRSF,
		Finished,
		Unknown,
		EliminationNoStripsWithRSF,
		EliminationNoScoresWithRSF
	}
}
