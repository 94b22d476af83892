using NHibernate.Criterion;

using JetBrains.Annotations;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// EventFencer repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHEventFencerRepository : NHRepositoryBase<EventFencer>, IEventFencerRepository
	{
	}
}
