namespace ValneTix.Api.v1
{
    /// <summary>
    /// Represents actual output for the data
    /// </summary>
    public class TeamMatch
    {
        /// <summary>
        /// Bout ID of a team match
        /// </summary>
        public long ParentBoutID { get; set; }
        /// <summary>
        /// Team match ID
        /// </summary>
        public long TeamMatchID { get; set; }
        /// <summary>
        /// ID of the right team
        /// </summary>
        public long TeamRightID { get; set; }
        /// <summary>
        /// ID of the left team
        /// </summary>
        public long TeamLeftID { get; set; }
        /// <summary>
        /// Team type
        /// </summary>
        public string TeamType { get; set; }
        /// <summary>
        /// Team Encounter
        /// </summary>
        public TeamEncounter[] Encounters { get; set; }
        /// <summary>
        /// Names of the reserves on the left team
        /// </summary>
        public string[] LeftReserveNames { get; set; }
        /// <summary>
        /// Names of the reserve on the right team
        /// </summary>
        public string[] RightReserveNames { get; set; }
    }
}
