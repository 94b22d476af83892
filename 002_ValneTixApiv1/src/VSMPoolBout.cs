namespace ValneTix.Api.v1
{
    /// <summary>
    /// A simple Bout
    /// </summary>
    public class VSMPoolBout
    {
        /// <summary>
        /// Bout ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Sequence number to be fenced in the pool
        /// </summary>
        public int SequenceNum { get; set; }

        /// <summary>
        /// the left fencers position
        /// </summary>
        public int LeftPosition { get; set; }

        /// <summary>
        /// the right fencers position
        /// </summary>
        public int RightPosition { get; set; }

        /// <summary>
        /// null if not completed. left's score
        /// </summary>
        public int? LeftScore { get; set; }

        /// <summary>
        /// null if not completed. right's score
        /// </summary>
        public int? RightScore { get; set; }

        /// <summary>
        /// null if not completed. if the left's score > right's score (or into forfeited), then true
        /// </summary>
        public bool? LeftVictory { get; set; }

        /// <summary>
        /// null if not completed. if the right's score > left's score (or into forfeited), then true
        /// </summary>
        public bool? RightVictory { get; set; }
    }
}
