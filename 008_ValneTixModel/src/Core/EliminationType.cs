/*
 * Enumerates elimination formats: SingleElim, the Rep and APF variants, and DoubleElimination.
 */
namespace ValneTix.Model.Core
{
	public enum EliminationType
	{
		SingleElim,
		Rep32, Rep16, APF16, APF8, Rep64, DoubleElimination
	}
}
