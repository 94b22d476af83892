/*
 * Maps Person objects to a SQL Server Compact database. Each person is one row in tblPeople, and
 * the person's weapon ratings, referee ratings and memberships are child rows in three other
 * tables keyed by the person's ID. Add, Update and Delete run the person statement and the
 * child-row replacement or removal inside one transaction on the Connection of the unit of work,
 * cast to MemoryUnitOfWork. Every read, from the single lookups to the criteria search Find, turns
 * rows into objects through ReaderToPerson. That method returns an already-built person from
 * s_cache when it has one; otherwise it builds the Person, resolves its club, country and division
 * through other repositories, loads its child rows and caches the result. Add also fills s_cache
 * and Delete removes the entry, so within the cache each ID maps to one shared Person instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using System.Data;

using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Common;

using JetBrains.Annotations;
using log4net;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Repository for Person. The JetBrains UsedImplicitly attribute marks the class as created
    /// without a visible reference, so code analysis does not report it as unused.
    /// </summary>
    [UsedImplicitly]
    class SqlCePersonRepository : SqlCeRepositoryBase<Person>, IPersonRepository
    {
        /// <summary>
        /// Table holding one row per person; it is passed to the base constructor. The column-name
        /// constants below are used both to compose SQL text and, in ReaderToPerson, to read values
        /// back by name, so both uses change together when a constant changes.
        /// </summary>
        private const string kPersonTable = "tblPeople";
        private const string kLastNameColName = "LastName";
        private const string kFirstNameColName = "FirstName";
        private const string kMiddleNameColName = "MiddleName";
        private const string kSuffixColName = "Suffix";
        private const string kNickNameColName = "Nickname";
        private const string kIsMaleColName = "IsMale";
        private const string kIsLeftColName = "IsLeftHanded";
        private const string kBirthDateColName = "BirthDate";
        private const string kBDVerifiedColName = "IsBDVerified";
        private const string kFredIDColName = "FredID";
        private const string kClub1ColName = "Club1ID";
        private const string kClub2ColName = "Club2ID";
        private const string kCountryColName = "CountryID";
        private const string kRegionColName = "Region";
        private const string kDivColName = "DivisionID";
        private const string kFIEIDColName = "FIEID";
        private const string kODFIDColName = "ODFID";
        private const string kPhotoColName = "Photo";
        private const string kRefExpiresColName = "RefExpires";
        private const string kIwasClassColName = "IWASClass";
        private const string kTrueCountryColName = "TrueCountry";


        /// <summary>
        /// Child table of weapon ratings. Each row links to a person through PersonID and holds the
        /// weapon as enum text, a year, a rank, a string value and an authority ID.
        /// SaveWeaponRatings rewrites a person's whole set on each save.
        /// </summary>
        private const string kWeaponRatingTable = "tblWeaponRatings";
        private const string kWRPersonIDColName = "PersonID";
        private const string kWRWeaponColName = "Weapon";
        private const string kWRYearColName = "Year";
        private const string kWRRankColName = "Rank";
        private const string kWRStrValColName = "StrVal";
        private const string kWRAuthColName = "AuthorityID";

        /// <summary>
        /// Referee ratings use the same column layout as weapon ratings, but in their own table;
        /// LoadRefereeRatings reads them into RefRating objects.
        /// </summary>
        private const string kRefRatingTable = "tblRefRatings";
        private const string kRRPersonIDColName = "PersonID";
        private const string kRRWeaponColName = "Weapon";
        private const string kRRYearColName = "Year";
        private const string kRRRankColName = "Rank";
        private const string kRRStrValColName = "StrVal";
        private const string kRRAuthColName = "AuthorityID";

        /// <summary>
        /// Membership rows: a member number under an authority, with an expiration date and two
        /// permission flags. GetByMemberNum and Find match the member-number column with LIKE.
        /// </summary>
        private const string kMembershipTable = "tblMemberships";
        private const string kMemPersonIDColName = "PersonID";
        private const string kMemNumColName = "MemberNum";
        private const string kMemExpColName = "ExpirationDate";
        private const string kMemAuthColName = "AuthorityID";
        private const string kMemCanFenceLocalColName = "CanFenceLocal";
        private const string kMemCanFenceRegionalColName = "CanFenceRegional";


        /// <summary>
        /// Hands the person table name to the base repository.
        /// </summary>
        public SqlCePersonRepository()
            : base(kPersonTable)
        {
        }
        /// <summary>
        /// Single-row lookup delegated to the base repository, with ReaderToPerson as the row
        /// mapper. That way cached instances and child rows are handled the same way as in this
        /// class's own queries.
        /// </summary>
        public Person GetByID(IUnitOfWork uow, long id)
        {
            return base.GetByID(uow, id, ReaderToPerson);
        }
        /// <summary>
        /// Makes the same call as GetByID, so both go through the base lookup and ReaderToPerson
        /// with the same arguments.
        /// </summary>
        public Person GetOrNull(IUnitOfWork uow, long id)
        {
            return base.GetByID(uow, id, ReaderToPerson);
        }
        /// <summary>
        /// Loads person rows through the base repository and maps each one with ReaderToPerson, so
        /// people already in s_cache come back as their cached instances.
        /// </summary>
        public IEnumerable<Person> GetAllUnsorted(IUnitOfWork uow)
        {
            return base.GetAllUnsorted(uow, ReaderToPerson);
        }
        protected override void Add(IUnitOfWork uow, Person obj)
        {
            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    // The numbered placeholders and the VALUES list must stay in the same order.
                    // For example, {12} is the country column, {13} the division and {14} the
                    // region, matching @country, @div and @region. Adding a column needs a new
                    // constant, a new placeholder, a new parameter, the same in Update, and a
                    // matching read in ReaderToPerson.
                    cmd.CommandText =
                        string.Format(@"
                                            INSERT INTO {0} 
                                                ({1}, {2}, {3}, {4}, {5}, 
                                                 {6}, {7}, {8}, {9}, 
                                                 {10}, {11}, 
                                                 {12}, {13}, {14}, 
                                                 {15}, {16}, {17}, {18}, {19}, {20}, {21}) 
                                            VALUES 
                                                (@lname, @fname, @mname, @suffix, @nick, 
                                                 @ismale, @isleft, @bday, @fred,  
                                                 @club1, @club2, 
                                                 @country, @div, @region,
                                                 @bdverified, @fieid, @odfid, @photo, @refexp, @iwas, @tcy)",
                                      m_tableName,
                                      kLastNameColName, kFirstNameColName, kMiddleNameColName, kSuffixColName, kNickNameColName,
                                      kIsMaleColName, kIsLeftColName, kBirthDateColName, kFredIDColName,
                                      kClub1ColName, kClub2ColName,
                                      kCountryColName, kDivColName, kRegionColName,
                                      kBDVerifiedColName, kFIEIDColName,
                                      kODFIDColName, kPhotoColName, kRefExpiresColName, kIwasClassColName, kTrueCountryColName);

                    AddParameter(cmd, "@lname", obj.LastName);
                    AddParameter(cmd, "@fname", obj.FirstName);
                    AddParameter(cmd, "@mname", obj.MiddleName);
                    AddParameter(cmd, "@suffix", obj.Suffix);
                    AddParameter(cmd, "@nick", obj.NickName);
                    AddParameter(cmd, "@ismale", obj.IsMale);
                    AddParameter(cmd, "@isleft", obj.IsLeftHanded);
                    AddParameter(cmd, "@bday", obj.BirthDate);
                    AddParameter(cmd, "@fred", obj.FredID);
                    AddParameter(cmd, "@club1", obj.Club1);
                    AddParameter(cmd, "@club2", obj.Club2);
                    AddParameter(cmd, "@country", obj.Country);
                    AddParameter(cmd, "@div", obj.Division);
                    AddParameter(cmd, "@region", obj.Region);
                    AddParameter(cmd, "@bdverified", obj.BirthdateVerified);
                    AddParameter(cmd, "@fieid", obj.FIEID);
                    AddParameter(cmd, "@odfid", obj.ODFID);
                    AddParameter(cmd, "@photo", obj.Photo);
                    AddParameter(cmd, "@refexp", obj.RefExpires);
                    // The wheelchair category is stored as the enum member's name. ReaderToPerson
                    // turns it back with Enum.Parse, so renaming a WheelchairCategory member makes
                    // rows holding the old name fail to load.
                    AddParameter(cmd, "@iwas", obj.IWASClassification.ToString());
                    AddParameter(cmd, "@tcy", obj.TrueCountry);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();

                    // The same command object is reused for the identity query. Clearing the
                    // parameters drops the twenty-one insert values, which the new text no longer
                    // refers to.
                    cmd.Parameters.Clear();
                    // @@IDENTITY yields the last identity value generated on this connection. It
                    // is read straight after the insert, on the same command and transaction, so
                    // it belongs to the person row just added.
                    cmd.CommandText = "SELECT @@IDENTITY";

                    LogSql(uow, cmd);
                    // ExecuteScalar returns the identity as a boxed decimal, which must be unboxed
                    // as decimal before converting to long. A direct (long) cast of the object
                    // would throw InvalidCastException. For example, a boxed 42m becomes 42L.
                    obj.ID = (long)(decimal)cmd.ExecuteScalar();

                    // Each of these calls first deletes the person's existing child rows and then
                    // inserts the current ones; for a brand-new ID the deletes find nothing. They
                    // must come after the ID is assigned, because every child row is keyed by it,
                    // and they share the transaction so the person and its children commit
                    // together.
                    SaveWeaponRatings(uow, obj, trans);
                    SaveRefereeRatings(uow, obj, trans);
                    SaveMemberships(uow, obj, trans);

                    trans.Commit();
                }
            }

            // Reached only after a successful commit. From here on, any read of this ID through
            // ReaderToPerson returns this same instance.
            s_cache[obj.ID] = obj;
        }

        /// <summary>
        /// Rewrites every person column of the row whose ID matches, then replaces all ratings and
        /// memberships. Everything happens inside one transaction, so the person row and its child
        /// rows are committed together or not at all.
        /// </summary>
        protected override void Update(IUnitOfWork uow, Person obj)
        {
            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    // Same column order as the insert in Add, with {22} being the ID column in the
                    // WHERE clause. The two statements must be changed together when columns are
                    // added, removed or reordered.
                    cmd.CommandText = string.Format(@"
                                            UPDATE {0} SET
                                                {1}  = @lname,
                                                {2}  = @fname,
                                                {3}  = @mname,
                                                {4}  = @suffix,
                                                {5}  = @nick, 
                                                {6}  = @ismale,
                                                {7}  = @isleft,
                                                {8}  = @bday, 
                                                {9}  = @fred,
                                                {10} = @club1,
                                                {11} = @club2,
                                                {12} = @country,
                                                {13} = @div,
                                                {14} = @region,
                                                {15} = @bdverified,
                                                {16} = @fieid,
                                                {17} = @odfid,
                                                {18} = @photo,
                                                {19} = @refexp,
                                                {20} = @iwas,
                                                {21} = @tcy
                                            WHERE 
                                                {22} = @id",
                                          m_tableName,
                                          kLastNameColName, kFirstNameColName, kMiddleNameColName, kSuffixColName, kNickNameColName,
                                          kIsMaleColName, kIsLeftColName, kBirthDateColName, kFredIDColName,
                                          kClub1ColName, kClub2ColName,
                                          kCountryColName, kDivColName, kRegionColName,
                                          kBDVerifiedColName, kFIEIDColName,
                                          kODFIDColName, kPhotoColName, kRefExpiresColName, kIwasClassColName, kTrueCountryColName,
                                          kIDColName);

                    AddParameter(cmd, "@lname", obj.LastName);
                    AddParameter(cmd, "@fname", obj.FirstName);
                    AddParameter(cmd, "@mname", obj.MiddleName);
                    AddParameter(cmd, "@suffix", obj.Suffix);
                    AddParameter(cmd, "@nick", obj.NickName);
                    AddParameter(cmd, "@ismale", obj.IsMale);
                    AddParameter(cmd, "@isleft", obj.IsLeftHanded);
                    AddParameter(cmd, "@bday", obj.BirthDate);
                    AddParameter(cmd, "@fred", obj.FredID);
                    AddParameter(cmd, "@club1", obj.Club1);
                    AddParameter(cmd, "@club2", obj.Club2);
                    AddParameter(cmd, "@country", obj.Country);
                    AddParameter(cmd, "@div", obj.Division);
                    AddParameter(cmd, "@region", obj.Region);
                    AddParameter(cmd, "@bdverified", obj.BirthdateVerified);
                    AddParameter(cmd, "@fieid", obj.FIEID);
                    AddParameter(cmd, "@odfid", obj.ODFID);
                    AddParameter(cmd, "@photo", obj.Photo);
                    AddParameter(cmd, "@refexp", obj.RefExpires);
                    AddParameter(cmd, "@iwas", obj.IWASClassification.ToString());
                    AddParameter(cmd, "@tcy", obj.TrueCountry);
                    AddParameter(cmd, "@id", obj);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();

                    // Child rows are rewritten after the person row but before Commit. An
                    // exception in any of them leaves the whole update uncommitted, including the
                    // person row.
                    SaveWeaponRatings(uow, obj, trans);
                    SaveRefereeRatings(uow, obj, trans);
                    SaveMemberships(uow, obj, trans);

                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes the person's weapon ratings, referee ratings and memberships before the person
        /// row, so no child row is ever left pointing at a removed ID. All four deletes share one
        /// transaction. Afterwards the entry is dropped from s_cache and the object's ID is set to
        /// 0.
        /// </summary>
        public void Delete(IUnitOfWork uow, Person obj)
        {
            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                DeleteWeaponRatings(uow, obj, trans);
                DeleteRefereeRatings(uow, obj, trans);
                DeleteMemberships(uow, obj, trans);

                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    cmd.CommandText = string.Format(@"DELETE FROM {0} WHERE ID = @id",
                                          m_tableName);
                    AddParameter(cmd, "@id", obj.ID);
                    cmd.ExecuteNonQuery();

                    trans.Commit();
                }
            }

            // Reached only when Commit returned. If any delete throws, both the cache entry and
            // the object's ID stay as they were.
            s_cache.Remove(obj.ID);
            obj.ID = 0;
        }

        public void Remove(Person obj)
        {
        }

        /// <summary>
        /// Finds the person holding a membership number under any authority. Null or empty input
        /// returns null without a query. The number goes to LIKE unchanged, with no wildcard added,
        /// so it matches exactly unless the caller includes characters such as %. When several rows
        /// match, only the first row read is returned, and there is no ORDER BY to decide which one
        /// that is.
        /// </summary>
        public Person GetByMemberNum(IUnitOfWork uow, string memNum)
        {
            if (string.IsNullOrEmpty(memNum))
                return null;

            Person person = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} per
                                                  INNER JOIN {1} mem
                                                  ON per.{2} = mem.{3}
                                                  WHERE mem.{4} LIKE @memnum",
                                      m_tableName, kMembershipTable,
                                      kIDColName, kMemPersonIDColName, kMemNumColName);
                AddParameter(cmd, "@memnum", memNum);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        person = ReaderToPerson(uow, reader);
                    }

                    reader.Close();
                }
            }
            return person;
        }

        /// <summary>
        /// Same lookup, restricted to memberships issued by the given authority. A null authority
        /// or an empty number returns null before any command is built. As in the other overload,
        /// only the first matching row is mapped.
        /// </summary>
        public Person GetByMemberNum(IUnitOfWork uow, Authority auth, string memNum)
        {
            if (string.IsNullOrEmpty(memNum) || auth == null)
                return null;

            Person person = null;
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} per
                                                  INNER JOIN {1} mem
                                                  ON per.{2} = mem.{3}
                                                  WHERE mem.{4} LIKE @memnum AND mem.{5} = @auth",

                                      m_tableName, kMembershipTable,
                                      kIDColName, kMemPersonIDColName, kMemNumColName,
                                      kMemAuthColName);
                AddParameter(cmd, "@memnum", memNum);
                AddParameter(cmd, "@auth", auth);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        person = ReaderToPerson(uow, reader);
                    }

                    reader.Close();
                }
            }
            return person;
        }
        /// <summary>
        /// Find peoples with a name similar to the name of the passed in person.
        /// </summary>
        /// <param name="first">First name or the empty string.</param>
        /// <param name="last">Last name or the empty string.</param>
        /// <param name="excludeID">The person with this ID is not included in the result.</param>
        public IEnumerable<Person> GetSimilarByFirstLast(
            IUnitOfWork uow, string first, string last, long excludeID)
        {
            // Both names go to LIKE exactly as given, with no wildcards added. An empty string
            // therefore matches only empty values, and rows where the column is NULL never match.
            // The row with excludeID is filtered out in SQL, results are sorted by last name, and
            // the whole list is built before the reader closes.
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                {1} LIKE @fname AND 
                                                {2} LIKE @lname AND 
                                                {3} != @id
                                            ORDER BY {4}",
                                  m_tableName,
                                  kFirstNameColName, kLastNameColName,
                                  kIDColName, kLastNameColName);
                AddParameter(cmd, "@fname", first);
                AddParameter(cmd, "@lname", last);
                AddParameter(cmd, "@id", excludeID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var result = new List<Person>();
                    while (reader.Read())
                    {
                        Person per = ReaderToPerson(uow, reader);
                        result.Add(per);
                    }

                    reader.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Find peoples with a name similar to the name of the passed in person.
        /// </summary>
        /// <param name="nick">Nickname to scan for.</param>
        /// <param name="last">Last name to scan for, or empty string</param>
        /// <param name="excludeID">The person with this ID is not included in the result.</param>
        public IEnumerable<Person> GetSimilarByNickLast(
            IUnitOfWork uow, string nick, string last, long excludeID)
        {
            // Works like GetSimilarByFirstLast but matches the nickname column instead of the
            // first name. The nickname and last name also go to LIKE unchanged, the excluded ID is
            // dropped in SQL, and results come sorted by last name.
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                {1} LIKE @nname AND 
                                                {2} LIKE @lname AND 
                                                {3} != @id
                                            ORDER BY {4}",
                                  m_tableName,
                                  kNickNameColName, kLastNameColName,
                                  kIDColName, kLastNameColName);
                AddParameter(cmd, "@nname", nick);
                AddParameter(cmd, "@lname", last);
                AddParameter(cmd, "@id", excludeID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var result = new List<Person>();
                    while (reader.Read())
                    {
                        Person per = ReaderToPerson(uow, reader);
                        result.Add(per);
                    }

                    reader.Close();
                    return result;
                }
            }
        }

        public IEnumerable<Person> GetByClub(IUnitOfWork uow, FencingClub fc)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE 
                                                {1} = @clubid OR  
                                                {2} = @clubid 
                                            ORDER BY {3}",
                                  m_tableName,
                                  kClub1ColName, kClub2ColName,
                                  kLastNameColName);
                AddParameter(cmd, "@clubid", fc);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var result = new List<Person>();
                    while (reader.Read())
                    {
                        Person per = ReaderToPerson(uow, reader);
                        result.Add(per);
                    }

                    reader.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// A fredID of 0 returns null without running a query. Otherwise the first matching row
        /// read is mapped, or null is returned when no row matches.
        /// </summary>
        public Person GetByFredID(IUnitOfWork uow, int fredID)
        {
            Person person = null;

            if (fredID == 0)
                return null;

            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText =
                    string.Format(@"SELECT * FROM {0} WHERE {1} = @fid",
                                  m_tableName, kFredIDColName);
                AddParameter(cmd, "@fid", fredID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        person = ReaderToPerson(uow, reader);
                    }

                    reader.Close();
                }
            }
            return person;
        }
        /// <summary>
        /// Same pattern as GetByFredID, for the FIE identifier: 0 returns null at once, otherwise
        /// the first matching row is mapped, or null when none match.
        /// </summary>
        public Person GetByFIEID(IUnitOfWork uow, long fieID)
        {
            Person person = null;

            if (fieID == 0)
                return null;

            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText =
                    string.Format(@"SELECT * FROM {0} WHERE {1} = @fid",
                                  m_tableName, kFIEIDColName);
                AddParameter(cmd, "@fid", fieID);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        person = ReaderToPerson(uow, reader);
                    }

                    reader.Close();
                }
            }
            return person;
        }

        /// <summary>
        /// Matches the last name with LIKE using the string as given; any pattern characters must
        /// come from the caller. The list is sorted by last name.
        /// </summary>
        public IEnumerable<Person> GetByLastName(IUnitOfWork uow, string lname)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                                            SELECT * FROM {0} 
                                            WHERE {1} LIKE @lname 
                                            ORDER BY {2}",
                                  m_tableName, kLastNameColName, kLastNameColName);
                AddParameter(cmd, "@lname", lname);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var result = new List<Person>();
                    while (reader.Read())
                    {
                        Person per = ReaderToPerson(uow, reader);
                        result.Add(per);
                    }

                    reader.Close();
                    return result;
                }
            }
        }

        /// <summary>
        /// Builds one SELECT from whichever criteria are non-null, runs it, then applies rating
        /// filters in memory. Name criteria get a trailing % so they match as prefixes. Club,
        /// division, country and gender must be equal. Birth-year bounds let people with no birth
        /// date through. When no criterion is set, the query has no WHERE clause and returns all
        /// people, limited only by TOP.
        /// </summary>
        public IEnumerable<Person> Find(IUnitOfWork uow, PersonSearchCriteria psc, int maxResults)
        {
            using (IDbTransaction trans = ((MemoryUnitOfWork)uow).Connection.BeginTransaction())
            {
                using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
                {
                    cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                    cmd.Transaction = trans;
                    cmd.CommandType = CommandType.Text;

                    // Each criterion adds "WHERE " while the builder is still empty and " AND "
                    // after that. Example: FirstName "Jo" plus a Club gives WHERE (per.FirstName
                    // LIKE @name OR per.Nickname LIKE @name) AND (per.Club1ID = @club OR
                    // per.Club2ID = @club), with @name bound to "Jo%".
                    var where = new StringBuilder();
                    // A first-name search tests both the first-name and nickname columns, so "Bob"
                    // also finds someone whose nickname starts with Bob.
                    if (psc.FirstName != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} LIKE @name OR per.{1} LIKE @name)",
                                           kFirstNameColName, kNickNameColName);
                        AddParameter(cmd, "@name", psc.FirstName + "%");
                    }
                    if (psc.LastName != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("per.{0} LIKE @lname", kLastNameColName);
                        AddParameter(cmd, "@lname", psc.LastName + "%");
                    }
                    // The nickname criterion also tests both columns, under its own parameter. If
                    // FirstName and NickName are both given, a row must meet each prefix in at
                    // least one of the two columns.
                    if (psc.NickName != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} LIKE @nname OR per.{1} LIKE @nname)",
                                           kFirstNameColName, kNickNameColName);
                        AddParameter(cmd, "@nname", psc.NickName + "%");
                    }
                    if (psc.Club != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} = @club OR per.{1} = @club)",
                                           kClub1ColName, kClub2ColName);
                        AddParameter(cmd, "@club", psc.Club);
                    }
                    if (psc.Division != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("per.{0} = @div",
                                           kDivColName);
                        AddParameter(cmd, "@div", psc.Division);
                    }
                    if (psc.Country != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("per.{0} = @country",
                                           kCountryColName);
                        AddParameter(cmd, "@country", psc.Country);
                    }
                    // IsMale is nullable: null leaves gender out of the query, and otherwise its
                    // value is bound as a bool.
                    if (psc.IsMale != null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("per.{0} = @gender",
                                           kIsMaleColName);
                        AddParameter(cmd, "@gender", (bool)psc.IsMale);
                    }
                    // Birth years become whole-year date bounds. From 1990 and To 1995 give
                    // 1990-01-01 through 1995-12-31. From = To = 1990 gives 1990-01-01 through
                    // 1990-12-31. Rows whose birth date is NULL pass this clause in every case.
                    if (psc.BirthYearFrom != null && psc.BirthYearTo != null)
                    {
                        DateTime from, to;
                        if (psc.BirthYearFrom.Value == psc.BirthYearTo.Value)
                        {
                            from = new DateTime(psc.BirthYearFrom.Value, 1, 1);
                            to = new DateTime(psc.BirthYearFrom.Value, 12, 31);
                        }
                        else 
                        {
                            from = new DateTime(psc.BirthYearFrom.Value, 1, 1);
                            to = new DateTime(psc.BirthYearTo.Value, 12, 31);
                        }
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} IS NULL OR (per.{0} BETWEEN @start AND @end))",
                                           kBirthDateColName);
                        AddParameter(cmd, "@start", from);
                        AddParameter(cmd, "@end", to);
                    }
                    else if (psc.BirthYearTo != null && psc.BirthYearFrom == null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} IS NULL OR per.{0} <= @date)",
                                           kBirthDateColName);
                        // Only an upper year: people born on or before December 31 of that year,
                        // so To 2000 binds 2000-12-31. The three birth-year branches exclude each
                        // other, so @date is added at most once.
                        AddParameter(cmd, "@date", new DateTime(psc.BirthYearTo.Value, 12, 31));
                    }
                    else if (psc.BirthYearFrom != null && psc.BirthYearTo == null)
                    {
                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("(per.{0} IS NULL OR per.{0} >= @date)",
                                           kBirthDateColName);
                        // Only a lower year: people born on or after January 1 of it, so From 1985
                        // binds 1985-01-01.
                        AddParameter(cmd, "@date", new DateTime(psc.BirthYearFrom.Value, 1, 1));
                    }

                    // The membership table is joined only when a member number is searched for.
                    // With that criterion, a person matching through several membership rows comes
                    // back as several rows. Unlike the name criteria, the member number goes to
                    // LIKE with no % appended.
                    string memberJoin = "";
                    if (psc.MemberNum != null)
                    {
                        memberJoin = string.Format(@"INNER JOIN {0} mem ON per.{1} = mem.{2}",
                            kMembershipTable, kIDColName, kMemPersonIDColName);

                        where.Append(where.Length == 0 ? "WHERE " : " AND ");
                        where.AppendFormat("mem.{0} LIKE @memnum",
                                           kMemNumColName);
                        AddParameter(cmd, "@memnum", psc.MemberNum);
                    }

                    // TOP(n) is added only for a positive maxResults; zero or a negative value
                    // leaves the query without a row cap.
                    if (maxResults > 0)
                    {
                        // If any rating criteria is selected, we cannot limit the number of 
                        // results before the selection. Instead we limit the results afterwards.
                        if (psc.RefRating != null || psc.WeaponRating != null)
                        {
                            // Rating checks run in memory after the query, so a TOP cap in SQL
                            // could cut off people who would pass them; with any rating criterion
                            // the query fetches every matching row.
                            maxResults = 0;
                        }
                    }

                    // Example: maxResults 50 and only LastName "Sm" produce SELECT TOP(50) * FROM
                    // tblPeople per  WHERE per.LastName LIKE @lname ORDER BY LastName, taking the
                    // first 50 in last-name order. With the membership join, TOP counts joined
                    // rows rather than distinct people.
                    cmd.CommandText =
                        string.Format(@"SELECT {0} * FROM {1} per {2} {3} ORDER BY {4}",
                                          maxResults > 0 ? "TOP(" + maxResults.ToString() + ")" : "",
                                          m_tableName, memberJoin, where, kLastNameColName);

                    LogSql(uow, cmd);
                    List<Person> result = new List<Person>();
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Person per = ReaderToPerson(uow, reader);
                            result.Add(per);
                        }

                        reader.Close();
                    }

                    // Filter by  rating requirements
                    if (psc.RefRating != null)
                    {
                        result = RatingFilters.FilterByRefRating(result, psc.RefRating);
                    }
                    if (psc.WeaponRating != null)
                    {
                        result = RatingFilters.FilterByWeaponRating(result, psc.WeaponRating);
                    }

                    // A person matched through several membership rows yields the same cached
                    // instance more than once, because ReaderToPerson returns the s_cache entry
                    // for a repeated ID. Distinct collapses those into one entry.
                    return result.Distinct();
                }
            }
        }

        #region Helpers
        /// <summary>
        /// Reads one person from the reader. The reader must be already primed to 
        /// read. 
        /// </summary>
        /// <param name="reader">A people reader from where to read one person.</param>
        private Person ReaderToPerson(IUnitOfWork uow, IDataReader reader)
        {
            // The ID is read first, so a cached person is returned before any other column is read
            // or any child query runs. The result then reflects what the cached object holds, not
            // the values in the current row.
            long id = base.Read<long>(reader, kIDColName);
            if (s_cache.ContainsKey(id))
                return s_cache[id];

            string firstName = base.Read<string>(reader, kFirstNameColName);
            string lastName = base.Read<string>(reader, kLastNameColName);
            string midName = base.Read<string>(reader, kMiddleNameColName);
            string suffix = base.Read<string>(reader, kSuffixColName);
            string nickName = base.Read<string>(reader, kNickNameColName);
            bool isMale = base.Read<bool>(reader, kIsMaleColName);
            bool isLeft = base.Read<bool>(reader, kIsLeftColName);
            DateTime? bDate = base.Read<DateTime?>(reader, kBirthDateColName);
            bool bdVerfied = base.Read<bool>(reader, kBDVerifiedColName);
            int fredID = base.Read<int>(reader, kFredIDColName);
            long clubId1 = base.Read<long>(reader, kClub1ColName);
            long clubId2 = base.Read<long>(reader, kClub2ColName);
            long countryId = base.Read<long>(reader, kCountryColName);
            long divId = base.Read<long>(reader, kDivColName);
            int region = base.Read<int>(reader, kRegionColName);
            long fieId = base.Read<long>(reader, kFIEIDColName);
            string odfId = base.Read<string>(reader, kODFIDColName);
            string photo = base.Read<string>(reader, kPhotoColName);
            DateTime? refExpires = base.Read<DateTime?>(reader, kRefExpiresColName);
            string iwasClass = base.Read<string>(reader, kIwasClassColName);
            string tcy = base.Read<string>(reader, kTrueCountryColName);

            // The related repositories are resolved through IoC on each uncached row. Club,
            // country and division are then looked up by their stored IDs within the same unit of
            // work.
            ICountryRepository countryRepo = IoC.Resolve<ICountryRepository>();
            IDivisionRepository divRepo = IoC.Resolve<IDivisionRepository>();
            IClubRepository clubRepo = IoC.Resolve<IClubRepository>();

            var person = new Person();
            person.ID = id;
            person.FirstName = firstName;
            person.LastName = lastName;
            person.MiddleName = midName;
            person.Suffix = suffix;
            person.NickName = nickName;
            person.IsMale = isMale;
            person.IsLeftHanded = isLeft;
            person.BirthDate = bDate;
            person.BirthdateVerified = bdVerfied;
            person.FredID = fredID;
            person.FIEID = fieId;
            person.ODFID = odfId;
            person.Club1 = clubRepo.GetByID(uow, clubId1);
            person.Club2 = clubRepo.GetByID(uow, clubId2);
            person.Country = countryRepo.GetByID(uow, countryId);
            person.Division = divRepo.GetByID(uow, divId);
            person.Region = region;
            person.Photo = photo;
            person.RefExpires = refExpires;
            // Enum.Parse throws when the stored text is null or names no WheelchairCategory
            // member, and then the whole row fails to load.
            person.IWASClassification = (WheelchairCategory)Enum.Parse(typeof(WheelchairCategory), iwasClass);
            person.TrueCountry = tcy;

            // Each child load runs its own command while the caller's reader is still positioned
            // on this row, selecting child rows by the person being built.
            LoadWeaponRatings(uow, person);
            LoadRefereeRatings(uow, person);
            LoadMemberships(uow, person);

            // The person is cached only after its child rows have loaded. If a child load throws,
            // nothing is cached and the next read builds the person again.
            s_cache[person.ID] = person;
            return person;
        }

        /// <summary>
        /// Saves all the weapon ratings for a certain person. This will overwrite all
        /// previous ratings.
        /// </summary>
        /// <param name="uow">Current unit of work.</param>
        /// <param name="per">Person to save weapon ratings for.</param>
        private void SaveWeaponRatings(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            // Replaces rather than merges. Existing rows for the person are deleted first, inside
            // the caller's transaction, so a person with no ratings ends with none stored and the
            // method returns without an insert.
            DeleteWeaponRatings(uow, per, trans);
            var ratings = per.GetAllWeaponRatings();
            if (ratings.Count == 0)
                return;

            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;

                // One command serves all inserts. Its parameters are cleared on each pass so each
                // statement binds only its own six values; the text is rebuilt each time but is
                // the same for every rating.
                foreach (var wr in ratings)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = string.Format(@"
                                            INSERT INTO {0}
                                                ({1}, {2}, {3}, {4}, {5}, {6})
                                            VALUES 
                                                (@per, @weapon, @year, @rank, @str, @auth)",
                                      kWeaponRatingTable,
                                      kWRPersonIDColName, kWRWeaponColName, kWRYearColName,
                                      kWRRankColName, kWRStrValColName, kWRAuthColName);
                    AddParameter(cmd, "@per", per);
                    AddParameter(cmd, "@weapon", wr.Weapon);
                    AddParameter(cmd, "@year", wr.Year);
                    AddParameter(cmd, "@rank", wr.Rank);
                    AddParameter(cmd, "@str", wr.StrVal);
                    AddParameter(cmd, "@auth", wr.Authority);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads every weapon-rating row of the person. The stored weapon name becomes a Weapon
        /// through Enum.Parse, which throws on an unknown name, and the authority ID is looked up
        /// through the authority repository. Each rating is then handed to SetWeaponRating. No
        /// transaction is attached to this command.
        /// </summary>
        private void LoadWeaponRatings(IUnitOfWork uow, Person per)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1} = @id",
                                      kWeaponRatingTable, kWRPersonIDColName);
                AddParameter(cmd, "@id", per);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string strWeapon = base.Read<string>(reader, kWRWeaponColName);
                        int rank = base.Read<int>(reader, kWRRankColName);
                        int year = base.Read<int>(reader, kWRYearColName);
                        string strVal = base.Read<string>(reader, kWRStrValColName);
                        long authId = base.Read<long>(reader, kWRAuthColName);

                        IAuthorityRepository ar = IoC.Resolve<IAuthorityRepository>();

                        var weapon = (Weapon)Enum.Parse(typeof(Weapon), strWeapon);
                        var auth = ar.GetByID(uow, authId);
                        var wr = new WeaponRating(weapon, auth, rank, year, strVal);
                        per.SetWeaponRating(wr);
                    }

                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Removes all weapon-rating rows of the person inside the given transaction. Delete calls
        /// it directly, and SaveWeaponRatings calls it before re-inserting.
        /// </summary>
        private void DeleteWeaponRatings(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    @"DELETE FROM {0} WHERE {1} = @id",
                    kWeaponRatingTable, kWRPersonIDColName);
                AddParameter(cmd, "@id", per);

                LogSql(uow, cmd);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Saves all the referee ratings for a certain person. This will overwrite all
        /// previous ratings.
        /// </summary>
        /// <param name="uow">Current unit of work.</param>
        /// <param name="per">Person to save referee ratings for.</param>
        private void SaveRefereeRatings(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            // Same delete-then-insert pattern as SaveWeaponRatings, against the referee-rating
            // table and the person's RefRatings. An empty set leaves the person with no referee
            // rows.
            DeleteRefereeRatings(uow, per, trans);
            var ratings = per.GetAllRefRatings();
            if (ratings.Count == 0)
                return;

            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;

                foreach (var wr in ratings)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = string.Format(@"
                                            INSERT INTO {0}
                                                ({1}, {2}, {3}, {4}, {5}, {6})
                                            VALUES 
                                                (@per, @weapon, @year, @rank, @str, @auth)",
                                      kRefRatingTable,
                                      kRRPersonIDColName, kRRWeaponColName, kRRYearColName,
                                      kRRRankColName, kRRStrValColName, kRRAuthColName);
                    AddParameter(cmd, "@per", per);
                    AddParameter(cmd, "@weapon", wr.Weapon);
                    AddParameter(cmd, "@year", wr.Year);
                    AddParameter(cmd, "@rank", wr.Rank);
                    AddParameter(cmd, "@str", wr.StrVal);
                    AddParameter(cmd, "@auth", wr.Authority);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Mirrors LoadWeaponRatings for referee ratings. Each row becomes a RefRating passed to
        /// SetRefRating, with the weapon parsed by Enum.Parse and the authority looked up by ID.
        /// </summary>
        private void LoadRefereeRatings(IUnitOfWork uow, Person per)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1} = @id",
                                      kRefRatingTable, kRRPersonIDColName);
                AddParameter(cmd, "@id", per);

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string strWeapon = base.Read<string>(reader, kRRWeaponColName);
                        int rank = base.Read<int>(reader, kRRRankColName);
                        int year = base.Read<int>(reader, kRRYearColName);
                        string strVal = base.Read<string>(reader, kRRStrValColName);
                        long authId = base.Read<long>(reader, kRRAuthColName);

                        IAuthorityRepository ar = IoC.Resolve<IAuthorityRepository>();

                        var weapon = (Weapon)Enum.Parse(typeof(Weapon), strWeapon);
                        var auth = ar.GetByID(uow, authId);
                        var rr = new RefRating(weapon, auth, rank, year, strVal);
                        per.SetRefRating(rr);
                    }

                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Removes all referee-rating rows of the person inside the given transaction, for Delete
        /// and for SaveRefereeRatings.
        /// </summary>
        private void DeleteRefereeRatings(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    @"DELETE FROM {0} WHERE {1} = @id",
                    kRefRatingTable, kRRPersonIDColName);
                AddParameter(cmd, "@id", per);

                LogSql(uow, cmd);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete-then-insert over per.Memberships. When the sequence is empty, Any() ends the
        /// method after the delete, leaving no membership rows for the person. Each insert binds
        /// the person, number, expiration, authority and both permission flags.
        /// </summary>
        private void SaveMemberships(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            DeleteMemberships(uow, per, trans);
            var mems = per.Memberships;
            if (!mems.Any())
                return;

            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;

                foreach (var mem in mems)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = string.Format(@"
                                            INSERT INTO {0}
                                                ({1}, {2}, {3}, {4}, {5}, {6})
                                            VALUES 
                                                (@per, @mem, @exp, @auth, @cfloc, @cfreg)",
                                      kMembershipTable,
                                      kMemPersonIDColName, kMemNumColName, kMemExpColName, 
                                      kMemAuthColName,  kMemCanFenceLocalColName, 
                                      kMemCanFenceRegionalColName);
                    AddParameter(cmd, "@per", per);
                    AddParameter(cmd, "@mem", mem.MemberNum);
                    AddParameter(cmd, "@exp", mem.ExpirationDate);
                    AddParameter(cmd, "@auth", mem.Authority);
                    AddParameter(cmd, "@cfloc", mem.CanFenceLocal);
                    AddParameter(cmd, "@cfreg", mem.CanFenceRegional);

                    LogSql(uow, cmd);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The authority repository is resolved once, before the loop. A membership row whose
        /// authority lookup returns null is skipped: it stays in the table but is not added to the
        /// Person.
        /// </summary>
        private void LoadMemberships(IUnitOfWork uow, Person per)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"SELECT * FROM {0} WHERE {1} = @id",
                                      kMembershipTable, kMemPersonIDColName);
                AddParameter(cmd, "@id", per);
                IAuthorityRepository ar = IoC.Resolve<IAuthorityRepository>();

                LogSql(uow, cmd);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string mn = base.Read<string>(reader, kMemNumColName);
                        // The expiration date is read as nullable, so a membership without one
                        // reaches AddOrUpdateMembership as null.
                        DateTime? me = base.Read<DateTime?>(reader, kMemExpColName);
                        long ma = base.Read<long>(reader, "AuthorityID");
                        bool mcfl = base.Read<bool>(reader, kMemCanFenceLocalColName);
                        bool mcfr = base.Read<bool>(reader, kMemCanFenceRegionalColName);

                        var auth = ar.GetByID(uow, ma);
                        if (auth != null)
                        {
                            per.AddOrUpdateMembership(auth, mn, me, mcfl, mcfr);
                        }
                    }

                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Removes all membership rows of the person inside the given transaction. Delete uses it,
        /// and SaveMemberships calls it before writing the current set.
        /// </summary>
        private void DeleteMemberships(IUnitOfWork uow, Person per, IDbTransaction trans)
        {
            using (IDbCommand cmd = ((MemoryUnitOfWork)uow).Connection.CreateCommand())
            {
                cmd.Connection = ((MemoryUnitOfWork)uow).Connection;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(
                    @"DELETE FROM {0} WHERE {1} = @id",
                    kMembershipTable, kMemPersonIDColName);
                AddParameter(cmd, "@id", per);

                LogSql(uow, cmd);
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

    }
}
