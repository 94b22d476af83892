using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	// interface definition for snakers
	public interface IPoolSnaker
	{
		// This method positions the competitors in the pools.
		// It is up to the snaker algorithm whether the pools
		// should be reordered.
		void PlaceCompetitors(List<Competitor> allComps, TemporaryPool[] pools, bool bTopSeedInLargestPool);
	}
}
