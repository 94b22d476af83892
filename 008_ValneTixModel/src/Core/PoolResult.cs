/*
 * Holds one competitor's pool tallies and ranks results so that better results sort first. The
 * order is by win percentage, then indicator, then a third criterion picked by the event's rule
 * setting.
 */
using System;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class PoolResult : FTEntity, IComparable<PoolResult>
    {
        #region Constructors

        // overload which hides the default constructor provided we have
        // at least one
        [UsedImplicitly]
        protected PoolResult()
        {

        }

        /// <summary>
        /// The bout count starts at the invalid marker, so Valid stays false until BoutsFenced is
        /// set.
        /// </summary>
        public PoolResult(PoolData pd, Competitor c)
        {
            m_pool = pd;
            m_competitor = c;
        }

        #endregion

        #region Properties

        public virtual PoolData Pool => m_pool;

        public virtual Competitor Competitor => m_competitor;

        public virtual int Victories
        {
            get => m_victories;

            set => m_victories = value;
        }

        public virtual int BoutsFenced
        {
            get => m_boutsFenced;

            set => m_boutsFenced = value;
        }

        public virtual int TouchesScored
        {
            get => m_touchesScored;

            set => m_touchesScored = value;
        }

        public virtual int TouchesReceived
        {
            get => m_touchesReceived;

            set => m_touchesReceived = value;
        }

        public virtual int Place
        {
            get => m_place;

            set => m_place = value;
        }

        /// <summary>
        /// Only the bout count decides validity, and Clear resets it to the marker.
        /// </summary>
        public virtual bool Valid => (m_boutsFenced != kInvalidResult);

        public virtual float WinPercentage
        {
            get
            {
                if (m_boutsFenced == 0)
                {
                    return 0.0f;
                }
                return ((float)m_victories / (float)m_boutsFenced);
            }
        }

        /// <summary>
        /// Touches scored minus touches received, so 20 scored and 15 received gives 5.
        /// </summary>
        public virtual int Indicator => (m_touchesScored - m_touchesReceived);

        #endregion

        #region Behaviors

        public virtual void Clear()
        {
            m_victories = 0;
            m_boutsFenced = kInvalidResult;
            m_touchesScored = 0;
            m_touchesReceived = 0;
            m_place = 0;
        }

        /// <summary>
        /// Returns a negative value when this result ranks ahead of the other one.
        /// </summary>
        public virtual int CompareTo(PoolResult other)
        {
            var mpct = WinPercentage;
            var opct = other.WinPercentage;
            // The comparison value returned based on WinPercentage should be reversed, but
            // we want better percentages to appear at the beginning of the list instead
            // of lesser, so it works better this way...
            if (Math.Abs(mpct - opct) > 1e-05)
            {
                return opct.CompareTo(mpct);
            }
            
            if (Indicator != other.Indicator)
            {
                return (other.Indicator - Indicator);
            }
            
            // Under AFL rules, lower touches received per bout wins, compared as whole hundredths.
            // For example, 11 in 5 bouts gives 220 and beats 12 in 5 bouts, which gives 240.
            if (m_pool.ParentRound.ParentEvent.UseAFLRules)
            {
                var mpi = BoutsFenced > 0 ? (int)(TouchesReceived * 100f / BoutsFenced) : 0;
                var opi = other.BoutsFenced > 0 ? (int)(other.TouchesReceived * 100f / other.BoutsFenced) : 0;
                if (mpi != opi)
                {
                    return mpi - opi;
                }
            }
            else
            {
                // Otherwise more touches scored ranks first.
                if (TouchesScored != other.TouchesScored)
                {
                    return (other.TouchesScored - TouchesScored);
                }
            }
            // Results equal on every criterion compare as 0. PoolPromoter then treats them as
            // tied.
            return 0;
        }

        #endregion

        #region Fields

        private PoolData m_pool;
        private Competitor m_competitor;
        private int m_victories;
        private int m_boutsFenced = kInvalidResult;
        private int m_touchesScored;
        private int m_touchesReceived;
        private int m_place;

        /// <summary>
        /// A bout count of -1 marks a result with no recorded bouts.
        /// </summary>
        private const int kInvalidResult = -1;

        #endregion
    }
}
