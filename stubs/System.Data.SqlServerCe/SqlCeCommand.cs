// Stand-in for System.Data.SqlServerCe.SqlCeCommand (SQL Server Compact): a Mono.Data.Sqlite
// command that rewrites the few SQL Compact forms SQLite does not take.
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDbCommand
    {
        private readonly SqliteCommand m_cmd = new SqliteCommand();
        private SqlCeConnection m_conn;
        private string m_text;
        // The type SQL Compact gives the single value of this statement, where SQLite's differs.
        private Type m_scalarType;

        public IDbConnection Connection
        {
            get { return m_conn; }
            set
            {
                m_conn = (SqlCeConnection)value;
                m_cmd.Connection = m_conn?.Inner;
            }
        }

        public IDbTransaction Transaction
        {
            get { return m_cmd.Transaction; }
            // Only a SqliteTransaction is taken here, where SQL Compact's command takes a
            // SqlCeTransaction.
            set { m_cmd.Transaction = (SqliteTransaction)value; }
        }

        public string CommandText
        {
            get { return m_text; }
            set
            {
                m_text = value;
                m_scalarType = null;
                string sql = value ?? "";
                if (Regex.IsMatch(sql, @"^\s*SELECT\s+@@IDENTITY\s*$", RegexOptions.IgnoreCase))
                {
                    // SQL Compact hands the identity back as a numeric (decimal).
                    sql = "SELECT last_insert_rowid()";
                    m_scalarType = typeof(decimal);
                }
                // Only a TOP (n) that opens the statement is moved to a trailing LIMIT; "SELECT
                // TOP (1) ID FROM T ORDER BY ID" becomes "SELECT  ID FROM T ORDER BY ID LIMIT 1",
                // while a TOP elsewhere, as in a subquery, reaches SQLite unchanged.
                Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(\s*(\d+)\s*\)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (top.Success)
                {
                    sql = "SELECT " + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value;
                }
                Match cols = Regex.Match(sql, @"INFORMATION_SCHEMA\.COLUMNS\s+WHERE\s+TABLE_NAME\s*=\s*('[^']*')\s+AND\s+COLUMN_NAME\s*=", RegexOptions.IgnoreCase);
                if (cols.Success)
                {
                    sql = sql.Replace(cols.Value, "pragma_table_info(" + cols.Groups[1].Value + ") WHERE name =");
                    m_scalarType = typeof(int);
                }
                // An IDENTITY column becomes SQLite's auto-numbered INTEGER PRIMARY KEY.
                sql = Regex.Replace(sql, @"\bBIGINT\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?", "INTEGER", RegexOptions.IgnoreCase);
                m_cmd.CommandText = sql;
            }
        }

        public int CommandTimeout
        {
            get { return m_cmd.CommandTimeout; }
            set { m_cmd.CommandTimeout = value; }
        }

        public CommandType CommandType
        {
            get { return m_cmd.CommandType; }
            set { m_cmd.CommandType = value; }
        }

        public IDataParameterCollection Parameters { get { return m_cmd.Parameters; } }

        public UpdateRowSource UpdatedRowSource
        {
            get { return m_cmd.UpdatedRowSource; }
            set { m_cmd.UpdatedRowSource = value; }
        }

        public IDbDataParameter CreateParameter()
        {
            return m_cmd.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            return m_cmd.ExecuteNonQuery();
        }

        public IDataReader ExecuteReader()
        {
            return m_cmd.ExecuteReader();
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return m_cmd.ExecuteReader(behavior);
        }

        public object ExecuteScalar()
        {
            object val = m_cmd.ExecuteScalar();
            if (m_scalarType != null && val != null && val != DBNull.Value)
            {
                val = Convert.ChangeType(val, m_scalarType);
            }
            return val;
        }

        public void Cancel()
        {
            m_cmd.Cancel();
        }

        public void Prepare()
        {
            m_cmd.Prepare();
        }

        public void Dispose()
        {
            m_cmd.Dispose();
        }
    }
}
