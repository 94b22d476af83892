using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using Iesi.Collections.Generic;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Round for dual meets between two teams.  The round holds one 9-bout match for each weapon being fenced,
    /// and the winner is the team with a majority of the bout victories.
    /// </summary>
    public class DualMeetRound : Round
    {
        private Team m_team1;
        private Team m_team2;
        private int m_homeTimeouts;
        private int m_awayTimeouts;
        private bool m_bHomeAccepted;
        private bool m_bAwayAccepted;
        private bool m_bTeam1IsHome; // True if team1 is supposed to be considered "home", mostly for displaying purposes

        // The matches for the round, one per weapon being fenced (null if the weapon isn't fenced)
        private DualMeetMatch m_foilMatch;
        private DualMeetMatch m_epeeMatch;
        private DualMeetMatch m_saberMatch;

        /// <summary>
        /// Protected ctor required by NHibernate
        /// </summary>
        [UsedImplicitly]
        protected DualMeetRound()
            : base()
        {
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="ev">Parent event</param>
        /// <param name="roundNum">Round number</param>
        /// <param name="seeds">Seeds from previous round</param>
        public DualMeetRound(FencingEvent ev, int roundNum, IDictionary<Competitor, Seed> seeds)
            : base(ev, roundNum, seeds)
        {
        }

        public override object AcceptVisitor(IRoundVisitor visitor, params object[] args)
        {
            return visitor.VisitDualMeetRound(this, args);
        }

        public override RoundFormat GetRoundFormat(bool bIncludeActual)
        {
            return null;
        }

        public override bool IsLastRound
        {
            get { return true; }
        }

        public override RoundType RoundType
        {
            get { return RoundType.DualMeet; }
        }

        public override bool HasScores
        {
            get { return true; }
        }

        public override bool HasStrips
        {
            get
            {
                // Does at least one of the matches have a strip number?
                return m_foilMatch != null && !string.IsNullOrEmpty(m_foilMatch.StripNum)
                    || m_epeeMatch != null && !string.IsNullOrEmpty(m_epeeMatch.StripNum)
                    || m_saberMatch != null && !string.IsNullOrEmpty(m_saberMatch.StripNum);
            }
        }

        public override bool HasResultsSoFar
        {
            get { return false; }
        }

        public override IEnumerable<Referee> GetUsedReferees()
        {
            List<Referee> ret = new List<Referee>();
            // Contains keeps a referee used on several weapons from appearing more than once, in
            // foil, epee, saber order.
            if (m_foilMatch != null && m_foilMatch.Referee != null && !ret.Contains(m_foilMatch.Referee))
            {
                ret.Add(m_foilMatch.Referee);
            }
            if (m_epeeMatch != null && m_epeeMatch.Referee != null && !ret.Contains(m_epeeMatch.Referee))
            {
                ret.Add(m_epeeMatch.Referee);
            }
            if (m_saberMatch != null && m_saberMatch.Referee != null && !ret.Contains(m_saberMatch.Referee))
            {
                ret.Add(m_saberMatch.Referee);
            }

            return ret;
        }

        public override Dictionary<Competitor, Tuple<string, DateTime?, int>> GetStripAssignments()
        {
            // Nothing (strips are assigned to the matches)
            return new Dictionary<Competitor, Tuple<string, DateTime?, int>>();
        }

        public override IEnumerable<TeamMatch> GetMatchesForTeam(Team t)
        {
            // Nothing, this round has its own matches internally
            return new List<TeamMatch>();
        }

        public override bool CanBeFinished
        {
            // Only if there's a winner is the round valid to be finished
            get
            {
                // A 0 from DetermineWinner means neither side can finish the round, including a
                // 9-9 two-weapon tie on equal touches.
                return HomeIsWinner || AwayIsWinner;
            }
        }

        public override bool IsSetupMode
        {
            // Can't be edited
            get
            {
                return false;
            }
        }

        public override bool StartRound(NewRoundParams nrp, IEnumerable<Referee> prevRoundRefs, IChangeRoundResponder resp)
        {
            // Check number of competitors--since it's a dual meet, there must be exactly two teams
            IEnumerable<Competitor> comps = m_event.GetActiveCompetitors(RoundNum, bSkipByes:true);
            // Byes going to the next round are subtracted, so exactly two non-bye teams must
            // remain.
            if (comps.Count() - nrp.NumByesToNextRound != 2)
            {
                resp.OnBadNumberOfDualMeetCompetitors();
                return false;
            }

            // First and Last follow the enumeration order of the active competitors; team 1 always
            // starts as home until the responder or the Team1IsHome setter changes it.
            m_team1 = (Team)comps.First();
            m_team2 = (Team)comps.Last();
            m_bTeam1IsHome = true;
            // The responder may cancel setup; in that case referees are not added and the change
            // time is not touched.
            if (!resp.OnSetupDualMeetRound(this))
            {
                return false;
            }

            AddReferees(prevRoundRefs);
            m_lastChange = DateTime.UtcNow;
            return true;
        }

        public override IDictionary<Competitor, Seed> FinishRound(IChangeRoundResponder responder, out int numToBarrage)
        {
            // We're done, either the home team has won or the away team has
            numToBarrage = 0;
            IDictionary<Competitor, Seed> results = new Dictionary<Competitor, Seed>();
            // Winner gets seed 1 and loser seed 2. Callers are expected to check CanBeFinished
            // first, because without a winner the home team falls into the else branch and is
            // placed second.
            if (HomeIsWinner)
            {
                results.Add(HomeTeam, new Seed(1));
                results.Add(AwayTeam, new Seed(2));
            }
            else
            {
                results.Add(AwayTeam, new Seed(1));
                results.Add(HomeTeam, new Seed(2));
            }

            // Both acceptance flags are cleared so a finished round does not carry old sign-offs.
            m_bAwayAccepted = false;
            m_bHomeAccepted = false;
            // The end time is local time, while the change stamps use UTC.
            m_endTime = DateTime.Now;
            m_bFinished = true;
            m_lastChange = DateTime.UtcNow;
            return results;
        }

        public virtual Team Team1 { get { return m_team1; } }
        public virtual Team Team2 { get { return m_team2; } }

        public virtual Team HomeTeam { get { return m_bTeam1IsHome ? m_team1 : m_team2; } }
        public virtual Team AwayTeam { get { return m_bTeam1IsHome ? m_team2 : m_team1; } }

        public virtual bool Team1IsHome 
        { 
            get 
            { 
                return m_bTeam1IsHome;
            }

            set 
            {
                if (m_bTeam1IsHome != value)
                {
                    m_bTeam1IsHome = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        public virtual int HomeTimeouts 
        { 
            get 
            {
                return m_homeTimeouts;
            }

            set 
            { 
                if (m_homeTimeouts != value)
                {
                    m_homeTimeouts = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        public virtual int AwayTimeouts
        {
            get
            {
                return m_awayTimeouts;
            }

            set
            {
                if (m_awayTimeouts != value)
                {
                    m_awayTimeouts = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        public virtual bool HomeAccepted 
        { 
            get 
            {
                return m_bHomeAccepted;
            }

            set 
            { 
                if (m_bHomeAccepted != value)
                {
                    m_bHomeAccepted = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

        public virtual bool AwayAccepted
        {
            get
            {
                return m_bAwayAccepted;
            }

            set
            {
                if (m_bAwayAccepted != value)
                {
                    m_bAwayAccepted = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }
        
        /// <summary>
        /// Total number of victories for Home team across all matches
        /// </summary>
        public virtual int NumHomeVictories
        {
            get
            {
                return (m_foilMatch == null ? 0 : m_foilMatch.NumHomeVictories)
                    + (m_epeeMatch == null ? 0 : m_epeeMatch.NumHomeVictories)
                    + (m_saberMatch == null ? 0 : m_saberMatch.NumHomeVictories);
            }
        }

        /// <summary>
        /// Total number of victories for Away team across all matches
        /// </summary>
        public virtual int NumAwayVictories
        {
            get
            {
                return (m_foilMatch == null ? 0 : m_foilMatch.NumAwayVictories)
                    + (m_epeeMatch == null ? 0 : m_epeeMatch.NumAwayVictories)
                    + (m_saberMatch == null ? 0 : m_saberMatch.NumAwayVictories);
            }
        }

        public virtual bool HomeIsWinner 
        {
            get
            {
                // Recomputed on every read from the current bout scores, so it can flip while
                // scores are still being edited.
                return DetermineWinner() < 0;
            }
        }

        public virtual bool AwayIsWinner
        {
            get
            {
                return DetermineWinner() > 0;
            }
        }
        
        public virtual int HomeIndicator
        {
            get
            {
                int home = 0;
                if (m_foilMatch != null)
                {
                    home += m_foilMatch.HomeIndicator;
                }
                if (m_epeeMatch != null)
                {
                    home += m_epeeMatch.HomeIndicator;
                }
                if (m_saberMatch != null)
                {
                    home += m_saberMatch.HomeIndicator;
                }
                return home;
            }
        }

        public virtual int AwayIndicator
        {
            get
            {
                int away = 0;
                if (m_foilMatch != null)
                {
                    away += m_foilMatch.AwayIndicator;
                }
                if (m_epeeMatch != null)
                {
                    away += m_epeeMatch.AwayIndicator;
                }
                if (m_saberMatch != null)
                {
                    away += m_saberMatch.AwayIndicator;
                }
                return away;
            }
        }

        /// <summary>
        /// Returns the round victories (i.e., victories in the corresponding bout in each weapon)
        /// </summary>
        /// <param name="roundNum">1-based round number</param>
        /// <param name="vHome">On exit, the victories by the home team</param>
        /// <param name="vAway">On exit, the victories by the away team</param>
        public virtual void GetNumRoundVictories(int roundNum, out int vHome, out int vAway)
        {
            vHome = 0;
            vAway = 0;
            // Each round number covers three consecutive encounters: round 1 is encounters 0-2,
            // round 2 is 3-5, round 3 is 6-8. ElementAt throws if a match has fewer encounters
            // than that.
            int encNum = (roundNum - 1) * 3;
            for (int i = encNum; i < encNum + 3; i++)
            {
                if (m_foilMatch != null)
                {
                    DualMeetEncounter enc = m_foilMatch.Encounters.ElementAt(i);
                    // Unlike the match totals, this does not check Completed, so a bout counts as
                    // soon as one side's score shows a victory.
                    if (enc.HomeScore.Victory)
                    {
                        ++vHome;
                    }
                    else if (enc.AwayScore.Victory)
                    {
                        ++vAway;
                    }
                }

                if (m_epeeMatch != null)
                {
                    DualMeetEncounter enc = m_epeeMatch.Encounters.ElementAt(i);
                    if (enc.HomeScore.Victory)
                    {
                        ++vHome;
                    }
                    else if (enc.AwayScore.Victory)
                    {
                        ++vAway;
                    }
                }

                if (m_saberMatch != null)
                {
                    DualMeetEncounter enc = m_saberMatch.Encounters.ElementAt(i);
                    if (enc.HomeScore.Victory)
                    {
                        ++vHome;
                    }
                    else if (enc.AwayScore.Victory)
                    {
                        ++vAway;
                    }
                }
            }
        }

        public virtual int NumWeapons
        {
            get
            {
                return (m_foilMatch == null ? 0 : 1)
                    + (m_epeeMatch == null ? 0 : 1)
                    + (m_saberMatch == null ? 0 : 1);
            }
        }

        public virtual DualMeetMatch FoilMatch { get { return m_foilMatch; } }
        public virtual DualMeetMatch EpeeMatch { get { return m_epeeMatch; } }
        public virtual DualMeetMatch SaberMatch { get { return m_saberMatch; } }

        public virtual void SetMatches(DualMeetMatch foil, DualMeetMatch epee, DualMeetMatch saber)
        {
            m_foilMatch = foil;
            m_epeeMatch = epee;
            m_saberMatch = saber;
            m_lastChange = DateTime.UtcNow;
        }

        public override bool IsRefInUse(Referee r)
        {
            if (m_foilMatch != null && m_foilMatch.Referee == r)
            {
                return true;
            }
            if (m_epeeMatch != null && m_epeeMatch.Referee == r)
            {
                return true;
            }
            if (m_saberMatch != null && m_saberMatch.Referee == r)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines the winner of the round based on current data
        /// </summary>
        /// <returns>Negative if home, 0 if tie (no decision), positive if away</returns>
        private int DetermineWinner()
        {
            // A strict majority of all bouts fenced: with 3 weapons 27/2+1 = 14, with 2 weapons
            // 18/2+1 = 10, with 1 weapon 9/2+1 = 5. With no weapons set, half is 1 and nobody can
            // reach it.
            int half = NumWeapons * 9 / 2 + 1;
            int home = NumHomeVictories;
            if (home >= half)
            {
                return -1;
            }
            int away = NumAwayVictories;
            if (away >= half)
            {
                return +1;
            }

            // Only two weapons can end level on bouts (9-9); with one or three the bout count is
            // odd, so a finished match always has a majority.
            if (NumWeapons == 2)
            {
                // On 2 weapons, all victories are equal--there's no presumption about how many are needed to
                // put you over halfway for the match.  This could result in a tie (i.e., 9 victories for each team).
                if (home == 9 && away == 9)
                {
                    // Use touches scored combined for both weapons
                    int index1 = HomeIndicator;
                    int index2 = AwayIndicator;
                    // Positive when away scored more touches, so the sign matches the return
                    // convention; equal touches give 0, which leaves the round without a winner.
                    int result = index2 - index1;
                    return result;
                }
            }

            return 0;
        }

        /// <summary>
        /// No pool results in a team match
        /// </summary>
        public override IEnumerable<PoolResult> GetPoolResults() { return null; }

        /// <summary>
        /// Overridden to look inside our matches for the last change
        /// </summary>
        public override DateTime LastChange
        {
            get
            {
                // Start with our last-change date
                DateTime ret = base.LastChange;

                // Look at the matches for the latest dates
                if (m_foilMatch != null && m_foilMatch.LastChange > ret)
                {
                    ret = m_foilMatch.LastChange;
                }
                if (m_epeeMatch != null && m_epeeMatch.LastChange > ret)
                {
                    ret = m_epeeMatch.LastChange;
                }
                if (m_saberMatch != null && m_saberMatch.LastChange > ret)
                {
                    ret = m_saberMatch.LastChange;
                }

                return ret;
            }
        }
    }
}
