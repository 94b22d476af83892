/*
 * Builds long or short name strings for competitors, and long ones for event fencers and referees.
 */
namespace ValneTix.Model.Core
{
	public interface ICompetitorNameBuilder
	{
		string BuildLong(Competitor c);
		string BuildShort(Competitor c);
		string BuildLong(EventFencer f);
		string BuildLong(Referee r);
	}
}
