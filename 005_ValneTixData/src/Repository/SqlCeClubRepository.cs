/*
 * Reads and writes fencing clubs in the tblClubs table through the SQL connection held by a
 * MemoryUnitOfWork, and keeps loaded objects in the base class's s_cache keyed by ID. Every query
 * passes its rows through ReaderToClub. That method returns the cached instance when the ID is
 * already known, and otherwise builds a club whose country and division come from other
 * repositories. A club can point at another club through DuplicateOfID. The ID, member-number and
 * FredID lookups pass their hit through GetDuplicate to reach the club at the end of that chain,
 * while the list queries drop such rows. Each write runs in its own transaction and changes the
 * cache only after commit.
 */
using System.Collections.Generic;
using System.Data;
using System.Resources;
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Every method casts the IUnitOfWork it receives to MemoryUnitOfWork, so passing any other
    /// implementation throws InvalidCastException.
    /// </summary>
    [UsedImplicitly]
    class SqlCeClubRepository : SqlCeRepositoryBase<FencingClub>, IClubRepository
    {
        /// <summary>
        /// Column names are spliced into the SQL text with string.Format; only values travel as
        /// command parameters.
        /// </summary>
        private const string kNameColName = "Name";
        private const string kAbbrColName = "Abbreviation";
        private const string kLocColName = "Location";
        private const string kMemNumColName = "MemberNum";
        private const string kCountryColName = "CountryID";
        private const string kDivColName = "DivisionID";
        private const string kFredIDColName = "FredID";
        private const string kDupeIDColName = "DuplicateOfID";

        /// <summary>
        /// Binds the base repository to tblClubs, which m_tableName then supplies to every query in
        /// this class.
        /// </summary>
        public SqlCeClubRepository() : base("tblClubs")
        {
        }

        /// <summary>
        /// Discards the duplicate flag, so the caller gets the club at the end of the duplicate
        /// chain without learning whether a redirect happened.
        /// </summary>
        public FencingClub GetByID(IUnitOfWork uow, long id)
        {
            bool bDupe;
            return GetByID(uow, id, out bDupe);
        }

        /// <summary>
        /// Runs the same code as GetByID: it follows the duplicate chain and returns null when no
        /// row matches.
        /// </summary>
        public FencingClub GetOrNull(IUnitOfWork uow, long id)
        {
            bool bDupe;
            return GetByID(uow, id, out bDupe);
        }

        /// <summary>
        /// Loads the row through the base GetByID with ReaderToClub as the mapper, then lets
        /// GetDuplicate follow DuplicateOfID links and report in bDupe whether any were taken.
        /// </summary>
        public FencingClub GetByID(IUnitOfWork uow, long id, out bool bDupe)
        {
            FencingClub club = GetByID(uow, id, ReaderToClub);
            return GetDuplicate(uow, club, out bDupe);
        }

        /// <summary>
        /// Null or empty names return null without a query. The result is not passed through
        /// GetDuplicate, so a club marked as a duplicate comes back as itself.
        /// </summary>
        public FencingClub GetByName(IUnitOfWork uow, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            FencingClub club = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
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
                        // Only the first matching row is mapped; further rows with the same name
                        // are ignored.
                        if (reader.Read())
                            club = ReaderToClub(uow, reader);
                        reader.Close();
                    }
                }
            }

            return club;
        }

        /// <summary>
        /// Follows DuplicateOfID links until it reaches a club with no link. Example: club 5 points
        /// to 9 and 9 has no link, so the result is club 9 with bDupe true. A link of 0 ends the
        /// walk with null and bDupe true. If a link target cannot be loaded, the walk stops and
        /// returns the last club reached. When the very first link fails, that is the input club
        /// with bDupe false. A null club returns null with bDupe false.
        /// </summary>
        private FencingClub GetDuplicate(IUnitOfWork uow, FencingClub club, out bool bDupe)
        {
            bDupe = false;

            while (club != null && club.DuplicateOfID.HasValue)
            {
                FencingClub c;
                if (club.DuplicateOfID == 0)
                {
                    bDupe = true;
                    club = null;
                    break;
                }
                // Calls the base GetByID rather than this class's overload, so each step loads a
                // single row and only this loop follows the chain.
                c = GetByID(uow, club.DuplicateOfID.Value, ReaderToClub);
                if (c != null)
                {
                    bDupe = true;
                    club = c;
                }
                else
                    break;
            }

            return club;
        }

        /// <summary>
        /// Returns rows in whatever order the database yields them, including clubs marked as
        /// duplicates.
        /// </summary>
        public IEnumerable<FencingClub> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToClub);
        }
        #region SqlRepositoryBase Overrides

        protected override void Add(IUnitOfWork uow, FencingClub obj)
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
                                            INSERT INTO {0} 
                                                ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}) 
                                            VALUES 
                                                (@name, @abbr, @loc, @memnum, @cid, @divid, @fred, @dupe)",
                                                    m_tableName, kNameColName, kAbbrColName, kLocColName,
                                                    kMemNumColName, kCountryColName, kDivColName,
                                                    kFredIDColName, kDupeIDColName);

                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<string>(cmd, "@loc", obj.Location);
                    AddParameter<string>(cmd, "@memnum", obj.MemberNum);
                    AddParameter<FTEntity>(cmd, "@cid", obj.Country);
                    AddParameter<FTEntity>(cmd, "@divid", obj.Division);
                    AddParameter<int>(cmd, "@fred", obj.FredID);
                    AddParameter<long?>(cmd, "@dupe", obj.DuplicateOfID);

                    LogSql(uow, cmd);

                    cmd.ExecuteNonQuery();

                    // The command is reused for the identity query, so the insert's parameters
                    // must be removed first.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT @@IDENTITY";
                    LogSql(uow, cmd);

                    // The boxed scalar is unboxed as decimal before the conversion to long,
                    // because unboxing straight to long would throw InvalidCastException. The
                    // object's ID is set before Commit runs.
                    obj.ID = (long)(decimal)cmd.ExecuteScalar();
                    t.Commit();
                }
            }
            // The cache entry is written only after Commit returns, so an exception earlier in the
            // method leaves the cache unchanged.
            s_cache[obj.ID] = obj;
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches the object's ID; the cache is not
        /// touched here.
        /// </summary>
        protected override void Update(IUnitOfWork uow, FencingClub obj)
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
                                                {2} = @abbr,
                                                {3} = @loc,
                                                {4} = @memnum,
                                                {5} = @cid,
                                                {6} = @divid,
                                                {7} = @fred,
                                                {8} = @dupe
                                            WHERE 
                                                {9} = @id",
                                                    m_tableName, kNameColName, kAbbrColName, kLocColName, kMemNumColName,
                                                    kCountryColName, kDivColName, kFredIDColName, kDupeIDColName,
                                                    kIDColName);

                    AddParameter<string>(cmd, "@name", obj.Name);
                    AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
                    AddParameter<string>(cmd, "@loc", obj.Location);
                    AddParameter<string>(cmd, "@memnum", obj.MemberNum);
                    AddParameter<FTEntity>(cmd, "@cid", obj.Country);
                    AddParameter<FTEntity>(cmd, "@divid", obj.Division);
                    AddParameter<int>(cmd, "@fred", obj.FredID);
                    AddParameter<long?>(cmd, "@dupe", obj.DuplicateOfID);
                    // The @id value is bound from the club object itself as an FTEntity, the same
                    // way Country and Division are bound for their ID columns.
                    AddParameter<FTEntity>(cmd, "@id", obj);

                    LogSql(uow, cmd);

                    cmd.ExecuteNonQuery();

                    t.Commit();
                }
            }
        }
        #endregion

        #region IRepository Implementation
        /// <summary>
        /// Deletes the row by ID. After commit it removes the cache entry and sets the object's ID
        /// to 0. Unlike the other writes, no SQL is logged.
        /// </summary>
        public void Delete(IUnitOfWork uow, FencingClub obj)
        {
            using (IDbTransaction t = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand();
                using (cmd)
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = t;
                    cmd.CommandText = string.Format("DELETE FROM {0} WHERE ID = @id", m_tableName);
                    AddParameter<long>(cmd, "@id", obj.ID);

                    cmd.ExecuteNonQuery();

                    t.Commit();
                }
            }
            s_cache.Remove(obj.ID);
            obj.ID = 0;
        }

        public void Remove(FencingClub obj)
        {
            // Do Nothing...
        }
        #endregion

        #region IClubRepository Implementation

        /// <summary>
        /// Lists only clubs with DuplicateOfID IS NULL, ordered by name. Each row goes through
        /// ReaderToClub, so clubs already in the cache come back as their cached instances.
        /// </summary>
        public IEnumerable<FencingClub> GetAllAlphabetical(IUnitOfWork uow)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} WHERE {1} IS NULL ORDER BY {2}",
                                                m_tableName, kDupeIDColName, kNameColName);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<FencingClub> list = new List<FencingClub>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            FencingClub club = ReaderToClub(uow, reader);
                            list.Add(club);
                        }
                        reader.Close();
                    }

                    return list;
                }
            }
        }

        /// <summary>
        /// Finds names containing the given text, leaving out the club with excludeID and every
        /// club marked as a duplicate. Example: name "Blade" becomes the pattern %Blade%, which
        /// matches both "Blade FC" and "Old Blade".
        /// </summary>
        public IEnumerable<FencingClub> GetSimilarNames(IUnitOfWork uow, string name, long excludeID)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                {1} LIKE @name AND {2} != @id AND {3} IS NULL
                                            ORDER BY {4}", m_tableName, kNameColName, kIDColName,
                                                kDupeIDColName, kNameColName);
                // A null name concatenates to %%, which matches every non-null name.
                AddParameter<string>(cmd, "@name", "%" + name + "%");
                AddParameter<long>(cmd, "@id", excludeID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<FencingClub> list = new List<FencingClub>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            FencingClub club = ReaderToClub(uow, reader);
                            list.Add(club);
                        }
                        reader.Close();
                    }

                    return list;
                }
            }
        }
        
        /// <summary>
        /// Matches abbreviations that start with the given text, filtered like GetSimilarNames and
        /// still ordered by name. Example: abbr "NY" becomes NY%, which matches "NYFC" but not
        /// "ANY".
        /// </summary>
        public IEnumerable<FencingClub> GetSimilarAbbrs(IUnitOfWork uow, string abbr, long excludeID)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                {1} LIKE @abbr AND {2} != @id AND {3} IS NULL
                                            ORDER BY {4}", m_tableName, kAbbrColName, kIDColName,
                                                kDupeIDColName, kNameColName);
                AddParameter<string>(cmd, "@abbr", abbr + "%");
                AddParameter<long>(cmd, "@id", excludeID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<FencingClub> list = new List<FencingClub>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            FencingClub club = ReaderToClub(uow, reader);
                            list.Add(club);
                        }
                        reader.Close();
                    }

                    return list;
                }
            }
        }
        
        /// <summary>
        /// Drops the duplicate flag from the three-argument overload.
        /// </summary>
        public FencingClub GetByMemberNum(IUnitOfWork uow, string memNum)
        {
            bool bDupe;
            return GetByMemberNum(uow, memNum, out bDupe);
        }

        /// <summary>
        /// Null or empty member numbers return null with bDupe false and run no query. Otherwise
        /// the first matching row, or null when none matches, goes through GetDuplicate.
        /// </summary>
        public FencingClub GetByMemberNum(IUnitOfWork uow, string memNum, out bool bDupe)
        {
            if (string.IsNullOrEmpty(memNum))
            {
                bDupe = false;
                return null;
            }

            FencingClub club = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} WHERE {1} = @memnum",
                                                m_tableName,
                                                kMemNumColName);
                AddParameter<string>(cmd, "@memnum", memNum);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                            club = ReaderToClub(uow, reader);
                        reader.Close();
                    }
                }
            }

            return GetDuplicate(uow, club, out bDupe);
        }

        public FencingClub GetByFredID(IUnitOfWork uow, int fredID, out bool bDupe)
        {
            // A FredID of 0 counts as absent: no query runs, and the result is null with bDupe
            // false.
            if (fredID == 0)
            {
                bDupe = false;
                return null;
            }
            FencingClub club = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("SELECT * FROM {0} WHERE {1} = @fid",
                                                m_tableName,
                                                kFredIDColName);
                AddParameter<int>(cmd, "@fid", fredID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                            club = ReaderToClub(uow, reader);
                        reader.Close();
                    }
                }
            }

            return GetDuplicate(uow, club, out bDupe);
        }

        /// <summary>
        /// Matches exactly on either name or abbreviation, skips clubs marked as duplicates, and
        /// orders the result by name.
        /// </summary>
        public IEnumerable<FencingClub> GetSimilarClubs(IUnitOfWork uow, string name, string abbr)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                ({1} = @name OR {2} = @abbr) AND {3} IS NULL
                                            ORDER BY {4}", m_tableName, kNameColName, kAbbrColName,
                                                kDupeIDColName, kNameColName);
                AddParameter<string>(cmd, "@name", name);
                AddParameter<string>(cmd, "@abbr", abbr);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    List<FencingClub> list = new List<FencingClub>();
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            FencingClub club = ReaderToClub(uow, reader);
                            list.Add(club);
                        }
                        reader.Close();
                    }

                    return list;
                }
            }
        }

        public void MergeClubs(IUnitOfWork uow, FencingClub mergeFrom, FencingClub mergeTo)
        {
            // No implementation
        }

        #endregion
        /// <summary>
        /// Builds a FencingClub from one row. On a cache hit for the ID it returns the existing
        /// instance without reading the other columns, so the cached values take precedence over
        /// the row's current contents.
        /// </summary>
        private FencingClub ReaderToClub(IUnitOfWork uow, IDataReader reader)
        {
            long id = Read<long>(reader, kIDColName);

            if (s_cache.ContainsKey(id))
                return s_cache[id];

            string kName = Read<string>(reader, kNameColName);
            string kAbbr = Read<string>(reader, kAbbrColName);
            string kLoc = Read<string>(reader, kLocColName);
            string memNum = Read<string>(reader, kMemNumColName);
            // Country and division are stored as IDs and read as long; the objects themselves come
            // from the repositories resolved below.
            long cID = Read<long>(reader, kCountryColName);
            long dID = Read<long>(reader, kDivColName);
            int fredID = Read<int>(reader, kFredIDColName);
            long? dupe = Read<long?>(reader, kDupeIDColName);

            // Both repositories are resolved from the IoC container for each uncached row, and
            // their GetByID results become the club's Country and Division.
            ICountryRepository countryRepo = IoC.Resolve<ICountryRepository>();
            IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();

            FencingClub club = new FencingClub
            {
                ID = id,
                Name = kName,
                Abbreviation = kAbbr,
                Location = kLoc,
                MemberNum = memNum,
                Country = countryRepo.GetByID(uow, cID),
                Division = divRepo.GetByID(uow, dID),
                FredID = fredID,
                DuplicateOfID = dupe
            };

            // Caching before returning lets later queries, including the steps of a GetDuplicate
            // walk, reuse this instance.
            s_cache[club.ID] = club;

            return club;
        }
    }
}
