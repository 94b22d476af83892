/*
 * Records one video appeal within a bout: its index, score and time text, who requested it, and
 * the referee, video and final opinions. A copy constructor duplicates an existing appeal. Static
 * helpers turn the requestor and opinion enums into short codes.
 */
namespace ValneTix.Model.Core
{
    using ValneTix.Common;
	using ValneTix.Model;
	using ValneTix.Model.Repository;
	using JetBrains.Annotations;

    public class VideoAppeal : FTEntity
    {
        [UsedImplicitly]
        protected VideoAppeal() { }

        public VideoAppeal(Bout bout, int index, string score, string time, AppealRequestor reqBy,
                            VideoOpinion refOp, VideoOpinion vidOp, VideoOpinion final)
        {
            ParentBout = bout;
            AppealIndex = index;
            Score = score;
            Time = time;
            RequestBy = reqBy;
            RefOpinion = refOp;
            VidOpinion = vidOp;
            FinalDecision = final;
        }

        /// <summary>
        /// The copy shares the same ParentBout reference. Because ParentBout has a protected
        /// setter, outside code can set it only through a constructor.
        /// </summary>
        public VideoAppeal(VideoAppeal other)
        {
            ParentBout = other.ParentBout;
            AppealIndex = other.AppealIndex;
            Score = other.Score;
            Time = other.Time;
            RequestBy = other.RequestBy;
            RefOpinion = other.RefOpinion;
            VidOpinion = other.VidOpinion;
            FinalDecision = other.FinalDecision;
        }

        public virtual Bout ParentBout { get; protected set; }
        public virtual int AppealIndex { get; set; }

        public virtual string Score { get; set; }
        public virtual string Time { get; set; }
        public virtual AppealRequestor RequestBy { get; set; }
        public virtual VideoOpinion RefOpinion { get; set; }
        public virtual VideoOpinion VidOpinion { get; set; }
        public virtual VideoOpinion FinalDecision { get; set; }

		/// <summary>
		/// Each known requestor maps to a short code; any other value yields "?".
		/// </summary>
		public static string GetRequestorString(AppealRequestor req)
		{
			switch (req)
			{
				case AppealRequestor.FencerLeft:
					return "FL";
				case AppealRequestor.FencerRight:
					return "FR";
				case AppealRequestor.Referee:
					return "Ref";
				case AppealRequestor.VideoRef:
					return "VR";
				case AppealRequestor.FinalTouch:
					return "DT";
				default:
					return "?";
			}
		}

		/// <summary>
		/// Each known opinion maps to one letter; any other value yields "?".
		/// </summary>
		public static string GetOpinionString(VideoOpinion op)
		{
			switch (op)
			{
				case VideoOpinion.TouchLeft:
					return "L";
				case VideoOpinion.TouchRight:
					return "R";
				case VideoOpinion.Simultaneous:
					return "S";
				case VideoOpinion.NoTouch:
					return "N";
				case VideoOpinion.Abstain:
					return "A";
				default:
					return "?";
			}
		}
	}
}
