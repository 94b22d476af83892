using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Result of a bout
    /// </summary>
    public class BoutScore
    {
        /// <summary>
        /// true if this is pool bout, false if this is one in DE
        /// </summary>
        public bool IsPoolBout { get; set; }
        /// <summary>
        /// Winner's competitor ID
        /// </summary>
        public long WinnerCompetitorID { get; set; }
        /// <summary>
        /// Score for winner
        /// </summary>
        public int WinnerScore { get; set; }
        /// <summary>
        /// Loser's competitor ID
        /// </summary>
        public long LoserCompetitorID { get; set; }
        /// <summary>
        /// Score for loser
        /// </summary>
        public int LoserScore { get; set; }
        /// <summary>
        /// ID of the referee
        /// </summary>
        public long RefereeID { get; set; }
        /// <summary>
        /// ID of the video referee
        /// </summary>
        public long VideoRefereeID { get; set; }
        /// <summary>
        /// True if the winner abandoned
        /// </summary>
        public bool WinnerAbandon { get; set; }
        /// <summary>
        /// True if the winner was excluded from the bout
        /// </summary>
        public bool WinnerExclude { get; set; }
        /// <summary>
        /// True if the loser abandons
        /// </summary>
        public bool LoserAbandon { get; set; }
        /// <summary>
        /// True if the loser was excluded
        /// </summary>
        public bool LoserExclude { get; set; }
    }
}
