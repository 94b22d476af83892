/*
 * Names two kinds of overall result: Aggregate3Weapon and OrdinalPlace.
 */
namespace ValneTix.Model.Core
{
	public enum ABCOveralResultsType
	{
		Aggregate3Weapon,
		OrdinalPlace,
	}
}
