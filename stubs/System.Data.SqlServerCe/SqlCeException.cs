// Stand-in for System.Data.SqlServerCe.SqlCeException (SQL Server Compact): carries the SQLite
// result code as the native error.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError, Exception inner)
            : base(message, inner)
        {
            NativeError = nativeError;
            HResult = -2147467259; // E_FAIL, as SQL Compact reports its errors
        }

        public int NativeError { get; private set; }
    }
}
