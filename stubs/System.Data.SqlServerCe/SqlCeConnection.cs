// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact): opens the database
// file through Mono.Data.Sqlite and hands out commands that translate SQL Compact forms.
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDbConnection
    {
        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The SQL Compact form, e.g. "Data Source = 'C:\x\FT4DB.sdf'; mode = Shared Read".
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Opening a file that does not exist throws, as SQL Compact does (the file is made by
        /// SqlCeEngine.CreateDatabase).
        /// </summary>
        public void Open()
        {
            var csb = new SqliteConnectionStringBuilder { DataSource = DataSourceOf(ConnectionString), FailIfMissing = true };
            var conn = new SqliteConnection(csb.ConnectionString);
            try
            {
                conn.Open();
            }
            catch (SqliteException e)
            {
                conn.Dispose();
                throw new SqlCeException(e.Message, (int)e.ErrorCode, e);
            }
            Inner = conn;
        }

        /// <summary>
        /// Really closes the SQLite handle, so the file can be moved or copied right after.
        /// </summary>
        public void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public IDbCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        public IDbTransaction BeginTransaction()
        {
            return Inner.BeginTransaction();
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return Inner.BeginTransaction(il);
        }

        public void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public int ConnectionTimeout { get { return 0; } }

        public string Database { get { return ""; } }

        public ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        internal SqliteConnection Inner { get; private set; }

        internal static string DataSourceOf(string connectionString)
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*(?:'([^']*)'|([^;]*))", RegexOptions.IgnoreCase);
            return m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value.Trim();
        }
    }
}
