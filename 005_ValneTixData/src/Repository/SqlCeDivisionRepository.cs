/*
 * Stores Division records in one SQL table and keeps them in two static in-memory caches: one
 * keyed by ID (s_cache, inherited) and one keyed by the authority's abbreviation joined to the
 * division's abbreviation with '|' (s_cacheByAbbr). Every read turns rows into objects through
 * ReaderToDivision, which checks both caches before building a new Division. As a result, a cached
 * row always comes back as the same instance. Add and Update write to the database inside a
 * transaction on the unit of work's connection and then refresh the caches. Every method casts the
 * unit of work to MemoryUnitOfWork, so any other implementation fails at that cast.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Division repository that passes "tblDivisions" to its base class as the table name, so every
    /// query here formats m_tableName into its SQL.
    /// </summary>
    [UsedImplicitly]
    internal class SqlCeDivisionRepository :
        SqlCeRepositoryBase<Division>,
        IDivisionRepository
    {
        #region Construction

        public SqlCeDivisionRepository()
            : base("tblDivisions")
        {
        }

        #endregion

        #region IRepository<Division> Members

        /// <summary>
        /// Delegates to the base GetByID, passing ReaderToDivision so the result comes from or goes
        /// into the caches.
        /// </summary>
        public Division GetByID(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToDivision);
        }

        /// <summary>
        /// Makes the same call as GetByID, so both methods give the same result for the same ID.
        /// </summary>
        public Division GetOrNull(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToDivision);
        }

        public IEnumerable<Division> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToDivision);
        }

        /// <summary>
        /// Inserts the row, then reads the new identity inside the same transaction, so the ID is
        /// set before the commit and before the object goes into either cache.
        /// </summary>
        protected override void Add(IUnitOfWork uow, Division obj)
        {
            // NB: This method is only called from FTEntity.Save() and so the parameter object is
            //     not allowed to be NULL. Do NOT check for NULL here.

            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    // Inserts the authority column along with name and abbreviation; Update never
                    // writes that column again.
                    cmd.CommandText = String.Format(
                        @"
                                                INSERT INTO {0} 
                                                    ({1}, {2}, {3}) 
                                                VALUES 
                                                    (@name, @abbr, @auth)",
                        m_tableName, kNameColName, kAbbrColName, kAuthIDColName);
                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<FTEntity>(cmd, "@auth", obj.Authority);
                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                    // Clears the insert parameters so the same command can be reused for the
                    // identity query.
                    cmd.Parameters.Clear();

                    // Capture the ID of the just-added entity.
                    cmd.CommandText = "SELECT @@IDENTITY";
                    LogSql(uow, cmd);
                    // ExecuteScalar returns a boxed decimal here; unboxing needs the exact type,
                    // so it is unboxed to decimal first and then converted to long.
                    obj.ID = (long)((decimal)cmd.ExecuteScalar());
                    trans.Commit();
                }
            }

            // Put the object in the cache.
            s_cache[obj.ID] = obj;
            s_cacheByAbbr[obj.AuthDivAbbr] = obj;
        }

        /// <summary>
        /// Only name and abbreviation are written; the authority column is never changed here.
        /// After a save, s_cacheByAbbr holds this object only under its current abbreviation.
        /// </summary>
        protected override void Update(IUnitOfWork uow, Division obj)
        {
            // NB: This method is only called from FTEntity.Save() and so the parameter object is
            //     not allowed to be NULL. Do NOT check for NULL here.

            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    cmd.CommandText = String.Format(
                        @"
                                                UPDATE {0} SET 
                                                    {1} = @name, 
                                                    {2} = @abbr
                                                WHERE
                                                    {3} = @id",
                        m_tableName, kNameColName, kAbbrColName, kIDColName);
                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<long>(cmd, "@id", obj.ID);
                    LogSql(uow, cmd);
                    // Runs the update inside its own transaction on the unit of work's connection
                    // and commits it before the caches are touched.
                    cmd.ExecuteNonQuery();

                    trans.Commit();
                }
            }

            // Re-key the abbreviation cache so only the current abbreviation maps to this object.
            List<string> staleKeys = new List<string>();
            // Stale keys are collected first because removing entries from a Dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (KeyValuePair<string, Division> entry in s_cacheByAbbr)
            {
                // Matches by reference, so another Division instance with equal values keeps its
                // cache entry.
                if (ReferenceEquals(entry.Value, obj))
                {
                    staleKeys.Add(entry.Key);
                }
            }
            foreach (string staleKey in staleKeys)
            {
                s_cacheByAbbr.Remove(staleKey);
            }
            s_cacheByAbbr[obj.AuthDivAbbr] = obj;
        }

        public void Delete(IUnitOfWork uow, Division obj)
        {
        }

        public void Remove(Division obj)
        {
            // Nothing to do here for permanent entities.  We only need to do this for the Undo/Redo
            // user entities.
        }

        /// <summary>
        /// Always queries the database and never checks a cache first; only the first matching row
        /// is read. Returns null for a null or empty name.
        /// </summary>
        public Division GetByName(IUnitOfWork uow, Authority auth, String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }

            Division ret = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = String.Format(
                    "SELECT * FROM {0} WHERE {1} = @name AND {2} = @auth",
                    m_tableName, kNameColName, kAuthIDColName);
                AddParameter<string>(cmd, "@name", name);
                AddParameter<long>(cmd, "@auth", auth.ID);
                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                        {
                            ret = ReaderToDivision(uow, reader);
                        }

                        reader.Close();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// The cache key joins the two abbreviations with '|'; for example, authority "A" and
        /// division "N" give "A|N". A miss queries the database, and ReaderToDivision caches the
        /// row that it builds.
        /// </summary>
        public Division GetByAbbr(IUnitOfWork uow, Authority auth, String abbr)
        {
            if (String.IsNullOrEmpty(abbr))
            {
                return null;
            }
            String key = String.Format("{0}|{1}", auth.Abbreviation, abbr);
            // A cache hit returns the shared instance without touching the database.
            if (s_cacheByAbbr.ContainsKey(key))
            {
                return s_cacheByAbbr[key];
            }

            Division ret = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = String.Format(
                    "SELECT * FROM {0} WHERE {1} = @abbr AND {2} = @auth",
                    m_tableName, kAbbrColName, kAuthIDColName);
                AddParameter<string>(cmd, "@abbr", abbr);
                AddParameter<long>(cmd, "@auth", auth.ID);
                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        // When no row matches, ret stays null and null is returned.
                        if (reader.Read())
                        {
                            ret = ReaderToDivision(uow, reader);
                        }

                        reader.Close();
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the authority's divisions sorted by name. The list is filled before return, so
        /// it remains valid after the reader and command are disposed. If the reader is null, the
        /// list is empty.
        /// </summary>
        public IEnumerable<Division> GetAll(IUnitOfWork uow, Authority auth)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = String.Format(
                    "SELECT * FROM {0} WHERE {1} = @authid ORDER BY {2}",
                    m_tableName, kAuthIDColName, kNameColName);
                AddParameter<long>(cmd, "@authid", auth.ID);
                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<Division> retSet = new List<Division>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            Division div = ReaderToDivision(uow, reader);
                            retSet.Add(div);
                        }

                        reader.Close();
                    }

                    return retSet;
                }
            }
        }

        /// <summary>
        /// Splits at the first '|': "A|N" becomes authority "A" and division "N", and "A|B|C"
        /// becomes "A" and "B|C". Without a '|', IndexOf returns -1 and Substring(0, -1) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Division GetByAuthDivStr(IUnitOfWork uow, string authDivStr)
        {
            if (String.IsNullOrEmpty(authDivStr))
            {
                return null;
            }
            Int32 index = authDivStr.IndexOf('|');
            String authAbbr = authDivStr.Substring(0, index);
            String abbr = authDivStr.Substring(index + 1);
            // Looks up the Authority by its abbreviation, then reuses GetByAbbr so the
            // abbreviation cache is checked before any query.
            Authority auth = IoC.Resolve<IAuthorityRepository>().GetByAbbr(uow, authAbbr);
            return GetByAbbr(uow, auth, abbr);
        }

        #endregion

        #region From ISqlCeBase

        /// <summary>
        /// Turns the current reader row into a Division, giving priority to objects already cached
        /// so each stored division keeps one instance.
        /// </summary>
        private Division ReaderToDivision(IUnitOfWork uow, IDataReader reader)
        {
            // Do we already have such an object in our cache?
            Int64 id = Read<Int64>(reader, kIDColName);
            // An ID hit returns early, before the authority lookup that the remaining columns
            // would need.
            if (s_cache.ContainsKey(id))
            {
                return s_cache[id];
            }

            String abbr = Read<String>(reader, kAbbrColName);
            String name = Read<String>(reader, kNameColName);
            Int64 authid = Read<Int64>(reader, kAuthIDColName);
            // Create the Division, making sure the object is cached for future use.
            Authority auth = ((IRepository<Authority>)IoC.Resolve<IAuthorityRepository>()).GetByID(uow, authid);
            // Builds the same "authority|division" key format that GetByAbbr uses, for example
            // "A|N" for authority "A" and abbreviation "N".
            String key = String.Format("{0}|{1}", auth.Abbreviation, abbr);
            if (s_cacheByAbbr.ContainsKey(key))
            {
                // Returns an object cached under the abbreviation key even if its ID is not in
                // s_cache; in that case nothing new is added to s_cache.
                return s_cacheByAbbr[key];
            }
            var div = new Division(name, abbr, auth) {ID = id};

            // Add the object to our object cache.
            s_cache[div.ID] = div;
            s_cacheByAbbr[div.AuthDivAbbr] = div;

            return div;
        }

        #endregion

        #region Private Member Data

        /// <summary>
        /// Column names used in every statement above; renaming a database column means changing it
        /// only here.
        /// </summary>
        private const string kNameColName = "Name";
        private const string kAbbrColName = "Abbreviation";
        private const string kAuthIDColName = "AuthorityID";

        #endregion

        /// <summary>
        /// Static, so every instance of this repository shares it; Add, Update and ReaderToDivision
        /// keep it up to date.
        /// </summary>
        private static Dictionary<string, Division> s_cacheByAbbr = new Dictionary<string, Division>();
    }
}
