using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Presenter for the registration round and round cell views.
    /// </summary>
    public class RegRoundPresenter : SimplePresenter
    {

        #region Attributes

        private IEnumerable<AgeLimit> m_ageLimits;

        private EventPresenter m_evPres;

        private IRegRoundView m_view;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="view">The associated view object.</param>
        /// <param name="evPres">The parent event presenter.</param>
        public RegRoundPresenter(IRegRoundView view, EventPresenter evPres)
        {
            m_view = view;
            m_evPres = evPres;
        }

        #endregion

        #region Data Queries

        /// <summary>
        /// Query the Age Limits available for the event.
        /// </summary>
        /// <param name="uow">The active unit of work.</param>
        /// <param name="auth">The tournament authority.</param>
        /// <returns>A list of age limit definitions.</returns>
        public IEnumerable<AgeLimit> GetAgeLimits(IUnitOfWork uow, Authority auth)
        {
            // The list is cached for the life of the presenter after the first call, so a later
            // call with a different unit of work or authority returns the first result unchanged.
            if (m_ageLimits is null)
            {
                IAgeLimitRepository ageLimRepos = ViewModelBase.GetRepository<IAgeLimitRepository>();
                IEnumerable<AgeLimit> pALs = ageLimRepos.GetAll(uow, auth);
                if (auth is not null)
                {
                    // All() is true on an empty list as well, so an authority with no age limits
                    // at all also falls back to the BFA list. When auth is null this fallback
                    // never runs.
                    if (pALs.All(a => a.Authority is null))
                    {   // If no age limits are specific to the authority, take the age limits that apply to BFA
                        Authority bfaAuth = ViewModelBase.GetRepository<IAuthorityRepository>().GetByAbbr(uow, "BFA");
                        // If no BFA authority exists, the authority's own list (possibly all-null
                        // entries or empty) is kept.
                        if (bfaAuth is not null)
                        {
                            pALs = ageLimRepos.GetAll(uow, bfaAuth);
                        }
                    }
                }

                // Deduplication and sorting happen once, on whichever list was chosen, and that
                // result is what later callers receive.
                m_ageLimits = AgeLimit.DeDupeAndSortList(pALs);
            }

            return m_ageLimits;

        }

        /// <summary>
        /// Query the divisions that are available for the event.
        /// </summary>
        /// <param name="uow">The active unit of work.</param>
        /// <param name="authAbbr">Authority abbreviation.</param>
        /// <returns>List of divisions.</returns>
        public IEnumerable<Division> GetDivisionList(IUnitOfWork uow, string authAbbr)
        {
            // Get authorized divisions
            IDivisionRepository divRepos = ViewModelBase.GetRepository<IDivisionRepository>();
            // The authority is looked up by abbreviation and passed on as it stands, even when no
            // match is found; how GetAll treats a null authority is decided by the repository.
            Authority pAuth = ViewModelBase.GetRepository<IAuthorityRepository>().GetByAbbr(uow, authAbbr);
            List<Division> pListAll = divRepos.GetAll(uow, pAuth).ToList();

            // usfaNatl should be handled only by the usfaEventLevel: remove it from the division list.
            Division usfaNatl = pListAll.SingleOrDefault(
                d => d is not null && d.AuthDivAbbr == "USFA|National");
            if (usfaNatl is not null)
            {
                // Removal works on the materialized copy from ToList(), so the repository's own
                // data is untouched.
                pListAll.Remove(usfaNatl);
            }

            return pListAll;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Handle the Set USFA Event Level Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetUsfaEventLevelCommand()
        {
            // Every command below follows the same pattern: load the event in a fresh unit of
            // work, apply the view's value, persist inside a transaction, then refresh the main
            // view. A database exception is shown to the operator, yet the method still returns
            // true.
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        // Returning false here skips UpdateMainView; only a missing event yields
                        // false.
                        return false;
                    }

                    // Update the USFA competition level and re-define competitors if the competition is USFA.
                    if (pEvent.Authority.Abbreviation == "USFA")
                    {
                        pEvent.RatingLevel = m_view.GetUsfaEventLevel();
                        // The flag passed as true is the only difference from the age, gender and
                        // qualification commands, so each command checks just the rule it changed.
                        EligibilityVerifier eligibility = new EligibilityVerifier(pEvent, false, false, true, false);
                        Dictionary<Person, Eligibility> ineligibles = eligibility.ValidateCompetitors();
                        // Ineligible fencers are only reported to the operator; the change is
                        // still saved and no competitor is removed here.
                        if (ineligibles.Count > 0)
                        {
                            m_view.ShowIneligibleFencers(ineligibles);
                        }
                        IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                        // Persist runs between BeginTransaction and EndTransaction so that a
                        // failure leaves the stored event unchanged.
                        uow.BeginTransaction();
                        eventRepos.Persist(uow, pEvent);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            // The main view is refreshed even after a database error, so it redraws from whatever
            // state the store now holds.
            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Event Age Limit Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventAgeLimitCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event and age limit
                    pEvent.AgeLimit = m_view.GetEventAgeLimit();
                    // The eligibility check runs after the new age limit is assigned, so fencers
                    // are tested against the new value and not the old one.
                    EligibilityVerifier eligibility = new EligibilityVerifier(pEvent, false, true, false, false);
                    Dictionary<Person, Eligibility> ineligibles = eligibility.ValidateCompetitors();
                    if (ineligibles.Count > 0)
                    {
                        m_view.ShowIneligibleFencers(ineligibles);
                    }
                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;

        }

        /// <summary>
        /// Handle the Set Event Gender Mix Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventGenderMixCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event and gender mix
                    pEvent.GenderMix = m_view.GetEventGender();
                    // The new gender mix is assigned before validation for the same reason as in
                    // the age limit command.
                    EligibilityVerifier eligibility = new EligibilityVerifier(pEvent, true, false, false, false);
                    Dictionary<Person, Eligibility> ineligibles = eligibility.ValidateCompetitors();
                    if (ineligibles.Count > 0)
                    {
                        m_view.ShowIneligibleFencers(ineligibles);
                    }
                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Event Category Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetWheelchairCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the wheelchair category.
                    pEvent.Wheelchair = m_view.GetWheelchairCategory();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Event Date Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventDateCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event date.
                    DateTime dt = m_view.GetEventDate();
                    // Only the date part comes from the view; the stored hour and minute are kept
                    // and the seconds are zeroed. For example, a stored 14:30 on the old day and a
                    // picked date of the 5th give the 5th at 14:30:00.
                    pEvent.DateAndTime = new DateTime(dt.Year, dt.Month, dt.Day, pEvent.DateAndTime.Hour, pEvent.DateAndTime.Minute, 0);

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Day 2 Date Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventDate2Command()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event date.
                    DateTime dt = m_view.GetEventDate2();
                    int hour, minute;
                    // When no day 2 exists yet, the time defaults to 09:00, so choosing a date
                    // alone also turns day 2 on.
                    if (pEvent.Day2DateAndTime is null)
                    {
                        hour = 9;
                        minute = 0;
                    }
                    else
                    {
                        hour = pEvent.Day2DateAndTime.Value.Hour;
                        minute = pEvent.Day2DateAndTime.Value.Minute;
                    }

                    pEvent.Day2DateAndTime = new DateTime(dt.Year, dt.Month, dt.Day, hour, minute, 0);

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Event Time Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventTimeCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event time.
                    DateTime dt = m_view.GetEventTime();
                    // Here the stored date is kept and only the hour and minute come from the
                    // view, which mirrors SetEventDateCommand.
                    pEvent.DateAndTime = new DateTime(
                        pEvent.DateAndTime.Year, pEvent.DateAndTime.Month, pEvent.DateAndTime.Day,
                        dt.Hour, dt.Minute, 0);

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;

        }

        /// <summary>
        /// Handle the Set Event Time 2 Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventTime2Command()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the day 2 time.
                    DateTime dt = m_view.GetEventTime2();
                    int year, month, day;
                    // With no day 2 set, the date defaults to the day after day 1. For example,
                    // day 1 on the 31st gives day 2 on the 1st of the next month, because AddDays
                    // rolls the month and year over.
                    if (pEvent.Day2DateAndTime is null)
                    {
                        DateTime pDt = pEvent.DateAndTime.AddDays(1);
                        year = pDt.Year;
                        month = pDt.Month;
                        day = pDt.Day;
                    }
                    else
                    {
                        year = pEvent.Day2DateAndTime.Value.Year;
                        month = pEvent.Day2DateAndTime.Value.Month;
                        day = pEvent.Day2DateAndTime.Value.Day;
                    }

                    pEvent.Day2DateAndTime = new DateTime(year, month, day, dt.Hour, dt.Minute, 0);

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;

        }

        /// <summary>
        /// Handle the Enable Day 2.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool EnableDay2Command()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event date.
                    if (!m_view.GetEventDay2Enabled())
                    {
                        // Turning day 2 off clears both its date and its time.
                        pEvent.Day2DateAndTime = null;
                    }
                    else
                    {
                        // Turning day 2 on always resets it to exactly 24 hours after day 1,
                        // including day 1's time, and overwrites any earlier day 2 value.
                        pEvent.Day2DateAndTime = pEvent.DateAndTime.AddDays(1);
                    }

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;

        }

        /// <summary>
        /// Handle the Set Prelim Schedule Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetPrelimScheduleCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // The view edits the event in place and returns whether to save. When it
                    // returns false, the edits are not persisted and disappear with the unit of
                    // work.
                    bool bCommit = m_view.EditPrelimSchedule(pEvent);
                    if (bCommit)
                    {
                        IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                        uow.BeginTransaction();
                        eventRepos.Persist(uow, pEvent);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            // This command and ScheduleUpdateCommand do not refresh the main view afterwards.
            return true;

        }

        /// <summary>
        /// Handle Schedule Update Command (very similar to SetPrelimScheduleCommand, but for start dates after round 1).
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool ScheduleUpdateCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Persistence, if any, is left to the view, which receives the live unit of
                    // work.
                    m_view.SendScheduleUpdate(uow, pEvent);
                }
            }
            catch (FTDatabaseException ftex)
            {
                m_view.ShowDatabaseException(ftex);
            }

            return true;

        }

        /// <summary>
        /// Handle the Set Event Fee Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventFeeCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the event fee.
                    pEvent.EntryFee = m_view.GetEventFee();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Operator Name Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetOperatorNameCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.OperatorName = m_view.GetOperatorName();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Assigner Name Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetAssignerNameCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.AssignerName = m_view.GetAssignerName();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Seed Strategy Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetSeedStrategyCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // A null strategy means nothing was chosen, so the event is neither reseeded
                    // nor saved.
                    SeedStrategy seedStrategy = m_view.GetSeedStrategy(uow, pEvent);
                    if (seedStrategy is not null)
                    {
                        pEvent.SetSeedStrategy(seedStrategy);
                        // Reseeding follows straight after the strategy change, so the saved
                        // seeding always matches the new strategy.
                        pEvent.DoInitialSeeding(true, true);
                        IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                        uow.BeginTransaction();
                        eventRepos.Persist(uow, pEvent);
                        uow.EndTransaction();
                    }
                }

            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Event Format Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetEventFormatCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // When the view reports auto format, the returned ID is ignored and the stored
                    // FormatID is left untouched.
                    string FormatID = m_view.GetEventFormat(pEvent.FormatID, out bool autoFormatValue);
                    if (!autoFormatValue)
                    {
                        pEvent.FormatID = FormatID;
                        IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                        uow.BeginTransaction();
                        eventRepos.Persist(uow, pEvent);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Toggle AutoFormat Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetAutoFormatCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.AutoFormat = m_view.GetAutoFormat();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Toggle Championship rules.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetChampionshipCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Update the championship setting.
                    pEvent.Championship = m_view.GetChampionship();
                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();

                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Set Post-Start Check-In Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        /// <remarks>Called whenever the operator tries to toggle the setting and if 
        /// the event already has a bout assignment list.</remarks>
        public bool PostStartCheckInCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Note: null return indicates that user canceled, so we treat it
                    // as a no-op.
                    bool? confirmChange = m_view.ConfirmChangePostStartCheckIn(pEvent);
                    // A null confirmation means the operator cancelled, so the flag is left as it
                    // was and nothing is saved.
                    if (confirmChange.HasValue)
                    {
                        pEvent.PostStartCheckIn = confirmChange.Value;
                        IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                        uow.BeginTransaction();
                        eventRepos.Persist(uow, pEvent);
                        uow.EndTransaction();
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Set Sanctioned value.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetSanctionedCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.Sanctioned = m_view.GetSanctioned();
                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Prior Day Check-in Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool PriorDayCheckInCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.PriorDayCheckIn = m_view.GetPriorDayCheckIn();
                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Assign strips to all fencers in the next round.
        /// </summary>
        public bool PreAssignStripsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Assume next round = first round.
                    RegRound pRound = pEvent.Rounds.First() as RegRound;
                    if (pRound is not null)
                    {
                        AssignNextRoundStripsHelper helper = new AssignNextRoundStripsHelper();
                        // The round is persisted only when the helper reports that strips were
                        // assigned.
                        bool assigned = helper.AssignNextRoundStrips(pRound, 0, m_view);
                        if (assigned)
                        {
                            IRegRoundRepository roundRepos = ViewModelBase.GetRepository<IRegRoundRepository>();
                            uow.BeginTransaction();
                            roundRepos.Persist(uow, pRound);
                            uow.EndTransaction();
                        }
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            return true;

        }

        /// <summary>
        /// Handle the Set Qualification Rule Command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetQualRuleCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Store the rule on the event
                    QualificationRule rule = m_view.GetQualRule();
                    // A null rule is stored as ID 0, which clears the event's qualification rule.
                    if (rule is null)
                    {
                        pEvent.QualRuleID = 0;
                    }
                    else
                    {
                        pEvent.QualRuleID = rule.ID;

                        // In case the rule requires it, do eligibility check for event.
                        if (!rule.AllowForeign)
                        {
                            EligibilityVerifier eligibility = new EligibilityVerifier(pEvent, false, false, false, true);
                            Dictionary<Person, Eligibility> ineligibles = eligibility.ValidateCompetitors();
                            if (ineligibles.Count > 0)
                            {
                                m_view.ShowIneligibleFencers(ineligibles);
                            }
                        }
                    }

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Add Region Command.
        /// </summary>
        /// <returns>success or failure</returns>
        public bool SetRegionCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    pEvent.Region = m_view.GetRegion();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the Add Division Command.
        /// </summary>
        /// <returns>success or failure</returns>
        public bool SetDivisionCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // The ID comes from the view unchecked, so whatever GetByID returns, including
                    // no match, becomes the event's division.
                    long divID = m_view.GetDivision();
                    IDivisionRepository divRepos = ViewModelBase.GetRepository<IDivisionRepository>();
                    pEvent.Division = divRepos.GetByID(uow, divID);

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the toggle P.Black rule command.
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetPBlackRuleCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Store the rule on the event
                    pEvent.PBlackUsePoolResults = m_view.GetPBlackRule();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Refresh the check-in status shown for the event's first round.
        /// </summary>
        public void RefreshCheckInStatus()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return;
                    }

                    // Guarding with Any() keeps First() from throwing on an event that has no
                    // rounds.
                    if (pEvent.Rounds.Any())
                    {
                        m_view.UpdateRound(uow, pEvent.Rounds.First());
                    }
                }
            }
            catch (FTDatabaseException ftex)
            {
                m_view.ShowDatabaseException(ftex);
            }
        }

        /// <summary>
        /// Handle the Reload Competitors From FIE XML Command.
        /// </summary>
        /// <returns>success or failure</returns>
        public bool ReloadFIECompsCommand()
        {
            // The operator's confirmation and file choice come before any database work, so
            // cancelling never opens a unit of work.
            if (!m_view.ConfirmFIEReload())
            {
                return false;
            }

            string fileName = m_view.GetFIEXmlFile();
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    FIEXmlCompetitorImporter importer = new FIEXmlCompetitorImporter(false, pEvent.Authority);
                    // A file that seems to belong to a different event can still be loaded if the
                    // operator confirms it.
                    if (!importer.ValidateSameEvent(fileName, pEvent))
                    {
                        if (!m_view.ConfirmReloadFIEMismatch())
                        {
                            return false;
                        }
                    }

                    // Load Teams.
                    List<FIETeam> pTeams = importer.LoadTeams(uow, fileName);

                    // Load external competitors.
                    List<ExternalClub> pXClubs = new List<ExternalClub>();
                    // The last argument is true for any wheelchair category other than Able.
                    // pXClubs starts empty and is filled by LoadPeople as a side effect.
                    List<ExternalPerson> pPersons = importer.LoadPeople(uow, fileName, pTeams, pXClubs, (pEvent.Wheelchair != WheelchairCategory.None));

                    // If there are no fencers, just abort the load
                    if (pPersons is null || !pPersons.Any())
                    {
                        // An empty or null fencer list aborts the load before the existing
                        // competitors are replaced.
                        return false;
                    }

                    // Import the clubs.
                    Dictionary<long, FencingClub> pClubHash = new Dictionary<long, FencingClub>();
                    // Clubs are imported only when some were found; otherwise an empty map goes to
                    // ImportPeople. A null result from ImportClubs signals an abort.
                    if (pXClubs.Any())
                    {
                        pClubHash = importer.ImportClubs(uow, pXClubs, m_view);
                        if (pClubHash is null)
                        {
                            return false;
                        }
                    }

                    // Import the people
                    List<Person> pList = importer.ImportPeople(uow, pPersons, pClubHash, m_view);
                    // A null list means the people import was aborted, so the event stays
                    // unchanged.
                    if (pList is null)
                    {
                        return false;
                    }

                    // The wait cursor is turned on only after every step that can abort has run.
                    // An exception raised after this line skips the call that turns it off.
                    m_view.ShowWaitCursor(true);

                    // Replace the competitors.
                    pEvent.ReplaceFIECompetitors(pList, pTeams);

                    // Load any ranking data.
                    if (pEvent.SeedStrategy.PrimaryPointList is not null)
                    {
                        // Ranks from the file are written against the point list that matches the
                        // primary list's abbreviation, and only when the seed strategy has one.
                        PointList pPointList = pEvent.ParentTournament.GetPointList(pEvent.SeedStrategy.PrimaryPointList.Abbreviation);
                        foreach (KeyValuePair<Person, int> kvp in importer.FencerRanks)
                        {
                            pEvent.ParentTournament.SetWeaponRanking(kvp.Key, pEvent.Weapon, pPointList, kvp.Value);
                        }
                    }

                    // Load any registration notes.
                    foreach (KeyValuePair<Person, string> kvp in importer.FencerNotes)
                    {
                        pEvent.ParentTournament.SetRegNotes(kvp.Key, kvp.Value);
                    }

                    // The manual seeding flag is cleared before reseeding, so earlier manual
                    // changes do not survive the reload.
                    pEvent.DidManualSeedChange = false;
                    pEvent.DoInitialSeeding(true, true);

                    // Finally, change the external ID on the event
                    pEvent.ExternalID = importer.ExternalID;

                    // Save all changes.
                    IEventRepository pEventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    pEventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();

                    m_view.ShowWaitCursor(false);

                    m_view.ShowFIEImportResults(pList.Count, (pTeams is null ? 0 : pTeams.Count));
                }
            }
            catch (FTValidationException ftve)
            {
                m_view.ShowImportFIEXmlError(ftve);
                // Validation and database errors return false without refreshing the main view.
                return false;
            }
            catch (FTDatabaseException ftex)
            {
                m_view.ShowDatabaseException(ftex);
                return false;
            }
            catch (Exception)
            {
                // Any other exception is shown as a generic import error, but execution falls
                // through to the refresh and returns true.
                FTException ftex = new FTException(FTErrorCode.Unknown);
                m_view.ShowImportFIEXmlError(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }

        /// <summary>
        /// Handle the print affiliation statistics command, which displays a breakdown
        /// of affiliation counts by number of fencers.
        /// </summary>
        public bool PrintAffilStatsCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    m_view.PrintAffilStats(pEvent);
                }
            }
            catch (FTDatabaseException ftex)
            {
                m_view.ShowDatabaseException(ftex);
            }

            return true;
        }

        /// <summary>
        /// Handle the toggle set match order command (6-weapon men first).
        /// </summary>
        /// <returns>Success or failure</returns>
        public bool SetMatchOrderCommand()
        {
            try
            {
                using (IUnitOfWork uow = CreateUnitOfWork())
                {
                    FencingEvent pEvent = m_evPres.GetEvent(uow, m_evPres.EventID);
                    if (pEvent is null)
                    {
                        return false;
                    }

                    // Store the rule on the event
                    pEvent.SixWeaponMenFirst = m_view.GetMatchOrder();

                    IEventRepository eventRepos = ViewModelBase.GetRepository<IEventRepository>();
                    uow.BeginTransaction();
                    eventRepos.Persist(uow, pEvent);
                    uow.EndTransaction();
                }
            }
            catch (FTDatabaseException ftex)
            {
                // SaveEntity changes reverted by uow: just show the dialog.
                m_view.ShowDatabaseException(ftex);
            }

            m_evPres.UpdateMainView();

            return true;
        }
        #endregion

    }

}
