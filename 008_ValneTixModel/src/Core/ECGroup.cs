/*
 * Decides whether a group of fencers meets the conditions for awarding ratings, and maps finishing
 * places to awarded letters. Both checks first confirm a minimum head count. They then turn the
 * kept competitors' event ratings into letters and consume those letters from one shared list
 * through FindRatings, so a fencer satisfies at most one requirement. AreRequiredFencersPresent
 * tests the whole field against per-letter counts, while DidRatedFencersPlace tests successive
 * place windows. Requirements and awards must be added before either check or GetAwardedRating is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class ECGroup
    {
        public ECGroup(string name, int minFencers, bool ageRestricted)
        {
            m_name = name;
            m_minFencers = minFencers;
            m_ageRestricted = ageRestricted;
        }


        /// <summary>
        /// Maps 'A' to index 0 through 'E' to 4; any other character, lowercase included, is
        /// ignored, and a second call for the same letter replaces the earlier count.
        /// </summary>
        public void AddRatedFencerRequirement(char rating, int numReq)
        {
            int n = "ABCDE".IndexOf(rating);
            if (n >= 0 && n < m_ratedReqs.Length) {
                m_ratedReqs[n] = numReq;
            }
        }


        public void AddFinishRequirement(ECFinishRequirement finReq)
        {
            m_finishReqs.Add(finReq);
        }


        /// <summary>
        /// Awards are searched in the order added, so where ranges overlap the earliest added award
        /// decides the letter.
        /// </summary>
        public void AddRatingAward(int start, int end, char rating)
        {
            m_awards.Add(new ECAward(start, end, rating));
        }

        public string Name {
            get { return m_name; }
        }

        public bool AgeRestricted {
            get { return m_ageRestricted; }
        }


        /// <summary>
        /// Grab the proper rating for a given place in this group.
        /// </summary>
        public char GetAwardedRating(int place)
        {
            foreach (ECAward award in m_awards)
            {
                if (award.StartPlace <= place && place <= award.EndPlace)
                {
                    return award.RatingLetter;
                }
            }
            return 'U';        // Unrated
        }


        /// <summary>
        /// Checks to ensure that the top N required people are present in this group.  (I.e. Pool of 6, need 5 classified people.)
        /// </summary>
        public bool AreRequiredFencersPresent(IEnumerable<Competitor> indList, IEnumerable<Competitor> excluded,
            IEnumerable<Competitor> withdrew, bool bBlackCardsAffectRatings, bool bBlackCardsAffectNum, bool bWithdrawsAffectRatings, bool bWithdrawsAffectNum)
        {
            if (!AreMinNumberOfFencersPresent(indList, excluded, withdrew, bBlackCardsAffectNum, bWithdrawsAffectNum))
            {
                return false;
            }

            List<char> rList = new List<char>();
            // Each entry is cast to Individual, so a competitor of another type in indList throws
            // InvalidCastException.
            foreach (Individual p in indList)
            {
                // A fencer is left out of the rating pool only when the matching flag is set and
                // it appears in that collection; otherwise its letter counts.
                if (!bBlackCardsAffectRatings || !excluded.Contains(p))
                {
                    if (!bWithdrawsAffectRatings || !withdrew.Contains(p))
                    {
                        rList.Add(LetterRatingFactory.GetLetterFromRating(p.RatingInEvent));
                    }
                }
            }

            // c walks 'A' to 'E' alongside the array index; because rList is shared, letters
            // consumed for A are gone when B is checked, and a zero count passes at once.
            char c = 'A';
            foreach (int t in m_ratedReqs)
            {
                if (!FindRatings(c, t, rList))
                {
                    return false;
                }
                c++;
            }
            return true;
        }

        /// <summary>
        /// Checks to ensure that specific ratings placed, for this group.
        /// </summary>
        public bool DidRatedFencersPlace(IEnumerable<Competitor> indList, IEnumerable<Competitor> excluded,
            IEnumerable<Competitor> withdrew, bool bBlackCardsAffectRatings, bool bBlackCardsAffectNum, bool bWithdrawsAffectRatings, bool bWithdrawsAffectNum)
        {
            if (!AreMinNumberOfFencersPresent(indList, excluded, withdrew, bBlackCardsAffectNum, bWithdrawsAffectNum))
            {
                return false;
            }

            // Windows run back to back: a requirement with Top 4 reads indices 0–3, the next with
            // Top 8 reads indices 4–7, and rList keeps any letters the earlier check left unused.
            int startAfter = 0;
            List<char> rList = new List<char>();
            foreach (ECFinishRequirement finReq in m_finishReqs)
            {
                // Gather the ratings that finished in the correct range
                for (int c = startAfter; c < finReq.Top; c++)
                {
                    // indList order is taken as finishing order; positions past its end are
                    // skipped, so a short list just yields fewer letters.
                    if (c < indList.Count())
                    {
                        Individual p = (Individual) indList.ElementAt(c);
                        if (!bBlackCardsAffectRatings || !excluded.Contains(p))
                        {
                            if (!bWithdrawsAffectRatings || !withdrew.Contains(p))
                            {
                                rList.Add(LetterRatingFactory.GetLetterFromRating(p.RatingInEvent));
                            }
                        }
                    }
                }
                startAfter = finReq.Top;

                // Check them off
                for (char rat = 'A'; rat <= 'E'; rat++)
                {
                    int required = finReq.GetNumRatingsRequired(rat);
                    if (required <= 0) continue;
                    if (!FindRatings(rat, required, rList)) return false;
                }
            }

            return true;
        }


        private bool AreMinNumberOfFencersPresent(IEnumerable<Competitor> indList, IEnumerable<Competitor> excluded,
            IEnumerable<Competitor> withdrew, bool bBlackCardsAffectNum, bool bWithdrawsAffectNum)
        {
            // Subtracts the whole size of each flagged collection; e.g. 6 listed, 1 excluded with
            // bBlackCardsAffectNum set and a minimum of 5 gives 5, which passes.
            int num = indList.Count();
            if (bBlackCardsAffectNum) {
                num -= excluded.Count();
            }
            if (bWithdrawsAffectNum) {
                num -= withdrew.Count();
            }
            if (num < m_minFencers)
                return false;
            return true;
        }

        private static bool FindRatings(char rating, int numToFind, List<char> ratingList)
        {
            // Removes one matching letter per pass; when none is left the target moves one letter
            // toward 'A', so needing 2 'B' from [A, C, B] takes the B, then the A, and returns
            // true.
            while (numToFind != 0)
            {
                bool bFoundRating = false;
                for (int i = 0; i < ratingList.Count; i++)
                {
                    if (ratingList[i] == rating)
                    {
                        numToFind--;
                        ratingList.RemoveAt(i);
                        bFoundRating = true;
                        break;
                    }
                }

                if (!bFoundRating)
                {
                    if (rating == 'A')
                        return false;        // Exhausted all possibilities
                    rating--;
                }
            }
            return true;
        }


        #region Data
        readonly string m_name;
        readonly bool m_ageRestricted;

        // This is how many must be present for the results of a pool to be valid
        readonly int m_minFencers;

        // The index is the letter A - E, the value is the number required of that rating
        private int[] m_ratedReqs = new int[5];

        // Finish requirements, checked in order of their top place
        private List<ECFinishRequirement> m_finishReqs = new List<ECFinishRequirement>();

        // Rating, Min place in group, Max place in the group
        private List<ECAward> m_awards = new List<ECAward>();
        #endregion
    }
}
