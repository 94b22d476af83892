/*
 * Tournament referee list view: adds to the person grid contract, reports added referees, warns
 * about duplicates and picks an import authority.
 */
using ValneTix.Model.Core;
using System.Collections.Generic;

namespace ValneTix.Presenters
{
    public interface ITournRefListView : IHasPersonGridView, IFIEXmlImportResponder
    {
        void UpdateAfterRefereesAdded(IEnumerable<Referee> addedRefs);
        bool WarnRefereeAlreadyInTournament(Person fencer);
        Authority SelectXmlImportAuthority(IEnumerable<Authority> authList, Authority fileAuth);
    }
}
