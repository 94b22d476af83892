/*
 * Data contracts that flatten round and pool bout model objects into serializable shapes in the
 * valnetix.com contract namespace. BoutGroupDTO takes its round ID and number from a Round at
 * construction and leaves the pool, team bout and pod fields for callers to fill in. BoutDTO
 * copies one PoolBout along with its referee details, and orients the two competitors and their
 * scores left and right relative to a chosen competitor.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "BoutGroup", Namespace = "http://www.valnetix.com")]
    public class BoutGroupDTO
    {
        [DataMember]
        public long RoundID { get; private set; }
        [DataMember]
        public int RoundNum { get; private set; }
        [DataMember]
        public long PoolID { get; set; }
        [DataMember]
        public int PoolNum { get; set; }

        [DataMember]
        public long TeamBoutID { get; set; }
        [DataMember]
        public int PodNumber { get; set; }
        [DataMember]
        public int NumPods { get; set; }

        public BoutGroupDTO(Round r)
        {
            RoundID = r.ID;
            RoundNum = r.RoundNum;
        }
    }

    [DataContract(Name = "Bout", Namespace = "http://www.valnetix.com")]
    public class BoutDTO
    {
        [DataMember]
        public long BoutID { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public int SequenceNum { get; set; }
        [DataMember]
        public int EncounterNum { get; set; }
        [DataMember]
        public long RefereeID { get; set; }
        [DataMember]
        public string RefereeName { get; set; }
        [DataMember]
        public string RefereeCountry { get; set; }

        [DataMember]
        public string LeftScore { get; set; }
        [DataMember]
        public string RightScore { get; set; }

        [DataMember]
        public BoutFencerDTO LeftFencer { get; set; }
        [DataMember]
        public BoutFencerDTO RightFencer { get; set; }

        /// <summary>
        /// The seqNum argument is copied straight through, and EncounterNum is always 1 for bouts
        /// built here.
        /// </summary>
        public BoutDTO(PoolBout bout, Competitor leftComp, int seqNum, Referee referee)
        {
            BoutID = bout.ID;
            IsCompleted = bout.Completed;
            SequenceNum = seqNum;
            EncounterNum = 1;
            // A missing referee yields ID 0 and empty strings rather than nulls, so consumers
            // never receive a null name or country.
            if (referee == null)
            {
                RefereeID = 0L;
                RefereeName = "";
                RefereeCountry = "";
            }
            else
            {
                RefereeID = referee.ID;
                RefereeName = PersonNameBuilder.BuildShort(referee.Person);
                // A referee without a country gets an empty abbreviation.
                RefereeCountry = (referee.Country == null) ? "" : referee.Country.Abbreviation;
            }
            // When leftComp is Competitor1, the scores and fencers keep the bout's order.
            // Otherwise they are swapped, so passing Competitor2, or anyone else, puts Competitor2
            // on the left. For example, Score1 "V5" and Score2 "D3" with leftComp equal to
            // Competitor2 give LeftScore "D3".
            if (leftComp == bout.Competitor1)
            {
                LeftScore = bout.Score1.VDScore;
                LeftFencer = new BoutFencerDTO(bout.Competitor1);
                RightScore = bout.Score2.VDScore;
                RightFencer = new BoutFencerDTO(bout.Competitor2);
            }
            else
            {
                LeftScore = bout.Score2.VDScore;
                LeftFencer = new BoutFencerDTO(bout.Competitor2);
                RightScore = bout.Score1.VDScore;
                RightFencer = new BoutFencerDTO(bout.Competitor1);
            }
        }
    }
}
