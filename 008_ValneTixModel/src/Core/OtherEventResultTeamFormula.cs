/*
 * Scores a team from its members' final places in other events. With one event, it uses the three
 * lowest places from a single list. With two events, it uses the two lowest men's and the two
 * lowest women's places. Each is summed, plus the lowest place divided by 1000. GetFencerRank
 * gives each member a place, or a fallback of finishers plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class OtherEventResultTeamFormula
    {
        public static float ComputeTeamRank(Team t, FencingEvent otherEvent, FencingEvent otherEvent2)
        {
            // A second event switches to the gender-split formula; otherwise only otherEvent is
            // read.
            if (otherEvent2 != null)
                return ComputeTeamRankFromTwoEvents(t, otherEvent, otherEvent2);

            IEnumerable<FinalResult> otherResults = otherEvent.GetFinalResults(GenderMix.Mixed);
            List<float> myMembers = new List<float>();
            foreach (EventFencer m in t.EventFencers)
            {
                // Passing null as the second list makes an unplaced member fall back to this
                // event's finisher count plus one.
                myMembers.Add(GetFencerRank(m.Fencer, otherResults, null));
            }

            myMembers.Sort();
            // Gender is ignored on this path, so the three lowest places count whoever holds them.
            // For example, places 4, 9, 2 and 15 give 2 + 4 + 9 = 15, plus 0.002, for 15.002.
            if (myMembers.Count > 3)
                myMembers = myMembers.Take(3).ToList();
            if (myMembers.Any())
            {
                float _rtn = myMembers.Sum(); //team points = sum of the ranks
                float bestRank = myMembers.First() / 1000f; //break ties by the rank of the best member
                return _rtn + bestRank;
            }

            return 0;
        }

        /// <summary>
        /// Each member is looked up in both result lists, and the place found is then filed under
        /// the member's gender. Only the two lowest per gender are kept.
        /// </summary>
        private static float ComputeTeamRankFromTwoEvents(Team t, FencingEvent mensEvent, FencingEvent womensEvent)
        {
          IEnumerable<FinalResult> otherResults = mensEvent.GetFinalResults(GenderMix.Mixed);
          IEnumerable<FinalResult> otherResults2 = womensEvent.GetFinalResults(GenderMix.Mixed);
          List<float> mens = new List<float>();
          List<float> womens = new List<float>();
          foreach (EventFencer m in t.EventFencers)
          {
            float rnk = GetFencerRank(m.Fencer, otherResults, otherResults2);
            if (m.Fencer.IsMale)
              mens.Add(rnk);
            else
              womens.Add(rnk);
          }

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

        /// <summary>
        /// Returns 0 when results is null, and 0 sorts ahead of every real place. The first list is
        /// searched before results2.
        /// </summary>
        public static float GetFencerRank(Person f, IEnumerable<FinalResult> results, IEnumerable<FinalResult> results2)
        {
            if (results == null)
                return 0f;

            // SingleOrDefault throws if a person appears in more than one result here. Matching
            // uses the first fencer of each competitor.
            FinalResult fr = results.SingleOrDefault(r => r.Competitor.EventFencers.First().Fencer == f);
            if (fr != null)
            {
                if (!fr.FinalPlace.DidNotFinish)
                    return fr.FinalPlace.Value;
            }

            if (results2 != null)
            {
                fr = results2.SingleOrDefault(r => r.Competitor.EventFencers.First().Fencer == f);
                if (fr != null)
                {
                    if (!fr.FinalPlace.DidNotFinish)
                        return fr.FinalPlace.Value;
                }
            }

            // Unplaced or DidNotFinish fencers get one past the finisher count. Men, or anyone
            // when there is no second list, use the first list. Women use results2. With 30
            // finishers in the first list, an unplaced man scores 31.
            if (results2 == null || f.IsMale)
                return results.Count(r => !r.FinalPlace.DidNotFinish) + 1;

            return results2.Count(r => !r.FinalPlace.DidNotFinish) + 1;
        }
    }
}
