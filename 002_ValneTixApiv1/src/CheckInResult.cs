namespace ValneTix.Api.v1
{
    /// <summary>
    /// The Check In Results will tell the user if the user has checked in correctly 
    /// </summary>
    public class CheckInResult
    {
        /// <summary>
        /// The fencer's name
        /// </summary>
        public string FencerName { get; set; }
        /// <summary>
        /// The check in result
        /// </summary>
        public CheckInStatus CheckInStatus { get; set; }
        /// <summary>
        /// The event code of the event this fencer has checked into.
        /// </summary>
        public string EventCode { get; set; }
        /// <summary>
        /// If an alternative name is needed, display it here.
        /// </summary>
        public string EventAltName { get; set; }
        /// <summary>
        /// Rating level
        /// </summary>
        public string RatingLevel { get; set; }
        /// <summary>
        /// Age limit of the event this fencer is in
        /// </summary>
        public string AgeLimit { get; set; }
        /// <summary>
        /// Fencer in a wheel chair
        /// </summary>
        public bool Wheelchair { get; set; }
        /// <summary>
        /// Weapon of the event
        /// </summary>
        public string Weapon { get; set; }
        /// <summary>
        /// Gender
        /// </summary>
        public string GenderMix { get; set; }
        /// <summary>
        /// True if the check in was done in guest mode
        /// </summary>
        public bool GuestMode { get; set; }
    }
}
