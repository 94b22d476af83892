using NHibernate.Criterion;
using NHibernate.Exceptions;

using JetBrains.Annotations;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Elimination tree repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHElimTreeRepository : NHRepositoryBase<EliminationTree>, IElimTreeRepository
	{
	}
}
