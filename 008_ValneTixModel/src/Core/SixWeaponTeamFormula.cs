/*
 * Scores a six-weapon team by summing up to six member ranks, plus the lowest rank divided by
 * 1000. Each member's rank comes from the individual event of the same tournament with the
 * member's weapon, gender and the team's age limit. Finished events give final places; running
 * events give current standings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class SixWeaponTeamFormula
    {
        public static float ComputeTeamRank(Team t)
        {
            List<float> teamMems = new List<float>();
            foreach (EventFencer m in t.EventFencers)
            {
                float rank = GetFencerRank(t, m.Fencer, m.WeaponOrReserve);
                // Members with rank 0 are dropped: no person, no weapon code, no matching event,
                // missing results, or not yet placed.
                if (rank > 0)
                    teamMems.Add(rank);
            }

            teamMems.Sort();
            // The six lowest ranks count. For example, 2, 3, 5, 8, 10, 14 and 20 keep the first
            // six: 42 + 0.002 = 42.002.
            if (teamMems.Count > 6)
                teamMems = teamMems.Take(6).ToList();
            if (teamMems.Any())
            {
                float _rtn = teamMems.Sum(); //team points = sum of the ranks
                float bestRank = teamMems.First() / 1000f; //break ties by the rank of the best member
                return _rtn + bestRank;
            }

            return 0;
        }

        public static float GetFencerRank(Team t, Person fen, string weaponCode)
        {
            if (fen == null || string.IsNullOrEmpty(weaponCode))
                return 0f;

            AgeLimit age = t.ParentEvent.AgeLimit;
            GenderMix gender = fen.IsMale ? GenderMix.Mens : GenderMix.Womens;

            // Any code other than "F" or "S" is treated as epee.
            Weapon weap = Weapon.Epee;
            if (weaponCode == "F")
                weap = Weapon.Foil;
            else if (weaponCode == "S")
                weap = Weapon.Saber;

            // Takes the first individual event whose age limit matches by reference equality.
            FencingEvent ev = t.ParentEvent.ParentTournament.Events.FirstOrDefault(e => e.Type == EventType.Individual && e.Weapon == weap && e.AgeLimit == age && e.GenderMix == gender);
            if (ev == null)
                return 0f;

            // In a finished event, a fencer without a result scores one past the result count. No
            // DidNotFinish check is made here.
            if (ev.IsFinished)
            {
                IEnumerable<FinalResult> individResults = ev.GetFinalResults(gender);
                if (individResults == null)
                    return 0f;

                FinalResult otherResult = individResults.SingleOrDefault(r => r.Competitor.EventFencers.First().Fencer == fen);
                if (otherResult != null)
                {
                    Seed p = otherResult.FinalPlace;
                    return p.Value;
                }

                return individResults.Count() + 1;
            }
            else
            {
                // While the event runs, a fencer not yet in the results so far falls through to 0
                // and is left out of the team total.
                IEnumerable<Tuple<Competitor, Seed, WDXReason?, bool>> individResults = ev.CurrentRound.GetResultsSoFar();
                if (individResults == null)
                    return 0f;

                Tuple<Competitor, Seed, WDXReason?, bool> otherResult = individResults.SingleOrDefault(r => r.Item1.EventFencers.First().Fencer == fen);
                if (otherResult != null)
                {
                    Seed p = otherResult.Item2;
                    return p.Value;
                }
            }

            return 0f;
        }
    }
}
