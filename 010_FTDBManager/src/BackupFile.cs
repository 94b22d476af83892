/*
 * Lists the backup files that SQL Server's msdb history records for database FT40, newest first,
 * and returns only those the server reports as still present. GetBackups first reads the history
 * into BackupFile objects. It then calls xp_fileexist once per path to set Exists. The file check
 * runs on the database server, so a path counts as present only if that host can see it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FTDBManager
{
    class BackupFile
    {
        /// <summary>
        /// Only GetBackups creates instances, and Exists starts false.
        /// </summary>
        private BackupFile(string fname, DateTime timestamp, decimal size)
        {
            FilePath = fname;
            TimeStamp = timestamp;
            Size = size;
        }

        public string FilePath { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public decimal Size { get; private set; }
        /// <summary>
        /// Stays false unless xp_fileexist returns a row with value 1, so unchecked or missing
        /// files are filtered out.
        /// </summary>
        public bool Exists { get; private set; }

        public static IEnumerable<BackupFile> GetBackups(SqlConnection conn)
        {
            var results = new List<BackupFile>();

            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"SELECT 
                                            bs.backup_start_date, 
                                            bs.backup_size, 
                                            mf.physical_device_name
                                    FROM   
                                            msdb.dbo.backupmediafamily AS mf
                                    INNER JOIN 
                                            msdb.dbo.backupset bs 
                                    ON     
                                            mf.media_set_id = bs.media_set_id
                                    WHERE 
                                            database_name = 'FT40'
                                    ORDER BY 
                                            bs.backup_start_date DESC";

                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        var fname = (string)dr["physical_device_name"];
                        var ts = (DateTime) dr["backup_start_date"];
                        // A NULL backup_size would come back as DBNull, and this cast would throw.
                        var size = (decimal)dr["backup_size"];
                        var bf = new BackupFile(fname, ts, size);
                        results.Add(bf);
                    }

                    dr.Close();
                }
            }

            using (var cmd = conn.CreateCommand())
            {
                foreach (var b in results)
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "exec master.dbo.xp_fileexist @path";
                    // The command is reused for each path, so clearing leaves exactly one @path; a
                    // second AddWithValue would otherwise add a duplicate parameter.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@path", b.FilePath);

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // "File Exists" comes back as a byte, and only 1 marks the file as
                            // present.
                            b.Exists = (byte) dr["File Exists"] == 1;
                        }

                        dr.Close();
                    }
                }
            }


            // The filter is deferred, but Exists is already set on every listed item.
            return results.Where(b => b.Exists);
        }
    }
}
