/*
 * Picks a bout order for a pool and, on some paths, reorders the competitor list in place so
 * competitors sharing an affiliation sit where that order expects them. GetBoutOrder checks the
 * NCAA round first, then the chair flag, then the teammate flag, and otherwise uses the standard
 * order for the pool size. GetAffiliationCounts groups competitors by club, division or country,
 * and RepositionCompetitors swaps members of one group into given 1-based positions, using
 * GetCompetitorAffiliation to match them. Any exception is logged and answered with the standard
 * order.
 */
using ValneTix.Common;
using log4net;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValneTix.Model.Core {

    public static class PoolBoutOrderer {
        public static BoutOrder GetBoutOrder(List<Competitor> comps, bool bUseTeammateOrder, bool bChair, int numChairStrips, AffiliationType separateBy, int ncaaRoundNum) {
            int compCount = comps.Count;

            try {
                // A nonzero NCAA round overrides both flags and leaves the list unmoved. A pool of
                // 8 uses its own order, and any other size uses the round's alternate entries.
                if (ncaaRoundNum == 1) {
                    if (compCount == 8) return PoolBoutOrders.NCAAOrders.ElementAt(0);
                    // This reads the third and sixth competitors. In a pool of fewer than six it
                    // throws, and the catch below returns the standard order instead.
                    if (comps[2].Club1 == comps[5].Club1) return PoolBoutOrders.NCAAOrders.ElementAt(3); //alt order, rd1
                    return PoolBoutOrders.NCAAOrders.ElementAt(2);
                }
                else if (ncaaRoundNum == 2) {
                    if (compCount == 8) return PoolBoutOrders.NCAAOrders.ElementAt(1);
                    return PoolBoutOrders.NCAAOrders.ElementAt(4);
                }

                if (bChair) {
                    var affs = PoolBoutOrderer.GetAffiliationCounts(comps, separateBy);
                    // The counts are sorted largest first, so affs[0] is the biggest group with at
                    // least two members, and that group is moved into positions 1 and 2.
                    if (affs.Any() && compCount < 8) { //don't swap for A8 since bale 2 loses out
                                                       //if an affiliation has 2+ fencers in chair bouts, move them to positions 1 and 2
                        PoolBoutOrderer.RepositionCompetitors(comps, affs[0].Item1, new int[2] { 1, 2 }, separateBy);
                    }

                    return PoolBoutOrders.GetChairBoutOrder(compCount, numChairStrips);
                }
                else if (!bUseTeammateOrder) {
                    return PoolBoutOrders.GetStandardBoutOrder(compCount);
                }
                else { //not chair, use team order

                    //get affiliation counts, then move so submitted list adheres
                    var affiliations = PoolBoutOrderer.GetAffiliationCounts(comps, separateBy);

                    // With no affiliation shared by two or more competitors, no pattern applies.
                    if (!affiliations.Any()) return PoolBoutOrders.GetStandardBoutOrder(compCount);
                    StringBuilder sb = new StringBuilder();
                    var nextCode = 'A';

                    foreach (var affiliationTuple in affiliations) {
                        // Each group gets the next letter, repeated once per member. For example,
                        // groups of 3 and 2 in a pool of 7 build "AAABB", and the padding below
                        // makes "AAABBxx".
                        for (int c = 0; c < affiliationTuple.Item2; c++) sb.Append(nextCode);
                        nextCode++;
                    }

                    while (sb.Length < compCount) sb.Append('x');
                    // Unmatched keys, including ones padded for unaffiliated competitors, fall
                    // back here without touching the list.
                    if (!PoolBoutOrders.OrderPatterns.ContainsKey(sb.ToString())) return PoolBoutOrders.GetStandardBoutOrder(compCount); //default  to standard for all unknown         

                    // OrderPositions[i] holds the 1-based slots for the i-th letter. Its index
                    // lines up with affiliations because both follow the same largest-first order
                    // used to build the key.
                    PoolBoutOrderPattern pattern = PoolBoutOrders.OrderPatterns[sb.ToString()];

                    //At this point, have the standard pool size and A/B/C/D ordering. Move competitor data around so the
                    //the position layout matches the order, so SEEDED BOUTS ONLY works properly.
                    for (int i = 0; i < affiliations.Count; i++)
                        PoolBoutOrderer.RepositionCompetitors(comps, affiliations[i].Item1, pattern.OrderPositions[i], separateBy);

                    // The list has already been reordered to fit this pattern's positions.
                    return PoolBoutOrders.GetByID(pattern.BoutOrderID, compCount);
                }
            }
            catch (Exception ex) {
                ILog logger = LogManager.GetLogger(typeof(PoolBoutOrderer));
                // Logs the pool size, separation type and round, but not the competitors
                // themselves.
                logger.Error(string.Format("Exception in PoolBoutOrderer, comps={0}, sepBy={1}, ncaa={2}", compCount, separateBy, ncaaRoundNum), ex);

                return PoolBoutOrders.GetStandardBoutOrder(compCount);
            }
        }


        private static List<Tuple<IAffiliation, int>> GetAffiliationCounts(IEnumerable<Competitor> comps, AffiliationType sepBy) {
            List<Tuple<IAffiliation, int>> affiliations;

            if (sepBy == AffiliationType.Club) {
                // Groups with a null key or a single member are dropped. OrderByDescending is
                // stable, so groups with equal counts keep the order of their first appearance in
                // comps.
                affiliations = comps.GroupBy(c => c.Club1).Where(g => g.Key != null && g.Count() > 1).OrderByDescending(g => g.Count()).Select(g => new Tuple<IAffiliation, int>(g.Key, g.Count())).ToList();
            }
            else if (sepBy == AffiliationType.Division) {
                affiliations = comps.GroupBy(c => c.Division).Where(g => g.Key != null && g.Count() > 1).OrderByDescending(g => g.Count()).Select(g => new Tuple<IAffiliation, int>(g.Key, g.Count())).ToList();
            }
            else { //country
                affiliations = comps.GroupBy(c => c.Country).Where(g => g.Key != null && g.Count() > 1).OrderByDescending(g => g.Count()).Select(g => new Tuple<IAffiliation, int>(g.Key, g.Count())).ToList();
            }

            return affiliations;
        }

        private static void RepositionCompetitors(List<Competitor> comps, IAffiliation itemToPos, int[] destPosList, AffiliationType affType) {
            for (int i = 0; i < destPosList.GetLength(0); i++) {
                int orderingPosition = destPosList[i] - 1;

                // Each destination position is converted from 1-based to an index. When its
                // occupant lacks the affiliation, the first competitor outside every destination
                // slot who has it is swapped in. If none exists, the slot stays as it is.
                if (GetCompetitorAffiliation(comps[orderingPosition], affType) != itemToPos) { //need to do swap
                    for (int j = 0; j < comps.Count; j++) {
                        bool bMatched = false;
                        for (int p = 0; p < destPosList.GetLength(0); p++) {
                            // Skipping every destination slot keeps members already placed in
                            // earlier slots from being pulled back out.
                            if (j == destPosList[p] - 1) bMatched = true;
                        }
                        if (bMatched == false && GetCompetitorAffiliation(comps[j], affType) == itemToPos) { //someone needs to be bumped, details don't matter
                            CompetitorListUtil.Swap(comps, orderingPosition, j);
                            break;
                        }
                    }
                }
            }
        }

        private static IAffiliation GetCompetitorAffiliation(Competitor c, AffiliationType affType) {
            if (affType == AffiliationType.Club) {
                // Club grouping above keys on Club1 only, but matching here falls back to Club2
                // when Club1 is null.
                if (c.Club1 != null) return c.Club1;
                if (c.Club2 != null) return c.Club2;
                return null;
            }
            else if (affType == AffiliationType.Division) return c.Division;
            else return c.Country;
        }

    }

}
