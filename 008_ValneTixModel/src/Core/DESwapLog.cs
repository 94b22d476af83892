/*
 * Holds a pair of competitors that is set once in the constructor and is read-only outside the
 * class.
 */
namespace ValneTix.Model.Core
{
    public class DESwapLog
    {
        public DESwapLog(Competitor c1, Competitor c2)
        {
            Competitor1 = c1;
            Competitor2 = c2;
        }

        public Competitor Competitor1 { get; private set; }
        public Competitor Competitor2 { get; private set; }
    }
}
