using System;
using ValneTix.Common;
using ValneTix.Model.Repository;
using log4net;
using NHibernate;

namespace ValneTix.Data
{
    /// <summary>
    /// Owns one NHibernate session for its lifetime; at most one transaction is open at a time, and
    /// it flushes only on commit.
    /// </summary>
    class NHUnitOfWork : IUnitOfWork
    {
        private static ILog s_log = LogManager.GetLogger(typeof(NHUnitOfWork));
        private ISession m_session;
        private ITransaction m_curTrans;
        private Guid m_dbid;

        public NHUnitOfWork(ISessionFactory sessionFactory, Guid dbid)
        {
            m_dbid = dbid;
            m_session = sessionFactory.OpenSession();
            // Changes reach the database only when EndTransaction commits, not on queries in
            // between.
            m_session.FlushMode = NHibernate.FlushMode.Commit;
            m_curTrans = null;
        }

        #region IUnitOfWork Interface
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Rolls back a transaction that was never ended, as when a using block is left by an
        /// exception, and then closes the session.
        /// </summary>
        private void Close()
        {
            if (m_curTrans != null)
            {
                s_log.Fatal("NHUnitOfWork::Close(): A transaction has not been ended!");
                RollbackTransaction();
            }
            if (m_session != null)
            {
                m_session.Close();
                m_session = null;
            }
        }

        public Guid DatabaseID
        {
            get { return m_dbid; }
        }


        /// <summary>
        /// Nesting is refused, and after a failed commit the session has been closed, so Begin
        /// throws NHibernate_NotInSession from then on.
        /// </summary>
        public void BeginTransaction()
        {
            if (m_curTrans != null)
            {
                s_log.Fatal("NHUnitOfWork::BeginTransaction(): Already in an a transaction!");
                throw new FTException(FTErrorCode.NHibernate_AlreadyInTransaction);
            }
            if (m_session == null)
            {
                s_log.Fatal("NHUnitOfWork::BeginTransaction(): Not in a session!");
                throw new FTException(FTErrorCode.NHibernate_NotInSession);
            }
            m_curTrans = m_session.BeginTransaction();
        }

        /// <summary>
        /// Commits the open transaction; on failure it rolls back, closes the session and rethrows,
        /// leaving this unit of work unusable.
        /// </summary>
        public void EndTransaction()
        {
            if (m_curTrans == null)
            {
                s_log.Fatal("NHUnitOfWork::EndTransaction(): Not in a transaction!");
                throw new FTException(FTErrorCode.NHibernate_NotInTransaction);
            }

            try
            {
                m_curTrans.Commit();
                m_curTrans.Dispose();
                m_curTrans = null;
            }
            catch (NHibernate.HibernateException ex)
            {
                s_log.Debug("NHUnitOfWork::EndTransaction(): Commit Failed!");
                // NHibernate behavior after a commit fails is:
                //   Flush: Don't flush
                //   TransactionContext: Purge everything added since BeginTransaction
                //   Transaction: Purge everyting in this session
                if (m_curTrans != null)
                {
                    RollbackTransaction();
                    Close();
                }

                FTErrorCode ftErr = FTErrorCode.NHibernate_GenericError;
                string msg = ex.Message;
                // Stale state is reported as NHibernate_StaleOrMissingData with a user-facing message; other
                // NHibernate errors become NHibernate_GenericError.
                if (ex is StaleStateException)
                {
                    s_log.Info("StaleData: " + msg);
                    msg = "Another user has made a change that conflicts with your change.  Your changes must be redone - operation cancelled.";
                    ftErr = FTErrorCode.NHibernate_StaleOrMissingData;
                }

                s_log.Error(msg);
                throw new FTDatabaseException(ftErr, ex);
            }
            catch
            {
                s_log.Debug("NHUnitOfWork::EndTransaction(): Commit Failed, unknown exception!");
                // NHibernate behavior after a commit fails is:
                //   Flush: Don't flush
                //   TransactionContext: Purge everything added since BeginTransaction
                //   Transaction: Purge everyting in this session
                if (m_curTrans != null)
                {
                    // If Rollback itself throws, Close is skipped and that exception replaces the
                    // original one.
                    RollbackTransaction();
                    Close();
                }
                throw;
            }
        }

        private void RollbackTransaction()
        {
            if (m_curTrans == null)
            {
                s_log.Fatal("RollbackTransaction(): Not in a transaction!");
                throw new FTException(FTErrorCode.NHibernate_NotInTransaction);
            }

            m_curTrans.Rollback();
            m_curTrans.Dispose();
            m_curTrans = null;
        }

        #endregion IUnitOfWork Interface

        public ISession Session
        {
            get { return m_session; }
        }

    }
}
