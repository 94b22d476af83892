using NHibernate.Criterion;

using JetBrains.Annotations;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// FencingEvent repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHEventRepository : NHRepositoryBase<FencingEvent>, IEventRepository
	{
	}
}
