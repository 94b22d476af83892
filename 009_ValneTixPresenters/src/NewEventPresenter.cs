/*
 * Prepares defaults for a new event in a loaded tournament and adds the event on request. The
 * constructor gathers into one NewEventParams a default individual seeding strategy, a 9:00 start
 * on the tournament's start date, the authority's default age and scratch setting, and extra
 * defaults for authorities flagged IsFIEOrConfederation. The view reads and edits these through
 * EventParams and AgeLimits. AddNewEvent builds the event from them, optionally sets its division,
 * and persists the whole tournament in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public class NewEventPresenter : UowPresenter
    {
        private NewEventParams m_nep;
        private IEnumerable<AgeLimit> m_ageLimits;
        private Tournament m_tournament;
        private SeedStrategy m_defIndSeedStrategy;

        public NewEventPresenter(long tournID)
            : base()
        {
            ValneTix.Model.Repository.ITournamentRepository tournRepo = GetRepository<ValneTix.Model.Repository.ITournamentRepository>();
            m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
            IAuthorityData authData = AuthDataFactory.GetAuthData(m_tournament.Authority);
            // Authorities with a weapon rating factory seed by rating. Others seed by rank on the
            // point list named by the authority abbreviation plus " Sr", falling back to a
            // hard-coded list name. pl can still be null if neither list is found.
            if (authData.WeaponRatingFactory != null)
                m_defIndSeedStrategy = new SeedStrategy(SeedStrategyType.SeedByRating, null, 0, null, null, null);
            else
            {
                String sAuthSploitListName = m_tournament.Authority.Abbreviation + " Sr";
                PointList pl = m_tournament.GetPointList(sAuthSploitListName);
                if (pl == null)
                    pl = m_tournament.GetPointList("FIE Sr");
                m_defIndSeedStrategy = new SeedStrategy(SeedStrategyType.SeedByRank, pl, 0, null, null, null);
            }

            m_nep = new NewEventParams(m_defIndSeedStrategy);
            m_nep.DateAndTime = new DateTime(m_tournament.StartDate.Year, m_tournament.StartDate.Month, 
                m_tournament.StartDate.Day, 9, 0, 0);

            ValneTix.Model.Repository.IAgeLimitRepository ageRepos = GetRepository<ValneTix.Model.Repository.IAgeLimitRepository>();
            var allAgeLimitsOrderedByDescReq = ageRepos.GetAll(UnitOfWork, m_tournament.Authority);
            // If we have no ages defined for this authority (test data has BFA ages, but not USFA ages), 
            // then try using BFA ages.
            var allBlank = allAgeLimitsOrderedByDescReq.All(a => a.Authority == null);
            if (allBlank)
            {
                // If the fallback authority is not found, the original list is kept as it is.
                Authority bfa = GetRepository<ValneTix.Model.Repository.IAuthorityRepository>().GetByAbbr(UnitOfWork, "BFA");
                if (bfa != null)
                    allAgeLimitsOrderedByDescReq = ageRepos.GetAll(UnitOfWork, bfa);
            }

            // To make sure we don't have duplicate ages, don't just let the list be a list, use 
            // the AgeLimit function to merge them.
            m_ageLimits = AgeLimit.DeDupeAndSortList(allAgeLimitsOrderedByDescReq);
            // If the authority has a default age, use that
            if (!String.IsNullOrEmpty(authData.DefaultAgeAbbr))
            {
                // Looked up under the tournament's own authority, even when the list above came
                // from the fallback authority.
                m_nep.AgeLimit = ageRepos.GetByAbbr(UnitOfWork, m_tournament.Authority, (string)authData.DefaultAgeAbbr);
            }
            m_nep.ScratchExcluded = m_tournament.Authority.DefaultScratchExcluded;

            // Overrides the earlier defaults with mixed gender, the world cup type and the
            // authority's default age. The format is then chosen from those values with no team
            // type and the wheelchair settings.
            if (m_tournament.Authority.IsFIEOrConfederation)
            {
                m_nep.GenderMix = GenderMix.Mixed;
                m_nep.FIEType = FIEEventType.WorldCup;
                m_nep.AgeLimit = ageRepos.GetByAbbr(UnitOfWork, m_tournament.Authority, authData.DefaultAgeAbbr);
                m_nep.FormatID = EventFormats.GetDefaultFormat(m_nep.FIEType, TeamType.None, m_nep.AgeLimit, 0, 
                    AuthDataFactory.IsWPForIWAS(m_tournament.Authority.Abbreviation), m_nep.Wheelchair);
            }
        }

        public NewEventParams EventParams
        {
            get { return m_nep; }
        }
        public IEnumerable<AgeLimit> AgeLimits
        {
            get { return m_ageLimits; }
        }
        public Tournament Tournament
        {
            get { return m_tournament; }
        }
        public Authority Authority
        {
            get { return m_tournament.Authority; }
        }
        /// <summary>
        /// Both pages depend on an exact, case-sensitive match of the authority abbreviation with
        /// the hard-coded string.
        /// </summary>
        public bool ShowLevelPage
        {
            get
            {
                return m_tournament.Authority.Abbreviation == "USFA";
            }
        }
        public bool ShowQualPage
        {
            get
            {
                return m_tournament.Authority.Abbreviation == "USFA";
            }
        }
        public SeedStrategy DefaultIndividualSeedStrategy
        {
            get { return m_defIndSeedStrategy; }
        }
        public void AddNewEvent(string defaultDiv)
        {
            ValneTix.Model.Repository.ITournamentRepository tournRepo = GetRepository<ValneTix.Model.Repository.ITournamentRepository>();
            FencingEvent ev = m_tournament.AddNewEvent(m_nep);
            // When AddNewEvent returns null, no division is set, but the tournament is still
            // persisted below.
            if (ev != null && !String.IsNullOrEmpty(defaultDiv))
            {
                ValneTix.Model.Repository.IDivisionRepository divRepo = GetRepository<ValneTix.Model.Repository.IDivisionRepository>();
                ev.Division = divRepo.GetByAuthDivStr(UnitOfWork, defaultDiv);
            }
            UnitOfWork.BeginTransaction();
            tournRepo.Persist(UnitOfWork, m_tournament);
            UnitOfWork.EndTransaction();
        }
    }
}
