/*
 * Loads and saves a tournament file inside a unit of work supplied by the caller. Loading takes
 * several option flags and a responder, and returns a long.
 */
using System;

using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public interface ITournamentFileManager
    {
        DateTime LastSave { get; set; }

        long LoadTournament(string fname, bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, ILoadTournamentResponder resp, IUnitOfWork uow);
        void SaveTournament(string fname, Tournament t, IUnitOfWork uow);
    }
}
