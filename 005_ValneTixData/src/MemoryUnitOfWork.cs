/*
 * Wraps a connection and a database ID supplied by the caller to meet the unit-of-work contract
 * without any transactions. BeginTransaction, EndTransaction and Dispose do nothing, so nothing is
 * committed, rolled back or closed here, and the connection stays with whoever created it.
 */
using System;
using System.Data;
using ValneTix.Model.Repository;
using log4net;

namespace ValneTix.Data
{
    class MemoryUnitOfWork : IUnitOfWork
    {
        private IDbConnection m_sqlConn;
        private Guid m_dbid;
        private ILog m_log = LogManager.GetLogger(typeof(MemoryUnitOfWork));

        public MemoryUnitOfWork(IDbConnection sqlConn, Guid dbid)
        {
            m_sqlConn = sqlConn;
            m_dbid = dbid;
        }

        #region IUnitOfWork Interface
        public void Dispose()
        {}

        public IDbConnection Connection
        {
            get { return m_sqlConn; }
        }

        public ILog Log 
        { 
            get { return m_log; }
        }


        public void BeginTransaction()
        {}

        public void EndTransaction()
        {}

        public Guid DatabaseID
        {
            get { return m_dbid; }
        }
        #endregion IUnitOfWork Interface
    }
}
