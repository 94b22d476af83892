/*
 * Defines the object tree that XmlSerializer writes for a results export. A FencingResults root
 * carries version, source and tournament attributes and holds lists of events and referees. Events
 * hold final results and rounds, and rounds hold pools and elimination tables. Those hold bouts
 * whose competitors and referees are referenced by member number or team ID.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValneTix.Model.Core
{
    // All public classes in this file correspond to a section of the XML schema for 
    // displaying compete tournament result data on the USFA website.

    #region Document classes
    [XmlRoot("FencingResults")]
    public class UsfaFencingResults
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and it leaves both lists
        /// null.
        /// </summary>
        public UsfaFencingResults() {}
        /// <summary>
        /// Sets the Version attribute to "2.0" and starts both lists empty. No constructor
        /// initialises the lists on the nested classes, so they must be assigned before items are
        /// added.
        /// </summary>
        public UsfaFencingResults(string ftVer, string tournID)
        {
            XmlVersion = "2.0";
            FTVersion = ftVer;
            TournamentID = tournID;
            Events = new List<UsfaEvent>();
            Referees = new List<UsfaPerson>();
        }
        [XmlAttribute("Version")]
        public string XmlVersion { get; set; }
        [XmlAttribute("Source")]
        public string FTVersion { get; set; }
        [XmlAttribute("TournamentID")]
        public string TournamentID { get; set; }

        /// <summary>
        /// Each list becomes a wrapper element named after its property, such as Events, with one
        /// child element per item named by XmlArrayItem.
        /// </summary>
        [XmlArrayItem("Event")]
        public List<UsfaEvent> Events { get; set; }
        [XmlArrayItem("Referee")]
        public List<UsfaPerson> Referees { get; set; }
    }

    public class UsfaPerson
    {
        [XmlAttribute]
        public string MemberNum { get; set; }
        [XmlAttribute]
        public string LastName { get; set; }
        [XmlAttribute]
        public string FirstName { get; set; }
    }
    #endregion

    public class UsfaEvent
    {
        [XmlAttribute]
        public string EventID { get; set; }
        [XmlAttribute]
        public string EventCode { get; set; }
        /// <summary>
        /// XmlSerializer writes this as "true" or "false".
        /// </summary>
        [XmlAttribute]
        public bool IsTeam { get; set; }

        [XmlArrayItem("Result")]
        public List<UsfaResult> FinalResults { get; set; }
        [XmlArrayItem("Round")]
        public List<UsfaRound> RoundScores { get; set; }
    }

    public class UsfaResult
    {
        /// <summary>
        /// Place, Earned and the other text attributes are strings, so they are written exactly as
        /// set rather than formatted as numbers.
        /// </summary>
        [XmlAttribute]
        public string Place { get; set; }
        [XmlAttribute]
        public string MemberNum { get; set; }
        [XmlAttribute]
        public string LastName { get; set; }
        [XmlAttribute]
        public string FirstName { get; set; }
        [XmlAttribute]
        public string Earned { get; set; }
        [XmlAttribute]
        public string QualifiedFor { get; set; }

        //for team events
        [XmlAttribute]
        public string TeamName { get; set; }
        [XmlAttribute]
        public string TeamID { get; set; }
        [XmlArrayItem("TeamFencer")]
        public List<UsfaPerson> TeamFencers { get; set; }
    }

    #region Scores

    public class UsfaRound
    {
        [XmlAttribute]
        public int RoundNum { get; set; }
        [XmlAttribute]
        public string RoundType { get; set; }
        [XmlAttribute]
        public string NumPromoted { get; set; }
        [XmlArrayItem("Pool")]
        public List<UsfaPool> Pools { get; set; }
        [XmlArrayItem("DETable")]
        public List<UsfaDETable> DETables { get; set; }
    }

    public class UsfaPool
    {
        [XmlAttribute]
        public int PoolNum { get; set; }

        [XmlArrayItem("Bout")]
        public List<UsfaBout> Bouts { get; set; }
        /// <summary>
        /// Properties without an Xml attribute serialise as child elements named after the
        /// property.
        /// </summary>
        public UsfaBoutReferee Referee1 { get; set; }
        public UsfaBoutReferee Referee2 { get; set; }
    }

    public class UsfaDETable
    {
        [XmlAttribute]
        public string TableName { get; set; }

        [XmlArrayItem("Bout")]
        public List<UsfaBout> Bouts { get; set; }
    }

    public class UsfaBout
    {
        [XmlAttribute]
        public string BoutNum { get; set; }

        public UsfaBoutCompetitor Competitor1 { get; set; }
        public UsfaBoutCompetitor Competitor2 { get; set; }
        public UsfaBoutReferee Referee1 { get; set; }
        public UsfaBoutReferee Referee2 { get; set; }
        public UsfaBoutReferee Referee3 { get; set; }
        public UsfaBoutReferee Referee4 { get; set; }
    }

    public class UsfaBoutCompetitor
    {
        [XmlAttribute]
        public string PoolPosition { get; set; }
        [XmlAttribute]
        public string MemberNum { get; set; }
        [XmlAttribute]
        public string TeamID { get; set; }
        /// <summary>
        /// Score and Status are strings whose text the caller supplies, whereas RoundNum and
        /// PoolNum are ints and are always written as numbers.
        /// </summary>
        [XmlAttribute]
        public string Score { get; set; }
        [XmlAttribute]
        public string Status { get; set; }
    }

    public class UsfaBoutReferee
    {
        [XmlAttribute]
        public string MemberNum { get; set; }
    }

    #endregion
}
