/*
 * Seeds competitors into a seed dictionary by strategy, optionally randomized, and says whether a
 * selected competitor may move above or below another.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public interface ISeedBehavior
	{
		void PerformSeeding(FencingEvent ev, SeedStrategy seedData, IEnumerable<Competitor> comps, bool bRandomize, IDictionary<Competitor, Seed> compSeeds);
		bool CanMoveCompetitorUp(Competitor sel, Competitor above);
		bool CanMoveCompetitorDown(Competitor sel, Competitor below);
	}
}
