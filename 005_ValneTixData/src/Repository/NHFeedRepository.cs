using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Implementation of <c>IFeedRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHFeedRepository : NHRepositoryBase<Feed>, IFeedRepository
	{
	}
}
