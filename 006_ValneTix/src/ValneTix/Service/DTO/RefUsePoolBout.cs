using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO {
	/// <summary>
	/// Representation of a pool bout as expected by the ref's application
	/// </summary>
	public class RefUsePoolBout : RefUseBout {
		/// <summary>
		/// Pool position for the right fencer,  1-based indexed
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PositionRight { get; private set; }

		/// <summary>
		/// Pool position for the left fencer,  1-based indexed
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PositionLeft { get; private set; }

		/// <summary>
		/// VD score for right fencer.  Empty implies not set or undetermined,  U for scratch.
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ScoreRight { get; private set; }

		/// <summary>
		/// VD score for left fencer.  Empty implies not set or undetermined,  U for scratch.
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ScoreLeft { get; private set; }

		/// <summary>
		/// Pool bouts send no strip, time or notes. The base receives null for each, so those
		/// fields are null.
		/// </summary>
		public RefUsePoolBout(PoolBout bout, int boutNum,  int posRight, int posLeft, string idRight, string idLeft, string nameRight, string nameLeft, string countryRight, string countryLeft, BoutScore scoreRight, BoutScore scoreLeft) : 
			base(bout, boutNum, null, null, idRight, idLeft, nameRight, nameLeft, countryRight, countryLeft, null, null) {

			PositionRight = posRight;
			PositionLeft = posLeft;
	
			// A score stays null, not empty, unless the bout is completed and that side's score is
			// present and determined. The two sides are checked independently.
			if (bout.Completed) {
				if (scoreRight != null && !scoreRight.Undetermined) {
					ScoreRight = scoreRight.VDScore;
				}
				if (scoreLeft != null && !scoreLeft.Undetermined) {
					ScoreLeft = scoreLeft.VDScore;
				}
			}
		}
	}
}
