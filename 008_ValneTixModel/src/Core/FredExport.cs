/*
 * Builds the ID maps needed to export a tournament, giving an export ID to each person, club, team
 * and event reachable from the tournament's events. Positive existing IDs are kept, and missing
 * ones are replaced by descending negative numbers from a counter for each kind. PrepareExportData
 * fills the maps and must run before EventMap, ClubMap, PersonMap or TeamMap are read. Teams and
 * their clubs are added through the ICompetitorVisitor callbacks reached from BuildDatabases.
 */
using ValneTix.Common;
using log4net;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class FredExport : ICompetitorVisitor
    {
        public FredExport(Tournament t)
        {
            m_tournament = t;
        }

        public Dictionary<FencingEvent, long> EventMap
        {
            get { return m_eventMap; }
        }

        public Dictionary<FencingClub, int> ClubMap
        {
            get { return m_clubMap; }
        }

        public Dictionary<Person, int> PersonMap
        {
            get { return m_personMap; }
        }

        public Dictionary<Team, int> TeamMap
        {
            get { return m_teamMap; }
        }

        /// <summary>
        /// Call once per instance: events are added with Dictionary.Add and no ContainsKey check,
        /// so a second call throws on duplicate keys.
        /// </summary>
        public void PrepareExportData()
        {
            BuildDatabases();
            AssignNewEventIDs();
        }


        private void BuildDatabases()
        {

            foreach (FencingEvent ev in m_tournament.Events)
            {
                // A started event exports only checked-in competitors; an event not yet started
                // exports everyone entered.
                IEnumerable<Competitor> comps = ev.IsStarted ? ev.CheckedInCompetitors : ev.AllCompetitors;
                foreach (Competitor comp in comps)
                {
                    foreach (EventFencer f in comp.EventFencers)
                    {
                        AddPersonToLists(f.Fencer);
                        AddClubToLists(f.Club1InEvent);
                        AddClubToLists(f.Club2InEvent);
                    }
                    // The visitor callbacks below add a team's clubs and the team itself;
                    // individuals add nothing beyond their fencers.
                    comp.AcceptVisitor(this);
                }
            }
        }

        public object VisitIndividual(Individual ind, params object[] args)
        {
            return null;
        }

        public object VisitTeam(Team t, params object[] args)
        {
            AddClubToLists(t.Club1);
            AddClubToLists(t.Club2);
            AddTeamToLists(t);
            return null;
        }

        private void AddPersonToLists(Person per)
        {
            if (per == null) return;
            if (m_personMap.ContainsKey(per)) return;
            int fredID = per.FredID;
            // A FredID of zero or less counts as missing, so the first such person gets -1, the
            // next -2, and so on; clubs use their own counter the same way.
            if (per.FredID <= 0)
            {
                fredID = m_nextPersonID;
                m_nextPersonID--;
            }
            m_personMap.Add(per, fredID);
        }

        private void AddClubToLists(FencingClub fc)
        {
            if (fc == null) return;
            if (m_clubMap.ContainsKey(fc)) return;
            int fredID = fc.FredID;
            if (fc.FredID <= 0)
            {
                fredID = m_nextClubID;
                m_nextClubID--;
            }
            m_clubMap.Add(fc, fredID);
        }

        private void AddTeamToLists(Team team)
        {
            if (team == null) return;
            if (m_teamMap.ContainsKey(team)) return;
            int fty = team.ExternalID;
            // Teams count down from -100000 instead of -1.
            if (team.ExternalID <= 0)
            {
                fty = m_nextTeamID;
                m_nextTeamID--;
            }
            m_teamMap.Add(team, fty);
        }

        private void AssignNewEventIDs()
        {
            long newID = -1L;
            foreach (FencingEvent ev in m_tournament.Events)
            {
                long evID;
                // ExternalID is text; a value that does not parse as a long or is not positive,
                // such as empty or "0", takes the next of -1, -2, and so on.
                if (!long.TryParse(ev.ExternalID, out evID) || evID <= 0L)
                {
                    evID = newID;
                    newID--;
                } 
                m_eventMap.Add(ev, evID);
            }

        }

        private Tournament m_tournament;
        private Dictionary<FencingEvent, long> m_eventMap = new Dictionary<FencingEvent, long>();
        private Dictionary<FencingClub, int> m_clubMap = new Dictionary<FencingClub, int>();
        private Dictionary<Person, int> m_personMap = new Dictionary<Person, int>();
        private Dictionary<Team, int> m_teamMap = new Dictionary<Team, int>();

        private int m_nextClubID = -1;
        private int m_nextPersonID = -1;
        private int m_nextTeamID = -100000;
    }
}
