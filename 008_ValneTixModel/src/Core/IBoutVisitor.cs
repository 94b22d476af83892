/*
 * Visitor with one object-returning callback for each bout kind, pool or elimination.
 */
namespace ValneTix.Model.Core
{
	public interface IBoutVisitor
	{
		object VisitPoolBout(PoolBout bout, params object[] args);
		object VisitEliminationBout(EliminationBout bout, params object[] args);
	}
}
