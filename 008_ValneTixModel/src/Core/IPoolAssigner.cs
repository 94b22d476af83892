/*
 * Distributes competitors into pools from layout data, with a flag for where the top seed goes.
 */
using System.Collections.Generic;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public interface IPoolAssigner
	{
		void AssignCompetitorsToPools(List<Competitor> allComps, LayoutPoolData layoutData, bool bTopSeedInLargestPool);
	}
}
