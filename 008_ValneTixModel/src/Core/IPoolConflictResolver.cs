/*
 * Resolves pool conflicts under two flags and returns an int.
 */
namespace ValneTix.Model.Core
{
	public interface IPoolConflictResolver
	{
		int ResolveConflicts(bool bAnyProtected, bool bCanSwapRanked);
	}
}
