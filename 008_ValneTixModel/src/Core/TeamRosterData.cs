/*
 * Builds a seeding roster. For each added team it records the team's points or rank, and for each
 * member a points or rank figure chosen by the event's seed strategy. TeamRosterData derives which
 * figures apply once, in its constructor. Each TeamRosterTeam computes its members' values when it
 * is constructed, so teams already added keep the figures they were given.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    public class TeamRosterData
    {
        /// <summary>
        /// UseFencerPoints and UseFencerRank are both true for the team formula with a primary
        /// point list. In that case TeamRosterTeam takes points, because it tests that flag first.
        /// </summary>
        public TeamRosterData(SeedStrategy strat)
        {
            UseTeamPoints = strat.UsesTeamPoints;
            UseFencerPoints = strat.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula;
            UseFencerRank = strat.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent
                || strat.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge
                || strat.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam
                || strat.PrimaryPointList != null;
        }
        public void AddTeam(Team t)
        {
            // The team figure is TeamPoints when the strategy uses team points and TeamRank
            // otherwise, stored in a single float.
            TeamRosterTeam trt = new TeamRosterTeam(t, (UseTeamPoints ? t.TeamPoints : t.TeamRank), UseFencerRank, UseFencerPoints);
            m_teams.Add(trt);
        }

        public bool UseTeamPoints { get; private set; }
        public bool UseFencerPoints { get; private set; }
        public bool UseFencerRank { get; private set; }

        public IEnumerable<TeamRosterTeam> Teams { get { return m_teams; } }

        private List<TeamRosterTeam> m_teams = new List<TeamRosterTeam>();
    }

    public class TeamRosterTeam
    {
        public TeamRosterTeam(Team t, float rankOrPoints, bool bUseFencerRank, bool bUseFencerPoints)
        {
            Team = t;
            RankOrPoints = rankOrPoints;

            // Each member gets points or a rank, never both, and the other value stays 0. Both
            // values are 0 when neither flag is set.
            foreach(EventFencer f in t.EventFencers)
            {
                float rank = 0f;
                int points = 0;
                if(bUseFencerPoints)
                {
                    points = GetTeamMemberPoints(f, t.ParentEvent);
                }
                else if(bUseFencerRank)
                {
                    rank = GetTeamMemberRank(f, t.ParentEvent);
                }
                m_fencers.Add(new TeamRosterFencer(f, rank, points));
            }
        }

        public Team Team { get; private set; }
        public float RankOrPoints { get; private set; }

        public IEnumerable<TeamRosterFencer> Fencers { get { return m_fencers; } }

        private List<TeamRosterFencer> m_fencers = new List<TeamRosterFencer>();

        /// <summary>
        /// Returns 0 unless the strategy is the team formula. Once the event has started, it uses
        /// the rating and primary rank stored on the event fencer, with the rank truncated to an
        /// int. Before the start it uses the fencer's current weapon rating and tournament ranking,
        /// and counts 0 ranking points when no ranking exists. The event's year is passed to the
        /// formula with these values.
        /// </summary>
        private int GetTeamMemberPoints(EventFencer ef, FencingEvent ev)
        {
            if(ev.SeedStrategy.SeedStratType == SeedStrategyType.SeedByUsfaTeamFormula)
            {
                WeaponRating r;
                if (ev.IsStarted)
                    r = ef.RatingInEvent;
                else
                    r = ef.Fencer.GetWeaponRating(ev.Weapon, ev.Authority);
                int points = 0;
                if (ev.IsStarted)
                    points = (int)ef.PrimaryRankInEvent;
                else
                {
                    RankValue rv = ev.ParentTournament.GetWeaponRanking(ef.Fencer, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
                    if (rv != null)
                        points = (int)rv.Value;
                }
                return UsfaTeamFormula.ComputeFencerPoints(r, points, ev.DateAndTime.Year);
            }
            return 0;
        }
        /// <summary>
        /// Returns the fencer's rank under the matching strategy, or 0 when no strategy matches or
        /// no ranking is found. The other-event case combines final results from one or two earlier
        /// events. A point list uses the stored primary rank once the event has started.
        /// </summary>
        private float GetTeamMemberRank(EventFencer ef, FencingEvent ev)
        {
            if(ev.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTeamRankComputedFromOtherEvent)
            {
                IEnumerable<FinalResult> otherFirst = ev.SeedStrategy.SeedFromEvent.GetFinalResults(GenderMix.Mixed);
                FencingEvent otherEv2 = ev.SeedStrategy.SeedFromEvent2;
                IEnumerable<FinalResult> otherSecond = (otherEv2 != null ? otherEv2.GetFinalResults(GenderMix.Mixed) : null);
                return OtherEventResultTeamFormula.GetFencerRank(ef.Fencer, otherFirst, otherSecond);
            }
            else if(ev.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopVetInEachAge)
            {
                return ef.PrimaryRankInEvent;
            }
            else if(ev.SeedStrategy.SeedStratType == SeedStrategyType.SeedByTopTwoVetsOnTeam)
            {
                return ef.PrimaryRankInEvent;
            }
            else if(ev.SeedStrategy.PrimaryPointList != null)
            {
                if (ev.IsStarted)  //mid-event team changes use primary rank in event since seed strat is by points
                    return ef.PrimaryRankInEvent;
                else
                {
                    RankValue rv = ev.ParentTournament.GetWeaponRanking(ef.Fencer, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
                    if (rv != null)
                        return rv.Value;
                }
            }
            return 0f;
        }
    }

    public class TeamRosterFencer
    {
        public TeamRosterFencer(EventFencer f, float rank, int points)
        {
            Fencer = f;
            Rank = rank;
            Points = points;
        }
        public EventFencer Fencer { get; private set; }
        public float Rank { get; private set; }
        public int Points { get; private set; }
    }
}
