using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Answers the model's questions while a round is finished and the next one is started; each
    /// question opens the dialog that decides it. Methods returning true let the change go on,
    /// except OnPoolPromotion, where true cancels (as PoolRound reads it).
    /// </summary>
    class ChangeRoundResponder : IChangeRoundResponder
    {
        /// <summary>
        /// Shared with the seeding and ratings dialogs, PersistEvent and RefreshTournament, so
        /// every question in one round change works on the same unit of work.
        /// </summary>
        private IUnitOfWork m_uow;

        public ChangeRoundResponder(IUnitOfWork uow)
        {
            m_uow = uow;
        }

        #region IResponder Members

        public IUnitOfWork UnitOfWork { get { return m_uow; } }

        /// <summary>
        /// Cursor.Current holds only until the message loop runs again, so this fits work done on
        /// the UI thread between two dialogs.
        /// </summary>
        public void SetWaitCursor(bool bWait)
        {
            Cursor.Current = bWait ? Cursors.WaitCursor : Cursors.Default;
        }

        #endregion

        #region IChangeRoundResponder Members

        public string CloseRegTimeMarkString { get { return Strings.TimeMark_CheckInClosed; } }

        public void OnNoCompetitorsError()
        {
            UIUtil.ShowError(Strings.FinishRoundResponder_NoCompetitors, "NoCompetitors");
        }

        /// <summary>
        /// OK goes on with the listed people still in the event; any other close stops the round
        /// change.
        /// </summary>
        public bool OnIneligibleFencers(Dictionary<Person, Eligibility> badList, bool bIsQualifier)
        {
            using (var dlg = new IneligibleFencerForm(badList, true, bIsQualifier))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public bool OnExpiredMemberships(List<Person> badMems, bool bIsQualifier)
        {
            using (var dlg = new ExpiredMembershipsForm(badMems, bIsQualifier))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Lists the competitors not checked in; going on leaves them out of the event.
        /// </summary>
        public bool OnAbsentCompetitors(FencingEvent ev)
        {
            // With check-in still open the user must agree first; answering No stops before the
            // absent list is shown.
            if (!ev.IsRegistrationClosed &&
                !UIUtil.ShowYesNoPrompt(Strings.ChangeRoundResponder_NotClosed, Strings.ChangeRoundResponder_CloseCheckIn, false))
                return false;

            // Sorted by display name so the list reads alphabetically.
            var names = ev.AbsentCompetitors.Select(c => NameBuilder.BuildName(c, true)).OrderBy(n => n).ToList();
            string title = ev.IsTeam ? Strings.ChangeRoundResponder_AbsentTeams
                : Strings.AbsentCompetitorsForm_The_following_competitors_have_not_checked_in___Please_mark_them_as_either_checked_in_or_absent_;
            using (var dlg = new StringListYesNoForm(Strings.AbsentCompetitorsForm_Competitors_Not_Checked_In, title, names,
                Strings.ChangeRoundResponder_Continue_anyway, false, false, false))
            {
                // Only Yes goes on; closing the list any other way stops the change.
                return dlg.ShowDialog() == DialogResult.Yes;
            }
        }

        public bool OnShowInitialSeeding(FencingEvent ev, out bool bKeepNewSeeding)
        {
            using (var dlg = new InitialSeedingForm(m_uow, true, ev))
            {
                bool bOk = dlg.ShowDialog() == DialogResult.OK;
                // Read even on cancel, because the out value must be set on every path.
                bKeepNewSeeding = dlg.KeepNewSeeding;
                return bOk;
            }
        }

        public void OnSeedFromEventNotFinished(FencingEvent ev)
        {
            UIUtil.ShowError(string.Format(Strings.ChangeRoundResponder_SeedingEventUnfinished, EventNameBuilder.Build(ev)), "SeedingEvent");
        }

        public void OnMatchOrderNotSet()
        {
            UIUtil.ShowError(Strings.ChangeRoundResponder_NoMatchOrder, "MatchOrder");
        }

        /// <summary>
        /// Shown only, with no way to go on from here. The blank line keeps the team list apart
        /// from the closing rule sentence.
        /// </summary>
        public void OnBad6WeaponTeams(List<Team> badTeams, bool bMenFirst)
        {
            var lines = badTeams.Select(t => NameBuilder.BuildName(t, true)).ToList();
            lines.Add("");
            lines.Add(bMenFirst ? Strings.ChangeRoundResponder_SixWeaponMaleRes : Strings.ChangeRoundResponder_SixWeaponFemaleRes);
            UIUtil.ShowStringListForm(Strings.ChangeRoundResponder_SixWeaponNonCompliantTeams, lines, false, true);
        }

        public bool OnBadRelayTeams(List<Team> badTeams)
        {
            var names = badTeams.Select(t => NameBuilder.BuildName(t, true)).ToList();
            using (var dlg = new StringListYesNoForm(Strings.General_Warning,
                Strings.ChangeRoundResponder_The_following_teams_have_fewer_than_the_required_3_fencers, names,
                Strings.ChangeRoundResponder_Continue_anyway, false, false, false))
            {
                return dlg.ShowDialog() == DialogResult.Yes;
            }
        }

        public bool OnConfirmWheelchairFormatChange(string newFormatID)
        {
            return UIUtil.ShowYesNoPrompt(string.Format(Strings.ChangeRoundResponder_ConfirmFormatChange, newFormatID),
                Strings.ChangeRoundResponder_ChangeFormat, false);
        }

        public bool OnSelectNextRound(NewRoundParams nrp, int numActive, TeamType tt, bool bIsMarathon)
        {
            using (var dlg = new SelectNextRoundForm(nrp, numActive, tt, bIsMarathon))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public bool BreakTieAtTopNByes(List<Competitor> comps, List<Competitor> byes, int topN, int numToPromote, bool bBarrage, Round curRound)
        {
            using (var dlg = new BreakTieAtTopNByesForm(comps, byes, topN, numToPromote, bBarrage, curRound))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Null cancels the promotion.
        /// </summary>
        public List<TempPoolResult> BreakTieAtFixedPoolPromotion(List<TempPoolResult> tiedResults, int numToPromoteFromRound, int numTiesToPromote, Round round)
        {
            // A list is returned only on OK; every other close gives null.
            using (var dlg = new BreakTieAtFixedPoolPromotionForm(tiedResults, numToPromoteFromRound, numTiesToPromote, round))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                return dlg.ResultsToPromote;
            }
        }

        public void OnTooFewPoolCompetitors()
        {
            UIUtil.ShowError(Strings.ChangeRoundResponder_PoolMinComps, "PoolMinComps");
        }

        public bool OnSelectPoolOptions(PoolOptions po, IList<PoolSizeSet> sizeSets, int numComps, FencingEvent ev, int newRoundNum)
        {
            using (var dlg = new PoolRoundSetupForm(po, sizeSets, numComps, ev, newRoundNum))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Gives the number of pool rounds to combine and whether promotion uses this round's
        /// bouts alone; bCancel is set when the dialog is cancelled.
        /// </summary>
        public (int defnumToCombine, bool bCancel) OnCombinePoolResults(FencingEvent ev, int numPoolRounds, int defNumToCombine, out bool bCancel)
        {
            using (var dlg = new CombinePoolsForm(ev, numPoolRounds, defNumToCombine))
            {
                // On cancel the out flag is true and the tuple holds the given default with false.
                // The out flag must be checked before the tuple is used.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    bCancel = true;
                    return (defNumToCombine, false);
                }
                bCancel = false;
                // The second item is the dialog's PromoteFromThisRound value, whatever the tuple
                // names it.
                return (dlg.NumRoudsToCombine, dlg.PromoteFromThisRound);
            }
        }

        public bool OnPoolPromotion(PoolPromoter promoter)
        {
            // The results form gets this responder as well as the promoter. The result is
            // inverted: anything but OK returns true, which means cancel.
            using (var dlg = new PoolRoundResultsForm(promoter, this))
                return dlg.ShowDialog() != DialogResult.OK;
        }

        public void OnPromotionChangedAssignedStripsWarning(int oldNum, int newNum)
        {
            UIUtil.ShowWarning(string.Format(Strings.ChangeRoundResponder_PromotionChangedAssignedStripsWarning, oldNum, newNum));
        }

        public void OnShowSwapsAndTies(FencingEvent ev, bool bShowSwaps, List<ElimSwapLog> swaps, List<ElimTieLog> ties)
        {
            var lines = new List<string>();
            // Swaps are listed only when asked for and present; ties are always listed when there
            // are any.
            if (bShowSwaps && swaps.Any())
            {
                lines.Add(Strings.ChangeRoundResponder_Randomizations_Made_in_Pairs);
                foreach (ElimSwapLog s in swaps)
                    lines.Add(string.Format(Strings.ChangeRoundResponder_SwappedWith,
                        NameBuilder.BuildName(s.Competitor1, true), s.OldSeed1, NameBuilder.BuildName(s.Competitor2, true), s.OldSeed2));
                // A blank line separates the swap section from the tie section.
                lines.Add("");
            }
            if (ties.Any())
            {
                lines.Add(Strings.ChangeRoundResponder_Tied_Competitors_After_Pools);
                foreach (ElimTieLog t in ties)
                    lines.Add(string.Format(Strings.ChangeRoundResponder_PlacedInTableauPosition,
                        NameBuilder.BuildName(t.Competitor, true), t.Seed, t.Position));
            }
            // With neither swaps nor ties, no dialog opens at all.
            if (!lines.Any())
                return;

            var header = Report.GetEventReportHeader(Strings.ChangeRoundResponder_Randomizations_and_Ties, null, ev);
            using (var dlg = new StringListForm(header, lines))
                dlg.ShowDialog();
        }

        public bool OnSelectElimOptions(int numActive, FencingEvent ev, NewRoundParams nrp)
        {
            using (var dlg = new ElimRoundOptionsForm(numActive, ev, nrp))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public void OnTooFewSingleElimCompetitors()
        {
            UIUtil.ShowError(Strings.ChangeRoundResponder_DEMinComps, "DEMinComps");
        }

        public void OnTooFewRepCompetitors()
        {
            UIUtil.ShowError(Strings.ChangeRoundResponder_RepMinComps, "RepMinComps");
        }

        public void OnTooFewApfCompetitors(int apfSize, int minComps)
        {
            UIUtil.ShowError(string.Format(Strings.ChangeRoundResponder_APFMinComps, apfSize, minComps), "APFMinComps");
        }

        /// <summary>
        /// Asks for the minutes to wait; a cancel or an unreadable answer means no delay.
        /// </summary>
        public int PromptForTableauPostingDelay(bool bLastRoundPool, int numActiveComps)
        {
            using (var dlg = new InputDialog(Strings.EliminationControl_PostTableau, Strings.EliminationControl_PostNow))
            {
                // Starts at "0", so pressing OK at once means post now.
                dlg.Value = "0";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return 0;
                int minutes;
                // Negative or non-numeric input becomes 0. For example "15" gives 15, while "-5"
                // or "abc" give 0.
                return int.TryParse(dlg.Value, out minutes) && minutes > 0 ? minutes : 0;
            }
        }

        public bool OnAwardRatings(RatingAwarder awarder)
        {
            using (var dlg = new AwardRatingsForm(m_uow, awarder))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public bool OnDetermineQualifiers(QualificationAwarder awarder)
        {
            using (var dlg = new QualifierForm(awarder))
                return dlg.ShowDialog() == DialogResult.OK;
        }

        public bool OnConfirmFinishEvent()
        {
            return UIUtil.ShowYesNoPrompt(Strings.ChangeRoundResponder_ConfirmFinish, Strings.ChangeRoundResponder_FinishEvent, false);
        }

        public void PersistEvent(FencingEvent ev)
        {
            IEventRepository repo = IoC.Resolve<IEventRepository>();
            // The save runs in a transaction on the shared unit of work, not on a new one.
            m_uow.BeginTransaction();
            repo.Persist(m_uow, ev);
            m_uow.EndTransaction();
        }

        public void RefreshTournament(Tournament t)
        {
            ITournamentRepository repo = IoC.Resolve<ITournamentRepository>();
            // Reloads the tournament through the same unit of work the dialogs use.
            repo.Refresh(m_uow, t);
        }

        #endregion
    }
}
