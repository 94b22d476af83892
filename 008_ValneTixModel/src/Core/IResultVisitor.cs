/*
 * Visitor over final results, with separate individual and team callbacks that return nothing.
 */
namespace ValneTix.Model.Core
{
	public interface IResultVisitor
	{
		void VisitIndividualResult(IndividualResult res, params object[] args);
		void VisitTeamResult(TeamResult res, params object[] args);
	}
}
