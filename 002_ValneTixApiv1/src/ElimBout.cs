namespace ValneTix.Api.v1
{
    /// <summary>
    /// Information about a bout in the DE, date, time, referee and opponents
    /// </summary>
    public class ElimBout
    {
        /// <summary>
        /// Event this bout is a part of
        /// </summary>
        public long EventID { get; set; }
        /// <summary>
        /// ID for the bout
        /// </summary>
        public long BoutID { get; set; }
        /// <summary>
        /// Bout number in the event
        /// </summary>
        public int BoutNum { get; set; }
        /// <summary>
        /// Table size of the DE round
        /// </summary>
        public int TableSize { get; set; }

        /// <summary>
        /// The first competitor up top
        /// </summary>
        public ElimCompetitor TopCompetitor { get; set; }
        /// <summary>
        /// True if the top is a Bye
        /// </summary>
        public bool TopBye { get; set; }
        /// <summary>
        /// If its bye, the seed number will appear here to tell who is passing
        /// </summary>
        public string TopSeed { get; set; }

        /// <summary>
        /// The second competitor on the bottom
        /// </summary>
        public ElimCompetitor BottomCompetitor { get; set; }
        /// <summary>
        /// True if the bottom is a Bye
        /// </summary>
        public bool BottomBye { get; set; }
        /// <summary>
        /// If its bye, the seed number will appear here to tell who is passing
        /// </summary>
        public string BottomSeed { get; set; }

        /// <summary>
        /// The winner (if set)
        /// </summary>
        public ElimCompetitor Winner { get; set; }
        /// <summary>
        /// True winner is a Bye
        /// </summary>
        public bool WinnerBye { get; set; }
        /// <summary>
        /// Seed of the winner
        /// </summary>
        public string WinnerSeed { get; set; }

        /// <summary>
        /// Score of the bout
        /// </summary>
        public string Score { get; set; }
        /// <summary>
        /// Strip the bout is taking place
        /// </summary>
        public string Strip { get; set; }
        /// <summary>
        /// Start time of the bout
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// First Referee
        /// </summary>
        public Referee Referee1 { get; set; }
        /// <summary>
        /// Second Referee
        /// </summary>
        public Referee Referee2 { get; set; }
        /// <summary>
        /// Third Referee
        /// </summary>
        public Referee Referee3 { get; set; }
        /// <summary>
        /// Fourth Referee
        /// </summary>
        public Referee Referee4 { get; set; }
        /// <summary>
        /// ID for Teams
        /// </summary>
        public long TeamMatchID { get; set; }
        /// <summary>
        /// Number of actual competitors (not byes). When data is complete, competitors will be replaced
        /// </summary>
        public int NumEncounters { get; set; }
    }
}
