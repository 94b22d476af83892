/*
 * Describes one bout of a pool by the two fencers' 1-based positions in the pool's active
 * competitor list. The fencer with more NumLeftys is placed on the left, and scores are carried
 * once the bout is completed.
 */
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "VSMPoolBoutDTO", Namespace = "http://www.valnetix.example")]
    public class VSMPoolBoutDTO
    {
        #region Data Members
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public int SequenceNum { get; set; }
        [DataMember]
        public int LeftPosition { get; set; }
        [DataMember]
        public int RightPosition { get; set; }
        [DataMember]
        public int? LeftScore { get; set; }
        [DataMember]
        public int? RightScore { get; set; }
        [DataMember]
        public bool? LeftVictory { get; set; }
        [DataMember]
        public bool? RightVictory { get; set; }
        #endregion

        [UsedImplicitly]
        public VSMPoolBoutDTO()
        {
        }

        /// <summary>
        /// sequenceNum is the bout's order within the pool. pbp supplies the two positions, which
        /// must lie between 1 and the active competitor count.
        /// </summary>
        public VSMPoolBoutDTO(int sequenceNum, PoolBout bout, PoolBoutPair pbp)
        {
            ID = bout.ID;
            SequenceNum = sequenceNum;
            var p1 = pbp.CompetitorNum1;
            var p2 = pbp.CompetitorNum2;
            var fencer1 = bout.Pool.ActiveCompetitors.ElementAt(p1 - 1);
            var fencer2 = bout.Pool.ActiveCompetitors.ElementAt(p2 - 1);
            // Ties put p2 on the left. For example, p1 = 3 with NumLeftys 2 and p2 = 5 with 0
            // gives Left 3 and Right 5, while equal counts give Left 5 and Right 3.
            if (fencer1.NumLeftys > fencer2.NumLeftys)
            {
                LeftPosition = p1;
                RightPosition = p2;
            }
            else
            {
                LeftPosition = p2;
                RightPosition = p1;
            }
            if (bout.Completed)
            {
                // The bout's own Competitor1 and Competitor2 need not follow the pair's order, so
                // each score is chosen by comparing the bout's competitors with fencer1 and
                // fencer2.
                var score1 = bout.Competitor1 == fencer1 ? bout.Score1 : bout.Score2;
                var score2 = bout.Competitor2 == fencer2 ? bout.Score2 : bout.Score1;
                if (fencer1.NumLeftys > fencer2.NumLeftys)
                {
                    LeftScore = score1.Score;
                    LeftVictory = score1.Victory;
                    RightScore = score2.Score;
                    RightVictory = score2.Victory;
                }
                else
                {
                    LeftScore = score2.Score;
                    LeftVictory = score2.Victory;
                    RightScore = score1.Score;
                    RightVictory = score1.Victory;
                }
            }
        }
    }
}
