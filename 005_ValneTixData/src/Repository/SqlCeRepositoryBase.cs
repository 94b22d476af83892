/*
 * Gives SQL CE repositories their shared plumbing: reads by ID and of the full table, which hand
 * each row to a caller-supplied mapping function, and Persist, which dispatches to the subclass's
 * Add or Update. It also supplies typed parameter binding, DBNull-aware column reads and optional
 * SQL logging. All data access goes through the connection of a MemoryUnitOfWork, so the unit of
 * work passed in must be one. Because the static cache lives in a generic class, each entity type
 * T has one dictionary, shared by every repository instance of that type for the life of the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using log4net;

namespace ValneTix.Data.Repository
{
    abstract class SqlCeRepositoryBase<T> where T : FTEntity
    {
        protected SqlCeRepositoryBase(string tableName)
        {
            m_tableName = tableName;
        }

        /// <summary>
        /// Returns null for ID 0 without a query, then the cached object if there is one. Otherwise
        /// it maps the first matching row with readerToObjFunc, or returns null when none exists.
        /// The cache is filled only by the mapping function, not here.
        /// </summary>
        protected T GetByID(IUnitOfWork uow, long id, 
            Func<IUnitOfWork, IDataReader, T> readerToObjFunc)
        {
            if (id == 0)
            {
                return null;
            }
            
            if (s_cache.ContainsKey(id))
            {
                return s_cache[id];
            }

            T ret = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    "SELECT * FROM {0} WHERE {1} = @id",
                    m_tableName, kIDColName);
                AddParameter<long>(cmd, "@id", id);
                LogSql(uow, cmd);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                        {
                            ret = readerToObjFunc(uow, reader);
                        }
                        reader.Close();
                    }
                }

            }

            return ret;
        }

        /// <summary>
        /// Reads every row of the table with no ORDER BY, so the order is whatever the database
        /// returns; the list is built fully before the reader is closed.
        /// </summary>
        protected IEnumerable<T> GetAllUnsorted(IUnitOfWork uow, 
            Func<IUnitOfWork, IDataReader, T> readerToObjFunc)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0}", m_tableName);
                LogSql(uow, cmd);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<T> lst = new List<T>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            lst.Add(readerToObjFunc(uow, reader));
                        }
                        reader.Close();
                    }
                    return lst;
                }
            }
        }
        /// <summary>
        /// An ID of 0 marks an object never stored, so it goes to Add; any other ID goes to Update.
        /// </summary>
        public void Persist(IUnitOfWork uow, T obj)
        {
            if (obj.ID == 0)
            {
                Add(uow, obj);
            }
            else
            {
                Update(uow, obj);
            }
        }

        /// <summary>
        /// Leaves obj as it is; it is not reloaded from the database.
        /// </summary>
        public void Refresh(IUnitOfWork uow, T obj)
        {
            // Do nothing!
        }

        protected abstract void Add(IUnitOfWork uow, T obj);
        protected abstract void Update(IUnitOfWork uow, T obj);

        protected void AddParameter<P>(IDbCommand cmd, string paramName, P paramValue)
        {
            AddParameter<P>(cmd, paramName, (object)paramValue);
        }

        protected void AddParameter<P>(IDbCommand cmd, string paramName, object paramValue)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = paramName;
            Type type = typeof(P);
            if (type == typeof(string))
            {
                param.DbType = DbType.String;
                param.Value = paramValue == null ? (object)DBNull.Value : paramValue;
            }
            else if (type == typeof(int) || type == typeof(int?))
            {
                param.DbType = DbType.Int32;
                param.Value = paramValue == null ? (object)DBNull.Value : paramValue;
            }
            else if (type == typeof(long) || type == typeof(long?))
            {
                param.DbType = DbType.Int64;
                param.Value = paramValue == null ? (object)DBNull.Value : paramValue;
            }
            else if (type == typeof(uint) || type == typeof(uint?))
            {
                param.DbType = DbType.Int32;
                param.Value = paramValue == null ? (object)DBNull.Value : paramValue;
            }
            else if (typeof(FTEntity).IsAssignableFrom(type))
            {
                param.DbType = DbType.Int64;
                param.Value = paramValue == null ? (object)DBNull.Value : ((FTEntity)paramValue).ID;
            }
            else if (type == typeof(bool) || type == typeof(bool?))
            {
                param.DbType = DbType.Int32;
                param.Value = paramValue == null ? (object)DBNull.Value : (((bool)paramValue) == true ? 1 : 0);
            }
            else if (type == typeof(Guid) || type == typeof(Guid?))
            {
                param.DbType = DbType.Guid;
                param.Value = (paramValue == null ? (object)DBNull.Value : paramValue);
            }
            else if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                param.DbType = DbType.DateTime;
                param.Value = (paramValue == null ? (object)DBNull.Value : paramValue);
            }
            else if (type.IsEnum)
            {
                // Enums are stored by name, as the readers parse them back.
                param.DbType = DbType.String;
                param.Value = paramValue.ToString();
            }
            else
            {
                // An unsupported type is logged and throws FTException, and the parameter is not
                // added to the command.
                log4net.LogManager.GetLogger(typeof(SqlCeRepositoryBase<T>)).ErrorFormat(
                    "Param type {0} not known", type);
                throw new FTException(FTErrorCode.MemDB_InvalidSqlParam);
            }

            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// A DBNull column yields default(P), such as null for string or 0 for long. Any other
        /// value is unboxed, so P must match the column's CLR type exactly or an
        /// InvalidCastException is thrown.
        /// </summary>
        protected P Read<P>(IDataReader reader, string colName)
        {
            object val = reader[colName];
            if (val == DBNull.Value)
            {
                return default(P);
            }
            return (P)val;
        }

        protected void LogSql(IUnitOfWork uow, IDbCommand cmd)
        {
            if (NHDatabase.s_bShowSql == false)
            {
                return;
            }

            if (((MemoryUnitOfWork)uow).Log != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(cmd.CommandText);
                if (cmd.Parameters.Count > 0)
                {
                    foreach (IDataParameter param in cmd.Parameters)
                    {
                        sb.AppendFormat("{0}={1}, ", param.ParameterName, param.Value);
                    }
                }
                ((MemoryUnitOfWork)uow).Log.Debug(sb.ToString());
            }
        }

        protected string m_tableName;

        protected const string kIDColName = "ID";
        /// <summary>
        /// Keyed by entity ID; subclasses add and remove entries, and GetByID reads them.
        /// </summary>
        protected static Dictionary<long, T> s_cache = new Dictionary<long, T>();
    }
}
