/*
 * Names the three kinds of affiliation: club, division and country.
 */
namespace ValneTix.Model.Core
{
	public enum AffiliationType
	{
		Club,
		Division,
		Country
	}
}
