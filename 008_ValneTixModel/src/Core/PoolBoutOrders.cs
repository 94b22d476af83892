using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// The bout orders pools are fenced in: the standard order for each pool size, teammate orders
    /// (teammates sit next to each other and fence each other first), wheelchair orders split over
    /// up to three strips, and the NCAA orders. An order is known by its ID and pool size.
    /// </summary>
    public static class PoolBoutOrders
    {
        private const int kStandardID = 1;
        private const int kChairID = 10;        // + number of strips
        private const int kTeammateID = 100;    // + index of the pattern
        private const int kNCAAID = 200;        // + 1..5

        public const int MinTeammateOrderPoolSize = 4;
        public const int MaxTeammateOrderPoolSize = 12;

        // Standard bout orders by pool size, as pairs of 1-based positions.
        private static readonly Dictionary<int, string> s_standard = new Dictionary<int, string>
        {
            { 3, "1-2 2-3 3-1" },
            { 4, "1-4 2-3 1-3 2-4 3-4 1-2" },
            { 5, "1-2 3-4 5-1 2-3 5-4 1-3 2-5 4-1 3-5 4-2" },
            { 6, "1-2 4-5 2-3 5-6 3-1 6-4 2-5 1-4 5-3 1-6 4-2 3-6 5-1 3-4 6-2" },
            { 7, "1-4 2-5 3-6 7-1 5-4 2-3 6-7 5-1 4-3 6-2 5-7 3-1 4-6 7-2 3-5 1-6 2-4 7-3 6-5 1-2 4-7" },
            { 8, "2-3 1-5 7-4 6-8 1-2 3-4 5-6 8-7 4-1 5-2 8-3 6-7 4-2 8-1 7-5 3-6 2-8 5-4 6-1 3-7 4-8 2-6 3-5 1-7 4-6 8-5 7-2 1-3" },
            { 9, "1-9 2-8 3-7 4-6 1-5 2-9 8-3 7-4 6-5 1-2 9-3 8-4 7-5 6-1 3-2 9-4 5-8 7-6 3-1 2-4 5-9 8-6 7-1 4-3 5-2 6-9 8-7 4-1 5-3 6-2 9-7 1-8 4-5 3-6 2-7 9-8" },
            { 10, "1-4 6-9 2-5 7-10 3-1 8-6 4-5 9-10 2-3 7-8 5-1 10-6 4-2 9-7 5-3 10-8 1-2 6-7 3-4 8-9 5-10 1-6 2-7 3-8 4-9 6-5 10-2 8-1 7-4 9-3 2-6 5-8 4-10 1-9 3-7 8-2 6-4 9-5 10-3 7-1 4-8 2-9 3-6 5-7 1-10" },
            { 11, "1-2 7-8 4-5 10-11 2-3 8-9 5-6 3-1 9-7 6-4 2-5 8-11 1-4 7-10 5-3 11-9 1-6 4-2 10-8 3-6 5-1 11-7 3-4 9-10 6-2 1-7 3-9 10-4 8-2 5-11 1-8 9-2 3-10 4-11 6-7 9-1 2-10 11-3 7-5 6-8 10-1 11-2 4-7 8-5 6-9 11-1 7-3 4-8 9-5 6-10 2-7 8-3 4-9 10-5 6-11" },
            { 12, "1-2 7-8 4-5 10-11 2-3 8-9 5-6 11-12 3-1 9-7 6-4 12-10 2-5 8-11 1-4 7-10 5-3 11-9 1-6 7-12 4-2 10-8 3-6 9-12 5-1 11-7 3-4 9-10 6-2 12-8 1-7 3-9 10-4 8-2 5-11 12-6 1-8 9-2 3-10 4-11 12-5 6-7 9-1 2-10 11-3 4-12 8-5 6-9 10-1 2-11 3-12 7-4 5-9 8-6 11-1 12-2 7-3 4-8 1-12 2-7 3-8 4-9 5-10 6-11 5-7 6-10" },
        };

        private static readonly Dictionary<Tuple<int, int>, BoutOrder> s_cache = new Dictionary<Tuple<int, int>, BoutOrder>();
        private static readonly List<string> s_patternKeys = new List<string>();
        private static readonly Dictionary<string, PoolBoutOrderPattern> s_patterns = BuildPatterns();
        private static readonly List<BoutOrder> s_ncaaOrders = new List<BoutOrder>
        {
            GetByID(kNCAAID + 1, 8), GetByID(kNCAAID + 2, 8),
            GetByID(kNCAAID + 3, 9), GetByID(kNCAAID + 4, 9), GetByID(kNCAAID + 5, 9)
        };

        /// <summary>
        /// Teammate patterns by key: one letter per teammate, largest affiliation first, padded
        /// with 'x' to the pool size ("AAABBxx").
        /// </summary>
        public static Dictionary<string, PoolBoutOrderPattern> OrderPatterns
        {
            get { return s_patterns; }
        }

        /// <summary>
        /// NCAA orders: round 1 and round 2 for pools of 8, then round 1, round 1 when positions 3
        /// and 6 are teammates, and round 2 for pools of 9.
        /// </summary>
        public static IEnumerable<BoutOrder> NCAAOrders
        {
            get { return s_ncaaOrders; }
        }

        public static BoutOrder GetStandardBoutOrder(int compCount)
        {
            return GetByID(kStandardID, compCount);
        }

        public static BoutOrder GetChairBoutOrder(int compCount, int numChairStrips)
        {
            return GetByID(kChairID + Math.Max(1, Math.Min(3, numChairStrips)), compCount);
        }

        /// <summary>
        /// An unknown ID gives the standard order for the size.
        /// </summary>
        public static BoutOrder GetByID(int id, int poolSize)
        {
            lock (s_cache)
            {
                var key = Tuple.Create(id, poolSize);
                BoutOrder order;
                if (!s_cache.TryGetValue(key, out order))
                {
                    order = BuildOrder(id, poolSize);
                    s_cache[key] = order;
                }
                return order;
            }
        }

        private static BoutOrder BuildOrder(int id, int size)
        {
            List<PoolBoutPair> std = StandardPairs(size);

            if (id > kChairID && id <= kChairID + 3)
                return BuildChairOrder(id, size, id - kChairID);

            if (id > kNCAAID && id <= kNCAAID + 5)
            {
                List<PoolBoutPair> bouts = std;
                if (id == kNCAAID + 2 || id == kNCAAID + 5)
                {
                    // Round 2: everyone fences from the other side.
                    bouts = std.Select(b => new PoolBoutPair(b.CompetitorNum2, b.CompetitorNum1)).ToList();
                }
                else if (id == kNCAAID + 4)
                {
                    // Positions 3 and 6 are teammates: they fence first.
                    bouts = std.Where(b => IsPair(b, 3, 6)).Concat(std.Where(b => !IsPair(b, 3, 6))).ToList();
                }
                return new BoutOrder(id, size, bouts.ToArray(), false, false, 1);
            }

            int patternIndex = id - kTeammateID;
            if (patternIndex >= 0 && patternIndex < s_patternKeys.Count && s_patternKeys[patternIndex].Length == size)
            {
                // Bouts between teammates come first, each part in standard order.
                int[] group = GroupOfPositions(s_patternKeys[patternIndex]);
                Func<PoolBoutPair, bool> teammates = b => group[b.CompetitorNum1 - 1] >= 0 && group[b.CompetitorNum1 - 1] == group[b.CompetitorNum2 - 1];
                var bouts = Spread(std.Where(teammates).ToList());
                bouts.AddRange(std.Where(b => !teammates(b)));
                return new BoutOrder(id, size, bouts.ToArray(), true, false, 1);
            }

            return new BoutOrder(kStandardID, size, std.ToArray(), false, false, 1);
        }

        /// <summary>
        /// The strips fence side by side, so the bouts at the same place in each strip's list never
        /// share a fencer; the strips' bouts follow each other in the order.
        /// </summary>
        private static BoutOrder BuildChairOrder(int id, int size, int numStrips)
        {
            if (numStrips == 1)
                return new BoutOrder(id, size, StandardPairs(size).ToArray(), false, true, 1);

            var strips = new List<PoolBoutPair>[numStrips];
            for (int s = 0; s < numStrips; s++)
                strips[s] = new List<PoolBoutPair>();

            List<PoolBoutPair> pending = Rounds(size).SelectMany(r => r).ToList();
            while (pending.Any())
            {
                var busy = new HashSet<int>();
                foreach (List<PoolBoutPair> strip in strips)
                {
                    PoolBoutPair b = pending.FirstOrDefault(p => !busy.Contains(p.CompetitorNum1) && !busy.Contains(p.CompetitorNum2));
                    if (b == null)
                        break;
                    busy.Add(b.CompetitorNum1);
                    busy.Add(b.CompetitorNum2);
                    strip.Add(b);
                    pending.Remove(b);
                }
            }

            int start2 = strips[0].Count;
            int start3 = (numStrips > 2) ? start2 + strips[1].Count : 0;
            return new BoutOrder(id, size, strips.SelectMany(s => s).ToArray(), false, true, numStrips, start2, start3);
        }

        /// <summary>
        /// Keeps the order but, where it can, takes next a bout that does not share a fencer with
        /// the bout before it.
        /// </summary>
        private static List<PoolBoutPair> Spread(List<PoolBoutPair> bouts)
        {
            var ret = new List<PoolBoutPair>();
            while (bouts.Any())
            {
                PoolBoutPair last = ret.LastOrDefault();
                PoolBoutPair next = bouts.FirstOrDefault(b => last == null ||
                    !IsIn(b.CompetitorNum1, last) && !IsIn(b.CompetitorNum2, last)) ?? bouts[0];
                ret.Add(next);
                bouts.Remove(next);
            }
            return ret;
        }

        private static List<PoolBoutPair> StandardPairs(int size)
        {
            string pairs;
            if (s_standard.TryGetValue(size, out pairs))
            {
                return pairs.Split(' ').Select(p => p.Split('-'))
                    .Select(p => new PoolBoutPair(int.Parse(p[0]), int.Parse(p[1]))).ToList();
            }
            return Rounds(size).SelectMany(r => r).ToList();
        }

        /// <summary>
        /// Round-robin rounds by the circle method: position 1 stays, the others turn one place
        /// each round; an odd size gives each round one fencer a rest.
        /// </summary>
        private static List<List<PoolBoutPair>> Rounds(int size)
        {
            var rounds = new List<List<PoolBoutPair>>();
            int m = size + size % 2;
            var ring = Enumerable.Range(1, m).ToList();
            for (int r = 0; r < m - 1; r++)
            {
                var round = new List<PoolBoutPair>();
                for (int i = 0; i < m / 2; i++)
                {
                    int a = ring[i], b = ring[m - 1 - i];
                    if (a <= size && b <= size)
                        round.Add(r % 2 == 0 ? new PoolBoutPair(a, b) : new PoolBoutPair(b, a));
                }
                rounds.Add(round);
                ring.Insert(1, ring[m - 1]);
                ring.RemoveAt(m);
            }
            return rounds;
        }

        /// <summary>
        /// Every grouping of teammates (two or more to an affiliation) for each teammate pool
        /// size. Affiliation A takes the first positions, B the next ones, and so on.
        /// </summary>
        private static Dictionary<string, PoolBoutOrderPattern> BuildPatterns()
        {
            var patterns = new Dictionary<string, PoolBoutOrderPattern>();
            for (int size = MinTeammateOrderPoolSize; size <= MaxTeammateOrderPoolSize; size++)
            {
                foreach (List<int> counts in Groupings(size, size))
                {
                    var key = new System.Text.StringBuilder();
                    var positions = new int[counts.Count][];
                    int pos = 1;
                    for (int g = 0; g < counts.Count; g++)
                    {
                        positions[g] = Enumerable.Range(pos, counts[g]).ToArray();
                        pos += counts[g];
                        key.Append((char)('A' + g), counts[g]);
                    }
                    key.Append('x', size - key.Length);

                    patterns.Add(key.ToString(), new PoolBoutOrderPattern(kTeammateID + s_patternKeys.Count, positions));
                    s_patternKeys.Add(key.ToString());
                }
            }
            return patterns;
        }

        /// <summary>
        /// Non-increasing lists of group sizes of two or more, none larger than maxPart, that fit
        /// in the room left.
        /// </summary>
        private static IEnumerable<List<int>> Groupings(int room, int maxPart)
        {
            for (int part = Math.Min(room, maxPart); part >= 2; part--)
            {
                yield return new List<int> { part };
                foreach (List<int> rest in Groupings(room - part, part))
                {
                    rest.Insert(0, part);
                    yield return rest;
                }
            }
        }

        private static int[] GroupOfPositions(string key)
        {
            return key.Select(ch => ch == 'x' ? -1 : ch - 'A').ToArray();
        }

        private static bool IsIn(int c, PoolBoutPair b)
        {
            return b.CompetitorNum1 == c || b.CompetitorNum2 == c;
        }

        private static bool IsPair(PoolBoutPair b, int c1, int c2)
        {
            return (b.CompetitorNum1 == c1 && b.CompetitorNum2 == c2) || (b.CompetitorNum1 == c2 && b.CompetitorNum2 == c1);
        }
    }
}
