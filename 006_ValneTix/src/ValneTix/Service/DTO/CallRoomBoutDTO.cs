/*
 * Holds one bout's display data as serializable fields: event and bout identifiers, event
 * category, table and strip placement, start time, two referees, and the left and right
 * competitors. Nothing in this type fills the fields; callers set the properties, and the
 * parameterless constructor lets the data-contract serializer create instances.
 */
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "CallRoomBout", Namespace = "http://www.valnetix.com")]
    public class CallRoomBoutDTO
    {
        [DataMember] public long EventID { get; set; }
        [DataMember] public long BoutID { get; set; }
        [DataMember] public string Age { get; set; }
        [DataMember] public string Gender { get; set; }
        [DataMember] public string Level { get; set; }
        [DataMember] public string Weapon { get; set; }
        [DataMember] public bool IsTeam { get; set; }
        [DataMember] public int TableSize { get; set; }
        [DataMember] public string TableName { get; set; }
        [DataMember] public int BoutNum { get; set; }
        /// <summary>
        /// StripNum and StartTime are plain strings, so their formatting is decided by whoever
        /// fills them.
        /// </summary>
        [DataMember] public string StripNum { get; set; }
        [DataMember] public string StartTime { get; set; }

        /// <summary>
        /// Two referee slots, each a name and country pair; the numbers 1 and 2 only mark position.
        /// </summary>
        [DataMember] public string RefereeName1 {get; set; }
        [DataMember] public string RefereeCountry1 { get; set; }

        [DataMember] public string RefereeName2 {get; set; }
        [DataMember] public string RefereeCountry2 {get; set; }

        /// <summary>
        /// Left side: full name, last name and country, plus up to four team member names in
        /// TeamFencerLeft1 through TeamFencerLeft4.
        /// </summary>
        [DataMember] public string CompetitorNameLeft {get; set; }
        [DataMember] public string CompetitorLastNameLeft {get; set; }
        [DataMember] public string CompetitorCountryLeft {get; set; }
        [DataMember] public string TeamFencerLeft1 {get; set; }
        [DataMember] public string TeamFencerLeft2 {get; set; }
        [DataMember] public string TeamFencerLeft3 {get; set; }
        [DataMember] public string TeamFencerLeft4 {get; set; }

        /// <summary>
        /// The right side mirrors the left-side group field for field, so a field added to one side
        /// needs a matching field on the other.
        /// </summary>
        [DataMember] public string CompetitorNameRight {get; set; }
        [DataMember] public string CompetitorLastNameRight {get; set; }
        [DataMember] public string CompetitorCountryRight {get; set; }
        [DataMember] public string TeamFencerRight1 {get; set; }
        [DataMember] public string TeamFencerRight2 {get; set; }
        [DataMember] public string TeamFencerRight3 {get; set; }
        [DataMember] public string TeamFencerRight4 {get; set; }

        public CallRoomBoutDTO()
        { // For serialization/deserialization
        }
    }
}
