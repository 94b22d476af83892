/*
 * A working copy of a pool result that adds an output seed. It can copy the counts and place from
 * an existing PoolResult, with the seed starting at 0. It can also stand for a competitor with no
 * pool, seeded "DNF". Ordering uses the base PoolResult comparison.
 */
using System;

namespace ValneTix.Model.Core {
    public class TempPoolResult : PoolResult, IComparable<TempPoolResult> {
        private Seed m_seedOut;
        public TempPoolResult(PoolResult res) : base(res.Pool,res.Competitor) {
            Victories = res.Victories;
            BoutsFenced = res.BoutsFenced;
            TouchesScored = res.TouchesScored;
            TouchesReceived = res.TouchesReceived;
            Place = res.Place;
            m_seedOut = new Seed(0);
        }
        public TempPoolResult(Competitor c) : base(null,c) {
            BoutsFenced = 0;
            m_seedOut = new Seed("DNF");
        }
        /// <summary>
        /// This constructor leaves SeedOut null until it is assigned.
        /// </summary>
        protected TempPoolResult(PoolData pool,Competitor c) : base(pool,c) {
            BoutsFenced = 0;
        }
        public Seed SeedOut {
            get { return m_seedOut; }
            set { m_seedOut = value; }
        }
        public int CompareTo(TempPoolResult other)
        {
            return base.CompareTo(other);
        }
    }
}
