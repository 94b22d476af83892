/*
 * Flattens a Competitor, either an individual or a team, into one data contract for clients. The
 * constructor first calls AcceptVisitor, which dispatches back to VisitIndividual or VisitTeam to
 * set the ID, name, rank and team fields, and then sets the check-in status and the club, division
 * and country fields shared by both kinds. The visit path that does not apply leaves its ID at 0,
 * and only the team path sets TeamData.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using System.Text;

namespace ValneTix.Service.DTO
{
    [DataContract( Name = "Competitor", Namespace = "http://www.valnetix.com" )]
    public class CompetitorDTO : ICompetitorVisitor
    {
        public CompetitorDTO( Competitor comp )
        {
            comp.AcceptVisitor( this );
            // Once the parent event has started and allows check-in after start, the post-start
            // state is reported; otherwise the ordinary check-in state.
            CheckInState ciState = ( comp.ParentBaseEvent.PostStartCheckIn && comp.ParentBaseEvent.IsStarted ) ? comp.PostStartCheckInState : comp.CheckInState;
            // Any state other than absent or checked in is reported as Scratched.
            if ( ciState == CheckInState.Absent ) 
                CheckInStatus = "Absent";
            else if( ciState == CheckInState.CheckedIn ) 
                CheckInStatus = "Checked-In";
            else 
                CheckInStatus = "Scratched";
            // A missing club, division or country gives an empty abbreviation and an ID of 0.
            PrimaryClubAbbr = comp.Club1 == null ? "" : comp.Club1.ShortName;
            PrimaryClubID = comp.Club1 == null ? 0 : comp.Club1.ID;
            SecondaryClubAbbr = comp.Club2 == null ? "" : comp.Club2.ShortName;
            SecondaryClubID = comp.Club2 == null ? 0 : comp.Club2.ID;
            DivisionAbbr = comp.Division == null ? "" : comp.Division.Abbreviation;
            DivisionID = comp.Division == null ? 0 : comp.Division.ID;
            CountryAbbr = comp.Country == null ? "" : comp.Country.Abbreviation;
            CountryID = comp.Country == null ? 0 : comp.Country.ID;
        }

        #region ICompetitorVisitor implementation
        /// <summary>
        /// Builds Rank as slash-joined text: the rating first, when the seeding uses ratings, then
        /// the ranks. With both point lists and a rating R, primary 3 and secondary 0 give "R/3",
        /// and primary 0 with secondary 7 give "R/--/7". Returns null; only the properties it sets
        /// matter.
        /// </summary>
        public object VisitIndividual( Individual ind, params object[] args )
        {
            FencerID = ind.Fencer.ID;
            TeamID = 0;
            Name = PersonNameBuilder.BuildShort( ind.Fencer );
            TeamMembers = "";
            StringBuilder fencerSb = new StringBuilder();
            if ( ind.ParentEvent.SeedStrategy.UsesRatings )
            {
                if ( ind.RatingInEvent != null )
                    fencerSb.Append( ind.RatingInEvent.StrVal );
                else
                {
                    // With no rating in the event, the authority's unrated text stands in, or
                    // nothing when that authority has no weapon rating factory.
                    IAuthorityData authData = AuthDataFactory.GetAuthData( ind.ParentEvent.Authority );
                    if ( authData.WeaponRatingFactory != null )
                        fencerSb.Append( authData.WeaponRatingFactory.UnratedStr );
                }
            }

            // Now the rank.
            bool hasPrimary = ind.ParentEvent.SeedStrategy.PrimaryPointList != null;
            bool hasSecondary = ind.ParentEvent.SeedStrategy.SecondaryPointList != null;
            string primaryRank = "";
            if ( hasPrimary )
            {
                // A rank of 0 or less counts as no rank and leaves the text empty.
                if ( ind.PrimaryRankInEvent > 0.0f )
                    primaryRank = ind.PrimaryRankInEvent.ToString();
            }
            string secondaryRank = "";
            if ( hasSecondary )
            {
                if ( ind.SecondaryRankInEvent > 0.0f )
                    secondaryRank = ind.SecondaryRankInEvent.ToString();
            }
            if ( hasPrimary && hasSecondary )
            {
                bool havePrimary = ( !string.IsNullOrEmpty( primaryRank ) );
                bool haveSecondary = ( !string.IsNullOrEmpty( secondaryRank ) );
                // A slash separates the rating from the ranks only when both are present.
                if ( ( havePrimary || haveSecondary ) && fencerSb.Length > 0 )
                    fencerSb.Append( "/" );
                if ( havePrimary )
                {
                    fencerSb.Append( primaryRank );
                    if ( haveSecondary )
                    {
                        fencerSb.Append( "/" );
                        fencerSb.Append( secondaryRank );
                    }
                }
                else if ( haveSecondary )
                {
                    // "--" marks the missing primary rank so the secondary still reads as the
                    // second value.
                    fencerSb.Append( "--/" );
                    fencerSb.Append( secondaryRank );
                }
            }
            else if ( hasPrimary && !string.IsNullOrEmpty( primaryRank ) )
            {
                if ( fencerSb.Length > 0 )
                    fencerSb.Append( "/" );
                fencerSb.Append( primaryRank );
            }

            Rank = fencerSb.ToString();
            return null;
        }
        /// <summary>
        /// Fills the team fields: Rank is the team rank when the seeding uses team rank, else the
        /// team points; TeamData comes from a TeamRosterTeam built for this team; TeamMembers joins
        /// last names.
        /// </summary>
        public object VisitTeam( Team team, params object[] args )
        {
            FencerID = 0;
            TeamID = team.ID;
            Name = team.Name;
            if ( team.ParentEvent.SeedStrategy.UsesTeamRank )
                Rank = team.TeamRank.ToString();
            else
                Rank = team.TeamPoints.ToString();

            // Need to get the TeamRosterTeam object to find out if the team is seeded.
            SeedStrategy seedStrat = team.ParentEvent.SeedStrategy;
            // The value given to TeamRosterTeam follows UsesTeamPoints, a separate test from the
            // UsesTeamRank one that chose Rank above.
            float rankOrPoints = seedStrat.UsesTeamPoints ? team.TeamPoints : team.TeamRank;
            // Only the USFA team formula seeds by fencer points.
            bool hasDecimalPoints = ( seedStrat.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula );
            // A rank computed from another event counts as having a primary list even when no
            // primary point list is set.
            bool hasPrimary = ( seedStrat.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent || seedStrat.PrimaryPointList != null );

            TeamRosterTeam teamItem = new TeamRosterTeam( team, rankOrPoints, hasPrimary, hasDecimalPoints );
            TeamData = new TeamDTO( teamItem, team.ParentEvent );

            StringBuilder teamSb = new StringBuilder();
            // Last names are joined with "; ", so two members A and B give "A; B".
            foreach ( Person p in team.GetAllPeople( true ) )
            {
                if ( teamSb.Length > 0 )
                    teamSb.Append( "; " );
                teamSb.Append( p.LastName );
            }
            TeamMembers = teamSb.ToString();
            return null;
        }
        #endregion

        #region Data Contract
        [DataMember]
        public long FencerID { get; private set; }
        [DataMember]
        public long TeamID { get; private set; }
        /// <summary>
        /// One of "Absent", "Checked-In" or "Scratched".
        /// </summary>
        [DataMember]
        public string CheckInStatus { get; private set; }
        [DataMember]
        public string Name { get; private set; }
        [DataMember]
        public string Rank { get; private set; }
        [DataMember]
        public string TeamMembers { get; private set; }
        [DataMember]
        public string PrimaryClubAbbr { get; private set; }
        [DataMember]
        public long PrimaryClubID { get; private set; }
        [DataMember]
        public string SecondaryClubAbbr { get; private set; }
        [DataMember]
        public long SecondaryClubID { get; private set; }
        [DataMember]
        public string DivisionAbbr { get; private set; }
        [DataMember]
        public long DivisionID { get; private set; }
        [DataMember]
        public string CountryAbbr { get; private set; }
        [DataMember]
        public long CountryID { get; private set; }
        [DataMember]
        public TeamDTO TeamData { get; private set; }
        #endregion
    }
}
