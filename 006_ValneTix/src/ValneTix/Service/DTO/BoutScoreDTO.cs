/*
 * Carries one bout's result as a data contract: for winner and loser, a numeric ID, a guid string,
 * a score, and abandon and exclude flags; plus referee and video referee IDs and a flag for pool
 * bouts. It has no logic, and every property is a public read-write data member, so callers fill
 * and read it field by field.
 */
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
    [DataContract( Name = "BoutScore", Namespace = "http://www.valnetix.com" )]
    public class BoutScoreDTO
    {
        [DataMember]
        public bool IsPoolBout { get; set; }
        [DataMember]
        public long WinnerCompetitorID { get; set; }
        [DataMember]
        public string WinnerCompetitorGuid { get; set; }
        [DataMember]
        public int WinnerScore { get; set; }
        [DataMember]
        public long LoserCompetitorID { get; set; }
        [DataMember]
        public string LoserCompetitorGuid { get; set; }
        [DataMember]
        public int LoserScore { get; set; }
        [DataMember]
        public long RefereeID { get; set; }
        [DataMember]
        public long VideoRefereeID { get; set; }
        [DataMember]
        public bool WinnerAbandon { get; set; }
        [DataMember]
        public bool WinnerExclude { get; set; }
        [DataMember]
        public bool LoserAbandon { get; set; }
        [DataMember]
        public bool LoserExclude { get; set; }
    }
}
