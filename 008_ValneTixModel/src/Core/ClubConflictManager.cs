/*
 * Applies club affiliation rules when competitors are placed into the pools of a pool round. The
 * base class receives club tallies through GetCompetitorCountsByItem, which copies
 * AffiliationCounter's counts into an IAffiliation-keyed dictionary, and IsConflict checks a
 * candidate against the per-club MaxPerPool returned by GetItemStats. The flag set at construction
 * decides in each check whether a competitor's second club counts alongside the first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public class ClubConflictManager : ConflictManagerBase
    {
        /// <summary>
        /// When true, Club2 is treated as an affiliation in counts, member lists and conflict
        /// tests.
        /// </summary>
        private bool m_bIncludeClub2;

        public ClubConflictManager(PoolRound round, int priority, bool bIncludeClub2)
            : base(StringRepository.GetString(StringCode.Club), round, priority)
        {
            m_bIncludeClub2 = bIncludeClub2;
        }

        protected override Dictionary<IAffiliation, int> GetCompetitorCountsByItem(IEnumerable<Competitor> allComps)
        {
            Dictionary<IAffiliation, int> dict = new Dictionary<IAffiliation, int>();

            Dictionary<FencingClub, int> clubDict = AffiliationCounter.GetClubCounts(allComps, m_bIncludeClub2);

            // Plain copy: the keys are already unique from GetClubCounts, so Add never meets a
            // duplicate.
            foreach (KeyValuePair<FencingClub, int> pair in clubDict)
            {
                dict.Add(pair.Key, pair.Value);
            }

            return dict;
        }

        public override int GetAffiliationCountInPool(IAffiliation item, TemporaryPool pool)
        {

            // null check
            FencingClub club = item as FencingClub;
            // Affiliations that are not clubs, including null, count as zero.
            if (club == null)
            {
                return 0;
            }

            int num = 0;

            foreach (Competitor comp in pool.AllCompetitors)
            {
                // The else-if means a competitor is counted at most once, even when both clubs
                // match.
                if (comp.Club1 == club)
                {
                    num++;
                }
                else if (m_bIncludeClub2)
                {
                    if (comp.Club2 == club && comp.Club1 != comp.Club2)
                    {
                        num++;
                    }
                }
            }

            return num;
        }

        public override List<Competitor> GetItemCompetitors(IAffiliation item, TemporaryPool pool)
        {
            FencingClub club = (FencingClub)item;
            // Members holding the club through Club1, or Club2 when enabled, are returned with the
            // highest seed value from the round first.
            return pool.AllCompetitors.Where(c => c.Club1 == club || (m_bIncludeClub2 && c.Club2 == club)).OrderByDescending(c => m_round.GetSeed(c).Value).ToList();
        }

        public override bool IsConflict(Competitor c, TemporaryPool pool, List<string> conflicts)
        {
            // An empty pool never conflicts, whatever the limits.
            if (pool.CurSize == 0)
            {
                return false;
            }

            if (c.Club1 != null)
            {
                int currentClubCount1 = GetAffiliationCountInPool(c.Club1, pool);
                int thresholdClub1 = GetItemStats(c.Club1).MaxPerPool;
                // Placing c raises the count by one; with MaxPerPool 2 and two clubmates already
                // present, 3 > 2 records a message naming the competitor, pool number and club
                // short name.
                if (currentClubCount1 + 1 > thresholdClub1)
                {
                    conflicts.Add(string.Format("  " + StringRepository.GetString(StringCode.ClubConflict), c, pool.PoolNum, c.Club1.ShortName));
                    return true;
                }
            }

            // Club2 is checked only when Club1 passed, since a Club1 conflict returns at once; a
            // call adds at most one message.
            if (m_bIncludeClub2)
            {
                if (c.Club2 != null)
                {
                    int currentClubCount2 = GetAffiliationCountInPool(c.Club2, pool);
                    int thresholdClub2 = GetItemStats(c.Club2).MaxPerPool;
                    if (currentClubCount2 + 1 > thresholdClub2)
                    {
                        conflicts.Add(string.Format("  " + StringRepository.GetString(StringCode.ClubConflict), c, pool.PoolNum, c.Club2.ShortName));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Pool-free pairwise test: with Club2 enabled, any of the four pairings that share a
        /// non-null club is a conflict.
        /// </summary>
        public override bool IsSimpleConflict(Competitor c1, Competitor c2)
        {
            if (m_bIncludeClub2)
            {
                if (c1.Club1 != null)
                {
                    if (c2.Club1 != null)
                    {
                        if (c1.Club1 == c2.Club1)
                        {
                            return true;
                        }
                    }

                    if (c2.Club2 != null)
                    {
                        if (c1.Club1 == c2.Club2)
                        {
                            return true;
                        }
                    }
                }

                if (c1.Club2 != null)
                {
                    if (c2.Club1 != null)
                    {
                        if (c1.Club2 == c2.Club1)
                        {
                            return true;
                        }
                    }

                    if (c2.Club2 != null)
                    {
                        if (c1.Club2 == c2.Club2)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                // Club1-only mode: equal clubs conflict, but two competitors who both lack a club
                // do not.
                if (c1.Club1 != c2.Club1)
                {
                    return false;
                }

                if (c1.Club1 == null)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
