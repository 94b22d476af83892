using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// This object is defined to track the timing associated with the event.
    /// </summary>
    public class BoutAction
    {
        /// <summary>
        /// The tournament ID #
        /// </summary>
        public long TournamentID { get; set; }
        /// <summary>
        /// The id of the bout in development database
        /// </summary>
        public long BoutID { get; set; }
        /// <summary>
        /// ID for left fencer
        /// </summary>
        public long CompetitorID1 { get; set; }
        /// <summary>
        /// ID for right fencer
        /// </summary>
        public long CompetitorID2 { get; set; }
        /// <summary>
        /// Current time
        /// </summary>
        public int SecondsRemaining { get; set; }
        /// <summary>
        /// Current 15 second period of bout
        /// </summary>
        public int Period { get; set; }
        /// <summary>
        /// Left is 0 and right is 1
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Desired monitor action is one of the following
        /// None - Used when the bout ends or monitor is selected when no bout is in progress. Reset to None when bout starts after 15 seconds.
        /// Abandon, AddCard, Announce, PagedAnnouncement, ShowLogo, ShowMessage, ShowTopTen, ShowYouTube  - Work as designed on screen
        /// Ready - Indicates that the bout clock has been ready to start for 5 seconds
        /// Start - Indicates that the bout clock has been ready for 15 seconds and is about to start
        /// Running - Indicates the bout clock is running. If the monitor was displaying a message or an announcement prior to bout live enabled, Action is changed to Running to return to monitor on exhale
        /// Protest - Displays a floating red PRT    (Protest) that is dragged off the monitor by one of the fencers
        /// Medical - Displays a floating red MED (Medical time out) that is dragged off the monitor by one of the fencers
        /// DropWeapon - Displays a floating red DRW (Drop Weapon) that is dragged off the monitor by one of the fencers
        /// Timeout - Displays a special message on the monitor with the timeout time remaining in minutes and seconds. Release time uses the time of the time out so when clock is started when released, the time will count down.
        /// Score - Current scores for the bout.
        /// NumYellow – Number of yellow cards for each fencer.
        /// NumRed – Number of red cards for each fencer.
        /// NumRedPenalty – Number of penalty awards for each fencer.
        /// </summary>
        public string Action { get; set; }
        /// <summary>
        /// Score of first fencer (Left)
        /// </summary>
        public int Score1 { get; set; }
        /// <summary>
        /// Score of second fencer (Right)
        /// </summary>
        public int Score2 { get; set; }
        /// <summary>
        /// Number of yellow cards of first fencer
        /// </summary>
        public int NumYellow1 { get; set; }
        /// <summary>
        /// Number of yellow cards of second fencer
        /// </summary>
        public int NumYellow2 { get; set; }
        /// <summary>
        /// Number of red cards of first fencer
        /// </summary>
        public int NumRed1 { get; set; }
        /// <summary>
        /// Number of red cards of second fencer
        /// </summary>
        public int NumRed2 { get; set; }
        /// <summary>
        /// Number of penalty cards of first fencer
        /// </summary>
        public int NumPCards1 { get; set; }
        /// <summary>
        /// Number of penalty cards of second fencer
        /// </summary>
        public int NumPCards2 { get; set; }
    }
}
