/*
 * Wraps a competitor for pool display with an optional WDX reason and a pool result.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    // simple view model for a competitor
    public class PoolCompetitorViewModel : CompetitorViewModel
    {
        public PoolCompetitorViewModel(Competitor c, ICompetitorNameBuilder nb, WDXReason? wdx, PoolResult res)
            : base(c, nb)
        {
            WDX = wdx;

            // Results stays null when the result is missing or not Valid.
            if (res != null && res.Valid)
                Results = res;
        }

        public WDXReason? WDX { get; private set; }

        public PoolResult Results { get; private set; }
    }
}
