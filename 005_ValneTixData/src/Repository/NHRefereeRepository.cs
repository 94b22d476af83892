using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Implementation of <c>IRefereeRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHRefereeRepository : NHRepositoryBase<Referee>, IRefereeRepository
	{
	}
}
