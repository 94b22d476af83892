/*
 * Models a team entered in a team event as a competitor. Its members are held as EventFencer
 * entries. Setters store a value only when it differs from the current one, then call
 * RecordChange; some use RecordChange(false). AddFencer builds each member entry from the person's
 * rating and rankings in the parent event. Up to three starters are remembered by person ID and
 * looked up among the current members. Snapshot records the members' state and recomputes the
 * team's seeding value using the event's seeding strategy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValneTix.Common;
using log4net;

namespace ValneTix.Model.Core
{
    //==============================================================================================
    //	Team
    //==============================================================================================
    public class Team : Competitor
    {
        #region Constructors
        //--------------------------------------------------------------------------------------
        public Team()
        {
        }

        //--------------------------------------------------------------------------------------
        public Team(TeamEvent ev)
        {
            // New teams get a random 10-character mobile code. The other constructor takes an
            // existing code instead.
            m_event = ev;
            m_mobileCode = RandomString.Get(10);
        }

        //--------------------------------------------------------------------------------------
        public Team(TeamEvent ev, Guid guid, string mobileCode)
            : base(guid)
        {
            // Restores a team with a known GUID and mobile code; the code is stored as given.
            m_event = ev;
            m_mobileCode = mobileCode;
        }
        #endregion

        #region Properties
        //--------------------------------------------------------------------------------------
        public override bool IsTeam
        {
            get { return true; }
        }

        //--------------------------------------------------------------------------------------
        public virtual TeamEvent ParentEvent
        {
            get { return m_event; }
        }

        //--------------------------------------------------------------------------------------
        public override FencingEvent ParentBaseEvent
        {
            get { return m_event; }
        }
        #endregion

        #region Overrides
        //--------------------------------------------------------------------------------------
        public override object AcceptVisitor(ICompetitorVisitor visitor, params object[] args)
        {
            return visitor.VisitTeam(this, args);
        }

        //--------------------------------------------------------------------------------------
        public virtual string Name
        {
            get { return m_teamName; }
            set
            {
                // Null is rejected before clamping. An empty name, or one that is empty after
                // clamping to 250 characters, throws ArgumentException. Unlike the other setters,
                // this records a change even when the name is unchanged.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                var val = value.ClampLength(250);
                if (val.Length == 0)
                    throw new ArgumentException(nameof(value));

                m_teamName = val;
                RecordChange();
            }
        }

        //--------------------------------------------------------------------------------------
        public override FencingClub Club1
        {
            get { return m_teamClub; }
        }

        //--------------------------------------------------------------------------------------
        public override FencingClub Club2
        {
            // A team has only one club, so the second club slot is always empty.
            get { return null; }
        }

        //--------------------------------------------------------------------------------------
        public virtual void SetClub(FencingClub club)
        {
            // Reference comparison, so reassigning the same club does not record a change.
            if (m_teamClub != club)
            {
                m_teamClub = club;
                RecordChange();
            }
        }

        //--------------------------------------------------------------------------------------
        public override Division Division
        {
            get { return m_division; }
        }

        //--------------------------------------------------------------------------------------
        public virtual void SetDivision(Division div)
        {
            if (m_division != div)
            {
                m_division = div;
                RecordChange();
            }
        }

        //--------------------------------------------------------------------------------------
        public override Country Country
        {
            get { return m_country; }
        }

        //--------------------------------------------------------------------------------------
        public override string TrueCountry
        {
            get { return m_trueCountry; }
            // Clamped to 16 characters. Unlike most setters here, this does not call RecordChange.
            set { m_trueCountry = value.ClampLength(16); }
        }

        //--------------------------------------------------------------------------------------
        public override int Region
        {
            // Teams always report region 0.
            get { return 0; }
        }

        //--------------------------------------------------------------------------------------
        public virtual void SetCountry(Country c)
        {
            if (m_country != c)
            {
                m_country = c;
                RecordChange();
            }
        }

        //--------------------------------------------------------------------------------------
        public override bool ProtectedFromPass2PoolSwaps
        {
            get { return false; }
        }

        //--------------------------------------------------------------------------------------
        public override bool ProtectedInSeeding
        {
            get { return false; }
        }
        #endregion

        #region Team-specific properties
        //--------------------------------------------------------------------------------------
        public virtual string Captain
        {
            get { return m_captain; }
            set
            {
                if (m_captain != value)
                {
                    m_captain = value.ClampLength(250);
                    RecordChange();
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual Single RegFeePaid
        {
            get { return m_regFeePaid; }
            set
            {
                // Changes of 0.01 or less are ignored. For example, setting 25.005 over a stored
                // 25.00 leaves the fee and the change state untouched.
                if (Math.Abs(m_regFeePaid - value) > 0.01)
                {
                    m_regFeePaid = value;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual Single TeamPoints
        {
            get { return m_teamPoints; }
            set
            {
                // Differences of 0.0001 or less are treated as no change. TeamRank uses the same
                // tolerance.
                if (Math.Abs(m_teamPoints - value) > 0.0001)
                {
                    m_teamPoints = value;
                    RecordChange();
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual Single TeamRank
        {
            get { return m_teamRank; }
            set
            {
                if (Math.Abs(m_teamRank - value) > 0.0001)
                {
                    m_teamRank = value;
                    RecordChange();
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual string RegNotes
        {
            get { return m_regNotes; }
            set
            {
                if (m_regNotes != value)
                {
                    m_regNotes = value.ClampLength(250);
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public override int ExternalID
        {
            get { return m_externalID; }
            set
            {
                if (m_externalID != value)
                {
                    m_externalID = value;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual EventFencer StarterA
        {
            // The starter is stored as a person ID, not a reference. The getter returns null when
            // no current member's fencer has that ID, including after that member is cleared.
            get { return m_evFencers.FirstOrDefault(f => f.Fencer.ID == m_starterAID); }
            set
            {
                // Assigning null clears the slot to ID 0. StarterB and StarterC follow the same
                // pattern for their own IDs.
                if (value == null)
                {
                    if (m_starterAID != 0)
                    {
                        m_starterAID = 0;
                        RecordChange(false);
                    }
                }
                else if (m_starterAID != value.Fencer.ID)
                {
                    m_starterAID = value.Fencer.ID;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual EventFencer StarterB
        {
            get { return m_evFencers.FirstOrDefault(f => f.Fencer.ID == m_starterBID); }
            set
            {
                if (value == null)
                {
                    if (m_starterBID != 0)
                    {
                        m_starterBID = 0;
                        RecordChange(false);
                    }
                }
                else if (m_starterBID != value.Fencer.ID)
                {
                    m_starterBID = value.Fencer.ID;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual EventFencer StarterC
        {
            get { return m_evFencers.FirstOrDefault(f => f.Fencer.ID == m_starterCID); }
            set
            {
                if (value == null)
                {
                    if (m_starterCID != 0)
                    {
                        m_starterCID = 0;
                        RecordChange(false);
                    }
                }
                else if (m_starterCID != value.Fencer.ID)
                {
                    m_starterCID = value.Fencer.ID;
                    RecordChange(false);
                }
            }
        }
        #endregion  // Team-specific property

        #region Properties related to team Mobile Setup
        //--------------------------------------------------------------------------------------
        public virtual bool UseMobileSetup
        {
            get { return m_bUseMobileSetup; }
            set
            {
                if (m_bUseMobileSetup != value)
                {
                    m_bUseMobileSetup = value;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual bool UseSetupSMS
        {
            get { return m_bUseSetupSMS; }
            set
            {
                if (m_bUseSetupSMS != value)
                {
                    m_bUseSetupSMS = value;
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual string SMSPhoneNum
        {
            get { return m_smsPhoneNum; }
            set
            {
                if (m_smsPhoneNum != value)
                {
                    m_smsPhoneNum = value.ClampLength(32);
                    RecordChange(false);
                }
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual string MobileCode
        {
            // Read-only after construction. It comes either from the random generator or from the
            // restoring constructor.
            get { return m_mobileCode; }
        }
        #endregion  // // Properties related to team Mobile Setup

        #region Methods
        //--------------------------------------------------------------------------------------
        public override void Snapshot(bool bRanksOnly)
        {
            // snag the current set of EventFencers into the snapshot history, too.
            if (!bRanksOnly)
            {
                // A full snapshot also asks each member entry to snapshot itself against the
                // parent event. Ranks-only snapshots skip this.
                foreach (var evf in m_evFencers)
                    evf.Snapshot(ParentEvent, false);
            }

            // Only one formula runs, chosen by the event's seeding strategy. The USFA formula
            // writes TeamPoints, and every other listed strategy writes TeamRank. For any other
            // strategy, neither value is recomputed.
            if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula)
            {
                TeamPoints = UsfaTeamFormula.ComputeTeamPoints(this);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoMaleAndFemale)
            {
                TeamRank = MixedGenderTeamFormula.ComputeTeamPoints(this);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
            {
                TeamRank = OtherEventResultTeamFormula.ComputeTeamRank(this,
                    ParentEvent.SeedStrategy.SeedFromEvent, ParentEvent.SeedStrategy.SeedFromEvent2);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopThreeRankedOnTeam)
            {
                TeamRank = Top3TeamFormula.ComputeTeamRank(this);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge)
            {
                TeamRank = TopVetInEachAge.ComputeTeamRank(this);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
            {
                TeamRank = TopTwoVetsOnTeam.ComputeTeamRank(this);
            }
            else if (ParentEvent.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopSixWeaponOtherEvents)
            {
                TeamRank = SixWeaponTeamFormula.ComputeTeamRank(this);
            }

            // A change is recorded even if no formula ran and no member was snapshotted.
            RecordChange();
        }
        #endregion

        #region Team Members
        //--------------------------------------------------------------------------------------
        public virtual IEnumerable<EventFencer> TeamMembers
        {
            get { return m_evFencers; }
        }

        //--------------------------------------------------------------------------------------
        public virtual int NumMembers
        {
            get { return m_evFencers.Count; }
        }

        //--------------------------------------------------------------------------------------
        public virtual IEnumerable<Person> GetAllPeople(bool bAlphabetical)
        {
            // Without bAlphabetical, people come back in member order. With it, they are sorted by
            // last name, then first name.
            var people = m_evFencers.Select(f => f.Fencer).ToList();
            if (bAlphabetical)
                people = (from p in people orderby p.LastName, p.FirstName select p).ToList();
            return people;
        }

        //--------------------------------------------------------------------------------------
        public virtual EventFencer FindTeamMember(Person f)
        {
            // Returns the member entry for that person, or null if the person is not on the team.
            return m_evFencers.FirstOrDefault(ef => ef.Fencer == f);
        }

        //--------------------------------------------------------------------------------------
        public virtual void ClearFencers()
        {
            // Starter IDs are reset together with the members, so no starter is left pointing at a
            // removed fencer.
            m_evFencers.Clear();
            m_starterAID = m_starterBID = m_starterCID = 0;
            RecordChange();
            // Bumps the inherited fencer version counter after the member list is replaced with an
            // empty one.
            base.FencerVersion++;

            foreach (var ev in m_evFencers)
                ev.RecordChange();
        }

        //--------------------------------------------------------------------------------------
        public virtual void AddFencer(Person f)
        {
            // Null people, a full team (checked against the event's MaxTeamMembers), and people
            // already on the team are all skipped silently, with no error.
            if (f == null)
                return;

            if (m_evFencers.Count >= m_event.MaxTeamMembers)
                return;

            if (m_evFencers.Any(ef => ef.Fencer == f))
                return;

            // Rating and both rankings are looked up for the event's weapon. The rating uses the
            // event's authority, and the rankings use the seeding strategy's primary and secondary
            // point lists.
            WeaponRating wr = f.GetWeaponRating(ParentEvent.Weapon, ParentEvent.Authority);
            RankValue ranking1 = ParentEvent.ParentTournament.GetWeaponRanking(
                f, ParentEvent.Weapon, ParentEvent.SeedStrategy.PrimaryPointList);
            RankValue ranking2 = ParentEvent.ParentTournament.GetWeaponRanking(
                f, ParentEvent.Weapon, ParentEvent.SeedStrategy.SecondaryPointList);

            // A missing ranking is stored as 0. The last argument is the current member count, so
            // the first member gets 0, the second 1, and so on.
            var evf = new EventFencer(this, f, wr, ranking1 == null ? 0 : ranking1.Value,
                ranking2 == null ? 0 : ranking2.Value, m_evFencers.Count);

            m_evFencers.Add(evf);
            RecordChange();
        }

        //--------------------------------------------------------------------------------------
        public virtual List<EventFencer> GetTeamMembersByVetAge(string vetAge)
        {
            // Matches members by exact string comparison of their veteran age category within this
            // team's event.
            return m_evFencers.Where(f => f.Fencer.GetVetAgeCategoryInEvent(m_event) == vetAge).ToList();
        }

        //--------------------------------------------------------------------------------------
        public virtual IEnumerable<EventFencer> Males
        {
            get
            {
                // Deferred query, so it reflects the current members each time it is enumerated.
                // Results are sorted by last name, then first name.
                return from f in m_evFencers
                        where f.Fencer.IsMale
                        orderby f.Fencer.LastName, f.Fencer.FirstName
                        select f;
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual int NumMale
        {
            // Counts members whose fencer is flagged male. Females below counts all the others.
            get { return m_evFencers.Count(f => f.Fencer.IsMale); }
        }

        //--------------------------------------------------------------------------------------
        public virtual IEnumerable<EventFencer> Females
        {
            get
            {
                // Every member not flagged male is returned here, in the same name order as Males.
                return from f in m_evFencers
                        where !f.Fencer.IsMale
                        orderby f.Fencer.LastName, f.Fencer.FirstName
                        select f;
            }
        }

        //--------------------------------------------------------------------------------------
        public virtual int NumFemale
        {
            get { return m_evFencers.Count(f => !f.Fencer.IsMale); }
        }
        #endregion // Team Members

        //--------------------------------------------------------------------------------------
        public override string ToString()
        {
            return m_teamName;
        }

        #region Member data
        /// <summary>
        /// The parameterless constructor leaves this null. AddFencer and Snapshot read the event,
        /// so they need a team built with one.
        /// </summary>
        private TeamEvent m_event;
        private string m_teamName = string.Empty;
        private string m_captain = string.Empty;
        private Single m_regFeePaid;
        private Single m_teamPoints;
        private Single m_teamRank;
        private string m_regNotes = string.Empty;
        private int m_externalID;
        private Division m_division;
        private Country m_country;
        private FencingClub m_teamClub;
        private string m_trueCountry;
        /// <summary>
        /// Starter slots hold person IDs, with 0 meaning no starter.
        /// </summary>
        private Int64 m_starterAID;
        private Int64 m_starterBID;
        private Int64 m_starterCID;
        private bool m_bUseMobileSetup;
        private bool m_bUseSetupSMS;
        private string m_smsPhoneNum;
        private string m_mobileCode;
        #endregion
    }
}
