/*
 * Flattens one elimination bout into a serializable record for score-sheet clients. The
 * constructor copies bout, round and event fields and assigns the two competitors and their scores
 * to the left and right sides according to the bout's lefty swap flag. It then passes itself as a
 * visitor to the parent round. Only the elimination-round visit does any work: it sets SSAgeType
 * from the round's score sheet type and the event's age limit.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "VSMElimBout", Namespace = "http://www.valnetix.example")]
    public class VSMElimBoutDTO : IRoundVisitor
    {
        #region Data Members
        [DataMember]
        public long ID { get; set; }
        [DataMember]
        public int QuickID { get; set; }
        /// <summary>
        /// Stays null until the visitor pass at the end of the constructor fills it.
        /// </summary>
        [DataMember]
        public string SSAgeType { get; set; }
        [DataMember]
        public string StripNum { get; set; }
        [DataMember]
        public string Weapon { get; set; }
        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public long EventID { get; set; }
        [DataMember]
        public int RoundNum { get; set; }
        [DataMember]
        public string StartTime { get; set; }
        [DataMember]
        public int BoutNum { get; set; }
        [DataMember]
        public int TableSize { get; set; }
        [DataMember]
        public VSMFencerDTO RightFencer { get; set; }
        [DataMember]
        public VSMFencerDTO LeftFencer { get; set; }
        [DataMember]
        public RefereeDTO Referee { get; set; }
        [DataMember]
        public int? LeftScore { get; set; }
        [DataMember]
        public int? RightScore { get; set; }
        [DataMember]
        public bool? LeftVictory { get; set; }
        [DataMember]
        public bool? RightVictory { get; set; }
        #endregion

        /// <summary>
        /// Requires the bout's parent round, event and table to be set. Fencers, referee and scores
        /// are optional and stay null when they are absent or when the bout is not completed.
        /// </summary>
        [UsedImplicitly]
        public VSMElimBoutDTO(EliminationBout bout)
        {
            var ev = bout.ParentRound.ParentEvent;
            ID = bout.ID;
            QuickID = bout.QuickID;
            StripNum = bout.StripNum;
            Weapon = ev.Weapon.ToString();
            IsCompleted = bout.Completed;
            EventID = ev.ID;
            RoundNum = bout.ParentRound.RoundNum;
            // Start time in 24-hour "HH:mm" form, or an empty string when the bout has no start
            // time.
            StartTime = bout.StartTime.HasValue ? bout.StartTime.Value.ToString("HH:mm") : "";
            // BoutIndex counts from zero, while the exposed number starts at 1.
            BoutNum = bout.BoutIndex + 1;
            TableSize = bout.ParentTable.TableSize;
            // Fix for the lefty swap thing:
            if (bout.LeftySwapped)
            {
                RightFencer = bout.Competitor2 == null ? null : new VSMFencerDTO(bout.Competitor2);
                LeftFencer = bout.Competitor1 == null ? null : new VSMFencerDTO(bout.Competitor1);
            }
            else
            {
                RightFencer = bout.Competitor1 == null ? null : new VSMFencerDTO(bout.Competitor1);
                LeftFencer = bout.Competitor2 == null ? null : new VSMFencerDTO(bout.Competitor2);
            }

            if (bout.Referee1 != null)
            {
                Referee = new RefereeDTO(bout.Referee1);
            }

            // Scores follow the same side mapping as the fencers, so each score stays with its
            // fencer. For an incomplete bout all four values stay null.
            if (bout.Completed)
            {
                if (bout.LeftySwapped)
                {
                    RightScore = bout.Score2.Score;
                    LeftScore = bout.Score1.Score;
                    RightVictory = bout.Score2.Victory;
                    LeftVictory = bout.Score1.Victory;
                }
                else
                {
                    RightScore = bout.Score1.Score;
                    LeftScore = bout.Score2.Score;
                    RightVictory = bout.Score1.Victory;
                    LeftVictory = bout.Score2.Victory;
                }
            }
            // Runs last, after every other field is set. The other Visit methods set nothing, so
            // only an elimination round fills SSAgeType.
            bout.ParentRound.AcceptVisitor(this);
        }

        #region Visitor implementation
        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            return null;
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            if (er.ScoreSheet == ScoreSheetType.TenTouch)
            {
                SSAgeType = "3";
            }
            else if (er.ScoreSheet == ScoreSheetType.Best2Of3)
            {
                SSAgeType = "1B2of3";
            }
            else if (er.ScoreSheet == ScoreSheetType.EightTouch)
            {
                // Eight-touch sheets split on the event's age limit: Y10 or Y8 gives "2Y", and any
                // other abbreviation or no age limit gives "2V". A sheet type not tested here
                // gives an empty string.
                if (er.ParentEvent.AgeLimit != null && (er.ParentEvent.AgeLimit.Abbreviation == "Y10" || er.ParentEvent.AgeLimit.Abbreviation == "Y8"))
                    SSAgeType = "2Y";
                else
                    SSAgeType = "2V";
            }
            else
            {
                SSAgeType = "";
            }
            return null;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
        #endregion
    }
}
