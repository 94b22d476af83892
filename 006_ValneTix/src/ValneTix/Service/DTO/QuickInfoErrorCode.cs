namespace ValneTix.Service.DTO
{
    /// <summary>
    /// Client error codes for VSM 3.0 QueryQuickInfo services
    /// </summary>
    public enum QuickInfoErrorCode
    {
        /// <summary>
        /// Zero means no error.
        /// </summary>
        None = 0,
        /// <summary>
        /// A non-existing QuickID was entered
        /// </summary>
        InvalidQuickID = 1,
        /// <summary>
        /// A Pool or Bout was already finished at the time of the request
        /// </summary>
        PoolOrBoutAlreadyFinished = 2,
        /// <summary>
        /// A Pool or Bout has a missing competitor at the time of the request
        /// </summary>
        MissingCompetitors = 3,
    }
}
