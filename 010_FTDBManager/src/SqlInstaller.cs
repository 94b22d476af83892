/*
 * Installs the VALNETIX SQL Server Express instance from a setup executable shipped beside the
 * program, then creates or resets the application database. InstallSqlExpress picks the SQL
 * service account (NetworkService, or a domain user chosen in a dialog when the machine is a
 * domain controller), runs setup quietly with arguments from GetArguments, maps known failing exit
 * codes to messages, then enables remote access through sp_configure and pins the instance's TCP
 * port to 1433 in the registry. InstallDatabase and ResetDatabase hand database creation to
 * FT4Database. The public methods return 0 for success, -1 for failure and, from ResetDatabase, -2
 * when the user cancels.
 */
using System;
using System.Data;
using System.DirectoryServices.ActiveDirectory;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using ValneTix.Common;
using log4net;
using Microsoft.Win32;
using System.Linq;
using System.Management;
using FTDBManager.Properties;

namespace FTDBManager
{
    internal static class SqlInstaller
    {
        /// <summary>
        /// pwAdmin becomes the sa password given to setup and is then used to log in when enabling
        /// remote access. Returns -1 if the account dialog is cancelled, the installer file is
        /// missing or setup exits with a code not treated as success; the steps after setup only
        /// log or show errors and still return 0.
        /// </summary>
        public static int InstallSqlExpress(string pwAdmin)
        {
            s_log.Info("Installing SQL Express...");
            // Translating the well-known SID yields the account name as the system reports it, so
            // no localized account name is written into the code.
            string svcAccount = new SecurityIdentifier(
                WellKnownSidType.NetworkServiceSid, null).Translate(typeof(NTAccount)).Value;
            // An empty password leaves /SQLSVCPASSWORD out of the arguments, which is the case for
            // the NetworkService default.
            string svcPassword = "";
            if (RunningOnDomainController())
            {
                // On a domain controller the user picks one of the enabled, unlocked accounts
                // listed by GetUserAccounts and supplies its password.
                List<string> userAccounts = GetUserAccounts();
                using (SelectDomainUserForm form = new SelectDomainUserForm(userAccounts))
                {
                    if (form.ShowDialog() == DialogResult.Cancel)
                    {
                        return -1;
                    }
                    svcAccount = form.UserAccount;
                    svcPassword = form.Password;
                }
            }
            s_log.InfoFormat("Using account '{0}' for SQL service", svcAccount);
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = Path.Combine(PathManager.ExePath, "SQLEXPR2022_x64_ENU.exe");
            startInfo.Arguments = GetArguments(pwAdmin, svcAccount, svcPassword);
            startInfo.UseShellExecute = true;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            // Checked after the arguments are built but before anything runs, so a missing
            // installer returns -1 without starting a process.
            if (!File.Exists(startInfo.FileName))
            {
                s_log.ErrorFormat("SQL Installer {0} missing", startInfo.FileName);
                return -1;
            }

            s_log.InfoFormat("Installing SQL Server Express");
            s_log.InfoFormat("Running {0}", startInfo.FileName);
            // The same argument builder is called with placeholders so the log shows the full
            // command line without the real sa or service password.
            s_log.Info(GetArguments("********", svcAccount, string.IsNullOrEmpty(svcPassword) ? "" : "********"));

            Process proc = Process.Start(startInfo);
            proc.WaitForExit();

            // Besides 0, these two exit codes are also treated as success and fall through to the
            // post-install steps.
            if (proc.ExitCode != 0 && proc.ExitCode != -2068643838 && proc.ExitCode != 0xBC2)
            {
                //There are a handful of error conditions we can check here to let the user know what they need to do
                if (proc.ExitCode == -2061893613)
                {
                    MessageBox.Show(Resources.SqlInstaller_TooSimplePassword, Resources.General_Error);
                }
                else if (proc.ExitCode == -2067919934)
                {
                    MessageBox.Show(Resources.SqlInstaller_Your_computer_must_be_rebooted_before_installing_the_ValneTix_Server___Please_reboot_and_try_again_,
                                    Resources.General_Error);
                }
                else if (proc.ExitCode == -2054422498)
                {
                    MessageBox.Show(Resources.SqlInstaller_CompressedFolderError, Resources.General_Error);
                }
                else
                {
                    MessageBox.Show(string.Format(Resources.SqlInstaller_InstallSqlExpress1, proc.ExitCode), Resources.General_Error);
                }
                s_log.ErrorFormat("Install failed with exit code {0}", proc.ExitCode);
                return -1;
            }
            s_log.Info("SQL Server Express install succeeded");

            // A failure here shows a message and is logged, but the install still counts as
            // successful.
            try
            {
                //Enable remote access for the SQL server (required to get SSRS information).
                //This must be done after installing the database so the FenceTimeCredentials have high enough permission
                //This will also only work on the local server (SSRS can only gather information from the same server)
                EnableRemoteAccess(".", pwAdmin);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.SqlInstaller_InstallSqlExpress2, ex.Message), Resources.General_Error);
                s_log.Error("Error while enabling remote access on server", ex);
            }


            try
            {
                // The instance key path differs by SQL Server major version, so three known
                // folders are tried in order, newest first; the first one found is updated and the
                // rest are not opened. If none exists, no port is set.
                RegistryKey val = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\MSSQL16.VALNETIX\\MSSQLServer\\SuperSocketNetLib\\Tcp\\IPAll", true);
                if (val == null)
                {
                    val = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\MSSQL12.VALNETIX\\MSSQLServer\\SuperSocketNetLib\\Tcp\\IPAll", true);
                    if (val == null)
                    {
                        val = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Microsoft SQL Server\\MSSQL10_50.VALNETIX\\MSSQLServer\\SuperSocketNetLib\\Tcp\\IPAll", true);
                    }
                }
                if (val != null)
                {
                    // Clearing the dynamic port and setting a fixed TcpPort makes the instance
                    // listen on 1433 once its service next starts.
                    val.SetValue("TcpDynamicPorts", "");
                    val.SetValue("TcpPort", "1433");
                    val.Close();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error while changing registry keys", ex);
                //No need to cancel installation if there's a problem changing this registry key - it will generally work as-is
            }
            s_log.Info("Install successful");
            return 0;
        }

        /// <summary>
        /// Creates the database with the given sa password and the two application-account
        /// passwords; any exception is logged and turned into -1.
        /// </summary>
        public static int InstallDatabase(string serverName, string pwAdmin, string pwUser, string pwCheckIn)
        {
            try
            {
                FT4Database.Create(serverName, pwAdmin, pwUser, pwCheckIn);
            }
            catch (Exception ex)
            {
                s_log.Error("Error creating database", ex);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The current sa password is asked for in a dialog, since pwAdminNew is only applied at
        /// the very end; cancelling returns -2 before the database is touched.
        /// </summary>
        public static int ResetDatabase(string serverName, string pwAdminNew, string pwUser, string pwCheckIn)
        {
            string pwAdminCurrent;
            using (InstallerResetDatabaseForm form = new InstallerResetDatabaseForm(serverName))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return -2;
                }
                pwAdminCurrent = form.Password;
            }

            try
            {
                // Called with the current sa password; if it throws, none of the password changes
                // below run and -1 is returned.
                FT4Database.Create(serverName, pwAdminCurrent, pwUser, pwCheckIn);
            }
            catch (Exception ex)
            {
                s_log.Error("Error recreating database", ex);
                return -1;
            }

            try
            {
                // sa is changed last because dbSettings carries the current sa password, which the
                // two application-account changes use first. A failure part-way returns -1 and
                // skips the remaining calls.
                DatabaseConnector dbSettings = new DatabaseConnector(serverName, pwAdminCurrent, "FT40");
                FT4Database.ChangePassword(dbSettings, "FTUser", pwUser);
                FT4Database.ChangePassword(dbSettings, "FTCheckIn", pwCheckIn);
                FT4Database.ChangePassword(dbSettings, "sa", pwAdminNew);
            }
            catch (Exception ex)
            {
                s_log.Error("Error changing passwords", ex);
                return -1;
            }

            return 0;
        }

        #region private

        /// <summary>
        /// Builds the quiet-install command line for the VALNETIX instance with SQL authentication;
        /// each argument is followed by a space, so the string ends with one. Account and password
        /// values are wrapped in double quotes so names containing spaces stay a single argument.
        /// </summary>
        private static string GetArguments(string pwAdmin, string svcAccount, string svcPassword)
        {
            List<string> args = new List<string>();
            args.Add("/QS");
            args.Add("/HIDECONSOLE");
            args.Add("/IACCEPTSQLSERVERLICENSETERMS");
            args.Add("/ACTION=Install");
            args.Add("/FEATURES=SQL");
            args.Add("/INSTANCENAME=VALNETIX");
            args.Add("/SKIPRULES=PerfMonCounterNotCorruptedCheck");

            args.Add("/ADDCURRENTUSERASSQLADMIN");

            args.Add(string.Format("/SQLSVCACCOUNT=\"{0}\"", svcAccount));
            if (!string.IsNullOrEmpty(svcPassword))
            {
                args.Add(string.Format("/SQLSVCPASSWORD=\"{0}\"", svcPassword));
            }
            args.Add("/SQLSVCSTARTUPTYPE=Automatic");
            args.Add("/BROWSERSVCSTARTUPTYPE=Automatic"); //Required for SSRS linkage
            args.Add("/TCPENABLED=1"); //Required for SSRS linkage
            args.Add("/NPENABLED=1"); //Required for SSRS linkage
            args.Add("/SECURITYMODE=SQL");
            args.Add(string.Format("/SAPWD=\"{0}\"", pwAdmin));

            StringBuilder sb = new StringBuilder();
            foreach (string arg in args)
            {
                sb.Append(arg);
                sb.Append(" ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds MACHINE.domain, e.g. "SRV1.corp.local" for machine SRV1 in domain corp.local, and
        /// compares it case-insensitively with the name of each controller in the domain. A machine
        /// outside a domain makes GetCurrentDomain throw, which is logged and gives false.
        /// </summary>
        private static bool RunningOnDomainController()
        {
            try
            {
                Domain dom = Domain.GetCurrentDomain();
                string fqdn = string.Format("{0}.{1}", Environment.MachineName, dom);
                s_log.InfoFormat("Current machine.domain: {0} ", fqdn);

                s_log.Info("Searching for domain controllers...");
                foreach (DomainController dc in dom.DomainControllers)
                {
                    s_log.InfoFormat("Found domain controller {0}", dc.Name);
                    if (string.Compare(dc.Name, fqdn, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error detecting domain controller", ex);
            }
            return false;
        }

        /// <summary>
        /// Queries WMI for user accounts and keeps those that are enabled, not locked out, of SID
        /// type 1 (an ordinary user account) and not HomeGroupUser$. An exception, for example a
        /// null property in a cast during enumeration, is logged and the names gathered so far are
        /// returned, possibly none.
        /// </summary>
        private static List<string> GetUserAccounts()
        {
            List<string> users = new List<string>();

            SelectQuery sq = new SelectQuery("SELECT * FROM Win32_UserAccount");
            try
            {
                ManagementObjectSearcher objOSDetails = new ManagementObjectSearcher(sq);

                IEnumerable<ManagementObject> userAccounts = objOSDetails.Get().Cast<ManagementObject>().Where(u => (bool)u["Disabled"] == false && (bool)u["Lockout"] == false && int.Parse(u["SIDType"].ToString()) == 1 && u["Name"].ToString() != "HomeGroupUser$");

                s_log.Info("Found users:");



                foreach (ManagementObject userAccount in userAccounts)
                {
                    string userName = userAccount["Caption"].ToString(); //Caption actually has domain name and has to be present for perform connection
                    s_log.InfoFormat("  User: {0}", userName);
                    users.Add(userName);

                }
            }
            catch (Exception e)
            {
                s_log.Error("Unable to get users", e);
            }

            return users;
        }

        /// <summary>
        /// Logs in to the given server with the sa password, runs sp_configure to turn on the
        /// 'remote access' option, then RECONFIGURE WITH OVERRIDE to apply it. Connection or
        /// command errors propagate to the caller.
        /// </summary>
        static void EnableRemoteAccess(string serverName, string pwAdmin)
        {
            using (SqlConnection conn = new DatabaseConnector(serverName, pwAdmin, null).OpenConnection())
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sys.sp_configure";
                    cmd.Parameters.AddWithValue("@configname", "remote access");
                    cmd.Parameters.AddWithValue("@configvalue", 1);
                    // sp_configure reports success through its return value, so a ReturnValue
                    // parameter is added and read after execution; a nonzero result is logged and
                    // RECONFIGURE is skipped.
                    SqlParameter p1 = new SqlParameter("retval", SqlDbType.Int);
                    p1.Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add(p1);
                    cmd.ExecuteNonQuery();

                    int retVal = (int)cmd.Parameters["retval"].Value;
                    s_log.InfoFormat("sp_configure returned {0}", retVal);
                    if (retVal != 0)
                    {
                        s_log.Error("Error executing sp_configure");
                        return;
                    }
                }

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "RECONFIGURE WITH OVERRIDE";
                    cmd.ExecuteNonQuery();
                }
            }
        }


        #endregion


        /// <summary>
        /// Shared by every method in this class; as a static field it is set before any of them
        /// runs.
        /// </summary>
        private static ILog s_log = LogManager.GetLogger(typeof(SqlInstaller));
    }
}
