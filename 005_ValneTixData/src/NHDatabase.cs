/*
 * Sets up NHibernate access to the SQL Server catalog named by kDatabaseName and hands out units
 * of work over it. InitDatabase must be called first: it registers the NHibernate repository
 * implementations with IoC, tests the server with a plain SqlConnection, then builds the session
 * factory and loads the current DatabaseInfo row and the first ServerLicense row. These cached
 * rows back DatabaseVersion, RawLicense, ValidateDatabaseVersion and CreateUnitOfWork. Each helper
 * that queries opens its own short session and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using ValneTix.Data.Repository;
using ValneTix.Common;
using ValneTix.Model.Repository;
using log4net;
using NHibernate;
using NHibernate.Cfg;

namespace ValneTix.Data
{
    public class NHDatabase : IUnitOfWorkFactory
    {
        private static ILog s_log = LogManager.GetLogger(typeof(NHDatabase));
        public const string kDatabaseName  = "FT40";
        public const string kInstanceName  = "VALNETIX";

        [FTPreference("Debug", "ShowSql")]
        public static bool s_bShowSql = false;
        [FTPreference("Debug", "Profile")]
        private static bool s_bProfile = false;

        /// <summary>
        /// The schema version this code expects; ValidateDatabaseVersion accepts only a
        /// DatabaseInfo version equal to it.
        /// </summary>
        public static readonly Version CurrentVersion = new Version(4, 0, 130);

        /// <summary>
        /// The connection test runs before any NHibernate setup, so a bad server, login or catalog
        /// fails before a session factory is built. Exceptions from InitializeNHibernate, including
        /// NHibernate_MissingDatabaseInfo, are not wrapped and reach the caller unchanged.
        /// </summary>
        public void InitDatabase(string serverInst, string userName, string password)
        {
            // The single catch covers the whole block, so if one registration throws, the ones
            // after it in this list are skipped.
            try {
                IoC.Register<NHAppSettingRepository, IAppSettingRepository>(true);
                IoC.Register<NHCountryRepository, ICountryRepository>(true);
                IoC.Register<NHAuthorityRepository, IAuthorityRepository>(true);
                IoC.Register<NHDivisionRepository, IDivisionRepository>(true);
                IoC.Register<NHClubRepository, IClubRepository>(true);
                IoC.Register<NHPersonRepository, IPersonRepository>(true);
                IoC.Register<NHPointListRepository, IPointListRepository>(true);
                IoC.Register<NHAgeLimitRepository, IAgeLimitRepository>(true);
                IoC.Register<NHTournamentRepository, ITournamentRepository>(true);
                IoC.Register<NHRefereeRepository, IRefereeRepository>(true);
                IoC.Register<NHEventRepository, IEventRepository>(true);
                IoC.Register<NHCompetitorRepository, ICompetitorRepository>(true);
                IoC.Register<NHEventFencerRepository, IEventFencerRepository>(true);
                IoC.Register<NHPoolRepository, IPoolRepository>(true);
                IoC.Register<NHPoolBoutRepository, IPoolBoutRepository>(true);
                IoC.Register<NHElimBoutRepository, IElimBoutRepository>(true);
                IoC.Register<NHElimTreeRepository, IElimTreeRepository>(true);
                IoC.Register<NHRoundRepository, IRoundRepository>(true);
                IoC.Register<NHRegRoundRepository, IRegRoundRepository>(true);
                IoC.Register<NHPoolRoundRepository, IPoolRoundRepository>(true);
                IoC.Register<NHElimRoundRepository, IElimRoundRepository>(true);
                IoC.Register<NHResultsRoundRepository, IResultsRoundRepository>(true);
                IoC.Register<NHFeedRepository, IFeedRepository>(true);
                IoC.Register<NHTeamMatchRepository, ITeamMatchRepository>(true);
                IoC.Register<NHMGTeamMatchRepository, IMGTeamMatchRepository>(true);
                IoC.Register<NHDBTeamMatchRepository, IDBTeamMatchRepository>(true);
                IoC.Register<NHSWTeamMatchRepository, ISWTeamMatchRepository>(true);
                IoC.Register<NHVetTeamMatchRepository, IVetTeamMatchRepository>(true);
                IoC.Register<NHABCTeamMatchRepository, IABCTeamMatchRepository>(true);
                IoC.Register<NHParaMixedTeamMatchRepository, IParaMixedTeamMatchRepository>(true);
                IoC.Register<NHParaRelayTeamMatchRepository, IParaRelayTeamMatchRepository>(true);
                IoC.Register<NHTeamEncounterRepository, ITeamEncounterRepository>(true);
                IoC.Register<NHMixedGenderTeamEncounterRepository, IMixedGenderTeamEncounterRepository>(true);
                IoC.Register<NHDiscreteBoutTeamEncounterRepository, IDiscreteBoutTeamEncounterRepository>(true);
                IoC.Register<NHSixWeaponTeamEncounterRepository, ISixWeaponTeamEncounterRepository>(true);
                IoC.Register<NHVetTeamEncounterRepository, IVetTeamEncounterRepository>(true);
                IoC.Register<NHParaMixedTeamEncounterRepository, IParaMixedTeamEncounterRepository>(true);
                IoC.Register<NHParaRelayTeamEncounterRepository, IParaRelayTeamEncounterRepository>(true);
                IoC.Register<NHODFMessageVersionRepository, IODFMessageVersionRepository>(true);
                IoC.Register<NHBoutActionRepository, IBoutActionRepository>(true);
                IoC.Register<NHABCTeamResultSetRepository, IABCTeamResultSetRepository>(true);
                IoC.Register<NHRemoteMonitorConfigRepository, IRemoteMonitorConfigRepository>(true);
            } catch {
                // Ignore the error -- IoC already registered
            }

            try
            {
                // Any failure here, including the specific codes TestConnection raises, comes back
                // as NHibernate_UnableToConnectToSqlServer.
                TestConnection(serverInst, userName, password);
            }
            catch // Any problem makes this seem broken
            {
                throw new FTException(FTErrorCode.NHibernate_UnableToConnectToSqlServer);
            }

            InitializeNHibernate(serverInst, userName, password);
        }

        /// <summary>
        /// Null until InitDatabase has loaded a DatabaseInfo row.
        /// </summary>
        public Version DatabaseVersion
        {
            get { 
                if (m_dbInfo == null)
                {
                    return null;
                }

                return m_dbInfo.Version; 
            }
        }

        /// <summary>
        /// Null before InitDatabase has run or when the database holds no ServerLicense row.
        /// </summary>
        public string RawLicense
        {
            get { 
                if (m_license == null)
                {
                    return null;
                }

                return m_license.RawLicense; 
            }
        }

        /// <summary>
        /// Tests the server with a one-off connection that uses the same credentials and catalog as
        /// InitializeNHibernate, and turns the SQL errors it recognises into FTException codes.
        /// Because it is public and static, it can be called without an NHDatabase.
        /// </summary>
        public static void TestConnection(string serverInst, string userName, string password)
        {
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder
                {
                    IntegratedSecurity = false,
                    UserID             = userName,
                    Password           = password,
                    DataSource         = serverInst,
                    InitialCatalog     = kDatabaseName,
                    Encrypt            = false
                };

            SqlConnection sqlConnection = new SqlConnection(connectionString.ConnectionString);

            try
            {
                sqlConnection.Open();

                // --- Success
                sqlConnection.Close();
            }
            catch (SqlException ex)
            {
                // Every SqlError is logged before mapping, so the log keeps detail that the thrown
                // FTException drops.
                s_log.Error("SqlException on connection open, error code " + ex.ErrorCode);

                foreach (SqlError err in ex.Errors)
                {
                    s_log.ErrorFormat("Error #{0}: {1}", err.Number, err.Message);
                }

                // Only the first error's Number is checked, and this test runs before the
                // ErrorCode test, so NHibernate_InvalidLogin wins when both match.
                if (ex.Errors[0].Number == 18456)
                {
                    throw new FTException(FTErrorCode.NHibernate_InvalidLogin);
                }

                if (ex.ErrorCode == -2146232060)
                {
                    throw (new FTException(FTErrorCode.NHibernate_UnableToConnectToSqlServerFirewall));
                }

                // Error number -1 is mapped to NHibernate_UnableToConnectToSqlServer; any other SqlException is
                // rethrown unchanged.
                if (ex.Errors[0].Number == -1)
                {
                    throw (new FTException(FTErrorCode.NHibernate_UnableToConnectToSqlServer));
                }
                else
                {
                    // A plain throw keeps the original stack trace. Exceptions thrown from this
                    // catch block skip the catch (Exception) clause below, so they are not logged
                    // a second time.
                    throw;
                }
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("Unable to access database server {0}: {1}", serverInst, ex.Message);
                throw;        
            }
            finally
            {
                if (sqlConnection != null)
                {
                    // Runs on success and on failure, so the connection is released even when Open
                    // throws.
                    sqlConnection.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike the test connection, this one enables pooling and multiple active result sets and
        /// allows 120 seconds to connect; NHibernate commands get the same 120-second timeout.
        /// </summary>
        private void InitializeNHibernate(string serverInst, string userName, string password)
        {
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();

            connectionString.IntegratedSecurity = false;
            connectionString.UserID             = userName;
            connectionString.Password           = password;
            connectionString.DataSource         = serverInst;
            connectionString.Pooling            = true;
            connectionString.MultipleActiveResultSets = true;   // We use MISC for pictures
            connectionString.InitialCatalog     = kDatabaseName;
            connectionString.ConnectTimeout     = 120; // 2 minutes
            connectionString.Encrypt            = false;

            // Each call replaces the previous configuration and session factory, which are
            // assigned only here.
            m_nhConfig = new Configuration();
            m_nhConfig.Properties[NHibernate.Cfg.Environment.ConnectionProvider]
                                               = "NHibernate.Connection.DriverConnectionProvider";
            m_nhConfig.Properties[NHibernate.Cfg.Environment.Dialect]
                                               = "NHibernate.Dialect.MsSql2008Dialect";
            m_nhConfig.Properties[NHibernate.Cfg.Environment.ConnectionDriver]
                                               = "NHibernate.Driver.SqlClientDriver";
            m_nhConfig.Properties[NHibernate.Cfg.Environment.ConnectionString]
                                               = connectionString.ConnectionString;
            m_nhConfig.Properties[NHibernate.Cfg.Environment.ShowSql]
                                               = "false";
            m_nhConfig.Properties[NHibernate.Cfg.Environment.BatchSize]
                                               = "32";
            // Query and second-level caches use an in-process hashtable provider, so cached
            // entities live in this process's memory only.
            m_nhConfig.Properties[NHibernate.Cfg.Environment.UseQueryCache]
                                               = "true";
            m_nhConfig.Properties["cache.use_second_level_cache"]
                                               = "true";
            m_nhConfig.Properties["cache.provider_class" ] 
                                               = "NHibernate.Cache.HashtableCacheProvider";
            m_nhConfig.Properties[NHibernate.Cfg.Environment.CommandTimeout]
                                               = "120";

            // AddAssembly loads the NHibernate mappings embedded in this assembly; that is what
            // makes DatabaseInfo and ServerLicense queryable by name below.
            Assembly a = typeof (NHDatabase).Assembly;
            m_nhConfig.AddAssembly(a);
            m_sessFact = m_nhConfig.BuildSessionFactory();

            // Both reads need m_sessFact, so they must follow BuildSessionFactory. A missing
            // DatabaseInfo row throws here and leaves m_dbInfo unchanged, while a missing license
            // only sets m_license to null.
            GetDatabaseInfo();
            GetLicenseInfo();
        }

        /// <summary>
        /// Keeps the row with the latest ApplyDate as the current schema record; throws
        /// NHibernate_MissingDatabaseInfo when the table is empty.
        /// </summary>
        private void GetDatabaseInfo()
        {
            ISession sess = null;
            try
            {
                sess = m_sessFact.OpenSession();
                IEnumerable<DatabaseInfo> dbInfos = sess.CreateQuery("from DatabaseInfo").List<DatabaseInfo>();
                if (dbInfos.Any() == false)
                {
                    s_log.Error("Database is missing DatabaseInfo!");
                    throw new FTException(FTErrorCode.NHibernate_MissingDatabaseInfo);
                }
                else
                {
                    // For example, with two rows, the one with the later ApplyDate is kept. If two
                    // ApplyDates are equal, the stable sort keeps query order and Last takes the
                    // row returned later.
                    m_dbInfo = dbInfos.OrderBy<DatabaseInfo, DateTime>(dbid => { return dbid.ApplyDate; }).Last<DatabaseInfo>();
                }
            }
            finally
            {
                if (sess != null)
                    sess.Close();
            }
        }

        /// <summary>
        /// Needs InitDatabase first, because it reads m_dbInfo without a null check. Example:
        /// 4.0.129 throws Database_NeedUpgradeDB, 4.1.0 throws Database_NeedUpgradeApp, and 4.0.130
        /// returns normally.
        /// </summary>
        public void ValidateDatabaseVersion()
        {
            Version v = m_dbInfo.Version;

            s_log.InfoFormat("Found database version {0}.{1}.{2}, expecting version {3}.{4}.{5}",
                             v.Major, v.Minor, v.Build,
                             NHDatabase.CurrentVersion.Major,
                             NHDatabase.CurrentVersion.Minor,
                             NHDatabase.CurrentVersion.Build);

            if (v < NHDatabase.CurrentVersion)
            {
                throw new FTException(FTErrorCode.Database_NeedUpgradeDB);
            }
            else if (v > NHDatabase.CurrentVersion)
            {
                throw new FTException(FTErrorCode.Database_NeedUpgradeApp);
            }
        }

        /// <summary>
        /// No ordering is applied, so with several rows the one kept is whichever the database
        /// returns first.
        /// </summary>
        private void GetLicenseInfo()
        {
            ISession sess = null;
            try
            {
                sess = m_sessFact.OpenSession();
                IEnumerable<ServerLicense> licenses = sess.CreateQuery("from ServerLicense").List<ServerLicense>();

                m_license = licenses.FirstOrDefault<ServerLicense>();
            }
            finally
            {
                if (sess != null)
                    sess.Close();
            }
        }

        /// <summary>
        /// GETDATE reads the database server's clock, not this machine's. Any failure is logged and
        /// reported as null instead of thrown.
        /// </summary>
        public DateTime? GetServerTime()
        {
            DateTime? ret = null;
            ISession sess = null;

            try
            {
                sess = m_sessFact.OpenSession();
                ret = sess.CreateSQLQuery("SELECT GETDATE()").UniqueResult<DateTime?>();
            }
            catch (Exception ex)
            {
                s_log.Error("Unable to get server time", ex);
            }
            finally            
            {
                if (sess != null)
                    sess.Close();
            }

            return ret;
        }

        #region IUnitOfWorkFactory Interface
        /// <summary>
        /// Each call opens a new NHibernate session through NHUnitOfWork, tagged with the current
        /// DatabaseInfo row's ID. Disposing the result closes that session.
        /// </summary>
        public IUnitOfWork CreateUnitOfWork()
        {
            return new NHUnitOfWork(m_sessFact, m_dbInfo.DatabaseID);
        }
        #endregion IUnitOfWorkFactory Interface

        private DatabaseInfo    m_dbInfo;
        private ServerLicense   m_license;
        private Configuration   m_nhConfig;
        private ISessionFactory m_sessFact;

    }
}
