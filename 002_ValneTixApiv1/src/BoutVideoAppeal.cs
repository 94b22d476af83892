namespace ValneTix.Api.v1
{
    /// <summary>
    /// Contains the information related to an athlete's video appeal
    /// </summary>
    public class BoutVideoAppeal
    {
        /// <summary>
        /// The score associated with the appeal
        /// </summary>
        public string Score { get; set; }

        /// <summary>
        /// The time associated with the appeal
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// The fencer requesting the review
        /// </summary>
        public string RequestBy { get; set; }

        /// <summary>
        /// Override Opinion Type data already logged for this appeal
        /// </summary>
        public string RefOpinion { get; set; }

        /// <summary>
        /// Video Opinion Type data already added for this appeal
        /// </summary>
        public string VideoRefOpinion { get; set; }

        /// <summary>
        /// Final Decision Type data already added for this appeal
        /// </summary>
        public string FinalDecision { get; set; }
    }
}
