using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Options for configuring Pool layouts for an event.
    /// </summary>
    public class PoolOptions
    {
        #region Properties

        /// <summary>
        /// Gets/inits the highest score allowed
        /// for bouts in the pool.
        /// </summary>
        public int MaxScore { get; set; }

        /// <summary>
        /// Gets/inits the number of fencers who will
        /// be promoted into pools from the previous round.
        /// </summary>
        public int NumToPromote { get; set; }

        /// <summary>
        /// Gets/inits whether or not the algorithm should
        /// lay rankings for a barrage.
        /// </summary>
        public bool DoBarrage { get; set; }

        /// <summary>
        /// Gets whether or not the Useful algorithm is used
        /// instead of the classic algorithm.
        /// </summary>
        public bool UseOptimizedAlgorithm { get; set; }

        /// <summary>
        /// Gets/inits whether or not swapping for
        /// phase 2 conflicts is to be used.
        /// </summary>
        public bool CanSwapRankedPhase2 { get; set; }

        /// <summary>
        /// Gets/inits the number of sharks pools to create.
        /// </summary>
        public int NumSharkPools { get; set; }

        /// <summary>
        /// Gets/inits whether or not the top seed is expected to
        /// be placed in the largest pool.
        /// </summary>
        public bool TopSeedInLargestPool { get; set; }

        /// <summary>
        /// Gets/inits whether or not pools should be snaked
        /// using pool groups.
        /// </summary>
        public bool UseGroupedPools { get; set; }

        /// <summary>
        /// Gets/inits all available pool sizes for this event.
        /// </summary>
        public PoolSizeSet SizeSet { get;set; }

        /// <summary>
        /// Gets whether or not competitors should be randomized within snake.
        /// </summary>
        public bool RandomizeInPool { get;set; }

        /// <summary>
        /// Gets/inits the type of teammate conflict to
        /// minimize.
        /// </summary>
        public AffiliationType TeammateType { get; set; }

        /// <summary>
        /// Gets/inits whether or not club conflicts are minimized.
        /// </summary>
        public bool MinimizeClubConflicts { get; set; }

        /// <summary>
        /// Gets/inits whether or not to include club2 data
        /// in minimizing club conflicts.
        /// </summary>
        public bool MinimizeIncludeClub2 { get; set; }

        /// <summary>
        /// Gets/inits whether or not division conflicts are minimized.
        /// </summary>
        public bool MinimizeDivisionConflicts { get; set; }

        /// <summary>
        /// Gets/inits whether or not country conflicts are minimized.
        /// </summary>
        public bool MinimizeCountryConflicts { get; set; }

        /// <summary>
        /// Gets whether or not any teaammte conflicts are minimized.
        /// </summary>
        public bool MinimizeAnyConflicts
        {
            // Club2 is not checked here, because MinimizeIncludeClub2 only changes how club
            // conflicts are counted.
            get
            {
                return MinimizeClubConflicts
                    || MinimizeDivisionConflicts
                    || MinimizeCountryConflicts;
            }
        }

        /// <summary>
        /// Gets the weight to use when club conflicts are
        /// engaged.
        /// </summary>
        public static int ClubConflictWeight
        {
            // The weights are 100, 10 and 1, so a club conflict outweighs ten division conflicts,
            // and a division conflict outweighs ten country conflicts.
            get { return CLUB_WEIGHT; }
        }

        /// <summary>
        /// Gets the weight to use when division conflicts are
        /// engaged.
        /// </summary>
        public static int DivisionConflictWeight
        {
            get { return DIV_WEIGHT; }
        }

        /// <summary>
        /// Gets the weight to use when country conflicts are
        /// engaged.
        /// </summary>
        public static int CountryConflictWeight
        {
            get { return COUNTRY_WEIGHT; }
        }

        #endregion

        #region Constructors

        public PoolOptions()
        {
            // SizeSet starts as null. Code that reads SizeSet.NumPools, such as
            // SharkPoolAssigner.Initialize, needs it set first.
            SizeSet = null;
            RandomizeInPool = true;
            // Pool bouts default to 5 touches.
            MaxScore = 5;
            NumSharkPools = 0;
            DoBarrage = false;
            TopSeedInLargestPool = true;
            UseGroupedPools = false;
            UseOptimizedAlgorithm = true;
            CanSwapRankedPhase2 = true;
            TeammateType = AffiliationType.Club;
            MinimizeClubConflicts = true;
            MinimizeIncludeClub2 = false;
            MinimizeDivisionConflicts = true;
            MinimizeCountryConflicts = true;
        }

        #endregion

        #region Private

        private const int CLUB_WEIGHT = 100;
        private const int DIV_WEIGHT = 10;
        private const int COUNTRY_WEIGHT = 1;

        #endregion
    }
}
