/*
 * Common view of a pool: its number, strip, scheduled time, two referees and its full and active
 * competitor sequences. The strip, the time and both referees are settable.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public interface IPool
	{
		int PoolNum { get; }

		string StripNum { get; set; }
		System.DateTime? ScheduledTime { get; set; }
		bool UseTeamOrder { get; }
		IEnumerable<Competitor> AllCompetitors { get; }
		IEnumerable<Competitor> ActiveCompetitors { get; }
		Referee Referee1 { get; set; }
		Referee Referee2 { get; set; }
	}
}
