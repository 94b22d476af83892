/*
 * Enumerates appeal requestors: either fencer side, Referee, VideoRef, FinalTouch and NoEntry.
 */
namespace ValneTix.Model.Core
{
	public enum AppealRequestor
	{
		FencerRight,
		FencerLeft,
		Referee,
		VideoRef,
		FinalTouch,
		NoEntry
	}
}
