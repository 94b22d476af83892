/*
 * Stores application settings as name/value rows in the tblAppSettings table, reaching the
 * database through the connection of the MemoryUnitOfWork that each IUnitOfWork argument is cast
 * to. Reads by ID, by name or of all rows turn each row into an AppSetting through
 * ReaderToAppSetting. Add, Update and Delete each open their own transaction and commit it before
 * returning. Add writes the row and then copies the new identity onto the object; Update finds its
 * row by name, while Delete finds it by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    internal class SqlCeAppSettingRepository : SqlCeRepositoryBase<AppSetting>, IAppSettingRepository
    {
        #region Constants

        private const string kNameColName = "Name";
        private const string kValueColName = "Value";
        #endregion Constants

        public SqlCeAppSettingRepository() : base("tblAppSettings") { }

        #region IRepository Members

        public AppSetting GetByID(IUnitOfWork uow, long id)
        {
            // The base class runs the lookup; this class supplies only the mapping from a row to
            // an AppSetting.
            return GetByID(uow, id, ReaderToAppSetting);
        }

        public AppSetting GetOrNull(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToAppSetting);
        }

        public IEnumerable<AppSetting> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToAppSetting);
        }

        protected override void Add(IUnitOfWork uow, AppSetting obj)
        {
            // The transaction covers both the insert and the identity query, so both run on the
            // same connection one after the other.
            using (IDbTransaction transaction = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = transaction;
                    cmd.CommandText = String.Format(@"
                                            INSERT INTO {0} 
                                                ({1}, {2}) 
                                            VALUES 
                                                (@name, @val)",
                                                    m_tableName,
                                                    kNameColName,
                                                    kValueColName);
                    AddParameter(cmd, @"@name", obj.Name);
                    AddParameter(cmd, @"@val", obj.Value);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();

                    // The same command and transaction are reused for the identity query, which
                    // takes no parameters, so the insert's parameters are cleared first.
                    cmd.Parameters.Clear();
                    cmd.CommandText = @"SELECT @@IDENTITY";
                    
                    LogSql(uow, cmd);
                    // The value is first unboxed as decimal and only then converted. Unboxing the
                    // returned object straight to long would throw InvalidCastException, so the
                    // scalar is expected to arrive as a boxed decimal.
                    obj.ID = (long)(decimal)cmd.ExecuteScalar();
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// The row is matched on the Name column, so obj.ID plays no part here. Every row with that
        /// name gets the new value, and an unknown name changes no rows without raising an error.
        /// </summary>
        protected override void Update(IUnitOfWork uow, AppSetting obj)
        {
            using (IDbTransaction transaction = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = transaction;
                    cmd.CommandText = String.Format(@"
                                            UPDATE {0} SET
                                                {1} = @val
                                            WHERE 
                                                {2} = @name",
                                                    m_tableName,
                                                    kValueColName,
                                                    kNameColName);
                    AddParameter(cmd, @"@val", obj.Value);
                    AddParameter(cmd, @"@name", obj.Name);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        public void Delete(IUnitOfWork uow, AppSetting obj)
        {
            using (IDbTransaction transaction = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = transaction;
                    cmd.CommandText = String.Format(@"DELETE FROM {0} WHERE ID = @id", m_tableName);
                    AddParameter(cmd, @"@id", obj.ID);

                    cmd.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }

        public void Remove(AppSetting obj)
        {
            // Nothing tor remove
        }

        #endregion IRepository Members

        #region IAppSettingRepository Members

        public AppSetting GetByName(IUnitOfWork uow, String name)
        {
            AppSetting setting = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                // The name is passed as a parameter, so it never becomes part of the SQL text.
                cmd.CommandText = String.Format(@"SELECT * FROM {0} WHERE {1} = @name", m_tableName, kNameColName);
                AddParameter(cmd, @"@name", name);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        // Only the first matching row is read, so if several rows share a name,
                        // any after the first are ignored. With no match, setting stays null and
                        // null is returned.
                        if (reader.Read())
                        {
                            setting = ReaderToAppSetting(uow, reader);
                        }
                        reader.Close();
                    }
                }
            }
            return setting;
        }

        #endregion IAppSettingRepository Members

        #region Implementation

        /// <summary>
        /// Reads the ID, Name and Value columns of the reader's current row, so the reader must
        /// already be placed on a row. The ID is set after construction because the constructor
        /// takes only a name and a value.
        /// </summary>
        private AppSetting ReaderToAppSetting(IUnitOfWork uow, IDataReader reader)
        {
            long id = Read<long>(reader, kIDColName);
            String name = Read<String>(reader, kNameColName);
            String val = Read<String>(reader, kValueColName);
            AppSetting setting = new AppSetting(name, val);
            setting.ID = id;
            return setting;
        }

        #endregion Implementation
    }
}
