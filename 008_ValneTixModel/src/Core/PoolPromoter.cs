/*
 * Splits a pool round's results into promoted and eliminated competitors and assigns each one an
 * outgoing seed. The constructor wraps every result and every withdrawn competitor in a
 * TempPoolResult, and PromoteNumber does the work. It rebuilds the ranking from the original
 * order, numbers seeds from m_firstSeedNum, shuffles order within each tie and settles ties at the
 * promotion border. A barrage tie is handed to a responder, which can cancel. The CanMoveTie and
 * MoveTie methods then let callers reorder tied neighbours inside the promoted or eliminated list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    public class PoolPromoter
    {
        #region Constructors

        /// <summary>
        /// Copies the incoming results into both m_allResults and m_origResults, so each
        /// PromoteNumber call can start again from the constructor's order. A null round leaves the
        /// withdrawn list empty.
        /// </summary>
        public PoolPromoter(PoolRound round, IEnumerable<PoolResult> allResults, int firstSeedNum)
        {
            m_round = round;
            m_firstSeedNum = firstSeedNum;
            m_allResults = new List<TempPoolResult>();
            foreach (PoolResult res in allResults)
            {
                var temp = new TempPoolResult(res);
                m_allResults.Add(temp);
            }
            m_origResults = new List<TempPoolResult>();
            m_origResults.AddRange(m_allResults);
            m_promoted = new List<TempPoolResult>();
            m_eliminated = new List<TempPoolResult>();
            m_wdx = new List<TempPoolResult>();

            // WDX results:
            if (round != null)
            {
                foreach (Competitor comp in round.WDXComps)
                {
                    var temp = new TempPoolResult(comp);
                    m_wdx.Add(temp);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Counts withdrawn competitors as well as pool results.
        /// </summary>
        public int NumCompetitors => m_allResults.Count + m_wdx.Count;

        public int NumByes => m_firstSeedNum - 1;

        public IEnumerable<TempPoolResult> Promoted => m_promoted;

        public IEnumerable<TempPoolResult> Eliminated => m_eliminated;

        public IEnumerable<TempPoolResult> WDXCompetitors => m_wdx;

        public PoolRound PoolRound => m_round;

        #endregion

        #region Behaviors

        /// <summary>
        /// Returns true when tie-breaking was cancelled and false when Promoted and Eliminated were
        /// rebuilt. It can be called again with a different number, because each call starts from
        /// m_origResults.
        /// </summary>
        public bool PromoteNumber(int num, bool bBarrage, IChangeRoundResponder responder)
        {
            // num is clamped to 0..result count, so promoting 20 of 12 promotes all 12.
            if (num < 0)
            {
                num = 0;
            }
            if (num > m_allResults.Count)
            {
                num = m_allResults.Count;
            }
            m_allResults.Clear();
            m_allResults.AddRange(m_origResults);
            // Seeds are saved before AssignSeeds overwrites them, so a cancelled barrage can put
            // them back.
            var prevSeeds = m_origResults.Select(r => r.SeedOut).ToList();
            AssignSeeds(m_allResults, m_firstSeedNum);
            RandomizeTiedSeeds(m_allResults);
            // A null result means the responder cancelled. Otherwise the result is the promotion
            // count, which a non-barrage tie at the border can raise.
            int? intRes = AdjustTiedSeeds(num, bBarrage, responder);
            if (!intRes.HasValue)
            {
                for (int k = 0; k < m_origResults.Count; k++)
                {
                    m_origResults[k].SeedOut = prevSeeds[k];
                }
                return true;
            }
            num = intRes.Value;
            // The first num entries of the reordered ranking are promoted and the rest are
            // eliminated.
            m_promoted.Clear();
            int i = 0;
            for (; i < num; i++)
            {
                m_promoted.Add(m_allResults[i]);
            }
            m_eliminated.Clear();
            for (; i < m_allResults.Count; i++)
            {
                m_eliminated.Add(m_allResults[i]);
            }

            // Withdrawn competitors are seeded after every ranked result. With first seed 1 and 10
            // results they get seed 11.
            AssignWithdrawnSeeds(m_firstSeedNum + m_promoted.Count + m_eliminated.Count);
            
            return false;
        }

        /// <summary>
        /// Gives each result the seed firstSeed + position and shares a seed between neighbours
        /// that compare equal. Equal results are only detected when they sit next to each other.
        /// With firstSeed 1 and results A &gt; B == C &gt; D, the seeds are 1, 2, 2 (both tied), 4.
        /// The number after a tie skips the shared places.
        /// </summary>
        public static void AssignSeeds(List<TempPoolResult> results, int firstSeed)
        {
            for (int j = 0; j < results.Count; j++)
            {
                TempPoolResult res = results[j];
                // A longer tie carries the first member's value forward. Each new member also
                // re-marks its predecessor as tied.
                if ((j != 0) &&
                   (res.CompareTo(results[j - 1]) == 0))
                {
                    TempPoolResult prevRes = results[j - 1];
                    res.SeedOut = new Seed(prevRes.SeedOut.Value, true);
                    prevRes.SeedOut = new Seed(res.SeedOut);
                }
                else
                {
                    res.SeedOut = new Seed(firstSeed + j, false);
                }
            }
        }

        private void AssignWithdrawnSeeds(int seedNum)
        {
            // The withdrawn competitors share one tied seed only when there are two or more of
            // them.
            bool bTie = (m_wdx.Count() > 1);
            foreach (TempPoolResult res in m_wdx)
            {
                // In round 1 a withdrawal is recorded as DNF instead of a seed number.
                if (m_round.RoundNum == 1)
                {
                    res.SeedOut = new Seed("DNF");
                }
                else
                {
                    res.SeedOut = new Seed(seedNum, bTie);
                }
            }
        }

        /// <summary>
        /// Works out the final promotion count and may reorder m_allResults. Without a barrage,
        /// everyone tied with the last promoted place goes through. With a barrage, the responder
        /// picks who among the tied competitors fills the remaining places.
        /// </summary>
        private int? AdjustTiedSeeds(int numToPromote, bool bBarrage, IChangeRoundResponder responder)
        {
            if ((numToPromote < 1) ||
               (numToPromote >= m_allResults.Count))
            {
                // If we're promoting everyone, or nobody, don't bother checking
                return numToPromote;
            }
            // With seeds 1,2,3,3,3,6 and numToPromote 3, the border seed is 3 and the two later 3s
            // raise the count to 5.
            if (!bBarrage)
            {
                // Expand the range to include all people fenced off properly
                Seed borderSeed = m_allResults[numToPromote - 1].SeedOut;
                for (int j = numToPromote; j < m_allResults.Count; j++)
                {
                    if (borderSeed.CompareTo(m_allResults[j].SeedOut) == 0)
                    {
                        numToPromote++;
                    }
                }
            }
            else 
            {
                // first find the competitors on the border:
                Seed plusSeed = m_allResults.ElementAt(numToPromote - 1).SeedOut;
                // minusSeed is the first competitor below the cut. A tie exists only if it shares
                // the border seed value.
                Seed minusSeed = m_allResults.ElementAt(numToPromote).SeedOut;
                if (plusSeed.Value == minusSeed.Value)
                {
                    // There's a tie at the border, so that needs fixing...
                    var tiedList = new List<TempPoolResult>();
                    foreach (TempPoolResult temp in m_allResults)
                    {
                        if (temp.SeedOut.Value == plusSeed.Value)
                        {
                            tiedList.Add(temp);
                        }
                    }
                    if (tiedList.Count > 1)
                    {
                        // TempPoolResults are sorted, so index [0] should have the best seed,
                        // this would be the index in m_allResults, even though in the middle of tiedList
                        int numBeforeTie = m_allResults.ElementAt(0).SeedOut.Value - 1;
                        // This is how many tied competitors fit inside the cut. With first seed 1,
                        // seeds 1,2,3,3,3,6 and numToPromote 4: numBeforeTie is 0, the value is
                        // 0+4+1-3 = 2, so two of the three tied at 3 go through.
                        int numToPromoteCandidate = numBeforeTie + numToPromote + 1 - plusSeed.Value;
                        // With no responder, promList is null and the barrage counts as cancelled.
                        var promList = responder?.BreakTieAtFixedPoolPromotion(tiedList, numToPromote, numToPromoteCandidate, m_round);
                        if (promList is null ||
                           promList.Count != numToPromoteCandidate)
                        {
                            return null;  // indicates cancellation
                        }
                        // A single promoted competitor is no longer tied with anyone and keeps its
                        // seed value untied. Promoted groups of two or more keep their shared tied
                        // seed.
                        if (promList.Count == 1)
                        {
                            promList[0].SeedOut = new Seed(promList[0].SeedOut.Value, false);
                        }
                        var elimList = new List<TempPoolResult>(tiedList.Except(promList));
                        foreach (TempPoolResult temp in elimList)
                        {
                            // Eliminated tied competitors move to the first place below the cut.
                            // In the example above that is 0+4+1 = 5, marked tied only if two or
                            // more share it.
                            temp.SeedOut = new Seed(numBeforeTie + numToPromote + 1, (elimList.Count > 1));
                        }
                        // The list is rebuilt as better seeds, promoted, eliminated, then the
                        // rest. Skipping by the tie's size assumes the tied entries sit together.
                        var resultList = new List<TempPoolResult>();
                        {
                            int index = 0;
                            while ((index < m_allResults.Count) &&
                                   (m_allResults[index].SeedOut.Value < plusSeed.Value))
                            {
                                resultList.Add(m_allResults[index]);
                                index++;
                            }
                            resultList.AddRange(promList);
                            index += promList.Count;
                            resultList.AddRange(elimList);
                            index += elimList.Count;
                            while (index < m_allResults.Count)
                            {
                                resultList.Add(m_allResults[index]);
                                index++;
                            }
                            m_allResults.Clear();
                            m_allResults.AddRange(resultList);
                        }
                    }
                }
            }
            // In the barrage branch the count is unchanged, because the tie was settled by
            // reordering.
            return numToPromote;
        }

        /// <summary>
        /// Walks runs of adjacent equal seeds and shuffles each run, so tied competitors are not
        /// split in list order.
        /// </summary>
        private static void RandomizeTiedSeeds(List<TempPoolResult> results)
        {
            int firstTied = 0;
            int numTied = 0;
            int i = 0;
            while (i < results.Count)
            {
                if (results[i].SeedOut.CompareTo(results[firstTied].SeedOut) == 0)
                {
                    numTied++;
                    i++;
                }
                else
                {
                    // i is not advanced here, so on the next pass the new run's first element
                    // compares equal to itself and numTied becomes 1.
                    RandomizeRange(results, firstTied, numTied);
                    numTied = 0;
                    firstTied = i;
                }
            }
            RandomizeRange(results, firstTied, numTied);
        }

        /// <summary>
        /// A competitor can move up only within its own list, past a neighbour with the same seed
        /// value. Withdrawn and DNF entries never move, so moves never cross the promotion cut.
        /// </summary>
        public bool CanMoveTieUp(TempPoolResult res)
        {
            if (m_wdx.Contains(res))
            {
                return false;
            }
            if (res.SeedOut.DidNotFinish)
            {
                return false;
            }
            List<TempPoolResult> list;
            // Anything not in the promoted list is looked up in the eliminated list.
            if (m_promoted.Contains(res))
            {
                list = m_promoted;
            }
            else
            {
                list = m_eliminated;
            }
            int index = list.IndexOf(res);
            if (index == 0)
            {
                return false;
            }
            TempPoolResult tempRes = list[index - 1];
            return res.SeedOut.Value == tempRes.SeedOut.Value;
        }

        public bool CanMoveTieDown(TempPoolResult res)
        {
            if (m_wdx.Contains(res))
            {
                return false;
            }
            if (res.SeedOut.DidNotFinish)
            {
                return false;
            }
            List<TempPoolResult> list;
            if (m_promoted.Contains(res))
            {
                list = m_promoted;
            }
            else
            {
                list = m_eliminated;
            }
            int index = list.IndexOf(res);
            if (index == (list.Count - 1))
            {
                return false;
            }
            TempPoolResult tempRes = list[index + 1];
            return res.SeedOut.Value == tempRes.SeedOut.Value;
        }

        /// <summary>
        /// Precondition: CanMoveTieUp returned true. Only the list order changes, and seeds stay as
        /// they are.
        /// </summary>
        public void MoveTieUp(TempPoolResult res)
        {
            List<TempPoolResult> list;
            if (m_promoted.Contains(res))
            {
                list = m_promoted;
            }
            else
            {
                list = m_eliminated;
            }
            int index = list.IndexOf(res);
            TempPoolResult tempRes = list[index];
            list[index] = list[index - 1];
            list[index - 1] = tempRes;
        }

        /// <summary>
        /// Precondition: CanMoveTieDown returned true. This is the mirror of MoveTieUp.
        /// </summary>
        public void MoveTieDown(TempPoolResult res)
        {
            List<TempPoolResult> list;
            if (m_promoted.Contains(res))
            {
                list = m_promoted;
            }
            else
            {
                list = m_eliminated;
            }
            int index = list.IndexOf(res);
            TempPoolResult tempRes = list[index];
            list[index] = list[index + 1];
            list[index + 1] = tempRes;
        }

        private static void RandomizeRange(List<TempPoolResult> list, int startIndex, int numSame)
        {
            if (numSame < 2)
            {
                return;
            }
            // Each position in the run is swapped with a random later (or the same) position in
            // the run, so only the order among equals changes.
            for (int i = startIndex; i < (startIndex + numSame); i++)
            {
                int j = RandomNumber.Next(startIndex + numSame - i) + i;
                if (j != i)
                {
                    TempPoolResult res = list[i];
                    list[i] = list[j];
                    list[j] = res;
                }
            }
        }

        #endregion

        #region Fields

        private PoolRound m_round;
        /// <summary>
        /// The ranking in constructor order, kept so each PromoteNumber call starts again from it.
        /// </summary>
        private List<TempPoolResult> m_origResults;
        private int m_firstSeedNum;
        /// <summary>
        /// The working ranking, reordered by shuffling and barrage resolution.
        /// </summary>
        private List<TempPoolResult> m_allResults;
        private List<TempPoolResult> m_promoted;
        private List<TempPoolResult> m_eliminated;
        private List<TempPoolResult> m_wdx;

        #endregion
    }
}
