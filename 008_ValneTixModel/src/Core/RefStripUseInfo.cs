/*
 * Holds a referee together with the pool, pool bout and elimination bouts given to the
 * constructor, exposed through get-only properties.
 */
namespace ValneTix.Model.Core
{
    public class RefStripUseInfo
    {
        public RefStripUseInfo(Referee r, PoolData pool, PoolBout pbout, EliminationBout[] ebouts)
        {
            this.Referee = r;
            this.Pool = pool;
            this.PoolBout = pbout;
            this.ElimBouts = ebouts;
        }

        public Referee Referee { get; }

        public PoolData Pool { get; }

        public PoolBout PoolBout { get; }

        public EliminationBout[] ElimBouts { get; }
    }
}
