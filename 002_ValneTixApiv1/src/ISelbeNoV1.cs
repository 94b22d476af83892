/*
 * Contract for a synchronous client of a tournament service: reads are keyed by tournament, event,
 * round, pool, bout, match, feed or quick ID and return single objects or sequences, while writes
 * post scores, referees, team sides or bout actions. SelbeNoProxy implements it and builds some
 * reads, such as the current-round lookups, out of other reads.
 */
using System.Collections.Generic;

namespace ValneTix.Api.v1
{
	/// <summary>
	/// Every call here is synchronous and throws SelbeNoException when the server answers with a
	/// non-success status.
	/// </summary>
	public interface ISelbeNoV1
	{
		string GetServerStatus();
		string GetApiVersion();
		IEnumerable<Tournament> GetTournaments();
		Tournament GetTournament(long tournID);
		IEnumerable<Event> GetEvents(long tournID);
		IEnumerable<Referee> GetReferees(long tournID);
		/// <summary>
		/// The three flags travel unchanged into the request body, and the CheckInResult is
		/// whatever the server sends back.
		/// </summary>
		CheckInResult CheckIn(long tournID, string memNum, string computerName, bool bSkipBirthdateCheck, bool bCheckPayment, bool bInversePayment);
		Feed GetFeed(long feedID);
		Event GetEvent(long eventID);
		EventFormat GetFormat(long eventID);
		IEnumerable<Round> GetRounds(long eventID);
		IEnumerable<Competitor> GetCompetitors(long eventID);
		IEnumerable<Fencer> GetFencers(long eventID);
		long GetFencerIDFromFIEID(long eventID, long fieID);
		IEnumerable<Result> GetFinalResults(long eventID);
		/// <summary>
		/// In SelbeNoProxy this returns null, not an empty sequence, when the event's last round is
		/// not a pool round.
		/// </summary>
		IEnumerable<Pool> GetCurrentRoundPools(long eventID);
		IEnumerable<ElimBout> GetCurrentRoundEliminationBouts(long eventID);
		/// <summary>
		/// Spans every event of the tournament that the server marks as today, started and not
		/// finished.
		/// </summary>
		IEnumerable<ElimBout> GetTodayUnfencedEliminationBouts(long tournID);
		ElimBout GetEliminationBout(long boutID);
		IEnumerable<Seeding> GetSeeding(long roundID);
		IEnumerable<Result> GetResultsSoFar(long roundID);
		IEnumerable<StripAssignment> GetStripAssignments(long roundID);
		IEnumerable<RefereeStripAssignment> GetRefereeStrips(long tournID);
		IEnumerable<Pool> GetPools(long roundID);
		IEnumerable<TemporaryPoolResult> GetTemporaryPoolResults(long roundID);
		IEnumerable<StripUse> GetStripUsage(long tournID);
		IEnumerable<CallRoomBout> GetCallRoomBouts(long tournID);
		Elimination GetElimination(long roundID);
		TeamMatch GetTeamMatch(long matchID);
		TeamMatch GetTeamMatchByQuickID(int quickID, long tournID);
		TeamEncounter GetReserveFencer(long matchID, long curFencerID, int encNum);
		IEnumerable<PoolBout> GetPoolBouts(long poolID);
		/// <summary>
		/// Both referees are sent as IDs only.
		/// </summary>
		void SetPoolReferees(long poolID, long referee1ID, long referee2ID);
		VSMPool GetVSMPoolData(long eventID, int roundNum, int poolNum);
		VSMElimBout GetVSMEliminationBout(long tournID, int quickID);
		QuickInfo GetQuickInfo(long tournID, int quickID);
		bool SetPoolBoutScores(long boutID, long winnerCompetitorID, long loserCompetitorID, int winnerScore, int loserScore);
		bool SetElimBoutScores(long boutID, long winnerCompetitorID, long loserCompetitorID, int winnerScore, int loserScore);
		bool SetTeamMatchScores(TeamMatch match);
		/// <summary>
		/// Returns nothing; SelbeNoProxy neither waits for nor checks the response.
		/// </summary>
		void PostBoutAction(long boutID, BoutAction action);
		MonitorConfig GetMonitorConfig(string code);
		TeamDrawMatchSet GetTeamDrawMatchSet(long eventID);
		IEnumerable<TeamDrawTeamMatch> GetTeamDrawMatches(long roundID, long treeID, int tableSize);
		bool SetTeamDrawSides(long roundID, List<TeamDrawTeamMatch> matches);
	}
}
