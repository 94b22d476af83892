/*
 * Stores age limits in a SQL table through the connection of the unit of work, which must be a
 * MemoryUnitOfWork because every method casts to it. Each write opens its own transaction and
 * keeps an ID-keyed cache in step: Add caches the new row under its identity value, and Delete
 * drops the entry and zeroes the ID. Reads go through Select and ReaderToAgeLimit, which returns
 * the cached instance for an ID already seen, so callers share one object per row. Lookups by
 * authority merge an authority's own limits with the shared ones whose authority column is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Age limits of the local database. A limit with no authority (FIE) is shared by every
    /// authority.
    /// </summary>
    [UsedImplicitly]
    class SqlCeAgeLimitRepository : SqlCeRepositoryBase<AgeLimit>, IAgeLimitRepository
    {
        public SqlCeAgeLimitRepository() : base("tblAgeLimits") { }

        public AgeLimit GetByID(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToAgeLimit);
        }

        public AgeLimit GetOrNull(IUnitOfWork uow, long id)
        {
            return GetByID(uow, id, ReaderToAgeLimit);
        }

        public IEnumerable<AgeLimit> GetAllUnsorted(IUnitOfWork uow)
        {
            return GetAllUnsorted(uow, ReaderToAgeLimit);
        }

        protected override void Add(IUnitOfWork uow, AgeLimit obj)
        {
            // The insert and the identity query below share one transaction on one connection, so
            // @@IDENTITY reads the ID of this insert.
            using (IDbTransaction tx = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    cmd.CommandText = string.Format(@"
                                            INSERT INTO {0} 
                                                ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}) 
                                            VALUES 
                                                (@name, @short, @abbr, @min, @max, @endmo, @endday, @start, @ss, @auth)",
                                            m_tableName,
                                            kNameColName, kShortNameColName, kAbbrColName, kMinYearColName,
                                            kMaxYearColName, kEndMonthColName, kEndDayColName,
                                            kSeasonStartColName, kScoreSheetColName, kAuthIDColName);
                    AddAgeLimitParameters(cmd, obj);
                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();

                    // The identity query takes no parameters, so the insert's parameters are
                    // cleared before the command is reused.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT @@IDENTITY";
                    LogSql(uow, cmd);
                    // The scalar comes back boxed as a decimal, and unboxing needs that exact
                    // type, so it is unboxed as decimal first and then converted to long.
                    obj.ID = (long)(decimal)cmd.ExecuteScalar();
                }

                tx.Commit();
            }

            // The cache entry is set only after the commit, so a failed insert leaves nothing
            // cached.
            s_cache[obj.ID] = obj;
        }

        /// <summary>
        /// The abbreviation and authority never change (AgeLimit.Update leaves them alone).
        /// </summary>
        protected override void Update(IUnitOfWork uow, AgeLimit obj)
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
                                                {1} = @name, {2} = @short, {3} = @abbr, {4} = @min, {5} = @max,
                                                {6} = @endmo, {7} = @endday, {8} = @start, {9} = @ss, {10} = @auth
                                            WHERE 
                                                {11} = @id",
                                            m_tableName,
                                            kNameColName, kShortNameColName, kAbbrColName, kMinYearColName,
                                            kMaxYearColName, kEndMonthColName, kEndDayColName,
                                            kSeasonStartColName, kScoreSheetColName, kAuthIDColName, kIDColName);
                    AddAgeLimitParameters(cmd, obj);
                    // The UPDATE also writes the abbreviation and authority columns, but it writes
                    // back the values the object already holds.
                    AddParameter<long>(cmd, "@id", obj.ID);
                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                }

                tx.Commit();
            }
        }

        public void Delete(IUnitOfWork uow, AgeLimit obj)
        {
            using (IDbTransaction tx = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    cmd.CommandText = string.Format("DELETE FROM {0} WHERE ID = @id", m_tableName);
                    AddParameter<long>(cmd, "@id", obj.ID);
                    cmd.ExecuteNonQuery();
                }

                tx.Commit();
            }

            // The row and the cache entry go together, and the ID is reset to 0 so the object no
            // longer carries the ID of a deleted row.
            s_cache.Remove(obj.ID);
            obj.ID = 0;
        }

        public void Remove(AgeLimit obj)
        {
            // Do nothing when requested
        }

        /// <summary>
        /// The authority's own limits together with those that have no authority, ordered by
        /// abbreviation.
        /// </summary>
        public IEnumerable<AgeLimit> GetAll(IUnitOfWork uow, Authority auth)
        {
            // An abbreviation that exists both for this authority and as a shared limit comes back
            // twice, once for each row, next to each other in abbreviation order.
            return Select(uow, string.Format("SELECT * FROM {0} WHERE {1} = @auth OR {1} IS NULL ORDER BY {2}",
                m_tableName, kAuthIDColName, kAbbrColName), auth, null);
        }

        /// <summary>
        /// The authority's own limit wins over the one with no authority, except for FIE, which
        /// only has the latter.
        /// </summary>
        public AgeLimit GetByAbbr(IUnitOfWork uow, Authority auth, string abbr)
        {
            // An empty or null abbreviation returns null without querying.
            if (string.IsNullOrEmpty(abbr))
            {
                return null;
            }

            // The query can return at most the authority's own row and the shared row. The choice
            // between them is made below, not in SQL.
            List<AgeLimit> validAgeLimits = Select(uow, string.Format("SELECT * FROM {0} WHERE {1} = @abbr AND ({2} = @auth OR {2} IS NULL)",
                m_tableName, kAbbrColName, kAuthIDColName), auth, abbr);

            AgeLimit ageLimit = null;
            // Example with rows "Y14" for authority A and "Y14" with no authority: auth A gives
            // A's row. Auth FIE, or null, skips this step and gets the shared row even if FIE has
            // a row of its own.
            if (auth != null && auth.Abbreviation != "FIE")
            {
                ageLimit = validAgeLimits.FirstOrDefault(a => a.Authority == auth);
            }
            // The fallback also covers an authority with no limit of its own under this
            // abbreviation. The result is null when neither row exists.
            if (ageLimit == null)
            {
                ageLimit = validAgeLimits.FirstOrDefault(a => a.Authority == null);
            }
            return ageLimit;
        }

        private List<AgeLimit> Select(IUnitOfWork uow, string sql, Authority auth, string abbr)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                // @auth is always added, because both query texts use it. @abbr is added only when
                // given, since GetAll's query has no @abbr.
                AddParameter<FTEntity>(cmd, "@auth", auth);
                if (abbr != null)
                {
                    AddParameter<string>(cmd, "@abbr", abbr);
                }
                LogSql(uow, cmd);

                var lst = new List<AgeLimit>();
                // Each row is mapped through ReaderToAgeLimit, so rows already in the cache come
                // back as the cached objects.
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lst.Add(ReaderToAgeLimit(uow, reader));
                    }
                    reader.Close();
                }
                return lst;
            }
        }

        /// <summary>
        /// The parameter names must match the placeholders in both the INSERT and the UPDATE text,
        /// which share this method.
        /// </summary>
        private void AddAgeLimitParameters(IDbCommand cmd, AgeLimit obj)
        {
            AddParameter<string>(cmd, "@name", obj.Name);
            AddParameter<string>(cmd, "@short", obj.ShortName);
            AddParameter<string>(cmd, "@abbr", obj.Abbreviation);
            AddParameter<int>(cmd, "@min", obj.MinYearAdj);
            AddParameter<int>(cmd, "@max", obj.MaxYearAdj);
            AddParameter<int>(cmd, "@endmo", obj.EndMonth);
            AddParameter<int>(cmd, "@endday", obj.EndDay);
            AddParameter<int>(cmd, "@start", obj.SeasonStartMonth);
            // The score sheet type is stored by enum name and parsed back by ReaderToAgeLimit.
            AddParameter<string>(cmd, "@ss", obj.ScoreSheet.ToString());
            AddParameter<FTEntity>(cmd, "@auth", obj.Authority);
        }

        private AgeLimit ReaderToAgeLimit(IUnitOfWork uow, IDataReader reader)
        {
            long id = Read<long>(reader, kIDColName);
            // A cached ID returns the cached object as it is, and the row's other columns are not
            // read.
            if (s_cache.ContainsKey(id))
            {
                return s_cache[id];
            }

            long authID = Read<long>(reader, kAuthIDColName);
            // The authority is loaded by ID through the authority repository within the same unit
            // of work.
            Authority auth = IoC.Resolve<IAuthorityRepository>().GetByID(uow, authID);
            // The stored enum name is parsed back. A name that is not a ScoreSheetType value makes
            // Enum.Parse throw.
            var ssType = (ScoreSheetType)Enum.Parse(typeof(ScoreSheetType), Read<string>(reader, kScoreSheetColName));

            var obj = new AgeLimit(auth, Read<string>(reader, kNameColName), Read<string>(reader, kShortNameColName),
                Read<string>(reader, kAbbrColName), Read<int>(reader, kMinYearColName), Read<int>(reader, kMaxYearColName),
                Read<int>(reader, kEndMonthColName), Read<int>(reader, kEndDayColName),
                Read<int>(reader, kSeasonStartColName), ssType);
            obj.ID = id;
            s_cache[obj.ID] = obj;
            return obj;
        }

        /// <summary>
        /// Column names shared by the INSERT and UPDATE texts, the queries and ReaderToAgeLimit.
        /// Renaming one here changes all of them at once.
        /// </summary>
        private const string kNameColName = "Name";
        private const string kShortNameColName = "ShortName";
        private const string kAbbrColName = "Abbreviation";
        private const string kMinYearColName = "MinYearAdj";
        private const string kMaxYearColName = "MaxYearAdj";
        private const string kEndMonthColName = "EndMonth";
        private const string kEndDayColName = "EndDay";
        private const string kSeasonStartColName = "SeasonStartMonth";
        private const string kScoreSheetColName = "ScoreSheet";
        private const string kAuthIDColName = "AuthorityID";
    }
}
