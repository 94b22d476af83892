/*
 * Visitor that dispatches on competitor kind, individual or team, and returns an object.
 */
namespace ValneTix.Model.Core
{
	public interface ICompetitorVisitor
	{
		object VisitIndividual(Individual ind, params object[] args);
		object VisitTeam(Team t, params object[] args);
	}
}
