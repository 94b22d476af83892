/*
 * Reads and writes countries in tblCountries through the MemoryUnitOfWork's connection. It uses
 * two in-memory caches: the base class's s_cache by ID and a static s_cacheByAbbr by abbreviation.
 * ReaderToCountry checks both before building a Country, so repeated queries return shared
 * instances. GetByAbbr rewrites two specific codes, tries the abbreviation cache, and then queries
 * the table. In this code, only Add puts entries into s_cacheByAbbr.
 */
using System.Collections.Generic;
using System.Data;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    [UsedImplicitly]
    class SqlCeCountryRepository : SqlCeRepositoryBase<Country>, ICountryRepository
    {
        private const string kNameColName = "Name";
        private const string kAbbrColName = "Abbreviation";

        /// <summary>
        /// Static, so every instance of this repository shares it; the default string comparer
        /// makes its keys case-sensitive.
        /// </summary>
        private static Dictionary<string, Country> s_cacheByAbbr = new Dictionary<string, Country>();

        public SqlCeCountryRepository() : base("tblCountries") { }

        /// <summary>
        /// GetByID and GetOrNull both delegate to the base lookup with ReaderToCountry as the
        /// mapper and run identical code.
        /// </summary>
        public Country GetByID(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToCountry);
        }

        public Country GetOrNull(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToCountry);
        }

        public IEnumerable<Country> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToCountry);
        }

        #region SqlRepositoryBase Overrides

        protected override void Add(IUnitOfWork uow, Country c)
        {
            using (IDbTransaction t = ((MemoryUnitOfWork) uow).Connection.BeginTransaction())
            {
                IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand();
                using (cmd)
                {
                    cmd.Connection = ((MemoryUnitOfWork) uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = t;
                    cmd.CommandText = string.Format(@"
                                                INSERT INTO {0} 
                                                    ({1}, {2}) 
                                                VALUES 
                                                    (@name, @abbr)",
                                                    m_tableName, kNameColName, kAbbrColName);

                    AddParameter<string>(cmd, "@name", c.Name);
                    AddParameter<string>(cmd, "@abbr", c.Abbreviation);

                    LogSql(uow, cmd);

                    cmd.ExecuteNonQuery();

                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT @@IDENTITY";
                    LogSql(uow, cmd);
                    
                    // The scalar is unboxed as decimal and then converted, because a direct unbox
                    // to long would throw InvalidCastException.
                    c.ID = (long) (decimal) cmd.ExecuteScalar();
                    t.Commit();
                }
            }
            // Both caches are filled after commit. The abbreviation key is stored exactly as
            // given, so a lower-case abbreviation is stored under lower case.
            s_cache[c.ID] = c;
            s_cacheByAbbr[c.Abbreviation] = c;
        }
        /// <summary>
        /// Writes name and abbreviation to the row with the matching ID; neither cache is touched
        /// here.
        /// </summary>
        protected override void Update(IUnitOfWork uow, Country obj)
        {
            using (IDbTransaction t = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand();
                using (cmd)
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = t;
                    cmd.CommandText = string.Format(@"
                                                UPDATE {0} SET 
                                                    {1} = @name, 
                                                    {2} = @abbr
                                                WHERE
                                                    {3} = @id", m_tableName, kNameColName, kAbbrColName, kIDColName);
                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<long>(cmd, "@id", obj.ID);

                    LogSql(uow, cmd);

                    cmd.ExecuteNonQuery();

                    t.Commit();
                }
            }
        }

        #endregion

        #region Implementation of IRepository
        public void Delete(IUnitOfWork uow, Country obj)
        {
            // Do nothing...
        }

        public void Remove(Country obj)
        {
            // Do nothing...
        }
        #endregion
        #region Implementation of ICountryRepository

        /// <summary>
        /// Matches Name exactly. Null or empty input returns null without a query, and only the
        /// first matching row is mapped.
        /// </summary>
        public Country GetByName(IUnitOfWork uow, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            Country c = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork) uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} WHERE {1} = @name", 
                                                m_tableName, 
                                                kNameColName);
                AddParameter<string>(cmd, "@name", name);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                            c = ReaderToCountry(uow, reader);
                        reader.Close();
                    }
                }
            }

            return c;
        }

        public Country GetByAbbr(IUnitOfWork uow, string abbr)
        {
            // Null or empty returns null. The checks below compare the upper-cased input, so "lib"
            // and "LIB" both become LBN and "sin" becomes SGP. Any other code keeps its original
            // case for the cache lookup and the query.
            if (string.IsNullOrEmpty(abbr))
                return null;

            // Stupid LIB hack...
            if (abbr.ToUpper() == "LIB")
                abbr = "LBN";

            if (abbr.ToUpper() == "SIN")
                abbr = "SGP";

            // The cache is checked after the rewrite, so a rewritten code finds the entry stored
            // under its replacement. On a miss the query runs, and its result is not added to
            // s_cacheByAbbr here.
            if (s_cacheByAbbr.ContainsKey(abbr))
                return s_cacheByAbbr[abbr];

            Country c = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} WHERE {1} = @abbr",
                                                m_tableName,
                                                kAbbrColName);
                AddParameter<string>(cmd, "@abbr", abbr);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                            c = ReaderToCountry(uow, reader);
                        reader.Close();
                    }
                }
            }

            return c;
        }

        /// <summary>
        /// Returns every country, ordered by Abbreviation when bSortByAbbr is true and by Name
        /// otherwise. The flag only chooses between two constant column names, so no caller text
        /// reaches the SQL.
        /// </summary>
        public IEnumerable<Country> GetAllAlphabetical(IUnitOfWork uow, bool bSortByAbbr)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork) uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork) uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} ORDER BY {1}",
                                                m_tableName, bSortByAbbr ? kAbbrColName : kNameColName);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<Country> list = new List<Country>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            Country c = ReaderToCountry(uow, reader);
                            list.Add(c);
                        }
                        reader.Close();
                    }

                    return list;
                }
            }
        }

        #endregion
        /// <summary>
        /// Checks the ID cache first and the abbreviation cache second. A hit in the abbreviation
        /// cache returns that object even if its ID differs from the row's, and on that path the
        /// row's ID is not added to s_cache. Only a miss in both builds a new Country, which is
        /// then cached by ID only.
        /// </summary>
        private Country ReaderToCountry(IUnitOfWork uow, IDataReader reader)
        {
            long id = Read<long>(reader, kIDColName);
            if (s_cache.ContainsKey(id))
                return s_cache[id];

            string kAbbr = Read<string>(reader, kAbbrColName);
            if (s_cacheByAbbr.ContainsKey(kAbbr))
                return s_cacheByAbbr[kAbbr];

            string name = Read<string>(reader, kNameColName);

            Country c = new Country(name, kAbbr)
            {
                ID = id
            };

            s_cache[c.ID] = c;

            return c;
        }
    }
}
