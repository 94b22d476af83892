using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// The Event object in FT
    /// </summary>
    public class Event
    {
        /// <summary>
        /// The ID # of the event
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// The tournment # of the event
        /// </summary>
        public long TournamentID { get; set; }
        /// <summary>
        /// The  Event Code (abbreviation): J12 etc.
        /// </summary>
        public string EventType { get; set; }
        /// <summary>
        /// Is this a team event?
        /// </summary>
        public string TeamType { get; set; }
        /// <summary>
        /// Date and time that registration closes for the event.
        /// </summary>
        public DateTime RegCloseTime { get; set; }
        /// <summary>
        /// The amount of money to register
        /// </summary>
        public float EntryFee { get; set; }
        /// <summary>
        /// The weapon of the event
        /// </summary>
        public string Weapon { get; set; }
        /// <summary>
        /// The age ranges of that are allowed to register
        /// </summary>
        public string AgeLimit { get; set; }
        /// <summary>
        /// The genders that can participate
        /// </summary>
        public string GenderMix { get; set; }
        /// <summary>
        /// The rating level label (Y, Y12, R, U, Etc.)
        /// </summary>
        public string RatingLevel { get; set; }
        /// <summary>
        /// Wheelchair Status (private)
        /// </summary>
        public string Wheelchair { get; set; }
        /// <summary>
        /// State
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Ranking Type for cadet and junior events
        /// </summary>
        public string RankType { get; set; }
        /// <summary>
        /// What ZRANK list that local rankings result will be included in
        /// </summary>
        public string PointList1Abbr { get; set; }
        /// <summary>
        /// What ZRANK list that national rankings result will be included in
        /// </summary>
        public string PointList2Abbr { get; set; }
        /// <summary>
        /// true/false if this is a qualifer event or not
        /// </summary>
        public bool IsQualifier { get; set; }
        /// <summary>
        /// Has it started? (Pools are done)
        /// </summary>
        public bool IsStarted { get; set; }
        /// <summary>
        /// The event is complete and no further editing is possible.
        /// </summary>
        public bool IsFinished { get; set; }
        /// <summary>
        /// Alternate name
        /// </summary>
        public string AltName { get; set; }
        /// <summary>
        /// The current round for that event (DE round is 99)
        /// </summary>
        public int CurRoundNum { get; set; }
        /// <summary>
        /// Used to determine how to display event information.
        /// </summary>
        public int DispIndex { get; set; }
        /// <summary>
        /// The URL for live results
        /// </summary>
        public string LiveResultsURL { get; set; }
        /// <summary>
        /// Indicates if the event is occurring today
        /// </summary>
        public bool IsToday { get; set; }
    }
}
