/*
 * Holds an event's seeding settings (strategy type, point lists, protect count and source events)
 * and turns the strategy type into a behavior object that does the sorting. Setting SeedStratType
 * picks the behavior. PerformSeeding and the move checks pass straight through to that behavior,
 * handing the strategy itself along so the behavior can read these settings. The Uses properties
 * report which kinds of data the chosen behavior relies on.
 */
using System.Collections.Generic;

using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class SeedStrategy
    {
        /// <summary>
        /// Protect count that SeedingRules substitutes when a rule says "All".
        /// </summary>
        public const int kProtectAll = 9999;

        /// <summary>
        /// Leaves every property at its default; m_behavior stays null until SeedStratType is
        /// assigned.
        /// </summary>
        [UsedImplicitly]
        private SeedStrategy()
        {
        }

        public SeedStrategy(SeedStrategyType ssType, PointList priList, int numProt, PointList secList, FencingEvent seedFrom, FencingEvent seedFrom2)
        {
            // Assigned through the property first, so the behavior exists before any seeding call.
            SeedStratType = ssType;
            PrimaryPointList = priList;
            SecondaryPointList = secList;
            NumToProtect = numProt;

            SeedFromEvent = seedFrom;
            SeedFromEvent2 = seedFrom2;
        }
        public SeedStrategyType SeedStratType
        {
            get 
            { 
                 return m_stratType; 
            }
            set
            {
                m_stratType = value;
                // Replaces the behavior on each assignment; values without a case keep whichever
                // behavior was set before. Several team strategy types share one team-rank or
                // team-points behavior.
                switch (value)
                {
                    default:
                        break;
                    case SeedStrategyType.SeedByRating:
                        m_behavior = new SeedByRating();
                        break;

                    case SeedStrategyType.SeedByRank:
                        m_behavior = new SeedByRank();
                        break;

                    case SeedStrategyType.SeedByRankAndAge: 
                        m_behavior = new SeedByRankAndAge();
                        break;

                    case SeedStrategyType.SeedByRatingAndAge: 
                        m_behavior = new SeedByAgeWithinRating();
                        break;

                    case SeedStrategyType.SeedByRankAndRating: 
                        m_behavior = new SeedByRankAndRating();
                        break;

                    case SeedStrategyType.SeedByRankWithinRating: 
                        m_behavior = new SeedByRankWithinRating();
                        break;

                    case SeedStrategyType.SeedByRankWithinRatingYear:
                        m_behavior = new SeedByRankWithinRatingYear();
                        break;

                    case SeedStrategyType.SeedByTwoRanks:
                        m_behavior = new SeedByTwoRanks();
                        break;

                    case SeedStrategyType.SeedByTwoRanksAndRating:
                        m_behavior = new SeedByTwoRanksAndRating();
                        break;

                    case SeedStrategyType.SeedByTeamPoints: 
                    case SeedStrategyType.SeedByUsfaTeamFormula:
                        m_behavior = new SeedByTeamPoints();
                        break;

                    case SeedStrategyType.SeedByTeamRanks:
                    case SeedStrategyType.SeedByTeamRankComputedFromOtherEvent:
                    case SeedStrategyType.SeedByTopTwoMaleAndFemale:
                    case SeedStrategyType.SeedByTopThreeRankedOnTeam:
                    case SeedStrategyType.SeedByTopSixWeaponOtherEvents:
                    case SeedStrategyType.SeedByTopVetInEachAge:
                    case SeedStrategyType.SeedByTopTwoVetsOnTeam:
                        m_behavior = new SeedByTeamRanks();
                        break;

                }
            }
        }

        public void PerformSeeding(
            FencingEvent ev, 
            IEnumerable<Competitor> comps, 
            bool bRandomize, 
            IDictionary<Competitor, Seed> compSeeds)
        {
            // The behavior fills compSeeds. The team behavior clears it first and numbers teams
            // from 1 in sorted order.
            m_behavior.PerformSeeding(ev, this, comps, bRandomize, compSeeds);
        }

        public bool CanMoveCompetitorUp(Competitor sel, Competitor above)
        {
            // For team behaviors this is true only when every sort step finds the two competitors
            // equal.
            return m_behavior.CanMoveCompetitorUp(sel, above);
        }

        public bool CanMoveCompetitorDown(Competitor sel, Competitor below)
        {
            return m_behavior.CanMoveCompetitorDown(sel, below);
        }

        public PointList PrimaryPointList { get; private set; }
        
        public PointList SecondaryPointList { get; private set; }
        
        public int NumToProtect { get; private set; }
        
        public FencingEvent SeedFromEvent { get; set; }
        
        public FencingEvent SeedFromEvent2 { get; set; }

        /// <summary>
        /// True for the listed behaviors that read fencer ratings. It is checked by behavior type,
        /// so it follows the last SeedStratType assignment.
        /// </summary>
        public bool UsesRatings
        {
            get 
            { 
                return (m_behavior is SeedByRating ||
                    m_behavior is SeedByRankAndRating ||
                    m_behavior is SeedByRankWithinRating ||
                    m_behavior is SeedByRankWithinRatingYear ||
                    m_behavior is SeedByTwoRanksAndRating);
            }
        }

        /// <summary>
        /// Same check for behaviors that read a point-list rank, including the two-list ones.
        /// </summary>
        public bool UsesRanks
        {
            get
            {
                return (m_behavior is SeedByRank ||
                        m_behavior is SeedByRankAndRating ||
                        m_behavior is SeedByRankWithinRating ||
                        m_behavior is SeedByRankWithinRatingYear ||
                        m_behavior is SeedByTwoRanksAndRating ||
                        m_behavior is SeedByTwoRanks 
                        );
            }
        }

        public bool UsesTeamRank
        {
            get
            {
                return m_behavior is SeedByTeamRanks;
            }
        }

        public bool UsesTeamPoints
        {
            get
            {
                return m_behavior is SeedByTeamPoints;
            }
        }

        /// <summary>
        /// Created from SeedStratType; every seeding call and move check goes through it.
        /// </summary>
        private ISeedBehavior m_behavior;
        private SeedStrategyType m_stratType;
    }
}
