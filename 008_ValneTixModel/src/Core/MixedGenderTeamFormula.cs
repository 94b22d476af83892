/*
 * Computes a mixed team's points from the primary event ranks of its members. It keeps the two
 * lowest ranks among the men and the two lowest among the women, adds those up to four values,
 * then adds the lowest kept rank divided by 1000 as a tiebreaker. An empty team scores 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class MixedGenderTeamFormula
    {
        public static float ComputeTeamPoints(Team t)
        {
          List<float> mens = new List<float>();
          List<float> womens = new List<float>();

          foreach (EventFencer fen in t.EventFencers)
          {
            if (fen.Fencer.IsMale)
              mens.Add(fen.PrimaryRankInEvent);
            else
              womens.Add(fen.PrimaryRankInEvent);
          }

          // Ascending sort, so Take(2) keeps the two lowest ranks. For example, men 3, 7 and 12
          // with woman 5 give [3, 5, 7], and the result is 15 + 0.003 = 15.003.
          mens.Sort();
          womens.Sort();
          if (mens.Count > 2)
            mens = mens.Take(2).ToList();
          if (womens.Count > 2)
            womens = womens.Take(2).ToList();

          List<float> allFencers = new List<float>();
          allFencers.AddRange(mens);
          allFencers.AddRange(womens);
          allFencers.Sort();

          if (allFencers.Any())
          {
            float _rtn = allFencers.Sum(); //team points = sum of the ranks
            float bestRank = allFencers.First() / 1000f; //break ties by the rank of the best member
            return _rtn + bestRank;
          }

          return 0f;
        }
    }
}
