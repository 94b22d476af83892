/*
 * Carries the state of one bout after an action as a serializable data contract: which tournament,
 * bout and pair of competitors it concerns, the clock, period and priority, the action text, and
 * the score and card counts for each side.
 */
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "BoutAction", Namespace = "http://www.valnetix.com")]
    public class BoutActionDTO
    {
        [DataMember]
        public long TournamentID { get; set; }
        [DataMember]
        public long BoutID { get; set; }
        [DataMember]
        public long CompetitorID1 { get; set; }
        [DataMember]
        public long CompetitorID2 { get; set; }
        [DataMember]
        public int SecondsRemaining { get; set; }
        [DataMember]
        public int Period { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public int Score1 { get; set; }
        [DataMember]
        public int Score2 { get; set; }
        [DataMember]
        public int NumYellow1 { get; set; }
        [DataMember]
        public int NumYellow2 { get; set; }
        [DataMember]
        public int NumRed1 { get; set; }
        [DataMember]
        public int NumRed2 { get; set; }
        [DataMember]
        public int NumPCards1 { get; set; }
        [DataMember]
        public int NumPCards2 { get; set; }

        /// <summary>
        /// The JetBrains UsedImplicitly attribute tells code analysis that this constructor is
        /// reached without a direct call, so it is not reported as unused.
        /// </summary>
        [UsedImplicitly]
        public BoutActionDTO()
        {
        }
    }
}
