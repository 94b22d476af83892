namespace ValneTix.Api.v1
{
    /// <summary>
    /// A team in the event
    /// </summary>
    public class Team
    {
        /// <summary>
        /// The team rank or points
        /// </summary>
        public float TeamRankOrPoints { get; set; }
        /// <summary>
        /// The team fencers
        /// </summary>
        public TeamFencer[] TeamFencers { get; set; }
    }
}
