using System;
using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Simple Pool Object
    /// </summary>
    public class VSMPool
    {
        /// <summary>
        /// ID of the pool
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Pool number (Can be supplemental)
        /// </summary>
        public int PoolNum { get; set; }

        /// <summary>
        /// Size of the pool
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Strip number the pool is assigned to
        /// </summary>
        public string StripNum { get; set; }

        /// <summary>
        /// Time of the pool from times.xml
        /// </summary>
        public string PoolTime { get; set; }

        /// <summary>
        /// Weapon of the event
        /// </summary>
        public string Weapon { get; set; }

        /// <summary>
        /// If all the bouts have been fenced
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Fencers in the pool and their position
        /// </summary>
        public VSMPoolFencer [] Fencers { get; set; }

        /// <summary>
        /// Referee info, including name and country
        /// </summary>
        public Referee Referee { get; set; }

        /// <summary>
        /// Bouts in the pool and scoring
        /// </summary>
        public VSMPoolBout[] Bouts { get; set; }
    }
}
