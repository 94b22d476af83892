/*
 * Builds one pool bout as seen from a chosen left competitor. Team events get team names, the pool
 * number and the ID of whichever team-match link the bout has. Individual events get per-side
 * scores, fencer details and up to four referees. Fields that belong to the other kind of event
 * keep their defaults.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "PoolBout", Namespace = "http://www.valnetix.com")]
    public class PoolBoutDTO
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
        public string LeftScore { get; set; }
        [DataMember]
        public string RightScore { get; set; }
        [DataMember]
        public BoutFencerDTO LeftFencer { get; set; }
        [DataMember]
        public BoutFencerDTO RightFencer { get; set; }
        [DataMember]
        public int PoolNum { get; set; }
        [DataMember]
        public long TeamMatchID { get; set; }
        [DataMember]
        public string LeftTeamName { get; set; }
        [DataMember]
        public string RightTeamName { get; set; }
        /// <summary>
        /// EmitDefaultValue = false leaves a null referee out of the serialized form instead of
        /// writing an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public RefereeDTO Referee1 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public RefereeDTO Referee2 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public RefereeDTO Referee3 { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public RefereeDTO Referee4 { get; set; }

        /// <summary>
        /// leftComp sets the orientation: if it compares equal to bout.Competitor1 under ==, that
        /// competitor is on the left; otherwise Competitor2 is. seqNum is copied unchanged.
        /// </summary>
        public PoolBoutDTO(PoolBout bout, Competitor leftComp, int seqNum, Referee referee1, Referee referee2, Referee referee3, Referee referee4)
        {
            bool teamEvent = bout.ParentRound.ParentEvent.IsTeam;
            BoutID = bout.ID;
            IsCompleted = bout.Completed;
            SequenceNum = seqNum;
            // EncounterNum is always 1. TeamMatchID starts at 0 and stays 0 unless a team bout
            // matches one of the links checked below.
            EncounterNum = 1;
            TeamMatchID = 0;
            if (teamEvent)
            {
                // PoolNum is set only for team events; an individual bout leaves it at 0.
                PoolNum = bout.Pool.PoolNum;
                if (leftComp == bout.Competitor1)
                {
                    LeftTeamName = bout.Competitor1.ToString();
                    RightTeamName = bout.Competitor2.ToString();
                }
                else
                {
                    LeftTeamName = bout.Competitor2.ToString();
                    RightTeamName = bout.Competitor1.ToString();
                }

                // The links are tested in this order and the first non-null one wins. A
                // DiscreteBoutTeamMatch keeps TeamMatchID at 0, as does a bout with no link at
                // all.
                if (bout.TeamMatch != null)
                    TeamMatchID = bout.TeamMatch.ID;
                else if (bout.MixedGenderTeamMatch != null)
                    TeamMatchID = bout.MixedGenderTeamMatch.ID;
                else if (bout.DiscreteBoutTeamMatch != null)
                {
                    TeamMatchID = 0;
                }
                else if (bout.SixWeaponTeamMatch != null)
                {
                    TeamMatchID = bout.SixWeaponTeamMatch.ID;
                }
                else if (bout.VetTeamMatch != null)
                {
                    TeamMatchID = bout.VetTeamMatch.ID;
                }
            }
            else
            {
                // Referees and fencers are filled only for individual events, so in a team bout
                // they stay null and the referees are then omitted from the output.
                if (referee1 != null)
                    Referee1 = new RefereeDTO(referee1);
                if (referee2 != null)
                    Referee2 = new RefereeDTO(referee2);
                if (referee3 != null)
                    Referee3 = new RefereeDTO(referee3);
                if (referee4 != null)
                    Referee4 = new RefereeDTO(referee4);

                if (leftComp == bout.Competitor1)
                {
                    // Score1 belongs to Competitor1, so each score moves with its fencer: when
                    // leftComp is Competitor2, LeftScore comes from Score2 and RightScore from
                    // Score1.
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
}
