/*
 * Flattens a VideoAppeal into six strings for data-contract serialization. Score and Time are
 * copied directly, and the requester, both opinions and the final decision are converted with
 * ToString.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "BoutVideoAppeal", Namespace = "http://www.valnetix.com")]
    public class BoutVideoAppealDTO
    {
        [DataMember] public string Score { get; set; }
        [DataMember] public string Time { get; set; }
        [DataMember] public string RequestBy { get; set; }
        [DataMember] public string RefOpinion { get; set; }
        [DataMember] public string VideoRefOpinion { get; set; }
        [DataMember] public string FinalDecision { get; set; }

        [UsedImplicitly]
        public BoutVideoAppealDTO()
        { // For serialization/deserialization
        }

        /// <summary>
        /// Reads every field of va, so va must be non-null; deserialization uses the parameterless
        /// constructor instead.
        /// </summary>
        public BoutVideoAppealDTO(VideoAppeal va)
        {
            Score = va.Score;
            Time = va.Time;
            RequestBy = va.RequestBy.ToString();
            RefOpinion = va.RefOpinion.ToString();
            VideoRefOpinion = va.VidOpinion.ToString();
            FinalDecision = va.FinalDecision.ToString();
        }
    }
}
