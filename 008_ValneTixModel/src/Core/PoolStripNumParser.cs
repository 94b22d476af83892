using System;
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Turns a strip list typed by the user, such as "1-4, 7, A1-A3, Red", into single strip
    /// names. Ranges keep the prefix of their first end and count up or down by the number.
    /// </summary>
    public static class PoolStripNumParser
    {
        public static IEnumerable<string> ParseStripNums(string strips)
        {
            var ret = new List<string>();
            if (string.IsNullOrEmpty(strips))
                return ret;

            foreach (string part in strips.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string token = part.Trim();
                if (token.Length == 0)
                    continue;

                string[] ends = token.Split('-');
                string prefix1, prefix2;
                int from, to;
                if (ends.Length == 2 && SplitNumber(ends[0].Trim(), out prefix1, out from) &&
                    SplitNumber(ends[1].Trim(), out prefix2, out to) &&
                    (prefix2.Length == 0 || string.Equals(prefix1, prefix2, StringComparison.OrdinalIgnoreCase)))
                {
                    int step = (to >= from) ? 1 : -1;
                    for (int n = from; n != to + step; n += step)
                        ret.Add(prefix1 + n);
                }
                else
                {
                    ret.Add(token);
                }
            }
            return ret;
        }

        /// <summary>
        /// Splits "A12" into "A" and 12; false when the name does not end in a number.
        /// </summary>
        private static bool SplitNumber(string name, out string prefix, out int num)
        {
            int i = name.Length;
            while (i > 0 && char.IsDigit(name[i - 1]))
                i--;
            prefix = name.Substring(0, i);
            num = 0;
            return i < name.Length && int.TryParse(name.Substring(i), out num);
        }
    }
}
