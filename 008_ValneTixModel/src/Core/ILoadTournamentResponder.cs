/*
 * Extends the DB sync responder with a duplicate-load confirmation and integer percent progress
 * updates.
 */
using ValneTix.Common;
using ValneTix.Model.DBSync;

namespace ValneTix.Model.Core
{
	public interface ILoadTournamentResponder : IDBSyncResponder
	{
		bool ConfirmLoadDuplicateTournament();
		void OnUpdateTournamentProgress(int percent);
	}
}
