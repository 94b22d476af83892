/*
 * Sets up and maintains a local SQL Server Compact database file and hands out units of work over
 * one shared open connection. InitDatabase registers repository types with IoC and then probes the
 * file with TestConnection. Depending on the result, it either builds a new file from a named SQL
 * script or opens the existing one. Opening an existing file checks its stored version and runs
 * the step-by-step schema upgrade inside one transaction. ResetDatabase and the two transfer
 * methods close the shared connection, move or copy the file while keeping a backup named
 * Old_FT4DB.sdf, and then reconnect through the same create and open paths. m_sqlConn and m_dbInfo
 * are the shared state, and CreateUnitOfWork depends on InitDatabase having set them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using log4net;
using ValneTix.Common;
using ValneTix.Data.Repository;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Data
{
    /// <summary>
    /// The JetBrains attribute tells code analysis not to report this class as unused; it has no
    /// effect at run time.
    /// </summary>
    [UsedImplicitly]
    public class MemoryDatabase : IUnitOfWorkFactory
    {
        /// <summary>
        /// Entry point that must run before CreateUnitOfWork, because it is the first code here to
        /// assign m_sqlConn and m_dbInfo. dbFilePath is a folder, and the file name always comes
        /// from kDatabaseFile. The Boolean from TestConnection picks CreateDatabase on true and
        /// OpenExistingDatabase on false.
        /// </summary>
        public void InitDatabase(string dbFilePath)
        {
            // Any exception raised while registering is caught and discarded, so the method goes
            // on to connect even if a registration failed.
            try
            {
                // Each call maps one repository interface to one concrete type with the same
                // Boolean argument. A new repository interface is added here in the same form,
                // before any connection work starts.
                IoC.Register<SqlCeAppSettingRepository, IAppSettingRepository>(true);
                IoC.Register<SqlCeCountryRepository, ICountryRepository>(true);
                IoC.Register<SqlCeAuthorityRepository, IAuthorityRepository>(true);
                IoC.Register<SqlCeDivisionRepository, IDivisionRepository>(true);
                IoC.Register<SqlCeClubRepository, IClubRepository>(true);
                IoC.Register<SqlCePersonRepository, IPersonRepository>(true);
                IoC.Register<SqlCePointListRepository, IPointListRepository>(true);
                IoC.Register<SqlCeAgeLimitRepository, IAgeLimitRepository>(true);
                IoC.Register<MemoryTournamentRepository, ITournamentRepository>(true);
                IoC.Register<MemoryRefereeRepository, IRefereeRepository>(true);
                IoC.Register<MemoryEventRepository, IEventRepository>(true);
                IoC.Register<MemoryCompetitorRepository, ICompetitorRepository>(true);
                IoC.Register<MemoryEventFencerRepository, IEventFencerRepository>(true);
                IoC.Register<MemoryPoolRepository, IPoolRepository>(true);
                IoC.Register<MemoryPoolBoutRepository, IPoolBoutRepository>(true);
                IoC.Register<MemoryElimBoutRepository, IElimBoutRepository>(true);
                IoC.Register<MemoryElimTreeRepository, IElimTreeRepository>(true);
                IoC.Register<MemoryRoundRepository, IRoundRepository>(true);
                IoC.Register<MemoryRegRoundRepository, IRegRoundRepository>(true);
                IoC.Register<MemoryPoolRoundRepository, IPoolRoundRepository>(true);
                IoC.Register<MemoryElimRoundRepository, IElimRoundRepository>(true);
                IoC.Register<MemoryResultsRoundRepository, IResultsRoundRepository>(true);
                IoC.Register<MemoryFeedRepository, IFeedRepository>(true);
                IoC.Register<MemoryTeamMatchRepository, ITeamMatchRepository>(true);
                IoC.Register<MemoryMGTeamMatchRepository, IMGTeamMatchRepository>(true);
                IoC.Register<MemoryDBTeamMatchRepository, IDBTeamMatchRepository>(true);
                IoC.Register<MemorySWTeamMatchRepository, ISWTeamMatchRepository>(true);
                IoC.Register<MemoryVetTeamMatchRepository, IVetTeamMatchRepository>(true);
                IoC.Register<MemoryABCTeamMatchRepository, IABCTeamMatchRepository>(true);
                IoC.Register<MemoryParaMixedTeamMatchRepository, IParaMixedTeamMatchRepository>(true);
                IoC.Register<MemoryParaRelayTeamMatchRepository, IParaRelayTeamMatchRepository>(true);
                IoC.Register<MemoryTeamEncounterRepository, ITeamEncounterRepository>(true);
                IoC.Register<MemoryMixedGenderTeamEncounterRepository, IMixedGenderTeamEncounterRepository>(true);
                IoC.Register<MemoryDiscreteBoutTeamEncounterRepository, IDiscreteBoutTeamEncounterRepository>(true);
                IoC.Register<MemorySixWeaponTeamEncounterRepository, ISixWeaponTeamEncounterRepository>(true);
                IoC.Register<MemoryVetTeamEncounterRepository, IVetTeamEncounterRepository>(true);
                IoC.Register<MemoryParaMixedTeamEncounterRepository, IParaMixedTeamEncounterRepository>(true);
                IoC.Register<MemoryParaRelayTeamEncounterRepository, IParaRelayTeamEncounterRepository>(true);
                IoC.Register<MemoryODFMessageVersionRepository, IODFMessageVersionRepository>(true);
                IoC.Register<MemoryBoutActionRepository, IBoutActionRepository>(true);
                IoC.Register<MemoryABCTeamResultSetRepository, IABCTeamResultSetRepository>(true);
                IoC.Register<MemoryRemoteMonitorConfigRepository, IRemoteMonitorConfigRepository>(true);
            }
            catch { }

            // For example, a folder of C:\Data gives C:\Data\FT4DB.sdf; only the folder varies
            // between callers.
            var dbFile = Path.Combine(dbFilePath, kDatabaseFile);
            // ResetDatabase, TransferDatabaseFrom and AssignNewDBIDToTransferredDatabase build
            // this same connection-string format separately, so a change to it has to be made in
            // all four places.
            string connStr = String.Format("Data Source = '{0}'; mode = Shared Read", dbFile);

            bool dbFileExists;
            try
            {
                // The probe opens and disposes its own connection; the connection kept in
                // m_sqlConn is opened afterwards by the create or open path.
                dbFileExists = TestConnection(connStr);
            }
            catch (Exception e)
            {
                // Every failure from the probe ends here, including its own MemDB_FileInUse. The
                // original exception goes only to the log, and callers see
                // MemDB_UnableToConnectToSqlCe with no inner exception.
                s_log.Error("Unable to connect to SQL Compact database file " + dbFile, e);
                throw new FTException(FTErrorCode.MemDB_UnableToConnectToSqlCe);
            }

            // A true result from TestConnection means the file could not be opened for an
            // unrecognised reason, and that case is answered by creating a fresh database.
            if (dbFileExists)
            {
                CreateDatabase(connStr);
            }
            else
            {
                OpenExistingDatabase(connStr);
            }
        }

        /// <summary>
        /// Returns false when the file opens and true when opening fails for any reason other than
        /// the two recognised errors. InitDatabase reads true as "create a new database". Sharing
        /// violations and engine-upgrade requests are retried. The loop runs for tries = 10 down to
        /// 0, which is 11 attempts with a one-second pause after each failure except the last. That
        /// adds up to about ten seconds before MemDB_FileInUse is thrown.
        /// </summary>
        private static bool TestConnection(string connStr)
        {
            s_log.Info("Testing local DB connection...");
            bool needsEngineUpgrade = false;

            // tries counts down, so the final attempt is the one where tries equals 0; the catch
            // block checks that value to decide whether to give up.
            for (int tries = 10; tries >= 0; tries--)
            {
                // A new connection is created for each attempt and disposed by the using block
                // whether or not Open succeeds, so no attempt keeps the file open for the next
                // one.
                using (var conn = new SqlCeConnection(connStr))
                {
                    try
                    {
                        // The flag is only set by an earlier failed attempt, so the engine upgrade
                        // runs at the start of a retry. If Upgrade throws, the same catch block
                        // handles it like a failed Open.
                        if (needsEngineUpgrade)
                        {
                            var engine = new SqlCeEngine(connStr);
                            using (engine)
                            {
                                s_log.Info("Upgrading DB engine...");
                                engine.Upgrade();
                            }
                        }
                        // Reaching the return means the file opened, and false tells InitDatabase
                        // to open the existing database rather than create one.
                        conn.Open();
                        return false;
                    }
                    catch (Exception e)
                    {
                        s_log.Error("DB Connection Error", e);

                        bool isSharingViolation = false;
                        // Exceptions that are not SqlCeException leave both flags false and fall
                        // through to returning true.
                        SqlCeException ceex = e as SqlCeException;
                        if (ceex != null)
                        {
                            // This HResult and NativeError pair is what the code logs as a sharing
                            // violation. It only causes a retry and does not change state between
                            // attempts.
                            if (ceex.HResult == -2147467259 && ceex.NativeError == 25035)
                            {
                                isSharingViolation = true;
                                s_log.Info("DB Sharing Violation");
                            }
                            // This pair sets needsEngineUpgrade, and the flag is never cleared.
                            // Every later attempt therefore runs SqlCeEngine.Upgrade before
                            // opening.
                            if (ceex.HResult == -2147467259 && ceex.NativeError == 25138)
                            {
                                needsEngineUpgrade = true;
                                s_log.Info("DB engine needs upgrade");
                            }
                        }

                        // Once needsEngineUpgrade is true, this test can no longer return true.
                        // Any later failure of any kind is retried until tries reaches 0 and ends
                        // in MemDB_FileInUse.
                        if (!needsEngineUpgrade && !isSharingViolation)
                        {
                            // Must be a different type of DB exception... just assume the DB file doesn't exist... for now
                            return true;
                        }

                        // At tries 0 a recognised error has been seen on all eleven attempts, or
                        // the engine flag is still set, so the loop gives up instead of sleeping
                        // again.
                        if (tries == 0)
                        {
                            s_log.Error("The database file is in use by another process!  Rebooting your computer may fix this.");
                            throw new FTException(FTErrorCode.MemDB_FileInUse, e);
                        }

                        Thread.Sleep(1000); // To give another process a chance to close the file
                        continue;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the file and keeps the connection in m_sqlConn, then reads the version history.
        /// The newest row by ApplyDate decides the version. An empty table means the file is not
        /// one of these databases (MemDB_MissingDatabaseInfo). An older version is upgraded, and a
        /// newer one is refused.
        /// </summary>
        private void OpenExistingDatabase([NotNull] string connStr)
        {
            m_sqlConn = new SqlCeConnection(connStr);
            m_sqlConn.Open();

            using (IDbCommand cmd = m_sqlConn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // The descending order puts the newest row first, and the code below reads only
                // that row to decide the version.
                cmd.CommandText = "SELECT * FROM tblDatabaseInfo ORDER BY ApplyDate DESC";

                var dbInfoList = new List<DatabaseInfo>();

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int major = (int)reader["VerMajor"];
                        int minor = (int)reader["VerMinor"];
                        int build = (int)reader["VerBuild"];

                        var guid = (Guid)reader["DatabaseID"];
                        var applyDate = (DateTime)reader["ApplyDate"];

                        var dbVer = new Version(major, minor, build);
                        // ApplyDate is converted with ToLocalTime before being stored in
                        // DatabaseInfo, so m_dbInfo holds a local time and not the raw column
                        // value.
                        var dbInfo = new DatabaseInfo(guid, dbVer, applyDate.ToLocalTime());

                        dbInfoList.Add(dbInfo);
                    }
                    reader.Close(); // Prevent issues when trying to upgrade
                }

                // An empty tblDatabaseInfo is treated as a file that is not one of these
                // databases. m_sqlConn has already been assigned and opened at this point.
                if (dbInfoList.Count == 0)
                {
                    throw new FTException(FTErrorCode.MemDB_MissingDatabaseInfo);
                }
                // With rows dated at two different times, First returns the one with the later
                // ApplyDate because of the ORDER BY clause.
                m_dbInfo = dbInfoList.First();
                var ver = m_dbInfo.Version;
                s_log.InfoFormat("Found database version {0}, expecting version {1}", ver, kMemDatabaseVersion);

                // Version compares Major, Minor and Build as numbers, so 1.0.9 is less than
                // 1.0.10. A file at 1.0.7 compares below 1.0.19 and goes through twelve upgrade
                // steps.
                if (ver < kMemDatabaseVersion)
                {
                    // UpgradeDatabase reports failure only by returning false; its exception has
                    // already been logged and swallowed.
                    if (!UpgradeDatabase(ver))
                    {
                        throw new FTException(FTErrorCode.DatabaseVersionUpgradeFailed);
                    }
                }
                else if (ver > kMemDatabaseVersion)
                {
                    // This indicates that you have opened a database that is for a newer version
                    // of ValneTix.  In this case, you need to install the newer version to
                    // use the database.
                    throw new FTException(FTErrorCode.Database_NeedUpgradeApp);

                }            
            }
        }

        /// <summary>
        /// Applies the schema changes one version at a time from curVer up to kMemDatabaseVersion.
        /// Each step is an if block that runs only when curVer equals its start version, then sets
        /// curVer to the next version so the following block fires. For example, starting at 1.0.17
        /// runs the 1.0.17 and 1.0.18 blocks only. Returns true only after a commit, and m_dbInfo
        /// is replaced at each step with the same DatabaseID and the new version.
        /// </summary>
        private bool UpgradeDatabase(Version curVer)
        {            
            // All steps share one transaction, so a failure in any step undoes every earlier step
            // along with their tblDatabaseInfo updates.
            using (var trans = m_sqlConn.BeginTransaction())
            {
                try
                {
                    // The following is needed when version 1.0.0 databases are found in the
                    // field.  These were due to bug in the V3 database conversion where USFA's division
                    // and authority flags were measured.
                    if (curVer == new Version(1, 0, 0))
                    {
                        // Two bit columns are added to tblAuthorities, and each is then set to 0
                        // so that existing rows hold 0 rather than NULL.
                        var newVer = new Version(1, 0, 1);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);

                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            // Every command in the upgrade is bound to trans. A command run on
                            // m_sqlConn without it would execute outside the transaction and
                            // survive a rollback.
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;

                            cmd.CommandText = "ALTER TABLE tblAuthorities ADD UseFIERules bit";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "UPDATE tblAuthorities SET UseFIERules = 0";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "ALTER TABLE tblAuthorities ADD ShowFred bit";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "UPDATE tblAuthorities SET ShowFred = 0";
                            cmd.ExecuteNonQuery();
                        }
                        // Only the version changes; the DatabaseID read from the file is carried
                        // over.
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        // Advancing curVer is what lets the next block match. Without this line,
                        // the chain would stop after one step and the final check would fail.
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 1))
                    {
                        var newVer = new Version(1, 0, 2);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);

                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // The new table has an identity key and two required string columns.
                            // No rows are inserted by this step.
                            cmd.CommandText = "CREATE TABLE tblAppSettings (ID BIGINT IDENTITY NOT NULL PRIMARY KEY,\r\n                                                Name NVARCHAR(255) NOT NULL, Value NVARCHAR(255) NOT NULL)";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 2))
                    {
                        var newVer = new Version(1, 0, 3);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD IsBDVerified bit";
                            cmd.ExecuteNonQuery();

                            // Sadly, it doesn't seem to work to add a default constraint when you are
                            // doing the "ALTER TABLE ADD COLUMN"
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "UPDATE tblPeople SET IsBDVerified = 0";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 3))
                    {
                        var newVer = new Version(1, 0, 4);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD FIEID bigint";
                            cmd.ExecuteNonQuery();

                            // Sadly, it doesn't seem to work to add a default constraint when you are
                            // doing the "ALTER TABLE ADD COLUMN"
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "UPDATE tblPeople SET FIEID = 0";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 4))
                    {
                        var newVer = new Version(1, 0, 5);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Only rows whose Abbreviation is exactly TRI are changed; a database
                            // without such a row passes this step with nothing updated.
                            cmd.CommandText = "UPDATE tblCountries SET Abbreviation = 'TTO' WHERE Abbreviation = 'TRI'";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 5))
                    {
                        var newVer = new Version(1, 0, 6);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD Region INT";
                            cmd.ExecuteNonQuery();

                            // Sadly, it doesn't seem to work to add a default constraint when you are
                            // doing the "ALTER TABLE ADD COLUMN"
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "UPDATE tblPeople SET Region = 0";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 6))
                    {
                        var newVer = new Version(1, 0, 7);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD BGExpires DATETIME";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD SSExpires DATETIME";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD Photo NVARCHAR(512)";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // DuplicateOfID is nullable and has no backfill, so existing people
                            // and clubs end up with NULL in this column.
                            cmd.CommandText = "ALTER TABLE tblPeople ADD DuplicateOfID BIGINT NULL";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblClubs ADD DuplicateOfID BIGINT NULL";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 7))
                    {
                        var newVer = new Version(1, 0, 8);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            long natlDivID = 0; // USA authority may have been deleted, not a problem
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Only the first row returned is read. If the join finds no match,
                            // natlDivID stays 0.
                            cmd.CommandText = "SELECT div.ID FROM tblDivisions div INNER JOIN tblAuthorities auth ON div.AuthorityID = auth.ID WHERE auth.Abbreviation = 'USFA' AND div.Abbreviation = 'National'";
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    natlDivID = (long)reader["ID"];
                                }
                                reader.Close();
                            }

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // With natlDivID at 0, this clears only clubs whose DivisionID is 0.
                            // With a real ID, those clubs lose their division link.
                            cmd.CommandText = "UPDATE tblClubs SET DivisionID = NULL WHERE DivisionID = @divID";
                            IDbDataParameter divParam = cmd.CreateParameter();
                            divParam.ParameterName = "@divID";
                            divParam.Value = natlDivID;
                            divParam.DbType = DbType.Int64;
                            cmd.Parameters.Add(divParam);
                            cmd.ExecuteNonQuery();

                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 8))
                    {
                        Version newVer = new Version(1, 0, 9);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships ADD Competitive BIT";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Unlike the neighbouring steps, existing memberships are filled with
                            // 1 here, not 0.
                            cmd.CommandText = "UPDATE tblMemberships SET Competitive = 1";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 9))
                    {
                        Version newVer = new Version(1, 0, 10);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships ADD Checked BIT";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "UPDATE tblMemberships SET Checked = 0";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 10))
                    {
                        Version newVer = new Version(1, 0, 11);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Dropping RSID from both tables fails if either column is missing,
                            // and that failure rolls back the whole upgrade.
                            cmd.CommandText = "ALTER TABLE tblClubs DROP COLUMN RSID";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople DROP COLUMN RSID";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 11))
                    {
                        Version newVer = new Version(1, 0, 12);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships ADD HasFreeComp BIT";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "UPDATE tblMemberships SET HasFreeComp = 0";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 12))
                    {
                        Version newVer = new Version(1, 0, 13);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Checks the schema before adding. A database that already has
                            // HasFreeComp at 1.0.12 passes this step without the ALTER, which
                            // would otherwise fail on a duplicate column.
                            cmd.CommandText = "SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'tblMemberships' AND COLUMN_NAME = 'HasFreeComp'";
                            // SELECT 1 yields an int when the column exists. With no matching row,
                            // ExecuteScalar gives null and the as-cast keeps it null.
                            int? val = cmd.ExecuteScalar() as int?;
                            if (val == null || val.Value == 0)
                            {
                                cmd.Transaction = trans;
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = "ALTER TABLE tblMemberships ADD HasFreeComp BIT";
                                cmd.ExecuteNonQuery();

                                cmd.Transaction = trans;
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = "UPDATE tblMemberships SET HasFreeComp = 0";
                                cmd.ExecuteNonQuery();
                            }
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 13))
                    {
                        Version newVer = new Version(1, 0, 14);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Coach is added only when it is absent, so this step can run on a
                            // file that already has the column.
                            cmd.CommandText = "SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'tblPeople' AND COLUMN_NAME = 'Coach'";
                            int? val = cmd.ExecuteScalar() as int?;
                            if (val == null || val.Value == 0)
                            {
                                cmd.Transaction = trans;
                                cmd.CommandType = CommandType.Text;
                                cmd.CommandText = "ALTER TABLE tblPeople ADD Coach NVARCHAR(255)";
                                cmd.ExecuteNonQuery();
                            }
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 14))
                    {
                        Version newVer = new Version(1, 0, 15);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            long usfaID = 0;
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // If no USFA authority exists, usfaID stays 0 and the delete below
                            // only touches ratings whose AuthorityID is 0.
                            cmd.CommandText = "SELECT ID FROM tblAuthorities WHERE Abbreviation = 'USFA'";
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    usfaID = (long)reader["ID"];
                                }
                                reader.Close();
                            }
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Keeps that authority's ratings whose StrVal is P and removes every
                            // other rating for it.
                            cmd.CommandText = "DELETE FROM tblRefRatings WHERE StrVal != 'P' AND AuthorityID = @authID";
                            IDbDataParameter authParam = cmd.CreateParameter();
                            authParam.ParameterName = "@authID";
                            authParam.Value = usfaID;
                            authParam.DbType = DbType.Int64;
                            cmd.Parameters.Add(authParam);
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 15))
                    {
                        Version newVer = new Version(1, 0, 16);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // These drops remove columns added by earlier steps. A database
                            // starting at 1.0.6 first gains BGExpires, SSExpires and Coach on the
                            // way up, then loses them here in the same transaction.
                            cmd.CommandText = "ALTER TABLE tblPeople DROP COLUMN BGExpires";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople DROP COLUMN SSExpires";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople DROP COLUMN Coach";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD RefExpires DATETIME";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships DROP COLUMN Competitive";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships DROP COLUMN Checked";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships DROP COLUMN HasFreeComp";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Here NOT NULL with a default is applied in one statement, so
                            // existing rows receive 0 without a separate UPDATE.
                            cmd.CommandText = "ALTER TABLE tblMemberships ADD CanFenceLocal BIT NOT NULL DEFAULT(0)";
                            cmd.ExecuteNonQuery();

                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblMemberships ADD CanFenceRegional BIT NOT NULL DEFAULT(0)";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 16))
                    {
                        Version newVer = new Version(1, 0, 17);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD ODFID NVARCHAR(255)";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 17))
                    {
                        Version newVer = new Version(1, 0, 18);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            // Existing people get None as their IWASClass because of the column
                            // default.
                            cmd.CommandText = "ALTER TABLE tblPeople ADD IWASClass NVARCHAR(255) NOT NULL DEFAULT 'None'";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    if (curVer == new Version(1, 0, 18))
                    {
                        Version newVer = new Version(1, 0, 19);
                        s_log.InfoFormat("Upgrading database to version {0}.{1}.{2}", newVer.Major, newVer.Minor, newVer.Build);
                        using (IDbCommand cmd = m_sqlConn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "ALTER TABLE tblPeople ADD TrueCountry NVARCHAR(255)";
                            cmd.ExecuteNonQuery();
                        }
                        m_dbInfo = new DatabaseInfo(m_dbInfo.DatabaseID, newVer);
                        UpdateDatabaseInfo(trans, m_dbInfo);
                        curVer = newVer;
                    }

                    // Commit happens only when the chain ends exactly at kMemDatabaseVersion. If
                    // that constant is raised without adding a matching step, this test fails and
                    // the method returns false.
                    if (curVer == kMemDatabaseVersion)
                    {
                        trans.Commit();
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // The rollback covers every step run so far. The exception is only logged, and
                    // the caller sees just the false result.
                    trans.Rollback();
                    s_log.Error("Error while upgrading database", e);
                }
            }
            // Also reached without an exception when curVer matched no step. For example, 0.9.0
            // runs no block and leaves the transaction uncommitted.
            return false;
        }

        /// <summary>
        /// Builds a new database file at the path in connStr and leaves m_sqlConn open on it. New
        /// files are stamped with kMemDatabaseVersion without running any upgrade step, so the
        /// script has to produce the schema of the latest step.
        /// </summary>
        private void CreateDatabase(string connStr)
        {
            using (var engine = new SqlCeEngine(connStr))
            {
                // The engine is disposed before the connection is opened, so it does not hold the
                // new file during the script.
                engine.CreateDatabase();
            }

            m_sqlConn = new SqlCeConnection(connStr);
            m_sqlConn.Open();

            // Create tables and indexes
            DatabaseUtil.ProcessScript(m_sqlConn, "ValneTix.Data.MemoryDatabase.CreateDatabase.sql", s_log);

            m_dbInfo = new DatabaseInfo(Guid.NewGuid(), kMemDatabaseVersion);
            // This must come after ProcessScript, because nothing else in this class creates
            // tblDatabaseInfo.
            SaveDatabaseInfo(m_dbInfo);

            // Populate some default data
            DatabaseDefaults.Populate();
        }

        /// <summary>
        /// Inserts one tblDatabaseInfo row through whatever connection m_sqlConn holds at the time,
        /// with no transaction. AssignNewDBIDToTransferredDatabase relies on this by pointing
        /// m_sqlConn at the transfer file before calling it.
        /// </summary>
        private void SaveDatabaseInfo(DatabaseInfo dbInfo)
        {
            using (var cmd = m_sqlConn.CreateCommand())
            {
                cmd.Connection = m_sqlConn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"INSERT INTO tblDatabaseInfo (DatabaseID, VerMajor, VerMinor, VerBuild, ApplyDate) 
                                    VALUES (@dbid, @major, @minor, @build, @applied)";

                IDbDataParameter param;

                param = cmd.CreateParameter();
                param.ParameterName = "@dbid";
                param.Value = dbInfo.DatabaseID;
                param.DbType = DbType.Guid;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@major";
                param.Value = dbInfo.Version.Major;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@minor";
                param.Value = dbInfo.Version.Minor;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@build";
                param.Value = dbInfo.Version.Build;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@applied";
                // ApplyDate comes from the DatabaseInfo instance; this method sets no time of its
                // own.
                param.Value = dbInfo.ApplyDate;
                param.DbType = DbType.DateTime;
                cmd.Parameters.Add(param);

                // Only the SQL text is logged, not the parameter values.
                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rewrites the version and ApplyDate inside the caller's transaction, so a rollback of the
        /// upgrade also restores the old version rows.
        /// </summary>
        private void UpdateDatabaseInfo(IDbTransaction trans, DatabaseInfo dbInfo)
        {
            using (var cmd = m_sqlConn.CreateCommand())
            {
                cmd.Connection = m_sqlConn;
                cmd.Transaction = trans;
                cmd.CommandType = CommandType.Text;
                // The statement has no WHERE clause, so every row in tblDatabaseInfo gets the same
                // version and date. DatabaseID is not touched.
                cmd.CommandText = @"UPDATE tblDatabaseInfo SET VerMajor = @major, VerMinor = @minor, 
                                                               VerBuild = @build, ApplyDate = @applied";

                IDbDataParameter param;

                param = cmd.CreateParameter();
                param.ParameterName = "@major";
                param.Value = dbInfo.Version.Major;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@minor";
                param.Value = dbInfo.Version.Minor;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@build";
                param.Value = dbInfo.Version.Build;
                param.DbType = DbType.Int32;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@applied";
                param.Value = dbInfo.ApplyDate;
                param.DbType = DbType.DateTime;
                cmd.Parameters.Add(param);

                s_log.Debug(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each unit of work receives the same open m_sqlConn and the current DatabaseID. Calling
        /// this before InitDatabase, or while a reset or transfer has set m_sqlConn to null, passes
        /// no usable connection or fails on m_dbInfo.
        /// </summary>
        public IUnitOfWork CreateUnitOfWork()
        {
            return new MemoryUnitOfWork(m_sqlConn, m_dbInfo.DatabaseID);
        }

        /// <summary>
        /// Replaces the database file under PathManager.AppDataPath with a new one, reporting
        /// through resp. On success resp shows success and m_sqlConn is open on the new file. On
        /// failure the old file is moved back and reopened, and the app is told to exit if that
        /// cannot be done. This path uses PathManager.AppDataPath, not the folder given to
        /// InitDatabase.
        /// </summary>
        public void ResetDatabase(IResetDatabaseResponder resp)
        {
            // The connection must be closed before the file can be moved.
            m_sqlConn.Close();
            m_sqlConn = null;

            // Back up the old database, create a new one, and if anything goes wrong try to put
            // the old database back.

            string oldDbFile = Path.Combine(PathManager.AppDataPath, "Old_FT4DB.sdf");
            // newDbFile and dbFile are the same path. The first is used for file moves and the
            // second for the connection string.
            string newDbFile = Path.Combine(PathManager.AppDataPath, kDatabaseFile);
            string dbFile = Path.Combine(PathManager.AppDataPath, kDatabaseFile);
            string connStr = String.Format("Data Source = '{0}'; mode = Shared Read", dbFile);

            // This flag starts true and is cleared only if the backup move throws. The restore
            // branch below depends on it.
            bool backedUp = true;

            try
            {
                if (File.Exists(oldDbFile))
                {
                    File.Delete(oldDbFile);
                }
                // A move rather than a copy frees the path, so CreateDatabase writes a new file
                // there.
                File.Move(newDbFile, oldDbFile);
            }
            catch (Exception e)
            {
                backedUp = false;
                s_log.Error("Create backup failed", e);
            }

            bool createdDatabase;
            try
            {
                // CreateDatabase also runs the script and populates defaults. A failure at any of
                // those points counts as a failed reset.
                CreateDatabase(connStr);
                createdDatabase = true;
            }
            catch (Exception e)
            {
                createdDatabase = false;
                resp.ShowError(FTErrorCode.ResetDB_CreateFailed);
                s_log.Error("Create new database failed", e);
            }

            if (createdDatabase)
            {
                resp.ShowResetDatabaseSuccess();
                return;
            }

            // If we've reached this point, something went wrong creating and initializing the new db        
            // let's restore the old database.

            bool restoredOldDatabase = true;
            // If the backup failed, no restore is tried and restoredOldDatabase stays true. The
            // code then goes on to reopen whatever file is at the path.
            if (backedUp)
            {
                try
                {
                    // Any partly created new file is deleted first, because File.Move will not
                    // overwrite an existing destination.
                    if (File.Exists(newDbFile))
                    {
                        File.Delete(newDbFile);
                    }
                    File.Move(oldDbFile, newDbFile);
                }
                catch (Exception e)
                {
                    restoredOldDatabase = false;
                    resp.ShowError(FTErrorCode.ResetDB_RestoreFailed);
                    s_log.Error("Restore database backup failed", e);
                }
            }

            // Reached only when the restore move threw. Here resp has already shown
            // ResetDB_RestoreFailed, and m_sqlConn is not open on the old file.
            if (!restoredOldDatabase)
            {
                // This catastrophic failure triggered by internal backup/restore problems.  Backup restore failure shows
                // an error message before exiting.  Otherwise no message is shown.  Since no database connection is
                // open, the app can't display any of its windows.
                resp.ExitAppImmediately();
                return;
            }

            // We've successfully restored the old database.  Let's reset the DbConnection to use the original database,
            // then report failure to the caller.

            try
            {
                // Reopening goes through the full version check again, so an old file below the
                // current version is upgraded at this point.
                OpenExistingDatabase(connStr);
            }
            catch (Exception e)
            {
                // After a failed reconnect, the app is told to exit because m_sqlConn cannot be
                // relied on.
                resp.ShowError(FTErrorCode.ResetDB_ReconnectFailed);
                s_log.Error("Reconnect to old database failed", e);
                resp.ExitAppImmediately();
            }
        }

        /// <summary>
        /// Copies the local file to destDbFilename and gives the copy a new DatabaseID, so the two
        /// files no longer share an ID. It then reconnects to the local file and returns whether
        /// the copy and ID change both worked.
        /// </summary>
        public bool TransferDatabaseTo(string destDbFilename)
        {
            // The connection string is saved before closing so the same file can be reopened
            // afterwards, whatever folder it was opened from.
            string oldConnStr = m_sqlConn.ConnectionString;
            m_sqlConn.Close();
            m_sqlConn = null;

            string localDbFilename = Path.Combine(PathManager.AppDataPath, kDatabaseFile);
            bool transferSuccess = false;
            try
            {
                // The copy is taken from PathManager.AppDataPath and overwrites any file already
                // at the destination.
                File.Copy(localDbFilename, destDbFilename, overwrite: true);
                // This call borrows m_sqlConn for the destination file and leaves it null, which
                // is why the reconnect below is needed.
                AssignNewDBIDToTransferredDatabase(destDbFilename);
                transferSuccess = true;
            }
            catch (Exception e)
            {
                s_log.Error(String.Format("Unable to create the database transfer file {0}", destDbFilename), e);
                // If we can't create the transfer file, delete it to prevent confusion
                try { File.Delete(destDbFilename); }
                catch { }
            }

            // Reconnect to the database file
            OpenExistingDatabase(oldConnStr);
            // An exception from the reconnect is not caught here, so it propagates instead of this
            // return value.
            return transferSuccess;
        }

        /// <summary>
        /// Replaces the local file with srcDbFilename, keeping the previous file as Old_FT4DB.sdf
        /// until the import succeeds. It returns false without throwing when the backup or the copy
        /// fails and the previous file is back in place. It throws when restoring the backup or
        /// reconnecting fails.
        /// </summary>
        public bool TransferDatabaseFrom(string srcDbFilename)
        {
            m_sqlConn.Close();
            m_sqlConn = null;

            string localDbFilename = Path.Combine(PathManager.AppDataPath, kDatabaseFile);
            string oldDbFilename = Path.Combine(PathManager.AppDataPath, "Old_FT4DB.sdf");

            // First create a save copy of the datbase 
            bool backupCreated = true;
            try
            {
                if (File.Exists(oldDbFilename))
                {
                    File.Delete(oldDbFilename);
                }
                // The local file is moved to free its path. If this throws, no copy is attempted
                // and the old file is reopened as it was.
                File.Move(localDbFilename, oldDbFilename);
            }
            catch (Exception e)
            {
                backupCreated = false;
                s_log.Error("Unable to create a backup copy of the current database", e);
            }

            // Now copy over the database file
            bool copySuccess = false;
            // The copy is attempted only when the local file has been safely moved aside.
            if (backupCreated)
            {
                try
                {
                    // The copy uses overwrite, so a partial file left at the path does not block
                    // it.
                    File.Copy(srcDbFilename, localDbFilename, overwrite: true);
                    copySuccess = true;
                }
                catch (Exception e)
                {
                    s_log.Error("Unable to restore the database from the transfer file", e);
                }
            }

            // Restore the original database if the copy failed
            if (!copySuccess && backupCreated)
            {
                // A partial copy is removed before moving the backup back, because File.Move needs
                // the destination to be free.
                try
                {
                    if (File.Exists(localDbFilename))
                    {
                        File.Delete(localDbFilename);
                    }
                    File.Move(oldDbFilename, localDbFilename);
                }
                catch (Exception e)
                {
                    s_log.Error("Unable to restore the backup copy of the database", e);
                    // The exception is rethrown with m_sqlConn still null, so no later step runs
                    // and no connection is open.
                    throw;
                }
            }

            // Reconnect to the local database
            try
            {
                string connStr = String.Format("Data Source = '{0}'; mode = Shared Read", localDbFilename);
                // The imported file goes through the same checks as at startup. A file with no
                // version rows or a newer version throws, and an older version is upgraded.
                OpenExistingDatabase(connStr);
            }
            catch (Exception e)
            {
                s_log.Error("Unable to connect to the database", e);
                // OpenExistingDatabase assigns and opens m_sqlConn before it can throw, so a
                // connection may be open on the file that is about to be overwritten.
                if (m_sqlConn != null)
                {
                    m_sqlConn.Close();
                    m_sqlConn = null;
                }
                // The copy succeeded, but we couldn't connect.  Try to restore the backup to the previous database state.
                try
                {
                    if (File.Exists(oldDbFilename))
                    {
                        // Copy instead of move, so Old_FT4DB.sdf is kept even after it is restored
                        // over the local file.
                        File.Copy(oldDbFilename, localDbFilename, overwrite: true);
                    }
                }
                catch { }
                // The caller gets the exception with m_sqlConn null; nothing here reopens a
                // connection after this recovery.
                throw;
            }
            // True means the source file was copied in and opened. False means the local file was
            // left or restored as it was and then reopened.
            return copySuccess;
        }

        /// <summary>
        /// Opens the copied file, deletes all of its version rows, and inserts one new row with a
        /// fresh GUID and kMemDatabaseVersion. The copy then carries an identity different from the
        /// local database.
        /// </summary>
        private void AssignNewDBIDToTransferredDatabase(string xferDBFilename)
        {
            string connStr = String.Format("Data Source = '{0}'; mode = Shared Read", xferDBFilename);
            // m_sqlConn is borrowed instead of using a local variable because SaveDatabaseInfo
            // always writes through m_sqlConn. While this runs, the field points at the transfer
            // file.
            m_sqlConn = new SqlCeConnection(connStr);
            // The using statement keeps the reference it was given, so the connection is still
            // disposed even though the finally block sets the field to null.
            using (m_sqlConn)
            {
                try
                {
                    // First open the database connection
                    m_sqlConn.Open();

                    // Now delete any database info rows to clear the way for the new one
                    using (IDbCommand cmd = m_sqlConn.CreateCommand())
                    {
                        cmd.Connection = m_sqlConn;
                        cmd.CommandType = CommandType.Text;
                        // Every row is removed, so the single row inserted next is the only
                        // version record in the copy.
                        cmd.CommandText = "DELETE FROM tblDatabaseInfo";

                        cmd.ExecuteNonQuery();
                    }
                    // The copy is stamped with kMemDatabaseVersion, the current version of this
                    // code, and not with the version read from its rows.
                    var newDBInfo = new DatabaseInfo(Guid.NewGuid(), kMemDatabaseVersion);

                    SaveDatabaseInfo(newDBInfo);
                } 
                finally
                {
                    // Close the connection
                    m_sqlConn.Close();
                    // The field is left null, and the caller has to reconnect to the local file
                    // itself.
                    m_sqlConn = null;
                } 
            }
        }

        // Data members

        private static ILog s_log = LogManager.GetLogger(typeof (MemoryDatabase));

        /// <summary>
        /// Null until the create or open path runs. OpenExistingDatabase and UpgradeDatabase
        /// replace it, and CreateUnitOfWork reads its DatabaseID.
        /// </summary>
        private DatabaseInfo m_dbInfo;
        /// <summary>
        /// The single connection shared by every unit of work. Reset and transfer set it to null
        /// while they work on the file, and AssignNewDBIDToTransferredDatabase points it at another
        /// file for a short time.
        /// </summary>
        private IDbConnection m_sqlConn;
        /// <summary>
        /// Target version for UpgradeDatabase and the version stamped on new and transferred files.
        /// Raising it requires a new upgrade step that ends at this value and a creation script
        /// that matches it.
        /// </summary>
        private readonly Version kMemDatabaseVersion = new Version(1, 0, 19);
        /// <summary>
        /// File name used in the InitDatabase folder and under PathManager.AppDataPath by reset and
        /// transfer. The backup is always named Old_FT4DB.sdf in the same folder.
        /// </summary>
        private const string kDatabaseFile = "FT4DB.sdf";
    }
}
