/*
 * Computes a team's seeding value as the sum of its three smallest fencer ranks in the event's
 * primary point list, plus the smallest rank divided by 1000 as a tiebreaker. Unranked fencers
 * count as one more than the highest rank value recorded for that list. For example, ranks 4, 0,
 * 10 and 2 with a top value of 20 become 2, 4 and 10, giving 16.002. The result is 0 when there is
 * no primary list, no recorded values, or no fencers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class Top3TeamFormula
    {
        public static float ComputeTeamRank(Team t)
        {
            if (t.ParentEvent.SeedStrategy.PrimaryPointList == null)
                return 0;
            PointList pl = t.ParentEvent.SeedStrategy.PrimaryPointList;
            List<RankValue> rvs = t.ParentEvent.ParentTournament.AllRanks.Where(r => r.PointList == pl).ToList();
            if (rvs.Any())
            {
                float maxRank = 1f + rvs.Max(r => r.Value);
                List<float> ranks = new List<float>();
                foreach (EventFencer f in t.EventFencers)
                {
                    if (f.PrimaryRankInEvent < 0.0001f)
                        ranks.Add(maxRank);
                    else
                        ranks.Add(f.PrimaryRankInEvent);
                }

                ranks.Sort();
                if (ranks.Count > 2)
                    ranks = ranks.Take(3).ToList();

                if (ranks.Any())
                {
                    float rank = ranks.Sum();
                    float tiebreaker = ranks.First() / 1000.0f;
                    return rank + tiebreaker;
                }
            }

            return 0;
        }

        /// <summary>
        /// Team members use their event rank; for anyone else the tournament ranking is looked up,
        /// and any value below 0.0001 is shown as 0.
        /// </summary>
        public static float GetFencerRankForDisplay(Team t, Person per)
        {
            float rank = 0;
            EventFencer f = t.FindTeamMember(per);
            FencingEvent ev = t.ParentEvent;
            if (f == null)
            {
                RankValue r = ev.ParentTournament.GetWeaponRanking(per, ev.Weapon, ev.SeedStrategy.PrimaryPointList);
                if (r != null)
                    rank = r.Value;
            }
            else
            {
                rank = f.PrimaryRankInEvent;
            }

            if (rank < 0.0001f)
                return 0;
            else
                return rank;
        }

    }
}
