namespace ValneTix.Api.v1
{
    /// <summary>
    /// This is the request object to match up a check in request
    /// </summary>
    internal class CheckInRequest
    {
        /// <summary>
        /// The USFA membership number
        /// </summary>
        public string MemberNum { get; set; }
        /// <summary>
        /// Source name that is passed in 
        /// </summary>
        public string SourceName { get; set; }
        /// <summary>
        /// Skip the birthdate check
        /// </summary>
        public bool SkipBirthdateCheck { get; set; }
        /// <summary>
        /// Do we do the payment check?
        /// </summary>
        public bool DoPaymentCheck { get; set; }
        /// <summary>
        /// Inverts the payment status
        /// </summary>
        public bool InversePayment { get; set; }
    }
}
