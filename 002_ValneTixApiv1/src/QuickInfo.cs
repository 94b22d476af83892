namespace ValneTix.Api.v1
{
    /// <summary>
    /// Tells quick information thats needed, errors, what type of bout is currently enabled, etc.
    /// </summary>
    public class QuickInfo
    {
        /// <summary>
        /// Event Information
        /// </summary>
        public Event Event { get; set; }
        /// <summary>
        /// If pools and the round of pools is the current round, will populate this
        /// </summary>
        public Pool Pool { get; set; }
        /// <summary>
        /// If DE rounds and the round of DE is the current round, will populate this
        /// </summary>
        public ElimBout ElimBout { get; set; }
        /// <summary>
        /// If error in retrieving info return error code (Valid values are ‘INVALID API KEY’, ‘INVALID MONITOR ID’, ‘NO EVENTS TODAY’)
        /// </summary>
        public QuickInfoErrorCode ErrorCode { get; set; }
    }
}
