/*
 * Pairs a competitor with a seed; the competitor is fixed at construction, while the seed stays
 * publicly settable.
 */
namespace ValneTix.Model.Core
{
    public class CompSeedPair
    {
        public CompSeedPair(Competitor comp, Seed s)
        {
            Competitor = comp;
            Seed = s;
        }

        public Competitor Competitor { get; private set; }
        public Seed Seed { get; set; }
    }
}
