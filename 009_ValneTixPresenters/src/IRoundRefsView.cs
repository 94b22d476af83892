/*
 * Lets a round's referee screen report referees that were added, warn about duplicates and choose
 * an authority for XML import.
 */
using ValneTix.Model.Core;
using System.Collections.Generic;

namespace ValneTix.Presenters
{
    public interface IRoundRefsView : IFIEXmlImportResponder
    {
        /// <summary>
        /// bAddToEvent travels with the added referees, so the view gets both in one call.
        /// </summary>
        void UpdateAfterRefereesAdded(IEnumerable<Referee> addedRefs, bool bAddToEvent);
        bool WarnRefereeAlreadyInTournament(Person fencer);
        Authority SelectXmlImportAuthority(IEnumerable<Authority> authList, Authority fileAuth);
    }
}
