using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Planning the strips of the next elimination round ahead of time.
    /// </summary>
    public interface IAssignNextRoundRefStripsView
    {
        /// <summary>
        /// From a registration round: how many competitors, which format and whether to fence off
        /// for third. 0 competitors cancels.
        /// </summary>
        (int numCompetitors, EliminationType eType) GetNumCompetitorsToPreAssignStrips(int numToPromote, int numRoundByes, int numCompetitors, int numByes, EliminationType eType);
        (int numCompetitors, EliminationType eType, bool fenceOff) GetRegRoundPreAssignStripsInfo();
        /// <summary>
        /// Returns false when cancelled; bClear asks to drop the stored plan.
        /// </summary>
        bool ShowPreAssignStrips(FencingEvent ev, List<IEliminationTree> elimTrees, bool bUseFIERules, EliminationType eType, out bool bClear);
    }
}
