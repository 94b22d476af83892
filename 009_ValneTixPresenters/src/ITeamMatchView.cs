/*
 * Callbacks for a team match screen: updating the four referee selections, getting new referees,
 * and the no-ties notice.
 */
using ValneTix.Model.Core;
using System.Collections.Generic;

namespace ValneTix.Presenters
{
    public interface ITeamMatchView
    {
        void UpdateReferees(Referee sel1, Referee sel2, Referee sel3, Referee selRef4);
        IEnumerable<Person> GetNewReferees(ValneTix.Model.Repository.IUnitOfWork uow, Tournament t);
        void ShowNoTiesAllowed();
    }
}
