/*
 * Orders competitors by comparing their seeds from a shared dictionary; a competitor missing from
 * it gets the seed just past the dictionary's count.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public class CompetitorSeedComparer : IComparer<Competitor>
	{
		public CompetitorSeedComparer(IDictionary<Competitor, Seed> seeds)
		{
			m_seeds = seeds;
		}

		public int Compare(Competitor x, Competitor y)
		{
			// For example, with three seeded competitors, any unseeded competitor is compared as
			// seed 4.
			var xSeed = !m_seeds.ContainsKey(x) ? new Seed(m_seeds.Count + 1) : m_seeds[x];
			var ySeed = !m_seeds.ContainsKey(y) ? new Seed(m_seeds.Count + 1) : m_seeds[y];

			return xSeed.CompareTo(ySeed);
		}

		private IDictionary<Competitor, Seed> m_seeds;
	}
}
