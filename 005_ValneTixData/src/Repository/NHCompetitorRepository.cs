using System;

using NHibernate.Criterion;
using NHibernate.Exceptions;

using JetBrains.Annotations;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// Competitor repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHCompetitorRepository : NHRepositoryBase<Competitor>, ICompetitorRepository
	{
		/// <summary>
		/// Gets a competitor by its Guid
		/// </summary>
		/// <param name="uow">Current unit of work</param>
		/// <param name="guid">Guid of the competitor to retrieve</param>
		/// <returns>The matching competitor, or null if not found</returns>
		public Competitor GetByGuid(IUnitOfWork uow, String guid)
		{
			try
			{
				// new Guid throws on a null or badly formed string. Unlike ElimBout.GetByGuid,
				// this does not return null for bad input.
				return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(Competitor))
					.Add(Restrictions.Eq("m_guid", new Guid(guid)))
					.UniqueResult<Competitor>();
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
