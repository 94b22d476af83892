/*
 * Backs the dual-meet round screen by loading the round fresh by ID for each user action, changing
 * one part of it and handing it back to the view. The editing handlers pick the encounter, strip,
 * referee or timeout count to change, then persist the round in a transaction and ask the view to
 * refresh. Encounters are chosen by weapon, where foil and epee are named and every other weapon
 * falls to saber, and by a 1-based encounter number. When the round cannot be loaded, each handler
 * returns early. Database exceptions of type FTDatabaseException are shown through the view rather
 * than thrown to the caller.
 */
using System;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    // the interface that acts like an extension of IRoundView--the additional functions
    // are needed specifically for dual meets
    public interface IDualMeetRoundView : IRoundView
    {
        // this isn't intended to be a complete update to the screen (like the other methods in
        // IRoundView)--rather, this provides "missing" information about a higher-level round
        // (a less-specific "RoundEntry" screen).
        void UpdateRound(IUnitOfWork uow, Round r);

        // return a new array rather than fiddling with arrays passed by reference
        int[] GetEncounterScores(Weapon weap, int encNum);

        /// <summary>
        /// Called only for a tied score. The return value gives the win to the home fencer when
        /// true and to the away fencer when false, and setting bCancel to true abandons the whole
        /// score change.
        /// </summary>
        bool BreakTie(EventFencer homeFencer, EventFencer awayFencer, int score, out bool bCancel);

        /// <summary>
        /// Both print calls receive the round while its unit of work is still open.
        /// </summary>
        void PrintCombinedScoresheet(DualMeetRound dmr);
        void PrintSingleScoresheets(DualMeetRound dmr);
    }

    /// <summary>
    /// Each handler creates its own unit of work and reloads the round, so no round state is kept
    /// between calls.
    /// </summary>
    public class DualMeetRoundPresenter : RoundPresenter
    {
        /// <summary>
        /// The dual-meet view, used for score input, tie breaking, refreshes, printing and error
        /// display.
        /// </summary>
        private IDualMeetRoundView m_view;

        public DualMeetRoundPresenter(Int64 roundID, IDualMeetRoundView view, EventPresenter evPres)
            : base(roundID, evPres)
        {
            m_view = view;
        }

        /// <summary>
        /// Any exception from GetByID is swallowed and treated as a missing round, so callers must
        /// check for null. In server mode a missing round also makes the view announce the abort
        /// and refreshes the event view; otherwise null comes back with no notice.
        /// </summary>
        private DualMeetRound GetDualMeetRound(IUnitOfWork uow)
        {
            IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

            DualMeetRound dmr;

            try
            {
                dmr = dmrRepo.GetByID(uow, m_roundID);
            }
            catch
            {
                dmr = null;
            }

            if (AppInitializer.UseServer && dmr == null)
            {
                m_view.AnnounceRoundAborted();
                m_evPres.UpdateEventViewCommand();
            }

            return dmr;
        }

        /// <param name="weap">the weapon that changed</param>
        /// <param name="encNum">number of encounter that changed</param>
        /// <returns>false if the round is gone or the change was cancelled</returns>
        public bool OnScoreChanged(Weapon weap, int encNum)
        {
            // true if the whole (rest of) screen needs updating
            bool bComplete = false;

            // Only FTDatabaseException is caught here; other exceptions, such as an encounter
            // number out of range, reach the caller.
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    // A missing round returns false, matching the documented result.
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return false;

                    // check for if newly the round can be finished
                    bool bCanBeFinished = dmr.CanBeFinished;

                    DualMeetEncounter encounter;

                    // encNum is 1-based: encounter 1 is ElementAt(0), and a number past the end
                    // throws.
                    if (weap == Weapon.Foil)
                        encounter = dmr.FoilMatch.Encounters.ElementAt(encNum - 1);
                    else if (weap == Weapon.Epee)
                        encounter = dmr.EpeeMatch.Encounters.ElementAt(encNum - 1);
                    else
                        encounter = dmr.SaberMatch.Encounters.ElementAt(encNum - 1);

                    // The view returns two scores with -1 meaning a blank box. The first score
                    // always goes to the home fencer and the second to the away fencer, whatever
                    // their sizes.
                    int[] newScores = m_view.GetEncounterScores(weap, encNum);
                    int highScore = newScores[0];
                    int lowScore = newScores[1];

                    // -1 means blank
                    if (highScore == -1 && lowScore == -1)
                    {
                        // totally blank
                        encounter.HomeScore = new BoutScore();
                        // With both boxes blank, both sides get an empty BoutScore, which clears
                        // the encounter.
                        encounter.AwayScore = new BoutScore();
                    }
                    else if (highScore == -1 && lowScore != -1)
                    {
                        // just the low score
                        encounter.HomeScore = new BoutScore();
                        // With only the second score filled, the home side is blank and the away
                        // side gets the score with no victory flag set.
                        encounter.AwayScore = new BoutScore(lowScore, false);
                    }
                    else if (highScore != -1 && lowScore == -1)
                    {
                        // just the high score
                        encounter.HomeScore = new BoutScore(highScore, false);
                        encounter.AwayScore = new BoutScore();
                    }
                    else if (highScore != lowScore)    // regular encounter
                    {
                        // The larger score carries the victory flag; for example, 5 and 3 give
                        // home (5, true) and away (3, false).
                        encounter.HomeScore = new BoutScore(highScore, highScore > lowScore);
                        encounter.AwayScore = new BoutScore(lowScore, lowScore > highScore);
                    }
                    else        // high score == low score-- some kind of annotation is needed
                    {
                        // a tie score..

                        // break tie
                        bool bCancel;
                        // Equal scores need the view to say who won; for example, at 4 and 4 with
                        // priority to home, the result is home (4, true) and away (4, false).
                        bool bHasPriority = m_view.BreakTie(encounter.HomeFencer, encounter.AwayFencer,
                                                            highScore, out bCancel);

                        // Cancelling returns before Persist, so nothing is saved.
                        if (bCancel)
                            return false;

                        encounter.HomeScore = new BoutScore(highScore, bHasPriority);
                        encounter.AwayScore = new BoutScore(lowScore, !bHasPriority);
                    }

                    IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

                    // Persist runs between BeginTransaction and EndTransaction, a pattern every
                    // saving handler here repeats.
                    uow.BeginTransaction();
                    dmrRepo.Persist(uow, dmr);
                    uow.EndTransaction();

                    // (only if necessary) update the complete list at the bottom,
                    // in case this change made the round be finable at
                    // a smaller number of touches, etc.
                    if (bCanBeFinished != dmr.CanBeFinished)
                    {
                        // A change in CanBeFinished needs the whole event view redrawn, which is
                        // deferred until after the unit of work is disposed. Otherwise only the
                        // round part of the view is refreshed, here, inside the unit of work.
                        bComplete = true;
                    }
                    else
                        m_view.UpdateRound(uow, dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                // If the error came before bComplete was set, no event refresh follows.
                m_view.ShowDatabaseException(fe);
            }

            if (bComplete)
                m_evPres.UpdateEventViewCommand();

            // True is returned even after a database error has been shown, so the caller only sees
            // false for a missing round or a cancelled tie.
            return true;
        }

        /// <summary>
        /// Returns every fencer of the chosen team, with the fencer now in that encounter slot
        /// through curFencer. Both are null when the round is missing or a database error occurs.
        /// </summary>
        public EventFencer[] GetTeamFencers(bool bHomeTeam, Weapon w, int encNum,
            out EventFencer curFencer)
        {
            curFencer = null;
            EventFencer[] fencers = null;

            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return null;

                    DualMeetEncounter enc;
                    if (w == Weapon.Foil)
                        enc = dmr.FoilMatch.Encounters.ElementAt(encNum - 1);
                    else if (w == Weapon.Epee)
                        enc = dmr.EpeeMatch.Encounters.ElementAt(encNum - 1);
                    else
                        enc = dmr.SaberMatch.Encounters.ElementAt(encNum - 1);

                    // bHomeTeam chooses both the slot that gives curFencer and the roster that is
                    // returned, so the two always belong to the same side.
                    if (bHomeTeam)
                    {
                        curFencer = enc.HomeFencer;
                        fencers = dmr.HomeTeam.EventFencers.ToArray();
                    }
                    else
                    {
                        curFencer = enc.AwayFencer;
                        fencers = dmr.AwayTeam.EventFencers.ToArray();
                    }
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }

            return fencers;
        }

        /// <summary>
        /// Puts newFencer into the home or away slot of one encounter and saves the round.
        /// </summary>
        public void ChangeFencer(Weapon w, int encNum, bool bEditHome, EventFencer newFencer)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);
                    if (dmr == null)
                        return;

                    DualMeetEncounter enc;
                    if (w == Weapon.Foil)
                        enc = dmr.FoilMatch.Encounters.ElementAt(encNum - 1);
                    else if (w == Weapon.Epee)
                        enc = dmr.EpeeMatch.Encounters.ElementAt(encNum - 1);
                    else
                        enc = dmr.SaberMatch.Encounters.ElementAt(encNum - 1);

                    EventFencer curFencer = bEditHome ? enc.HomeFencer : enc.AwayFencer;
                    // If the slot already holds newFencer, as compared by ==, the method returns
                    // with no save and no refresh.
                    if (curFencer == newFencer)
                        return;

                    if (bEditHome)
                        enc.HomeFencer = newFencer;
                    else
                        enc.AwayFencer = newFencer;

                    IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

                    uow.BeginTransaction();
                    dmrRepo.Persist(uow, dmr);
                    uow.EndTransaction();

                    m_view.UpdateRound(uow, dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }

        /// <summary>
        /// Stores newStrip as given on the match for the weapon, with saber for any weapon other
        /// than foil or epee.
        /// </summary>
        public void SetStripNum(Weapon w, string newStrip)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return;

                    if (w == Weapon.Foil)
                        dmr.FoilMatch.StripNum = newStrip;
                    else if (w == Weapon.Epee)
                        dmr.EpeeMatch.StripNum = newStrip;
                    else
                        dmr.SaberMatch.StripNum = newStrip;

                    IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

                    uow.BeginTransaction();
                    dmrRepo.Persist(uow, dmr);
                    uow.EndTransaction();

                    m_view.UpdateRound(uow, dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }

        /// <summary>
        /// A null vm clears the referee for that weapon's match.
        /// </summary>
        public void SetReferee(Weapon w, RefereeViewModel vm)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return;

                    Referee r = null;

                    if (vm != null)
                    {
                        // Only referees listed in the round's RoundRefs can be set. An ID that is
                        // not found gives null and so clears the referee, and more than one match
                        // makes SingleOrDefault throw.
                        r = dmr.RoundRefs.SingleOrDefault(rr => rr.ID == vm.ID);
                    }

                    if (w == Weapon.Foil)
                        dmr.FoilMatch.Referee = r;
                    else if (w == Weapon.Epee)
                        dmr.EpeeMatch.Referee = r;
                    else
                        dmr.SaberMatch.Referee = r;

                    IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

                    uow.BeginTransaction();
                    dmrRepo.Persist(uow, dmr);
                    uow.EndTransaction();

                    m_view.UpdateRound(uow, dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }

        /// <summary>
        /// numTimeouts is stored with no range check.
        /// </summary>
        public void OnChangeTimeouts(bool bHome, int numTimeouts)
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return;

                    if (bHome)
                        dmr.HomeTimeouts = numTimeouts;
                    else
                        dmr.AwayTimeouts = numTimeouts;

                    IDualMeetRoundRepository dmrRepo = GetRepository<IDualMeetRoundRepository>();

                    uow.BeginTransaction();
                    dmrRepo.Persist(uow, dmr);
                    uow.EndTransaction();

                    m_view.UpdateRound(uow, dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }

        /// <summary>
        /// Loads the round and passes it to the view to print a combined scoresheet; nothing is
        /// saved.
        /// </summary>
        public void OnPrintCombinedScoresheet()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return;

                    m_view.PrintCombinedScoresheet(dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }

        /// <summary>
        /// Same flow as the combined print, but the view is asked for separate scoresheets.
        /// </summary>
        public void OnPrintSingleScoresheets()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    DualMeetRound dmr = GetDualMeetRound(uow);

                    if (dmr == null)
                        return;

                    m_view.PrintSingleScoresheets(dmr);
                }
            }
            catch (FTDatabaseException fe)
            {
                m_view.ShowDatabaseException(fe);
            }
        }
    }
}
