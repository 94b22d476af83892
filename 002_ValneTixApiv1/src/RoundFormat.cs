using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Will provide round format information
    /// </summary>
    public class RoundFormat
    {
        /// <summary>
        /// Formats the round number.
        /// DE Round would be 99
        /// </summary>
        public int RoundNum { get; set; }
        /// <summary>
        /// Type of round
        /// </summary>
        public string RoundType { get; set; }
        /// <summary>
        /// Starting seed to randomize
        /// </summary>
        public int RandomizePairsStartSeed { get; set; }
        /// <summary>
        /// Ending seed to randomize
        /// </summary>
        public int RandomizePairsEndSeed { get; set; }
        /// <summary>
        /// Number of Byes
        /// </summary>
        public int NumByes { get; set; }
        /// <summary>
        /// Number of Competitors in the round
        /// </summary>
        public int NumCompsInRound { get; set; }
        /// <summary>
        /// Pool Round Formatting
        /// </summary>
        public PoolRoundFormat PoolRoundFormat { get; set; }
        /// <summary>
        /// DE Round Formatting
        /// </summary>
        public ElimRoundFormat ElimRoundFormat { get; set; }
    }
}
