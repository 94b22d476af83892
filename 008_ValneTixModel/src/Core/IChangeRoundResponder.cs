using System.Collections.Generic;

using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// UI callbacks the model uses while advancing or changing rounds; many return true to cancel.
	/// </summary>
	public interface IChangeRoundResponder : IResponder
	{
		/// <summary>
		/// Get the close registration time mark for the UI to use as a default value
		/// </summary>
		string CloseRegTimeMarkString { get; }

		/// <summary>
		/// Callback to notify responder there are no competitors for a new round by the end of registration.
		/// </summary>
		void OnNoCompetitorsError();

		/// <summary>
		/// Callback to notify responder that there are unexpired memberships/ineligible qualification
		/// fencers in the event.  The model has already tagged all bad fencers in event packets,
		/// so the responder can just show the data from that full list.  Returns true to continue
		/// advancing to the next round.
		/// </summary>
		/// <param name="badList">A dictionary containing a map of bad fencers with the reason they're bad</param>
		/// <param name="bIsQualifier">True if qualification eligibility, false if membership expiration</param>
		/// <returns>True to cancel advancing to the next round</returns>
		bool OnIneligibleFencers(Dictionary<Person, Eligibility> badList, bool bIsQualifier);

		/// <summary>
		/// Callback to notify responder that there are unexpired memberships/ineligible qualification
		/// fencers in the event.  The model has already tagged all bad fencers in event packets,
		/// so the responder can just show the data from that full list.  Returns true to continue
		/// advancing to the next round.
		/// </summary>
		/// <param name="badMems">A list of all the people with expired memberships</param>
		/// <param name="bIsQualifier">True if qualification eligibility, false if membership expiration</param>
		/// <returns>True to cancel advancing to the next round</returns>
		bool OnExpiredMemberships(List<Person> badMems, bool bIsQualifier);

		/// <summary>
		/// Callback to notify responder that there are uncheckedIn competitors in the event.
		/// The model has already tagged the absent competitors, so the responder can show the
		/// data from that list.  Returns true to continue advancing to the next round.
		/// </summary>
		/// <param name="ev">The event which has people who are absent</param>
		/// <returns>True to cancel advancing to the next round</returns>
		bool OnAbsentCompetitors(FencingEvent ev);

		/// <summary>
		/// Asks the response what to do when a situation has arisen where we
		/// are changing seeding for the next round, and the next round doesn't
		/// use the old seeding
		/// </summary>
		/// <param name="ev"></param>
		/// <param name="bKeepNewSeeding"></param>
		/// <returns>True to cancel advancing to the next round</returns>
		bool OnShowInitialSeeding(FencingEvent ev, out bool bKeepNewSeeding);

		/// <summary>
		/// Callback to notify user that the initial seeding is from an unfinished event
		/// </summary>
		/// <param name="ev">The event for an unfinished event</param>
		void OnSeedFromEventNotFinished(FencingEvent ev);

		/// <summary>
		/// Tells the responder that we need to set the match order before
		/// opening registration.
		/// </summary>
		void OnMatchOrderNotSet();

		/// <summary>
		/// Tells the responder that some team fencers in Individual Events
		/// are missing their team weapons.
		/// </summary>
		/// <param name="badTeams"></param>
		/// <param name="bMenFirst"></param>
		void OnBad6WeaponTeams(List<Team> badTeams, bool bMenFirst);

		/// <summary>
		/// Tells the responder that some Relay teams were unavailable to seed.
		/// </summary>
		bool OnBadRelayTeams(List<Team> badTeams);

		/// <summary>
		/// Responder will show confirmation dialog that the module will change the algorithm
		/// for seeding DE tournaments.
		/// </summary>
		/// <param name="newFormatID">The ID of the new format</param>
		/// <returns>TRUE if user wishes to proceed.</returns>
		bool OnConfirmWheelchairFormatChange(string newFormatID);

		/// <summary>
		/// The responder is asking if it's OK to go to the new event round.
		/// If the user wishes to change event parameters, they can return
		/// false, which prevents the process of moving to the next round
		/// or upgrading any existing round.  If false is returned,
		/// the tournament is not persisted.
		/// </summary>
		/// <param name="nrp">New round parameters, including whether DE rounds are The Last</param>
		/// <param name="numActive">The number of active competitors at the round</param>
		/// <param name="tt">Whether this is a team event, needed for gender mix selection</param>
		bool OnSelectNextRound(NewRoundParams nrp, int numActive, TeamType tt, bool bIsMarathon);

		/// <summary>
		/// Breaks ties at the top N results when byes have intermingled.  The byes need
		/// to be tied, and the seeding adjusted so the ties are together with the byes.
		/// </summary>
		/// <param name="comps">The bout</param>
		/// <param name="byes">All the bye competitors</param>
		/// <param name="topN">The number we are trying to promote</param>
		/// <param name="numToPromote">The number to promote, if specified in pool options, or 0</param>
		/// <param name="bBarrage">True if tieing for a barrage, false to promote out of the round</param>
		/// <returns>True to continue promoting the round, false to cancel</returns>
		bool BreakTieAtTopNByes(List<Competitor> comps, List<Competitor> byes, int topN, int numToPromote, bool bBarrage, Round curRound);

		/// <summary>
		/// Handles a tie at an exact number of promoted from the round.  We just notify
		/// the responder of the tie and let it decide what to do.
		/// </summary>
		/// <param name="tiedResults">The results that are tied</param>
		/// <param name="numToPromoteFromRound">The number from the round we want to promote into the next round</param>
		/// <returns>Hopefully, the new overrides to the temporary results</returns>
		List<TempPoolResult> BreakTieAtFixedPoolPromotion(List<TempPoolResult> tiedResults, int numToPromoteFromRound, int numTiesToPromote, Round round);

		/// <summary>
		/// Called by the model when the round doesn't have enough competitors for pools.
		/// </summary>
		void OnTooFewPoolCompetitors();

		/// <summary>
		/// Called by the model to allow the controller to get user data for a new pool round
		/// </summary>
		/// <param name="po">An existing set of pool options, or a new one</param>
		/// <param name="sizeSets">All the available size sets to generate pools</param>
		/// <param name="numComps">The total number of participants in the round</param>
		/// <param name="ev">The event we're confirming the options for</param>
		bool OnSelectPoolOptions(PoolOptions po, IList<PoolSizeSet> sizeSets, int numComps, FencingEvent ev, int newRoundNum);

		/// <summary>
		/// Shows the appropriate dialog based on the final round's pool options.  Checks to see if
		/// the UI wants to save this selection to apply to other events.
		/// </summary>
		/// <param name="ev">The currently active event</param>
		/// <param name="numPoolRounds"> The number of pool rounds that can be combined</param>
		/// <param name="defNumToCombine">The default number of pool rounds to combine</param>
		/// <returns>THe number of pool rounds to combine, or -1 if operation was cancelled</returns>
		(int defnumToCombine, bool bCancel) OnCombinePoolResults(FencingEvent ev, int numPoolRounds, int defNumToCombine, out bool bCancel);

		/// <summary>
		/// Request the controller to get a pool competitor promoter
		/// </summary>
		// Note that this code follows the same pattern as the other dialogs
		// like change tie breaks and change pool options, defined above
		bool OnPoolPromotion(PoolPromoter promoter);

		/// <summary>
		/// Notifies the controller that the user changed the number of promoted fencers and
		/// the strip assignments.
		/// </summary>
		/// <param name="oldNum">The previous number promoted</param>
		/// <param name="newNum">The new number promoted</param>
		void OnPromotionChangedAssignedStripsWarning(int oldNum, int newNum);

		/// <summary>
		/// Module tells the responder to show the SwapsAndTies view, providing data
		/// for elimination bouts.
		/// </summary>
		void OnShowSwapsAndTies(FencingEvent ev, bool bShowSwaps, List<ElimSwapLog> swaps, List<ElimTieLog> ties);

		/// <summary>
		/// Request the controller to allow the user to select the format of an elimination round
		/// modifies the fencers list of the manager.  Separate method is provided for calling this during a redraw
		/// </summary>
		/// <param name="numActive">The number of cometitors entering the pools</param>
		/// <param name="ev">The currently active event</param>
		/// <param name="nrp">Needs the-last flag, may need existing value when redrawing</param>
		bool OnSelectElimOptions(int numActive, FencingEvent ev, NewRoundParams nrp);

		/// <summary>
		/// Called by the model when the round doesn't have enough competitors for a single elimination.
		/// </summary>
		void OnTooFewSingleElimCompetitors();

		/// <summary>
		/// Called by the model when the round doesn't have enough competitors for a repechage.
		/// </summary>
		void OnTooFewRepCompetitors();

		/// <summary>
		/// Called by the model when the round doesn't have enough competitors for an APF.
		/// </summary>
		/// <param name="apfSize">Size of the APF tournament we tried to elect</param>
		/// <param name="minComps">The minimum number we needed for that APF</param>
		void OnTooFewApfCompetitors(int apfSize, int minComps);

		/// <summary>
		/// Asks the controller to determine how many minutes results should be posted
		/// after the event prior to the start of the next event.
		/// </summary>
		/// <param name="bLastRoundPool">True if the pools are the last round</param>
		/// <param name="numActiveComps">The number of active comps promoted out of the round (for cal pools)</param>
		/// <returns>The number of minutes after the total results are posted that the result should be shown</returns>
		int PromptForTableauPostingDelay(bool bLastRoundPool, int numActiveComps);

		/// <summary>
		/// Ask the responder to print or show the newly awarded ratings
		/// </summary>
		/// <param name="awarder">An object encapsulating the ratings awarding process</param>
		/// <returns>True to continue advancing to the next round.</returns>
		bool OnAwardRatings(RatingAwarder awarder);

		/// <summary>
		/// Ask the responder to print or show the newly awarded qualifications
		/// </summary>
		/// <param name="awarder">An object encapsulating the ratings awarding process</param>
		/// <returns>True to continue advancing to the next round.</returns>
		bool OnDetermineQualifiers(QualificationAwarder awarder);

		/// <summary>
		/// Ask the responder if we should show a confirmation dialog that the event has been completed.
		/// Some responders may have already shown one (e.g. the old FTDesk user control).
		/// </summary>
		/// <returns>False to cancel advancing to the next round</returns>
		bool OnConfirmFinishEvent();

		/// <summary>
		/// Tells the responder to save all changes to the tournament to disk.  Assumes
		/// any referees/fencers were sorted/shuffled have already happened.
		/// </summary>
		void PersistEvent(FencingEvent ev);

		/// <summary>
		/// Tells the responder to refresh the tournament data.
		/// </summary>
		/// <param name="t"></param>
		void RefreshTournament(Tournament t);
	}
}
