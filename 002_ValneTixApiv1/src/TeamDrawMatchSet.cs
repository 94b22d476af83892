using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// team draw bracket stuff
    /// </summary>
    public class TeamDrawMatchSet
    {
        /// <summary>
        ///  id of round in development that contains teams
        /// </summary>
        public long RoundID { get; set; }
        /// <summary>
        /// elimination type of event
        /// </summary>
        public string ElimType { get; set; }
        /// <summary>
        /// drawtables in the page.  contains a table for each lane.
        /// </summary>
        public TeamDrawTreeTable[] Tables { get; set; }
    }

    /// <summary>
    /// team draw bracket stuff
    /// </summary>
    public class TeamDrawTreeTable
    {
        /// <summary>
        /// id of TreeTable row in development containing this table
        /// </summary>
        public long TreeID { get; set; }
        /// <summary>
        /// size of elim tree containing this table
        /// </summary>
        public int TableSize { get; set; }
        /// <summary>
        /// used to calculate span of tbale: on screen
        /// </summary>
        public int TreeNum { get; set; }
        /// <summary>
        /// where the teams fall in relarion to the while set.  
        /// </summary>
        public int TableNum { get; set; }
        /// <summary>
        /// how many of these tables will be cobbled together to make table size: (basically Math.log of this)
        /// </summary>
        public int NumTreeTables { get; set; }
    }

    /// <summary>
    /// team draw bracket stuff
    /// </summary>
    public class TeamDrawTeamMatch
    {
        /// <summary>
        /// ID of this match in development
        /// </summary>
        public long TeamMatchID { get; set; }
        /// <summary>
        /// name of team on right
        /// </summary>
        public string TeamRightName { get; set; }
        /// <summary>
        /// name of team on left
        /// </summary>
        public string TeamLeftName { get; set; }
        /// <summary>
        /// country of team on right
        /// </summary>
        public string TeamRightCountry { get; set; }
        /// <summary>
        /// country of team on left
        /// </summary>
        public string TeamLeftCountry { get; set; }
        /// <summary>
        /// other value that doesn't matter for our purposes.
        /// </summary>
        public bool DidDraw { get; set; }
        /// <summary>
        /// tells whether the right team has a 1, 2, 3 or just a 1, 2 lineup
        /// </summary>
        public bool RightIs123 { get; set; }
        /// <summary>
        /// tells what strip this team match is on, null if not on a strip
        /// </summary>
        public string StripNum { get; set; }
        /// <summary>
        /// tells the time this match was set to fence, null if not set!
        /// </summary>
        public DateTime? Time { get; set; }
        /// <summary>
        /// true if completed/not null scores
        /// </summary>
        public bool Completed { get; set; }
        /// <summary>
        /// treetable that this matchset is contained WITHIN!
        /// </summary>
        public TeamDrawTreeTable ParentTable { get; set; }
    }
}
