/*
 * Presenter behind the team edit view, wrapping an existing team or building a new one from
 * default values. Per-member rating and ranking switch between two stores: Person and tournament
 * data before the event starts or for non-members, and the team's EventFencer afterwards. Changes
 * to membership, points and rank are gated by CanChangeTeamMembers, and seeding changes are queued
 * on ReseedManager. OnAcceptChanges persists the whole tournament in one transaction and then
 * reports the team through ODFActionManager along with whether it was created here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public class EditTeamPresenter : HasPersonGridPresenter
    {
        /// <summary>
        /// Set only when the constructor creates the team; passed to ODFActionManager in
        /// OnAcceptChanges.
        /// </summary>
        private bool m_bIsNew = false;

        private Team m_team = null;
        public Team Team
        {
            get
            {
                return m_team;
            }
        }

        private TeamEvent m_eventObj = null;
        public TeamEvent CurEvent
        {
            get
            {
                return m_eventObj;
            }
        }

        public EditTeamPresenter(IEditTeamView view, IUnitOfWork existingUOW, Team t, TeamEvent ev, long tournID, string defCountryAbbr, string defDivAbbr, long defClubID, string defTeamName) :
            base(tournID, view, existingUOW)
        {
            m_view = view;
            m_eventObj = ev;
            // A null team means a new one: it is created for ev and given the default name, plus
            // country, division and club looked up in the shared unit of work.
            if (t == null)
            {
                m_bIsNew = true;

                // Setup defaults... passed when we open the new team dialog...
                t = new Team(ev);
                t.Name = defTeamName;

                ICountryRepository countryRepo = GetRepository<ICountryRepository>();
                t.SetCountry(countryRepo.GetByAbbr(UnitOfWork, defCountryAbbr));

                IDivisionRepository divRepo = GetRepository<IDivisionRepository>();
                t.SetDivision(divRepo.GetByAuthDivStr(UnitOfWork, defDivAbbr));

                IClubRepository clubRepo = GetRepository<IClubRepository>();
                t.SetClub(clubRepo.GetByID(UnitOfWork, defClubID));
            }
            m_team = t;
        }

        public bool CanChangeFencers
        {
            get
            {
                return CanChangeTeamMembers();
            }
        }

        /// <summary>
        /// Members may change before the event starts, and while started only until scores exist in
        /// the team's first round of team matches. Finished events and the dual-meet team type are always
        /// locked.
        /// </summary>
        private bool CanChangeTeamMembers()
        {
            if (!m_eventObj.IsStarted)
            {
                // Anything goes before the event starts. 
                return true;
            }
            else if (m_eventObj.IsFinished)
            {
                // Don't allow any changes after finishing the event
                return false;
            }
            else if (m_eventObj.TeamType == TeamType.DualMeet)
            {
                return false;
            }

            // Ok, check if the first round of team match we're in has started
            List<ITeamMatch> allMatches = new List<ITeamMatch>();
            // Rounds after the first are scanned in order, and only the matches from the first
            // round holding any match for this team are kept. Example: no match in round 2 but two
            // in round 3 means only those two are checked.
            foreach (Round rd in m_eventObj.Rounds.Skip(1))
            {
                IEnumerable<ITeamMatch> tms = rd.GetMatchesForTeam(m_team);
                if (tms.Any())
                {
                    allMatches.AddRange(tms);
                    break;
                }
            }
            if (!allMatches.Any())
            {
                // Not in a team match yet...
                return true;
            }

            // We're in at least one team match. Return false if any scores have been entered
            foreach (ITeamMatch tm in allMatches)
            {
                // See if we've assigned any scores to the encounters yet.
                if (!tm.ParentBout.Score1.Undetermined)
                {
                    return false;
                }
                if (!tm.ParentBout.Score2.Undetermined)
                {
                    return false;
                }
                // Encounter scores use -1 for "not entered"; any other value on either side locks
                // membership.
                for (int i = 0; i < tm.NumEncounters; ++i)
                {
                    ITeamEncounter e = tm.GetEncounter(i);
                    if (e.ScoreRight != -1)
                    {
                        return false;
                    }
                    if (e.ScoreLeft != -1)
                    {
                        return false;
                    }
                }
            }

            // If we've made it here, we're in a team match, but we don't have any scores entered
            return true;
        }

        /// <summary>
        /// The person-level rating for the event's weapon and authority is used before the start or
        /// when the person is not on the team; after that, the member's RatingInEvent.
        /// </summary>
        public WeaponRating OnGetTeamMemberWeaponRating(Person per)
        {
            EventFencer evFen = m_team.FindTeamMember(per);
            WeaponRating wr;
            if (evFen == null || !m_eventObj.IsStarted) // If we haven't started, use per rating...
            {
                wr = per.GetWeaponRating(m_eventObj.Weapon, m_eventObj.Authority);
            }
            else
            {
                wr = evFen.RatingInEvent;
            }
            return wr;
        }

        public void OnSetTeamMemberWeaponRating(Person per, IWeaponRatingFactory wrFact, string rstr)
        {
            WeaponRating wr;
            // An empty string or the factory's unrated string means no rating (null).
            if (string.IsNullOrEmpty(rstr) || rstr == wrFact.UnratedStr)
            {
                wr = null;
            }
            else
            {
                IAuthorityRepository authRepo = GetRepository<IAuthorityRepository>();
                wr = wrFact.Create(m_eventObj.Weapon, rstr, UnitOfWork, authRepo);
            }

            EventFencer evFen = m_team.FindTeamMember(per);
            // Same two-way switch as the getter: before the start the rating lives on the Person
            // and changes are reported to ReseedManager; after the start only the member's
            // RatingInEvent changes and no reseed is queued.
            if (evFen == null || !m_eventObj.IsStarted) // If we haven't started, use per rating...
            {
                if (wr == null)
                {
                    per.ClearWeaponRating(m_eventObj.Weapon, m_eventObj.Authority);
                }
                else
                {
                    per.SetWeaponRating(wr);
                    // Only a newly set rating is persisted here, inside its own begin/end
                    // transaction pair.
                    IPersonRepository perRepo = GetRepository<IPersonRepository>();
                    UnitOfWork.BeginTransaction();
                    perRepo.Persist(UnitOfWork, per);
                    UnitOfWork.EndTransaction();
                }
                // Queued whether the rating was set or cleared.
                ReseedManager.Instance.AddFencerChangedRating(per, m_eventObj.Weapon);
            }
            else
            {
                evFen.RatingInEvent = wr;
            }
        }

        /// <summary>
        /// Returns the tournament ranking on the seed strategy's primary point list, truncated to
        /// int, or 0 when no ranking exists; after the start it returns the member's
        /// PrimaryRankInEvent.
        /// </summary>
        public int OnGetTeamMemberWeaponRanking(Person per)
        {
            EventFencer evFen = m_team.FindTeamMember(per);
            int curVal = 0;
            if (evFen == null || !m_eventObj.IsStarted) // If we haven't started, use per rating...
            {
                RankValue rv = m_tournament.GetWeaponRanking(per, m_eventObj.Weapon, m_eventObj.SeedStrategy.PrimaryPointList);
                if (rv != null)
                    curVal = (int)rv.Value;
            }
            else
            {
                curVal = (int)evFen.PrimaryRankInEvent;
            }
            return curVal;
        }

        public void OnSetTeamMemberWeaponRanking(Person per, int newVal)
        {
            EventFencer evFen = m_team.FindTeamMember(per);
            if (evFen == null || !m_eventObj.IsStarted) // If we haven't started, use per rating...
            {
                // The ranking is written at tournament level and the fencer is queued for
                // reseeding; after the start only the member's value changes.
                m_tournament.SetWeaponRanking(per, m_eventObj.Weapon, m_eventObj.SeedStrategy.PrimaryPointList, newVal);
                ReseedManager.Instance.AddFencerChangedRanking(per, m_eventObj.Weapon, m_eventObj.SeedStrategy.PrimaryPointList);
            }
            else
            {
                evFen.PrimaryRankInEvent = newVal;
            }
        }

        /// <summary>
        /// Nonzero only under the USFA team formula. It uses the two getters above, so the same
        /// before/after-start switch applies, and passes the year of the event's date.
        /// </summary>
        public float OnGetTeamMemberPoints(Person per)
        {
            if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula)
            {
                WeaponRating wr = OnGetTeamMemberWeaponRating(per);
                int ranking = OnGetTeamMemberWeaponRanking(per);
                return UsfaTeamFormula.ComputeFencerPoints(wr, ranking, m_eventObj.DateAndTime.Year);
            }
            return 0.0f;
        }

        public float OnGetTeamMemberComputedRank(Person per)
        {
            if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
            {
                // Results of the first source event are always used; the second contributes only
                // when SeedFromEvent2 is set, otherwise null is passed.
                IEnumerable<FinalResult> fr1 = m_eventObj.SeedStrategy.SeedFromEvent.GetFinalResults(GenderMix.Mixed);
                FencingEvent ev2 = m_eventObj.SeedStrategy.SeedFromEvent2;
                IEnumerable<FinalResult> fr2 = ev2 == null ? null : ev2.GetFinalResults(GenderMix.Mixed);
                return OtherEventResultTeamFormula.GetFencerRank(per, fr1, fr2);
            }
            else if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopThreeRankedOnTeam)
            {
                return Top3TeamFormula.GetFencerRankForDisplay(m_team, per);
            }
            else if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge ||
                     m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
            {
                // Vet strategies show the member's PrimaryRankInEvent; non-members and other
                // strategies get 0.
                EventFencer evFen = m_team.FindTeamMember(per);
                if (evFen != null)
                {
                    return evFen.PrimaryRankInEvent;
                }
            }
            return 0.0f;
        }

        public List<Person> GetFencersInDependentEvents(Country country)
        {
            // The source events depend on the strategy. Computed-from-other-event uses its one or
            // two events. The vet strategies use every individual veteran event with the same
            // weapon and gender mix. Top-six-weapon uses the first individual event matching
            // weapon, age limit and gender mix. Any other strategy yields an empty list.
            List<FencingEvent> seedFromEvs = new List<FencingEvent>();
            if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
            {
                if (m_eventObj.SeedStrategy.SeedFromEvent != null)
                {
                    seedFromEvs.Add(m_eventObj.SeedStrategy.SeedFromEvent);
                }
                if (m_eventObj.SeedStrategy.SeedFromEvent2 != null)
                {
                    seedFromEvs.Add(m_eventObj.SeedStrategy.SeedFromEvent2);
                }
            }
            else if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge ||
                     m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
            {
                IEnumerable<FencingEvent> evs = m_tournament.Events.Where(ev => ev.Type == EventType.Individual && ev.Weapon == m_eventObj.Weapon &&
                    ev.GenderMix == m_eventObj.GenderMix && ev.AgeLimit != null && ev.AgeLimit.IsVeteran);
                if (evs.Any())
                {
                    seedFromEvs.AddRange(evs);
                }
            }
            else if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopSixWeaponOtherEvents)
            {
                FencingEvent indivEv = m_tournament.Events.FirstOrDefault(ev => ev.Type == EventType.Individual && ev.Weapon == m_eventObj.Weapon &&
                    ev.AgeLimit == m_eventObj.AgeLimit && ev.GenderMix == m_eventObj.GenderMix);
                if (indivEv != null)
                {
                    seedFromEvs.Add(indivEv);
                }
            }
            List<Person> checkedInPoolFrom = new List<Person>();
            if (seedFromEvs.Any())
            {
                foreach (FencingEvent ev in seedFromEvs)
                {
                    // Only checked-in competitors of the given country count.
                    IEnumerable<Competitor> checkedInComps = ev.CheckedInCompetitors.Where(comp => comp.Country == country);
                    foreach (Competitor per in checkedInComps)
                    {
                        // Each competitor contributes the Fencer of its first EventFencer; someone
                        // checked into two source events is listed twice.
                        checkedInPoolFrom.Add(per.EventFencers.First().Fencer);
                    }
                }
            }
            return checkedInPoolFrom;
        }

        /// <summary>
        /// Overload for the six-weapon strategy: the member's rank for the given weapon code,
        /// otherwise 0.
        /// </summary>
        public float OnGetTeamMemberComputedRank(Person per, string weaponCode)
        {
            if (m_eventObj.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopSixWeaponOtherEvents)
            {
                return SixWeaponTeamFormula.GetFencerRank(m_team, per, weaponCode);
            }

            return 0.0f;
        }

        public void OnNewClub()
        {
            IEditTeamView view = (IEditTeamView)m_view;
            long clubID = view.EditNewClub();
            // A returned ID of 0 is treated as no club created, so the club lists are left alone.
            if (clubID != 0)
            {
                IClubRepository clubRepository = GetRepository<IClubRepository>();
                FencingClub club = clubRepository.GetByID(UnitOfWork, clubID);

                view.UpdateClubLists(club);
            }
        }

        public void OnAddFencers(IEnumerable<Person> toAdd, List<Person> alreadyOnTeam)
        {
            List<Person> fencersInOtherTeams = new List<Person>();
            // Every competitor of the event is cast to Team to gather people on the other teams.
            foreach (Competitor comp in m_eventObj.AllCompetitors)
            {
                if (comp == m_team)
                    continue;

                fencersInOtherTeams.AddRange(((Team)comp).GetAllPeople(false));
            }

            IEditTeamView view = (IEditTeamView)m_view;
            List<Person> actualAdds = new List<Person>();
            // People already on this team are skipped silently. People on another team need
            // confirmation, and cancel stops the whole call before anything reaches the grid.
            // Example: adding A, B and C where B is elsewhere and cancel is hit adds nothing, not
            // even A.
            foreach (Person per in toAdd)
            {
                if (alreadyOnTeam.Contains(per))
                {
                    continue;
                }

                if (fencersInOtherTeams.Contains(per))
                {
                    bool res = view.ConfirmAddFencerAlreadyOnTeam(per, out bool hitCancel);
                    if (hitCancel)
                    {
                        return;
                    }
                    if (res)
                    {
                        actualAdds.Add(per);
                    }
                }
                else
                {
                    actualAdds.Add(per);
                }
            }

            view.AddFencersToGrid(actualAdds);
        }

        public void OnValidateTeamName(string newName)
        {
            // Name rules live in EditTeamHelper, built for this event and team.
            EditTeamHelper t = new EditTeamHelper(m_eventObj, m_team);
            t.ValidateTeamName(newName);
        }

        /// <summary>
        /// Mixed-gender teams need 2 or 3 men and 2 or 3 women; para mixed teams exactly 2 of each;
        /// vet worlds teams 1 or 2 fencers from each of V50, V60 and V70. Other team types are not
        /// checked.
        /// </summary>
        public void OnValidateFencers(List<Person> newFencers)
        {
            if (m_eventObj.TeamType == TeamType.MixedGender)
            {
                int males = newFencers.Count(f => f.IsMale);
                int females = newFencers.Count(f => !f.IsMale);
                // Example: 4 men and 1 woman fails on both counts (males > 3, females < 2); 3 and
                // 2 passes.
                if (males < 2 || males > 3 || females < 2 || females > 3)
                {
                    throw new FTValidationException(FTErrorCode.Validation_TeamGenderMix);
                }
            }
            else if (m_eventObj.TeamType == TeamType.ParaMixed)
            {
                int males = newFencers.Count(f => f.IsMale);
                int females = newFencers.Count(f => !f.IsMale);
                if (males != 2 || females != 2)
                {
                    throw new FTValidationException(FTErrorCode.Validation_ParaMixedTeamGenderMix);
                }
            }
            else if (m_eventObj.TeamType == TeamType.VetWorlds)
            {
                // Categories are compared as strings. A fencer in none of the three counts toward
                // none and does not by itself fail the check: V50, V50, V60, V70 plus one other
                // passes.
                int v50 = newFencers.Count(f => f.GetVetAgeCategoryInEvent(m_eventObj) == "V50");
                int v60 = newFencers.Count(f => f.GetVetAgeCategoryInEvent(m_eventObj) == "V60");
                int v70 = newFencers.Count(f => f.GetVetAgeCategoryInEvent(m_eventObj) == "V70");
                if (v50 == 0 || v50 > 2 || v60 == 0 || v60 > 2 || v70 == 0 || v70 > 2)
                {
                    throw new FTValidationException(FTErrorCode.Validation_TeamVetAgeMix);
                }
            }
        }

        public void OnSetTeamName(string newName)
        {
            EditTeamHelper t = new EditTeamHelper(m_eventObj, m_team);
            t.SetTeamName(newName);
        }

        public void OnSetTeamFencers(List<Person> newFencers, Dictionary<Person, string> perToWeap)
        {
            // When membership is locked the call returns at once, so weapon assignments in
            // perToWeap are not applied either.
            if (!CanChangeTeamMembers())
            {
                return;
            }

            // Captured before membership changes so the later comparison sees any change in team
            // points from the new line-up.
            float oldTP = m_team.TeamPoints;

            bool foundDifference = false;
            IEnumerable<Person> oldTeamMembers = m_team.GetAllPeople(false);
            // Slots are compared by position up to MaxTeamMembers, so a reordering counts as a
            // difference. Example: old [A, B] and new [B, A] sets foundDifference; unused slots
            // compare null to null.
            for (int i = 0; i < m_eventObj.MaxTeamMembers; ++i)
            {
                Person newPer = i < newFencers.Count ? newFencers[i] : null;
                Person oldPer = oldTeamMembers.ElementAtOrDefault(i);
                if (newPer != oldPer)
                {
                    foundDifference = true;
                }
            }

            if (foundDifference)
            {
                // For a started ABC event, existing members are kept and only new people are
                // added; nobody is removed.
                if (m_eventObj.TeamType == TeamType.ABC && m_eventObj.IsStarted)
                {
                    // No changes to existing fencers
                    foreach (Person per in newFencers)
                    {
                        if (m_team.FindTeamMember(per) == null)
                        {
                            m_team.AddFencer(per);
                        }
                    }
                }
                else
                {
                    m_team.ClearFencers();
                    foreach (Person per in newFencers)
                    {
                        m_team.AddFencer(per);
                    }
                }

                // Resetting matches and checking reseeding are skipped for a started ABC event,
                // so scores already entered stay.
                if (m_eventObj.TeamType != TeamType.ABC ||
                   (m_eventObj.TeamType == TeamType.ABC && !m_eventObj.IsStarted))
                {
                    // If we added new fencers, clear any scoring we've done on the team.
                    Round curRound = m_eventObj.CurrentRound;
                    // Only matches in the current round are reset to defaults.
                    IEnumerable<ITeamMatch> tms = curRound.GetMatchesForTeam(m_team);
                    foreach (ITeamMatch tm in tms)
                    {
                        tm.SetDefaults(false);
                    }

                    // Reseed later if we may have changed our team points
                    if (!m_eventObj.ScratchedCompetitors.Contains(m_team))
                    {
                        if (Math.Abs(oldTP - m_team.TeamPoints) > 0.0001f)
                        {
                            ReseedManager.Instance.AddEvent(m_eventObj);
                        }
                    }
                }
            }

            // Applied after any membership change; keys that are not members afterwards are
            // ignored.
            foreach (Person p in perToWeap.Keys)
            {
                EventFencer evFen = m_team.FindTeamMember(p);
                if (evFen != null)
                {
                    evFen.WeaponOrReserve = perToWeap[p];
                }
            }
        }

        public void OnSetTeamPoints(float teamPoints)
        {
            // Uses the same lock as membership. Negative points throw, and a reseed is queued only
            // when the value differs by more than 0.0001.
            if (CanChangeFencers == false)
            {
                return;
            }

            if (teamPoints < 0.0f)
            {
                throw new FTValidationException(FTErrorCode.Validation_PointsMustBePositive);
            }
            if (Math.Abs(m_team.TeamPoints - teamPoints) > 0.0001f)
            {
                m_team.TeamPoints = teamPoints;
                ReseedManager.Instance.AddEvent(m_eventObj);
            }
        }

        public void OnSetTeamRank(float teamRank)
        {
            // Same rules as OnSetTeamPoints, applied to TeamRank.
            if (CanChangeFencers == false)
            {
                return;
            }

            if (teamRank < 0.0f)
            {
                throw new FTValidationException(FTErrorCode.Validation_RankMustBePositive);
            }
            if (Math.Abs(m_team.TeamRank - teamRank) > 0.0001f)
            {
                m_team.TeamRank = teamRank;
                ReseedManager.Instance.AddEvent(m_eventObj);
            }
        }

        public void OnAcceptChanges()
        {
            ITournamentRepository tournRepo = GetRepository<ITournamentRepository>();
            // The whole tournament is persisted before the ODF update, which receives whether the
            // team was created in this presenter.
            UnitOfWork.BeginTransaction();
            tournRepo.Persist(UnitOfWork, m_tournament);
            UnitOfWork.EndTransaction();
            ODFActionManager.UpdateTeamParticipant(UnitOfWork, m_team, m_bIsNew);
        }
    }
}
