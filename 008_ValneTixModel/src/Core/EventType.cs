/*
 * Distinguishes individual events from team events.
 */
namespace ValneTix.Model.Core
{
	public enum EventType
	{
		Individual,
		Team
	}
}
