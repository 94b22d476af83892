using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Implementation of <c>IRemoteMonitorConfigRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHRemoteMonitorConfigRepository : NHRepositoryBase<RemoteMonitorConfig>, IRemoteMonitorConfigRepository
	{
		/// <summary>
		/// Codes are matched in upper case, so a lookup ignores the case of the caller's string as
		/// long as stored codes are upper case. A null or empty code returns null without querying.
		/// </summary>
		public RemoteMonitorConfig GetByCode(IUnitOfWork uow, string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (RemoteMonitorConfig)session.CreateCriteria(typeof(RemoteMonitorConfig))
													.Add(Restrictions.Eq("Code", code.ToUpper()))
													.UniqueResult();
			}
			catch (GenericADOException ex)
			{
				// The inner exception usually holds the provider's own message, so it is logged in
				// preference to the wrapper's. Callers see only NHibernate_GenericError.
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
