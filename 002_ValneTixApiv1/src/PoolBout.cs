using System.Linq;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// Represents a Pool Bout in FT
    /// </summary>
    public class PoolBout
    {
        /// <summary>
        /// ID of the bout
        /// </summary>
        public long BoutID { get; set; }
        /// <summary>
        /// True /False - set to true if the bout is completed.
        /// </summary>
        public bool IsCompleted { get; set; }
        /// <summary>
        /// Bout number in the pool
        /// </summary>
        public int SequenceNum { get; set; }
        /// <summary>
        /// Encounter Number in the pool
        /// </summary>
        public int EncounterNum { get; set; }
        /// <summary>
        /// ID of referee number 1
        /// </summary>
        public long Referee1ID { get; set; }
        /// <summary>
        /// Referee number 1 name
        /// </summary>
        public string Referee1Name { get; set; }
        /// <summary>
        /// Country the first referee is coming from
        /// </summary>
        public string Referee1Country { get; set; }
        /// <summary>
        /// ID of referee number 2
        /// </summary>
        public long Referee2ID { get; set; }
        /// <summary>
        /// Referee number 2 name
        /// </summary>
        public string Referee2Name { get; set; }
        /// <summary>
        /// Country the second referee is coming from
        /// </summary>
        public string Referee2Country { get; set; }
        /// <summary>
        /// ID of referee number 3
        /// </summary>
        public long Referee3ID { get; set; }
        /// <summary>
        /// Referee number 3 name
        /// </summary>
        public string Referee3Name { get; set; }
        /// <summary>
        /// Country the third referee is coming from
        /// </summary>
        public string Referee3Country { get; set; }
        /// <summary>
        /// ID of referee number 4
        /// </summary>
        public long Referee4ID { get; set; }
        /// <summary>
        /// Referee number 4 name
        /// </summary>
        public string Referee4Name { get; set; }
        /// <summary>
        /// Country the fourth referee is coming from
        /// </summary>
        public string Referee4Country { get; set; }
        /// <summary>
        /// Score of left fencer
        /// </summary>
        public string LeftScore { get; set; }
        /// <summary>
        /// Score of right fencer
        /// </summary>
        public string RightScore { get; set; }
        /// <summary>
        /// Details of the fencer on the left
        /// </summary>
        public BoutFencer LeftFencer { get; set; }
        /// <summary>
        /// Details of the fencer on the right
        /// </summary>
        public BoutFencer RightFencer { get; set; }
        /// <summary>
        /// Pool number
        /// </summary>
        public int PoolNum { get; set; }
        /// <summary>
        /// ID of the team match so it can be correlated with team matches
        /// </summary>
        public long TeamMatchID { get; set; }
        /// <summary>
        /// Left team members name if its team match
        /// </summary>
        public string LeftTeamName { get; set; }
        /// <summary>
        /// Right team members names if its team match
        /// </summary>
        public string RightTeamName { get; set; }
    }

    /// <summary>
    /// Fencer Detail
    /// </summary>
    public class BoutFencer
    {
        /// <summary>
        /// Fencer ID
        /// </summary>
        public long CompetitorID { get; set; }
        /// <summary>
        /// Fencer FIE ID
        /// </summary>
        public long CompetitorFIEID { get; set; }
        /// <summary>
        /// Name of the competitor
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Club Abbreviation
        /// </summary>
        public string ClubAbbr { get; set; }
        /// <summary>
        /// Division
        /// </summary>
        public string DivAbbr { get; set; }
        /// <summary>
        /// Country
        /// </summary>
        public string CountryAbbr { get; set; }
    }
}
