/*
 * Tracks affiliation conflicts among competitors being placed into temporary pools. It is set up
 * from all competitors and a pool count, then answers per-affiliation stats, competitors, counts,
 * extremes and conflict checks for a pool.
 */
using System.Collections.Generic;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public interface IConflictManager
	{
		void Initialize(List<Competitor> allComps, int numPools, List<string> layoutLog, bool bSmartLayout); // for new tournaments
		AffiliationStats GetItemStats(IAffiliation item);	// for existing tournaments
		List<Competitor> GetItemCompetitors(IAffiliation item, TemporaryPool pool);
		int GetAffiliationCountInPool(IAffiliation item, TemporaryPool pool);
		IAffiliation GetItemMostOverMax(IEnumerable<Competitor> comps);
		IAffiliation GetItemMostUnderMin(IEnumerable<Competitor> comps);
		/// <summary>
		/// Pool conflict scores come back as a writable pair of ints.
		/// </summary>
		WritableTuple<int, int> GetPoolConflictScores(TemporaryPool pool);
		bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts);
		bool IsSimpleConflict(Competitor c1, Competitor c2);

		string ItemName { get; }
	}
}
