namespace ValneTix.Api.v1
{
    /// <summary>
    /// Information about a bout, date, time, referee and opponents. This object is used by the call room functions
    /// </summary>
    public class CallRoomBout
    {
        /// <summary>
        /// The event ID
        /// </summary>
        public long EventID { get; set; }
        /// <summary>
        /// The bout ID
        /// </summary>
        public long BoutID { get; set; }
        /// <summary>
        /// The Age Group of the event
        /// </summary>
        public string Age { get; set; }
        /// <summary>
        /// Gender of the event
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Level of the event
        /// </summary>
        public string Level { get; set; }
        /// <summary>
        /// Weapon of the event
        /// </summary>
        public string Weapon { get; set; }
        /// <summary>
        /// Teams or individual
        /// </summary>
        public bool IsTeam { get; set; }
        /// <summary>
        /// For Pool fights, this is the pool number. For DE fights, this is the tablesize
        /// </summary>
        public int TableSize { get; set; }
        /// <summary>
        /// For Pool fights, this is the pool number. For DE fights, this is the table part names (64, Round of 32, etc)
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Shows the current bout in the event
        /// </summary>
        public int BoutNum { get; set; }
        /// <summary>
        /// The strip number the bout will be on
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// The start time of the bout
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// Name of the first Referee
        /// </summary>
        public string RefereeName1 { get; set; }
        /// <summary>
        /// Country of the first Referee
        /// </summary>
        public string RefereeCountry1 { get; set; }
        /// <summary>
        /// Name of the second Referee
        /// </summary>
        public string RefereeName2 { get; set; }
        /// <summary>
        /// Country of the second Referee
        /// </summary>
        public string RefereeCountry2 { get; set; }
        /// <summary>
        /// Left Competitors First Name
        /// </summary>
        public string CompetitorNameLeft { get; set; }
        /// <summary>
        /// Left Competitors Last Name
        /// </summary>
        public string CompetitorLastNameLeft { get; set; }
        /// <summary>
        /// Left Competitors Country
        /// </summary>
        public string CompetitorCountryLeft { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerLeft1 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerLeft2 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerLeft3 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerLeft4 { get; set; }
        /// <summary>
        /// Right Competitors First Name
        /// </summary>
        public string CompetitorNameRight { get; set; }
        /// <summary>
        /// Right Competitors Last Name
        /// </summary>
        public string CompetitorLastNameRight { get; set; }
        /// <summary>
        /// Right Competitors Country
        /// </summary>
        public string CompetitorCountryRight { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerRight1 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerRight2 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerRight3 { get; set; }
        /// <summary>
        /// If a team made up of indivuduals, the Team Fencers
        /// </summary>
        public string TeamFencerRight4 { get; set; }
    }
}
