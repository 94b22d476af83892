/*
 * Looks up one application setting by name through the NHibernate session of the unit of work,
 * logging database errors and rethrowing them as an FTDatabaseException.
 */
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    class NHAppSettingRepository : NHRepositoryBase<AppSetting>, IAppSettingRepository
    {
        public AppSetting GetByName(IUnitOfWork uow, string name)
        {
            try
            {
                // InsensitiveLike matches case-insensitively and treats the name as a LIKE
                // pattern; UniqueResult gives null when nothing matches.
                return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(AppSetting))
                    .Add(NHibernate.Criterion.Restrictions.InsensitiveLike("m_name", name)).UniqueResult<AppSetting>();
            }
            catch (GenericADOException ex)
            {
                s_log.Warn("GenericADOException: " +
                    (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }
    }
}
