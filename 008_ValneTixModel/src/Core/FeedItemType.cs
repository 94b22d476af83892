/*
 * Bit flags naming the kinds of feed item, from check-in lists to the call room, so that any set
 * of them fits in one int.
 */
using System;

namespace ValneTix.Model.Core
{
	[Flags]
	public enum FeedItemType
	{
		None = 0,
		CheckInList			= 0x0001,
		NoShowList			= 0x0002,
		InitialSeeding		= 0x0004,
		RoundSeeding		= 0x0008,
		CompPoolStripAssignments	= 0x0010,
		RefStripAssignments			= 0x0020,
		PoolScores					= 0x0040,
		DETableau					= 0x0080,
		CompDEStripAssignments		= 0x0100,
		EventFormat			= 0x0200,
		ResultsSoFar		= 0x0400,
		FinalResults		= 0x0800,
		Announcement		= 0x1000,
		TeamMatch			= 0x2000,
		PoolSummary			= 0x4000,
		FencersByCountry	= 0x8000,
		/// <summary>
		/// These two values are still single bits, 0x10000 and 0x20000, even though they are
		/// written with eight hex digits.
		/// </summary>
		TemporaryPoolResults = 0x00010000,
		CallRoom = 0x00020000
	}
}
