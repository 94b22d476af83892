/*
 * Visitor that dispatches on event kind, individual or team, and returns an object.
 */
namespace ValneTix.Model.Core
{
	public interface IEventVisitor
	{
		object VisitIndividualEvent(IndividualEvent ev, params object[] args);
		object VisitTeamEvent(TeamEvent ev, params object[] args);
	}
}
