/*
 * Picks a round's display name first by its round type, then, for rounds that are none of
 * registration, pool or results, by its elimination type.
 */
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Display name of a round, as shown on its tab and in time marks and reports.
    /// </summary>
    internal static class RoundNameBuilder
    {
        public static string Build(Round r)
        {
            switch (r.RoundType)
            {
            case RoundType.Registration:
                return Strings.RoundNameBuilder_Summary;
            case RoundType.Pool:
                // The pool name carries the round number, so several pool rounds stay distinct.
                return string.Format(Strings.RoundNameBuilder_Pools, r.RoundNum);
            case RoundType.Results:
                return Strings.RoundNameBuilder_FinalResults;
            }

            // Reached only for rounds that are not registration, pool or results rounds.
            switch (r.ElimRoundType)
            {
            case EliminationType.Rep16:
                return Strings.RoundNameBuilder_Rep16;
            case EliminationType.Rep32:
                return Strings.RoundNameBuilder_Rep32;
            case EliminationType.Rep64:
                return Strings.RoundNameBuilder_Rep64;
            case EliminationType.APF8:
            // Both APF sizes share one name.
            case EliminationType.APF16:
                return Strings.RoundNameBuilder_APF;
            default:
                // Any other elimination type gets the numbered DE name, e.g. round 3 fills the
                // format with 3.
                return string.Format(Strings.RoundNameBuilder_DE, r.RoundNum);
            }
        }
    }
}
