using System.Collections.Generic;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IAssignElimRefsView
    {
        /// <summary>
        /// Text for the draw log of one part: the referees drawn and the bouts they got.
        /// </summary>
        string FormatAssignmentLog(int partNum, int numParts, List<Referee> refs, List<ElimRefAssignmentViewModel> bouts, bool bVideo);
    }
}
