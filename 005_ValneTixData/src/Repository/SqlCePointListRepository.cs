/*
 * Stores standard point lists in a SQL CE table through the connection of a MemoryUnitOfWork,
 * using the helpers and the per-type object cache of SqlCeRepositoryBase. Reads go through
 * ReaderToPointList, which returns the cached instance for a known ID, so every lookup of the same
 * row yields one shared object. Each write runs in its own transaction: Add fills in the generated
 * ID and caches the object, and Delete evicts it and resets its ID to 0.
 */
using System.Collections.Generic;
using System.Data;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    class SqlCePointListRepository : SqlCeRepositoryBase<StandardPointList>, IPointListRepository
    {
        /// <summary>
        /// Passes the table name used by every query of this repository and its base.
        /// </summary>
        public SqlCePointListRepository() : base("tblStdPointLists") { }

        public StandardPointList GetByID(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToPointList);
        }

        /// <summary>
        /// Behaves exactly like GetByID: the base returns null for ID 0 or for a missing row.
        /// </summary>
        public StandardPointList GetOrNull(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToPointList);
        }

        public IEnumerable<StandardPointList> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToPointList);
        }

        protected override void Add(IUnitOfWork uow, StandardPointList obj)
        {
            // The insert and the identity query share this transaction; if either throws, Commit
            // is skipped and the insert is not committed.
            using (IDbTransaction tx = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    cmd.CommandText = string.Format(@"
                                            INSERT INTO {0} 
                                                ({1}, {2}, {3}) 
                                            VALUES 
                                                (@name, @abbr, @auth)",
                                            m_tableName,
                                            kNameColName,
                                            kAbbrColName,
                                            kAuthIDColName);

                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    // Passed as an FTEntity, the authority is written as its ID, or as DBNull when
                    // it is null.
                    AddParameter<FTEntity>(cmd, "@auth", obj.Authority);
                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();

                    // Get new ID
                    cmd.Parameters.Clear();
                    // The identity query runs on the same connection and transaction, so it
                    // reports the row just inserted; the parameters were cleared first because it
                    // takes none.
                    cmd.CommandText = "SELECT @@IDENTITY";
                    LogSql(uow, cmd);
                    // ExecuteScalar returns the identity as a boxed decimal, which must be unboxed
                    // as decimal before converting to long; casting straight to long would throw
                    // InvalidCastException.
                    obj.ID = (long)(decimal)cmd.ExecuteScalar();
                }

                tx.Commit();
            }

            // Caching only after Commit keeps uncommitted rows out of the cache; later reads of
            // this ID return this very instance.
            s_cache[obj.ID] = obj;
        }

        /// <summary>
        /// Rewrites name, abbreviation and authority for the row with obj.ID and leaves the cache
        /// untouched.
        /// </summary>
        protected override void Update(IUnitOfWork uow, StandardPointList obj)
        {
            using (IDbTransaction tx = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    cmd.CommandText = string.Format(@"
                                            UPDATE {0} SET
                                                {1} = @name,
                                                {2} = @abbr,
                                                {3} = @auth
                                            WHERE 
                                                {4} = @id",
                                            m_tableName,
                                            kNameColName,
                                            kAbbrColName,
                                            kAuthIDColName,
                                            kIDColName);

                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<FTEntity>(cmd, "@auth", obj.Authority);
                    AddParameter<long>(cmd, "@id", obj.ID);
                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                }

                tx.Commit();
            }
        }

        /// <summary>
        /// Deletes the row by ID, then evicts the cached object and sets its ID to 0, so a later
        /// Persist of the same object inserts a new row.
        /// </summary>
        public void Delete(IUnitOfWork uow, StandardPointList obj)
        {
            using (IDbTransaction tx = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    cmd.CommandText = string.Format(
                        "DELETE FROM {0} WHERE ID = @id", m_tableName);
                    AddParameter<long>(cmd, "@id", obj.ID);
                    cmd.ExecuteNonQuery();
                }

                tx.Commit();
            }

            s_cache.Remove(obj.ID);
            obj.ID = 0;
        }

        public void Remove(StandardPointList obj)
        {
            // Do nothing when requested
        }

        /// <summary>
        /// Builds a fresh list of every point list whose authority column equals auth.ID; auth must
        /// not be null, and rows come back in no particular order.
        /// </summary>
        public IEnumerable<StandardPointList> GetByAuthority(IUnitOfWork uow, Authority auth)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    "SELECT * FROM {0} WHERE {1} = @authID",
                    m_tableName, kAuthIDColName);
                AddParameter<string>(cmd, "@authID", auth.ID);
                LogSql(uow, cmd);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<StandardPointList> lst = new List<StandardPointList>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            lst.Add(ReaderToPointList(uow, reader));
                        }
                        reader.Close();
                    }
                    return lst;
                }
            }
        }

        /// <summary>
        /// Returns the first row that matches both the authority ID and the abbreviation, or null
        /// when none does. Unlike the NHibernate age-limit lookup, it does not fall back to rows
        /// without an authority.
        /// </summary>
        public StandardPointList GetByAbbr(IUnitOfWork uow, Authority auth, string abbr)
        {
            StandardPointList ret = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    "SELECT * FROM {0} WHERE {1} = @authID AND {2} = @abbr",
                    m_tableName, kAuthIDColName, kAbbrColName);
                AddParameter<string>(cmd, "@authID", auth.ID);
                AddParameter<string>(cmd, "@abbr", abbr);
                LogSql(uow, cmd);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                        {
                            ret = ReaderToPointList(uow, reader);
                        }
                        reader.Close();
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Maps the current reader row to a StandardPointList: the ID is read first, and a cached
        /// object for that ID is returned before any other column is read.
        /// </summary>
        private StandardPointList ReaderToPointList(IUnitOfWork uow, IDataReader reader)
        {
            long id = Read<long>(reader, kIDColName);
            if (s_cache.ContainsKey(id))
            {
                return s_cache[id];
            }

            string name = Read<string>(reader, kNameColName);
            string abbr = Read<string>(reader, kAbbrColName);
            long authID = Read<long>(reader, kAuthIDColName);
            // The authority is loaded on the same unit of work through the authority repository
            // resolved from IoC; an AuthorityID of DBNull reads as 0.
            Authority auth = IoC.Resolve<IAuthorityRepository>().GetByID(uow, authID);

            StandardPointList obj = new StandardPointList(name, abbr, auth);
            obj.ID = id;
            // Caching here means GetByID, GetAllUnsorted and GetByAuthority all reuse this
            // instance for later reads of the same ID.
            s_cache[obj.ID] = obj;
            return obj;
        }

        private const string kNameColName = "Name";
        private const string kAbbrColName = "Abbreviation";
        private const string kAuthIDColName = "AuthorityID";
    }
}
