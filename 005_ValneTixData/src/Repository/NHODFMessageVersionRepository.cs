/*
 * Hands out version numbers for ODF messages. GetVersionNum looks up the version row matching the
 * message's competition code, RSC, document type, subtype, source and tournament, or creates one
 * if none exists. It returns the row's current number and saves that number plus one. The lookup,
 * increment and save run between BeginTransaction and EndTransaction on the unit of work. ADO
 * errors are logged and rethrown as FTDatabaseException.
 */
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data.Repository
{
	/// <summary>
	/// ODFMessageVersion repository implementation
	/// </summary>
	[UsedImplicitly]
	class NHODFMessageVersionRepository : NHRepositoryBase<ODFMessageVersion>, IODFMessageVersionRepository
	{
		/// <summary>
		/// Gets the next version number for a particular ODF tournament and message
		/// </summary>
		/// <param name="odf">The ODF message whose version we want</param>
		/// <returns>The version number to use for the message</returns>
		public int GetVersionNum(IUnitOfWork uow, ODFMessage odf)
		{
			try
			{
				NHUnitOfWork nuow = ((NHUnitOfWork)uow);
				uow.BeginTransaction();
				// If several rows match, FirstOrDefault takes the first one listed.
				ODFMessageVersion msgVer = 
					nuow.Session.CreateCriteria<ODFMessageVersion>()
						.Add(Restrictions.Eq("m_compCode", odf.Tournament.ODFSettings.CompCode))
						.Add(Restrictions.Eq("m_rsc", odf.RSC))
						.Add(Restrictions.Eq("m_docType", odf.DocumentType))
						.Add(Restrictions.Eq("m_docSubtype", odf.DocumentSubtype))
						.Add(Restrictions.Eq("m_source", odf.Tournament.ODFSettings.SourceCode))
						.CreateCriteria("m_tourn")
						.Add(Restrictions.Eq("m_id", odf.Tournament.ID))
						.List<ODFMessageVersion>()
					.FirstOrDefault();

				// An existing row is refreshed before its number is read.
				if (msgVer == null)
					msgVer = new ODFMessageVersion(odf);
				else
					this.Refresh(uow, msgVer);

				// The number before the increment is returned: a stored 4 returns 4 and saves 5. A
				// new row returns whatever its constructor set.
				int ver = msgVer.MessageVer;
				msgVer.MessageVer = msgVer.MessageVer+1;
				this.Persist(uow, msgVer);
				uow.EndTransaction();
				return ver;
			}
			catch (GenericADOException ex)
			{
				s_log.Warn("GenericADOException: " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message), ex);
				throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
			}
		}
	}
}
