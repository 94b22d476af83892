/*
 * Builds the published record for one competitor of an event, with the event's Guid as parent. The
 * version and check-in fields are set directly. The competitor then visits this object, so that
 * only teams fill the Team* properties.
 */
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRCompetitorDTO : HLRBaseDTO, ICompetitorVisitor
    {
        #region Construction
        public HLRCompetitorDTO(Competitor c, FencingEvent ev, bool bIsServer)
            : base(HLR_DTOTypes.kCompetitor, c, ev)
        {
            CompVersion = ev.CompetitorVersion;
            FencerVersion = c.FencerVersion;
            // The post-start check-in state is sent only once the event has started and uses
            // post-start check-in; before that, the ordinary CheckInState is sent.
            if (ev.PostStartCheckIn && ev.IsStarted)
            {
                CheckInState = c.PostStartCheckInState.ToString();
            }
            else
            {
                CheckInState = c.CheckInState.ToString();
            }
            // Only the server copy carries a check-in ID: "FT" followed by the ID padded to 12
            // digits, so ID 42 becomes FT000000000042. Elsewhere it is null.
            if (bIsServer)
            {
                CheckInID = "FT" + c.ID.ToString("D12");
            }
            else
            {
                CheckInID = null;
            }
            // Double dispatch: an Individual calls VisitIndividual, which sets nothing, and a Team
            // calls VisitTeam, which fills the team fields; the return values are ignored.
            c.AcceptVisitor(this);
        }
        #endregion

        #region Public properties (DTO fields)
        public int CompVersion { get; }

        public int FencerVersion { get; }

        public string CheckInState { get; }

        public string CheckInID { get; }

        //--- Competitor-specific fields ---
        public string TeamName { get; set; }

        public string TeamClubName { get; set; }

        public string TeamClubAbbr { get; set; }

        public string TeamClubMemNum { get; set; }

        public string TeamDivName { get; set; }

        public string TeamDivAuthAbbr { get; set; }

        public string TeamCountry { get; set; }

        /// <summary>
        /// Set only when the seeding strategy does not use team rank
        /// </summary>
        public float? TeamPoints { get; set; }

        /// <summary>
        /// Set only when the seeding strategy uses team rank
        /// </summary>
        public float? TeamRank { get; set; }
        #endregion

        #region ICompetitorVisitor Members
        public object VisitIndividual(Individual ind, params object[] args)
        {
            return null;
        }

        /// <summary>
        /// The club, division and country fields are each copied only when that reference is set,
        /// so a missing one leaves its properties null.
        /// </summary>
        public object VisitTeam(Team t, params object[] args)
        {
            TeamName = t.Name;
            if (t.Club1 != null)
            {
                TeamClubName = t.Club1.Name;
                TeamClubAbbr = t.Club1.Abbreviation;
                TeamClubMemNum = t.Club1.MemberNum;
            }
            if (t.Division != null)
            {
                TeamDivName = t.Division.Name;
                TeamDivAuthAbbr = t.Division.AuthDivAbbr;
            }
            if (t.Country != null)
            {
                TeamCountry = t.Country.Abbreviation;
            }

            // Send either the team rank or the team points, depending on the seeding
            // strategy, so that the browser never shows one in place of the other.
            if (t.ParentEvent.SeedStrategy.UsesTeamRank)
            {
                TeamRank = t.TeamRank;
            }
            else
            {
                TeamPoints = t.TeamPoints;
            }
            return null;
        }
        #endregion 
    }
}
