/*
 * Enumerates event states from NotFencedToday through registration, pools and elimination to
 * Finished; Unknown and the NoStrips and NoScores WithRSF values are declared after Finished.
 */
namespace ValneTix.Model.Core
{
	public enum EventState
	{
		// compare to FTStatus in UserControlStatus
		NotFencedToday,
		RegistrationOpen,
		RegistrationClosed,
		RegistrationClosedNoneAbsent,
		SetupPools,
		PoolsNoScores,
		PoolsWithScores,
		EliminationHeld,
		EliminationNoStripsNoRSF,
		EliminationNoScoresNoRSF,
		EliminationWithScoresNoRSF, EliminationWithScoresWithRSF,
		Finished,
		Unknown,
		EliminationNoStripsWithRSF,
		EliminationNoScoresWithRSF
	}
}
