namespace ValneTix.Api.v1
{
    /// <summary>
    /// Simple DE Objects
    /// </summary>
    public class VSMElimBout
    {
        /// <summary>
        /// Bout ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Quick ID
        /// </summary>
        public int QuickID { get; set; }

        /// <summary>
        /// limted age string
        /// </summary>
        public string SSAgeType { get; set; }

        /// <summary>
        /// strip number the DE bout is or was on
        /// </summary>
        public string StripNum { get; set; }

        /// <summary>
        /// weapon of the event
        /// </summary>
        public string Weapon { get; set; }

        /// <summary>
        /// Is the bout completed or not
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Event ID
        /// </summary>
        public long EventID { get; set; }

        /// <summary>
        /// What round in the event does this bout exist
        /// </summary>
        public int RoundNum { get; set; }

        /// <summary>
        /// time of the bout if it was in the times.xml
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// the bout number of the bout in the round
        /// </summary>
        public int BoutNum { get; set; }

        /// <summary>
        /// table size of the round
        /// </summary>
        public int TableSize { get; set; }

        /// <summary>
        /// right fencer info. Can be a bye
        /// </summary>
        public VSMFencer RightFencer { get; set; }

        /// <summary>
        /// left fencer info. Can be a bye
        /// </summary>
        public VSMFencer LeftFencer { get; set; }
        
        /// <summary>
        /// ref info
        /// </summary>
        public Referee Referee { get; set; }

        /// <summary>
        /// null if not completed. left's score
        /// </summary>
        public int? LeftScore { get; set; }

        /// <summary>
        /// null if not completed. right's score
        /// </summary>
        public int? RightScore { get; set; }

        /// <summary>
        /// null if not completed. if the left's score > right's score (or into forfeited), then true
        /// </summary>
        public bool? LeftVictory { get; set; }

        /// <summary>
        /// null if not completed. if the right's score > left's score (or into forfeited), then true
        /// </summary>
        public bool? RightVictory { get; set; }
    }
}
