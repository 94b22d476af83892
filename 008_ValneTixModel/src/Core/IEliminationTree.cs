/*
 * Exposes a tree's tables, its number and the elimination round that owns it.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public interface IEliminationTree
	{
		IEnumerable<ITreeTable> ITables { get; }
		int TreeNum { get; }
		EliminationRound ParentRound { get; }
	}
}
