/*
 * Visitor with one object-returning callback per round kind: registration, pool, elimination and
 * results. UsfaResultsExporter returns null for the rounds it skips.
 */
namespace ValneTix.Model.Core
{
	public interface IRoundVisitor
	{
		object VisitRegRound(RegRound rr, params object[] args);
		object VisitPoolRound(PoolRound pr, params object[] args);
		object VisitEliminationRound(EliminationRound er, params object[] args);
		object VisitResultsRound(ResultsRound rr, params object[] args);
	}
}
