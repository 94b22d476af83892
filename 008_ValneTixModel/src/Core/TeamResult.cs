/*
 * Captures a team's final placement in an event, built on the shared FinalResult base. It also
 * keeps its own list of member people and the team's external ID. For ABC-type events, only
 * members the event says actually fenced are listed. For other events, every member is listed
 * alphabetically. MemberNames joins the listed members' last names for display, and the rating
 * properties are empty because ratings do not apply to teams.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core
{
    //==============================================================================================
    //	TeamResult
    //==============================================================================================
    public class TeamResult : FinalResult
    {
        #region Constructors
        //--------------------------------------------------------------------------------------
        public TeamResult(FencingEvent ev, Team t, Seed place, bool bBlackCard, bool bScratch)
            : base(ev, t, place, bBlackCard, bScratch, 0, false)
        {
            // Copied at construction, so later changes to the team's ExternalID do not change this
            // result.
            m_extID = t.ExternalID;

            // In ABC events, only members that DidTeamFencerFence reports as having fenced are
            // listed, in the team's member order.
            if (ev.TeamType == TeamType.ABC)
            {
                m_fencers = new List<Person>();
                foreach (EventFencer f in t.EventFencers)
                {
                    if (ev.DidTeamFencerFence(f))
                        m_fencers.Add(f.Fencer);
                }
            }
            else
            {
                // In other team types, every member is listed, sorted by last name, then first
                // name.
                m_fencers = t.GetAllPeople(true).ToList();
            }
        }
        #endregion

        //--------------------------------------------------------------------------------------
        public override void AcceptVisitor(IResultVisitor visitor, params object[] args)
        {
            visitor.VisitTeamResult(this, args);
        }

        #region Properties
        //--------------------------------------------------------------------------------------
        public string MemberNames
        {
            get
            {
                // Last names are joined with ", ", and no separator is placed before the first
                // name. A result with no listed members gives an empty string.
                StringBuilder sb = new StringBuilder();

                foreach (Person f in m_fencers)
                {
                    if (sb.Length > 0)
                        sb.Append(", ");

                    sb.Append(f.LastName);
                }

                return sb.ToString();
            }
        }

        //--------------------------------------------------------------------------------------
        public override WeaponRating OldRating
        {
            // Team results carry no weapon ratings, so both rating properties return null.
            get { return null; }
        }

        //--------------------------------------------------------------------------------------
        public override WeaponRating NewRating
        {
            get { return null; }
        }

        //--------------------------------------------------------------------------------------
        public int ExternalID
        {
            get { return m_extID; }
        }
        #endregion

        #region Member data
        private List<Person> m_fencers;
        private int m_extID;
        #endregion
    }
}
