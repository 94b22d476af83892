/*
 * Reads StandardPointList records for an authority through criteria queries on the NHUnitOfWork
 * session. Any GenericADOException is logged and rethrown as FTDatabaseException with
 * NHibernate_GenericError.
 */
using System.Collections.Generic;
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
	/// Implementation of <c>IPointListRepository</c> interface using NHibernate.
	/// </summary>
	[UsedImplicitly]
	class NHPointListRepository : NHRepositoryBase<StandardPointList>, IPointListRepository
	{
		#region IPointListRepository Members

		/// <summary>
		/// Lists every point list whose authority equals auth, in no set order.
		/// </summary>
		public IEnumerable<StandardPointList> GetByAuthority(IUnitOfWork uow, Authority auth)
		{
			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return session.CreateCriteria(typeof (StandardPointList))
					.Add(Restrictions.Eq("m_auth", auth))
					.List<StandardPointList>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		/// <summary>
		/// Needs an exact abbreviation within the authority, and an empty or null abbr returns null
		/// without a query. UniqueResult gives null when nothing matches and throws when more than
		/// one row matches. That exception is not a GenericADOException, so it is not wrapped.
		/// </summary>
		public StandardPointList GetByAbbr(IUnitOfWork uow, Authority auth, string abbr)
		{
			if (string.IsNullOrEmpty(abbr))
			{
				return null;
			}

			try
			{
				ISession session = ((NHUnitOfWork)uow).Session;
				return (StandardPointList) session.CreateCriteria(typeof(StandardPointList))
											.Add(Restrictions.Eq("m_auth", auth))
											.Add(Restrictions.Eq("m_abbr", abbr))
											.UniqueResult();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}

		#endregion
	}
}
