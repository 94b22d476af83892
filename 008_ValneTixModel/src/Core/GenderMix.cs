/*
 * Three gender mix values; the exporter passes Mixed when it asks an event for final results.
 */
namespace ValneTix.Model.Core
{
	public enum GenderMix
	{
		Mixed,
		Mens,
		Womens
	}
}
