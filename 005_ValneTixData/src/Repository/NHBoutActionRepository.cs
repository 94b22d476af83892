using NHibernate.Criterion;

using JetBrains.Annotations;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// BoutAction repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHBoutActionRepository : NHRepositoryBase<BoutAction>, IBoutActionRepository
	{
	}
}
