/*
 * Runs an SQL script embedded as a manifest resource of this assembly against a supplied
 * connection. ProcessScript loads the text through GetFromResources and splits it into batches on
 * the text GO followed by CRLF. Each batch has its comment lines and tabs stripped, is joined onto
 * one line and is executed through a single reused command.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using log4net;
using ValneTix.Common;

namespace ValneTix.Data
{
    internal static class DatabaseUtil
    {
        public static void ProcessScript(IDbConnection conn, string resourceScript, ILog log)
        {
            string script = GetFromResources(resourceScript);
            if (script.Length == 0)
                throw new FTException(FTErrorCode.MemDB_UnableToLoadSqlScript);
            // RemoveEmptyEntries drops the empty piece left after a trailing separator.
            var commands = script.Split(new[] { "GO\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            IDbCommand cmd = conn.CreateCommand();
            // The one command serves every batch and is disposed after the last runs or when one
            // throws.
            using (cmd)
            {
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                foreach (string command in commands)
                {
                    string[] lines = command.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    StringBuilder bld = new StringBuilder();
                    foreach (string line in lines)
                    {
                        // Kept lines are joined with single spaces, so "CREATE TABLE t" and "(id
                        // INT)" become "CREATE TABLE t (id INT)".
                        string trimmed = line.Replace("\r\n", "").Replace("\t", " ").Trim();
                        if (trimmed.Length > 0 && !trimmed.StartsWith("--"))
                        {
                            bld.Append(trimmed);
                            bld.Append(" ");
                        }
                    }

                    string cmdText = bld.ToString().Trim();
                    // A batch consisting only of END stops processing, and later batches never
                    // run.
                    if (cmdText == "END")
                        return;
                    if (cmdText.Length > 0)
                    {
                        log.Debug(cmdText);
                        cmd.CommandText = cmdText;
                        // An exception here leaves the method with earlier batches already
                        // executed.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private static string GetFromResources(string resourceName)
        {
            using (Stream stream = typeof(DatabaseUtil).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream != null)
                    using (StreamReader reader = new StreamReader(stream))
                        return reader.ReadToEnd();
            }
            // A missing resource yields an empty string, which ProcessScript turns into
            // MemDB_UnableToLoadSqlScript.
            return "";
        }
    }
}
