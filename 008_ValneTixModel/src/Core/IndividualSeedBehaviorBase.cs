using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// A foundation for the indivudual seeding methods intended to standardize how comparison
	/// steps are applied for age/rating/criteria in a specific order.
	/// </summary>
	public abstract class IndividualSeedBehaviorBase : ISeedBehavior
	{
		protected abstract IEnumerable<ISeedComparison> SortSteps { get; }

		protected abstract bool UsesRating { get; }

		protected abstract bool UsesAge { get; }

		// Comparison results from this only used to break a tie.
		public bool CanMoveCompetitorUp(Competitor sel, Competitor above)
		{
			var s = (Individual)sel;
			var a = (Individual)above;
			int ret = MultiStepComparer(s, a);
			// A move is allowed only when the full multi-step comparison finds the two competitors
			// equal.
			if (ret == 0)
			{
				return true;
			}

			return false;
		}

		// Comparison results from this only used to break a tie.
		public bool CanMoveCompetitorDown(Competitor sel, Competitor below)
		{
			var s = (Individual)sel;
			var b = (Individual)below;
			int ret = MultiStepComparer(s, b);
			if (ret == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Perform seeding.
		/// </summary>
		/// <param name="ev">The event in which to perform comparisons.</param>
		/// <param name="seedData">How seeding should be performed.</param>
		/// <param name="comps">Competitors to place in order by following the rules.</param>
		/// <param name="bRandomize">Whether or not to also apply the randomization rules.</param>
		/// <param name="compSeeds">An output parameter for how the seeding should look.</param>
		public void PerformSeeding(FencingEvent ev, SeedStrategy seedData, IEnumerable<Competitor> comps, bool bRandomize, IDictionary<Competitor, Seed> compSeeds)
		{
			// First, add all fencers with protected points to a new protected list.
			var lessProtected = new List<Competitor>();
			var protectedComps = new List<Competitor>();
			foreach (Individual roundCompetitor in comps)
			{
				bool bProtectable = false;
				if (seedData.PrimaryPointList != null)
				{
					// If the competitor has points in the point list we're using, and they
					// fall above the cutoff position, consider them protected and exclude
					// them from the full seeding.
					float pointRank = roundCompetitor.PrimaryRankInEvent;
					// The rank must be positive, with the 0.0001 margin absorbing float noise, and
					// must not exceed NumToProtect. A rank of 0 means no points, so that
					// competitor is never protected.
					if (pointRank > 0.0001f && pointRank <= seedData.NumToProtect)
					{
						protectedComps.Add(roundCompetitor);
						bProtectable = true;
					}
				}

				if (!bProtectable)
				{
					lessProtected.Add(roundCompetitor);
				}
			}

			var mergeSorter = new MergeSorter<Competitor>();

			// Only merge sort the protected competitors if there are any
			if (protectedComps.Any())
			{
				// Protected competitors are ordered by primary point rank alone, not by the full
				// set of sort steps.
				mergeSorter.Sort(protectedComps, ProtectedComparer);
			}

			mergeSorter.Sort(lessProtected, MultiStepComparer);
			
			// Reset random range if US event doesn't use it or it is a veteran event
			if (ev.Authority.UseFIERules || (ev.AgeLimit != null && ev.AgeLimit.IsVeteran))
			{
				bRandomize = false;
			}

			if (bRandomize)
			{
				RandomizeEqualRatingsAndRanks(protectedComps);
				RandomizeEqualRatingsAndRanks(lessProtected);
			}

			// Generate the seeds from the sorted lists, starting with the protected ones (which have priority).
			compSeeds.Clear();
			// Protected competitors take seeds 1..P and the rest continue from P+1, so protection
			// always outranks the multi-step order.
			int seed = 1;
			foreach (Competitor comp in protectedComps)
			{
				compSeeds.Add(comp, new Seed(seed));
				++seed;
			}
			foreach (Competitor comp in lessProtected)
			{
				compSeeds.Add(comp, new Seed(seed));
				++seed;
			}
		}

		private void RandomizeEqualRatingsAndRanks(List<Competitor> compList)
		{
			if (compList.Count < 2)
			{
				return;
			}

			int i = 0;
			while (i < compList.Count)
			{
				var comp1 = (Individual)compList[i];
				int count = 1;
				for (int j = i + 1; j < compList.Count; ++j)
				{
					var comp2 = (Individual)compList[j];

					float ptDiff = Math.Abs(comp2.PrimaryRankInEvent - comp1.PrimaryRankInEvent);
					float ptDiff2 = Math.Abs(comp2.SecondaryRankInEvent - comp1.SecondaryRankInEvent);
					// A run ends at the first competitor who differs from the run's first
					// competitor, not from the previous one. Both ranks must match within 0.0001,
					// and the rating must match when ratings are used.
					if (ptDiff > 0.0001f || ptDiff2 > 0.0001f || (UsesRating && comp1.RatingInEvent != comp2.RatingInEvent))
					{
						// First point rank or rating doesn't match, on to the next person
						break;
					}

					// Check age if it will be used
					if (UsesAge && comp1.Fencer.BirthDate != null && comp2.Fencer.BirthDate != null
						&& comp1.Fencer.BirthDate.Value != comp2.Fencer.BirthDate.Value)
					{
						break;
					}

					++count;
				}

				// Shuffle the run of equal competitors in place
				CompetitorListUtil.RandomizeRange(compList, i, count);

				// Go on to the first index which is not explicitly equal to the one we just started with
				i += count;
			}
		}

		private static int ProtectedComparer(Competitor x, Competitor y)
		{
			var c = new SeedComparisonPrimaryPointRank();
			return c.Compare(x, y);
		}

		private int MultiStepComparer(Competitor x, Competitor y)
		{
			foreach (var comparison in SortSteps)
			{
				int ret = comparison.Compare(x, y);

				if (ret != 0)
				{
					return ret;
				}
			}

			return 0;
		}
	}
}
