/*
 * Defines three individual seeding behaviours. Each supplies an ordered list of seed comparisons
 * plus flags saying whether ratings and ages are used. The base class consumes these; here they
 * only fix the order of tie-breaking steps.
 */
using ValneTix.Common;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
  public class SeedByRankAndAge : IndividualSeedBehaviorBase
  {
    protected override IEnumerable<ISeedComparison> SortSteps
    {
      get { return s_sortSteps; }
    }

    protected override bool UsesRating
    {
      get { return false; }
    }

    protected override bool UsesAge
    {
      get { return true; }
    }

    /// <summary>
    /// Compares by primary point rank first, then by age. The list is static and shared by every
    /// instance.
    /// </summary>
    private static ISeedComparison[] s_sortSteps = new ISeedComparison[]
    {
      new SeedComparisonPrimaryPointRank(),
      new SeedComparisonAge(false)
    };
  }

  public class SeedByAgeWithinRating : IndividualSeedBehaviorBase
  {
    protected override IEnumerable<ISeedComparison> SortSteps
    {
      get { return s_sortSteps; }
    }

    protected override bool UsesRating
    {
      get { return true; }
    }

    protected override bool UsesAge
    {
      get { return true; }
    }

    /// <summary>
    /// Rating rank decides first, then age, then rating year. Unlike the rank-and-age list, the age
    /// step is constructed with true.
    /// </summary>
    private static ISeedComparison[] s_sortSteps = new ISeedComparison[]
    {
      new SeedComparisonRatingRank(),
      new SeedComparisonAge(true),
      new SeedComparisonRatingYear()
    };
  }

  public class SeedByRankWithinRatingYear : IndividualSeedBehaviorBase
  {
    protected override IEnumerable<ISeedComparison> SortSteps
    {
      get { return s_sortSteps; }
    }

    protected override bool UsesRating
    {
      get { return true; }
    }

    protected override bool UsesAge
    {
      get { return false; }
    }

    /// <summary>
    /// Rating rank decides first, then rating year, and primary point rank last. Age is not used.
    /// </summary>
    private static ISeedComparison[] s_sortSteps = new ISeedComparison[]
    {
      new SeedComparisonRatingRank(),
      new SeedComparisonRatingYear(),
      new SeedComparisonPrimaryPointRank()
    };
  }
}
