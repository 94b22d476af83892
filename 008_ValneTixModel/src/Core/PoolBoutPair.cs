namespace ValneTix.Model.Core
{
    /// <summary>
    /// One bout of a bout order: the 1-based positions in the pool of the two competitors.
    /// </summary>
    public class PoolBoutPair
    {
        public PoolBoutPair(int competitorNum1, int competitorNum2)
        {
            CompetitorNum1 = competitorNum1;
            CompetitorNum2 = competitorNum2;
        }

        public int CompetitorNum1 { get; }

        public int CompetitorNum2 { get; }

        public override string ToString()
        {
            return CompetitorNum1 + "-" + CompetitorNum2;
        }
    }
}
