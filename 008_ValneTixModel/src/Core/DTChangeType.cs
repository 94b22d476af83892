/*
 * Enumerates ten kinds of change, from aborting a round to changing team sides.
 */
namespace ValneTix.Model.Core
{
	public enum DTChangeType
	{
		AbortRound,
		UnfinishEvent,
		MovePoolCompetitor,
		MoveDECompetitor,
		UnWDX,
		RefereeChange,
		RedrewReferees,
		ClearedReferees,
		CancelRefDraw,
		ChangeTeamSides,
	}
}
