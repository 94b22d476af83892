// Stand-in for System.Data.SqlServerCe.SqlCeEngine (SQL Server Compact): makes an empty SQLite
// database file for a SQL Compact connection string.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string m_file;

        public SqlCeEngine(string connectionString)
        {
            m_file = SqlCeConnection.DataSourceOf(connectionString);
        }

        /// <summary>
        /// Throws when the file already exists, as SQL Compact does.
        /// </summary>
        public void CreateDatabase()
        {
            if (File.Exists(m_file))
                throw new SqlCeException("The database file already exists: " + m_file, 0, null);
            SqliteConnection.CreateFile(m_file);
        }

        /// <summary>
        /// A SQLite file never needs its engine format upgraded.
        /// </summary>
        public void Upgrade()
        {
        }

        public void Dispose()
        {
        }
    }
}
