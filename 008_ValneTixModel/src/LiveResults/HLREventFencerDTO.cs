/*
 * Builds the live-results record for one fencer entered in an event, covering name, gender, para
 * class, ranks, rating, clubs, division and country. After filling those, the constructor passes
 * itself and the fencer to the parent competitor's AcceptVisitor. That call runs VisitIndividual
 * or VisitTeam, depending on the kind of competitor, and those methods fill the membership number,
 * OtherID and IsTeamMember. For team members they also fill TeamPointsOrRank from the event's
 * seeding strategy. Properties written by the visitor methods have setters, because get-only
 * auto-properties can only be assigned inside the constructor.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLREventFencerDTO : HLRBaseDTO, ICompetitorVisitor
    {
        public HLREventFencerDTO(EventFencer fen, IAuthorityData authData)
            :base(HLR_DTOTypes.kEventFencer, fen, fen.ParentCompetitor)
        {
            FencerVersion = fen.ParentCompetitor.FencerVersion;
            LastName = fen.Fencer.LastName;
            FirstName = fen.Fencer.FirstName;
            MiddleName = fen.Fencer.MiddleName;
            Suffix = fen.Fencer.Suffix;
            NickName = fen.Fencer.NickName;
            Gender = fen.Fencer.IsMale ? "M" : "F";
            ParaCategory = fen.Fencer.IWASClassification != WheelchairCategory.None ? fen.Fencer.IWASClassification.ToString() : null;

            // A rank below 1 (for example 0) is treated as no rank and sent as null.
            PrimaryRank = fen.PrimaryRankInEvent >= 1 ? (float?)fen.PrimaryRankInEvent : null;
            SecondaryRank = fen.SecondaryRankInEvent >= 1 ? (float?)fen.SecondaryRankInEvent : null;
            WeaponOrReserve = fen.WeaponOrReserve;


            // There are three outcomes: an empty string when the authority has no rating factory,
            // the factory's unrated text when the fencer has no rating, and otherwise the rating's
            // own text.
            if(authData.WeaponRatingFactory == null)
            {
                WeaponRating = "";
            }
            else if(fen.RatingInEvent == null)
            {
                WeaponRating = authData.WeaponRatingFactory.UnratedStr;
            }
            else
            {
                WeaponRating = fen.RatingInEvent.ToString();
            }

            if(fen.Club1InEvent != null)
            {
                Club1Name = fen.Club1InEvent.Name;
                Club1Abbr = fen.Club1InEvent.Abbreviation;
                Club1MemNum = fen.Club1InEvent.MemberNum; ;
            }

            if(fen.Club2InEvent != null)
            {
                Club2Name = fen.Club2InEvent.Name;
                Club2Abbr = fen.Club2InEvent.Abbreviation;
                Club2MemNum = fen.Club2InEvent.MemberNum;

            }

            if(fen.DivisionInEvent != null)
            {
                DivName = fen.DivisionInEvent.Name;
                DivAuthAbbr = fen.DivisionInEvent.AuthDivAbbr;
            }

            if(fen.CountryInEvent != null)
            {
                Country = fen.CountryInEvent.Abbreviation;
                // An "AIN" country is replaced by the fencer's TrueCountry, but only when that
                // value is non-empty.
                if(Country == "AIN" && !string.IsNullOrEmpty(fen.Fencer.TrueCountry))
                {
                    Country = fen.Fencer.TrueCountry;
                }
            }

            // This must stay last. The visitor methods write properties that the earlier steps do
            // not set, and VisitTeam reads args[0] as this EventFencer.
            fen.ParentCompetitor.AcceptVisitor(this, fen);
        }

        /// <summary>
        /// For a single fencer, membership comes from the competitor's own Membership and
        /// MembershipAuthority. When the tournament's authority is "FIE", OtherID is the fencer's
        /// FIEID. TeamPointsOrRank stays null.
        /// </summary>
        public object VisitIndividual(Individual ind, params object[] args)
        {
            // membership number here. Possibly the other-id too.
            if(ind.Membership != null)
            {
                MemberNum = ind.Membership.MemberNum;
                MemberNumAuth = ind.MembershipAuthority.Abbreviation;
            }

            if(ind.ParentBaseEvent.ParentTournament.Authority.Abbreviation == "FIE")
            {
                OtherID = ind.Fencer.FIEID.ToString();
            }

            IsTeamMember = false;

            return null;
        }

        /// <summary>
        /// For a team member, args[0] must be the EventFencer, as passed by the constructor.
        /// Membership is looked up on the fencer for the event's authority.
        /// </summary>
        public object VisitTeam(Team t, params object[] args)
        {
            // membership number here. Possibly the other-id too.
            EventFencer ef = (EventFencer)args[0];

            Membership mem = ef.Fencer.GetMembership(t.ParentBaseEvent.Authority);
            if(mem != null)
            {
                MemberNum = mem.MemberNum;
                MemberNumAuth = mem.Authority.Abbreviation;
            }

            if(t.ParentBaseEvent.ParentTournament.Authority.Abbreviation == "FIE")
            {
                var fieId = ef.Fencer.FIEID;
                OtherID = fieId.ToString();
            }

            FencingEvent ev = t.ParentEvent;
            SeedStrategy seedStrat = ev.SeedStrategy;
            // Every strategy branch below turns values under 0.0001 (zero or negative) into null.
            // A null value stays null, because a lifted comparison with null is false.
            if(seedStrat.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula)
            {
                WeaponRating fencerRating;
                // Before the event starts, the fencer's current weapon rating and tournament
                // ranking are used; after it starts, the values frozen in the event are used
                // instead.
                if(!ev.IsStarted)
                    fencerRating = ef.Fencer.GetWeaponRating(ev.Weapon, ev.Authority);
                else
                    fencerRating = ef.RatingInEvent;

                int fencerRank = 0;
                if(!ev.IsStarted)
                {
                    var primaryPoints = ev.ParentTournament.GetWeaponRanking(ef.Fencer, ev.Weapon, seedStrat.PrimaryPointList);
                    // The ranking value is truncated to an int. When no ranking is found, the rank
                    // stays 0.
                    if(primaryPoints != null)
                        fencerRank = (int)primaryPoints.Value;
                }
                else
                {
                    fencerRank = (int)ef.PrimaryRankInEvent;
                }

                // The formula gets the rating, the rank and the year of the event's date.
                TeamPointsOrRank = (float)UsfaTeamFormula.ComputeFencerPoints(fencerRating, fencerRank, ev.DateAndTime.Year);
                if(TeamPointsOrRank < 0.0001f) TeamPointsOrRank = null;
            }

            else if(seedStrat.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
            {
                // Both result lists are the mixed-gender final results. The second list is null
                // when the strategy has no second source event.
                var eventResults = seedStrat.SeedFromEvent.GetFinalResults(GenderMix.Mixed);
                FencingEvent compareEvent2 = seedStrat.SeedFromEvent2;
                var eventResults2 = compareEvent2 != null ? compareEvent2.GetFinalResults(GenderMix.Mixed) : null;

                TeamPointsOrRank = OtherEventResultTeamFormula.GetFencerRank(ef.Fencer, eventResults, eventResults2);
                if(TeamPointsOrRank < 0.0001f) TeamPointsOrRank = null;
            }

            else if(seedStrat.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge
                || seedStrat.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
            {
                // Both veteran strategies report the fencer's primary rank in this event directly.
                TeamPointsOrRank = ef.PrimaryRankInEvent;
                if(TeamPointsOrRank < 0.0001f) TeamPointsOrRank = null;
            }

            else if(seedStrat.SeedStratType == SeedStrategyType.SeedByTopSixWeaponOtherEvents)
            {
                TeamPointsOrRank = SixWeaponTeamFormula.GetFencerRank(t, ef.Fencer, ef.WeaponOrReserve);
                if(TeamPointsOrRank < 0.0001f) TeamPointsOrRank = null;
            }

            // ANYTHING ELSE IS RANKS
            else if(seedStrat.PrimaryPointList != null)
            {
                if(!ev.IsStarted)
                {
                    // Before the start, the tournament ranking on the primary point list is used;
                    // a missing ranking leaves the value null.
                    var primaryRank = ev.ParentTournament.GetWeaponRanking(ef.Fencer, ev.Weapon, seedStrat.PrimaryPointList);
                    if(primaryRank != null)
                        TeamPointsOrRank = primaryRank.Value;
                }
                else
                {
                    TeamPointsOrRank = ef.PrimaryRankInEvent;
                }

                if(TeamPointsOrRank < 0.0001f) TeamPointsOrRank = null;
            }

            IsTeamMember = true;
            return null;
        }

        public int FencerVersion { get; }

        public bool IsTeamMember { get; set; }
        public string LastName { get; }
        public string FirstName { get; }
        public string MiddleName { get; }
        public string Suffix { get; }
        public string NickName { get; }
        public string Gender { get; }
        public string ParaCategory { get; }
        public string MemberNum { get; set; }
        public string MemberNumAuth { get; set; }
        public string OtherID { get; set; }
        public string WeaponRating { get; }
        public float? PrimaryRank { get; }
        public float? SecondaryRank { get; }
        public float? TeamPointsOrRank { get; set; }
        public string WeaponOrReserve { get; }
        public string Club1Name { get; }
        public string Club1Abbr { get; }
        public string Club1MemNum { get; }
        public string Club2Name { get; }
        public string Club2Abbr { get; }
        public string Club2MemNum { get; }
        public string DivName { get; }
        public string DivAuthAbbr { get; }
        public string Country { get; }
    }
}
