/*
 * Responder for a database reset: it reports success or an error code, or exits the application.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
	public interface IResetDatabaseResponder
	{
		void ShowResetDatabaseSuccess();
		void ShowError(FTErrorCode err);
		void ExitAppImmediately();
	}
}
