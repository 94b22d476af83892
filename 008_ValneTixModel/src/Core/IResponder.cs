/*
 * Base responder that provides a wait-cursor toggle and a unit of work.
 */
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
	public interface IResponder
	{
		void SetWaitCursor(bool bWait);
		IUnitOfWork UnitOfWork { get; }
	}
}
