using System;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Wraps a PoolResult for a single fencer.  Tracks the pool and fencer itself.
    /// </summary>
    public class ABCFencerPoolResult : TempPoolResult, IComparable<ABCFencerPoolResult>
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <param name="pool"></param>
        public ABCFencerPoolResult(PoolData pool, Person fen, string teamName)
            : base(pool, null)
        {
            Fencer = fen;
            TeamName = teamName;
        }

        public Person Fencer { get; }

        public string TeamName { get; }

        /// <summary>
        /// Standard interface comparator.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ABCFencerPoolResult other)
        {
            // use the normal pool sorting for internal comparisons
            return CompareTo((TempPoolResult)other);
        }

        /// <summary>
        /// Static comparison function for sorting a collection per V-1st  rules.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static int VFirstComparison(ABCFencerPoolResult x, ABCFencerPoolResult y)
        {
            // sort by victories first
            if (x.Victories != y.Victories)
            {
                return y.Victories - x.Victories;
            }

            // win percentage in decimal format, no rounding

            float winPer1 = (float)x.WinPercentage;
            float winPer2 = (float)y.WinPercentage;
            const double delta = 0.00001;
            if (Math.Abs(winPer1 - winPer2) > delta)
            {
                return winPer2.CompareTo(winPer1);
            }

            // win percent equal

            // indicator 
            if (x.Indicator != y.Indicator)
            {
                return y.Indicator - x.Indicator;
            }

            // TS
            if (x.TouchesScored != y.TouchesScored)
            {
                return y.TouchesScored - x.TouchesScored;
            }

            return 0;
        }
    }
}
