/*
 * Reads age limits for an authority from an NHibernate session, where a row whose authority is
 * null serves as a shared default for every authority. Both queries take the session from the unit
 * of work, which must be an NHUnitOfWork. Each turns a GenericADOException into a logged warning
 * plus an FTDatabaseException that carries only the generic error code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;
using NHibernate.Criterion;
using NHibernate.Exceptions;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    class NHAgeLimitRepository : NHRepositoryBase<AgeLimit>, IAgeLimitRepository
    {
        /// <summary>
        /// Returns the authority's own rows together with the shared rows, sorted by abbreviation.
        /// A shared row and an authority-specific row with the same abbreviation therefore both
        /// appear.
        /// </summary>
        public IEnumerable<AgeLimit> GetAll(IUnitOfWork uow, Authority auth)
        {
            try
            {
                return ((NHUnitOfWork)uow).Session.CreateCriteria(typeof(AgeLimit))
                    .Add(NHibernate.Criterion.Restrictions.Or(
                        NHibernate.Criterion.Restrictions.Eq("m_auth", auth),
                        NHibernate.Criterion.Restrictions.IsNull("m_auth")))
                    .AddOrder(Order.Asc("m_abbr")).List<AgeLimit>();
            }
            catch (GenericADOException ex)
            {
                s_log.Warn("GenericADOException: " +
                    (ex.InnerException == null ? ex.Message : ex.InnerException.Message), ex);
                throw new FTDatabaseException(FTErrorCode.NHibernate_GenericError);
            }
        }

        public AgeLimit GetByAbbr(IUnitOfWork uow, Authority auth, string abbr)
        {
            if (string.IsNullOrEmpty(abbr))
            {
                return null;
            }

            try
            {
                List<AgeLimit> validAgeLimits = (List<AgeLimit>)((NHUnitOfWork)uow).Session
                    .CreateCriteria(typeof(AgeLimit))
                    .Add(NHibernate.Criterion.Restrictions.Eq("m_abbr", abbr))
                    .Add(NHibernate.Criterion.Restrictions.Or(
                        NHibernate.Criterion.Restrictions.Eq("m_auth", auth),
                        NHibernate.Criterion.Restrictions.IsNull("m_auth"))).List<AgeLimit>();

                AgeLimit ageLimit = null;
                // The authority's own row wins over the shared one, except when auth is null or
                // its abbreviation is "FIE". In those cases only a shared row is taken: for "FIE"
                // with only a FIE-specific "U18" row, the result is null.
                if (auth != null && auth.Abbreviation != "FIE")
                {
                    ageLimit = validAgeLimits.FirstOrDefault(a => a.Authority == auth);
                }
                if (ageLimit == null)
                {
                    ageLimit = validAgeLimits.FirstOrDefault(a => a.Authority == null);
                }

                return ageLimit;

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
